/*
 * Writes the waveform data of several channels into one delimited text output, with one column per
 * channel. MakeSource steps every channel's data enumerator in lockstep and turns each step into a
 * row of a time string plus one converted value per channel. MakeTshortLines writes these rows in
 * batches. MakeSettingBlockLines and MakeCalcBlockLines write per-channel settings and statistics,
 * and return how many lines they wrote. MakeSource stores progress that GetProgress reads, and
 * Cancel sets a flag that MakeTshortLines checks after each row.
 */
namespace VenusCore.Gears.SaveProcess
{
    #region using
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using VenusCore.Gears.Calibrator;
    using VenusCore.Gears.Calc;
    using VenusCore.Gears.Calc.Interface;
    using VenusCore.Gears.ContextMaker.Linear.Interface;
    using VenusCore.Gears.Contexts;
    using VenusCore.Gears.Data;
    using VenusCore.Gears.Parameters;
    #endregion using

    /// <summary>
    /// ドキュメントへの保存処理を行うクラスです。
    /// </summary>
    class SaveGraphToMultiTextWave : SaveGraphToTextBase, IToText
    {
        #region メンバー変数の宣言と初期化
        /// <summary>
        /// セパレータ用の文字列
        /// </summary>
        private char separete;

        /// <summary>
        /// パラメーター
        /// </summary>
        private ApplicationSetting applicationSetting;

        /// <summary>
        /// チャネルの集合
        /// </summary>
        private IEnumerable<ChannelContext> ctxts;
        #endregion メンバー変数の宣言と初期化

        #region public メソッド
        /// <summary>
        /// 新規インスタンスを初期化します
        /// </summary>
        /// <param name="ctxts">チャネルの集合</param>
        /// <param name="separete">セパレータ用の文字列</param>
        /// <param name="applicationSetting">アプリケーションパラメーター</param>
        public SaveGraphToMultiTextWave(IEnumerable<ChannelContext> ctxts, char separete, ApplicationSetting applicationSetting)
        {
            // Each Make* method enumerates ctxts again, so it must yield the same channels in the
            // same order every time, or the header, setting, statistic and data columns will not
            // line up.
            this.ctxts = ctxts;
            this.separete = separete;
            this.applicationSetting = applicationSetting;
            // SetupBase reads ctxts and separete, so it must run after the assignments above.
            this.SetupBase();
        }

        /// <summary>
        /// 記述内容の全行の、先頭の「識別子と、記述内容の元データ列挙の組み」を得ます。
        /// </summary>
        /// <returns>「識別子、同内容の元データの集合」の組みの集合</returns>
        public IEnumerable<Tuple<string, IEnumerable<string>>> MakeSource()
        {
            var from = VenusCore.Gears.Calibrator.From.Wave;
            // The iterator body only runs on the first MoveNext, possibly on another thread, so
            // the culture captured in SetupBase is reapplied here to keep number and date
            // formatting consistent.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = this.Culture;

            // For each channel this builds the calc parameter, a LinearData reader, and a
            // CalcOrder covering the monitor-selected range with its read mode and files. It then
            // takes an enumerator of time/value pairs. ToArray materialises the enumerators once,
            // so the loop below advances the same objects instead of rebuilding the pipeline on
            // every pass.
            var sources = this.ctxts
                .Select(ctxt => new { ctxt, prm = ctxt.Parameter.ToCalcParameter(ctxt.Project) })
                .Select(a => new { a, cache = new LinearData(a.prm) })
                .Select(b => new { b, order = new CalcOrder { Start = b.a.ctxt.Parameter.MonitorSelectRange.Start, End = b.a.ctxt.Parameter.MonitorSelectRange.End, ReadMode = b.a.prm.ReadMode, Files = b.a.prm.Files } })
                .Select(c => new { c, data = c.b.cache.GetData(0, c.order, (t, v) => new { X = t, Y = v }) })
                .Select(d => new { d.c.b.a.ctxt, data = d.data.GetEnumerator(), d.c.b.cache })
                .ToArray();

            // All stops at the first channel whose MoveNext returns false, so the row count is
            // that of the shortest channel. For example, channels holding 100 and 80 samples give
            // 80 rows.
            while (sources.All(x => x.data.MoveNext()))
            {
                var items = sources.Select(x => x);
                // Only the first channel supplies the row's time stamp and the progress value; the
                // other channels contribute only their Y values.
                var first = items.First();
                this.Progress = first.cache.CalcProgressValue;
                // Item2 is a deferred Select that reads data.Current when it is enumerated. A
                // consumer must therefore materialise it before advancing to the next row, or it
                // will read values from the later row.
                yield return Tuple.Create(this.FromDateDetail(first.data.Current.X, first.ctxt.Parameter), items.Select(x => this.FromdBFreq(from, x.ctxt.Parameter.Axis.IsTimeAxisDBDisplay, x.data.Current.Y, x.ctxt.Parameter)));
            }
        }

