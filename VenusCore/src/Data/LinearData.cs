/*
 * Builds and reads a linear cache for one channel. MakeCache runs CommonCalc with the linear
 * conversion, writes an info header with Ratio 1 and no frequencies, then feeds each block of read
 * data through eight MbkFilter levels in parallel, each level writing its own cache file. GetData
 * later opens the file for one level, limits it to the requested range relative to the header's
 * Head tick, and lazily yields converted (tick, value) pairs. Clear renames this channel's cache
 * and info files so the next run recomputes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using VenusCore.Gears;

namespace VenusCore.Gears.Data
{
    public class LinearData : CalcData2D
    {
        /// <summary>
        /// The second argument is the level index 0 to 7; for example channel 3, level 5 gives
        /// "03mbk05.linear.cache".
        /// </summary>
        public const string MBK_CACHE_NAME_FORMAT = "{0:d2}mbk{1:d2}.linear.cache";
        public const string MBK_INFO_NAME_FORMAT = "{0:d2}mbk.linear.info";

        public LinearData(ICalcParameter prm) : base(prm) { }

        /// <summary>
        /// キャッシュは再計算ができるようにリネームする
        /// </summary>
        public override void Clear()
        {
            // Each predicate matches names that start with the two-digit channel and end in the
            // linear cache or info suffix, so other channels and other data kinds are left in
            // place.
            prm.RenameCache(prm.HashName, new Func<string, bool>[] { x => x.EndsWith("linear.cache") && x.StartsWith(string.Format("{0:d2}", prm.Ch)), x => x.EndsWith("linear.info") && x.StartsWith(string.Format("{0:d2}", prm.Ch)) });
        }

        /// <summary>
        /// 計算回転ファイルの読み取りを試みます。
        /// </summary>
        public override bool ReadHeader()
        {
            return ReadInfo(MBK_INFO_NAME_FORMAT);
        }

        /// <summary>
        /// キャッシュが存在しているか確認する
        /// </summary>
        public override bool ExistsCache(long start, long end)
        {
            return ExistsCache(MBK_INFO_NAME_FORMAT, start, end);
        }

        protected override void MakeCache(ICalcOrder order)
        {
            using (var calc = new CommonCalc(prm, CommonCalc.CalcConvetClass.LinearCalc))
            {
                calc.SetParam(prm);

                cancelAction = () => calc.Cancel();

                // Head is the start snapped with FixedSamplingRateTicks, while Tail keeps the
                // requested end as given; later range reads are placed relative to Head.
                headInfo.Head = Functions.FixedSamplingRateTicks(prm.SamplingRate, order.Start);
                headInfo.Tail = order.End;
                // Ratio 1 and an empty Freq mark data with one value per input sample and no
                // frequency bands; GetRatio returns the same 1.
                headInfo.Ratio = 1;
                headInfo.Freq = new double[0];

                // The header is written before reading begins, and GetData and PointToRange read
                // it back to locate ranges in the cache files.
                WriteInfo(MBK_INFO_NAME_FORMAT);

                // One cache path per level 0 to 7, indexed the same way as the filters and writers
                // below.
                var mbkfiles = Enumerable.Range(0, 8).Select(x => prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, x), prm.HashName)).ToArray();

                var linearMbkCache = MbkFilter.GetMbkRatio(prm.SamplingRate).ToArray();

                // The writer starts at the same snapped tick stored as Head, so file positions and
                // header agree.
                using (var mbkWriter = new MbkStreamArray(mbkfiles, Functions.FixedSamplingRateTicks(prm.SamplingRate, order.Start), linearMbkCache, prm.SamplingRate))
                {
                    // Each level has its own filter instance with that level's block size, so the
                    // parallel loop never shares a filter between iterations.
                    var mbk = Enumerable.Range(0, 8).Select(x => new MbkFilter(MbkFilter.GetBlockSize(x))).ToArray();
                    calc.SetReadedDataEvent((s, e) =>
                    {
                        OnAnalyzeProgress(calc.GetProgress());

                        // Levels run in parallel; iteration m touches only mbk[m] and
                        // mbkWriter[m].
                        Parallel.For(0, mbkfiles.Length, m =>
                        {
                            var filterd = mbk[m].Set(e.Data);
                            foreach (var t in filterd)
                            {
                                var d = (double)t;
                                mbkWriter[m].Write(d);
                            }
                        });
                    });
                    // Read drives the event handler above until done; cancelAction lets a cancel
                    // request stop it.
                    calc.Read(order);
                }
            }

        }

        public override IEnumerable<T> GetData<T>(int lv, ICalcOrder order, Func<long, double, T> conv)
        {
            // lv selects one of the eight level files; it is not range-checked here.
            string cachePath = prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, lv), prm.HashName);
            ReadInfo(MBK_INFO_NAME_FORMAT);

            using (var r = new MbkFileStream(cachePath))
            {
                r.SetRange(order.Start, order.End, headInfo.Head);

                long tick = 0;
                double dataS = 0;

                // Cancellation is checked before each item; because this is an iterator, the file
                // stays open until enumeration finishes or the enumerator is disposed.
                while (r.Read(out tick, out dataS) && !isCancel)
                {
                    OnCalcProgress(r.GetProgress());
                    yield return conv(tick, dataS);
                }
            }
        }

        public override void Dispose()
        { }

        #region COMMON_UseCalcData

        public override double GetRatio()
        {
            return 1;
        }

        public override SelectRange PointToRange(long s, int count, int lv = 0)
        {
            // Maps a point count to a tick range using the cache file of the given level.
            var cacheName = prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, lv), prm.HashName);
            return PointToRange(s, count, cacheName, MBK_INFO_NAME_FORMAT);
        }

        #endregion

    }
}
