/*
 * Writes level graphs for several channels side by side into one delimited text file. The output
 * has three blocks: a settings block with one column per channel, a calc block with one row per
 * channel for Leq, LE, Lmax, Lmin and five L-percentile values, and time-series rows that hold a
 * time followed by one value per channel. MakeSource reads every channel's data in lockstep
 * through a lazy iterator. MakeTshortLines drains that iterator in chunks and checks the cancel
 * flag that Cancel sets. The per-channel overrides from the base class all throw, so output is
 * produced only through the IToText methods.
 */
using System.Linq;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using System;
using System.Collections.Generic;

namespace VenusCore.Gears.SaveProcess {
    /// <summary>
    /// The caller drives output by calling the IToText members block by block, instead of the base
    /// class's per-channel write flow.
    /// </summary>
    internal class SaveGraphToMultiTextLevel : SaveGraphToTextBase, IToText {
        /// <summary>
        /// This sequence is re-enumerated by every Select below, and its order sets the column
        /// order in each block.
        /// </summary>
        IEnumerable<ChannelContext> ctxts;
        /// <summary>
        /// Handed to the base class as TextType in SetupBase.
        /// </summary>
        char separete;
        Parameters.ApplicationSetting applicationSetting;

        /// <summary>
        /// SetupBase reads ctxts.First(), so an empty channel sequence throws here.
        /// </summary>
        public SaveGraphToMultiTextLevel(IEnumerable<ChannelContext> ctxts, char separete, Parameters.ApplicationSetting applicationSetting) {
            this.ctxts = ctxts;
            this.separete = separete;
            this.applicationSetting = applicationSetting;

            SetupBase();
        }
        #region IToText
        /// <summary>
        /// Returns the fixed count 26, which matches the lines written here: the header, 24 key
        /// rows and the trailing blank line. Adding or removing a row means changing the returned
        /// number.
        /// </summary>
        public int MakeSettingBlockLines(System.IO.StreamWriter builder) {
            From from = From.Wave;

            Write(builder, "[Setting]");
            Write(builder, "Graph", ctxts.Select(x => x.Parameter.GraphName).ToArray());
            Write(builder, "File Name", ctxts.Select(x => x.Parameter.Files[0]).ToArray());
            // The stored channel index is written one higher, so index 0 appears as 1.
            Write(builder, "Channel", ctxts.Select(x => x.Parameter.Ch + 1).ToArray());
            Write(builder, "Sampling Frequency", ctxts.Select(x => x.Parameter.SamplingRate).ToArray());
            // A channel is reported as calibrated when its CalibrationValue is not empty.
            Write(builder, "Calibration", ctxts.Select(x => FromBoolCalibration(x.Parameter.CalibrationValue.IsEmpty == false)).ToArray());
            // The label is the literal "dB" when dB display is on; otherwise it is the axis unit.
            Write(builder, "Y Label", ctxts.Select(x => x.Parameter.Axis.IsTimeAxisDBDisplay ? "dB" : x.Parameter.Axis.TimeAxisYUnit).ToArray());
            Write(builder, "Data Time", ctxts.Select(x => FromDateDetailElapsed(x.Parameter.MonitorSelectRange.End - x.Parameter.MonitorSelectRange.Start)).ToArray());
            Write(builder, "Start Time", ctxts.Select(x => FromDateDetail(x.Parameter.MonitorSelectRange.Start, x.Parameter)).ToArray());
            Write(builder, "End Time", ctxts.Select(x => FromDateDetail(x.Parameter.MonitorSelectRange.End, x.Parameter)).ToArray());

            Write(builder, "HPF Cutoff Frequency", ctxts.Select(x => FromCutOff(from, x.Parameter.Axis.IsTimeAxisDBDisplay, x.Parameter.Analysis.HPFCutOff, x.Parameter.Analysis.HPFAttenuation)).ToArray());
            Write(builder, "HPF Order", ctxts.Select(x => FromOrder(x.Parameter.Analysis.HPFAttenuation)).ToArray());
            Write(builder, "LPF Cutoff Frequency", ctxts.Select(x => FromCutOff(from, x.Parameter.Axis.IsTimeAxisDBDisplay, x.Parameter.Analysis.LPFCutOff, x.Parameter.Analysis.LPFAttenuation)).ToArray());
            Write(builder, "LPF Order", ctxts.Select(x => FromOrder(x.Parameter.Analysis.LPFAttenuation)).ToArray());
            Write(builder, "Dif-Int Filter", ctxts.Select(x => FromIntegralDifferential(x.Parameter.Analysis.IntegralDifferential)).ToArray());
            Write(builder, "Analysis", ctxts.Select(x => x.Parameter.Analysis.TimeAnalysisType).ToArray());
            Write(builder, "Frequency Weighting", ctxts.Select(x => FromFrequencyWeighting(x.Parameter.Analysis.TimeFrequencyWeighting)).ToArray());
            Write(builder, "Time Weighting", ctxts.Select(x => FromTimeWeighting(x.Parameter.Analysis.TimeWeighting)).ToArray());
            Write(builder, "Calc Start Time", ctxts.Select(x => FromDateDetail(x.Parameter.TimeGraphCalcRange.Start, x.Parameter)).ToArray());
            Write(builder, "Calc End Time", ctxts.Select(x => FromDateDetail(x.Parameter.TimeGraphCalcRange.End, x.Parameter)).ToArray());
            // N1 to N4 come from application-wide settings, so every column repeats the same
            // value. Only N5 is passed through FromLevel.
            Write(builder, "N1", ctxts.Select(x => app.DialogInfo.TimeRateN1).ToArray());
            Write(builder, "N2", ctxts.Select(x => app.DialogInfo.TimeRateN2).ToArray());
            Write(builder, "N3", ctxts.Select(x => app.DialogInfo.TimeRateN3).ToArray());
            Write(builder, "N4", ctxts.Select(x => app.DialogInfo.TimeRateN4).ToArray());
            Write(builder, "N5", ctxts.Select(x => FromLevel(app.DialogInfo.TimeRateN5)).ToArray());
            builder.WriteLine();

            return 26;
        }
        /// <summary>
        /// Returns the number of lines written: 2 header lines, one per channel and a blank line.
        /// For example, 3 channels give 6.
        /// </summary>
        public int MakeCalcBlockLines(System.IO.StreamWriter builder) {
            var count = 0;

            Write(builder, "[Calc Data]");
            // The N5 heading is formatted with one decimal place; N1 to N4 use default formatting.
            Write(builder, "Graph", "Leq", "LE", "Lmax", "Lmin", string.Format("L{0}", app.DialogInfo.TimeRateN1), string.Format("L{0}", app.DialogInfo.TimeRateN2), string.Format("L{0}", app.DialogInfo.TimeRateN3), string.Format("L{0}", app.DialogInfo.TimeRateN4), string.Format("L{0:0.0}", app.DialogInfo.TimeRateN5));
            count += 2;

            foreach(var ctxt in ctxts) {
                var from = From.Level;
                var dispDB = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;
                // The five percentile columns are filled only when the calc range spans at least
                // 600000000 units. Otherwise they print as dashes, even when calc is true.
                var calcN = ctxt.Parameter.TimeGraphCalcRange.End - ctxt.Parameter.TimeGraphCalcRange.Start >= 600000000L;
                var calc = false;
                // Leq, LE, Lmax and Lmin need a calc range that starts at zero or later and ends
                // above zero. Otherwise those four columns are written as "-----".
                if(ctxt.Parameter.TimeGraphCalcRange.Start >= 0 && ctxt.Parameter.TimeGraphCalcRange.End > 0) calc = true;

                Write(builder, ctxt.Parameter.GraphName, 
                    calc ? FromLevel(from, dispDB, ctxt.LevelCalcContext.leqValues, ctxt.Parameter) : "-----",
                    calc ? FromLevel(from, dispDB, ctxt.LevelCalcContext.leValues, ctxt.Parameter) : "-----",
                    calc ? FromLevel(from, dispDB, ctxt.LevelCalcContext.lmaxValues, ctxt.Parameter) : "-----",
                    calc ? FromLevel(from, dispDB, ctxt.LevelCalcContext.lminValues, ctxt.Parameter) : "-----",
                    calcN ? FromLevel(from, dispDB, ctxt.LevelCalcContext.ln1Values, ctxt.Parameter) : "-----",
                    calcN ? FromLevel(from, dispDB, ctxt.LevelCalcContext.ln2Values, ctxt.Parameter) : "-----",
                    calcN ? FromLevel(from, dispDB, ctxt.LevelCalcContext.ln3Values, ctxt.Parameter) : "-----",
                    calcN ? FromLevel(from, dispDB, ctxt.LevelCalcContext.ln4Values, ctxt.Parameter) : "-----",
                    calcN ? FromLevel(from, dispDB, ctxt.LevelCalcContext.ln5Values, ctxt.Parameter) : "-----");
                count++;
            }
            builder.WriteLine();
            count++;
            
            return count;
        }
        /// <summary>
        /// This is a lazy iterator, so its body, including the culture change, runs on whichever
        /// thread first calls MoveNext. Each channel gets its own LevelData reader over its
        /// monitor-select range, projected to (X, Y) pairs.
        /// </summary>
        public IEnumerable<Tuple<string, IEnumerable<string>>> MakeSource() {
            var from = From.Level;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;

            var datas = from ctxt in ctxts
                        let prm = CalcParameterExtention.ToCalcParameter(ctxt.Parameter, ctxt.Project)
                        let buf = new LevelData(prm)
                        let order = new CalcOrder() {
                            Start = ctxt.Parameter.MonitorSelectRange.Start,
                            End = ctxt.Parameter.MonitorSelectRange.End,
                            ReadMode = prm.ReadMode,
                            Files = prm.Files,
                        }
                        let data = buf.GetData(0, order, (long x, double y) => new { X = x, Y = y })
                        select new {
                            ctxt = ctxt,
                            data = data.GetEnumerator(),
                            cache = buf
                        };
            // Materialising the query creates each enumerator and reader exactly once. Without it,
            // every evaluation of the loop condition would rebuild fresh enumerators that never
            // advance past their first element.
            datas = datas.ToArray();

            // Advances every channel by one step. All stops at the first channel that runs out, so
            // the row count equals the shortest channel's length.
            while(datas.Select(x => x).All(x => x.data.MoveNext())) {
                // Progress follows the first channel's reader only.
                Progress = datas.First().cache.CalcProgressValue;

                // The time column comes from the first channel's X. The per-channel values are a
                // lazy Select that reads Current when enumerated, so the consumer must materialise
                // it before advancing the source.
                yield return Tuple.Create(FromDateDetail(datas.First().data.Current.X, datas.First().ctxt.Parameter),
                    datas.Select(
                        x => FromdBFreq(from, x.ctxt.Parameter.Axis.IsTimeAxisDBDisplay, x.data.Current.Y, x.ctxt.Parameter)
                    )
                );
            }
        }
        /// <summary>
        /// Precondition: source has already been moved to a valid element, because Current is
        /// written before MoveNext is called. The header and Time rows are written on every call.
        /// Returns false when the source is exhausted or cancellation was requested, and true after
        /// lineCount rows when more data remains.
        /// </summary>
        public bool MakeTshortLines(System.IO.StreamWriter builder, int lineCount, IEnumerator<Tuple<string, IEnumerable<string>>> source) {
            Write(builder, "[Tshort Data]");
            Write(builder, "Time", ctxts.Select(x => x.Parameter.GraphName).ToArray());

            for(int n = 0; n < lineCount; n++) {
                // ToArray runs here, before MoveNext, because the value sequence reads the
                // enumerators' Current lazily.
                Write(builder, source.Current.Item1, source.Current.Item2.ToArray());
                if(!source.MoveNext()) return false;
                // Cancellation is checked only after a row is written, so at least one row follows
                // the header even when already cancelled.
                if(isCancel) return false;
            }
            
            return true;
        }

