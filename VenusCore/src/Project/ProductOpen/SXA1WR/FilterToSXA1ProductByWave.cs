/*
 * Narrows a list of directory paths to those whose "Wave" subfolder exists and holds at least one
 * file ending in ".wav" or ".wave", compared without case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// 渡されたパスのディレクトリにWaveフォルダがあるかどうか調べて、存在するもののみ絞りこむ
    /// </summary>
    public class FilterToSXA1ProductByWave : IConvertTo<IEnumerable<string>,IEnumerable<string>>
    {
        public IEnumerable<string> Func(IEnumerable<string> input)
        {
            // Each input path keeps its place in the result, and paths that fail either test are
            // dropped.
            return from unit in input
                   select new { unit, waveFolder = Path.Combine(unit, "Wave") }into a
                    where Directory.Exists(a.waveFolder)
                    select new { a, files = from file in Directory.GetFiles(a.waveFolder)
                        where (Path.GetExtension(file).Equals(".wav", StringComparison.OrdinalIgnoreCase) ||
                        Path.GetExtension(file).Equals(".wave", StringComparison.OrdinalIgnoreCase))
                        select file}into b
                        where b.files.Any()
                        select b.a.unit;
        }
    }
}
