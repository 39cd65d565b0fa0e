using System.ComponentModel;
using System.Xml.Linq;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 校正値Parameter
    /// </summary>
    public interface ICalibrationParameter : INotifyPropertyChanged
    {
        #region XMLテンプレートに保存する
        /// <summary>
        /// 設定値で保存する内容のXElementを取得する
        /// </summary>
        /// <returns>Xml文章</returns>
        XElement ToXElement();

        /// <summary>
        ///  設定値で保存している内容から登録する
        /// </summary>
        /// <param name="source">読み込みするオブジェクト</param>
        void Load(ICalibrationParameter source);

        /// <summary>
        ///  設定値で保存している内容から登録する
        /// </summary>
        /// <param name="xml">読み込みするXML文章</param>
        void Load(XDocument xml);
        #endregion

        #region Display
        /// <summary>
        /// 一括表示使うかを取得または設定する
        /// </summary>
        bool IsAllMode { get; set; }
        #endregion

        #region Sensor
        /// <summary>
        /// Sensor Device
        /// </summary>
        SignalDevice? Device { get; set; }

        /// <summary>
        /// CalibrationType
        /// </summary>
        CalibrationType CalibrationType { get; set; }

        /// <summary>
        /// SignalType
        /// </summary>
        SignalType SignalType { get; set; }

        /// <summary>
        /// Unit
        /// </summary>
        string Unit { get; set; }

        /// <summary>
        /// CalibrationValue;
        /// </summary>
        double CalibrationValue { get; set; }

        /// <summary>
        /// CalibrationUnit
        /// </summary>
        string CalibrationUnit { get; set; }

        /// <summary>
        /// SensitivityValue
        /// </summary>
        double SensitivityValue { get; set; }

        /// <summary>
        /// SensitivityUnit
        /// </summary>
        string SensitivityUnit { get; set; }

        /// <summary>
        /// ReferenceValue
        /// </summary>
        double ReferenceValue { get; set; }

        /// <summary>
        /// ReferenceUnit
        /// </summary>
        string ReferenceUnit { get; set; }

        /// <summary>
        /// OffsetVoltage
        /// </summary>
        double? OffsetVoltage { get; set; }

        /// <summary>
        /// CalibrationRange
        /// </summary>
        int? CalibratinRange { get; set; }

        /// <summary>
        /// MeasureRange
        /// </summary>
        int? MeasuredRange { get; set; }

        /// <summary>
        /// 校正の平均値
        /// </summary>
        double AValueAve { get; set; }

        /// <summary>
        /// 校正のRMS値
        /// </summary>
        double AValueRms { get; set; }

        /// <summary>
        /// 校正範囲
        /// </summary>
        ICalibrationRangeObject Range { get; set; }
        #endregion
    }
}
