/*
 * Exports a spectrogram graph to text: a setting section and a calc-data section that are built
 * once and then replayed on every call, a header row of frequencies, and then one time-stamped row
 * per completed spectrum frame. WriteData runs an FFT over the monitor select range and collects
 * each frame's per-frequency values into a reusable buffer. When the buffer is full, it computes
 * two POA values and writes the row through the base-class stream. A row counter is passed to
 * GetStream, and GetWriteFilePath formats such a counter into the file name. Cancellation is
 * checked once per incoming point, and progress is copied from the FFT calculation.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;

using Drameza.CalculationModule;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.SaveProcess
{
    internal class SaveGraphToTextSpectrogram : SaveGraphToTextBase
    {


        /// <summary>
        /// Cached text of the [Setting] section. It is built from the first channel context passed
        /// in and written unchanged on later calls, so settings from later contexts do not appear.
        /// </summary>
        private StringBuilder settingText;
        /// <summary>
        /// Cached text of the calc-data section; it follows the same build-once rule as
        /// settingText.
        /// </summary>
        private StringBuilder calcText;

        protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
        {
            if (this.settingText == null)
            {
                // Cutoffs are always formatted as FFT quantities, and the frequency-axis dB flag
                // is passed along to FromCutOff.
                From from = From.FFT;
                var isDB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
                this.settingText = new StringBuilder();
                this.Write(this.settingText, "[Setting]");
                this.Write(this.settingText, "Graph", ctxt.Parameter.GraphName);
                this.Write(this.settingText, "File Name", ctxt.Parameter.Files);
                // The channel index is stored zero-based and written one-based, so Ch 0 appears as
                // Channel 1.
                this.Write(this.settingText, "Channel", ctxt.Parameter.Ch + 1);
                this.Write(this.settingText, "Sampling Frequency", ctxt.Parameter.SamplingRate);
                // Calibration is reported as on whenever the calibration value is not empty.
                this.Write(this.settingText, "Calibration", FromBoolCalibration(!ctxt.Parameter.CalibrationValue.IsEmpty));
                this.Write(this.settingText, "Y Label", "Hz");
                // Data Time is the length of the monitor select range, End minus Start; for
                // example, Start 10 and End 70 give an elapsed 60 in the range's units.
                this.Write(this.settingText, "Data Time", FromDateDetailElapsed(ctxt.Parameter.MonitorSelectRange.End - ctxt.Parameter.MonitorSelectRange.Start));
                this.Write(this.settingText, "Start Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.Start));
                this.Write(this.settingText, "End Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.End));
                this.Write(this.settingText, "HPF Cutoff Frequency", FromCutOff(from, isDB, ctxt.Parameter.Analysis.HPFCutOff, ctxt.Parameter.Analysis.HPFAttenuation));
                this.Write(this.settingText, "HPF Order", FromOrder(ctxt.Parameter.Analysis.HPFAttenuation));
                this.Write(this.settingText, "LPF Cutoff Frequency", FromCutOff(from, isDB, ctxt.Parameter.Analysis.LPFCutOff, ctxt.Parameter.Analysis.LPFAttenuation));
                this.Write(this.settingText, "LPF Order", FromOrder(ctxt.Parameter.Analysis.LPFAttenuation));
                this.Write(this.settingText, "Dif-Int Filter", this.FromIntegralDifferential(ctxt.Parameter.Analysis.IntegralDifferential));
                this.Write(this.settingText, "Analysis", ctxt.Parameter.Analysis.TimeAnalysisType);
                this.Write(this.settingText, "Frequency Weighting", this.FromFrequencyWeighting(ctxt.Parameter.Analysis.FreqFrequencyWeighting));
                this.Write(this.settingText, "Calc POA", FromBoolOnOff(ctxt.Parameter.Analysis.IsPOA));
                this.Write(this.settingText, "Window Function", FromWindowType(ctxt.Parameter.Analysis.WindowType));
                this.Write(this.settingText, "Frame Length", ctxt.Parameter.Analysis.FrameLength);
                this.Write(this.settingText, "Overlap Rate", FromOverLap(ctxt.Parameter.Analysis.OverlapLength));
                this.Write(this.settingText, "Average Num", ctxt.Parameter.Analysis.AverageCount);
                this.Write(this.settingText, "Power Spectrum / PSD", FromPsdType(ctxt.Parameter.Analysis.PSDType));
                this.Write(this.settingText, "Peak / RMS", FromAmplitudeType(ctxt.Parameter.Analysis.AmplitudeType));
                this.Write(this.settingText, "Power / Amplitude", FromMagType(ctxt.Parameter.Analysis.MagType));
                this.Write(this.settingText, "POA Upper Frequency", ctxt.Parameter.Analysis.PoaRangeFft.Max);
                this.Write(this.settingText, "POA Lower Frequency", ctxt.Parameter.Analysis.PoaRangeFft.Min);
                this.Write(this.settingText, "Frequency Weighting Calc", FromCalcFrequencyWeighting(ctxt.Parameter.StatsFrequencyWeighting));
                this.Write(this.settingText, "Dif-Int Calc", FromIntegralDifferential(ctxt.Parameter.StatsIntegralDifferential));
                this.Write(this.settingText, "Calc Start Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.Start));
                this.Write(this.settingText, "Calc End Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.End));
            }

            w.Write(this.settingText.ToString());
        }
        protected override void WriteCalcData(StreamWriter w, ChannelContext ctxt)
        {
            if (this.calcText == null)
            {
                var from = From.FFT;
                var isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
                this.calcText = new StringBuilder();
                // isGv changes only the section title; the rows that follow are the same in both
                // modes.
                if (!this.isGv)
                {
                    this.Write(this.calcText, "[Calc Data]");
                }
                else
                {
                    this.Write(this.calcText, "[Calc Data (GV)]");
                }

                this.Write(this.calcText, "Spectrum Data", "LIN", this.chcontext.Project.GetXMLString("RESOURCE_BASIC_MAX"));
                var valid = false;
                // Values are printed only when the calc range has a non-negative start and a
                // positive end. Otherwise each value cell becomes dashes, so Start -1 or End 0
                // both yield "-----".
                if (ctxt.Parameter.TimeGraphCalcRange.Start >= 0 && ctxt.Parameter.TimeGraphCalcRange.End > 0)
                {
                    valid = true;
                }

                // If the FFT calc context has no frequency array, one is taken from a new
                // FFTComplexData built from the channel's calc parameters, so the label rows can
                // still be written.
                var freqs = ctxt.FreqFFTCalcContext.Freq ?? new FFTComplexData(ctxt.Parameter.ToCalcParameter(ctxt.Project)).Freq;
                // oa and max share one layout: index 0 is the overall value, index 1 the POA
                // value, and index i+2 the value for freqs[i]. With 3 frequencies, each array
                // needs at least 5 entries.
                var oa = ctxt.FreqFFTCalcContext.Ave;
                var max = ctxt.FreqFFTCalcContext.Max;
                this.Write(this.calcText, this.chcontext.Project.GetXMLString("RESOURCE_BASIC_OA"), valid ? FromdBFreq(from, isdB, oa[0], null) : "-----", valid ? FromdBFreq(from, isdB, max[0], null) : "-----");
                // When POA is disabled, the POA row shows four dashes even if the range is valid.
                this.Write(this.calcText, "POA", !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : valid ? FromdBFreq(from, isdB, oa[1], null) : "----", !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : valid ? FromdBFreq(from, isdB, max[1], null) : "----");
                // Each frequency gets one row, labelled by FromLevelFFT and read at offset 2 in oa
                // and max to skip the overall and POA slots.
                for (int i = 0; i < freqs.Length; i++)
                {
                    var label = string.Format("{0}", FromLevelFFT(freqs[i]));
                    this.Write(this.calcText, label, valid ? FromdBFreq(from, isdB, oa[i + 2], null) : "-----", valid ? FromdBFreq(from, isdB, max[i + 2], null) : "-----");
                }
            }

            w.Write(this.calcText.ToString());
        }

        /// <summary>
        /// Unlike the cached sections, the header is written on every call, and it takes
        /// frequencies from the spectrogram context rather than the FFT calc context.
        /// </summary>
        protected override void WriteDataHeader(StreamWriter w, ChannelContext ctxt)
        {
            var freqs = ctxt.SpectrogramContext.Freq;
            if (!this.isGv)
            {
                this.WriteData(w, "[Tshort Data]");
            }
            else
            {
                this.WriteData(w, "[Tshort Data (GV)]");
            }

            // Column order matches the rows WriteData emits: Time, overall, POA, then one column
            // per frequency with six decimals, so 12.5 becomes 12.500000.
            this.WriteData(w, "Time", new[] { this.chcontext.Project.GetXMLString("RESOURCE_BASIC_OA"), "POA" }.Concat(freqs.Select(f => string.Format("{0}", f.ToString("0.000000")))).ToArray());
        }

        /// <summary>
        /// Returns true when stopped by cancellation and false after all points have been consumed.
        /// </summary>
        protected override bool WriteData(ChannelContext ctxt)
        {
            var extension = this.GetExtension();
            const From from = From.FFT;
            var isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
            // Both culture settings of the current thread are switched to this.Culture, so date
            // and number formatting of rows follows it. The change remains on the thread after
            // return.
            Thread.CurrentThread.CurrentCulture =
            Thread.CurrentThread.CurrentUICulture = this.Culture;
            var calcParam = ctxt.Parameter.ToCalcParameter(ctxt.Project);
            var fftdata = new FFTData(calcParam);
            // The FFT covers the monitor select range and files from the calc parameters, not the
            // calc range checked in the calc-data section.
            var order = new CalcOrder()
            {
                Start = calcParam.MonitorSelectRange.Start,
                End = calcParam.MonitorSelectRange.End,
                Files = calcParam.Files,
                ReadMode = calcParam.ReadMode,
            };

            // X of each point is used as the row time and Z as the value. The loop below treats
            // every freqs.Length consecutive points as one frame.
            var data = fftdata.GetData(0, order, (x, y, z) => new TPoint3D() { X = x, Y = y, Z = z });

            var freqs = fftdata.Freq;
            var index = 0;
            var oaValues = new double[freqs.Length];
            var pos = 0L;
            // The value from Functions.GetMaxLine sets the last index, frameCount - 1, of the
            // first POA range below.
            var frameCount = Functions.GetMaxLine(
                ctxt.Parameter.SamplingRate,
                ctxt.Parameter.AnalysisOrGvAnalysis.FrameLength,
                ctxt.Parameter.AnalysisOrGvAnalysis.WindowType,
                ctxt.Parameter.AnalysisOrGvAnalysis.OverlapLength);
            foreach (var point in data)
            {
                // Cancellation is checked before each point, so a partly filled frame is dropped
                // without writing a row.
                if (this.isCancel)
                {
                    return true;
                }

                var p = point;
                // For Integral1 and Integral2, Z is multiplied by 1000 before buffering, while X
                // and Y are kept.
                if (calcParam.IntegralDifferential == IntegralDifferentialFilter.IntegralDifferential.Integral1 || calcParam.IntegralDifferential == IntegralDifferentialFilter.IntegralDifferential.Integral2)
                {

                    p = new TPoint3D(point.X, point.Y, point.Z * 1000d);

                }

                // Progress mirrors the FFT calculation's own progress value, not a count of
                // written rows.
                this.Progress = fftdata.CalcProgressValue;       // 進行状況表示

                // pos counts points across the whole run, and the modulo reuses oaValues as a
                // one-frame buffer. With 4 frequencies, points 0-3 fill slots 0-3 and point 4
                // overwrites slot 0.
                var writePos = pos % freqs.Length;
                oaValues[writePos] = p.Z;

                pos++;

                // After the increment, a multiple of freqs.Length means a frame is complete; for
                // example, the 4th point of a 4-bin frame makes pos 4.
                if ((pos % freqs.Length) == 0)
                {
                    var func = new Func<double[], int, int, double>(
                        (values, lower, upper) =>
                            Functions.GetPoa(values, lower, upper,
                            Functions.GetFFTLower(ctxt.Parameter),
                            Functions.GetFFTUpper(ctxt.Parameter),
                            ctxt.Parameter.AnalysisOrGvAnalysis.SpectrumType,
                            ctxt.Parameter.AnalysisOrGvAnalysis.AmplitudeType,
                            ctxt.Parameter.AnalysisOrGvAnalysis.WindowType,
                            ctxt.Parameter.AnalysisOrGvAnalysis.AverageCount,
                            ctxt.Parameter.AnalysisOrGvAnalysis.MaxTypeFft,
                            ctxt.Parameter.SamplingRate,
                            ctxt.Parameter.AnalysisOrGvAnalysis.FrameLength,
                            ctxt.Parameter.AnalysisOrGvAnalysis.OverlapLength));

                    // poa fills the overall column over indices 0 to frameCount - 1. poa2 fills
                    // the POA column over the bounds from GetPoaLowerFFT and GetPoaUpperFFT.
                    var poa = func(oaValues, 0, frameCount - 1);
                    var poa2 = func(oaValues, Functions.GetPoaLowerFFT(ctxt.Parameter), Functions.GetPoaUpperFFT(ctxt.Parameter));
                    // index counts written rows and is passed to GetStream together with the
                    // extension.
                    var w = this.GetStream(ctxt, index, extension, false);
                    // The row time comes from the frame's last point, and the POA cell shows
                    // dashes when POA is off.
                    this.WriteData(w,
                   FromDateDetail(p.X),
                   new[] { FromdBFreq(from, isdB, poa), ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? FromdBFreq(from, isdB, poa2) : "----" }.Concat(oaValues.Select(v => FromdBFreq(from, isdB, v))).ToArray());
                    index++;
                }
            }

            return false;
        }

        /// <summary>
        /// Nothing extra is done on cancel; WriteData stops by polling isCancel.
        /// </summary>
        protected override void CancelFunc()
        {

        }


        /// <summary>
        /// テキスト出力時の進行状況を返す
        /// </summary>
        protected override double GetRatio()
        {
            // A fixed weight for this exporter, independent of the amount of data.
            return RATIO_TEXT_SPECTROGRAM;
        }

        /// <summary>
        /// 書き込み対象のファイル名を取得する
        /// </summary>
        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
        {
            // The index is padded to four digits; for example, graph G1, index 7 and extension txt
            // give G1_Spectrogram_Tshort_0007.txt.
            return string.Format("{0}_Spectrogram_Tshort_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
        }
    }
}
