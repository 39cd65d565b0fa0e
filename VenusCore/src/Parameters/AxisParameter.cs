/*
 * Holds the axis display settings for the time and frequency graphs and raises change notification
 * through the Prism NotificationObject base. Each notifying setter skips an unchanged value unless
 * IsAllMode is on, which forces the notification. Some getters return derived values. The
 * frequency X limits read as NaN unless the FFT range is Manual, and for BandLevel the time dB
 * flag also reads true when the frequency dB flag is set. ToXElement and both Load overloads go
 * through these getters and setters, so those derived values are what gets saved and copied.
 */
using System;
using System.Xml.Linq;
using Microsoft.Practices.Prism.ViewModel;
using System.Xml.XPath;

namespace VenusCore.Gears.Parameters
{
    public class AxisParameter : NotificationObject, IAxisParameter
    {
        /// <summary>
        /// 変更は全体が対象
        /// </summary>
        public bool IsAllMode
        {
            // A plain property with no notification of its own; it only changes how the other
            // setters behave.
            get { return this.isAllMode; }
            set { this.isAllMode = value; }
        }

        /// <summary>
        /// Backing field for IsAllMode. It stays false unless set, so by default an unchanged value
        /// raises no notification.
        /// </summary>
        private bool isAllMode;

        /// <summary>
		/// 時間軸Y最大値の単位
        /// </summary>
        public string TimeAxisYUnit
        {
            get { return this.timeAxisYUnit; }
            set 
            {
                // String != compares by value; with IsAllMode on, the same value is stored again
                // and notified.
                if (timeAxisYUnit != value || isAllMode)
                {
                    timeAxisYUnit = value;
                    // The expression form lets the base class take the property name from the
                    // lambda.
                    RaisePropertyChanged(() => this.TimeAxisYUnit);
                }
            }
        }
        private string timeAxisYUnit;

        /// <summary>
        /// 時間軸Yスケールの有無
        /// </summary>
        public AxisScale TimeAxisYScale
        {
            get { return this.timeAxisYScale; }
            set
            {
                // Enum values compare by value, so assigning the same scale again does nothing
                // unless IsAllMode is on.
                if (timeAxisYScale != value || isAllMode)
                {
                    timeAxisYScale = value;
                    RaisePropertyChanged(() => this.TimeAxisYScale);
                }
            }
        }
        private AxisScale timeAxisYScale;


        /// <summary>
        /// 時間軸Y最大値（マニュアル時のみ有効）
        /// </summary>
        public double TimeAxisYMax
        {
            get { return this.timeAxisYMax; }
            set
            {
                // Since NaN != NaN is true, assigning NaN always stores it and raises the
                // notification.
                if (timeAxisYMax != value || isAllMode)
                {
                    timeAxisYMax = value;
                    RaisePropertyChanged(() => this.TimeAxisYMax);
                }
            }
        }
        private double timeAxisYMax;

        /// <summary>
        /// 時間軸Y最小値（マニュアル時のみ有効）
        /// </summary>
        public double TimeAxisYMin
        {
            get { return this.timeAxisYMin; }
            set
            {
                // Equals treats NaN as equal to NaN, so unlike the other double setters, assigning
                // NaN again here raises no notification.
                if ((!this.timeAxisYMin.Equals(value)) || this.isAllMode)
                {
                    this.timeAxisYMin = value;
                    RaisePropertyChanged(() => this.TimeAxisYMin);
                }
            }
        }
        private double timeAxisYMin;

        /// <summary>
        /// 時間軸のDB/Linear表示設定
        /// </summary>
        public bool IsTimeAxisDBDisplay
        {
            get
            {
                // For BandLevel, a set frequency dB flag turns this on even when the stored flag
                // is false; for any other type only the stored flag counts.
                bool effectiveValue = this.TimeAnalysisType == TimeAnalysisType.BandLevel ? this.IsFreqAxisDBDisplay : false;
                return this.isTimeAxisDBDisplay || effectiveValue;
            }
            set
            {
                // The comparison uses the stored flag, not the effective value the getter returns.
                if (this.isTimeAxisDBDisplay != value || isAllMode)
                {
                    this.isTimeAxisDBDisplay = value;
                    RaisePropertyChanged(() => this.IsTimeAxisDBDisplay);
                }
            }
        }
        private bool isTimeAxisDBDisplay;

