/*
 * Writes the settings header and output file names for GV spectrogram text exports, extending the
 * shared spectrogram text writer. WriteSetting assembles a block of labelled setting lines from
 * the channel context's parameters and its GV analysis, caches the block and writes it to each
 * output stream. The units shown for the Y axis and the dB reference both depend on whether the
 * parameter shows frequency units.
 */
namespace VenusCore.Gears.SaveProcess
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Calibrator;
    using Contexts;
    using Parameters;

    /// <summary>
    /// 音声スペクトログラムデータを書き込みます
    /// </summary>
    internal class SaveGvGraphToTextSpectrogram : SaveGraphToTextSpectrogram
    {
        /// <summary>
        /// Settings block built on the first WriteSetting call and reused for every later one.
        /// </summary>
        private StringBuilder settingText;

        /// <summary>
        /// 各グラフ設定のテキストを書き込みます
        /// </summary>
        /// <param name="w">Streamwriter.</param>
        /// <param name="ctxt">Context</param>
        protected override void WriteSetting(StreamWriter w, ChannelContext ctxt)
        {
            // Only the first context passed shapes the text; later contexts reuse it unchanged, so
            // only values shared by all exported files belong here.
            if (this.settingText == null)
            {
                // 読みこんだファイルの共通値
                bool isFreqAxisDBDisplay = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;
                this.settingText = new StringBuilder();

                // Settings
                this.Write(
                    this.settingText,
                    "[Settings (GV)]");

                this.Write(
                    this.settingText,
                    "Graph",
                    ctxt.Parameter.GraphName);

                this.Write(
                    this.settingText,
                    "File Name",
                    ctxt.Parameter.Files);

                this.Write(
                    this.settingText,
                    "Channel",
                    this.GetChannelName(ctxt.Parameter));

                this.Write(
                    this.settingText,
                    "Sampling Frequency",
                    ctxt.Parameter.SamplingRate);

                // Calibration is reported as on whenever a calibration value is set.
                this.Write(
                    this.settingText,
                    "Calibration",
                    this.FromBoolCalibration(!ctxt.Parameter.CalibrationValue.IsEmpty));

                // When the frequency axis is shown in dB the label is fixed to Hz; otherwise it
                // follows the parameter's frequency unit visibility.
                this.Write(
                    this.settingText,
                    "Y Label",
                    isFreqAxisDBDisplay ? "Hz" : this.GetAxisYUnit(ctxt.Parameter));

                var calibrationcal = new CalibrationValuesCalculator();
                // Joins the reference value and its unit with a space; the unit is empty when
                // frequency units are hidden, leaving a trailing space.
                this.Write(
                    this.settingText,
                    "dB Reference Value",
                    calibrationcal.GetReferenceValue(ctxt.Parameter.CalibrationValue) + " " + this.GetdBReferenceValueUnit(calibrationcal, ctxt.Parameter));

                // Data length is the span of the monitor selection range, whereas the calc times
                // further down come from the time graph calc range.
                this.Write(
                    this.settingText,
                    "Data Time",
                    this.FromDateDetailElapsed(ctxt.Parameter.MonitorSelectRange.End - ctxt.Parameter.MonitorSelectRange.Start));

                this.Write(
                    this.settingText,
                    "Start Time",
                    this.FromDateDetail(ctxt.Parameter.MonitorSelectRange.Start));

                this.Write(
                    this.settingText,
                    "End Time",
                    this.FromDateDetail(ctxt.Parameter.MonitorSelectRange.End));

                // Every filter and FFT line below reads from the GV analysis settings.
                var analysis = ctxt.Parameter.GvAnalysis;

                // FFT
                this.Write(
                    this.settingText,
                    "HPF Frequency",
                    this.ToHPFString(
                        analysis.HPF,
                        analysis.HPFAttenuation,
                        analysis.HPF_LPF_Pulldown));

                // The order text is derived from the attenuation setting alone.
                this.Write(
                    this.settingText,
                    "HPF Order",
                    this.FromOrder(analysis.HPFAttenuation));

                // Like the HPF line, the frequency text is built from the cutoff, the attenuation
                // and the shared pull-down flag, so changing either of the last two alters both
                // the frequency and order lines.
                this.Write(
                    this.settingText,
                    "LPF Frequency",
                    this.ToLPFString(
                        analysis.LPF,
                        analysis.LPFAttenuation,
                        analysis.HPF_LPF_Pulldown));

                this.Write(
                    this.settingText,
                    "LPF Order",
                    this.FromOrder(analysis.LPFAttenuation));

                this.Write(
                    this.settingText,
                    "Standards",
                    this.FromStandard(analysis.Iso_Din));

                this.Write(
                    this.settingText,
                    "Measurement",
                    this.FromMeasurement(analysis.Dimensional));

                this.Write(
                    this.settingText,
                    "Analysis",
                    analysis.TimeAnalysisType);

                this.Write(
                    this.settingText,
                    "Frequency Weighting",
                    this.FromDispFrequencyWeighting(analysis.DispFreqFrequencyWeighting));

                this.Write(
                    this.settingText,
                    "Calc POA",
                    this.FromBoolOnOff(analysis.IsPOA));

                this.Write(
                    this.settingText,
                    "Window Function",
                    this.FromWindowType(analysis.WindowType));

                this.Write(
                    this.settingText,
                    "Max Type",
                    this.FromMaxTypeFFT(analysis.MaxTypeFft));

                this.Write(
                    this.settingText,
                    "Frame Length",
                    analysis.FrameLength);

                this.Write(
                    this.settingText,
                    "Overlap Rate",
                    this.FromOverLap(analysis.OverlapLength));

                this.Write(
                    this.settingText,
                    "Average Num",
                    analysis.AverageCount);

                this.Write(
                    this.settingText,
                    "Power Spectrum / PSD",
                    this.FromPsdType(analysis.PSDType));

                this.Write(
                    this.settingText,
                    "Peak / RMS",
                    this.FromAmplitudeType(analysis.AmplitudeType));

                this.Write(
                    this.settingText,
                    "Power / Magnitude",
                    this.FromMagType(analysis.MagType));

                // The upper POA bound is written before the lower one.
                this.Write(
                    this.settingText,
                    "POA Upper Frequency",
                    analysis.PoaRangeFft.Max);

                this.Write(
                    this.settingText,
                    "POA Lower Frequency",
                    analysis.PoaRangeFft.Min);

                // Calc times come from the time graph calc range, not the monitor selection.
                this.Write(
                    this.settingText,
                    "Calc Start Time",
                    this.FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.Start));

                this.Write(
                    this.settingText,
                    "Calc End Time",
                    this.FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.End));
            }

            // Each call writes the cached text, so every output file gets the same header.
            w.Write(this.settingText.ToString());
        }

        /// <summary>
        /// ファイル名を返します。
        /// </summary>
        /// <param name="index">現在のスタックの位置.</param>
        /// <param name="ctxt">Context</param>
        /// <param name="extension">拡張子.</param>
        /// <returns>ファイル名.</returns>
        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
        {
            // The index is padded to four digits: graph Graph1, index 3 and extension txt give
            // Graph1_GV_Spectrogram_Tshort_0003.txt; larger indexes simply use more digits.
            return string.Format("{0}_GV_Spectrogram_Tshort_{1:d4}.{2}", ctxt.Parameter.GraphName, index, extension);
        }

        /// <summary>
        /// 各グラフごとのは準位側の値を返します
        /// </summary>
        /// <returns>単位</returns>
        /// <param name="parameter">パラメーター</param>
        protected virtual string GetAxisYUnit(Parameter parameter)
        {
            // Subclasses may override this; here the unit is Hz unless frequency units are hidden.
            if (!parameter.FreqUnitVisible())
            {
                // 音圧ピーク、オーバーオールはこちら
                return string.Empty;
            }

            return "Hz";
        }

        /// <summary>
        /// dB基準出力値を返します
        /// </summary>
        /// <param name="calibrationcal">CalibrationValuesCalculators.</param>
        /// <param name="parameter">Paramete</param>
        /// <returns>dB基準出力値</returns>
        private string GetdBReferenceValueUnit(CalibrationValuesCalculator calibrationcal, Parameter parameter)
        {
            // Uses the same visibility check as GetAxisYUnit in this class, so both units appear
            // or vanish together.
            if (!parameter.FreqUnitVisible())
            {
                // 音圧ピーク、オーバーオールはこちら
                return string.Empty;
            }

            // The unit text comes from the calibration calculator for the parameter's calibration
            // value.
            return calibrationcal.GetReferenceUnit(parameter.CalibrationValue);
        }
    }
}
