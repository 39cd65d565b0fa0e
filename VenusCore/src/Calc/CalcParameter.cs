/*
 * Holds every setting a calculation reads: sample format, filter and weighting choices, FFT and
 * band limits, axis and display options, cache-path callbacks and input files. The class has no
 * logic of its own. Callers fill it in, and calculations read it through ICalcParameter.
 * Calculation<T>.SetParam derives its read sizes from SamplingRate, Bps and ChNum. LinearGvCalc
 * builds its filter chain from the attenuation, integral/differential, weighting, pulldown and
 * time-analysis settings.
 */
using System;
using System.Collections.Generic;
using static Drameza.CalculationModule.BandFilters;
using Drameza.CalculationModule.FFT;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;

namespace VenusCore.Gears.Calc
{
    public class CalcParameter : ICalcParameter
    {
        // Common
        public bool IsRawLevel { get; set; }
        public int TimeRateN1 { get; set; }
        public int TimeRateN2 { get; set; }
        public int TimeRateN3 { get; set; }
        public int TimeRateN4 { get; set; }
        public double TimeRateN5 { get; set; }

        // For Measure
        public TPoint TimeGraphCursor { get; set; }
        public SelectRange TimeGraphCalcRange { get; set; }
        public SelectRange MonitorDisplayRange { get; set; }
        public SelectRange MonitorSelectRange { get; set; }

        /// <summary>
        /// The cache delegates are never assigned in this class, so they stay null until a caller
        /// sets them.
        /// </summary>
        public Func<string, string, string> GetCachePath { get; set; }
        public Action<string, Func<string, bool>[]> RenameCache { get; set; }
        public Func<string, string> GetCacheFolder { get; set; }
        public Func<string, string> GetTempCacheFolder { get; set; }

        /// <summary>
        /// SetParam divides by SamplingRate / 10 and by Bps / 8 * ChNum. A rate below 10, Bps below
        /// 8 or a ChNum of zero makes the read unit zero and throws DivideByZeroException there.
        /// </summary>
        public int SamplingRate { get; set; }
        public int ChNum { get; set; }
        public int Bps { get; set; }

        /// <summary>
        /// LinearGvCalc passes both cut-offs to Vm56ArbitraryFilterAction as strings made with
        /// ToString().
        /// </summary>
        public double HPFCutOff { get; set; }
        public double LPFCutOff { get; set; }

        // Normal.
        public IntegralDifferential? IntegralDifferential { get; set; }

        /// <summary>
        /// When either attenuation is not None and the pulldown is not SBRB, LinearGvCalc inserts
        /// the arbitrary filter stage. Both attenuations are passed as int casts.
        /// </summary>
        public Attenuation HPFAttenuation { get; set; }
        /// <summary>
        /// Passed with Bps, ChNum and a sample length to TypeConvertProcessAction in LinearGvCalc
        /// and in Calculation.GetReversWaveData.
        /// </summary>
        public int Ch { get; set; }
        /// <summary>
        /// Read by LinearGvCalc as the weighting for its FrequencyWeightProcessAction stage.
        /// </summary>
        public FrequencyWeighting TimeFrequencyWeighting { get; set; }
        public int FrameLength { get; set; }
        public Attenuation LPFAttenuation { get; set; }
        public TimeWeighting TimeWeighting { get; set; }
        public FrequencyWeighting FreqFrequencyWeighting { get; set; }
        public BandWidth BandWidth { get; set; }
        public TimeWeighting FreqTimeWeighting { get; set; }
        public int OverlapLength { get; set; }
        public WindowType WindowType { get; set; }
        public long AllSamples { get; set; }
        public SpectrumType SpectrumType { get; set; }
        public AmplitudeType AmplitudeType { get; set; }

        public MaxType MaxTypeFft { get; set; }

        // PreciseRMS
        public long AverageCount { get; set; }
        public IntegralDifferential? StatsIntegralDifferential { get; set; }
        public FrequencyWeighting StatsFrequencyWeighting { get; set; }
        public int FFTLower { get; set; }
        public int FFTUpper { get; set; }
        public int BandLower { get; set; }
        public int BandUpper { get; set; }

        // Two Channel
        public string HashName { get; set; }
        public long TotalTicks { get; set; }

        // Comon
        public int PoaLower { get; set; }
        public int PoaUpper { get; set; }

        // PoaJudge
        public MaxType MaxTypeOct { get; set; }

        // Max
        public CalcTypeOct StatsTypeOct { get; set; }
        public CalcTypeFft StatsTypeFft { get; set; }
        public FreqFFTRange FreqFFTRange { get; set; }

        public double FreqAxisXMin { get; set; }
        public double FreqAxisXMax { get; set; }
        public double FreqAxisYMin { get; set; }
        public double FreqAxisYMax { get; set; }
        public AxisScale FreqAxisYScale { get; set; }

        public double WaveMin { get; set; }

        public double DynamicRange { get; set; }

        public string TimeAxisYUnit { get; set; }

        public double ValuePerBit { get; set; }
        public double VoltPerBit { get; set; }
        public double DBRef { get; set; }
        public double OffsetValue { get; set; }

        public bool IsdBToTime { get; set; }
        public MagType MagType { get; set; }
        public bool IsdBToFreq { get; set; }
        public bool IsLogToFreq { get; set; }

        public ReadMode ReadMode { get; set; }
        public IEnumerable<string> Files { get; set; }

        // IPA
        public int PoaLowerFFT { get; set; }
        public int PoaUpperFFT { get; set; }

        /// <summary>
        /// In LinearGvCalc, AccRms appends the running RMS stage and raises its output instead of
        /// the weighted signal.
        /// </summary>
        public TimeAnalysisType TimeAnalyzeType { get; set; }
        public FreqAnalysisType FreqAnalyzeType { get; set; }
        public bool GvIsEnabled { get; set; }
        public string Iso_Din { get; set; }
        /// <summary>
        /// In LinearGvCalc, SBRB selects the band-limiting filter and takes priority over the
        /// attenuation settings.
        /// </summary>
        public HPF_LPF_Pulldown HPF_LPF_Pulldown { get; set; }
        public DispFrequencyWeighting FreqDispFrequencyWeighting { get; set; }
        public DispFrequencyWeighting TimeDispFrequencyWeighting { get; set; }
    }
}
