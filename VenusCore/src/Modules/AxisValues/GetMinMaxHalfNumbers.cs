/*
 * Always returns three values and ignores maxLineCount: min 0 and max 100 give 0, 50 and 100.
 */
using System.Collections.Generic;

namespace VenusCore.Gears.Modules.AxisValues
{
    /// <summary>
    /// 最小値、中央値、最大値の3本の目盛り
    /// </summary>
    public class GetMinMaxHalfNumbers : IGetNumbers
    {
        public IEnumerable<double> GetNumbers(double min, double max, int maxLineCount)
        {
            return new[] { min, (min + max) / 2, max };
        }
    }
}
