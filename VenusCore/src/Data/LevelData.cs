/*
 * Builds, reads and removes per-channel level caches on disk for one calculation parameter set.
 * MakeCache runs a CommonCalc in level mode, writes the header info file first, then streams each
 * primary data block through eight MbkFilter instances into eight level cache files, while
 * secondary data blocks go unchanged into one leq cache file. GetData, PointToRange, ReadHeader
 * and ExistsCache read those files back through the same name formats. GetRatio takes its value
 * from LevelCalc or LevelGVCalc depending on GvIsEnabled.
 */
namespace VenusCore.Gears.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using VenusCore.Gears.Calc;
    using VenusCore.Gears.Calc.Interface;
    using VenusCore.Gears.Calculations;
    using VenusCore.Gears.FileReader;
    using VenusCore.Gears.Parameters;

    public class LevelData : CalcData2D
    {
        /// <summary>
        /// Channel and level are both zero-padded to two digits, so channel 3, level 5 gives
        /// "03mbk05.level.cache".
        /// </summary>
        public const string MBK_CACHE_NAME_FORMAT = "{0:d2}mbk{1:d2}.level.cache";
        public const string MBK_CACHE_NAME_FORMAT_LEQ = "{0:d2}leq.cache";
        public const string MBK_INFO_NAME_FORMAT = "{0:d2}mbk.level.info";

        public LevelData(ICalcParameter prm) : base(prm)
        {
        }

        public override void Clear()
        {
            // Each predicate needs the two-digit channel prefix, so only this channel's level, leq
            // and info files match, for example "03mbk00.level.cache" when Ch is 3.
            this.prm.RenameCache(this.prm.HashName, new Func<string, bool>[] { x => x.EndsWith("level.cache") && x.StartsWith(string.Format("{0:d2}", this.prm.Ch)), x => x.EndsWith("leq.cache") && x.StartsWith(string.Format("{0:d2}", this.prm.Ch)), x => x.EndsWith("level.info") && x.StartsWith(string.Format("{0:d2}", this.prm.Ch)) });
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Existence is judged from the info file alone, not from the level or leq files.
        /// </summary>
        public override bool ExistsCache(long start, long end) => 
            base.ExistsCache(MBK_INFO_NAME_FORMAT, start, end);

        public override double GetRatio()
        {
            // Each calculator is disposed as soon as its Ratio has been read.
            if (!this.prm.GvIsEnabled)
            {
                using (LevelCalc calc = new LevelCalc())
                {
                    calc.SetParam(this.prm);
                    return calc.Ratio;
                }
            }
            using (LevelGVCalc calc2 = new LevelGVCalc())
            {
                calc2.SetParam(this.prm);
                return calc2.Ratio;
            }
        }

        public override IEnumerable<T> GetData<T>(int lv, ICalcOrder order, Func<long, double, T> conv)
        {
            // lv picks one of the level files that MakeCache writes for levels 0 to 7.
            string fileName = this.prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, this.prm.Ch, lv), this.prm.HashName);
            // Loads headInfo so that Head is set before SetRange uses it; the bool result is
            // ignored.
            base.ReadInfo(MBK_INFO_NAME_FORMAT);
            using (MbkFileStream reader = new MbkFileStream(fileName))
            {
                reader.SetRange(order.Start, order.End, this.headInfo.Head);
                long time = 0L;
                double value = 0.0;
                // Runs as an iterator, so the file stays open until enumeration ends or the
                // enumerator is disposed.
                while (reader.Read(out time, out value))
                {
                    this.OnCalcProgress(reader.GetProgress());
                    yield return conv(time, value);
                }
            }
        }

        protected override void MakeCache(ICalcOrder order)
        {
            string mbkwritefile;
            double[] ratio;
            Action cancelWrite;
            EventHandler<ReadedDataEventArgs<double[]>> gWriteLHandler;
            using (CommonCalc calc = new CommonCalc(this.prm, CommonCalc.CalcConvetClass.LevelCalc))
            {
                calc.SetParam(this.prm);
                // Keeps a cancel delegate for the running calc in cancelAction while the cache is
                // built.
                cancelWrite = () => calc.Cancel();
                this.cancelAction = cancelWrite;
                // The header is written before any data, aligned to the sampling-rate grid through
                // FixedSamplingRateTicks.
                this.headInfo.Head = Functions.FixedSamplingRateTicks(this.prm.SamplingRate, order.Start);
                this.headInfo.Tail = order.End;
                this.headInfo.Ratio = calc.Ratio;
                this.headInfo.Freq = new double[0];
                base.WriteInfo(MBK_INFO_NAME_FORMAT);
                string[] mbkfiles = (from x in Enumerable.Range(0, 8) select this.prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, this.prm.Ch, x), this.prm.HashName)).ToArray<string>();
                mbkwritefile = this.prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT_LEQ, this.prm.Ch), this.prm.HashName);
                // Takes samples per calc output step, for example 1000 / 10 = 100, and ratio[0] is
                // also passed to the leq writer.
                ratio = MbkFilter.GetMbkRatio(((double) this.prm.SamplingRate) / ((double) calc.Ratio));
                using (MbkFileStream leqWriter = new MbkFileStream(mbkwritefile, Functions.FixedSamplingRateTicks(this.prm.SamplingRate, order.Start), ratio[0], this.prm.SamplingRate))
                {
                    using (MbkStreamArray mbkWriter = new MbkStreamArray(mbkfiles, Functions.FixedSamplingRateTicks(this.prm.SamplingRate, order.Start), ratio, this.prm.SamplingRate))
                    {
                        // Each level has its own filter with a block size taken from its index, so
                        // parallel iterations never share a filter or a writer.
                        MbkFilter[] mbk = (from x in Enumerable.Range(0, 8) select new MbkFilter(MbkFilter.GetBlockSize(x))).ToArray<MbkFilter>();
                        calc.SetReadedDataEvent((s, e) =>
                        {
                            this.OnAnalyzeProgress(calc.GetProgress());
                            // Levels are processed concurrently, but each level writes its
                            // filtered values in order.
                            Parallel.For(0, mbkfiles.Length, m =>
                            {
                                double[] filtered = mbk[m].Set(e.Data);
                                foreach (double num in filtered)
                                {
                                    mbkWriter[m].Write(num);
                                }
                            });
                        });
                        gWriteLHandler = delegate (object s, ReadedDataEventArgs<double[]> e) {
                            foreach (double num in e.Data)
                            {
                                leqWriter.Write(num);
                            }
                        };
                        calc.SetReadedSecondDataEvent(gWriteLHandler);
                        // Read drives both events; once it returns, the using blocks dispose both
                        // writers.
                        calc.Read(order);
                    }
                }
            }
        }

        public override bool ReadHeader() => 
            base.ReadInfo(MBK_INFO_NAME_FORMAT);

        public override SelectRange PointToRange(long s, int count, int lv = 0)
        {
            // Same file name as GetData, so lv must refer to a level that MakeCache wrote.
            string cachePath = this.prm.GetCachePath(string.Format(MBK_CACHE_NAME_FORMAT, this.prm.Ch, lv), this.prm.HashName);
            return base.PointToRange(s, count, cachePath, MBK_INFO_NAME_FORMAT);
        }
    }
}
