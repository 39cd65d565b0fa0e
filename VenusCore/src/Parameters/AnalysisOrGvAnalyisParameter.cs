/*
 * Flattens one channel's analysis settings into a single object by reading the GvAnalysis enabled
 * flag and taking every value from either the GvAnalysis set or the normal Analysis set. The
 * ChannelContext constructor and the Parameter constructor make the same choice, and both first
 * chain to the parameterless constructor, so a null argument gives an instance holding only
 * default values. Rresolution is always worked out from the frame length of the chosen set. Values
 * are read once when the object is built, and nothing later ties them back to their source.
 */
namespace VenusCore.Gears.Parameters
{
    using static Drameza.CalculationModule.BandFilters;
    using Drameza.CalculationModule.FFT;
    using static Drameza.CalculationModule.FrequencyWeightProcess;
    using static Drameza.CalculationModule.IntegralDifferentialFilter;
    using VenusCore.Gears.Calc;
    using VenusCore.Gears.Contexts;
    using VenusCore.Gears.Calc.Interface;

    /// <summary>
    /// Snapshot of one channel's analysis settings, taken from the alternate set when GvAnalysis is
    /// enabled and from the normal Analysis set otherwise, so callers read one flat object
    /// whichever mode is active.
    /// </summary>
    public class AnalysisOrGvAnalyisParameter
    {
        /// <summary>
        /// Null when built from a bare Parameter; only the ChannelContext constructor sets it.
        /// </summary>
        private ChannelContext ChContext;
        /// <summary>
        /// Frequency step of one FFT line: sampling rate divided by frame length, e.g. 48000 / 8192
        /// = 5.859375.
        /// </summary>
        public double Rresolution { get; set; }
        /// <summary>
        /// The three time-analysis settings come first; the frequency-analysis settings follow, and
        /// each is filled from whichever set the constructor picked.
        /// </summary>
        public TimeAnalysisType TimeAnalysisType { get; set; }
        public FrequencyWeighting TimeFrequencyWeighting { get; set; }
        public TimeWeighting TimeWeighting { get; set; }
        public FreqAnalysisType FreqAnalysisType { get; set; }
        /// <summary>
        /// Filled from the chosen set in the same way as FreqAnalysisType; nothing in this class
        /// relates the two.
        /// </summary>
        public FreqAnalysisType FreqAnalysisTypeOld { get; set; }
        public FrequencyWeighting FreqFrequencyWeighting { get; set; }
        public TimeWeighting FreqTimeWeighting { get; set; }
        public BandWidth BandWidth { get; set; }
        /// <summary>
        /// The octave and FFT maximum types are kept apart, so each analysis can use its own
        /// setting.
        /// </summary>
        public MaxType MaxTypeOct { get; set; }
        public MaxType MaxTypeFft { get; set; }
        public bool IsPOA { get; set; }
        /// <summary>
        /// Three POA ranges, one each for octave, third-octave and FFT, are stored alongside the
        /// IsPOA flag.
        /// </summary>
        public PoaRange PoaRangeOct { get; set; }
        public PoaRange PoaRangeOct3rd { get; set; }
        public PoaRange PoaRangeFft { get; set; }
        public WindowType WindowType { get; set; }
        /// <summary>
        /// Always taken from the same set whose frame length gave Rresolution, so the two stay
        /// consistent.
        /// </summary>
        public int FrameLength { get; set; }
        public int OverlapLength { get; set; }
        /// <summary>
        /// A long, unlike the int frame and overlap lengths.
        /// </summary>
        public long AverageCount { get; set; }
        public PSDType PSDType { get; set; }
        public MagType MagType { get; set; }
        public AmplitudeType AmplitudeType { get; set; }
        /// <summary>
        /// Cut-off frequencies for the optional band filter stages, given in the same units as the
        /// sampling rate, since ArbitraryFilterAction divides them by half the rate.
        /// </summary>
        public double HPFCutOff { get; set; }
        public double LPFCutOff { get; set; }
        /// <summary>
        /// ArbitraryFilterAction builds a stage only when the integer value of its attenuation is
        /// above zero, and derives the filter order by dividing that value by 6; for example, 24
        /// gives order 4.
        /// </summary>
        public Attenuation HPFAttenuation { get; set; }
        public Attenuation LPFAttenuation { get; set; }
        /// <summary>
        /// Nullable, so a null in the source set is passed through unchanged and is also the
        /// default when no source is given.
        /// </summary>
        public IntegralDifferential? IntegralDifferential { get; set; }
        public SpectrumType SpectrumType { get; set; }

