/*
 * Builds the text export of a band-level (octave or 1/3-octave) graph, made of three sections. A
 * "[Setting]" block lists the analysis parameters. A "[Calc Data]" table holds Leq, LE, Lmax, Lmin
 * and five percentile levels for the AP row, the POA row and each band. A "[Tshort Data]" time
 * series writes one row per time step. The settings and calc sections are built once into the
 * StringBuilder fields and reused on later calls, so they reflect the context passed on the first
 * call. WriteData regroups the flat point stream from OctaveData into rows and writes each through
 * the base class's Write/GetStream helpers.
 */
using System;
using System.Linq;
using System.Text;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;
using static Drameza.CalculationModule.BandFilters;
using System.Threading;
using System.IO;
using System.Collections.Concurrent;
using VenusCore.Gears.ContextMaker.Oct.Interface;
using VenusCore.Gears.Calculations.Actions;
using System.Numerics;
using VenusCore.Gears.ContextMaker.Oct;
using System.Windows;
using VenusCore.Gears.Calibrator;

namespace VenusCore.Gears.SaveProcess
{
    // Band Levelデータ保存
    internal class SaveGraphToTextBandLevel : SaveGraphToTextBase
    {
        // Settingデータ
        private StringBuilder settingText;
        /// <summary>
        /// Cached "[Calc Data]" text, built on the first WriteCalcData call and written unchanged
        /// on every later call.
        /// </summary>
        private StringBuilder calcText;

