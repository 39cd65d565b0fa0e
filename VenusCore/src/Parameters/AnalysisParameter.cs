/*
 * Holds one set of signal-analysis settings as notifying properties, writes them to an "Analysis"
 * XML element, and reads them back from an XML document or from another IAnalysisParameter. Every
 * notifying setter stores a value and raises PropertyChanged only when the value differs, except
 * that while IsAllMode is true it raises on every assignment, even an equal one. Both Load
 * overloads and SilentLoad write through those setters in one fixed order, so listeners see
 * changes in that order. SilentLoad differs only in writing the three POA ranges straight to their
 * fields. PoaRange is the small min/max value pair used for those three ranges.
 */
namespace VenusCore.Gears.Parameters {
    using Microsoft.Practices.Prism.ViewModel;
    using static Drameza.CalculationModule.BandFilters;
    using Drameza.CalculationModule.FFT;
    using static Drameza.CalculationModule.FrequencyWeightProcess;
    using static Drameza.CalculationModule.IntegralDifferentialFilter;
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using VenusCore.Gears.ModeManager;

    /// <summary>
    /// Built with defaults, then filled from XML by Load(XDocument) or copied from another instance
    /// by Load(IAnalysisParameter) or SilentLoad. ToXElement produces the element that
    /// Load(XDocument) reads back when it sits under an element named Root.
    /// </summary>
    public class AnalysisParameter : NotificationObject, IAnalysisParameter
    {
        /// <summary>
        /// When true, every setter guarded by "!= value || isAllMode" raises PropertyChanged even
        /// if the new value equals the stored one. It is not saved by ToXElement or copied by
        /// either Load or SilentLoad.
        /// </summary>
        private bool isAllMode;
        /// <summary>
        /// Like isAllMode it is neither saved nor copied, and nothing else in this class reads it.
        /// </summary>
        private bool isTemplateMode;
        private TimeAnalysisType timeAnalysisType;
        private FrequencyWeighting timeFrequencyWeighting;
        private TimeWeighting timeWeighting;
        private FreqAnalysisType freqAnalysisType;
        /// <summary>
        /// Not written by ToXElement, Load or SilentLoad; it changes only through its own setter.
        /// </summary>
        private FreqAnalysisType freqAnalysisTypeOld;
        private FrequencyWeighting freqFrequencyWeighting;
        private TimeWeighting freqTimeWeighting;
        private BandWidth bandWidth;
        private MaxType maxTypeOct;
        private MaxType maxTypeFft;
        private bool isPOA;
        /// <summary>
        /// The three ranges are never set by the constructor, so a new instance holds
        /// default(PoaRange), with Max and Min both 0, for which IsEmpty returns true.
        /// </summary>
        private PoaRange poaRangeOct  ;
        private PoaRange poaRangeOct3rd ;
        private PoaRange poaRangeFft  ;
        private WindowType windowType;
        private int frameLength;
        private int overlapLength;
        private long averageCount;
        /// <summary>
        /// Null until assigned from outside; like freqAnalysisTypeOld it is left out of ToXElement,
        /// both Load overloads and SilentLoad.
        /// </summary>
        private long? averageCountTemp;
        private PSDType pSDType;
        private MagType magType;
        private AmplitudeType amplitudeType;
        private double hpfCutOff;
        private double lpfCutOff;
        private Attenuation hpfAttenuation;
        private Attenuation lpfAttenuation;
        /// <summary>
        /// Null is the constructor default, and this is the only nullable setting that ToXElement
        /// saves.
        /// </summary>
        private IntegralDifferential? integralDifferential;
        

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisParameter"/> class.
        /// </summary>
        public AnalysisParameter()
        {
            // Defaults go through the setters rather than the fields, so each one that differs
            // from the field's zero value raises PropertyChanged during construction. isAllMode is
            // still false here, so values equal to the zero value stay silent.
            TimeAnalysisType = Parameters.TimeAnalysisType.Wave;
            TimeFrequencyWeighting = FrequencyWeighting.A;
            TimeWeighting = Parameters.TimeWeighting.F;
            FreqAnalysisType = Parameters.FreqAnalysisType.None;
            FreqFrequencyWeighting = FrequencyWeighting.A;
            FreqTimeWeighting = Parameters.TimeWeighting.F;
            BandWidth = BandWidth.OCTAVE_BAND;
            MaxTypeOct = MaxType.All;
            MaxTypeFft = MaxType.All;
            IsPOA = true;
            WindowType = WindowType.HANNING;
            FrameLength = 1024;
            OverlapLength = 0;
            AverageCount = 1;
            PSDType = Parameters.PSDType.Power;
            MagType = Parameters.MagType.Magnitude;
            AmplitudeType = AmplitudeType.RMS;
            HPFCutOff = 10.0;
            HPFAttenuation = Attenuation.None;
            LPFCutOff = 100;
            LPFAttenuation = Attenuation.None;
            IntegralDifferential = null;
        }

