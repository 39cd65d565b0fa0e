/*
 * Produces a sequence of axis values from a range made of axis values.
 */
using System.Collections.Generic;

namespace VenusCore.Gears.Modules.AxisValues
{
    public interface IAxisValueFactory
    {
        IEnumerable<IAxisValue> Make(IAxisRange<IAxisValue> range);    
    }
}
