/*
 * Keeps file paths whose extensionless name splits on '_' into exactly five parts, with parts
 * three and four joined forming a yyyyMMddHHmmss timestamp and part five an Int32.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
    public class DA21FileNameRule
        : ICategorizeWeekRule<string>
    {
        public IEnumerable<string> Get(IEnumerable<string> files)
        {
            // Deferred: names are tested each time the result is enumerated.
            var newFiles = files
                .Select(
                    @file =>
                    new
                    {
                        file = @file,
                        name = System.IO.Path.GetFileNameWithoutExtension(@file)
                    }
                )
                .Where(a => IsDA21File(a.name))
                .Select(a => a.file);
            return newFiles;
        }
        private bool IsDA21File(string name)
        {
            var alloc = name.Split('_');
            DateTime time = DateTime.Now;
            int ddd = 0;
            // The count check short-circuits first, so alloc[2] to alloc[4] are read only when
            // five parts exist; the parsed values are discarded.
            var result
                = 
                5 == alloc.Count()
                &&
                DateTime.TryParseExact(
                    alloc[2] + alloc[3],
                    "yyyyMMddHHmmss",
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None,
                    out time
                )
                &&
                Int32.TryParse(alloc[4], out ddd)
                ;
            return result;

        }
    }
}