        /// <summary>
        /// Builds a fresh element on each call. Enums are written with ToString, which gives the
        /// member name for defined values, and numbers and bools in XmlConvert's invariant form,
        /// which is what Load(XDocument) parses back. Each POA range becomes two sibling elements,
        /// Max before Min, and a null IntegralDifferential yields an empty element. The return type
        /// is object, so callers must cast it to XElement.
        /// </summary>
        public object ToXElement()
            => new XElement
                ("Analysis",
                    new XElement("TimeAnalysisType", TimeAnalysisType),
                    new XElement("TimeFrequencyWeighting", TimeFrequencyWeighting),
                    new XElement("TimeWeighting", TimeWeighting),
                    new XElement("FreqAnalysisType", FreqAnalysisType),
                    new XElement("FreqFrequencyWeighting", FreqFrequencyWeighting),
                    new XElement("FreqTimeWeighting", FreqTimeWeighting),
                    new XElement("BandWidth", BandWidth),
                    new XElement("MaxTypeOct", MaxTypeOct),
                    new XElement("MaxTypeFft", MaxTypeFft),
                    new XElement("IsPOA", IsPOA),
                    new XElement("MaxPOAOct", poaRangeOct.Max),
                    new XElement("MinPOAOct", poaRangeOct.Min),
                    new XElement("MaxPOAOct3rd", poaRangeOct3rd.Max),
                    new XElement("MinPOAOct3rd", poaRangeOct3rd.Min),
                    new XElement("MaxPOAFft", PoaRangeFft.Max),
                    new XElement("MinPOAFft", PoaRangeFft.Min),
                    new XElement("WindowType", WindowType),
                    new XElement("FrameLength", FrameLength),
                    new XElement("OverlapLength", OverlapLength),
                    new XElement("AverageCount", AverageCount),
                    new XElement("PSDType", PSDType),
                    new XElement("MagType", MagType),
                    new XElement("AmplitudeType", AmplitudeType),
                    new XElement("HPFCutOff", HPFCutOff),
                    new XElement("LPFCutOff", LPFCutOff),
                    new XElement("HPFAttenuation", HPFAttenuation),
                    new XElement("LPFAttenuation", LPFAttenuation),
                    new XElement("IntegralDifferential", IntegralDifferential)
                );

