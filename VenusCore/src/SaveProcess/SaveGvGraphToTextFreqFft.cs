/*
 * Writes GV FFT graph data to text, reusing the base writer for data and headers and replacing
 * only the settings block and file naming. The settings block is built once from the first
 * ChannelContext it receives, cached in settingText, and written unchanged on every later call.
 * Its lines cover graph, file, channel and calibration, the monitored time range, the GV filter
 * settings and the FFT analysis settings.
 */
using System;
using System.IO;
using System.Text;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.SaveProcess
{
    /// <summary>
    /// フィルタ適用後の被演算データを、テキストに保存する
    /// </summary>
    public class SaveGvGraphToTextFreqFft : SaveGraphToTextFreqFft
    {
        /// <summary>
        /// Null until the first WriteSetting call and never reset afterwards, so later contexts do
        /// not change the written settings.
        /// </summary>
        private StringBuilder settingText = null;

        protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
        {
            // 設定テキスト情報を一度だけ取得する
            if (settingText == null)
            {
                var isDisplayDB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;

                settingText = new StringBuilder();
                Write(settingText, "[Settings (GV)]");
                Write(settingText, "Graph", ctxt.Parameter.GraphName);
                Write(settingText, "File Name", ctxt.Parameter.Files);
                Write(settingText, "Channel", GetChannelName(ctxt.Parameter));
                Write(settingText, "Sampling Frequency", ctxt.Parameter.SamplingRate);
                Write(settingText, "Calibration", FromBoolCalibration(!ctxt.Parameter.CalibrationValue.IsEmpty));
                // With dB display on, the Y label is the project's dB resource text; otherwise it
                // is the calibrator's unit when the frequency unit is visible, else empty, and
                // isDisplayDB is then always false.
                Write(settingText, "Y Label",
                    ctxt.Parameter.Axis.IsFreqAxisDBDisplay ? chcontext.Project.GetXMLString("RESOURCE_BASIC_DB") :
                    chcontext.Parameter.FreqUnitVisible() ? Gears.Calibrator.Calibrator.GetYUnit(ctxt.Parameter, isDisplayDB, false) : string.Empty);

                // dB Reference Value & 校正ゲイン値の単位
                var calc = new Gears.Calibrator.CalibrationValuesCalculator();
                // The unit follows a space; when the frequency unit is hidden the unit is empty
                // and the value ends with a bare space.
                Write(settingText, "dB Reference Value", calc.GetReferenceValue(ctxt.Parameter.CalibrationValue) + " " + GetdBReferenceValueUnit(calc, ctxt.Parameter));// 単位をくっつける

                // Data Time is the length of the monitor selection, End minus Start, while Start
                // Time and End Time give its endpoints.
                Write(settingText, "Data Time", FromDateDetailElapsed(ctxt.Parameter.MonitorSelectRange.End - ctxt.Parameter.MonitorSelectRange.Start));
                Write(settingText, "Start Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.Start));
                Write(settingText, "End Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.End));

                // Filter frequency text depends on the cutoff, attenuation and pulldown together;
                // the order lines use the attenuation alone.
                Write(settingText, "HPF Frequency", ToHPFString(ctxt.Parameter.GvAnalysis.HPF, ctxt.Parameter.GvAnalysis.HPFAttenuation, ctxt.Parameter.GvAnalysis.HPF_LPF_Pulldown));
                Write(settingText, "HPF Order", FromOrder(ctxt.Parameter.GvAnalysis.HPFAttenuation));

                Write(settingText, "LPF Frequency", ToLPFString(ctxt.Parameter.GvAnalysis.LPF, ctxt.Parameter.GvAnalysis.LPFAttenuation, ctxt.Parameter.GvAnalysis.HPF_LPF_Pulldown));
                Write(settingText, "LPF Order", FromOrder(ctxt.Parameter.GvAnalysis.LPFAttenuation));

                Write(settingText, "Standards", FromStandard(ctxt.Parameter.GvAnalysis.Iso_Din));
                Write(settingText, "Measurement", FromMeasurement(ctxt.Parameter.GvAnalysis.Dimensional));
                Write(settingText, "Analysis", ctxt.Parameter.GvAnalysis.FreqAnalysisType);

                Write(settingText, "Frequency Weighting", FromDispFrequencyWeighting(ctxt.Parameter.GvAnalysis.DispFreqFrequencyWeighting));
                Write(settingText, "Calc POA", FromBoolOnOff(ctxt.Parameter.GvAnalysis.IsPOA));
                Write(settingText, "Window Function", FromWindowType(ctxt.Parameter.GvAnalysis.WindowType));
                Write(settingText, "Max Type", FromMaxTypeFFT(ctxt.Parameter.GvAnalysis.MaxTypeFft));
                Write(settingText, "Frame Length", ctxt.Parameter.GvAnalysis.FrameLength);
                Write(settingText, "Overlap Rate", FromOverLap(ctxt.Parameter.GvAnalysis.OverlapLength));
                Write(settingText, "Average Num", ctxt.Parameter.GvAnalysis.AverageCount);
                Write(settingText, "Power Spectrum / PSD", FromPsdType(ctxt.Parameter.GvAnalysis.PSDType));
                Write(settingText, "Peak / RMS", FromAmplitudeType(ctxt.Parameter.GvAnalysis.AmplitudeType));
                Write(settingText, "Power / Magnitude", FromMagType(ctxt.Parameter.GvAnalysis.MagType));
                Write(settingText, "POA Upper Frequency", ctxt.Parameter.GvAnalysis.PoaRangeFft.Max);
                Write(settingText, "POA Lower Frequency", ctxt.Parameter.GvAnalysis.PoaRangeFft.Min);
                Write(settingText, "Cursor Time", FromDateDetail(ctxt.Parameter.TimeGraphCursor.X));
                Write(settingText, "Calc Start Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.Start));
                Write(settingText, "Calc End Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.End));
            }
            // Written on each call, including calls for other contexts.
            w.Write(settingText.ToString());
        }

        /// <summary>
        /// This and the next two overrides only call the base implementation, so data output
        /// matches SaveGraphToTextFreqFft.
        /// </summary>
        protected override void WriteCalcData(StreamWriter w, ChannelContext ctxt)
        {
            base.WriteCalcData(w, ctxt);
        }

        protected override void WriteDataHeader(StreamWriter w, ChannelContext ctxt)
        {
            base.WriteDataHeader(w, ctxt);
        }

        protected override bool WriteData(ChannelContext ctxt)
        {
            return base.WriteData(ctxt);
        }

        /// <summary>
        /// ファイルパス定義（別窓対応）
        /// </summary>
        /// <returns>The write file path.</returns>
        /// <param name="index">0スタートの場合は 0, 1スタートの場合は 1</param>
        /// <param name="ctxt">Context.</param>
        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
        {
            // The index is zero-padded to at least four digits, e.g. graph "G1", index 3 and
            // extension "txt" give G1_GV_FFT_0003.txt, while 12345 stays five digits.
            return string.Format("{0}_GV_FFT_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
        }

        protected virtual string GetdBReferenceValueUnit(Gears.Calibrator.CalibrationValuesCalculator calibrationcal, Parameter parameter)
        {
            // Returns the calibration's reference unit only when the frequency unit is visible,
            // otherwise an empty string; being virtual, subclasses may change this.
            if(parameter.FreqUnitVisible()) return calibrationcal.GetReferenceUnit(parameter.CalibrationValue);
            return string.Empty;
        }
    }

}
