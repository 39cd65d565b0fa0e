/*
 * Describes a calculation request: input files, read mode and a settable start/end range. The
 * approach-zone variant adds a read-only tick span.
 */
using VenusCore.Gears.Project;
using System.Collections.Generic;

namespace VenusCore.Gears.Calc.Interface
{
    public interface ICalcOrder
    {
        IEnumerable<string> Files { get; }

        ReadMode ReadMode { get; }

        long Start { get; set; }
        long End { get; set; }
    }

    public interface IApproachZoneCalcOrder : ICalcOrder
    {
        long ApproachTicks { get; }
    }
}