        /// <summary>
        /// Reads each setting with an absolute XPath under //Root/Analysis and assigns it through
        /// the property setters, in the same order as Load(IAnalysisParameter), so each change
        /// raises its own notification. Every listed element must exist: XPathSelectElement returns
        /// null for a missing one, and the .Value access then throws NullReferenceException,
        /// leaving the earlier properties already updated. IsAllMode, IsTemplateMode,
        /// FreqAnalysisTypeOld and AverageCountTemp are not read.
        /// </summary>
        public void Load(XDocument xml)
        {
            // Only the root's direct children are checked. A document without an Analysis child
            // returns here with every current value unchanged.
            if (!xml.Root.Elements().Any(x => x.Name == "Analysis"))
                return;

            TimeAnalysisType = xml.XPathSelectElement("//Root/Analysis/TimeAnalysisType").Value.EnumParse<TimeAnalysisType>();
            TimeFrequencyWeighting = xml.XPathSelectElement("//Root/Analysis/TimeFrequencyWeighting").Value.EnumParse<FrequencyWeighting>();
            // The parsed weighting passes through the current mode's FilterTimeWeighting, and the
            // property holds what that filter returns rather than the raw file value.
            // FreqTimeWeighting below is handled the same way.
            TimeWeighting = ModeManager.New().CurrentMode
                .FilterTimeWeighting(xml.XPathSelectElement("//Root/Analysis/TimeWeighting").Value.EnumParse<TimeWeighting>());
            FreqAnalysisType = xml.XPathSelectElement("//Root/Analysis/FreqAnalysisType").Value.EnumParse<FreqAnalysisType>();
            FreqFrequencyWeighting = xml.XPathSelectElement("//Root/Analysis/FreqFrequencyWeighting").Value.EnumParse<FrequencyWeighting>();
            FreqTimeWeighting = ModeManager.New().CurrentMode
                .FilterTimeWeighting(xml.XPathSelectElement("//Root/Analysis/FreqTimeWeighting").Value.EnumParse<TimeWeighting>());
            BandWidth = xml.XPathSelectElement("//Root/Analysis/BandWidth").Value.EnumParse<BandWidth>();
            MaxTypeOct = xml.XPathSelectElement("//Root/Analysis/MaxTypeOct").Value.EnumParse<MaxType>();
            MaxTypeFft = xml.XPathSelectElement("//Root/Analysis/MaxTypeFft").Value.EnumParse<MaxType>();
            // bool.Parse ignores case, so the lowercase "true"/"false" that ToXElement writes
            // reads back. Any other text throws FormatException.
            IsPOA = bool.Parse(xml.XPathSelectElement("//Root/Analysis/IsPOA").Value);
            // PoaRange's constructor takes min first, so Min is read before Max even though
            // ToXElement writes Max first. Swapping these two arguments would invert the range
            // without any error.
            PoaRangeOct = new PoaRange(
                xml.XPathSelectElement("//Root/Analysis/MinPOAOct").Value.ParseDouble(),
                xml.XPathSelectElement("//Root/Analysis/MaxPOAOct").Value.ParseDouble());
            PoaRangeOct3rd = new PoaRange(
                xml.XPathSelectElement("//Root/Analysis/MinPOAOct3rd").Value.ParseDouble(),
                xml.XPathSelectElement("//Root/Analysis/MaxPOAOct3rd").Value.ParseDouble());
            PoaRangeFft = new PoaRange(
                xml.XPathSelectElement("//Root/Analysis/MinPOAFft").Value.ParseDouble(),
                xml.XPathSelectElement("//Root/Analysis/MaxPOAFft").Value.ParseDouble());
            WindowType = xml.XPathSelectElement("//Root/Analysis/WindowType").Value.EnumParse<WindowType>();
            // Non-numeric text throws FormatException, and a value outside the Int32 range throws
            // OverflowException; AverageCount below uses the wider long range.
            FrameLength = int.Parse(xml.XPathSelectElement("//Root/Analysis/FrameLength").Value);
            OverlapLength = int.Parse(xml.XPathSelectElement("//Root/Analysis/OverlapLength").Value);
            AverageCount = long.Parse(xml.XPathSelectElement("//Root/Analysis/AverageCount").Value);
            PSDType = xml.XPathSelectElement("//Root/Analysis/PSDType").Value.EnumParse<PSDType>();
            MagType = xml.XPathSelectElement("//Root/Analysis/MagType").Value.EnumParse<MagType>();
            AmplitudeType = xml.XPathSelectElement("//Root/Analysis/AmplitudeType").Value.EnumParse<AmplitudeType>();
            HPFCutOff = xml.XPathSelectElement("//Root/Analysis/HPFCutOff").Value.ParseDouble();
            LPFCutOff = xml.XPathSelectElement("//Root/Analysis/LPFCutOff").Value.ParseDouble();
            HPFAttenuation = xml.XPathSelectElement("//Root/Analysis/HPFAttenuation").Value.EnumParse<Attenuation>();
            LPFAttenuation = xml.XPathSelectElement("//Root/Analysis/LPFAttenuation").Value.EnumParse<Attenuation>();
            // The element's text, which is empty when a null was saved, goes to NullableParse
            // together with an enum parser as the converter.
            IntegralDifferential = xml.XPathSelectElement("//Root/Analysis/IntegralDifferential").Value
                .NullableParse<IntegralDifferential>(x => x.EnumParse<IntegralDifferential>());
        }

