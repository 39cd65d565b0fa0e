/*
 * Turns a Parameter and its Project into one flat ICalcParameter that the calculation code reads.
 * The single extension method picks one of two object initializers depending on
 * GvAnalysis.IsEnabled. When it is off, analysis settings come from Analysis and band bounds from
 * the plain band helpers. When it is on, they come from GvAnalysis and the Gv band helpers, and a
 * few extra fields are set. Axis, calibration, file, range and stats values are read from the
 * Parameter the same way in both branches. The cache members (GetCacheFolder, GetCachePath,
 * GetTempCacheFolder, RenameCache) and the TimeRateN1 to TimeRateN5 settings are taken from prj in
 * both branches.
 */
using System.Linq;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;

namespace VenusCore.Gears.Calc
{
    /// <summary>
    /// Stateless holder for the conversion, so it can be called from any code that has a Parameter
    /// and its Project.
    /// </summary>
    public static class CalcParameterExtention
    {
        #region ToCalcParameter

        /// <summary>
        /// Both self and prj are dereferenced right away, as are self.GvAnalysis, Analysis, Axis,
        /// CalibrationValue and Files, so none of them may be null. Files becomes a new array of
        /// each file's FileInfo.FullName, kept in the order of self.Files. FFTLower, FFTUpper and
        /// the four Poa bounds use the same Functions helpers in both branches; only BandLower and
        /// BandUpper switch to the Gv helpers. A field added to CalcParameter must be set in both
        /// initializers, or it silently keeps its default in the branch that leaves it out.
        /// </summary>
        public static ICalcParameter ToCalcParameter(this Parameter self, Project.Project prj)
        {
            // The GvAnalysis enabled flag alone decides which settings group feeds the
            // calculation. In the disabled branch, Iso_Din, HPF_LPF_Pulldown,
            // TimeDispFrequencyWeighting and FreqDispFrequencyWeighting are never assigned, so
            // they keep CalcParameter's defaults.
            if (!self.GvAnalysis.IsEnabled)
            {
                // Filter cut-offs come from Analysis.HPFCutOff and Analysis.LPFCutOff. IsRawLevel
                // is true only when the app's StartupAnalysisDistance equals AnalysisDistance.Raw;
                // any other distance gives false.
                return new CalcParameter()
                {
                    GvIsEnabled = false,
                    TimeAnalyzeType = self.Analysis.TimeAnalysisType,
                    FreqAnalyzeType = self.Analysis.FreqAnalysisType,
                    AllSamples = self.AllSamples,
                    AmplitudeType = self.Analysis.AmplitudeType,
                    AverageCount = self.Analysis.AverageCount,
                    BandLower = Functions.GetBandLower(self),
                    BandUpper = Functions.GetBandUpper(self),
                    BandWidth = self.Analysis.BandWidth,
                    Bps = self.Bps,
                    Ch = self.Ch,
                    ChNum = self.ChNum,
                    FFTLower = Functions.GetFFTLower(self),
                    FFTUpper = Functions.GetFFTUpper(self),
                    Files = self.Files.Select(x => x.FileInfo.FullName).ToArray(),
                    FrameLength = self.Analysis.FrameLength,
                    FreqAxisXMax = self.Axis.FreqAxisXMax,
                    FreqAxisXMin = self.Axis.FreqAxisXMin,
                    FreqAxisYMin = self.Axis.FreqAxisYMin,
                    FreqAxisYMax = self.Axis.FreqAxisYMax,
                    FreqAxisYScale = self.Axis.FreqAxisYScale,
                    WaveMin = self.CalibrationValue.WaveMin,
                    DynamicRange = self.CalibrationValue.DynamicRange,
                    TimeAxisYUnit = self.Axis.TimeAxisYUnit,
                    ValuePerBit = self.CalibrationValue.ValuePerBit,
                    VoltPerBit = self.CalibrationValue.VoltPerBit,
                    DBRef = self.CalibrationValue.DBRef,
                    OffsetValue = self.CalibrationValue.OffsetValue,
                    FreqFFTRange = self.Axis.FreqFFTRange,
                    FreqFrequencyWeighting = self.Analysis.FreqFrequencyWeighting,
                    FreqTimeWeighting = self.Analysis.FreqTimeWeighting,
                    GetCacheFolder = prj.GetCacheFolder,
                    GetCachePath = prj.GetCachePath,
                    GetTempCacheFolder = prj.GetTempCacheFolder,
                    HashName = self.HashName,
                    HPFAttenuation = self.Analysis.HPFAttenuation,
                    HPFCutOff = self.Analysis.HPFCutOff,
                    IntegralDifferential = self.Analysis.IntegralDifferential,
                    IsdBToFreq = self.Axis.IsFreqAxisDBDisplay,
                    IsdBToTime = self.Axis.IsTimeAxisDBDisplay,
                    IsLogToFreq = self.Axis.IsFreqAxisLogDisplay,
                    LPFAttenuation = self.Analysis.LPFAttenuation,
                    LPFCutOff = self.Analysis.LPFCutOff,
                    MagType = self.Analysis.MagType,
                    MaxTypeFft = self.Analysis.MaxTypeFft,
                    MaxTypeOct = self.Analysis.MaxTypeOct,
                    MonitorDisplayRange = self.MonitorDisplayRange,
                    MonitorSelectRange = self.MonitorSelectRange,
                    RenameCache = prj.RenameCache,
                    OverlapLength = self.Analysis.OverlapLength,
                    PoaLower = Functions.GetPoaLower(self),
                    PoaLowerFFT = Functions.GetPoaLowerFFT(self),
                    PoaUpper = Functions.GetPoaUpper(self),
                    PoaUpperFFT = Functions.GetPoaUpperFFT(self),
                    ReadMode = self.ReadMode,
                    SamplingRate = self.SamplingRate,
                    SpectrumType = self.Analysis.SpectrumType,
                    StatsFrequencyWeighting = self.StatsFrequencyWeighting,
                    StatsIntegralDifferential = self.StatsIntegralDifferential,
                    StatsTypeFft = self.StatsTypeFft,
                    StatsTypeOct = self.StatsTypeOct,
                    TimeFrequencyWeighting = self.Analysis.TimeFrequencyWeighting,
                    TimeGraphCalcRange = self.TimeGraphCalcRange,
                    TimeGraphCursor = self.TimeGraphCursor,
                    TimeWeighting = self.Analysis.TimeWeighting,
                    TotalTicks = self.TotalTicks,
                    WindowType = self.Analysis.WindowType,
                    TimeRateN1 = prj.AppSetting.DialogInfo.TimeRateN1,
                    TimeRateN2 = prj.AppSetting.DialogInfo.TimeRateN2,
                    TimeRateN3 = prj.AppSetting.DialogInfo.TimeRateN3,
                    TimeRateN4 = prj.AppSetting.DialogInfo.TimeRateN4,
                    TimeRateN5 = prj.AppSetting.DialogInfo.TimeRateN5,
                    IsRawLevel = prj.AppSetting.StartupAnalysisDistance == Parameters.AnalysisDistance.Raw
                };
            }
            else
            {
                // Same mapping as the disabled branch, but every analysis value is read from
                // GvAnalysis. Iso_Din is stored as the ToString text of GvAnalysis.Iso_Din, not as
                // the value itself. The cut-offs come from GvAnalysis.HPF and GvAnalysis.LPF
                // rather than from fields named CutOff. The last three assignments exist only
                // here: the pulldown choice and the two display frequency weightings, kept
                // separate from the calculation weightings.
                return new CalcParameter()
                {
                    GvIsEnabled = true,
                    Iso_Din = self.GvAnalysis.Iso_Din.ToString(),
                    TimeAnalyzeType = self.GvAnalysis.TimeAnalysisType,
                    FreqAnalyzeType = self.GvAnalysis.FreqAnalysisType,
                    AllSamples = self.AllSamples,
                    AmplitudeType = self.GvAnalysis.AmplitudeType,
                    AverageCount = self.GvAnalysis.AverageCount,
                    BandLower = Functions.GetGvBandLower(self),
                    BandUpper = Functions.GetGvBandUpper(self),
                    BandWidth = self.GvAnalysis.BandWidth,
                    Bps = self.Bps,
                    Ch = self.Ch,
                    ChNum = self.ChNum,
                    FFTLower = Functions.GetFFTLower(self),
                    FFTUpper = Functions.GetFFTUpper(self),
                    Files = self.Files.Select(x => x.FileInfo.FullName).ToArray(),
                    FrameLength = self.GvAnalysis.FrameLength,
                    FreqAxisXMax = self.Axis.FreqAxisXMax,
                    FreqAxisXMin = self.Axis.FreqAxisXMin,
                    FreqAxisYMin = self.Axis.FreqAxisYMin,
                    FreqAxisYMax = self.Axis.FreqAxisYMax,
                    FreqAxisYScale = self.Axis.FreqAxisYScale,
                    WaveMin = self.CalibrationValue.WaveMin,
                    DynamicRange = self.CalibrationValue.DynamicRange,
                    TimeAxisYUnit = self.Axis.TimeAxisYUnit,
                    ValuePerBit = self.CalibrationValue.ValuePerBit,
                    VoltPerBit = self.CalibrationValue.VoltPerBit,
                    DBRef = self.CalibrationValue.DBRef,
                    OffsetValue = self.CalibrationValue.OffsetValue,
                    FreqFFTRange = self.Axis.FreqFFTRange,
                    FreqFrequencyWeighting = self.GvAnalysis.FreqFrequencyWeighting,
                    FreqTimeWeighting = self.GvAnalysis.FreqTimeWeighting,
                    GetCacheFolder = prj.GetCacheFolder,
                    GetCachePath = prj.GetCachePath,
                    GetTempCacheFolder = prj.GetTempCacheFolder,
                    HashName = self.HashName,
                    HPFAttenuation = self.GvAnalysis.HPFAttenuation,
                    HPFCutOff = self.GvAnalysis.HPF,            //スライダーの値
                    IntegralDifferential = self.GvAnalysis.IntegralDifferential,
                    IsdBToFreq = self.Axis.IsFreqAxisDBDisplay,
                    IsdBToTime = self.Axis.IsTimeAxisDBDisplay,
                    IsLogToFreq = self.Axis.IsFreqAxisLogDisplay,
                    LPFAttenuation = self.GvAnalysis.LPFAttenuation,
                    LPFCutOff = self.GvAnalysis.LPF,
                    MagType = self.GvAnalysis.MagType,
                    MaxTypeFft = self.GvAnalysis.MaxTypeFft,
                    MaxTypeOct = self.GvAnalysis.MaxTypeOct,
                    MonitorDisplayRange = self.MonitorDisplayRange,
                    MonitorSelectRange = self.MonitorSelectRange,
                    RenameCache = prj.RenameCache,
                    OverlapLength = self.GvAnalysis.OverlapLength,
                    PoaLower = Functions.GetPoaLower(self),
                    PoaLowerFFT = Functions.GetPoaLowerFFT(self),
                    PoaUpper = Functions.GetPoaUpper(self),
                    PoaUpperFFT = Functions.GetPoaUpperFFT(self),
                    ReadMode = self.ReadMode,
                    SamplingRate = self.SamplingRate,
                    SpectrumType = self.GvAnalysis.SpectrumType,
                    StatsFrequencyWeighting = self.StatsFrequencyWeighting,
                    StatsIntegralDifferential = self.StatsIntegralDifferential,
                    StatsTypeFft = self.StatsTypeFft,
                    StatsTypeOct = self.StatsTypeOct,
                    TimeFrequencyWeighting = self.GvAnalysis.TimeFrequencyWeighting,
                    TimeGraphCalcRange = self.TimeGraphCalcRange,
                    TimeGraphCursor = self.TimeGraphCursor,
                    TimeWeighting = self.GvAnalysis.TimeWeighting,
                    TotalTicks = self.TotalTicks,
                    WindowType = self.GvAnalysis.WindowType,
                    TimeRateN1 = prj.AppSetting.DialogInfo.TimeRateN1,
                    TimeRateN2 = prj.AppSetting.DialogInfo.TimeRateN2,
                    TimeRateN3 = prj.AppSetting.DialogInfo.TimeRateN3,
                    TimeRateN4 = prj.AppSetting.DialogInfo.TimeRateN4,
                    TimeRateN5 = prj.AppSetting.DialogInfo.TimeRateN5,
                    IsRawLevel = prj.AppSetting.StartupAnalysisDistance == Parameters.AnalysisDistance.Raw,
                    HPF_LPF_Pulldown = self.GvAnalysis.HPF_LPF_Pulldown,
                    TimeDispFrequencyWeighting = self.GvAnalysis.DispTimeFrequencyWeighting,
                    FreqDispFrequencyWeighting = self.GvAnalysis.DispFreqFrequencyWeighting,
                };
            }
        }
        #endregion
    }
}
