/*
 * Carries a Parameter together with the calibration value for one auto-calibration request.
 */
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calibrator.AutoCalibrator
{
    public class AutoCalibrateOrder : IAutoCalibrateOrder
    {
        public Parameter Parameter { get; set; }

        public ICalibration CalibrationValue { get; set; }
    }
}
