/*
 * Converts a stored calibration into display quantities: offset voltage, reference value, unit,
 * and a sensitivity figure in a unit chosen by name; it also picks AC or DC from a device and an
 * input-type string. The class holds no state. GetSensitivityValue asks GetSensitivityFunc for a
 * converter matching the unit name and applies it to ValuePerVolt.
 */
namespace VenusCore.Gears.Calibrator
{
    using System;
    using VenusCore.Gears.Parameters;

    /// <summary>
    /// 校正値算出
    /// </summary>
    public class CalibrationValuesCalculator : ICalibrationValuesCalculator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationValuesCalculator"/> class.
        /// </summary>
        public CalibrationValuesCalculator()
        {
        }

        /// <summary>
        /// オフセット用の電圧を返します。
        /// </summary>
        /// <param name="calibration">Calibration値。</param>
        /// <returns>オフセット用の電圧</returns>
        public double? GetOffsetVoltage(ICalibration calibration)
        {
            double? result = default(double?);

            // The offset is expressed in volts by dividing the negated offset by the per-volt
            // value, e.g. OffsetValue 0.5 and ValuePerVolt 2 give -0.25.
            double x = (-calibration.OffsetValue / calibration.ValuePerVolt);
            // An exactly zero result, such as from a zero offset, is reported as null rather than
            // 0.
            if (x != 0)
            {
                result = x;
            }

            return result;
        }

        /// <summary>
        /// 基準校正値を取得します。
        /// </summary>
        /// <param name="calibration">Calibration値。</param>
        /// <returns>基準校正値</returns>
        public double GetReferenceValue(ICalibration calibration)
        {
            return calibration.DBRef;
        }

        /// <summary>
        /// 感度単位による校正値を取得します。
        /// </summary>
        /// <param name="sensitivityUnit">感度の単位</param>
        /// <param name="calibration">Calibration値。</param>
        /// <returns>校正値</returns>
        public double GetSensitivityValue(string sensitivityUnit, ICalibration calibration)
        {
            var func = this.GetSensitivityFunc(sensitivityUnit);
            return func(calibration.ValuePerVolt);
        }

        private Func<double, double> GetSensitivityFunc(string sensitivityUnit)
        {
            Func<double, double> result = x => 0;

            // Names are compared case-sensitively against the two constants; any name matching
            // neither falls through to the plain reciprocal.
            if (string.Compare(sensitivityUnit, UpdateCalibrationHelper.SensitivityUnitCaseOfdB) == 0)
            {
                result = this.Get1VPA;
            }
            else if (string.Compare(sensitivityUnit, UpdateCalibrationHelper.SensitivityUnitCaseOfVolt) == 0)
            {
                result = this.GetMvMS2;
            }
            else
            {
                result = this.GetVCaribration;
            }

            return result;
        }

        private double GetVCaribration(double valuePerVolt)
        {
            return 1.0 / valuePerVolt;
        }

        private double GetMvMS2(double valuePerVolt)
        {
            // For example, ValuePerVolt 4 gives 1000 / 4 = 250.
            return 1000.0 / valuePerVolt;
        }

        /// <summary>
        /// 1V/Pa単位による感度を取得します。
        /// </summary>
        /// <param name="valuePerVolt">1Vあたりの校正値</param>
        /// <returns>1V/Pa単位による感度</returns>
        private double Get1VPA(double valuePerVolt)
        {
            // Expresses the reciprocal in decibels, e.g. ValuePerVolt 10 gives 20 * log10(0.1) =
            // -20.
            return 20.0 * Math.Log10(1 / valuePerVolt);
        }

        /// <summary>
        /// 信号ソースから出力モードを取得します。
        /// </summary>
        ///  <param name="device">計測装置の種類。</param>
        /// <param name="inputType">入力モード。</param>
        /// <returns>出力モード</returns>
        public SignalType GetSignalType(SignalDevice? device, string inputType)
        {
            SignalType result = SignalType.AC;

            // AC is the default; only a NoiseMeter device with a non-empty input type can switch
            // the result to DC.
            if (device == SignalDevice.NoiseMeter && !string.IsNullOrEmpty(inputType))
            {
                // AC is tested first, so a string containing both, such as "AC/DC", yields AC, and
                // one containing neither keeps AC.
                if (inputType.Trim().Contains("AC"))
                {
                    // 選択されたタイプがAC
                    result = SignalType.AC;
                }
                else if (inputType.Trim().Contains("DC"))
                {
                    // 選択されたタイプがDC
                    result = SignalType.DC;
                }
            }

            return result;
        }

        /// <summary>
        /// ユニットを取得します。
        /// </summary>
        /// <param name="calibration">Calibration値。</param>
        /// <returns>ユニット</returns>
        public string GetUnit(ICalibration calibration)
        {
            return calibration.Unit;
        }

        /// <summary>
        /// 基準としたユニットを取得します。
        /// </summary>
        /// <param name="calibration">Calibration値。</param>
        /// <returns>基準としたユニット</returns>
        public string GetReferenceUnit(ICalibration calibration)
        {
            // Returns the same Unit as GetUnit.
            return calibration.Unit;
        }
    }
}
