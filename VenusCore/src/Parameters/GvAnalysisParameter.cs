/*
 * Holds the settings for a time-domain and frequency-domain analysis as change-notifying
 * properties, converts them to and from a GvAnalysis XML element, and copies them from another
 * IGvAnalysisParameter. Most setters skip a value equal to the current one, but while IsAllMode is
 * true they store it and raise a notification anyway. The time frequency weighting also switches
 * the high-pass and low-pass filter flags. Those flags gate the filter cut-offs, attenuations and
 * pulldown, so the order of assignments in the constructor and the load methods decides which
 * filter values are kept. ToXElement writes exactly the element names that ValidateXml accepts,
 * and Load(XDocument) rejects a section containing any other name. A lazily built DataTable maps
 * TimeWeighting values to display strings read from resources.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using VenusCore.Gears.ModeManager;
using Microsoft.Practices.Prism.ViewModel;
using Drameza.CalculationModule.FFT;
using System.Xml.XPath;
using System.Xml.Linq;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.BandFilters;
using System.Data;
using System.Xml.Schema;
using VenusCore.FileReader;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Implements IGvAnalysisParameter on a Prism NotificationObject. RaisePropertyChanged with a
    /// lambda takes the property name from the expression, so renaming a property keeps its
    /// notification in step.
    /// </summary>
    public class GvAnalysisParameter : NotificationObject, IGvAnalysisParameter
    {
        /// <summary>
        /// 動作中フラグ
        /// </summary>
        public Boolean IsEnabled { get; set; }

        /// <summary>
        /// 全測定モードフラグ
        /// </summary>
        private Boolean isAllMode;
        /// <summary>
        /// Plain storage with no change notification. While it is true, every setter that tests
        /// isAllMode stores and announces even an unchanged value, and the HPF, LPF and attenuation
        /// setters also accept values while their filter is off. Iso_Din and Dimensional do not
        /// test it.
        /// </summary>
        public Boolean IsAllMode 
        {
            get { return isAllMode; }
            set { isAllMode = value; }
        }

        /// <summary>
        /// テンプレートモードかどうか
        /// </summary>
        private bool isTemplateMode;
        /// <summary>
        /// Stored without change notification; ToXElement does not write it and neither copy method
        /// copies it.
        /// </summary>
        public bool IsTemplateMode
        {
            get { return isTemplateMode; }
            set { isTemplateMode = value; }
        }

        /// <summary>
        /// ISO/DIN 規格
        /// </summary>
        private Standard iso_Din;
        public Standard Iso_Din
        {
            get { return iso_Din; }
            set
            {
                // This equality check ignores IsAllMode, unlike most setters here, so assigning
                // the current standard never raises a notification.
                if (this.iso_Din == value) return;

                this.iso_Din = value;
                this.RaisePropertyChanged(() => this.Iso_Din);
            }
        }

        /// <summary>
        /// 時間領域の単位
        /// </summary>
        private Dimmention dimensional;
        public Dimmention Dimensional
        {
            get { return dimensional; }
            set
            {
                // Like Iso_Din, this skips an equal value even in IsAllMode.
                if (this.dimensional == value) return;
                this.dimensional = value;
                this.RaisePropertyChanged(() => this.Dimensional);
            }
        }

        /// <summary>
        /// 時間重み付き解析 レベル・波形切り替え
        /// </summary>

        private TimeAnalysisType timeAnalysisType;
        public TimeAnalysisType TimeAnalysisType
        {
            get { return this.timeAnalysisType; }
            set
            {
                // Returns early only when the value is unchanged and IsAllMode is false; in
                // all-measurement mode an identical value is still stored and announced. The same
                // guard recurs in most setters below.
                if (this.timeAnalysisType == value && isAllMode == false) return;
                this.timeAnalysisType = value;
                this.RaisePropertyChanged(() => this.TimeAnalysisType);
            }
        }

        /// <summary>
        /// 時間重み付き解析フィルタ特性切替
        /// </summary>
        public FrequencyWeighting TimeFrequencyWeighting
        {
            get
            {
                // Translates the display choice into the calculation library's weighting on every
                // read, with nothing cached. KB and Hv both become Hv and the other listed names
                // map one to one. Any value not listed here, Flat included, falls to default and
                // throws.
                switch(this.DispTimeFrequencyWeighting)
                {
                    case DispFrequencyWeighting.Z:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Z;
                    case DispFrequencyWeighting.A:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.A;
                    case DispFrequencyWeighting.C:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.C;
                    case DispFrequencyWeighting.CtoA:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.CtoA;
                    case DispFrequencyWeighting.G:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.G;
                    case DispFrequencyWeighting.LvH:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.LvH;
                    case DispFrequencyWeighting.LvV:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.LvV;
                    case DispFrequencyWeighting.Wb:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Wb;
                    case DispFrequencyWeighting.Wd:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Wd;
                    case DispFrequencyWeighting.Wm:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Wm;
                    case DispFrequencyWeighting.KB:
                    case DispFrequencyWeighting.Hv:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Hv;
                    default:
                        throw new Exception("TimeFrequencyWeighting");
                }
            }
        }
        /// <summary>
        /// Backing field for DispTimeFrequencyWeighting, read by TimeFrequencyWeighting on each
        /// access.
        /// </summary>
        private DispFrequencyWeighting dispTimeFrequencyWeighting;

        /// <summary>
        /// 周波数重み付き解析
        /// (Hv=LvHの場合はHv(LvH)としてViewに表示する)
        /// </summary>
        public DispFrequencyWeighting DispTimeFrequencyWeighting
        {
            get { return this.dispTimeFrequencyWeighting; }
            set
            {
                if (this.dispTimeFrequencyWeighting == value && isAllMode == false) return;

                this.dispTimeFrequencyWeighting = value;
                this.RaisePropertyChanged(() => this.DispTimeFrequencyWeighting);

                // The time weighting decides both filter flags: Wb, Wm and Wd turn the high-pass
                // and low-pass filters off, and every other value turns them on. This runs on each
                // accepted assignment and overrides any HPFEnabled or LPFEnabled set earlier.
                // While the flags are off, the HPF, LPF, attenuation and pulldown getters return
                // fallbacks and their setters ignore most new values.
                switch (value)
                {
                    case DispFrequencyWeighting.Wb:
                    case DispFrequencyWeighting.Wm:
                    case DispFrequencyWeighting.Wd:
                        {
                            this.HPFEnabled = false;
                            this.LPFEnabled = false;
                            break;
                        }
                    default:
                        {
                            this.HPFEnabled = true;
                            this.LPFEnabled = true;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 時間重み付き解析保持時間
        /// デフォルトはFast
        /// </summary>
        private TimeWeighting timeWeighting;
        /// <summary>
        /// The constructor starts it at F. Load(XDocument) stores the result of the current mode's
        /// FilterTimeWeighting, not the file text itself.
        /// </summary>
        public TimeWeighting TimeWeighting
        {
            get { return this.timeWeighting; }
            set
            {
                if (this.timeWeighting == value && isAllMode == false) return;
                this.timeWeighting = value;
                this.RaisePropertyChanged(() => this.TimeWeighting);
            }
        }

        private string timeCulculation;
        /// <summary>
        /// Time領域の演算機能 
        /// </summary>
        public string TimeCulculation
        {
            get { return timeCulculation; }
            set
            {
                // No equality guard, so every assignment raises PropertyChanged, including a
                // repeated value. Both copy methods copy it, but ToXElement does not write it.
                timeCulculation = value;
                this.RaisePropertyChanged(() => this.TimeCulculation);
            }
        }

        /// <summary>
        /// 周波数分析モード
        /// </summary>

        private FreqAnalysisType freqAnalysisType;
        /// <summary>
        /// Starts as None in the constructor and is saved and loaded as its enum name.
        /// </summary>
        public FreqAnalysisType FreqAnalysisType
        {
            get { return this.freqAnalysisType; }
            set
            {
                if (this.freqAnalysisType == value && isAllMode == false) return;
                this.freqAnalysisType = value;
                this.RaisePropertyChanged(() => this.FreqAnalysisType);
            }
        }

        private FreqAnalysisType freqAnalysisTypeOld;
        /// <summary>
        /// Plain storage with no notification. The constructor, ToXElement and both copy methods
        /// leave it alone, so it keeps whatever a caller last assigned.
        /// </summary>
        public FreqAnalysisType FreqAnalysisTypeOld
        {
            get { return this.freqAnalysisTypeOld; }
            set
            {
                this.freqAnalysisTypeOld = value;
            }
        }

        /// <summary>
        /// 周波数分析単位
        /// </summary>
        private Dimmention freqDimensional;
        /// <summary>
        /// Stores without comparing or notifying, so bound views are not told when the constructor
        /// or either load method sets it.
        /// </summary>
        public Dimmention FreqDimensional
        {
            get { return freqDimensional; }
            set
            {
                freqDimensional = value;
            }
        }

        /// <summary>
        /// 周波数正み付き解析
        /// </summary>
        public FrequencyWeighting FreqFrequencyWeighting
        {
            get
            {
                // Same mapping as TimeFrequencyWeighting, except that Flat is accepted here and
                // treated as Z. Values that are not listed throw, with the property name as the
                // message.
                switch (this.DispFreqFrequencyWeighting)
                {
                    case DispFrequencyWeighting.Z:
                    case DispFrequencyWeighting.Flat:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Z;
                    case DispFrequencyWeighting.A:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.A;
                    case DispFrequencyWeighting.C:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.C;
                    case DispFrequencyWeighting.CtoA:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.CtoA;
                    case DispFrequencyWeighting.G:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.G;
                    case DispFrequencyWeighting.LvH:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.LvH;
                    case DispFrequencyWeighting.LvV:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.LvV;
                    case DispFrequencyWeighting.Wb:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Wb;
                    case DispFrequencyWeighting.Wd:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Wd;
                    case DispFrequencyWeighting.Wm:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Wm;
                    case DispFrequencyWeighting.KB:
                    case DispFrequencyWeighting.Hv:
                        return Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Hv;
                    default:
                        throw new Exception("FreqFrequencyWeighting");
                }
            }
        }
        private DispFrequencyWeighting dispDreqFreqWeighting;

        /// <summary>
        /// 周波数重み付き解析
        /// (Hv=LvHの場合はHv(LvH)としてViewに表示する)
        /// </summary>
        public DispFrequencyWeighting DispFreqFrequencyWeighting
        {
            get { return this.dispDreqFreqWeighting; }
            set
            {
                // Unlike DispTimeFrequencyWeighting, this setter leaves the filter flags
                // unchanged.
                if (this.dispDreqFreqWeighting == value && isAllMode == false) return;
                this.dispDreqFreqWeighting = value;
                this.RaisePropertyChanged(() => this.DispFreqFrequencyWeighting);
            }
        }

        /// <summary>
        /// 周波数正み付き解析保持時間
        /// デフォルトはFast
        /// </summary>
        private TimeWeighting freqTimeWeighting;
        public TimeWeighting FreqTimeWeighting
        {
            get { return this.freqTimeWeighting; }
            set
            {
                if (this.freqTimeWeighting == value && isAllMode == false) return;
                this.freqTimeWeighting = value;
                this.RaisePropertyChanged(() => this.FreqTimeWeighting);
            }
        }

        /// <summary>
        /// バンド幅
        /// </summary>
        private Drameza.CalculationModule.BandFilters.BandWidth bandWidth;
        public Drameza.CalculationModule.BandFilters.BandWidth BandWidth
        {
            get { return this.bandWidth; }
            set
            {
                if (this.bandWidth == value && isAllMode == false) return;
                this.bandWidth = value;
 
                this.RaisePropertyChanged(() => this.BandWidth);
            }
        }

        /// <summary>
        /// 1/1オクターブ・1/3オクターブ毎の FFTの最大値測定
        /// </summary>
        private Drameza.CalculationModule.FFT.MaxType maxTypeOct;
        public Drameza.CalculationModule.FFT.MaxType MaxTypeOct
        {
            get { return this.maxTypeOct; }
            set
            {
                if (this.maxTypeOct == value && isAllMode == false) return;
                this.maxTypeOct = value;

                this.RaisePropertyChanged(() => this.MaxTypeOct);
            }
        }

        /// <summary>
        /// FFT毎の FFTの最大値測定
        /// </summary>
        private Drameza.CalculationModule.FFT.MaxType maxTypeFft;
        public Drameza.CalculationModule.FFT.MaxType MaxTypeFft
        {
            get { return this.maxTypeFft; }
            set
            {
                if (this.maxTypeFft == value && isAllMode == false) return;
                this.maxTypeFft = value;

                this.RaisePropertyChanged(() => this.MaxTypeFft);
            }
        }

        /// <summary>
        /// POAモードフラグ
        /// </summary>
        private Boolean isPOA;
        /// <summary>
        /// Only a flag. The three POA ranges are stored separately, and ToXElement writes them and
        /// Load reads them whatever this value is.
        /// </summary>
        public Boolean IsPOA
        {
            get { return this.isPOA; }
            set
            {
                if (this.isPOA == value && isAllMode == false) return;
                this.isPOA = value;
                this.RaisePropertyChanged(() => this.IsPOA);
            }
        }

        /// <summary>
        /// POA範囲 (1/1オクターブ)
        /// </summary>
        private PoaRange poaRangeOct;
        /// <summary>
        /// The constructor never sets the POA ranges, so they keep their default until Load or a
        /// caller assigns them.
        /// </summary>
        public PoaRange PoaRangeOct
        {
            get { return poaRangeOct; }
            set
            {
                if (this.poaRangeOct == value && isAllMode == false) return;
                this.poaRangeOct = value;
                this.RaisePropertyChanged(() => this.PoaRangeOct);
            }
        }

        /// <summary>
        /// POA範囲 (1/3オクターブ)
        /// </summary>
        private PoaRange poaRangeOct3rd;
        public PoaRange PoaRangeOct3rd
        {
            get { return poaRangeOct3rd; }
            set
            {
                if (this.poaRangeOct3rd == value && isAllMode == false) return;
                this.poaRangeOct3rd = value;
                this.RaisePropertyChanged(() => this.PoaRangeOct3rd);
            }
        }

        /// <summary>
        /// POA範囲 (FFT)
        /// </summary>
        private PoaRange poaRangeFft;
        public PoaRange PoaRangeFft
        {
            get { return poaRangeFft; }
            set
            {
                if (this.poaRangeFft == value && isAllMode == false) return;
                this.poaRangeFft = value;
                this.RaisePropertyChanged(() => this.PoaRangeFft);
            }
        }

        /// <summary>
        /// Window Type
        /// </summary>
        private Drameza.CalculationModule.FFT.WindowType windowType;
        /// <summary>
        /// Starts as RECTANGLE; saved and loaded by enum name.
        /// </summary>
        public Drameza.CalculationModule.FFT.WindowType WindowType
        {
            get { return this.windowType; }
            set
            {
                if (this.windowType == value && isAllMode == false) return;
                this.windowType = value;

                this.RaisePropertyChanged(() => this.WindowType);
            }
        }

        /// <summary>
        /// Frame Length
        /// </summary>
        private int frameLength;
        /// <summary>
        /// Starts at 4096. Nothing checks the range here, so Load(XDocument) accepts any int the
        /// file holds.
        /// </summary>
        public int FrameLength
        {
            get { return this.frameLength; }
            set
            {
                if (this.frameLength == value && isAllMode == false) return;
                this.frameLength = value;
                this.RaisePropertyChanged(() => this.FrameLength);
            }
        }

        /// <summary>
        /// Overlap Length
        /// </summary>
        private int overlapLength;
        /// <summary>
        /// Starts at 50 and is stored as given, with no check against FrameLength.
        /// </summary>
        public int OverlapLength
        {
            get { return this.overlapLength; }
            set
            {
                if (this.overlapLength == value && isAllMode == false) return;
                this.overlapLength = value;
                this.RaisePropertyChanged(() => this.OverlapLength);
            }
        }

        /// <summary>
        /// 平均回数
        /// </summary>
        private Int64 averageCount;
        /// <summary>
        /// Starts at 1 and is read from XML with long.Parse.
        /// </summary>
        public Int64 AverageCount
        {
            get { return this.averageCount; }
            set
            {
                if (this.averageCount == value && isAllMode == false) return;
                this.averageCount = value;
                this.RaisePropertyChanged(() => this.AverageCount);
            }
        }
        private Int64? averageCountTemp;
        /// <summary>
        /// Nullable counterpart of AverageCount, guarded the same way. The constructor does not set
        /// it, ToXElement does not write it, and neither copy method copies it.
        /// </summary>
        public Int64? AverageCountTemp
        {
            get { return this.averageCountTemp; }
            set
            {
                if (this.averageCountTemp == value && isAllMode == false) return;
                this.averageCountTemp = value;
                this.RaisePropertyChanged(() => this.AverageCountTemp);
            }
        }

        /// <summary>
        /// 周波数分析 PSD(PowerかAltitude)
        /// </summary>
        private PSDType pSDType;
        public PSDType PSDType
        {
            get { return this.pSDType; }
            set
            {
                if (this.pSDType == value && isAllMode == false) return;
                this.pSDType = value;
 
                this.RaisePropertyChanged(() => this.PSDType);
            }
        }

        /// <summary>
        /// 周波数分析 Mag(MagnitudeかLinearAmplitude)
        /// </summary>
        private MagType magType;
        public MagType MagType
        {
            get { return this.magType; }
            set
            {
                if (this.magType == value && isAllMode == false) return;
                this.magType = value;
                this.RaisePropertyChanged(() => this.MagType);
            }
        }

        /// <summary>
        /// 周波数分析 AmplitudeType 正規化表記種別(dB/リニア)
        /// </summary>
        private Drameza.CalculationModule.FFT.AmplitudeType amplitudeType;
        public Drameza.CalculationModule.FFT.AmplitudeType AmplitudeType
        {
            get { return this.amplitudeType; }
            set
            {
                if (this.amplitudeType == value && isAllMode == false) return;
                this.amplitudeType = value;

                this.RaisePropertyChanged(() => this.AmplitudeType);
            }
        }

        /// <summary>
        /// HPF Flag
        /// </summary>
        private Boolean hpfEnabled;
        /// <summary>
        /// No equality guard, so each assignment notifies. The DispTimeFrequencyWeighting setter
        /// also writes this flag, so a value set here lasts only until the time weighting is next
        /// accepted.
        /// </summary>
        public Boolean HPFEnabled
        {
            get { return this.hpfEnabled; }
            set
            {
                this.hpfEnabled = value;
                this.RaisePropertyChanged(() => this.HPFEnabled);
            }
        }

        /// <summary>
        /// LPF Flag
        /// </summary>
        private Boolean lpfEnabled;
        public Boolean LPFEnabled
        {
            get { return this.lpfEnabled; }
            set
            {

                this.lpfEnabled = value;
                this.RaisePropertyChanged(() => this.LPFEnabled);
            }
        }

        /// <summary>
        /// HPF値
        /// </summary>
        private Double hpf;
        public Double HPF
        {
            get
            {
                // A disabled filter reads as 0.0 while the stored cut-off is kept; enabling the
                // filter again makes the stored value visible.
                if (this.hpfEnabled == false) return 0.0;
                return this.hpf;
            }
            set
            {
                // Skipped when the value is unchanged or the filter is off, unless IsAllMode is
                // true. In that case the value is stored and announced even for a disabled filter.
                // Example: with hpfEnabled false and IsAllMode false, assigning 5.0 leaves hpf
                // unchanged and HPF still reads 0.0.
                if ((this.hpf == value || this.hpfEnabled == false) && isAllMode == false) return;
                this.hpf = value;
                this.RaisePropertyChanged(() => this.HPF);
            }
        }

        /// <summary>
        /// LPF値
        /// </summary>
        private Double lpf;
        public Double LPF
        {
            get
            {
                // Same rule as HPF: the getter returns 0.0 while the low-pass filter is off.
                if (this.lpfEnabled == false) return 0.0;
                return this.lpf;
            }
            set
            {
                if ((this.lpf == value || this.lpfEnabled == false) && isAllMode == false) return;
                this.lpf = value;
                this.RaisePropertyChanged(() => this.LPF);
            }
        }

        /// <summary>
        /// HPF減衰量
        /// </summary>
        private Attenuation hpfAttenuation;
        public Attenuation HPFAttenuation
        {
            get
            {
                // A disabled filter reads as Attenuation.None; the stored attenuation is kept for
                // when the filter is enabled again.
                if (this.hpfEnabled == false) return Attenuation.None;
                return this.hpfAttenuation;
            }
            set
            {
                // Same guard as the HPF setter: a disabled filter rejects new values unless
                // IsAllMode is true.
                if ((this.hpfAttenuation == value || this.hpfEnabled == false) && isAllMode == false) return;
                this.hpfAttenuation = value;
                this.RaisePropertyChanged(() => this.HPFAttenuation);
            }
        }

        /// <summary>
        /// LPF減衰量
        /// </summary>
        private Attenuation lpfAttenuation;
        public Attenuation LPFAttenuation
        {
            get
            {
                if (this.lpfEnabled == false) return Attenuation.None;
                return this.lpfAttenuation;
            }
            set
            {
                if ((this.lpfAttenuation == value || this.lpfEnabled == false) && isAllMode == false) return;
                this.lpfAttenuation = value;
                this.RaisePropertyChanged(() => this.LPFAttenuation);
            }
        }

        /// <summary>
        /// 時間積分機能
        /// </summary>
        private Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential? integralDifferential;
        /// <summary>
        /// Nullable. Both copy methods copy it as is through this setter, including null, without
        /// deriving it from Dimensional.
        /// </summary>
        public Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential? IntegralDifferential
        {
            get { return this.integralDifferential; }
            set
            {
                if (this.integralDifferential == value && isAllMode == false) return;
                this.integralDifferential = value;

                this.RaisePropertyChanged(() => this.IntegralDifferential);
            }
        }

        /// <summary>
        /// SpectrumType
        /// </summary>
        public Drameza.CalculationModule.FFT.SpectrumType SpectrumType
        {
            get
            {
                // PSDType and MagType are combined with a bitwise OR, and the result selects the
                // library spectrum type: 0x02 gives LinearPower, 0x03 LinearAmplitude, 0x04
                // PsdPower and 0x05 PsdAmplitude. Any other result throws ArgumentException naming
                // both values, so a new member of either enum is only usable once this switch has
                // a case for it.
                int p = (int)this.PSDType | (int)this.MagType;
                switch (p)
                {
                    case 0x02:
                        return Drameza.CalculationModule.FFT.SpectrumType.LinearPower;
                    case 0x03:
                        return Drameza.CalculationModule.FFT.SpectrumType.LinearAmplitude;
                    case 0x04:
                        return Drameza.CalculationModule.FFT.SpectrumType.PsdPower;
                    case 0x05:
                        return Drameza.CalculationModule.FFT.SpectrumType.PsdAmplitude;
                    default:
                        throw new ArgumentException(string.Format("unknown type {0} & {1}", this.PSDType, this.MagType));
                }
            }
        }

        /// <summary>
        /// HPF,LPFカット周波数Pulldown値
        /// </summary>
        private HPF_LPF_Pulldown hPF_LPF_Pulldown;
        public HPF_LPF_Pulldown HPF_LPF_Pulldown
        {
            get 
            {
                // The pulldown reads as Manual whenever either filter is off, and the stored
                // choice stays unchanged.
                if (this.hpfEnabled == false || this.lpfEnabled == false)
                    return HPF_LPF_Pulldown.Manual;

                return this.hPF_LPF_Pulldown; 
            }
            set
            {
                // Drops the value whenever either filter is off, even in IsAllMode, and otherwise
                // stores and notifies without an equality check. Both filters must therefore be on
                // before it is assigned, as the constructor and Load(IGvAnalysisParameter)
                // arrange.
                if (this.hpfEnabled == false || this.lpfEnabled == false) return;
                this.hPF_LPF_Pulldown = value;
                this.RaisePropertyChanged(() => this.HPF_LPF_Pulldown);
            }
        }

        /// <summary>
        /// フィルタ作成フラグ
        /// </summary>
        private Boolean isFilterInitialize;
        /// <summary>
        /// Plain flag with no notification. The constructor clears it through the field; it is not
        /// written to XML or copied.
        /// </summary>
        public Boolean IsFilterInitialize
        {
            get { return isFilterInitialize; }
            set { isFilterInitialize = value; }
        }

        /// <summary>
        /// HPF LPF測定値の表示小数点桁数
        /// </summary>
        private int dispFormatDecimal;
        /// <summary>
        /// Always notifies. The constructor does not set it, so it starts at 0, and it is not
        /// written to XML or copied.
        /// </summary>
        public int DispFormatDecimal
        {
            get { return dispFormatDecimal; }
            set
            {
                dispFormatDecimal = value;
                this.RaisePropertyChanged(() => this.DispFormatDecimal);
            }
        }

        /// <summary>
        /// A new XMLFileRead is assigned here on every GetTimeWeightDataTable call. Inside
        /// Load(XDocument), the parameter named xml hides this field.
        /// </summary>
        protected XMLFileRead xml;

        /// <summary>
        /// The child element names ValidateXml allows under GvAnalysis. It holds the same 31 names
        /// ToXElement writes, so any element added to ToXElement must also be added here, or files
        /// it writes fail validation and Load throws FormatException.
        /// </summary>
        static readonly string[] GVElementsNames = {"TimeAnalysisType","TimeFrequencyWeighting","TimeWeighting",
                                                    "FreqAnalysisType","FreqTimeWeighting","FreqFrequencyWeighting","BandWidth"
                                                   ,"MaxTypeOct","MaxTypeFft","IsPOA","MinPOAOct","MaxPOAOct","MinPOAOct3rd","MaxPOAOct3rd","MaxPOAFft","MinPOAFft"
                                                   ,"WindowType","FrameLength","OverlapLength","AverageCount","PSDType","MagType","AmplitudeType","HPFAttenuation","LPFAttenuation"
                                                   ,"Standard","TimeDimension","FreqDimension","HPF_LPF_Pulldown" ,"HPF","LPF"};

        /// <summary>
        /// Every assignment goes through a property setter and raises PropertyChanged, except the
        /// final field write. The order matters: the filter flags must be true before HPF, LPF, the
        /// attenuations and the pulldown are set, because those setters ignore values while their
        /// filter is off.
        /// </summary>
        public GvAnalysisParameter()
        {
            this.IsEnabled = false;

            this.Iso_Din = Standard.DIN;
            this.Dimensional = this.FreqDimensional = Dimmention.Acc;

            this.IntegralDifferential = Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.None;

            this.TimeAnalysisType = TimeAnalysisType.Wave;
            // Setting Z also enables both filters through the setter; the explicit HPFEnabled and
            // LPFEnabled assignments below repeat that.
            this.DispTimeFrequencyWeighting = DispFrequencyWeighting.Z;
            this.TimeWeighting = TimeWeighting.F;
            this.TimeCulculation = string.Empty;

            this.FreqAnalysisType = FreqAnalysisType.None;
            this.DispFreqFrequencyWeighting = DispFrequencyWeighting.Z;
            this.FreqTimeWeighting = TimeWeighting.F;
            this.BandWidth = BandWidth.OCTAVE_BAND;
            this.MaxTypeOct = MaxType.All;
            this.MaxTypeFft = MaxType.All;

            this.IsPOA = false;

            this.WindowType = WindowType.RECTANGLE;
            this.FrameLength = 4096;
            this.OverlapLength = 50;
            this.AverageCount = 1L;

            this.PSDType = PSDType.Power;  // Altitude
            this.MagType = MagType.Magnitude;  // LinearAmplitude

            this.AmplitudeType = AmplitudeType.RMS;

            this.HPFEnabled = true;
            this.LPFEnabled = true;

            // These take effect only because both filters are enabled above. hpf starts at 0.0, so
            // 1.0 passes the equality guard and is stored.
            this.HPF = 1.0;
            this.LPF = 100.0;

            this.HPFAttenuation = Attenuation.db12;
            this.LPFAttenuation = Attenuation.db12;

            // Kept only because both filters are on; otherwise the setter would discard it.
            this.HPF_LPF_Pulldown = HPF_LPF_Pulldown.SBRA;

            this.isFilterInitialize = false;
        }

        /// <summary>
        /// 設定をXML要素に変換する
        /// </summary>
        /// <returns></returns>
        public object ToXElement()
        {
            // Builds one GvAnalysis element and returns it typed as object. Its children carry the
            // display weightings rather than the library ones, and each POA range is written as
            // separate Max and Min elements. Values come through the getters, so a disabled filter
            // is written as HPF or LPF 0, attenuation None and pulldown Manual. With pulldown
            // SBRB, the HPF and LPF elements hold the text SBRB instead of a number. IsEnabled,
            // TimeCulculation, IntegralDifferential and the filter flags are not written.
            return new XElement("GvAnalysis",
                 new XElement("Standard", this.Iso_Din),
                 new XElement("TimeDimension", this.Dimensional),
                 new XElement("TimeAnalysisType", this.TimeAnalysisType),
                 new XElement("TimeFrequencyWeighting", this.DispTimeFrequencyWeighting),
                 new XElement("TimeWeighting", this.TimeWeighting),
                 new XElement("FreqAnalysisType", this.FreqAnalysisType),
                 new XElement("FreqDimension", this.FreqDimensional),
                 new XElement("FreqFrequencyWeighting", this.DispFreqFrequencyWeighting),
                 new XElement("FreqTimeWeighting", this.FreqTimeWeighting),
                 new XElement("BandWidth", this.BandWidth),
                 new XElement("MaxTypeOct", this.MaxTypeOct),
                 new XElement("MaxTypeFft", this.MaxTypeFft),
                 new XElement("IsPOA", this.IsPOA),
                 new XElement("MaxPOAOct", this.poaRangeOct.Max),new XElement("MinPOAOct", this.poaRangeOct.Min),
                 new XElement("MaxPOAOct3rd", this.PoaRangeOct3rd.Max),new XElement("MinPOAOct3rd", this.PoaRangeOct3rd.Min),
                 new XElement("MaxPOAFft", this.PoaRangeFft.Max),new XElement("MinPOAFft", this.PoaRangeFft.Min),
                 new XElement("WindowType", this.WindowType),
                 new XElement("FrameLength", this.FrameLength),
                 new XElement("OverlapLength", this.OverlapLength),
                 new XElement("AverageCount", this.AverageCount),
                 new XElement("PSDType", this.PSDType),
                 new XElement("MagType", this.MagType),
                 new XElement("AmplitudeType", this.AmplitudeType),
                 this.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB ? new XElement("HPF", HPF_LPF_Pulldown.SBRB) : new XElement("HPF", this.HPF),
                 new XElement("HPFAttenuation", this.HPFAttenuation),
                 this.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB ? new XElement("LPF", HPF_LPF_Pulldown.SBRB) : new XElement("LPF", this.LPF),
                 new XElement("LPFAttenuation", this.LPFAttenuation),
                 new XElement("HPF_LPF_Pulldown", this.HPF_LPF_Pulldown));
        }

        /// <summary>
        /// XMLから設定を読み込む
        /// </summary>
        /// <param name="xml"></param>
        public void Load(XDocument xml)
        {
            // Returns without changing anything when the root has no GvAnalysis child, so a
            // document without this section leaves the current settings and IsEnabled as they
            // were.
            if (!xml.Root.Elements().Any(x => x.Name == "GvAnalysis")) return;

            // 古いxmlファイルをはじくチェック
            if (!this.ValidateXml(xml))
            {
                // Thrown when any GvAnalysis child has a name outside GVElementsNames. Validation
                // does not check that required elements are present.
                throw new System.FormatException();
            }

            // Each path starts at //Root, so the GvAnalysis section must sit in an element named
            // Root. XPathSelectElement returns the first match, or null when the element is
            // missing, and reading Value from null throws NullReferenceException. Properties
            // assigned before a failure keep their new values.
            this.TimeAnalysisType = xml.XPathSelectElement("//Root/GvAnalysis/TimeAnalysisType").Value.EnumParse<TimeAnalysisType>();
            // This runs the DispTimeFrequencyWeighting setter, which re-derives the filter flags.
            // Example: with TimeFrequencyWeighting Wb in the file, both filters turn off. The
            // later HPF, LPF and attenuation assignments are then ignored unless IsAllMode is
            // true, the pulldown assignment is always ignored, and the getters report 0.0, None
            // and Manual.
            this.DispTimeFrequencyWeighting = xml.XPathSelectElement("//Root/GvAnalysis/TimeFrequencyWeighting").Value.EnumParse<DispFrequencyWeighting>();
            this.TimeWeighting = ModeManager.ModeManager.New().CurrentMode.FilterTimeWeighting(xml.XPathSelectElement("//Root/GvAnalysis/TimeWeighting").Value.EnumParse<TimeWeighting>());
            this.FreqAnalysisType = xml.XPathSelectElement("//Root/GvAnalysis/FreqAnalysisType").Value.EnumParse<FreqAnalysisType>();

            this.FreqTimeWeighting = ModeManager.ModeManager.New().CurrentMode.FilterTimeWeighting(xml.XPathSelectElement("//Root/GvAnalysis/FreqTimeWeighting").Value.EnumParse<TimeWeighting>());
            this.DispFreqFrequencyWeighting = xml.XPathSelectElement("//Root/GvAnalysis/FreqFrequencyWeighting").Value.EnumParse<DispFrequencyWeighting>();
            this.BandWidth = xml.XPathSelectElement("//Root/GvAnalysis/BandWidth").Value.EnumParse<BandWidth>();

            this.MaxTypeOct = xml.XPathSelectElement("//Root/GvAnalysis/MaxTypeOct").Value.EnumParse<MaxType>();
            this.MaxTypeFft = xml.XPathSelectElement("//Root/GvAnalysis/MaxTypeFft").Value.EnumParse<MaxType>();
            // bool.Parse accepts True or False in any letter case and throws FormatException for
            // any other text.
            this.IsPOA = bool.Parse(xml.XPathSelectElement("//Root/GvAnalysis/IsPOA").Value);
            // The Min element's value is passed first and the Max element's second, pairing the
            // elements ToXElement writes for each range.
            this.PoaRangeOct = new PoaRange(xml.XPathSelectElement("//Root/GvAnalysis/MinPOAOct").Value.ParseDouble(),xml.XPathSelectElement("//Root/GvAnalysis/MaxPOAOct").Value.ParseDouble());
            this.PoaRangeOct3rd = new PoaRange(xml.XPathSelectElement("//Root/GvAnalysis/MinPOAOct3rd").Value.ParseDouble(),xml.XPathSelectElement("//Root/GvAnalysis/MaxPOAOct3rd").Value.ParseDouble());
            this.PoaRangeFft = new PoaRange(xml.XPathSelectElement("//Root/GvAnalysis/MinPOAFft").Value.ParseDouble(),xml.XPathSelectElement("//Root/GvAnalysis/MaxPOAFft").Value.ParseDouble());

            this.WindowType = xml.XPathSelectElement("//Root/GvAnalysis/WindowType").Value.EnumParse<WindowType>();
            // int.Parse and long.Parse use the current culture and throw on empty or non-numeric
            // text.
            this.FrameLength = int.Parse(xml.XPathSelectElement("//Root/GvAnalysis/FrameLength").Value);
            this.OverlapLength = int.Parse(xml.XPathSelectElement("//Root/GvAnalysis/OverlapLength").Value);
            this.AverageCount = long.Parse(xml.XPathSelectElement("//Root/GvAnalysis/AverageCount").Value);
            this.PSDType = xml.XPathSelectElement("//Root/GvAnalysis/PSDType").Value.EnumParse<PSDType>();
            this.MagType = xml.XPathSelectElement("//Root/GvAnalysis/MagType").Value.EnumParse<MagType>();
            this.AmplitudeType = xml.XPathSelectElement("//Root/GvAnalysis/AmplitudeType").Value.EnumParse<AmplitudeType>();
            this.HPFAttenuation = xml.XPathSelectElement("//Root/GvAnalysis/HPFAttenuation").Value.EnumParse<Attenuation>();
            this.LPFAttenuation = xml.XPathSelectElement("//Root/GvAnalysis/LPFAttenuation").Value.EnumParse<Attenuation>();
            
            // Reached only after every earlier element has parsed, so an exception above leaves
            // IsEnabled as it was.
            this.IsEnabled = true;
            this.Iso_Din = xml.XPathSelectElement("//Root/GvAnalysis/Standard").Value.EnumParse<Standard>();
            this.Dimensional = xml.XPathSelectElement("//Root/GvAnalysis/TimeDimension").Value.EnumParse<Dimmention>(); // DimensionalはModeによらない
            this.FreqDimensional = xml.XPathSelectElement("//Root/GvAnalysis/FreqDimension").Value.EnumParse<Dimmention>();
            // Read after the time weighting has settled the filter flags, so it is stored only
            // when both filters are on.
            this.HPF_LPF_Pulldown = xml.XPathSelectElement("//Root/GvAnalysis/HPF_LPF_Pulldown").Value.EnumParse<HPF_LPF_Pulldown>();
            
            // SBRBの時は固定値
            this.HPF = this.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB ? 1.0 : xml.XPathSelectElement("//Root/GvAnalysis/HPF").Value.ParseDouble();
            // With SBRB the HPF and LPF elements, which then hold the text SBRB, are not parsed;
            // the cut-offs become 1.0 and 80.0.
            this.LPF = this.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB ? 80.0 : xml.XPathSelectElement("//Root/GvAnalysis/LPF").Value.ParseDouble();
            // The integration setting is derived from the loaded time dimension rather than read
            // from the file: Disp gives null, Vel gives one integration, and any other dimension
            // gives none. The backing field is written directly, so no change notification is
            // raised.
            if (this.Dimensional == Dimmention.Disp)
            {
                this.integralDifferential = null;
            }
            else if (this.Dimensional == Dimmention.Vel)
            {
                this.integralDifferential = Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral1;
            }
            else
            {
                this.integralDifferential = Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.None;
            }
        }

        /// <summary>
        /// 他のパラメータから設定をコピーする
        /// </summary>
        /// <param name="source"></param>
        public void Load(IGvAnalysisParameter source)
        {
            // Copies the filter flags first so that the HPF, LPF, attenuation and pulldown
            // assignments below are accepted. When the time weighting differs, its setter then
            // re-derives both flags from the new weighting and can override the copied ones.
            // IsAllMode, IsTemplateMode, FreqAnalysisTypeOld, AverageCountTemp, DispFormatDecimal,
            // IsFilterInitialize and TimeWeight are not copied.
            this.HPFEnabled = source.HPFEnabled;
            this.LPFEnabled = source.LPFEnabled;
            this.IsEnabled = source.IsEnabled;
            this.Iso_Din = source.Iso_Din;
            this.Dimensional = source.Dimensional;
            this.FreqDimensional = source.FreqDimensional;

            // Read through the source's getter, so a source with either filter off passes Manual.
            // This instance stores the value only if both of its just-copied flags are on.
            this.HPF_LPF_Pulldown = source.HPF_LPF_Pulldown;
            this.TimeAnalysisType = source.TimeAnalysisType;
            // Guarded copies call the setter only for a different value, so in IsAllMode an equal
            // value raises no notification. Unguarded copies such as TimeAnalysisType and
            // MaxTypeOct notify in IsAllMode even when the value is equal.
            if (this.DispTimeFrequencyWeighting != source.DispTimeFrequencyWeighting)
            {
                this.DispTimeFrequencyWeighting = source.DispTimeFrequencyWeighting;
            }

            if (this.TimeWeighting != source.TimeWeighting)
            {
                this.TimeWeighting = source.TimeWeighting;
            }
            this.FreqAnalysisType = source.FreqAnalysisType;
           
            if (this.DispFreqFrequencyWeighting != source.DispFreqFrequencyWeighting)
            {
                this.DispFreqFrequencyWeighting = source.DispFreqFrequencyWeighting;
            }
            if (this.FreqTimeWeighting != source.FreqTimeWeighting)
            {
                this.FreqTimeWeighting = source.FreqTimeWeighting;
            }
            this.TimeCulculation = source.TimeCulculation;
            if (this.BandWidth != source.BandWidth)
            {
                this.BandWidth = source.BandWidth;
            }
            this.MaxTypeOct = source.MaxTypeOct;
            this.MaxTypeFft = source.MaxTypeFft;
            this.IsPOA = source.IsPOA;
            if (this.PoaRangeOct != source.PoaRangeOct)
            {
                this.PoaRangeOct = source.PoaRangeOct;
            }
            if (this.PoaRangeOct3rd != source.PoaRangeOct3rd)
            {
                this.PoaRangeOct3rd = source.PoaRangeOct3rd;
            }
            if (this.PoaRangeFft != source.PoaRangeFft)
            {
                this.PoaRangeFft = source.PoaRangeFft;
            }

            this.WindowType = source.WindowType;
            if (this.FrameLength != source.FrameLength)
            {
                this.FrameLength = source.FrameLength;
            }
            if (this.OverlapLength != source.OverlapLength)
            {
                this.OverlapLength = source.OverlapLength;
            }

            this.AverageCount = source.AverageCount;
            this.PSDType = source.PSDType;
            this.MagType = source.MagType;
            this.AmplitudeType = source.AmplitudeType;
            
            // Both sides are read through their getters, so a disabled filter on either side
            // compares as 0.0. The value is stored only if this instance's filter is on or
            // IsAllMode is true.
            if (this.HPF != source.HPF)
            {
                this.HPF = source.HPF;
            }
            if (this.LPF != source.LPF)
            {
                this.LPF = source.LPF;
            }
            if (this.HPFAttenuation != source.HPFAttenuation)
            {
                this.HPFAttenuation = source.HPFAttenuation;
            }
            if (this.LPFAttenuation != source.LPFAttenuation)
            {
                this.LPFAttenuation = source.LPFAttenuation;
            }
            
            if (this.IntegralDifferential != source.IntegralDifferential)
            {
                this.IntegralDifferential = source.IntegralDifferential;
            }
        }

        /// <summary>
        /// 他のパラメータから設定をコピーする（POA範囲は変更通知なし）
        /// </summary>
        /// <param name="source"></param>
        public void SilentLoad(IGvAnalysisParameter source)
        {
            // Follows the same sequence as Load(IGvAnalysisParameter) with two differences: the
            // three POA ranges are written straight to their fields, and TimeWeight is copied.
            // Every other property still goes through its setter and can notify.
            this.HPFEnabled = source.HPFEnabled;
            this.LPFEnabled = source.LPFEnabled;
            this.IsEnabled = source.IsEnabled;
            this.Iso_Din = source.Iso_Din;
            this.Dimensional = source.Dimensional;
            this.FreqDimensional = source.FreqDimensional;
            this.HPF_LPF_Pulldown = source.HPF_LPF_Pulldown;
            this.TimeAnalysisType = source.TimeAnalysisType;
            if (this.DispTimeFrequencyWeighting != source.DispTimeFrequencyWeighting)
            {
                this.DispTimeFrequencyWeighting = source.DispTimeFrequencyWeighting;
            }

            if (this.TimeWeighting != source.TimeWeighting)
            {
                this.TimeWeighting = source.TimeWeighting;
            }
            this.TimeCulculation = source.TimeCulculation;
            this.FreqAnalysisType = source.FreqAnalysisType;
           
            if (this.DispFreqFrequencyWeighting != source.DispFreqFrequencyWeighting)
            {
                this.DispFreqFrequencyWeighting = source.DispFreqFrequencyWeighting;
            }
            if (this.FreqTimeWeighting != source.FreqTimeWeighting)
            {
                this.FreqTimeWeighting = source.FreqTimeWeighting;
            }
            if (this.BandWidth != source.BandWidth)
            {
                this.BandWidth = source.BandWidth;
            }
            this.MaxTypeOct = source.MaxTypeOct;
            this.MaxTypeFft = source.MaxTypeFft;
            this.IsPOA = source.IsPOA;
            // Direct field writes skip both the equality guard and the notification, so bound
            // views keep showing the old ranges until something raises PropertyChanged for them.
            this.poaRangeOct = source.PoaRangeOct;
            this.poaRangeOct3rd = source.PoaRangeOct3rd;
            this.poaRangeFft = source.PoaRangeFft;

            this.WindowType = source.WindowType;
            if (this.FrameLength != source.FrameLength)
            {
                this.FrameLength = source.FrameLength;
            }
            if (this.OverlapLength != source.OverlapLength)
            {
                this.OverlapLength = source.OverlapLength;
            }

            this.AverageCount = source.AverageCount;
            this.PSDType = source.PSDType;
            this.MagType = source.MagType;
            this.AmplitudeType = source.AmplitudeType;
            
            if (this.HPF != source.HPF)
            {
                this.HPF = source.HPF;
            }
            if (this.LPF != source.LPF)
            {
                this.LPF = source.LPF;
            }
            if (this.HPFAttenuation != source.HPFAttenuation)
            {
                this.HPFAttenuation = source.HPFAttenuation;
            }
            if (this.LPFAttenuation != source.LPFAttenuation)
            {
                this.LPFAttenuation = source.LPFAttenuation;
            }
            
            if (this.IntegralDifferential != source.IntegralDifferential)
            {
                this.IntegralDifferential = source.IntegralDifferential;
            }
            // DataTable is a reference type, so afterwards both instances share one table and
            // GetTimeWeightDataTable on either finds it already built. A null source table leaves
            // this instance to build its own on next use.
            this.TimeWeight = source.TimeWeight;
        }

        /// <summary>
        /// XMLファイルの内容をチェック
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private Boolean ValidateXml(XDocument xml)
        {
            // Uses the first GvAnalysis child of the root, which Load has already confirmed
            // exists, and fails on the first child whose name is not in GVElementsNames.
            // XName.ToString puts any namespace in braces before the local name, so namespaced
            // elements fail. Missing or repeated elements pass.
            var rs =xml.Root.Element("GvAnalysis").Elements();
            foreach (var r in rs)
            {
                if (!GVElementsNames.Contains(r.Name.ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// TimeWeight
        /// </summary>
        public DataTable TimeWeight { get; set; }

        /// <summary>
        /// 現在の設定が加速度かつMTVVか
        /// </summary>
        public bool IsMTVVAnalysis
        {
            get
            {
                // True only when the settings are enabled, the time analysis is Level and the time
                // dimension is Acc. It reads the timeAnalysisType field directly and does not look
                // at FreqDimensional.
                return this.IsEnabled
                    && this.timeAnalysisType == TimeAnalysisType.Level
                    && this.Dimensional == Dimmention.Acc;
            }
        }

        /// <summary>
        /// 時間重み付けの表示用テーブルを返す
        /// </summary>
        public DataTable GetTimeWeightDataTable()
        {
            // The xml field is replaced on every call, even when the table is already cached.
            xml = new XMLFileRead();
            // Built once and kept in TimeWeight. The Value column is typed TimeWeighting and is
            // the primary key, which Rows.Find and Rows.Contains in GetTimeWeightStr need. The
            // Display column holds resource strings. Rows are added for Ms10, F, Ms630, S and s10,
            // in that order.
            if (this.TimeWeight == null)
            {
                this.TimeWeight = new DataTable();
                // Columns.Add returns the new column, so DataType is set before the table holds
                // any rows; DataTable does not allow changing it once data is present.
                this.TimeWeight.Columns.Add("Value").DataType = typeof(TimeWeighting);
                this.TimeWeight.PrimaryKey = new DataColumn[] { this.TimeWeight.Columns["Value"] };
                this.TimeWeight.Columns.Add("Display");
                this.TimeWeight.Rows.Add(new object[] { TimeWeighting.Ms10, xml.GetXMLString("RESOURCE_BASIC_TIME_10MS", true) });
                this.TimeWeight.Rows.Add(new object[] { TimeWeighting.F, xml.GetXMLString("RESOURCE_BASIC_TIME_FAST", true) });
                this.TimeWeight.Rows.Add(new object[] { TimeWeighting.Ms630, xml.GetXMLString("RESOURCE_BASIC_TIME_630MS", true) });
                this.TimeWeight.Rows.Add(new object[] { TimeWeighting.S, xml.GetXMLString("RESOURCE_BASIC_TIME_SLOW", true) });
                this.TimeWeight.Rows.Add(new object[] { TimeWeighting.s10, xml.GetXMLString("RESOURCE_BASIC_TIME_10S", true) });
            }
            return this.TimeWeight;
        }
        /// <summary>
        /// Returns the enum name for F and S, the resource display text for any other value found
        /// in the table, and an empty string for a value that is not in the table.
        /// </summary>
        public string GetTimeWeightStr(TimeWeighting t)
        {
            string str = string.Empty;
            // Builds the table on first use. A table shared from another instance through
            // SilentLoad is used as it is.
            if (this.TimeWeight == null)
                GetTimeWeightDataTable();
            if (t == TimeWeighting.F || t == TimeWeighting.S)
                return (t).ToString();
            else if (this.TimeWeight.Rows.Contains(t))
                return this.TimeWeight.Rows.Find(t)["Display"].ToString();
            return str;
        }
    }
}