        /// <summary>
        /// 周波数軸Yスケールの有無
        /// </summary>
        public AxisScale FreqAxisYScale
        {
            get { return this.freqAxisYScale; }
            set
            {
                if (freqAxisYScale != value || isAllMode)
                {
                    freqAxisYScale = value;
                    RaisePropertyChanged(() => this.FreqAxisYScale);
                }
            }
        }
        private AxisScale freqAxisYScale;

        /// <summary>
        /// 周波数軸Y最大値（マニュアル時のみ有効）
        /// </summary>
        public double FreqAxisYMax
        {
            get { return this.freqAxisYMax; }
            set
            {
                // As with the other double setters, NaN always counts as a change here.
                if (freqAxisYMax != value || isAllMode)
                {
                    freqAxisYMax = value;
                    RaisePropertyChanged(() => this.FreqAxisYMax);
                }
            }
        }
        private double freqAxisYMax;

        /// <summary>
        /// 周波数軸Y最小値（マニュアル時のみ有効）
        /// </summary>
        public double FreqAxisYMin
        {
            get { return this.freqAxisYMin; }
            set
            {
                if (freqAxisYMin != value || isAllMode)
                {
                    freqAxisYMin = value;
                    RaisePropertyChanged(() => this.FreqAxisYMin);
                }
            }
        }
        private double freqAxisYMin;

        /// <summary>
        /// 周波数軸のDB/Linear表示設定
        /// </summary>
        public bool IsFreqAxisDBDisplay
        {
            get { return this.isFreqAxisDBDisplay; }
            set
            {
                if (isFreqAxisDBDisplay != value || isAllMode)
                {
                    isFreqAxisDBDisplay = value;
                    RaisePropertyChanged(() => this.IsFreqAxisDBDisplay);
                }
            }
        }
        private bool isFreqAxisDBDisplay;

        /// <summary>
        /// オクターブ周波数範囲
        /// </summary>
        public FreqOCTRange FreqOCTRange
        {
            get { return this.freqOCTRange; }
            set
            {
                // FreqOCTRange is stored here for saving and copying; nothing in this class reads
                // it.
                if (freqOCTRange != value || isAllMode)
                {
                    freqOCTRange = value;
                    RaisePropertyChanged(() => this.FreqOCTRange);
                }
            }
        }
        private FreqOCTRange freqOCTRange;

        /// <summary>
        /// FFT周波数範囲
        /// </summary>
        public FreqFFTRange FreqFFTRange
        {
            get { return this.freqFFTRange; }
            set
            {
                // Changing the FFT range changes what FreqAxisXMax and FreqAxisXMin return, but it
                // raises no notification for them.
                if (freqFFTRange != value || isAllMode)
                {
                    freqFFTRange = value;
                    RaisePropertyChanged(() => this.FreqFFTRange);
                }
            }
        }
        private FreqFFTRange freqFFTRange;

        /// <summary>
        /// 周波数軸X最大値（マニュアル時のみ有効）
        /// </summary>
        public double FreqAxisXMax
        {
            get 
            { 
                // Outside Manual, NaN is returned while the stored limit is kept, so switching
                // back to Manual brings the limit back.
                if(freqFFTRange != FreqFFTRange.Manual)
                    return double.NaN;
                    
                return this.freqAxisXMax; 
            }
            set
            {
                // Setting works in any FFT range mode; only reading is gated.
                if (freqAxisXMax != value || isAllMode)
                {
                    freqAxisXMax = value;
                    RaisePropertyChanged(() => this.FreqAxisXMax);
                }
            }
        }
        private double freqAxisXMax;

