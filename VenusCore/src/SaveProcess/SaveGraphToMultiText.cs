/*
 * Writes an IToText source into one or more text files, starting from a single shared enumerator.
 * Each file gets the settings block and the calc header, then up to maxLineCount data lines pulled
 * from the enumerator. Files are written as path.1, path.2 and so on, and are renamed once all are
 * written.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using VenusCore.Gears.Contexts;

namespace VenusCore.Gears.SaveProcess
{
    /// <summary>
    /// テキスト出力（１行辺りのデータ／ファイル分割指定可）を行います。</summary>
    internal class SaveGraphToMultiText
    {
        /// <summary>
        /// 出力するファイル先のパス</summary>
        string filePath;

        /// <summary>
        /// １行データの最大数</summary>
        int maxLineCount;

        IToText toText;
        /// <summary>
        /// 保存ファイルのアプリケーションエンコーディング
        /// </summary>
        Encoding enc;

        /// <summary>
        /// テキスト出力（１行辺りのデータ／ファイル分割指定可）を行うコンストラクタ。</summary>
        /// <param name=" filePath">出力先のファルパス</param>
        public SaveGraphToMultiText(string filePath, Encoding enc, int maxLineCount, IToText toText)
        {
            this.filePath = filePath;
            this.enc = enc;
            this.maxLineCount = maxLineCount;
            this.toText = toText;
        }

        /// <summary>
        /// 保存処理を行う
        /// </summary>
        internal void Save()
        {
            int fileNo = 1;
            // The enumerator is advanced once before the loop, so MakeTshortLines always receives
            // it positioned on an item. An empty source returns without creating any file.
            var toTextEnumerator = toText.MakeSource().GetEnumerator();

            if (toTextEnumerator.MoveNext() == false)
            {
                return;
            }

            //outputFunc を複数繰り返す
            while (true)
            {
                bool hasNext = false;

                using (var fs = new FileStream(this.filePath + "." + fileNo, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var sw = new StreamWriter(fs, this.enc))
                {
                    int presentLineCount = 0;

                    //設定データの出力
                    toText.MakeSettingBlockLines(sw);

                    //計算結果データヘッダーの出力
                    toText.MakeCalcBlockLines(sw);



                    //計算結果データ本体の出力
                    hasNext = toText.MakeTshortLines(sw, maxLineCount - presentLineCount, toTextEnumerator);

                }

                if (hasNext == false)
                {
                    break;
                }
                fileNo++;
            }

            //ファイル名変換
            var files = Enumerable.Range(1, fileNo).Select(i => this.filePath + "." + i);

            if (files.Count() == 1)
            {
                // A single file takes the plain target path. File.Move throws if that path already
                // exists.
                File.Move(files.First(), this.filePath);
            }
            else
            {
                files.ForEach(Rename);
            }
        }

        /// <summary>
        /// 変更してリネームする
        /// </summary>
        /// <param name="filePathWithNo"></param>
        private void Rename(string filePathWithNo)
        {
            // For "out.txt.3", the extension ".3" gives fileNo 3, and the inner name splits into
            // "out" and ".txt", giving "out_0003.txt" in the same directory. If parsing fails,
            // fileNo stays 0.
            var filePathExt = Path.GetExtension(filePathWithNo);//出力ファイル名の連番
            int fileNo = 0;

            int.TryParse(filePathExt.Substring(1), out fileNo);

            var fileNameWithKnk = Path.GetFileNameWithoutExtension(filePathWithNo);
            var ext = Path.GetExtension(fileNameWithKnk);
            var fileName = Path.GetFileNameWithoutExtension(fileNameWithKnk);
            var dir = Path.GetDirectoryName(filePathWithNo);

            File.Move(filePathWithNo, Path.Combine(dir, string.Format("{0}_{1}{2}", fileName, fileNo.ToString("0000"), ext)));
        }

        /// <summary>
        /// builderをファイルに出力する
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="fileNo">出力ファイル名の連番</param>
        private void ToFile(StringBuilder builder, int fileNo)
        {
            using (var fs = new FileStream(this.filePath + "." + fileNo, FileMode.Create, FileAccess.Write, FileShare.None))
            using (var sw = new StreamWriter(fs, this.enc))
            {
                sw.Write(builder);
            }
        }
    }
}
