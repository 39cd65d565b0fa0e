/*
 * Internal: returns an int over-range result for a reader, a channel and a Parameter.
 */
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.FileReader
{
    interface IOverRangeChecker
    {
        int GetOverRange(WavFileReader r, int orgCh, Parameter p);
    }
}
