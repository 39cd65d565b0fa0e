/*
 * Opens one MbkFileStream per file, either from the file alone or with a start time, a per-file
 * span and a sampling rate, exposes them by index, and disposes them together. Dispose tries every
 * stream even after one fails, logs each failure, and rethrows only the first.
 */
using System;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// Mbkファイルの配列を取り扱うクラスです。
    /// </summary>
    public class MbkStreamArray : IDisposable
    {
        /// <summary>
        /// ストリームの配列です。
        /// </summary>
        private MbkFileStream[] stream;
        /// <summary>
        /// ファイル名の配列です。
        /// </summary>
        private string[] files;

        /// <summary>
        /// 指定された配列のインデックスに格納されているストリームを返します。
        /// </summary>
        /// <param name="i">配列のインデックス</param>
        /// <returns></returns>
        public MbkFileStream this[int i] { get { return stream[i]; } }

        /// <summary>
        /// 指定されたファイルの配列を読み込みます。
        /// </summary>
        /// <param name="files">ファイルの配列</param>
        public MbkStreamArray(string[] files)
        {
            this.files = files;
            stream = new MbkFileStream[files.Length];
            for (int i = 0; i < files.Length; i++) stream[i] = new MbkFileStream(files[i]);
        }

        /// <summary>
        /// 指定されたファイルの配列を読み込みます。
        /// </summary>
        /// <param name="files">ファイルの配列</param>
        /// <param name="startTimeTicks">先頭のファイルの計測開始時間</param>
        /// <param name="spanTicks">各ファイルの計測時間</param>
        /// <param name="samplingRate">サンプリングレート</param>
        public MbkStreamArray(string[] files, long startTimeTicks, double[] spanTicks, int samplingRate)
        {
            this.files = files;
            stream = new MbkFileStream[files.Length];
            // spanTicks is indexed per file, so it needs at least as many entries as files; every
            // stream gets the same startTimeTicks and samplingRate.
            for (int i = 0; i < files.Length; i++) stream[i] = new MbkFileStream(files[i], startTimeTicks, spanTicks[i], samplingRate);
        }

        /// <summary>
        /// オブジェクトを破棄します。
        /// </summary>
        public void Dispose()
        {
            // Despite its name, this keeps the first failure, because later ones never overwrite
            // it.
            Exception lastException = null;

            // The loop bound comes from files, which has the same length as stream because both
            // constructors size stream from it.
            for (int i = 0; i < files.Length; i++)
            {
                try
                {
                    stream[i].Dispose();
                }
                catch (Exception ex)
                {
                    this.TraceLog(ex);

                    if (lastException == null)
                    {
                        lastException = ex;
                    }
                }
            }

            if (lastException != null)
            {
                // The exception is thrown only after every stream has been tried; failures after
                // the first reach only the trace log.
                throw lastException;
            }
        }
    }
}
