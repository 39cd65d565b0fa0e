/*
 * Finds the files whose names carry the same timestamp. GetPart splits a file name, without its
 * extension, on underscores into a header, a number, a date-time built from the third and fourth
 * parts, and an integer fifth part. Get parses the given file and every candidate this way and
 * returns the paths whose date-times are equal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
    public class DA21FileSameDateRule : ICategorizePairedRule<string>
    {
        #region メソッド

        /// <summary>
        /// 指定したファイルのタイムスタンプを参照して、一致するファイルを取得します
        /// </summary>
        /// <param name="file"></param>
        /// <param name="files"></param>
        /// <returns></returns>
        public IEnumerable<string> Get(string file, IEnumerable<string> files)
        {
            var source = GetPart(file);

            // The query is deferred, so the candidates are parsed again each time the result is
            // enumerated; the given file is returned too if it is in files.
            var result = from item in files.Select(GetPart)
                         where item.DateTime == source.DateTime
                         select item.FilePath;

            // A file that fails to parse has DateTime.MinValue, so it matches every other file
            // that fails to parse.
            return result;
        }

        /// <summary>
        /// ファイル名からDA21のファイルの名前情報を取得します
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static DA21FileNameFormat GetPart(string file)
        {
            try
            {
                var target = Path.GetFileNameWithoutExtension(file);
                var items = target.Split('_');

                var header = items.ElementAtOrDefault(0);
                var headerNo = items.ElementAtOrDefault(1);
                // The parts are joined with nothing between them, so an 8-digit date part and a
                // 6-digit time part make the 14 characters that yyyyMMddHHmmss needs.
                var dtStr = items.ElementAtOrDefault(2) + items.ElementAtOrDefault(3);
                var dt = DateTime.ParseExact(dtStr, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                // A missing fifth part is null and int.Parse throws, which is caught below.
                var no = int.Parse(items.ElementAtOrDefault(4));

                return new DA21FileNameFormat()
                {
                    Header = header,
                    HeaderNo = headerNo,
                    DateTime = dt,
                    No = no,
                    FilePath = file
                };
            }
            catch (Exception)
            {
                // Any parse failure returns a record holding only the path: null name parts,
                // DateTime.MinValue, No 0.
                return new DA21FileNameFormat() { FilePath = file };
            }
        }

        #endregion

        #region クラス

        /// <summary>
        /// ファイル名の対象部分を保持するクラス
        /// </summary>
        public class DA21FileNameFormat
        {
            #region プロパティ

            /// <summary>
            /// アプリケーション名
            /// </summary>
            public string Header { get; set; }

            /// <summary>
            /// プログラム番号
            /// </summary>
            public string HeaderNo { get; set; }

            /// <summary>
            /// タイムスタンプ
            /// </summary>
            public DateTime DateTime { get; set; }

            /// <summary>
            /// ファイル識別番号
            /// </summary>
            public int No { get; set; }

            /// <summary>
            /// ファイルのパス
            /// </summary>
            public string FilePath { get; set; }

            #endregion
        }

        #endregion
    }
}