        /// <summary>
        /// A null channel leaves every property at its default value, as if the parameterless
        /// constructor alone had run.
        /// </summary>
        public AnalysisOrGvAnalyisParameter(ChannelContext ch)
            : this()
        {
            // The ChannelContext must carry a non-null Parameter with non-null GvAnalysis and
            // Analysis members, because all three are dereferenced below.
            if (ch != null)
            {
                // Kept only by this constructor; the Parameter constructor sets it to null.
                this.ChContext = ch;

                // The mode flag is read once here, so later changes to IsEnabled do not alter an
                // already built instance.
                if (this.ChContext.Parameter.GvAnalysis.IsEnabled == false)
                {
                    // Both operands are cast to double so the division is not integer division; a
                    // frame length of zero gives infinity, not an exception.
                    this.Rresolution = (double)this.ChContext.Parameter.SamplingRate /
                                       (double)this.ChContext.Parameter.Analysis.FrameLength;
                    // Every remaining assignment copies the property of the same name from the
                    // normal set, except for the two cut-offs below.
                    this.TimeAnalysisType = this.ChContext.Parameter.Analysis.TimeAnalysisType;
                    this.TimeFrequencyWeighting = this.ChContext.Parameter.Analysis.TimeFrequencyWeighting;
                    this.TimeWeighting = this.ChContext.Parameter.Analysis.TimeWeighting;
                    this.FreqAnalysisType = this.ChContext.Parameter.Analysis.FreqAnalysisType;
                    this.FreqAnalysisTypeOld = this.ChContext.Parameter.Analysis.FreqAnalysisTypeOld;
                    this.FreqFrequencyWeighting = this.ChContext.Parameter.Analysis.FreqFrequencyWeighting;
                    this.FreqTimeWeighting = this.ChContext.Parameter.Analysis.FreqTimeWeighting;
                    this.BandWidth = this.ChContext.Parameter.Analysis.BandWidth;
                    this.MaxTypeOct = this.ChContext.Parameter.Analysis.MaxTypeOct;
                    this.MaxTypeFft = this.ChContext.Parameter.Analysis.MaxTypeFft;
                    this.IsPOA = this.ChContext.Parameter.Analysis.IsPOA;
                    this.PoaRangeOct = this.ChContext.Parameter.Analysis.PoaRangeOct;
                    this.PoaRangeOct3rd = this.ChContext.Parameter.Analysis.PoaRangeOct3rd;
                    this.PoaRangeFft = this.ChContext.Parameter.Analysis.PoaRangeFft;
                    this.WindowType = this.ChContext.Parameter.Analysis.WindowType;
                    this.FrameLength = this.ChContext.Parameter.Analysis.FrameLength;
                    this.OverlapLength = this.ChContext.Parameter.Analysis.OverlapLength;
                    this.AverageCount = this.ChContext.Parameter.Analysis.AverageCount;
                    this.PSDType = this.ChContext.Parameter.Analysis.PSDType;
                    this.MagType = this.ChContext.Parameter.Analysis.MagType;
                    this.AmplitudeType = this.ChContext.Parameter.Analysis.AmplitudeType;
                    // The normal set names the cut-offs HPFCutOff and LPFCutOff, while the
                    // alternate set names them HPF and LPF; both land in the same properties.
                    this.HPFCutOff = this.ChContext.Parameter.Analysis.HPFCutOff;
                    this.LPFCutOff = this.ChContext.Parameter.Analysis.LPFCutOff;
                    this.HPFAttenuation = this.ChContext.Parameter.Analysis.HPFAttenuation;
                    this.LPFAttenuation = this.ChContext.Parameter.Analysis.LPFAttenuation;
                    // The nullable value from the normal set is copied as it is, null included.
                    this.IntegralDifferential = this.ChContext.Parameter.Analysis.IntegralDifferential;
                    // This is the last setting taken from the normal set; every property of the
                    // class is now filled.
                    this.SpectrumType = this.ChContext.Parameter.Analysis.SpectrumType;
                }
                else
                {
                    // Uses the alternate frame length, so the resolution always matches the
                    // FrameLength stored below.
                    this.Rresolution = (double)this.ChContext.Parameter.SamplingRate /
                                       (double)this.ChContext.Parameter.GvAnalysis.FrameLength;
                    // From here on, each value is read from the alternate set, in the same order
                    // as in the branch above.
                    this.TimeAnalysisType = this.ChContext.Parameter.GvAnalysis.TimeAnalysisType;
                    this.TimeFrequencyWeighting = this.ChContext.Parameter.GvAnalysis.TimeFrequencyWeighting;
                    this.TimeWeighting = this.ChContext.Parameter.GvAnalysis.TimeWeighting;
                    this.FreqAnalysisType = this.ChContext.Parameter.GvAnalysis.FreqAnalysisType;
                    this.FreqAnalysisTypeOld = this.ChContext.Parameter.GvAnalysis.FreqAnalysisTypeOld;
                    this.FreqFrequencyWeighting = this.ChContext.Parameter.GvAnalysis.FreqFrequencyWeighting;
                    this.FreqTimeWeighting = this.ChContext.Parameter.GvAnalysis.FreqTimeWeighting;
                    this.BandWidth = this.ChContext.Parameter.GvAnalysis.BandWidth;
                    this.MaxTypeOct = this.ChContext.Parameter.GvAnalysis.MaxTypeOct;
                    this.MaxTypeFft = this.ChContext.Parameter.GvAnalysis.MaxTypeFft;
                    this.IsPOA = this.ChContext.Parameter.GvAnalysis.IsPOA;
                    this.PoaRangeOct = this.ChContext.Parameter.GvAnalysis.PoaRangeOct;
                    this.PoaRangeOct3rd = this.ChContext.Parameter.GvAnalysis.PoaRangeOct3rd;
                    this.PoaRangeFft = this.ChContext.Parameter.GvAnalysis.PoaRangeFft;
                    this.WindowType = this.ChContext.Parameter.GvAnalysis.WindowType;
                    // Paired with the Rresolution computed just above from this same frame length.
                    this.FrameLength = this.ChContext.Parameter.GvAnalysis.FrameLength;
                    this.OverlapLength = this.ChContext.Parameter.GvAnalysis.OverlapLength;
                    this.AverageCount = this.ChContext.Parameter.GvAnalysis.AverageCount;
                    this.PSDType = this.ChContext.Parameter.GvAnalysis.PSDType;
                    this.MagType = this.ChContext.Parameter.GvAnalysis.MagType;
                    this.AmplitudeType = this.ChContext.Parameter.GvAnalysis.AmplitudeType;
                    // The alternate set keeps its cut-offs under the names HPF and LPF.
                    this.HPFCutOff = this.ChContext.Parameter.GvAnalysis.HPF;
                    this.LPFCutOff = this.ChContext.Parameter.GvAnalysis.LPF;
                    // The attenuations keep the same names in both sets; only the cut-offs differ.
                    this.HPFAttenuation = this.ChContext.Parameter.GvAnalysis.HPFAttenuation;
                    this.LPFAttenuation = this.ChContext.Parameter.GvAnalysis.LPFAttenuation;
                    this.IntegralDifferential = this.ChContext.Parameter.GvAnalysis.IntegralDifferential;
                    // This is the last setting taken from the alternate set.
                    this.SpectrumType = this.ChContext.Parameter.GvAnalysis.SpectrumType;
                }
            }
        }


