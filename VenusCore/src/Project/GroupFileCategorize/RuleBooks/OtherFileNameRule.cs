/*
 * Picks out files whose names end in ST followed by four digits. One Get filters a file set down
 * to such names; the other collects a run of consecutively numbered files starting at a base file.
 */
namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using VenusCore.Gears.Project.GroupFileCategorize;

    public class OtherFileNameRule : ICategorizeWeekRule<string>, ICategorizePairedRule<string>
    {
        /// <summary>
        /// ファイル名の末尾が ST#### であるファイルを抽出します
        /// </summary>
        /// <param name="files">抽出されたファイル</param>
        /// <returns>IEnumerable (string)</returns>
        public IEnumerable<string> Get(IEnumerable<string> files)
        {
            // Matching uses the name without its extension, but the full path is returned; the
            // query is lazy.
            var list = files
                .Select(@file => new { @file, name = Path.GetFileNameWithoutExtension(@file) })
                .Where(a => Regex.IsMatch(a.name, "ST[0-9][0-9][0-9][0-9]$"))
                .Select(a=>a.@file);

            return list;
        }

        /// <summary>
        /// 同一グループと決める時に行うメソッドです
        /// </summary>
        /// <param name="file">基準ファイル</param>
        /// <param name="files">比較対象のファイルの配列</param>
        /// <returns>IEnumerable (string)</returns>
        public IEnumerable<string> Get(string file, IEnumerable<string> files)
        {
            int baseNo = GetNameToNumber(file);
            var list = files.Select(GetNameToNumber)
                            .Zip(files, Tuple.Create);

            int nextNo = baseNo;
            // Files are taken in the given order while each number is one more than the last,
            // starting at the base number; base ST0005 with ST0005, ST0006, ST0008 yields the
            // first two. The base file must come first, or nothing is yielded.
            foreach (var item in list)
            {
                if (item.Item1 != nextNo)
                {
                    break;
                }

                yield return item.Item2;
                nextNo++;
            }
        }

        public static int GetNameToNumber(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);

            int r = -1;
            // TryParse sets r to 0 when the last four characters are not a number.
            int.TryParse(name.Substring(name.Length - 4, 4), out r);

            return r;
        }
    }
}
