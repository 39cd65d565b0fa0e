/*
 * Converts a plain double range into a range made of axis values.
 */
using System;

namespace VenusCore.Gears.Modules.AxisValues
{
    public interface IConvertRange
    {
        IAxisRange<IAxisValue> Convert(IAxisRange<double> range);
    }
}
