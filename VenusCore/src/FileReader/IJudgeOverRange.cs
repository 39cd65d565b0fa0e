/*
 * Internal check on whether a sequence of double values is over range.
 */
using System.Collections.Generic;

namespace VenusCore.Gears.FileReader
{
    interface IJudgeOverRange
    {
        bool IsOver(IEnumerable<double> data);
    }
}
