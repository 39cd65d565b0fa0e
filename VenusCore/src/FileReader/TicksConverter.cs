/*
 * Converts between 100-ns tick times and sample indices at rate fs. In the relative overloads, a
 * time is split into a base value and an offset from it, each is converted and the results are
 * summed, so the isLeft choice applies only to the offset part. Each conversion first snaps to a
 * neighboring index whose time lies within one tick, and otherwise rounds up or down as requested.
 */
using System;
using System.Diagnostics.Contracts;

namespace VenusCore.Gears.FileReader
{
    public static class TicksConverter
    {
        /// <summary>
        /// Index = Ticks * (EventSamplingRate / EventRecordDataPoint) / 10000000.0
        /// </summary>
        public static long TicksToIndex(long ticks, double fs, bool isLeftIndex = false, long relativeTicks = 0)
        {
            // Only the offset part uses isLeftIndex, while the base part uses the rounding-down
            // rule.
            var relticks = ticks - relativeTicks;
            var index = TicksToIndex(relticks, fs, isLeftIndex);
            var relindex = TicksToIndex(relativeTicks, fs, false);

            var result = index + relindex;
            return result;
        }

        private static long TicksToIndex(long ticks, double fs, bool isLeftIndex)
        {
            // Take fs 1000, which gives unitTicks 10,000. Ticks 25,000 give rawIndex 2.5, and
            // neither neighbor lies within 1 tick, so the result is 3 with isLeftIndex and 2
            // without it. Ticks 29,999 lie within 1 tick of index 3 and yield 3 either way.
            double unitTicks = (1.0 / fs) * 10000000.0; // 1サンプルあたりのTick数

            // tickにより算出するサンプルは通常少数。切り上げ、切捨てで隣り合う整数Tickへの補正を試みる。
            var rawIndex = ticks / unitTicks;
            var upperIndex = (long)Math.Ceiling(rawIndex);
            var lowerIndex = (long)Math.Floor(rawIndex);

            // 対象のTickと補正後Tickの差が浮動小数点数の演算誤差で生じるズレ(1Tick)である場合は、補正後Tickを採用する。
            // いずれでもない場合はLeftFlagにより切り上げ or 切り捨てる。
            var retval = ticks
                .ToGuards()
                .When((x) => Math.Abs(x - upperIndex * unitTicks) <= 1f, upperIndex)
                .When((x) => Math.Abs(x - lowerIndex * unitTicks) <= 1f, lowerIndex)
                .When((_) => isLeftIndex, upperIndex)
                .Return(lowerIndex);

            return retval;
        }

        /// <summary>
        /// Ticks = Index * (10000000.0 / EventSamplingRate) * EventRecordDataPoint
        /// </summary>
        public static long IndexToTicks(long index, double fs, bool isLeft = false, long relativeTicks = 0)
        {
            // 相対Indexのとき
            var relidx = TicksToIndex(relativeTicks, fs, false);

            // The base index is removed before converting and relativeTicks is added back, so an
            // index equal to the base maps exactly to relativeTicks.
            var ticks = IndexToTicks(index - relidx, fs, isLeft);

            return relativeTicks + ticks;
        }

        public static long IndexToTicks(long index, double fs, bool isLeft)
        {
            long ret = default(long);

            // For example, fs 3 and index 1 give 3,333,333.33 ticks, which becomes 3,333,334 when
            // isLeft and 3,333,333 otherwise.
            var rawTicks = index / fs * 10000000.0;
            if (isLeft)
            {
                ret = (long)Math.Ceiling(rawTicks);
            }
            else
            {
                ret = (long)Math.Floor(rawTicks);
            }

            return ret;
        }
    }
}
