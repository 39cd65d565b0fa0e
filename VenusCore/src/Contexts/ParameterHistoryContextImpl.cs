/*
 * Four validators compare two calculation parameter sets and report what rebuild a change needs at
 * each of three stages: analyze, calc and cursor. Each stage starts from the shared
 * IsChangeAnalyze extension, which yields ALL when any core analysis field differs. Validators
 * then OR in extra flags for the display settings their view depends on, such as the time graph
 * cursor, the dB switches for time or frequency, the log frequency axis and the FFT axis limits.
 * Because results are combined with bitwise OR, one call can carry flags from several checks, and
 * a literal 0 adds nothing.
 */
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Parameters;
using Haskellable.Code.Monads.Maybe; 

namespace VenusCore.Gears.Contexts
{
	/// <summary>
	/// The linear validator adds no checks of its own at the analyze and calc stages, so both
	/// return exactly what IsChangeAnalyze returns.
	/// </summary>
	class ParameterHistoryContextLinear : IParameterChangedValidator {

		//パラメータ比較インターフェース
		public MakeType IsChangeParameterAnalyze(ICalcParameter x , ICalcParameter y) {
			return x.IsChangeAnalyze(y);
		}

		public MakeType IsChangeParameterCalc(ICalcParameter x , ICalcParameter y) {
			return x.IsChangeAnalyze(y);
		}

		public MakeType IsChangeParameterCursor(ICalcParameter x , ICalcParameter y) {
			// A moved time graph cursor forces ALL on top of the common comparison.
			return x.IsChangeAnalyze(y) | ( x.TimeGraphCursor != y.TimeGraphCursor ? MakeType.ALL : 0 );
		}
	}

	/// <summary>
	/// The level validator reacts to the dB-on-time switch with ALL at the analyze and cursor
	/// stages, but its calc stage ignores that switch.
	/// </summary>
	class ParameterHistoryContextLevel : IParameterChangedValidator {
		public MakeType IsChangeParameterAnalyze(ICalcParameter x , ICalcParameter y) {
			return x.IsChangeAnalyze(y) | ( x.IsdBToTime != y.IsdBToTime ? MakeType.ALL : 0 );
		}

		public MakeType IsChangeParameterCalc(ICalcParameter x , ICalcParameter y) {
			return x.IsChangeAnalyze(y);
		}

		public MakeType IsChangeParameterCursor(ICalcParameter x , ICalcParameter y) {
			return x.IsChangeAnalyze(y) | ( x.TimeGraphCursor != y.TimeGraphCursor ? MakeType.ALL : 0 ) | ( x.IsdBToTime != y.IsdBToTime ? MakeType.ALL : 0 );
		}

	}

	/// <summary>
	/// The octave validator treats a dB-on-frequency change as ALL at every stage, in addition to
	/// the shared comparison.
	/// </summary>
	class ParameterHistoryContextOct : IParameterChangedValidator {
		public MakeType IsChangeParameterAnalyze(ICalcParameter x , ICalcParameter y) {
			return x.IsChangeAnalyze(y) | ( x.IsdBToFreq != y.IsdBToFreq ? MakeType.ALL : 0 );
		}

		public MakeType IsChangeParameterCalc(ICalcParameter x , ICalcParameter y) {
			return x.IsChangeAnalyze(y) | ( x.IsdBToFreq != y.IsdBToFreq ? MakeType.ALL : 0 );
		}

		public MakeType IsChangeParameterCursor(ICalcParameter x , ICalcParameter y) {
			return x.IsChangeAnalyze(y) | ( x.TimeGraphCursor != y.TimeGraphCursor ? MakeType.ALL : 0 ) | ( x.IsdBToFreq != y.IsdBToFreq ? MakeType.ALL : 0 );
		}
	}

	class ParameterHistoryContextFft : IParameterChangedValidator
	{

		//パラメータ比較インターフェース
		public MakeType IsChangeParameterAnalyze(ICalcParameter x , ICalcParameter y) {
			// A log frequency axis toggle adds only DataOnly, while a dB toggle adds ALL. For
			// example, if only FreqAxisXMax moves from 1000 to 2000, IsChangeAnalyze returns None
			// (axis limits are not in its list), IsFreqRange returns DataOnly, and the result is
			// DataOnly.
			return x.IsChangeAnalyze(y)
				| IsFreqRange(x,y) 
				| ( x.IsdBToFreq != y.IsdBToFreq ? MakeType.ALL : 0 )
				| ( x.IsLogToFreq != y.IsLogToFreq ? MakeType.DataOnly : 0 );
		}

		/// <summary>
		/// Returns None only when the FFT range and Y scale match and no X or Y
		/// limit DoubleDiffers; every other path returns DataOnly.
		/// </summary>
		private MakeType IsFreqRange( ICalcParameter x , ICalcParameter y ) {
			if ( x.FreqFFTRange == y.FreqFFTRange ) {
				if ( !DoubleDiffers( x.FreqAxisXMax , y.FreqAxisXMax ) && !DoubleDiffers( x.FreqAxisXMin , y.FreqAxisXMin ) ) {
					if ( x.FreqAxisYScale == y.FreqAxisYScale ) {
						if ( !DoubleDiffers( x.FreqAxisYMax , y.FreqAxisYMax ) && !DoubleDiffers( x.FreqAxisYMin , y.FreqAxisYMin ) ) {
							return MakeType.None;
						} else {
							return MakeType.DataOnly;
						}
					}
				} else {
					return MakeType.DataOnly;
				}
			}
			// This return is reached when the FFT range differs, or when the range and X limits
			// match but the Y scale differs.
			return MakeType.DataOnly;
		}