        /// <summary>
        /// Copies every setting that ToXElement saves, in serialization order, through the setters.
        /// The "if (a != b)" guards before some assignments only matter while IsAllMode is true: a
        /// guarded property stays silent when source and target already agree, while an unguarded
        /// one such as TimeAnalysisType or AverageCount still notifies. For example, with IsAllMode
        /// true and both sides at HANNING and 1024, WindowType notifies again while FrameLength
        /// stays silent. With IsAllMode false the guards change nothing.
        /// </summary>
        public void Load(IAnalysisParameter source)
        {
            // A null source throws NullReferenceException here, before any property has changed.
            TimeAnalysisType = source.TimeAnalysisType;
            if (TimeFrequencyWeighting != source.TimeFrequencyWeighting)
                TimeFrequencyWeighting = source.TimeFrequencyWeighting;
            if (TimeWeighting != source.TimeWeighting)
                TimeWeighting = source.TimeWeighting;
            FreqAnalysisType = source.FreqAnalysisType;
            if (FreqFrequencyWeighting != source.FreqFrequencyWeighting)
                FreqFrequencyWeighting = source.FreqFrequencyWeighting;
            if (FreqTimeWeighting != source.FreqTimeWeighting)
                FreqTimeWeighting = source.FreqTimeWeighting;
            if (BandWidth != source.BandWidth)
                BandWidth = source.BandWidth;
            MaxTypeOct = source.MaxTypeOct;
            MaxTypeFft = source.MaxTypeFft;
            IsPOA = source.IsPOA;
            if (PoaRangeOct != source.PoaRangeOct)
                PoaRangeOct = source.PoaRangeOct;
            if (PoaRangeOct3rd != source.PoaRangeOct3rd)
                PoaRangeOct3rd = source.PoaRangeOct3rd;
            if (PoaRangeFft != source.PoaRangeFft)
                PoaRangeFft = source.PoaRangeFft;
            WindowType = source.WindowType;
            if (FrameLength != source.FrameLength)
                FrameLength = source.FrameLength;
            if (OverlapLength != source.OverlapLength)
                OverlapLength = source.OverlapLength;
            AverageCount = source.AverageCount;
            PSDType = source.PSDType;
            MagType = source.MagType;
            AmplitudeType = source.AmplitudeType;
            if (HPFCutOff != source.HPFCutOff)
                HPFCutOff = source.HPFCutOff;
            if (LPFCutOff != source.LPFCutOff)
                LPFCutOff = source.LPFCutOff;
            if (HPFAttenuation != source.HPFAttenuation)
                HPFAttenuation = source.HPFAttenuation;
            if (LPFAttenuation != source.LPFAttenuation)
                LPFAttenuation = source.LPFAttenuation;
            if (IntegralDifferential != source.IntegralDifferential)
                IntegralDifferential = source.IntegralDifferential;
        }

