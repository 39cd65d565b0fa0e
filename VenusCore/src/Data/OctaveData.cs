/*
 * Builds and reads band-level caches for one channel. MakeCache runs CommonCalc with the octave
 * conversion, stores the calc's Ratio and band frequencies in the info header, and handles two
 * event streams: per-band data passed through eight MbkFilter levels per band into eight level
 * files, and a second stream written unfiltered into one leq file. Both are written time-major,
 * with the values of all bands for one time index written together. GetData reads records back in
 * groups of Freq.Length+1, applies SecondFilter to the Leq column of each full group and yields
 * it; GetTimes yields ticks only. AdjustCalcRange snaps display ranges to whole blocks of Ratio
 * samples.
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

namespace VenusCore.Gears.Data
{
    public class OctaveData : CalcData3D
    {
        #region Fields

        /// <summary>
        /// For example channel 3 gives "03band.info"; level files add a level index, so level 2 is
        /// "03mbk02.level.band.cache", and the leq file has no level, "03leq.band.cache".
        /// </summary>
        public const string MBK_INFO_NAME_FORMAT = "{0:d2}band.info";
        public const string MBK_CACHE_NAME_FORMAT = "{0:d2}mbk{1:d2}.level.band.cache";
        public const string MBK_CACHE_NAME_FORMAT_LEQ = "{0:d2}leq.band.cache";

        #endregion

        #region Constructors

        public OctaveData(ICalcParameter prm) :
            base(prm)
        {
            // Loads the header now so Freq, which reads headInfo, is filled when a cache already
            // exists; the result is not checked.
            ReadInfo(MBK_INFO_NAME_FORMAT);
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// キャッシュは再計算ができるようにリネームする
        /// </summary>
        public override void Clear()
        {
            // Matches this channel's band caches and band info by name prefix and suffix, so both
            // level files and the leq file are renamed.
            prm.RenameCache(prm.HashName, new Func<string, bool>[] { x => x.EndsWith("band.cache") && x.StartsWith(string.Format("{0:d2}", prm.Ch)), x => x.EndsWith("band.info") && x.StartsWith(string.Format("{0:d2}", prm.Ch)) });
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
            using (var calc = new CommonCalc(prm, CommonCalc.CalcConvetClass.OctaveCalc))
            {
                calc.SetParam(prm);

                cancelAction = () => calc.Cancel();

                headInfo.Head = Functions.FixedSamplingRateTicks(prm.SamplingRate, order.Start);
                headInfo.Tail = order.End;
                // Ratio is the number of input samples per calculated value; GetBlockNum and
                // ToTick use it to convert between ticks and blocks.
                headInfo.Ratio = calc.Ratio;
                headInfo.Freq = calc.Freq;

                WriteInfo(MBK_INFO_NAME_FORMAT);

                var mbkfiles = Enumerable.Range(0, 8).Select(x => prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, x), prm.HashName)).ToArray();
                var leq_file_path = prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT_LEQ, prm.Ch), prm.HashName);

                // Level ratios are computed at the calc's output rate; for example 48000 Hz with
                // Ratio 4 uses 12000.
                var mbk_ratio = MbkFilter.GetMbkRatio(prm.SamplingRate / (double)calc.Ratio);

                // A leading 0.0 is placed before the band frequencies, so the lists given to both
                // writers have Freq.Length+1 entries, the group size the readers use.
                var freq_leq = new[] { 0.0 }.Concat(calc.Freq).ToArray();
                // The leq file uses only the first level ratio, mbk_ratio[0].
                using (var leqWriter = new MbkFileStreamFreq(leq_file_path, Functions.FixedSamplingRateTicks(prm.SamplingRate, order.Start), mbk_ratio[0], freq_leq, prm.SamplingRate))
                using (var mbkWriter = new MbkStreamFreqArray(mbkfiles, Functions.FixedSamplingRateTicks(prm.SamplingRate, order.Start), mbk_ratio, freq_leq, prm.SamplingRate))
                {
                    // Filters are indexed [band][level], giving each band and level pair its own
                    // instance.
                    var mbk = Enumerable.Range(0, calc.BandNum).Select(b => Enumerable.Range(0, 8).Select(x => new MbkFilter(MbkFilter.GetBlockSize(x))).ToArray()).ToArray();
                    calc.SetReadedDataEvent((s, e) =>
                    {
                        OnAnalyzeProgress(calc.GetProgress());

                        // Levels run in parallel; iteration m uses only filters mbk[x][m] and
                        // writer mbkWriter[m], so no two iterations share one.
                        Parallel.For(0, mbkfiles.Length, m =>
                        {
                            var filterd = Enumerable.Range(0, e.Data.Length).Select(x => mbk[x][m].Set(e.Data[x])).ToArray();
                            // The loop length comes from band 0 and is applied to every band.
                            var length = filterd[0].Length;
                            // Values are interleaved time-major: with 2 bands and 3 outputs the
                            // order is b0t0, b1t0, b0t1, b1t1, b0t2, b1t2.
                            for (var i = 0; i < length; i++)
                            {
                                for (var j = 0; j < filterd.Length; j++)
                                {
                                    mbkWriter[m].Write(filterd[j][i]);
                                }
                            }
                        });
                    });
                    // The second stream skips MbkFilter and is written in the same time-major
                    // order into the single leq file, outside any parallel loop.
                    calc.SetReadedSecondDataEvent((s, e) =>
                    {
                        var length = e.Data[0].Length;
                        for (var i = 0; i < length; i++)
                        {
                            for (var j = 0; j < e.Data.Length; j++)
                            {
                                leqWriter.Write(e.Data[j][i]);
                            }
                        }
                    });
                    // Read raises both events while it runs; cancelAction lets Cancel stop it.
                    calc.Read(order);
                }
            }
        }

        public override IEnumerable<T> GetData<T>(int lv, ICalcOrder order, Func<long, double, double, T> conv)
        {
            string cachePath = prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, lv), prm.HashName);
            ReadInfo(MBK_INFO_NAME_FORMAT);

            using (var r = new MbkFileStreamFreq(cachePath))
            using (var filter = new SecondFilter(prm.BandWidth, prm.BandLower, prm.StatsIntegralDifferential, prm.StatsFrequencyWeighting, Freq.Length))
            {
                r.SetRange(order.Start, order.End, headInfo.Head);

                // These arrays hold one group: one record per entry of the frequency list,
                // including the leading slot.
                var tick = new long[Freq.Length + 1];
                var dbMax = new double[Freq.Length + 1];
                var dbLeq = new double[Freq.Length + 1];
                int ch = 0;

                // Each record is read straight into slot ch of the group arrays.
                while (r.Read(out tick[ch], out dbMax[ch], out dbLeq[ch]))
                {
                    // On cancel the enumeration ends at once and any partly filled group is
                    // dropped.
                    if (isCancel)
                    {
                        Dispose();
                        break;
                    }

                    OnCalcProgress(r.GetProgress());

                    // ch cycles through the group; with Freq.Length 3 the group holds 4 records
                    // and is yielded only when the fourth wraps ch back to 0, so a trailing
                    // partial group is never yielded.
                    ch = (ch + 1) % (Freq.Length + 1);
                    if (ch != 0) continue;

                    // SecondFilter sees the whole group's Leq values before any of them are
                    // yielded; the max values go to conv as read.
                    filter.Filter(dbLeq);
                    for (int i = 0; i < Freq.Length + 1; i++)
                    {
                        yield return conv(tick[i], dbMax[i], dbLeq[i]);
                    }
                }

            }

        }

        /// <summary>
        /// Unlike GetData, yields every tick that ReadTime returns, with no grouping, filtering or
        /// cancellation check.
        /// </summary>
        public IEnumerable<long> GetTimes(int lv, ICalcOrder order)
        {
            string cachePath = prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, lv), prm.HashName);
            ReadInfo(MBK_INFO_NAME_FORMAT);

            using (var r = new MbkFileStreamFreq(cachePath))
            {
                r.SetRange(order.Start, order.End, headInfo.Head);

                long tick = 0;

                while (r.ReadTime(out tick))
                {
                    OnCalcProgress(r.GetProgress());
                    yield return tick;
                }
            }

        }

        /// <summary>
        /// 解析範囲の修正。
        /// </summary>
        private SelectRange AdjustAnalyzeRange(SelectRange analyzeRange)
        {
            // Snaps the start to the sampling grid, then sets the end to the start plus a whole
            // number of blocks, dropping any partial block.
            analyzeRange.Start = Functions.FixedSamplingRateTicks(prm.SamplingRate, analyzeRange.Start);
            int blockNum = GetBlockNum(prm.SamplingRate, analyzeRange.Start, analyzeRange.End);
            analyzeRange.End = analyzeRange.Start + ToTick(prm.SamplingRate, blockNum);
            return analyzeRange;
        }

        private int GetBlockNum(int samplingRate, long s, long e)
        {
            long duration = e - s;
            // Ticks are treated as 10,000,000 per second; for example 1 second at 48000 Hz with
            // Ratio 4 gives 12000 blocks, and Floor drops a partial block.
            int bn = (int)Math.Floor((duration / 10000000.0) * (samplingRate / headInfo.Ratio));
            return bn;
        }

        private long ToTick(double samplingRate, int block)
        {
            // ToTick reloads the header on each call and throws if no header can be read, so range
            // adjustment needs an existing cache.
            if (ReadInfo(MBK_INFO_NAME_FORMAT) == false) throw new Exception("cache not found");
            // A block count becomes a sample index of block times Ratio before conversion to ticks
            // against Head.
            long tick = TicksConverter.IndexToTicks(block * headInfo.Ratio, samplingRate, true, headInfo.Head);
            return tick;
        }

        /// <summary>
        /// 解析範囲の修正
        /// </summary>
        public SelectRange AdjustCalcRange(SelectRange analyzeRange, SelectRange selectRange)
        {
            analyzeRange = AdjustAnalyzeRange(analyzeRange);

            long dispS = selectRange.Start;
            long dispE = selectRange.End;

            // A display start at or before the analysis start is clamped to it; otherwise it moves
            // to a block boundary.
            if (dispS <= analyzeRange.Start)
            {
                dispS = analyzeRange.Start;
            }
            else
            {
                // The 10-tick step back keeps a start that is already on a boundary: at 1000 Hz
                // with Ratio 1, a start 30,000 ticks in gives block 2 for the shifted value, so
                // block 3, the one starting there, is used instead of block 4.
                int block = GetBlockNum(prm.SamplingRate, analyzeRange.Start, dispS - 10);
                long tick = ToTick(prm.SamplingRate, block + 1);
                dispS = analyzeRange.Start + tick;
            }

            // An end at or past the analysis end is clamped to it; otherwise it is rounded down to
            // the last whole block before it.
            if (analyzeRange.End <= dispE)
            {
                dispE = analyzeRange.End;
            }
            else
            {
                int block = GetBlockNum(prm.SamplingRate, analyzeRange.Start, dispE);
                long tick = ToTick(prm.SamplingRate, block);
                dispE = analyzeRange.Start + tick;
            }

            return new SelectRange(dispS, dispE);
        }

        public override void Dispose()
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Reflects the header most recently read or written; readers size their group arrays from
        /// it.
        /// </summary>
        public double[] Freq { get { return headInfo.Freq; } }

        #endregion

        #region CalcData3D


        /// <summary>
        /// 内部で計算する倍率
        /// </summary>
        public override double GetRatio()
        {
            // Builds a fresh calc from the parameters just to read its Ratio, so this works
            // without any cache; the Gv variant is used when prm.GvIsEnabled.
            if (prm.GvIsEnabled)
            {
                using (var calc = new OctaveGvCalc())
                {
                    calc.SetParam(prm);
                    return calc.Ratio;
                }
            }
            else
            {
                using (var calc = new OctaveCalc())
                {
                    calc.SetParam(prm);
                    return calc.Ratio;
                }
            }
        }

        public override SelectRange PointToRange(long s, int count, int lv = 0)
        {
            // Maps a point count to a tick range using the level file for lv.
            var cacheName = prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, prm.Ch, lv), prm.HashName);
            return PointToRange(s, count, cacheName, MBK_INFO_NAME_FORMAT);
        }

        #endregion

    }
}
