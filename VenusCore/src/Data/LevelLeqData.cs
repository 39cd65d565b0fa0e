/*
 * Streams a channel's Leq time history from its cache file as values of the caller's type. GetData
 * reads the info file, limits the reader to the order's start and end, and converts each (x, y)
 * pair through conv while it reports progress.
 */
using System.Collections.Generic;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.Data
{
    /// <summary>
    /// Time histories
    /// </summary>
    public class LevelLeqData : LevelData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="prm"></param>
        public LevelLeqData(ICalcParameter prm) : base(prm) { }

        /// <typeparam name="T"></typeparam>
        /// <param name="lv"></param>
        /// <param name="order"></param>
        /// <param name="conv"></param>
        /// <returns></returns>
        public override IEnumerable<T> GetData<T>(int lv, ICalcOrder order, System.Func<long, double, T> conv)
        {
            // 計算結果パス
            string cachePath = prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT_LEQ, prm.Ch), prm.HashName);

            // 情報読み込み
            ReadInfo(MBK_INFO_NAME_FORMAT);

            // 計算編集済みファイルを開く
            using (MbkFileStream r = new MbkFileStream(cachePath))
            {
                // headInfo is filled by ReadInfo above, so ReadInfo has to run first.
                r.SetRange(order.Start, order.End, headInfo.Head);

                // データ読み込み
                var x = 0L;
                var y = 0.0;

                // The iterator is lazy: the file opens on the first MoveNext and closes when
                // reading ends or the enumerator is disposed.
                while (r.Read(out x, out y))
                {
                    OnCalcProgress(r.GetProgress());

                    yield return conv(x, y);
                }
            }
        }
    }
}
