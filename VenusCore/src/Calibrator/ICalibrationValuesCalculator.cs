/*
 * Derives display values from an ICalibration: unit strings, a sensitivity, and a reference value
 * and unit. The offset voltage is nullable, so callers must handle null; the signal type comes
 * from a nullable device and an input-type string.
 */
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calibrator
{
    public interface ICalibrationValuesCalculator
    {
        SignalType GetSignalType(SignalDevice? device, string inputType);
        string GetUnit(ICalibration calibration);
        double GetSensitivityValue(string sensitivityUnit, ICalibration calibration);
        double GetReferenceValue(ICalibration calibration);
        string GetReferenceUnit(ICalibration calibration);
        double? GetOffsetVoltage(ICalibration calibration);
    }
}
