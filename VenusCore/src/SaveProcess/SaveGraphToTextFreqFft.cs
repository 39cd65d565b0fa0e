/*
 * Saves the frequency FFT results of one channel as text: a setting block, a calc data block with
 * cursor, average and max values, and optional Tshort rows over time. The setting and calc blocks
 * are built on the first call, kept in StringBuilder fields and written again unchanged on later
 * calls. The Tshort header and rows appear only when IsOutputTshortWhenFreq is on.
 * WriteData(ChannelContext) reads FFT points in order, gathers each run of freq.Length values into
 * one spectrum, computes the overall value and the POA value for it, and writes one row per
 * spectrum.
 */
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Threading;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;

namespace VenusCore.Gears.SaveProcess
{
    /// <summary>
    /// 周波数FFTのテキスト保存クラス
    /// </summary>
    public class SaveGraphToTextFreqFft : SaveGraphToTextBase
    {
        /// <summary>グラフ設定用Builder</summary>
        protected StringBuilder settingText;

        /// <summary>演算データ用Builder</summary>
        protected StringBuilder calcText;

        /// <summary>ヘッダ情報を作成する</summary>
        /// <param name="w">データを書き込むストリーム</param>
        /// <param name="ctxt">保存するファイルのコンテキスト</param>
        protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
        {
            // The text is built once; later calls write the cached text whatever ctxt they are
            // given.
            if (settingText == null)
            {
                // The same From.FFT value goes to every cutoff and level formatter below.
                var hpf = From.FFT;
                bool isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
                settingText = new StringBuilder();
                Write(settingText, "[Setting]");
                Write(settingText, "Graph", ctxt.Parameter.GraphName);
                Write(settingText, "File Name", ctxt.Parameter.Files);
                // Ch is zero-based and is written one-based, so Ch 0 is saved as 1.
                Write(settingText, "Channel", ctxt.Parameter.Ch + 1);
                Write(settingText, "Sampling Frequency", ctxt.Parameter.SamplingRate);
                Write(settingText, "Calibration", this.FromBoolCalibration(!ctxt.Parameter.CalibrationValue.IsEmpty));
                // With dB display on, the label is the localized dB resource; otherwise the
                // calibrator gives the unit, with isTime false for the frequency axis.
                Write(settingText, "Y Label", ctxt.Parameter.Axis.IsFreqAxisDBDisplay ? chcontext.Project.GetXMLString("RESOURCE_BASIC_DB") :
                    Calibrator.Calibrator.GetYUnit(ctxt.Parameter, isdB, isTime:false));

                // Data Time is the span End minus Start of the monitor selection, formatted as an
                // elapsed length rather than a point in time.
                Write(settingText, "Data Time", FromDateDetailElapsed(ctxt.Parameter.MonitorSelectRange.End - ctxt.Parameter.MonitorSelectRange.Start));
                Write(settingText, "Start Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.Start));
                Write(settingText, "End Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.End));
                Write(settingText, "HPF Cutoff Frequency", FromCutOff(hpf, isdB, ctxt.Parameter.Analysis.HPFCutOff, ctxt.Parameter.Analysis.HPFAttenuation));
                Write(settingText, "HPF Order", FromOrder(ctxt.Parameter.Analysis.HPFAttenuation));
                Write(settingText, "LPF Cutoff Frequency", FromCutOff(hpf, isdB, ctxt.Parameter.Analysis.LPFCutOff, ctxt.Parameter.Analysis.LPFAttenuation));
                Write(settingText, "LPF Order", FromOrder(ctxt.Parameter.Analysis.LPFAttenuation));
                Write(settingText, "Dif-Int Filter", FromIntegralDifferential(ctxt.Parameter.Analysis.IntegralDifferential));
                Write(settingText, "Analysis", ctxt.Parameter.Analysis.FreqAnalysisType);
                Write(settingText, "Frequency Weighting", FromFrequencyWeighting(ctxt.Parameter.Analysis.FreqFrequencyWeighting));
                Write(settingText, "Calc POA", FromBoolOnOff(ctxt.Parameter.Analysis.IsPOA));
                Write(settingText, "Window Function", FromWindowType(ctxt.Parameter.Analysis.WindowType));
                Write(settingText, "Max Type", FromMaxTypeFFT(ctxt.Parameter.Analysis.MaxTypeFft));
                Write(settingText, "Frame Length", ctxt.Parameter.Analysis.FrameLength);
                Write(settingText, "Overlap Rate", FromOverLap(ctxt.Parameter.Analysis.OverlapLength));
                Write(settingText, "Average Num", ctxt.Parameter.Analysis.AverageCount);
                Write(settingText, "Power Spectrum / PSD", FromPsdType(ctxt.Parameter.Analysis.PSDType));
                Write(settingText, "Peak / RMS", FromAmplitudeType(ctxt.Parameter.Analysis.AmplitudeType));
                Write(settingText, "Power / Amplitude", FromMagType(ctxt.Parameter.Analysis.MagType));
                Write(settingText, "POA Upper Frequency", ctxt.Parameter.Analysis.PoaRangeFft.Max);
                Write(settingText, "POA Lower Frequency", ctxt.Parameter.Analysis.PoaRangeFft.Min);
                Write(settingText, "Frequency Weighting Calc", FromCalcFrequencyWeighting(ctxt.Parameter.StatsFrequencyWeighting));
                Write(settingText, "Dif-Int Calc", FromIntegralDifferential(ctxt.Parameter.StatsIntegralDifferential));
                Write(settingText, "Cursor Time", FromDateDetail(ctxt.Parameter.TimeGraphCursor.X));
                Write(settingText, "Calc Start Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.Start));
                Write(settingText, "Calc End Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.End));
            }
            w.Write(this.settingText.ToString());
        }

        /// <summary>演算データを保存する</summary>
        /// <param name="w">データを書き込むストリーム</param>
        /// <param name="ctxt">保存するファイルのコンテキスト</param>
        protected override void WriteCalcData(StreamWriter w, ChannelContext ctxt)
        {
            // This block is cached in the same way as the settings, so the values come from the
            // first context passed.
            if (calcText == null)
            {
                var hpf = From.FFT;
                bool isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
                bool isCalcRange = false;
                // The calc range counts as set only when Start is zero or more and End is
                // positive. For example, Start 0 and End 0 give false, and the average and max
                // columns then print "----".
                if (ctxt.Parameter.TimeGraphCalcRange.Start >= 0 && ctxt.Parameter.TimeGraphCalcRange.End > 0)
                {
                    isCalcRange = true;
                }
                calcText = new StringBuilder();
                if (!isGv)
                {
                    Write(calcText, "[Calc Data]");
                }
                else
                {
                    Write(calcText, "[Calc Data (GV)]");
                }
                // This is the column heading row: cursor (INST), average (LIN) and max.
                Write(calcText, "Spectrum Data", "INST", "LIN", chcontext.Project.GetXMLString("RESOURCE_BASIC_MAX"));
                // Frequencies come from the calc context, or from a new FFTComplexData built from
                // the calc parameters when the context has none.
                var freq = ctxt.FreqFFTCalcContext.Freq ?? new FFTComplexData(ctxt.Parameter.ToCalcParameter(ctxt.Project)).Freq;
                var cursor = ctxt.FreqFFTCursorContext.RawData;
                var ave = ctxt.FreqFFTCalcContext.Ave;
                var max = ctxt.FreqFFTCalcContext.Max;
                // In the cursor, ave and max arrays, index 0 holds the overall value, index 1 the
                // POA value, and spectrum bins start at index 2, so each array needs freq.Length +
                // 2 entries.
                Write(calcText, chcontext.Project.GetXMLString("RESOURCE_BASIC_OA"), FromdBFreq(hpf, isdB, cursor[0]), isCalcRange ? FromdBFreq(hpf, isdB, ave[0]) : "----", isCalcRange ? FromdBFreq(hpf, isdB, max[0]) : "----");
                // When POA is off, all three columns print "----" whether or not a calc range is
                // set.
                Write(calcText, "POA", !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : FromdBFreq(hpf, isdB, cursor[1]), !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA? "----": isCalcRange ? FromdBFreq(hpf, isdB, ave[1]) : "----", !ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? "----" : isCalcRange ? FromdBFreq(hpf, isdB, max[1]) : "----");
                for(int nIndex =0; nIndex < freq.Length; nIndex++)
                {
                    string strID =string.Format("{0}", FromLevelFFT(freq[nIndex]));
                    // Bin n reads element n + 2. For example, the first frequency uses cursor[2],
                    // ave[2] and max[2].
                    Write(calcText, strID, FromdBFreq(hpf, isdB, cursor[nIndex + 2]), isCalcRange ? FromdBFreq(hpf, isdB, ave[nIndex + 2]) : "----", isCalcRange ? FromdBFreq(hpf, isdB, max[nIndex + 2]) : "----");               
                }
            }
            w.Write(this.calcText.ToString());
        }

        /// <summary>タイムデータのヘッダを保存する</summary>
        /// <param name="w">書き出し対象</param>
        /// <param name="ctxt">ChannelContext</param>
        protected override void WriteDataHeader(StreamWriter w, ChannelContext ctxt)
        {
            //非Tshort出力の場合は出力しない
            if (!ctxt.Project.AppSetting.OptionParameter.IsOutputTshortWhenFreq)
            {
                // With the option off, no header is written, which matches WriteData skipping the
                // rows.
                return;
            }
            var freq =ctxt.FreqFFTCalcContext.Freq??new FFTComplexData(ctxt.Parameter.ToCalcParameter(ctxt.Project)).Freq;
            if (!isGv)
            {
                WriteData(w, "[Tshort Data]");
            }
            else
            {
                WriteData(w, "[Tshort Data (GV)]");
            }
            // The columns are Time, the OA label, POA, then one column per frequency with six
            // decimals. For example, 12.5 is written as "12.500000".
            WriteData(w, "Time", new string[] { chcontext.Project.GetXMLString("RESOURCE_BASIC_OA"), "POA" }.Concat(freq.Select(f => string.Format("{0}", f.ToString("0.000000")))).ToArray());
        }

        /// <summary>一定量後にデータを保存する</summary>
        /// <param name="ctxt">保存に使用するコンテキスト</param>
        /// <returns>キャンセルの場合はtrue</returns>
        protected override bool WriteData(ChannelContext ctxt)
        {

            //非Tshort出力の場合は出力しない
            if (!ctxt.Project.AppSetting.OptionParameter.IsOutputTshortWhenFreq)
            {
                // Skipping counts as finished rather than cancelled: progress is set to 100 and
                // false is returned.
                this.Progress = 100;
                return false;
            }
            string extension = GetExtension();
            // The thread culture is set so that the number and date formatting below follows
            // Culture.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = Culture;
            From hpf = From.FFT;
            bool isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
            int i = 0;
            // The stream for index 0 is fetched before any row is read and is fetched again with
            // the current i before each row.
            var sw = GetStream(ctxt, i, extension);
            // The Start and End of this range bound the points that are read. It is derived from
            // the sampling rate, frame length, overlap, window, monitor selection and calc range.
            var range = Functions.GetFFTCalcRange(ctxt.Parameter.SamplingRate, ctxt.Parameter.AnalysisOrGvAnalysis.FrameLength, ctxt.Parameter.AnalysisOrGvAnalysis.OverlapLength, ctxt.Parameter.AnalysisOrGvAnalysis.WindowType, ctxt.Parameter.MonitorSelectRange, ctxt.Parameter.TimeGraphCalcRange);

            var calcparam = ctxt.Parameter.ToCalcParameter(ctxt.Project);
            var data = new FFTData(calcparam);
            var calcOrder = new CalcOrder() { Start = range.Start, End = range.End, Files = calcparam.Files, ReadMode = calcparam.ReadMode };
            // The callback only wraps each (x, y, z) triple in a TPoint3D. The spectrum level is
            // taken from Z below.
            var tPoint = data.GetData<TPoint3D>(0, calcOrder,
                //tPoint3Dを生成して返す
                (long x, double y, double z) =>
                {
                    return new TPoint3D() { X = x, Y = y, Z = z };
                });

            var freq = data.Freq;
            double[] buffer = new double[freq.Length];
            long index = 0;
            int max = Functions.GetMaxLine(ctxt.Parameter.SamplingRate, ctxt.Parameter.AnalysisOrGvAnalysis.FrameLength, ctxt.Parameter.AnalysisOrGvAnalysis.WindowType, ctxt.Parameter.AnalysisOrGvAnalysis.OverlapLength);
            foreach (var item in tPoint)
            {
                if (this.isCancel)
                {
                    // Cancelling returns true at once, and rows already written stay in their
                    // files.
                    return true;
                }
                TPoint3D value = item;
                // For Integral1 or Integral2, Z is multiplied by 1000 before it is buffered, while
                // X and Y are kept. For example, 0.002 becomes 2.0.
                if (calcparam.IntegralDifferential == IntegralDifferential.Integral1 || calcparam.IntegralDifferential == IntegralDifferential.Integral2)
                {
                    value = new TPoint3D(item.X, item.Y, item.Z * 1000.0f);
                }
                this.Progress = data.CalcProgressValue;
                // The buffer is filled in cycles: point k goes to slot k % freq.Length. With 512
                // bins, points 0 to 511 fill one spectrum and point 512 starts the next.
                var pos = index % freq.Length;
                buffer[pos] = value.Z;
                index++;
                // A row is written only after a full set of freq.Length points has arrived.
                // Trailing points that do not complete a spectrum are never written.
                if (index % freq.Length == 0)
                {
                    Func<double[], int, int, double> calcfunc = (double[] values, int lower, int upper) => {
                        return Functions.GetPoa(values, lower, upper, Functions.GetFFTLower(ctxt.Parameter), Functions.GetFFTUpper(ctxt.Parameter), ctxt.Parameter.AnalysisOrGvAnalysis.SpectrumType, ctxt.Parameter.AnalysisOrGvAnalysis.AmplitudeType, ctxt.Parameter.AnalysisOrGvAnalysis.WindowType, ctxt.Parameter.AnalysisOrGvAnalysis.AverageCount, ctxt.Parameter.AnalysisOrGvAnalysis.MaxTypeFft, ctxt.Parameter.SamplingRate, ctxt.Parameter.AnalysisOrGvAnalysis.FrameLength, ctxt.Parameter.AnalysisOrGvAnalysis.OverlapLength);
                    };
                    // The overall value covers bins 0 to max - 1, where max comes from GetMaxLine.
                    // The POA value covers the POA bin range.
                    var val = calcfunc(buffer, 0, max - 1);
                    var val2 = calcfunc(buffer, Functions.GetPoaLowerFFT(ctxt.Parameter), Functions.GetPoaUpperFFT(ctxt.Parameter));

                    sw = GetStream(ctxt, i, extension);
                    // The row time is the X of the last point in the block. The POA column is
                    // "----" when POA is off.
                    WriteData(sw
                        , FromDateDetail(value.X)
                        , new string[] { FromdBFreq(hpf, isdB, val), ctxt.Parameter.AnalysisOrGvAnalysis.IsPOA ? FromdBFreq(hpf, isdB, val2) : "----" }.Concat(buffer.Select(v => FromdBFreq(hpf, isdB, v))).ToArray());
                    // i counts the rows written and selects the stream for the next row.
                    i++;
                }
            }
            return false;
        }

        /// <summary>キャンセル時の処理</summary>
        protected override void CancelFunc()
        {

        }

        /// <summary>プログレスの進捗率を返す</summary>
        /// <returns>プログレスの進捗率</returns>
        protected override double GetRatio()
        {
            // The share of overall progress for this saver is a fixed constant.
            return RATIO_TEXT_FREQ_FFT;
        }

        /// <summary>定量後に書き出すファイルのパスを返す</summary>
        /// <param name="index">指定の時系列ファイル番号</param>
        /// <param name="ctxt">保存に使用するコンテキスト</param>
        /// <param name="extension">拡張子のみの文字列</param>
        /// <returns>ファイルパス</returns>
        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
        {
            // The file name is the graph name, "_FFT_", the index padded to four digits, and the
            // extension. For example, graph "G1", index 7 and extension "txt" give
            // "G1_FFT_0007.txt".
            return string.Format("{0}_FFT_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
        }
    }
}
