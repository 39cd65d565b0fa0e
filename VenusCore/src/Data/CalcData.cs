/*
 * Base for computed data that is cached on disk per channel and queried by tick range. MakeData
 * asks the subclass's ExistsCache whether the cache already covers the requested range. If it does
 * not, MakeData moves the order's end forward by one sample at a ratio chosen by MbkFilter, makes
 * sure a "_Temp" folder exists, and calls the subclass's MakeCache. The cache header (head tick,
 * tail tick, ratio and frequencies) is kept in headInfo. ReadInfo loads the header and WriteInfo
 * saves it, and ExistsCache, PointInRange and PointToRange read it, so their results depend on the
 * last ReadInfo call. Cancel raises a flag and runs cancelAction, which MakeData sets to null once
 * MakeCache returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Data
{
    /// <summary>
    /// Subclasses supply the cache through MakeCache, ExistsCache, ReadHeader, Clear, Dispose and
    /// PointToRange. The value GetRatio returns divides SamplingRate to give the sample rate used
    /// for every tick-to-index conversion here.
    /// </summary>
    public abstract class CalcData : IDisposable
    {
        /// <summary>中核となる計算データ用ファイルヘッダ・テール情報</summary>
        [StructLayout(LayoutKind.Sequential)]
        protected struct HeadInfo
        {
            /// <summary>先頭ティック</summary>
            public long Head;
            /// <summary>末尾ティック</summary>
            public long Tail;
            /// <summary>比率(5, 25...)</summary>
            public int Ratio;
            /// <summary>周波数</summary>
            public double[] Freq;
        }

        /// <summary>
        /// ReadInfo fills this from an info file, and WriteInfo saves it. When ReadInfo finds no
        /// file, every field is zeroed and Freq is set to null.
        /// </summary>
        protected HeadInfo headInfo;

        /// <summary>キャンセルのフラグを取得・設定します.</summary>
        public bool IsCancel
        {
            get
            {
                return this.isCancel;
            }
            set
            {
                this.isCancel = value;
            }
        }
        protected bool isCancel = false;
        protected ICalcParameter prm;
        /// <summary>
        /// Starts as an empty action so that Cancel called before MakeData does nothing more than
        /// set the flag.
        /// </summary>
        protected  Action cancelAction;

        public abstract void Clear();

        public CalcData(ICalcParameter prm)
        {
            this.prm = prm;
            this.cancelAction = () => { };
        }

        /// <summary>計算データを作成します.</summary>
        /// <param name="order">件数(比率件数)</param>
        /// <returns>打ち消された場合はfalse,それ以外は</returns>
        public virtual bool MakeData(ICalcOrder order)
        {
            // Cleared at the start so that a cancel from an earlier run does not stop this one.
            this.isCancel = false;

            if (!this.ExistsCache(order.Start, order.End))
            {
                int i = 0;
                // GetMbkNo returns through i an index into the ratio table built on the next line.
                // The rate at that index decides where the order's end is moved to.
                MbkFilter.GetMbkNo(prm.SamplingRate, order.Start, order.End, 1.0f, out i);
                double[] mbkArray = MbkFilter.GetMbkRatio(prm.SamplingRate / this.GetRatio()).ToArray();
                order = ToFixedLastOne(order, mbkArray[i]);
                prm.GetCacheFolder(prm.HashName);
                // Same folder name that WriteInfo builds, namely the cache folder with "_Temp"
                // appended.
                string temp = prm.GetCacheFolder(prm.HashName) + "_Temp";
                if (!Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(temp))
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.CreateDirectory(temp);
                }
                this.MakeCache(order);

                // From here on, Cancel only sets isCancel and no longer runs an action.
                this.cancelAction = null;
                if (this.isCancel)
                {
                    return false;
                }
            }
            else
            {
                // On a cache hit no analysis runs. Instead, every handler currently subscribed to
                // AnalyzeProgress is also attached to CalcProgress.
                this.AddAnalyzeProgressTOCalcProgress();
            }

            // Returns true unless Cancel was called while this method ran.
            return !this.isCancel;
        }

        protected void AddAnalyzeProgressTOCalcProgress()
        {
            // Adds the current invocation list of AnalyzeProgress, which may be null, as a handler
            // of CalcProgress. Handlers that subscribe to AnalyzeProgress later are not included.
            this.CalcProgress += this.AnalyzeProgress;
        }

        protected abstract void MakeCache(ICalcOrder order);

        /// <summary>キャッシュが有効か調べます.</summary>
        public abstract bool ExistsCache(long start, long end);

        /// <summary>安定個所範囲の末尾が対象外の値になった場合に範囲の末尾を変更します</summary>
        /// <param name="reorder">計算</param>
        /// <param name="r">周波数</param>
        /// <returns>変更後の安定個所範囲</returns>
        protected virtual ICalcOrder ToFixedLastOne(ICalcOrder reorder, double r)
        {
            // Moves End to the tick of the sample index after the one TicksToIndex gives for it,
            // at rate r. The result is capped at TotalTicks, and a new order is returned with
            // Start, Files and ReadMode carried over unchanged.
            long index = FileReader.TicksConverter.TicksToIndex(reorder.End, r);
            long endTicks = FileReader.TicksConverter.IndexToTicks(index + 1, r);
            endTicks = Math.Min(endTicks, this.prm.TotalTicks);
            ICalcOrder order = new CalcOrder { Start = reorder.Start, End = endTicks, Files = reorder.Files, ReadMode = reorder.ReadMode };
            return order;
        }

        public abstract void Dispose();

        public void Cancel()
        {
            // The flag is set before the action runs, so both the action and any code that polls
            // isCancel see the cancel.
            this.isCancel = true;
            if (this.cancelAction != null)
            {
                this.cancelAction();
            }
        }

        public abstract double GetRatio();

        #region キャッシュ情報操作
        protected bool ReadInfo(string path)
        {
            // path is a format string whose {0} is filled with the channel. The cache folder is
            // checked first, and the temp cache folder only if the cache folder has no such file.
            string file = System.IO.Path.Combine(this.prm.GetCacheFolder(this.prm.HashName), string.Format(path, this.prm.Ch));
			string temp = System.IO.Path.Combine(this.prm.GetTempCacheFolder(this.prm.HashName), string.Format(path, this.prm.Ch));
            string tempFld = this.prm.GetTempCacheFolder(this.prm.HashName);

            if (System.IO.File.Exists(file))
            {
                using (var r = new BinaryReader(System.IO.File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    // Layout: Int64 head, Int64 tail, Int32 ratio, Int32 count, then count
                    // doubles. This is the same order WriteInfo writes.
                    this.headInfo.Head = r.ReadInt64();
                    this.headInfo.Tail = r.ReadInt64();
                    this.headInfo.Ratio = r.ReadInt32();
                    var size = r.ReadInt32();
                    this.headInfo.Freq = new double[size];
                    for (int i = 0; i < this.headInfo.Freq.Length; i++)
                    {
                        this.headInfo.Freq[i] = r.ReadDouble();
                    }
                }
                return true;
            }
            else if(Directory.Exists(tempFld) && File.Exists(temp))
            {
                using (var r = new BinaryReader(System.IO.File.Open(temp, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    this.headInfo.Head = r.ReadInt64();
                    this.headInfo.Tail = r.ReadInt64();
                    this.headInfo.Ratio = r.ReadInt32();
                    var size = r.ReadInt32();
                    this.headInfo.Freq = new double[size];
                    for (int i = 0; i < this.headInfo.Freq.Length; i++)
                    {
                        this.headInfo.Freq[i] = r.ReadDouble();
                    }
                }
                return true;
            }

            this.headInfo.Head = 0;
            this.headInfo.Tail = 0;
            this.headInfo.Freq = null;
            this.headInfo.Ratio = 0;

            return false;
        }

        protected void WriteInfo(string path)
        {
            // Always writes into the "_Temp" folder. CreateDirectory does nothing if the folder
            // exists, and FileMode.Create overwrites an older file.
            string temp = System.IO.Path.Combine(this.prm.GetCacheFolder(this.prm.HashName) + "_Temp", string.Format(path, this.prm.Ch));
            System.IO.Directory.CreateDirectory(this.prm.GetCacheFolder(this.prm.HashName) + "_Temp");

            using (var w = new BinaryWriter(File.Open(temp, FileMode.Create, FileAccess.Write)))
            {
                w.Write(this.headInfo.Head);
                w.Write(this.headInfo.Tail);
                w.Write(this.headInfo.Ratio);
                // headInfo.Freq must be set before this call, because its Length is read here.
                w.Write(this.headInfo.Freq.Length);
                for (int i = 0; i < this.headInfo.Freq.Length; i++)
                {
                    w.Write(this.headInfo.Freq[i]);
                }
            }
        }
        #endregion

        protected bool ExistsCache(string path, long start, long end)
        {
            ICalcOrder order = new CalcOrder { Start = start, End = end };
            // The range is adjusted only when start differs from end. An empty range is checked
            // against the header exactly as given.
            if (start != end)
            {
                int i = 0;
                MbkFilter.GetMbkNo(this.prm.SamplingRate, order.Start, order.End, 1.0f, out i);
                double[] mbkArray = MbkFilter.GetMbkRatio(this.prm.SamplingRate / this.GetRatio()).ToArray();
                order = this.ToFixedLastOne(order, mbkArray[i]);
                start = order.Start;
                end = order.End;

                // １件超過での計算防止
                long totalSamples = FileReader.TicksConverter.TicksToIndex(prm.TotalTicks, prm.SamplingRate / this.GetRatio());
                long totalHead = FileReader.TicksConverter.IndexToTicks(totalSamples, prm.SamplingRate / this.GetRatio());
                if (end >= totalHead)
                {
                    end = totalHead;
                }
            }

            if (this.ReadInfo(path))
            {
                // Both ends are snapped to the sampling grid before being compared with the
                // header.
                start = Parameters.Functions.FixedSamplingRateTicks(prm.SamplingRate, start);
                end = Parameters.Functions.FixedSamplingRateTicks(prm.SamplingRate, end);
                var head = this.headInfo.Head;
                var tail = this.headInfo.Tail;
                // For example, with head 0 and tail 1000, a range of 100 to 500 exists, while 100
                // to 1200 does not and triggers Clear.
                var exist = head <= start && end <= tail && !(start > end);

                if (!exist)
                {
                    this.Clear();
                }

                return exist;
            }
            // A missing header returns false without calling Clear.
            return false;
        }

        public double PointsToSecondsRange(long pointCount)
        {
            // For example, 1000 points at a SamplingRate of 1000 and a ratio of 5 gives 5.0.
            return ((double)pointCount / this.prm.SamplingRate) * this.GetRatio();
        }

        public virtual bool ExistsPoint(long s, long e)
        {
            return this.PointInRange(s, e) > 0;
        }

        public virtual long PointInRange(long s, long e)
        {
            // Indexes are counted from the cache head, with true passed for the start and false
            // for the end. head is floored at 0 and tail is capped at AllSamples. The result can
            // be zero or negative when e is not after s.
            double r = this.prm.SamplingRate / this.GetRatio();

            long head = FileReader.TicksConverter.TicksToIndex(s, r, true, this.GetChacheHead());
            long tail = FileReader.TicksConverter.TicksToIndex(e, r, false, this.GetChacheHead());

            if (head < 0)
            {
                head = 0;
            }

            if (tail > prm.AllSamples)
            {
                tail = prm.AllSamples;
            }

            long len = tail - head;
            return len;
        }

        public long GetChacheHead()
        {
            // Both getters return values from the last ReadInfo call, which are 0 if no info file
            // was found.
            return this.headInfo.Head;
        }

        public long GetCacheTail()
        {
            return this.headInfo.Tail;
        }

        public abstract bool ReadHeader();

        public event EventHandler<ProgressEventArgs> AnalyzeProgress;
        public event EventHandler<ProgressEventArgs> CalcProgress;
        public double AnalyzeProgressValue { get; protected set; }
        public double CalcProgressValue { get; protected set; }

        protected void OnAnalyzeProgress(double prog)
        {
            this.AnalyzeProgressValue = prog;
            // The delegate is copied before the null check, so a handler removed between the check
            // and the call cannot cause a null invocation.
            var hnd = this.AnalyzeProgress;
            if (hnd != null)
            {
                hnd(this, new ProgressEventArgs(prog));
            }
        }

        protected void OnCalcProgress(double prog)
        {
            this.CalcProgressValue = prog;
            var hnd = this.CalcProgress;
            if (hnd != null)
            {
                hnd(this, new ProgressEventArgs(prog));
            }
        }

        public abstract SelectRange PointToRange(long s, int count, int lv = 0);

        protected SelectRange PointToRange(long s, int count, string cachePath, string infoPathFormat)
        {
            // The return value is ignored. If no info file exists, Head and Tail are 0 and every
            // converted tick clamps to 0.
            this.ReadInfo(infoPathFormat);

            using (MbkFileStream r = new MbkFileStream(cachePath))
            {

                Func<long, int, long> conv = Fn.New<long, int, long>((ticks, add) =>
                {
                    // Ticks are clamped into the cached head and tail range and converted to a
                    // sample index relative to Head at the stream's perSample. Then add samples
                    // are added, and the result is converted back, clamped again and snapped to
                    // the sampling grid.
                    if (ticks < this.headInfo.Head)
                    {
                        ticks = this.headInfo.Head;
                    }
                    else if (ticks > this.headInfo.Tail)
                    {
                        ticks = this.headInfo.Tail;
                    }
                    long index = FileReader.TicksConverter.TicksToIndex(ticks - this.headInfo.Head, r.perSample);
                    long st = FileReader.TicksConverter.IndexToTicks(index + add, r.perSample) + this.headInfo.Head;
                    if (st < this.headInfo.Head)
                    {
                        st = this.headInfo.Head;
                    }
                    else if (st > this.headInfo.Tail)
                    {
                        st = this.headInfo.Tail;
                    }

                    return Functions.FixedSamplingRateTicks(this.prm.SamplingRate, st);
                });

                // The range runs from the sample holding s to count samples later. Both ends stay
                // within the cached range.
                return new SelectRange(conv(s, 0), conv(s, count));
            }
        }
    }
}
