/*
 * Finds product unit folders among the immediate subfolders of a folder by reading header files.
 * Each subfolder's .rnh files are turned into headers through the injected factory, and the
 * subfolder is kept when any header reports product type SX-A1WR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// SX-A1の製品を探索する関数を返す。
    /// </summary>
    public class FilterToSXA1ProductByHeader : IConvertTo<string, IEnumerable<string>>
    {
        private IMakeProjectHeader<string> projectHeaderFactory;

        public FilterToSXA1ProductByHeader(IMakeProjectHeader<string> projectHeaderFactory)
        {
            this.projectHeaderFactory = projectHeaderFactory;
        }

        /// <summary>
        /// 指定されたフォルダからヘッダーを使って、SX-A1の製品フォルダを返す。
        /// </summary>
        /// <param name="folder">探索するフォルダ。</param>
        /// <returns>SX-A1の"ユニット"フォルダへのパスを返す。</returns>
        public IEnumerable<string> Func(string folder)
        {
            // Extension and product type match ignoring case, and because Any stops at the first
            // match, no headers are made after a match in that subfolder.
            return from unit in Directory.GetDirectories(folder)
                   select new { unit, headerFiles = from file in Directory.GetFiles(unit) 
                                                       where Path.GetExtension(file).Equals(".rnh", StringComparison.OrdinalIgnoreCase) 
                                                       select projectHeaderFactory.Make(file)
                   } into a
                   where a.headerFiles.Any(h => h.ProductType.Equals("SX-A1WR", StringComparison.OrdinalIgnoreCase))
                   select a.unit;
        }
    }
}
