/*
 * Builds a list of calibration orders from a sequence of parameters; the returned List can be
 * modified.
 */
using System.Collections.Generic;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calibrator.AutoCalibrator
{
    public interface IAutoCalibrateOrderFactory
    {
        List<IAutoCalibrateOrder> Make(IEnumerable<Parameter> Parameter);
    }
}