		/// <summary>
		/// The NaN test is needed because in C# NaN != NaN is true, so two NaN limits would
		/// otherwise be reported as changed.
		/// </summary>
		private bool DoubleDiffers( double x , double y ) {
			// Returns true when the values differ; two NaN values count as
			// not different.
			return double.IsNaN( x ) && double.IsNaN( y ) ? false : x != y;
		}

		public MakeType IsChangeParameterCalc(ICalcParameter x , ICalcParameter y) {
			// Unlike the other validators, a dB frequency change here asks only for DataOnly.
			return x.IsChangeAnalyze(y) | ( x.IsdBToFreq != y.IsdBToFreq ? MakeType.DataOnly : 0 );
		}

		/// <summary>
		/// The cursor stage for FFT does not include the axis-range or log-frequency checks, so
		/// those changes alone give None here.
		/// </summary>
		public MakeType IsChangeParameterCursor(ICalcParameter x , ICalcParameter y) {
			return x.IsChangeAnalyze(y) 
				| ( x.TimeGraphCursor != y.TimeGraphCursor ? MakeType.ALL : 0 ) 
				| ( x.IsdBToFreq != y.IsdBToFreq ? MakeType.ALL : 0 );
		}
	}

	static class MyClass {
		/// <summary>
		/// None only when every listed field matches; any single difference yields ALL, so this
		/// never returns DataOnly.
		/// </summary>
		public static MakeType IsChangeAnalyze(this ICalcParameter x , ICalcParameter y) {
			// The && chain stops at the first mismatch. Display-only settings such as
			// TimeGraphCursor, IsdBToTime, IsdBToFreq, IsLogToFreq and the frequency axis limits
			// are not listed, so each validator has to check them itself.
			if (
			x.AllSamples == y.AllSamples
			&& x.Bps == y.Bps
			&& x.Ch == y.Ch
			&& x.ChNum == y.ChNum
			&& x.HashName == y.HashName
			&& x.IsRawLevel == y.IsRawLevel
			&& x.SamplingRate == y.SamplingRate
			&& x.TotalTicks == y.TotalTicks
			&& x.TimeAnalyzeType == y.TimeAnalyzeType
			&& x.FreqAnalyzeType == y.FreqAnalyzeType
			&& x.AmplitudeType == y.AmplitudeType
			&& x.AverageCount == y.AverageCount
			&& x.BandLower == y.BandLower
			&& x.BandUpper == y.BandUpper
			&& x.BandWidth == y.BandWidth
			&& x.FFTLower == y.FFTLower
			&& x.FFTUpper == y.FFTUpper
			&& x.FrameLength == y.FrameLength
			&& x.FreqFrequencyWeighting == y.FreqFrequencyWeighting
			&& x.FreqTimeWeighting == y.FreqTimeWeighting
			&& x.HPFAttenuation == y.HPFAttenuation
			&& x.HPFCutOff == y.HPFCutOff
			&& x.IntegralDifferential == y.IntegralDifferential
			&& x.LPFAttenuation == y.LPFAttenuation
			&& x.LPFCutOff == y.LPFCutOff
			&& x.MagType == y.MagType
			&& x.MaxTypeFft == y.MaxTypeFft
			&& x.MaxTypeOct == y.MaxTypeOct
			&& x.MonitorDisplayRange == y.MonitorDisplayRange
			&& x.MonitorSelectRange == y.MonitorSelectRange
			&& x.OverlapLength == y.OverlapLength
			&& x.PoaLower == y.PoaLower
			&& x.PoaLowerFFT == y.PoaLowerFFT
			&& x.PoaUpper == y.PoaUpper
			&& x.PoaUpperFFT == y.PoaUpperFFT
			&& x.ReadMode == y.ReadMode
			&& x.SpectrumType == y.SpectrumType
			&& x.StatsFrequencyWeighting == y.StatsFrequencyWeighting
			&& x.StatsIntegralDifferential == y.StatsIntegralDifferential
			&& x.StatsTypeFft == y.StatsTypeFft
			&& x.StatsTypeOct == y.StatsTypeOct
			&& x.TimeFrequencyWeighting == y.TimeFrequencyWeighting
			&& x.TimeDispFrequencyWeighting == y.TimeDispFrequencyWeighting
			&& x.FreqDispFrequencyWeighting == y.FreqDispFrequencyWeighting
			&& x.TimeGraphCalcRange == y.TimeGraphCalcRange
			&& x.TimeRateN1 == y.TimeRateN1
			&& x.TimeRateN2 == y.TimeRateN2
			&& x.TimeRateN3 == y.TimeRateN3
			&& x.TimeRateN4 == y.TimeRateN4
			&& x.TimeRateN5 == y.TimeRateN5
			&& x.TimeWeighting == y.TimeWeighting
			&& x.WindowType == y.WindowType
			)
				return MakeType.None;
			return MakeType.ALL;
		}
	}
}