        /// <summary>
        /// 周波数軸X最小値（マニュアル時のみ有効）
        /// </summary>
        public double FreqAxisXMin
        {
            get 
            {
                // Same gate as FreqAxisXMax.
                if (freqFFTRange != FreqFFTRange.Manual)
                    return double.NaN;
                return this.freqAxisXMin; 
            }
            set
            {
                if (freqAxisXMin != value || isAllMode)
                {
                    freqAxisXMin = value;
                    RaisePropertyChanged(() => this.FreqAxisXMin);
                }
            }
        }
        private double freqAxisXMin;

        /// <summary>
        /// 周波数軸のLin/Log表示設定
        /// </summary>
        public bool IsFreqAxisLogDisplay
        {
            get { return this.isFreqAxisLogDisplay; }
            set
            {
                if (isFreqAxisLogDisplay != value || isAllMode)
                {
                    isFreqAxisLogDisplay = value;
                    RaisePropertyChanged(() => this.IsFreqAxisLogDisplay);
                }
            }
        }
        private bool isFreqAxisLogDisplay;

        /// <summary>
        /// 周波数解析の種類
        /// </summary>
        public FreqAnalysisType FreqAnalysisType
        {
            // This and TimeAnalysisType are auto properties: they raise no notification,
            // ToXElement does not write them, and neither Load copies them.
            get;
            set;
        }

        /// <summary>
        /// 時間解析の種類
        /// </summary>
        public TimeAnalysisType TimeAnalysisType
        {
            get;
            set;
        }

        /// <summary>
        /// XElement化してXMLに出力
        /// </summary>
        public object ToXElement()
        {
            // Values are taken through the getters, so the effective time dB flag is written, and
            // outside Manual the X limits are written as NaN. The analysis types and IsAllMode are
            // not saved.
            var prmXMLConnect =
                new XElement("Axis",
                new XElement("TimeAxisYUnit", this.TimeAxisYUnit),
                new XElement("TimeAxisYScale", this.TimeAxisYScale),
                new XElement("TimeAxisYMax", this.TimeAxisYMax),
                new XElement("TimeAxisYMin", this.TimeAxisYMin),
                new XElement("IsTimeAxisDBDisplay", this.IsTimeAxisDBDisplay),
                new XElement("FreqAxisYScale", this.FreqAxisYScale),
                new XElement("FreqAxisYMax", this.FreqAxisYMax),
                new XElement("FreqAxisYMin", this.FreqAxisYMin),
                new XElement("IsFreqAxisDBDisplay", this.IsFreqAxisDBDisplay),
                new XElement("FreqOCTRange", this.FreqOCTRange),
                new XElement("FreqFFTRange", this.FreqFFTRange),
                new XElement("FreqAxisXMax", this.FreqAxisXMax),
                new XElement("FreqAxisXMin", this.FreqAxisXMin),
                new XElement("IsFreqAxisLogDisplay", this.IsFreqAxisLogDisplay)
                );

            // Returned as object, so it must be cast back to XElement before it can be used as
            // XML.
            return prmXMLConnect;
        }

