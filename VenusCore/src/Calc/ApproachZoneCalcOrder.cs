/*
 * Carries the settings for one approach-zone calculation: the source files, how they are read, a
 * Start–End span and an ApproachTicks value.
 */
namespace VenusCore.Gears.Calc
{
    using System.Collections.Generic;
    using VenusCore.Gears.Project;
    using VenusCore.Gears.Calc.Interface;

    public class ApproachZoneCalcOrder : IApproachZoneCalcOrder
    {
        public long ApproachTicks { get; set; }
        public IEnumerable<string> Files { get; set; }
        public ReadMode ReadMode { get; set; }
        public long Start { get; set; }
        public long End { get; set; }
    }
}
