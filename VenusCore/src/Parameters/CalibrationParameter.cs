/*
 * Holds calibration settings as notifying properties. It can write them to a Calibration XML
 * element, read them back from //Root/Calibration, or copy them from another
 * ICalibrationParameter. Every setter goes through Set, so Load raises PropertyChanged once for
 * each value that changes, or for every value when IsAllMode is true. Range lives only in memory:
 * ToXElement and Load(XDocument) skip it, while Load(ICalibrationParameter) copies it.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using Microsoft.Practices.Prism.ViewModel;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 校正設定（センサ感度または校正信号）。Parameter.UpdateCalibration がこれから CalibrationValue を求める。
    /// Setters only notify on a change, unless IsAllMode is set.
    /// </summary>
    public class CalibrationParameter : NotificationObject, ICalibrationParameter
    {
        private SignalDevice? device;
        /// <summary>
        /// Defaults apply until a Load runs: Sensitivity calibration, an AC signal,
        /// Calibration.DEF_UNIT as the unit, a sensitivity of 1 V per unit, and DEF_DBREF as the
        /// reference.
        /// </summary>
        private CalibrationType calibrationType = CalibrationType.Sensitivity;
        private SignalType signalType = SignalType.AC;
        private string unit = Parameters.Calibration.DEF_UNIT;
        private double calibrationValue;
        private string calibrationUnit = Parameters.Calibration.DEF_UNIT;
        private double sensitivityValue = 1;
        private string sensitivityUnit = "V/" + Parameters.Calibration.DEF_UNIT;
        private double referenceValue = Parameters.Calibration.DEF_DBREF;
        private string referenceUnit = Parameters.Calibration.DEF_UNIT;
        /// <summary>
        /// These three are nullable; ToXElement writes a null as an empty element.
        /// </summary>
        private double? offsetVoltage;
        private int? calibratinRange;
        private int? measuredRange;
        private double aValueAve;
        private double aValueRms;
        private ICalibrationRangeObject range;

        /// <summary>
        /// When true, every assignment stores the value and notifies even if it equals the current
        /// one.
        /// </summary>
        public bool IsAllMode { get; set; }

        public SignalDevice? Device { get { return device; } set { Set(ref device, value, "Device"); } }
        public CalibrationType CalibrationType { get { return calibrationType; } set { Set(ref calibrationType, value, "CalibrationType"); } }
        public SignalType SignalType { get { return signalType; } set { Set(ref signalType, value, "SignalType"); } }
        public string Unit { get { return unit; } set { Set(ref unit, value, "Unit"); } }
        public double CalibrationValue { get { return calibrationValue; } set { Set(ref calibrationValue, value, "CalibrationValue"); } }
        public string CalibrationUnit { get { return calibrationUnit; } set { Set(ref calibrationUnit, value, "CalibrationUnit"); } }
        public double SensitivityValue { get { return sensitivityValue; } set { Set(ref sensitivityValue, value, "SensitivityValue"); } }
        public string SensitivityUnit { get { return sensitivityUnit; } set { Set(ref sensitivityUnit, value, "SensitivityUnit"); } }
        public double ReferenceValue { get { return referenceValue; } set { Set(ref referenceValue, value, "ReferenceValue"); } }
        public string ReferenceUnit { get { return referenceUnit; } set { Set(ref referenceUnit, value, "ReferenceUnit"); } }
        public double? OffsetVoltage { get { return offsetVoltage; } set { Set(ref offsetVoltage, value, "OffsetVoltage"); } }
        public int? CalibratinRange { get { return calibratinRange; } set { Set(ref calibratinRange, value, "CalibratinRange"); } }
        public int? MeasuredRange { get { return measuredRange; } set { Set(ref measuredRange, value, "MeasuredRange"); } }
        public double AValueAve { get { return aValueAve; } set { Set(ref aValueAve, value, "AValueAve"); } }
        public double AValueRms { get { return aValueRms; } set { Set(ref aValueRms, value, "AValueRms"); } }
        public ICalibrationRangeObject Range { get { return range; } set { Set(ref range, value, "Range"); } }

        /// <summary>
        /// Static Equals compares boxed values and handles nulls, so setting SensitivityValue to 1
        /// when it is already 1 stores and raises nothing unless IsAllMode is true.
        /// </summary>
        private void Set<T>(ref T field, T value, string name)
        {
            if (!Equals(field, value) || IsAllMode)
            {
                field = value;
                // The name passed in must match the property name exactly, or listeners watching
                // that property are not notified.
                RaisePropertyChanged(name);
            }
        }

        /// <summary>
        /// XElement化してXMLに出力（Range は保存しない）
        /// </summary>
        public XElement ToXElement()
        {
            // Element names match the ones Load reads, so a saved element can be loaded back;
            // enums are written by name, and LINQ to XML writes numbers with XmlConvert.
            return new XElement("Calibration",
                new XElement("Device", this.Device),
                new XElement("CalibrationType", this.CalibrationType),
                new XElement("SignalType", this.SignalType),
                new XElement("Unit", this.Unit),
                new XElement("CalibrationValue", this.CalibrationValue),
                new XElement("CalibrationUnit", this.CalibrationUnit),
                new XElement("SensitivityValue", this.SensitivityValue),
                new XElement("SensitivityUnit", this.SensitivityUnit),
                new XElement("ReferenceValue", this.ReferenceValue),
                new XElement("ReferenceUnit", this.ReferenceUnit),
                new XElement("OffsetVoltage", this.OffsetVoltage),
                new XElement("CalibratinRange", this.CalibratinRange),
                new XElement("MeasuredRange", this.MeasuredRange),
                new XElement("AValueAve", this.AValueAve),
                new XElement("AValueRms", this.AValueRms));
        }

        /// <summary>
        /// XMLから値を反映
        /// </summary>
        public void Load(XDocument xml)
        {
            // Values are assigned one at a time through the setters, so listeners may see a partly
            // loaded state between notifications.
            Device = Value(xml, "Device").NullableParse<SignalDevice>(x => x.EnumParse<SignalDevice>());
            CalibrationType = Value(xml, "CalibrationType").EnumParse<CalibrationType>();
            SignalType = Value(xml, "SignalType").EnumParse<SignalType>();
            Unit = Value(xml, "Unit");
            CalibrationValue = Value(xml, "CalibrationValue").ParseDouble();
            CalibrationUnit = Value(xml, "CalibrationUnit");
            SensitivityValue = Value(xml, "SensitivityValue").ParseDouble();
            SensitivityUnit = Value(xml, "SensitivityUnit");
            ReferenceValue = Value(xml, "ReferenceValue").ParseDouble();
            ReferenceUnit = Value(xml, "ReferenceUnit");
            OffsetVoltage = Value(xml, "OffsetVoltage").NullableParse<double>(x => x.ParseDouble());
            CalibratinRange = Value(xml, "CalibratinRange").NullableParse<int>(x => int.Parse(x));
            MeasuredRange = Value(xml, "MeasuredRange").NullableParse<int>(x => int.Parse(x));
            AValueAve = Value(xml, "AValueAve").ParseDouble();
            AValueRms = Value(xml, "AValueRms").ParseDouble();
        }

        private static string Value(XDocument xml, string name)
        {
            // "//Root/Calibration" matches the first such path anywhere in the document. If an
            // element is missing, XPathSelectElement returns null and .Value throws
            // NullReferenceException, so all fifteen elements must be present.
            return xml.XPathSelectElement("//Root/Calibration/" + name).Value;
        }

        /// <summary>
        /// Copies every property in the same order as the XML load. Range is assigned by reference,
        /// so both objects share the same range object.
        /// </summary>
        public void Load(ICalibrationParameter source)
        {
            this.Device = source.Device;
            this.CalibrationType = source.CalibrationType;
            this.SignalType = source.SignalType;
            this.Unit = source.Unit;
            this.CalibrationValue = source.CalibrationValue;
            this.CalibrationUnit = source.CalibrationUnit;
            this.SensitivityValue = source.SensitivityValue;
            this.SensitivityUnit = source.SensitivityUnit;
            this.ReferenceValue = source.ReferenceValue;
            this.ReferenceUnit = source.ReferenceUnit;
            this.OffsetVoltage = source.OffsetVoltage;
            this.CalibratinRange = source.CalibratinRange;
            this.MeasuredRange = source.MeasuredRange;
            this.AValueAve = source.AValueAve;
            this.AValueRms = source.AValueRms;
            this.Range = source.Range;
        }
    }
}