        /// <summary>
        /// XMLから値を反映
        /// </summary>
        public void Load(XDocument xml)
        {
            // Every path must exist, because XPathSelectElement returns null for a missing element
            // and reading Value then throws. Each assignment goes through its setter, so changed
            // values raise notifications one by one.
            TimeAxisYUnit = xml.XPathSelectElement("//Root/Axis/TimeAxisYUnit").Value;
            TimeAxisYScale = xml.XPathSelectElement("//Root/Axis/TimeAxisYScale").Value.EnumParse<AxisScale>();
            TimeAxisYMax = xml.XPathSelectElement("//Root/Axis/TimeAxisYMax").Value.ParseDouble();
            TimeAxisYMin = xml.XPathSelectElement("//Root/Axis/TimeAxisYMin").Value.ParseDouble();
            // bool.Parse accepts only True or False, ignoring case and surrounding white space,
            // and throws on anything else.
            IsTimeAxisDBDisplay = bool.Parse(xml.XPathSelectElement("//Root/Axis/IsTimeAxisDBDisplay").Value);
            FreqAxisYScale = xml.XPathSelectElement("//Root/Axis/FreqAxisYScale").Value.EnumParse<AxisScale>();
            FreqAxisYMax = xml.XPathSelectElement("//Root/Axis/FreqAxisYMax").Value.ParseDouble();
            FreqAxisYMin = xml.XPathSelectElement("//Root/Axis/FreqAxisYMin").Value.ParseDouble();
            IsFreqAxisDBDisplay = bool.Parse(xml.XPathSelectElement("//Root/Axis/IsFreqAxisDBDisplay").Value);
            FreqOCTRange = xml.XPathSelectElement("//Root/Axis/FreqOCTRange").Value.EnumParse<FreqOCTRange>();
            FreqFFTRange = xml.XPathSelectElement("//Root/Axis/FreqFFTRange").Value.EnumParse<FreqFFTRange>();
            FreqAxisXMax = xml.XPathSelectElement("//Root/Axis/FreqAxisXMax").Value.ParseDouble();
            FreqAxisXMin = xml.XPathSelectElement("//Root/Axis/FreqAxisXMin").Value.ParseDouble();
            IsFreqAxisLogDisplay = bool.Parse(xml.XPathSelectElement("//Root/Axis/IsFreqAxisLogDisplay").Value);
        }

        /// <summary>
        /// Copies through the source's getters, so derived values are stored as plain data here.
        /// For example, a BandLevel source with only the frequency dB flag set gives a stored time
        /// dB flag of true. IsAllMode and the analysis types are left as they are.
        /// </summary>
        public void Load(IAxisParameter source)
        {
            this.TimeAxisYUnit = source.TimeAxisYUnit;
            this.TimeAxisYScale = source.TimeAxisYScale;
            this.TimeAxisYMax = source.TimeAxisYMax;
            this.TimeAxisYMin = source.TimeAxisYMin;
            this.IsTimeAxisDBDisplay = source.IsTimeAxisDBDisplay;
            this.FreqAxisYScale = source.FreqAxisYScale;
            this.FreqAxisYMax = source.FreqAxisYMax;
            this.FreqAxisYMin = source.FreqAxisYMin;
            this.IsFreqAxisDBDisplay = source.IsFreqAxisDBDisplay;
            this.FreqOCTRange = source.FreqOCTRange;
            this.FreqFFTRange = source.FreqFFTRange;
            // A non-Manual source gives NaN here, which replaces any stored limit.
            this.FreqAxisXMax = source.FreqAxisXMax;
            this.FreqAxisXMin = source.FreqAxisXMin;
            this.IsFreqAxisLogDisplay = source.IsFreqAxisLogDisplay;
        }

        /// <summary>
        /// Defaults are applied through the setters while IsAllMode is still false. The NaN limits
        /// are stored because NaN never equals the field's initial zero.
        /// </summary>
        public AxisParameter(IAnalysisParameter anal)
        {
            this.TimeAxisYUnit = "WAVE";
            this.TimeAxisYScale = AxisScale.Auto;
            this.TimeAxisYMax = double.NaN;
            this.TimeAxisYMin = double.NaN;
            this.IsTimeAxisDBDisplay = false;
            this.FreqAxisYScale = AxisScale.Auto;
            this.FreqAxisYMax = double.NaN;
            this.FreqAxisYMin = double.NaN;
            this.IsFreqAxisDBDisplay = false;
            // Both frequency ranges start at All, so the X limit getters read NaN until
            // FreqFFTRange is set to Manual.
            this.FreqOCTRange = Parameters.FreqOCTRange.All;
            this.FreqFFTRange = Parameters.FreqFFTRange.All;
            this.FreqAxisXMax = double.NaN;
            this.FreqAxisXMin = double.NaN;
            this.IsFreqAxisLogDisplay = false;

            // The analysis types are read from anal only here; nothing else in this class reads
            // anal again.
            this.FreqAnalysisType = anal.FreqAnalysisType;
            this.TimeAnalysisType = anal.TimeAnalysisType;
        }
    }
}
