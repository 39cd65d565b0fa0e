/*
 * Couples a Parameter with an ICalibration value; both are exposed read-only.
 */
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calibrator.AutoCalibrator
{
    public interface IAutoCalibrateOrder
    {
        Parameter Parameter { get; }
        ICalibration CalibrationValue { get; }
    }
}
