/*
 * Collects the run of files whose trailing four-digit numbers climb by one without gaps, starting
 * from a base file's number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
    /// <summary>
    /// ファイルNoが連続しているフォームファイルの結合
    /// ※ファイル名称にフォーム番号が含まれている必要あり
    /// </summary>
    public class DA21FileNoSequenceRule : ICategorizePairedRule<string>
    {
        /// <summary>ファイルNoが基準ファイルに連続するファイルパスのステート</summary>
        public IEnumerable<string> Get(string file, IEnumerable<string> files)
        {
            var baseNo = GetNameToNumber(file);

            var list =
                from item in files.Select(GetNameToNumber).Zip(files, Tuple.Create)
                select item;

            int nextNo = baseNo;
            // Matching starts at the head of files, so nothing is yielded unless the first
            // candidate carries the base number. For example, base A0012 with A0012, A0013, A0015
            // yields the first two and stops at A0015.
            foreach (var item in list)
            {
                if (item.Item1 != nextNo) break;
                else
                {
                    yield return item.Item2;
                    nextNo++;
                }
            }
        }

        /// <summary>ファイル名称をファイルNoに変換する</summary>
        public static int GetNameToNumber(string file)
        {
            var fileName = Path.GetFileNameWithoutExtension(file);
            var fileNoLength = 4;
            var serialNo = -1;
            // Names shorter than four characters make Substring throw. When the last four
            // characters are not an integer, TryParse sets the result to 0.
            int.TryParse(fileName.Substring(fileName.Length - fileNoLength, fileNoLength), out serialNo);
            return serialNo;
        }
    }
}