        /// <summary>
        /// Same selection as the ChannelContext constructor, but taken straight from a Parameter
        /// with no channel context kept.
        /// </summary>
        public AnalysisOrGvAnalyisParameter(Parameter p)
            : this()
        {
            // p.GvAnalysis must not be null, because its IsEnabled flag is read before any value
            // is copied.
            if (p != null)
            {
                // Stays null, since no channel context is available here, and this matches the
                // default left by the parameterless constructor.
                this.ChContext = null;

                // A null Parameter skips this block and leaves every property at its default
                // value.
                if (p.GvAnalysis.IsEnabled == false)
                {
                    // Cast to double to avoid integer division, e.g. 25600 / 4096 = 6.25.
                    this.Rresolution = (double) p.SamplingRate/(double) p.Analysis.FrameLength;
                    // The normal set is used; unlike the ChannelContext path, every value is read
                    // straight from p.Analysis.
                    this.TimeAnalysisType = p.Analysis.TimeAnalysisType;
                    this.TimeFrequencyWeighting = p.Analysis.TimeFrequencyWeighting;
                    this.TimeWeighting = p.Analysis.TimeWeighting;
                    this.FreqAnalysisType = p.Analysis.FreqAnalysisType;
                    this.FreqAnalysisTypeOld = p.Analysis.FreqAnalysisTypeOld;
                    this.FreqFrequencyWeighting = p.Analysis.FreqFrequencyWeighting;
                    this.FreqTimeWeighting = p.Analysis.FreqTimeWeighting;
                    this.BandWidth = p.Analysis.BandWidth;
                    this.MaxTypeOct = p.Analysis.MaxTypeOct;
                    this.MaxTypeFft = p.Analysis.MaxTypeFft;
                    this.IsPOA = p.Analysis.IsPOA;
                    this.PoaRangeOct = p.Analysis.PoaRangeOct;
                    this.PoaRangeOct3rd = p.Analysis.PoaRangeOct3rd;
                    this.PoaRangeFft = p.Analysis.PoaRangeFft;
                    this.WindowType = p.Analysis.WindowType;
                    this.FrameLength = p.Analysis.FrameLength;
                    this.OverlapLength = p.Analysis.OverlapLength;
                    this.AverageCount = p.Analysis.AverageCount;
                    this.PSDType = p.Analysis.PSDType;
                    this.MagType = p.Analysis.MagType;
                    this.AmplitudeType = p.Analysis.AmplitudeType;
                    // The cut-offs come from HPFCutOff and LPFCutOff here, but from HPF and LPF in
                    // the alternate branch below.
                    this.HPFCutOff = p.Analysis.HPFCutOff;
                    this.LPFCutOff = p.Analysis.LPFCutOff;
                    this.HPFAttenuation = p.Analysis.HPFAttenuation;
                    this.LPFAttenuation = p.Analysis.LPFAttenuation;
                    this.IntegralDifferential = p.Analysis.IntegralDifferential;
                    // This is the last setting taken from the normal set in this constructor.
                    this.SpectrumType = p.Analysis.SpectrumType;
                }
                else
                {
                    // The alternate frame length sets the resolution, e.g. 51200 / 2048 = 25; a
                    // frame length of zero gives infinity rather than an exception.
                    this.Rresolution = (double) p.SamplingRate/(double) p.GvAnalysis.FrameLength;
                    this.TimeAnalysisType = p.GvAnalysis.TimeAnalysisType;
                    this.TimeFrequencyWeighting = p.GvAnalysis.TimeFrequencyWeighting;
                    this.TimeWeighting = p.GvAnalysis.TimeWeighting;
                    this.FreqAnalysisType = p.GvAnalysis.FreqAnalysisType;
                    this.FreqAnalysisTypeOld = p.GvAnalysis.FreqAnalysisTypeOld;
                    this.FreqFrequencyWeighting = p.GvAnalysis.FreqFrequencyWeighting;
                    this.FreqTimeWeighting = p.GvAnalysis.FreqTimeWeighting;
                    this.BandWidth = p.GvAnalysis.BandWidth;
                    this.MaxTypeOct = p.GvAnalysis.MaxTypeOct;
                    this.MaxTypeFft = p.GvAnalysis.MaxTypeFft;
                    this.IsPOA = p.GvAnalysis.IsPOA;
                    this.PoaRangeOct = p.GvAnalysis.PoaRangeOct;
                    this.PoaRangeOct3rd = p.GvAnalysis.PoaRangeOct3rd;
                    this.PoaRangeFft = p.GvAnalysis.PoaRangeFft;
                    this.WindowType = p.GvAnalysis.WindowType;
                    // This is the same alternate frame length that gave Rresolution above.
                    this.FrameLength = p.GvAnalysis.FrameLength;
                    this.OverlapLength = p.GvAnalysis.OverlapLength;
                    this.AverageCount = p.GvAnalysis.AverageCount;
                    this.PSDType = p.GvAnalysis.PSDType;
                    this.MagType = p.GvAnalysis.MagType;
                    this.AmplitudeType = p.GvAnalysis.AmplitudeType;
                    // The alternate set's HPF and LPF values go into the same cut-off properties
                    // as the normal set's HPFCutOff and LPFCutOff.
                    this.HPFCutOff = p.GvAnalysis.HPF;
                    this.LPFCutOff = p.GvAnalysis.LPF;
                    this.HPFAttenuation = p.GvAnalysis.HPFAttenuation;
                    this.LPFAttenuation = p.GvAnalysis.LPFAttenuation;
                    this.IntegralDifferential = p.GvAnalysis.IntegralDifferential;
                    // This is the last setting taken from the alternate set; the result matches
                    // what the ChannelContext constructor gives for the same Parameter.
                    this.SpectrumType = p.GvAnalysis.SpectrumType;
                }
            }
        }

        /// <summary>
        /// Sets nothing, so numbers are 0, enums hold their zero value, booleans are false,
        /// IntegralDifferential is null and ChContext is null; both other constructors run this
        /// first.
        /// </summary>
        public AnalysisOrGvAnalyisParameter()
        {
        }
    }
}