        // Settingデータを保存する
        protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
        {
            // Only the first call builds the text; later calls skip straight to writing the cached
            // string, even if ctxt differs.
            if (settingText == null)
            {
                From from = From.Level;
                bool isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;

                settingText = new StringBuilder();

                Write(settingText, "[Setting]");
                Write(settingText, "Graph", ctxt.Parameter.GraphName);
                Write(settingText, "File Name", ctxt.Parameter.Files);

                // Ch is stored zero-based and written one-based, so Ch 0 appears as "Channel 1".
                Write(settingText, "Channel", ctxt.Parameter.Ch + 1);
                Write(settingText, "Sampling Frequency", ctxt.Parameter.SamplingRate);
                // Calibration counts as on whenever CalibrationValue is not empty.
                Write(settingText, "Calibration", FromBoolCalibration(!ctxt.Parameter.CalibrationValue.IsEmpty));
                // The Y label is the literal "dB" when the frequency axis shows dB; otherwise it
                // takes the time axis unit.
                Write(settingText, "Y Label", ctxt.Parameter.Axis.IsFreqAxisDBDisplay ? "dB" : ctxt.Parameter.Axis.TimeAxisYUnit);
                // The data time is the length of the monitor selection, End minus Start, shown in
                // elapsed form.
                Write(settingText, "Data Time", FromDateDetailElapsed(ctxt.Parameter.MonitorSelectRange.End - ctxt.Parameter.MonitorSelectRange.Start));
                Write(settingText, "Start Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.Start, null));
                Write(settingText, "End Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.End, null));

                Write(settingText, "HPF Cutoff Frequency", FromCutOff(from, isdB, ctxt.Parameter.Analysis.HPFCutOff, ctxt.Parameter.Analysis.HPFAttenuation));
                Write(settingText, "HPF Order", FromOrder(ctxt.Parameter.Analysis.HPFAttenuation));
                Write(settingText, "LPF Cutoff Frequency", FromCutOff(from, isdB, ctxt.Parameter.Analysis.LPFCutOff, ctxt.Parameter.Analysis.LPFAttenuation));
                Write(settingText, "LPF Order", FromOrder(ctxt.Parameter.Analysis.LPFAttenuation));
                Write(settingText, "Dif-Int Filter", FromIntegralDifferential(ctxt.Parameter.Analysis.IntegralDifferential));
                Write(settingText, "Analysis", ctxt.Parameter.Analysis.TimeAnalysisType);
                Write(settingText, "Frequency Weighting", FromFrequencyWeighting(ctxt.Parameter.Analysis.FreqFrequencyWeighting));
                Write(settingText, "Time Weighting", FromTimeWeighting(ctxt.Parameter.Analysis.FreqTimeWeighting));
                Write(settingText, "Band Width", FromBandWidth(ctxt.Parameter.Analysis.BandWidth));
                Write(settingText, "Calc POA", FromBoolOnOff(ctxt.Parameter.Analysis.IsPOA));

                // The POA frequency range has separate settings per band width: PoaRangeOct for
                // octave bands, PoaRangeOct3rd for any other band width.
                var a = ctxt.Parameter.Analysis.BandWidth == BandWidth.OCTAVE_BAND ? ctxt.Parameter.Analysis.PoaRangeOct : ctxt.Parameter.Analysis.PoaRangeOct3rd;
                Write(settingText, "POA Upper Frequency", a.Max);
                Write(settingText, "POA Lower Frequency", a.Min);

                Write(settingText, "Frequency Weighting Calc", FromCalcFrequencyWeighting(ctxt.Parameter.StatsFrequencyWeighting));
                Write(settingText, "Dif-Int Calc", FromIntegralDifferential(ctxt.Parameter.StatsIntegralDifferential));
                Write(settingText, "Calc Start Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.Start, null));
                Write(settingText, "Calc End Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.End, null));

                // time rate
                Write(settingText, "N1", app.DialogInfo.TimeRateN1);
                Write(settingText, "N2", app.DialogInfo.TimeRateN2);
                Write(settingText, "N3", app.DialogInfo.TimeRateN3);
                Write(settingText, "N4", app.DialogInfo.TimeRateN4);
                // N1 to N4 are written as stored, while N5 goes through FromLevel, matching the
                // one-decimal "L{0:0.0}" column name used for it in the calc table.
                Write(settingText, "N5", FromLevel(app.DialogInfo.TimeRateN5));
            }

            // This write runs on every call, whether or not the text was just built.
            w.Write(settingText.ToString());
        }


        protected override void WriteCalcData(StreamWriter w, ChannelContext ctxt)
        {
            if (calcText == null)
            {
                From from = From.Level;
                bool isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
                // The five percentile columns are filled only when the calc range spans at least
                // 600000000 in its own units; shorter ranges get "-----".
                bool isn = ctxt.Parameter.TimeGraphCalcRange.End - ctxt.Parameter.TimeGraphCalcRange.Start >= 600000000L;
                calcText = new StringBuilder();

                Write(calcText, "[Calc Data]");

                // Column headers follow the same order as the values in every row below: four
                // level statistics, then L with each time-rate value. For example, N1 = 10 gives
                // "L10", and N5 = 99.5 gives "L99.5".
                Write(calcText, "BandData", "Leq", "LE", "Lmax", "Lmin",
                    "L" + app.DialogInfo.TimeRateN1, "L" + app.DialogInfo.TimeRateN2, "L" + app.DialogInfo.TimeRateN3, "L" + app.DialogInfo.TimeRateN4,
                    string.Format("L{0:0.0}", app.DialogInfo.TimeRateN5));

                // If the calc context has no frequency list, a fresh OctaveData built from the
                // current parameters supplies it, so a band row exists for every band frequency.
                var freqs = ctxt.FreqOctCalcContext.Freq ?? new OctaveData(ctxt.Parameter.ToCalcParameter(ctxt.Project)).Freq;
                var context = ctxt.FreqOctCalcContext;

                // calc range
                var isCalcRange = false;
                // The calc range counts as set only when Start is non-negative and End is
                // positive; otherwise the four level statistics show "-----".
                if (ctxt.Parameter.TimeGraphCalcRange.Start >= 0 && ctxt.Parameter.TimeGraphCalcRange.End > 0)
                {
                    isCalcRange = true;
                }

                // Index 0 of every statistic array holds the AP value.
                Write(calcText, "AP",
                    // L-----------------------------
                    isCalcRange ? FromLevel(from, isdB, context.leqValues[0]) : "-----",
                    isCalcRange ? FromLevel(from, isdB, context.leValues[0]) : "-----",
                    isCalcRange ? FromLevel(from, isdB, context.lmaxValues[0]) : "-----",
                    isCalcRange ? FromLevel(from, isdB, context.lminValues[0]) : "-----",
                    // LN--------------------------------
                    isn ? FromLevel(from, isdB, context.ln1Values[0]) : "-----",
                    isn ? FromLevel(from, isdB, context.ln2Values[0]) : "-----",
                    isn ? FromLevel(from, isdB, context.ln3Values[0]) : "-----",
                    isn ? FromLevel(from, isdB, context.ln4Values[0]) : "-----",
                    isn ? FromLevel(from, isdB, context.ln5Values[0]) : "-----");

                // Index 1 holds the POA value. When POA is off, every cell shows the four-dash
                // "----" marker, which takes precedence over the range checks and their five-dash
                // "-----".
                Write(calcText, "POA",
                    // L-----------------------------
                    !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : isCalcRange ? FromLevel(from, isdB, context.leqValues[1]) : "-----",
                    !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : isCalcRange ? FromLevel(from, isdB, context.leValues[1]) : "-----",
                    !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : isCalcRange ? FromLevel(from, isdB, context.lmaxValues[1]) : "-----",
                    !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : isCalcRange ? FromLevel(from, isdB, context.lminValues[1]) : "-----",
                    // LN--------------------------------
                    !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : isn ? FromLevel(from, isdB, context.ln1Values[1]) : "-----",
                    !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : isn ? FromLevel(from, isdB, context.ln2Values[1]) : "-----",
                    !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : isn ? FromLevel(from, isdB, context.ln3Values[1]) : "-----",
                    !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : isn ? FromLevel(from, isdB, context.ln4Values[1]) : "-----",
                    !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : isn ? FromLevel(from, isdB, context.ln5Values[1]) : "-----");

                // Band values start at index 2 of each array, after AP and POA. For example, the
                // first frequency reads element 2 and the third reads element 4.
                for (var i = 0; i < freqs.Length; i++)
                {
                    var name = string.Format("{0}", freqs[i]);
                    Write(calcText, name,
                        // L-----------------------------
                        isCalcRange ? FromLevel(from, isdB, context.leqValues[i + 2]) : "-----",
                        isCalcRange ? FromLevel(from, isdB, context.leValues[i + 2]) : "-----",
                        isCalcRange ? FromLevel(from, isdB, context.lmaxValues[i + 2]): "-----",
                        isCalcRange ? FromLevel(from, isdB, context.lminValues[i + 2]) : "-----",
                        // LN--------------------------------
                        isn ? FromLevel(from, isdB, context.ln1Values[i + 2]) : "-----",
                        isn ? FromLevel(from, isdB, context.ln2Values[i + 2]) : "-----",
                        isn ? FromLevel(from, isdB, context.ln3Values[i + 2]) : "-----",
                        isn ? FromLevel(from, isdB, context.ln4Values[i + 2]) : "-----",
                        isn ? FromLevel(from, isdB, context.ln5Values[i + 2]) : "-----");
                }
            }

            w.Write(calcText.ToString());
        }

        // データヘッダを保存する
        protected override void WriteDataHeader(StreamWriter w, ChannelContext ctxt)
        {
            // The header's band list comes from OctContext, while the calc table uses
            // FreqOctCalcContext.
            var freqs = ctxt.OctContext.Freq;

            // The section title marks GV output with a "(GV)" suffix.
            if (!isGv)
            {
                WriteData(w, "[Tshort Data]");
            }
            else
            {
                WriteData(w, "[Tshort Data (GV)]");
            }

            // Header columns are Time, AP, POA and then one column per band frequency, matching
            // the row layout written in WriteData.
            WriteData(w, "Time", new[] { "AP", "POA" }.Concat(freqs.Select(x => string.Format("{0}", x))).ToArray());
        }

        // データを保存する
        protected override bool WriteData(ChannelContext ctxt)
        {
            var extension = GetExtension();
            From from = From.Level;
            var isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
            int index = 0;
            // The first stream is opened with index 0. Each completed row below asks GetStream
            // again with the current row index.
            var w = GetStream(ctxt, index, extension);

            // Sets the thread culture so that numbers and dates written below use the exporter's
            // Culture.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = Culture;

            var calcParameter = ctxt.Parameter.ToCalcParameter(ctxt.Project);
            var octData = new OctaveData(calcParameter);
            // The time series covers the monitor selection range, not the calc range used by the
            // "[Calc Data]" section.
            var order = new CalcOrder()
            {
                Start = calcParameter.MonitorSelectRange.Start,
                End = calcParameter.MonitorSelectRange.End,
                Files = calcParameter.Files,
                ReadMode = calcParameter.ReadMode,
            };

            // GetData yields a flat sequence of points. Each time step contributes freqs.Length +
            // 1 points: first the AP level, then one level per band.
            var points = octData.GetData<TPoint3D>(0, order, (x, y, z) => new TPoint3D() { X = x, Y = y, Z = z });
            var freqs = octData.Freq;
            var col = new double[freqs.Length];

            var cnt = 0L;
            var poa = 0.0;
            foreach (var item in points)
            {
                if (isCancel)
                {
                    return true;
                }

                // process
                Progress = octData.CalcProgressValue;

                // pos is the place within the current time step. With 3 bands the group size is 4:
                // cnt 0 gives the AP value, and cnt 1, 2 and 3 fill col[0], col[1] and col[2].
                var pos = cnt % (freqs.Length + 1);
                if (pos == 0)
                {
                    poa = item.Z;
                }
                else
                {
                    col[pos - 1] = item.Z;
                }

                cnt++;

                // A row is written only after the last point of a group. A trailing incomplete
                // group is dropped, and col is reused because every slot is overwritten before the
                // next write.
                if (cnt % (freqs.Length + 1) == 0)
                {
                    // POA is recomputed here from the band levels of this row, between the lower
                    // and upper limits taken from the parameters.
                    var poa2 = Functions.GetPoa(col, Functions.GetPoaLower(ctxt.Parameter), Functions.GetPoaUpper(ctxt.Parameter));
                    w = GetStream(ctxt, index, extension);
                    // The timestamp comes from X of the group's last point. Cells are written as
                    // AP, then POA ("----" when POA is off), then each band, in header order.
                    WriteData(w, FromDateDetail(item.X, null), new[]
                    {
                        FromdBFreq(from, isdB, poa), ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? FromdBFreq(from, isdB, poa2) : "----"
                    }.Concat(col.Select(x => FromdBFreq(from, isdB, x))).ToArray());
                    // The row index advances once per written row and is the index passed to
                    // GetStream and GetWriteFilePath.
                    index++;
                }
            }

            // false means the loop ran to the end; the early return of true above signals
            // cancellation, detected by polling isCancel before each point.
            return false;
        }

        protected override void CancelFunc()
        {
        }

        protected override double GetRatio()
        {
            return RATIO_TEXT_BANDLEVEL;
        }

        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
        {
            // The index is padded to four digits. For example, graph "G1", index 3 and extension
            // "txt" give "G1_BandLevel_Tshort_0003.txt".
            return string.Format("{0}_BandLevel_Tshort_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
        }
    }
}
