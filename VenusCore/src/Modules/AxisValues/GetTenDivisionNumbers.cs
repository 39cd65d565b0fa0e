/*
 * Returns up to 11 ticks spaced by a power of ten chosen from the span, keeping those from min to
 * max; infinite or NaN input gives none.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.Modules.AxisValues
{
    /// <summary>
    /// 10点で表示する為の軸値リストを取得するクラス
    /// </summary>
    class GetTenDivisionNumbers : IGetNumbers
    {
        /// <summary>
        /// 軸値のリストを取得します
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="maxLineCount"></param>
        /// <returns></returns>
        public IEnumerable<double> GetNumbers(double min, double max, int maxLineCount)
        {
            if (double.IsInfinity(min) || double.IsInfinity(max) || double.IsNaN(min) || double.IsNaN(max))
            {
                return Enumerable.Empty<double>();
            }

            var n = 0.001;

            var range = max - min;

            // n becomes the first power of ten from 0.001 up that reaches the span, then steps
            // down once, so a span of 44 gives 10.
            for (; n < range; n *= 10);

            n = n / 10;

            // 始点をn*10で割り切れる値にする
            var startPos = min - (min % (n * 10));
            // % keeps the sign, so min -37 first gives 0, which is then lowered to -100.
            if (startPos > min) startPos -= n * 10;

            double[] list = null;

            // 目盛りを取得する
            list = Enumerable.Range(0, 11).Select(x => startPos + x * n).Where(x => x >= min && x <= max).ToArray();

            // Example: min 3 and max 47 give ticks 10, 20, 30 and 40.
            return list;
        }
    }
}
