/*
 * Serves one channel's monitor data at several levels: level 0 is read straight from MonitorCalc,
 * and levels 1 to 7 are read from cache files that MakeCache builds. MakeCache writes the info
 * header first. It then streams blocks from MonitorCalc through its ReadedData event into seven
 * MbkFilter instances, and MbkStreamArray writes each filter's output to its own cache file.
 * ReadHeader, ExistsCache and the non-waveform branch of GetData all depend on that info file. The
 * info file supplies the head tick against which cached ranges are positioned, so a cache must be
 * made before levels above 0 can be read.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;

namespace VenusCore.Gears.Data
{
    /// <summary>
    /// 騒音計データのデータクラスです。
    /// </summary>
    public class MonitorData : CalcData2D
    {
        /// <summary>
        /// キャッシュファイル名のフォーマット。0：チャンネル番号、1：レベル番号。
        /// </summary>
        public const string MBK_CACHE_NAME_FORMAT = "{0:d2}mbk{1:d2}.monitor.cache";

        /// <summary>
        /// 情報ファイル名のフォーマット。0：チャンネル番号。
        /// </summary>
        public const string MBK_INFO_NAME_FORMAT = "{0:d2}mbk.monitor.info";

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public MonitorData(ICalcParameter prm)
            : base(prm)
        {
        }

        /// <summary>
        /// 内部情報をクリアします。
        /// </summary>
        public override void Clear()
        {
        }

        /// <summary>
        /// ヘッダー情報を読み込みます。
        /// </summary>
        public override bool ReadHeader()
        {
            // Passes only the info-name format to the base ReadInfo, which loads the stored header
            // into headInfo.
            return ReadInfo(MBK_INFO_NAME_FORMAT);
        }

        /// <summary>
        /// キャッシュが存在するかを調べます。
        /// </summary>
        public override bool ExistsCache(long start, long end)
        {
            // The cache check is driven by the same info file that MakeCache writes, tested
            // against the requested start and end ticks.
            return ExistsCache(MBK_INFO_NAME_FORMAT, start, end);
        }

        /// <summary>
        /// キャッシュを作成します。
        /// </summary>
        protected override void MakeCache(ICalcOrder order)
        {
            // The calculator lives only for this call, so the cancel action stored below refers to
            // a disposed object once the method returns.
            using (var calc = new MonitorCalc())
            {
                calc.SetParam(this.prm);
                // Lets a cancel request reach this running calculation; calc.Read further down
                // blocks until reading ends or is cancelled.
                this.cancelAction = () => calc.Cancel();

                // ヘッダー情報を作成する
                this.headInfo.Head = Functions.FixedSamplingRateTicks(this.prm.SamplingRate, order.Start);
                this.headInfo.Tail = order.End;
                this.headInfo.Ratio = 1;
                this.headInfo.Freq = new double[0];
                // The header goes out before any level data is written. Seven cache paths then
                // follow for levels 1 to 7; for example channel 3, level 1 formats to
                // 03mbk01.monitor.cache.
                this.WriteInfo(MBK_INFO_NAME_FORMAT);
                // キャッシュファイル
                var mbkfiles = Enumerable
                    .Range(1, 7)
                    .Select(x => prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, x), prm.HashName))
                    .ToArray();

                // 比率
                var mbkRatios = MbkFilter.GetMbkRatio(prm.SamplingRate).Skip(1).ToArray();

                // 保存用クラス
                using (var mbkWriter = new MbkStreamArray(mbkfiles, Functions.FixedSamplingRateTicks(prm.SamplingRate, order.Start), mbkRatios, prm.SamplingRate))
                {
                    // フィルター
                    var mbk = Enumerable
                        .Range(1, 7)
                        .Select(x => new MbkFilter(MbkFilter.GetBlockSize(x)))
                        .ToArray();

                    // データを読み込む
                    calc.ReadedData += (s, e) =>
                    {
                        // 進捗度を出力
                        this.OnAnalyzeProgress(calc.Progress);

                        // Each block read is fed to all seven filters in parallel. Index m picks
                        // filter m and writer m, which both belong to level m + 1, so no two
                        // iterations touch the same filter or writer. Each filter keeps its state
                        // across blocks through Set.
                        Parallel.For(0, mbkfiles.Length, m =>
                        {
                            // 積分
                            var mbkWave = mbk[m].Set(e.Data);

                            // mbkの書き込み
                            foreach (var n in mbkWave)
                            {
                                // Each filter output is cast to double before it is written to
                                // that level's stream.
                                double buf = (double)n;
                                mbkWriter[m].Write(buf);
                            }
                        });
                    };
                    // キャッシュを作成する
                    calc.Read(order);
                }
            }
        }

        /// <summary>
        /// 指定した範囲のデータを返します。
        /// </summary>
        public override System.Collections.Generic.IEnumerable<T> GetData<T>(
            int lv,
            ICalcOrder order,
            Func<long, double, T> conv)
        {
            // Level 0 is the waveform: it is recomputed by MonitorCalc on every call and never
            // read from cache.
            if (lv == 0) // 波形の場合
            {
                using (var calc = new MonitorCalc())
                {
                    // Results are gathered into a buffer of 1,048,576 items and yielded in chunks
                    // of that size.
                    const int LOOP_MAX = 1024 * 1024;
                    int i = 0;
                    T[] buffer = new T[LOOP_MAX];

                    calc.SetParam(this.prm);

                    // ちらつき防止処理。
                    order = EndTicksFix(order);

                    // 取得する開始位置・終了位置をインデックスに。
                    long bInd = TicksConverter.TicksToIndex(order.Start, this.prm.SamplingRate, true);
                    // The end is snapped down to a whole sample by converting ticks to an index
                    // and back, so samples after the last full sample are cut off.
                    long eTks = TicksConverter.IndexToTicks(
                        TicksConverter.TicksToIndex(order.End, this.prm.SamplingRate),
                        this.prm.SamplingRate);

                    // データを読み込む
                    foreach (var data in calc.GetData(order))
                    {
                        // 進捗度を出力
                        this.OnAnalyzeProgress(calc.Progress);

                        // ticksに変換する。
                        long ticks = TicksConverter.IndexToTicks(
                            bInd++,
                            this.prm.SamplingRate);

                        // order.end.endTicksの端数がちらつくと表示が落ちるの対策。
                        if (ticks > eTks)
                        {
                            // Reading stops at the first sample past the snapped end, even if the
                            // calculator would return more.
                            break;
                        }

                        // Each sample's tick comes from the running index bInd, not from the
                        // calculator, so ticks rise by exactly one sample interval.
                        buffer[i++] = conv(ticks, data);

                        // 波形が配列を超えていたら一度返す。
                        if (i >= LOOP_MAX)
                        {
                            // A full buffer is yielded whole and then reused from index 0.
                            foreach (var item in buffer)
                            {
                                yield return item;
                            }
                            i = 0;
                        }
                    }

                    // 残っていれば返す。
                    foreach (var item in buffer.Take(i))
                    {
                        // Only the first i items are still valid after the last full chunk.
                        yield return item;
                    }
                }
            }
            else // 波形以外の場合
            {
                // キャッシュパス。
                var cache_path = this.prm.GetCachePath(
                        string.Format(MBK_CACHE_NAME_FORMAT, this.prm.Ch, lv),
                        this.prm.HashName);

                // The header is reloaded so that headInfo.Head matches the cache file before the
                // range is set.
                this.ReadInfo(MBK_INFO_NAME_FORMAT);
                using (var mbk = new MbkFileStream(cache_path))
                {
                    // The read window is positioned relative to the cache's head tick.
                    mbk.SetRange(order.Start, order.End, this.headInfo.Head);
                    long backTick;
                    double backValue;
                    while (mbk.Read(out backTick, out backValue))
                    {
                        this.OnCalcProgress(mbk.GetProgress());

                        // Yields each cached tick and value pair through the caller's converter,
                        // reporting progress after every read.
                        yield return conv(backTick, backValue);
                    }
                }
            }
        }

        /// <summary>
        /// ちらつき防止。
        /// （補足）order.End に不完全なバイト列が来ることがある。

        /// これを渡すと、一定サンプル間隔ごとに値が読み込まれる要素（変動lv、r、w）チラついてしまう。

        /// そのため、指定した時間を参加サンプルレートにおける「サンプル数」とみなして、時間情報を再計算し。
        /// 渡すことでチラつきを回避する。
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private ICalcOrder EndTicksFix(ICalcOrder order)
        {
            // サンプリングレートから、1サンプリング間隔ticksを算出する
            var intervalTicks = 1.0 / this.prm.SamplingRate * 1E7;
            // サンプリング数から、ちらつきのないティックを算出。
            var t = Math.Ceiling(order.End / intervalTicks) * intervalTicks;
            // Rounds End up to a whole number of sample intervals. At 48000 Hz the interval is 1e7
            // / 48000 ≈ 208.33 ticks, so End 1000 gives ceil(4.8) = 5 intervals, 1041.67, cast
            // down to 1041. Files, read mode and start are kept unchanged.
            return new CalcOrder(order.Files, order.ReadMode, order.Start, (long)t);

        }

        /// <summary>
        /// リソースを破棄します。
        /// </summary>
        public override void Dispose()
        {
        }

        /// <summary>
        /// 比率の、1 が何ミリ秒かを返します。
        /// </summary>
        public override double GetRatio()
        {
            // Fixed at 1.0, which matches the Ratio of 1 written to the header in MakeCache.
            return 1.0;
        }

        /// <summary>
        /// 座標からTicks、およびそれに対応する領域を返す。
        /// （補足）分解能による落ち込みも考慮し、各レベルそれぞれ見たときに、グラフ波形と思える波形が表示できるXY座標を返す。
        /// </summary>
        /// <param name="s"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public override SelectRange PointToRange(long s, int count, int lv = 0)
        {
            // キャッシュパス。
            var cache_path = this.prm.GetCachePath(
                    string.Format(MBK_CACHE_NAME_FORMAT, this.prm.Ch, lv),
                    this.prm.HashName);
            // Builds the cache path for the requested level the same way MakeCache names it, then
            // passes it with the info format to the base conversion.
            return PointToRange(s, count, cache_path, MBK_INFO_NAME_FORMAT);
        }
    }
}