        /// <summary>
        /// Sets the flag that MakeTshortLines checks after each row.
        /// </summary>
        public void Cancel() { isCancel = true; }
        public double GetProgress() { return Progress; }
        #endregion IToText
        
        /// <summary>
        /// Copies the constructor arguments into base-class state. The current culture is saved
        /// here and then applied to the enumerating thread by MakeSource.
        /// </summary>
        void SetupBase() {
            app = applicationSetting;
            Culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            TextType = separete;
            SuccessivelyTime = 0;
            // The XML string source is taken from the first channel's project only.
            GetXMLString = ctxts.First().Project.GetXMLString;
        }
        /// <summary>
        /// Like the overrides below, this is unsupported, because output goes through the IToText
        /// members instead.
        /// </summary>
        protected override double GetRatio() {
            throw new NotSupportedException();
        }

        protected override void CancelFunc() {
            throw new NotSupportedException();
        }

        protected override void WriteSetting(System.IO.StreamWriter streamWriter, ChannelContext ctxt) {
            throw new NotSupportedException();
        }

        protected override void WriteCalcData(System.IO.StreamWriter streamWriter, ChannelContext ctxt) {
            throw new NotSupportedException();
        }

        protected override bool WriteData(ChannelContext ctxt) {
            throw new NotSupportedException();
        }

        protected override void WriteDataHeader(System.IO.StreamWriter w, ChannelContext ctxt) {
            throw new NotSupportedException();
        }

        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension) {
            throw new NotSupportedException();
        }
    }
}