        /// <summary>
        /// Runs the same sequence as Load(IAnalysisParameter), except that the three POA ranges go
        /// straight into their backing fields. Those three alone change with no PropertyChanged,
        /// regardless of IsAllMode; every other property notifies exactly as in Load.
        /// </summary>
        public void SilentLoad(IAnalysisParameter source)
        {
            TimeAnalysisType = source.TimeAnalysisType;
            if (TimeFrequencyWeighting != source.TimeFrequencyWeighting)
                TimeFrequencyWeighting = source.TimeFrequencyWeighting;
            if (TimeWeighting != source.TimeWeighting)
                TimeWeighting = source.TimeWeighting;
            FreqAnalysisType = source.FreqAnalysisType;
            if (FreqFrequencyWeighting != source.FreqFrequencyWeighting)
                FreqFrequencyWeighting = source.FreqFrequencyWeighting;
            if (FreqTimeWeighting != source.FreqTimeWeighting)
                FreqTimeWeighting = source.FreqTimeWeighting;
            if (BandWidth != source.BandWidth)
                BandWidth = source.BandWidth;
            MaxTypeOct = source.MaxTypeOct;
            MaxTypeFft = source.MaxTypeFft;
            IsPOA = source.IsPOA;            
            // The direct field writes skip the setters, so a listener bound to PoaRangeOct,
            // PoaRangeOct3rd or PoaRangeFft keeps its old range until something raises those
            // names.
            poaRangeOct = source.PoaRangeOct;
            poaRangeOct3rd = source.PoaRangeOct3rd;
            poaRangeFft = source.PoaRangeFft;
            WindowType = source.WindowType;
            if (FrameLength != source.FrameLength)
                FrameLength = source.FrameLength;
            if (OverlapLength != source.OverlapLength)
                OverlapLength = source.OverlapLength;
            AverageCount = source.AverageCount;
            PSDType = source.PSDType;
            MagType = source.MagType;
            AmplitudeType = source.AmplitudeType;
            if (HPFCutOff != source.HPFCutOff)
                HPFCutOff = source.HPFCutOff;
            if (LPFCutOff != source.LPFCutOff)
                LPFCutOff = source.LPFCutOff;
            if (HPFAttenuation != source.HPFAttenuation)
                HPFAttenuation = source.HPFAttenuation;
            if (LPFAttenuation != source.LPFAttenuation)
                LPFAttenuation = source.LPFAttenuation;
            if (IntegralDifferential != source.IntegralDifferential)
                IntegralDifferential = source.IntegralDifferential;
        }


        /// <summary>
        /// Setting either flag raises no notification. IsAllMode only affects setter calls made
        /// after it changes.
        /// </summary>
        public bool IsAllMode { get { return isAllMode; } set { isAllMode = value; } }
        public bool IsTemplateMode { get { return isTemplateMode; } set { isTemplateMode = value; } }

        public TimeAnalysisType TimeAnalysisType
        {
            get { return timeAnalysisType; }
            set
            {
                // For enums the != compares underlying values. When isAllMode is true the
                // condition always holds, so every assignment notifies. The same pattern repeats
                // in each notifying setter below.
                if (timeAnalysisType != value || isAllMode)
                {
                    timeAnalysisType = value;
                    // Prism's NotificationObject reads the property name out of the lambda, so the
                    // event carries "TimeAnalysisType" and stays in step if the property is
                    // renamed with refactoring tools.
                    this.RaisePropertyChanged(() => TimeAnalysisType);
                }
            }
        }

        public FrequencyWeighting TimeFrequencyWeighting
        {
            get { return timeFrequencyWeighting; }
            set
            {
                if (timeFrequencyWeighting != value || isAllMode)
                {
                    timeFrequencyWeighting = value;
                    this.RaisePropertyChanged(() => TimeFrequencyWeighting);
                }
            }
        }

        public TimeWeighting TimeWeighting
        {
            get { return timeWeighting; }
            set
            {
                if (timeWeighting != value || isAllMode)
                {
                    timeWeighting = value;
                    this.RaisePropertyChanged(() => TimeWeighting);
                }
            }
        }

        public FreqAnalysisType FreqAnalysisType
        {
            get { return freqAnalysisType; }
            set
            {
                if (freqAnalysisType != value || isAllMode)
                {
                    freqAnalysisType = value;
                    this.RaisePropertyChanged(() => FreqAnalysisType);
                }
            }
        }

        /// <summary>
        /// 前回の解析モードを保持する。
        /// 主に解析モードプロパティの変更通知反応時に利用する。
        /// 値を設定しても解析モードプロパティは通知されない。
        /// </summary>
        public FreqAnalysisType FreqAnalysisTypeOld
        {
            get { return freqAnalysisTypeOld; }
            set
            {
                freqAnalysisTypeOld = value;
            }
        }

        public FrequencyWeighting FreqFrequencyWeighting
        {
            get { return freqFrequencyWeighting; }
            set
            {
                if (freqFrequencyWeighting != value || isAllMode)
                {
                    freqFrequencyWeighting = value;
                    this.RaisePropertyChanged(() => FreqFrequencyWeighting);
                }
            }
        }

        public TimeWeighting FreqTimeWeighting
        {
            get { return freqTimeWeighting; }
            set
            {
                if (freqTimeWeighting != value || isAllMode)
                {
                    freqTimeWeighting = value;
                    this.RaisePropertyChanged(() => FreqTimeWeighting);
                }
            }
        }

