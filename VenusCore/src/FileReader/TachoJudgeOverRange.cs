/*
 * Flags tachometer data as over range when any value exceeds 600,000 RPM; an empty sequence is
 * never over range.
 */
namespace VenusCore.Gears.FileReader
{
    using System.Collections.Generic;
    using System.Linq;

    public class TachoJudgeOverRange : IJudgeOverRange
    {
        private const double RPM_OVER_RANGE = 600 * 1000; // RPM範囲上限値 600[kRPM]

        public bool IsOver(IEnumerable<double> data)
        {
            return data.Any(x => x > RPM_OVER_RANGE);
        }
    }
}
