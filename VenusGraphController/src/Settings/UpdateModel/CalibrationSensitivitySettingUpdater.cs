/*
 * Fills the calibration section of a settings panel's template view from a template parameter's
 * calibration values, taking every figure from the calculator given at construction. The unit and
 * the sensitivity unit label are recomputed only when the view's GV analysis is off. When it is
 * on, the existing sensitivity unit is kept and is still used to compute the sensitivity value.
 */
using VenusCore.FileReader;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Parameters;

namespace VenusGraphController.UserControllers.Settings.UpdateModel
{
    /// <summary>
    /// 校正感度設定パネルアップデータクラス
    /// </summary>
    public class CalibrationSensitivitySettingUpdater
    {
        /// <summary>
        /// 校正計算機
        /// </summary>
        private ICalibrationValuesCalculator calculator;

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        /// <param name="calculator">校正計算機</param>
        public CalibrationSensitivitySettingUpdater(ICalibrationValuesCalculator calculator)
        {
            // The calculator supplies every value this class writes to the panel.
            this.calculator = calculator;
        }

        /// <summary>
        /// 値をパネルにセットする
        /// </summary>
        /// <param name="panel">校正・設定パネル</param>
        /// <param name="xml">XMLファイル読み込み</param>
        public void RefValueToPanel(CalibrationSensitivitySetting panel, XMLFileRead xml, Parameter param)
        {
            // Both param and the panel's view must be Template instances, or the casts throw
            // InvalidCastException.
            ICalibration calibration = ((Template)param).CalibrationValue;
            //1.30版 パネルの設定値です。
            if (!((Template)panel.Setting.View).GvAnalysis.IsEnabled)
            {
                ((Template)panel.Setting.View).Calibration.Unit
                    = calculator.GetUnit(calibration);

                ((Template)panel.Setting.View).Calibration.SensitivityUnit
                    = xml.GetXMLString("RESOURCE_BASIC_VALUE_V_CARIBRATION", true)
                    + ((Template)panel.Setting.View).Calibration.Unit;
            }
            ((Template)panel.Setting.View).Calibration.SensitivityValue
                = calculator.GetSensitivityValue(
                ((Template)panel.Setting.View).Calibration.SensitivityUnit, calibration);

            ((Template)panel.Setting.View).Calibration.ReferenceValue
                = calculator.GetReferenceValue(calibration);

            ((Template)panel.Setting.View).Calibration.ReferenceUnit
                = calculator.GetReferenceUnit(calibration);

            ((Template)panel.Setting.View).Calibration.OffsetVoltage
                = calculator.GetOffsetVoltage(calibration);
        }
    }
}