        public BandWidth BandWidth
        {
            get { return bandWidth; }
            set
            {
                if (bandWidth != value || isAllMode)
                {
                    bandWidth = value;
                    this.RaisePropertyChanged(() => BandWidth);
                }
            }
        }

        public MaxType MaxTypeOct
        {
            get { return maxTypeOct; }
            set
            {
                if (maxTypeOct != value || isAllMode)
                {
                    maxTypeOct = value;
                    this.RaisePropertyChanged(() => MaxTypeOct);
                }
            }
        }

        public MaxType MaxTypeFft
        {
            get { return maxTypeFft; }
            set
            {
                if (maxTypeFft != value || isAllMode)
                {
                    maxTypeFft = value;
                    this.RaisePropertyChanged(() => MaxTypeFft);
                }
            }
        }

        public bool IsPOA
        {
            get { return isPOA; }
            set
            {
                if (isPOA != value || isAllMode)
                {
                    isPOA = value;
                    this.RaisePropertyChanged(() => IsPOA);
                }
            }
        }

        public PoaRange PoaRangeOct
        {
            get { return poaRangeOct; }
            set
            {
                // PoaRange's own == compares both bounds exactly, so changing only Min or only Max
                // still counts as a change and notifies.
                if (poaRangeOct != value || isAllMode)
                {
                    poaRangeOct = value;
                    this.RaisePropertyChanged(() => PoaRangeOct);
                }
            }
        }

        public PoaRange PoaRangeOct3rd
        {
            get { return poaRangeOct3rd; }
            set
            {
                if (poaRangeOct3rd != value || isAllMode)
                {
                    poaRangeOct3rd = value;
                    this.RaisePropertyChanged(() => PoaRangeOct3rd);
                }
            }
        }

        public PoaRange PoaRangeFft
        {
            get { return poaRangeFft; }
            set
            {
                if (poaRangeFft != value || isAllMode)
                {
                    poaRangeFft = value;
                    this.RaisePropertyChanged(() => PoaRangeFft);
                }
            }
        }

        public WindowType WindowType
        {
            get { return windowType; }
            set
            {
                if (windowType != value || isAllMode)
                {
                    windowType = value;
                    this.RaisePropertyChanged(() => WindowType);
                }
            }
        }

        public int FrameLength
        {
            get { return frameLength; }
            set
            {
                if (frameLength != value || isAllMode)
                {
                    frameLength = value;
                    this.RaisePropertyChanged(() => FrameLength);
                }
            }
        }

        public int OverlapLength
        {
            get { return overlapLength; }
            set
            {
                if (overlapLength != value || isAllMode)
                {
                    overlapLength = value;
                    this.RaisePropertyChanged(() => OverlapLength);
                }
            }
        }

        public long AverageCount
        {
            get { return averageCount; }
            set
            {
                if (averageCount != value || isAllMode)
                {
                    averageCount = value;
                    this.RaisePropertyChanged(() => AverageCount);
                }
            }
        }

        public long? AverageCountTemp
        {
            get { return averageCountTemp; }
            set
            {
                // This is a lifted comparison on long?: null against 5 is unequal and null against
                // null is equal. Moving between null and a number therefore always notifies.
                if (averageCountTemp != value || isAllMode)
                {
                    averageCountTemp = value;
                    this.RaisePropertyChanged(() => AverageCountTemp);
                }
            }
        }

        public PSDType PSDType
        {
            get { return pSDType; }
            set
            {
                if (pSDType != value || isAllMode)
                {
                    pSDType = value;
                    this.RaisePropertyChanged(() => PSDType);
                }
            }
        }

        public MagType MagType
        {
            get { return magType; }
            set
            {
                if (magType != value || isAllMode)
                {
                    magType = value;
                    this.RaisePropertyChanged(() => MagType);
                }
            }
        }

        public AmplitudeType AmplitudeType
        {
            get { return amplitudeType; }
            set
            {
                if (amplitudeType != value || isAllMode)
                {
                    amplitudeType = value;
                    this.RaisePropertyChanged(() => AmplitudeType);
                }
            }
        }

