/*
 * Carries every analysis setting as one object, which context factories, approach-zone calculators
 * and parameter-change checks all take as input. The members from IsRawLevel through
 * GetTempCacheFolder are read-only. Everything from SamplingRate onward has a setter, so
 * acquisition, filter, weighting, FFT, octave, axis and calibration settings can all be adjusted
 * on the same instance. Cache handling is exposed as delegate properties rather than methods, so
 * each implementation supplies its own path and rename logic when it is created.
 */
using static Drameza.CalculationModule.BandFilters;
using Drameza.CalculationModule.FFT;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using System;
using System.Collections.Generic;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;

namespace VenusCore.Gears.Calc.Interface
{
    public interface ICalcParameter
    {
        Boolean IsRawLevel { get; }
        int TimeRateN1 { get; }
        int TimeRateN2 { get; }
        int TimeRateN3 { get; }
        int TimeRateN4 { get; }
        double TimeRateN5 { get; }
        TPoint TimeGraphCursor { get; }
        SelectRange TimeGraphCalcRange { get; }
        SelectRange MonitorDisplayRange { get; }
        SelectRange MonitorSelectRange { get; }
        /// <summary>
        /// Callers invoke the cache delegates like methods, so a null delegate throws
        /// NullReferenceException at the call site rather than here.
        /// </summary>
        Func<string, string, string> GetCachePath { get; }
        /// <summary>
        /// The name and the predicate array are passed straight through to the delegate, so what
        /// the predicates select depends entirely on the delegate that is supplied.
        /// </summary>
        Action<string, Func<string, bool>[]> RenameCache { get; }
        Func<string, string> GetCacheFolder { get; }
        Func<string, string> GetTempCacheFolder { get; }

        int SamplingRate { get; set; }
        int ChNum { get; set; }
        int Bps { get; set; }
        double HPFCutOff { get; set; }
        double LPFCutOff { get; set; }
        /// <summary>
        /// This is nullable, so an implementation must be able to hold "no value"; when compared
        /// with ==, null is distinct from every enum member.
        /// </summary>
        IntegralDifferential? IntegralDifferential { get; set; }
        Attenuation HPFAttenuation { get; set; }
        int Ch { get; set; }
        FrequencyWeighting TimeFrequencyWeighting { get; set; }
        int FrameLength { get; set; }
        Attenuation LPFAttenuation { get; set; }
        TimeWeighting TimeWeighting { get; set; }
        FrequencyWeighting FreqFrequencyWeighting { get; set; }
        BandWidth BandWidth { get; set; }
        TimeWeighting FreqTimeWeighting { get; set; }
        int OverlapLength { get; set; }
        WindowType WindowType { get; set; }
        /// <summary>
        /// This is a long rather than an int: at a SamplingRate of 48000, a count of one channel's
        /// samples would pass int.MaxValue (2,147,483,647) after about 12.4 hours.
        /// </summary>
        long AllSamples { get; set; }
        SpectrumType SpectrumType { get; set; }
        AmplitudeType AmplitudeType { get; set; }
        MaxType MaxTypeFft { get; set; }
        long AverageCount { get; set; }
        /// <summary>
        /// This is nullable like IntegralDifferential, so null is a distinct state that every
        /// reader must handle.
        /// </summary>
        IntegralDifferential? StatsIntegralDifferential { get; set; }
        FrequencyWeighting StatsFrequencyWeighting { get; set; }
        int PoaLower { get; set; }
        int PoaUpper { get; set; }
        string HashName { get; set; }
        long TotalTicks { get; set; }
        int FFTLower { get; set; }
        int FFTUpper { get; set; }
        int BandLower { get; set; }
        int BandUpper { get; set; }
        MaxType MaxTypeOct { get; set; }
        int PoaLowerFFT { get; set; }
        int PoaUpperFFT { get; set; }
        CalcTypeOct StatsTypeOct { get; set; }
        CalcTypeFft StatsTypeFft { get; set; }
        FreqFFTRange FreqFFTRange { get; set; }
        double FreqAxisXMin { get; set; }
        double FreqAxisXMax { get; set; }
        double FreqAxisYMin { get; set; }
        double FreqAxisYMax { get; set; }
        AxisScale FreqAxisYScale { get; set; }
        double WaveMin { get; set; }
        double DynamicRange { get; set; }
        string TimeAxisYUnit { get; set; }
        double ValuePerBit { get; set; }
        double VoltPerBit { get; set; }
        double DBRef { get; set; }
        double OffsetValue { get; set; }
        bool IsdBToTime  { get; set; }
        MagType MagType { get; set; }
        bool IsdBToFreq { get; set; }
        bool IsLogToFreq { get; set; }
        ReadMode ReadMode { get; set; }
        IEnumerable<string>Files { get; set; }
        TimeAnalysisType TimeAnalyzeType { get; set; }
        FreqAnalysisType FreqAnalyzeType { get; set; }
        Boolean GvIsEnabled { get; set; }
        string Iso_Din { get; set; }
        HPF_LPF_Pulldown HPF_LPF_Pulldown { get; set; }
        DispFrequencyWeighting FreqDispFrequencyWeighting { get; set; }
        DispFrequencyWeighting TimeDispFrequencyWeighting { get; set; }
    }
}
