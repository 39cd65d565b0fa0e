/*
 * Generates numbers for a min/max span, given a maximum line count.
 */
using System.Collections.Generic;

namespace VenusCore.Gears.Modules.AxisValues
{
    public interface IGetNumbers
    {
        IEnumerable<double> GetNumbers(double min, double max, int maxLineCount);
    }
}