        public double HPFCutOff
        {
            get { return hpfCutOff; }
            set
            {
                // Doubles compare exactly, so 10.0 against 10.000001 counts as a change. Because
                // NaN never equals itself, assigning NaN notifies every time, even when NaN is
                // already stored.
                if (hpfCutOff != value || isAllMode)
                {
                    hpfCutOff = value;
                    this.RaisePropertyChanged(() => HPFCutOff);
                }
            }
        }

        public double LPFCutOff
        {
            get { return lpfCutOff; }
            set
            {
                if (lpfCutOff != value || isAllMode)
                {
                    lpfCutOff = value;
                    this.RaisePropertyChanged(() => LPFCutOff);
                }
            }
        }

        public Attenuation HPFAttenuation
        {
            get { return hpfAttenuation; }
            set
            {
                if (hpfAttenuation != value || isAllMode)
                {
                    hpfAttenuation = value;
                    this.RaisePropertyChanged(() => HPFAttenuation);
                }
            }
        }

        public Attenuation LPFAttenuation
        {
            get { return lpfAttenuation; }
            set
            {
                if (lpfAttenuation != value || isAllMode)
                {
                    lpfAttenuation = value;
                    this.RaisePropertyChanged(() => LPFAttenuation);
                }
            }
        }

        public IntegralDifferential? IntegralDifferential
        {
            get { return integralDifferential; }
            set
            {
                // For the nullable enum, null and any value differ while two nulls are equal.
                // Clearing an already cleared value is silent unless IsAllMode is true.
                if (integralDifferential != value || isAllMode)
                {
                    integralDifferential = value;
                    this.RaisePropertyChanged(() => IntegralDifferential);
                }
            }
        }


        /// <summary>
        /// Derived only from PSDType and MagType and never announced as its own change. Listeners
        /// must watch those two properties to know it changed.
        /// </summary>
        public SpectrumType SpectrumType
        {
            get
            {
                // The two enum values are ORed into one int key and matched against the four
                // constant combinations. A pair whose ORed key matches none of them falls to the
                // default and throws.
                switch ((int)this.PSDType | (int)this.MagType)
                {
                    case (int)PSDType.Power | (int)MagType.Magnitude:
                        return SpectrumType.LinearAmplitude;
                    case (int)PSDType.Power | (int)MagType.Power:
                        return SpectrumType.LinearPower;
                    case (int)PSDType.PSD | (int)MagType.Magnitude:
                        return SpectrumType.PsdAmplitude;
                    case (int)PSDType.PSD | (int)MagType.Power:
                        return SpectrumType.PsdPower;
                    // The message names both values, so the exception text alone identifies the
                    // failing combination.
                    default:
                        throw new ArgumentException(
                            string.Format("unknown type {0} & {1}",
                            this.PSDType, this.MagType));
                }

            }
        }
    }


    /// <summary>
    /// A mutable value pair of upper and lower bounds. Assignments copy it, so changing Max on a
    /// copy taken from a property getter leaves the stored range as it was; the setter must be
    /// given a whole new value.
    /// </summary>
    public struct PoaRange
    {
        public double Max { get; set; }
        public double Min { get; set; }

        /// <summary>
        /// Both bounds compare with exact double equality. A range holding NaN is therefore unequal
        /// to itself, and assigning it to a property notifies every time.
        /// </summary>
        public static bool operator ==(PoaRange v1, PoaRange v2)
        {
            return v1.Max == v2.Max && v1.Min == v2.Min;
        }

        public static bool operator !=(PoaRange v1, PoaRange v2)
        {
            return !(v1 == v2);
        }

        /// <summary>
        /// The parameters come min first, then max, the reverse of the property order; new
        /// PoaRange(20, 120) gives Min 20 and Max 120. ": this()" zero-initializes the struct so
        /// the auto-property setters can be called inside the constructor.
        /// </summary>
        public PoaRange(double min, double max) : this()
        {
            Max = max;
            Min = min;
        }

        /// <summary>
        /// True for default(PoaRange), which is what AnalysisParameter's ranges hold until Load or
        /// a setter assigns them. A range deliberately set to 0 to 0, or to -0.0, which equals 0,
        /// is also reported as empty.
        /// </summary>
        public bool IsEmpty()
        {
            return Max == 0 && Min == 0;
        }
    }

}
