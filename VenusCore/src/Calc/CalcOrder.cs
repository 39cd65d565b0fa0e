/*
 * Holds one read request for a calculation: the files to read, the ReadMode, and the Start and End
 * positions, set through the constructor or one property at a time.
 */
using System.Collections.Generic;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Project;

namespace VenusCore.Gears.Calc
{
    public class CalcOrder:ICalcOrder
    {
        public CalcOrder() { }
        public CalcOrder(IEnumerable<string> files, ReadMode readMode,long start, long end) { Files = files;ReadMode = readMode; Start = start; End = end; }
        public IEnumerable<string> Files { get; set; }
        public ReadMode ReadMode { get; set; }
        public long Start { get; set; }
        public long End { get; set; }
    }
}