        /// <summary>
        /// Tshortの行を書き込みます。
        /// </summary>
        /// <param name="builder">書き込み先</param>
        /// <param name="lineCount">書き込む行数</param>
        /// <param name="source">Tshort列挙</param>
        /// <returns>続きのデータがあり、取り消されていなければtrue</returns>
        public bool MakeTshortLines(StreamWriter builder, int lineCount, IEnumerator<Tuple<string, IEnumerable<string>>> source)
        {
            // The section title and column header are written on every call, ahead of this call's
            // batch of rows.
            this.Write(builder, "[Tshort Data]");
            this.Write(builder, "Time", this.ctxts.Select(x => x.Parameter.GraphName).ToArray());

            // Precondition: source must already be positioned on a valid row, because Current is
            // written before MoveNext. For example, if lineCount is 3 and only 2 rows remain, 2
            // rows are written and the method returns false.
            for (int i = 0; i < lineCount; i++)
            {
                this.Write(builder, source.Current.Item1, source.Current.Item2.ToArray());

                // Cancellation is checked only after a row is written, so at least one row goes
                // out per call even when the flag is already set.
                if (!source.MoveNext() || this.isCancel)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 演算結果の行を書き込みます。
        /// </summary>
        /// <param name="builder">書き込み先</param>
        /// <returns>書き込んだ行数</returns>
        public int MakeCalcBlockLines(StreamWriter builder)
        {
            // The count includes 2 header lines, one line per channel and the closing blank line,
            // so 3 channels give 6.
            int results = 0;

            this.Write(builder, "[Calc Data]");
            this.Write(builder, "Graph", "Max", "Time of Max", "Min", "Time of Min", "Average", "Variance", "Root Mean Square");
            results += 2;

            foreach (var ctxt in this.ctxts)
            {
                var from = VenusCore.Gears.Calibrator.From.Wave;
                var isTimeAxisDBDisplay = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;
                var cl = ctxt.LinearCalcContext;

                bool isDrow = false;

                // Statistics are printed only when the calc range has Start >= 0 and End > 0. For
                // example, Start=0 and End=0, or Start=-1, yield "-----" in every column of that
                // channel's row.
                if (ctxt.Parameter.TimeGraphCalcRange.Start >= 0 && ctxt.Parameter.TimeGraphCalcRange.End > 0)
                {
                    isDrow = true;
                }

                this.Write
                (
                    builder,
                    ctxt.Parameter.GraphName,
                    isDrow ? this.FromValue(from, isTimeAxisDBDisplay, cl.Max, ctxt.Parameter) : "-----",
                    isDrow ? this.FromDateDetail(cl.TimeOfMax.Ticks, ctxt.Parameter) : "-----",
                    isDrow ? this.FromValue(from, isTimeAxisDBDisplay, cl.Min, ctxt.Parameter) : "-----",
                    isDrow ? this.FromDateDetail(cl.TimeOfMin.Ticks, ctxt.Parameter) : "-----",
                    isDrow ? this.FromValue(from, isTimeAxisDBDisplay, cl.Ave, ctxt.Parameter) : "-----",
                    isDrow ? this.FromVariance(from, isTimeAxisDBDisplay, cl.Variance, ctxt.Parameter) : "-----",
                    isDrow ? this.FromValue(from, isTimeAxisDBDisplay, cl.Rms, ctxt.Parameter) : "-----");
                results++;
            }

            // The blank separator line is counted as well.
            builder.WriteLine();
            results++;
            return results;
        }

        /// <summary>
        /// 設定内容の行を書き込みます。
        /// </summary>
        /// <param name="builder">書き込み先</param>
        /// <returns>書き込んだ行数</returns>
        public int MakeSettingBlockLines(StreamWriter builder)
        {
            var from = VenusCore.Gears.Calibrator.From.Wave;
            this.Write(builder, "[Setting]");
            this.Write(builder, "Graph", this.ctxts.Select(x => x.Parameter.GraphName).ToArray());
            // Only the first entry of each channel's Files list is shown.
            this.Write(builder, "File Name", this.ctxts.Select(x => x.Parameter.Files[0]).ToArray());
            // Ch is stored zero-based and displayed one-based, so Ch=0 prints as 1.
            this.Write(builder, "Channel", this.ctxts.Select(x => x.Parameter.Ch + 1).ToArray());
            this.Write(builder, "Sampling Frequency", this.ctxts.Select(x => x.Parameter.SamplingRate).ToArray());
            this.Write(builder, "Calibration", this.ctxts.Select(x => FromBoolCalibration(!x.Parameter.CalibrationValue.IsEmpty)).ToArray());
            // When dB display is on, the label is "dB" in place of the configured Y unit.
            this.Write(builder, "Y Label", this.ctxts.Select(x => x.Parameter.Axis.IsTimeAxisDBDisplay ? "dB" : x.Parameter.Axis.TimeAxisYUnit).ToArray());
            // The duration is End minus Start of the monitor-selected range, formatted as elapsed
            // time rather than as a date.
            this.Write(builder, "Data Time", this.ctxts.Select(x => this.FromDateDetailElapsed(x.Parameter.MonitorSelectRange.End - x.Parameter.MonitorSelectRange.Start)).ToArray());
            this.Write(builder, "Start Time", this.ctxts.Select(x => this.FromDateDetail(x.Parameter.MonitorSelectRange.Start, x.Parameter)).ToArray());
            this.Write(builder, "End Time", this.ctxts.Select(x => this.FromDateDetail(x.Parameter.MonitorSelectRange.End, x.Parameter)).ToArray());
            this.Write(builder, "HPF Cutoff Frequency", this.ctxts.Select(x => this.FromCutOff(from, x.Parameter.Axis.IsTimeAxisDBDisplay, x.Parameter.Analysis.HPFCutOff, x.Parameter.Analysis.HPFAttenuation)).ToArray());
            this.Write(builder, "HPF Order", this.ctxts.Select(x => this.FromOrder(x.Parameter.Analysis.HPFAttenuation)).ToArray());
            this.Write(builder, "LPF Cutoff Frequency", this.ctxts.Select(x => this.FromCutOff(from, x.Parameter.Axis.IsTimeAxisDBDisplay, x.Parameter.Analysis.LPFCutOff, x.Parameter.Analysis.LPFAttenuation)).ToArray());
            this.Write(builder, "LPF Order", this.ctxts.Select(x => this.FromOrder(x.Parameter.Analysis.LPFAttenuation)).ToArray());
            this.Write(builder, "Dif-Int Filter", this.ctxts.Select(x => this.FromIntegralDifferential(x.Parameter.Analysis.IntegralDifferential)).ToArray());
            this.Write(builder, "Analysis", this.ctxts.Select(x => x.Parameter.Analysis.TimeAnalysisType).ToArray());
            this.Write(builder, "Frequency Weighting", this.ctxts.Select(x => this.FromFrequencyWeighting(x.Parameter.Analysis.TimeFrequencyWeighting)).ToArray());
            this.Write(builder, "Time Weighting", this.ctxts.Select(x => this.FromTimeWeighting(x.Parameter.Analysis.TimeWeighting)).ToArray());
            this.Write(builder, "Calc Start Time", this.ctxts.Select(x => this.FromDateDetail(x.Parameter.TimeGraphCalcRange.Start, x.Parameter)).ToArray());
            this.Write(builder, "Calc End Time", this.ctxts.Select(x => this.FromDateDetail(x.Parameter.TimeGraphCalcRange.End, x.Parameter)).ToArray());

            builder.WriteLine();
            // The constant counts the 20 Write calls above plus the blank line, so it must change
            // whenever a setting row is added or removed.
            return 21;
        }

        /// <summary>
        /// 処理を取り消します。
        /// </summary>
        public void Cancel()
        {
            // In this class only MakeTshortLines reads this flag; MakeSource does not stop on it.
            this.isCancel = true;
        }

        /// <summary>
        /// 処理の進捗状況を取得します。
        /// </summary>
        /// <returns>0～1。1が進捗100%を表現します。</returns>
        public double GetProgress()
        {
            // The value is whatever MakeSource last stored from the first channel's cache, and it
            // does not change between rows.
            return this.Progress;
        }
        #endregion public メソッド

        #region private メソッド
        /// <summary>
        /// 初期化処理を行います
        /// </summary>
        private void SetupBase()
        {
            // Copies the constructor arguments into the base class state used by the Write and
            // From* formatting helpers.
            this.app = this.applicationSetting;
            // Captures the constructing thread's culture so MakeSource can reapply it later.
            this.Culture = Thread.CurrentThread.CurrentCulture;
            this.TextType = separete;
            this.SuccessivelyTime = 0;
            // First() throws on an empty channel set, so at least one ChannelContext is required;
            // that channel's project supplies the XML string lookup for every channel.
            this.GetXMLString = this.ctxts.First().Project.GetXMLString;
        }
        #endregion private メソッド

        #region base実装、利用しない
        /// <summary>
        /// 現在の進捗状況を取得します。
        /// </summary>
        /// <returns>進捗状況</returns>
        protected override double GetRatio()
        {
            // This override and the other base hooks below throw NotSupportedException; output
            // goes through the public Make* methods, and progress and cancellation go through
            // GetProgress and Cancel.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 書き込みを中止します
        /// </summary>
        protected override void CancelFunc()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// ストリームの書き込みます。
        /// </summary>
        /// <param name="streamWriter">Streamライター</param>
        protected override void WriteSetting(StreamWriter streamWriter, ChannelContext ctxt)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// ストリームの書き込みます。
        /// </summary>
        /// <param name="streamWriter">Streamライター</param>
        protected override void WriteCalcData(StreamWriter streamWriter, ChannelContext ctxt)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// ストリームの書き込みます。
        /// </summary>
        protected override bool WriteData(ChannelContext ctxt)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// データヘッダーを書き込みます。
        /// </summary>
        /// <param name="w">StreamWriter</param>
        protected override void WriteDataHeader(StreamWriter w, ChannelContext ctxt)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 書き込みを行うファイルパスを取得します
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <param name="ctxt">チャネルコンテキスト</param>
        /// <param name="extension">拡張子</param>
        /// <returns>書き込みを行うファイルパス</returns>
        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
        {
            throw new NotSupportedException();
        }
        #endregion base実装、利用しない
    }
}
