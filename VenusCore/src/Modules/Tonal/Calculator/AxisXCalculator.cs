/*
 * Computes the frequency axis for the tonal audibility display from the critical band of the
 * result. The grid interval is the band width rounded to 100. The range is the band edges rounded
 * to 100, widened by three intervals on each side, and then clamped between 0 and the highest
 * frequency that has a spectrum value. The extra labels are produced by stepping through that
 * range one interval at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VenusCore.Gears.Modules.AxisValues;
using VenusCore.Gears.Modules.Tonal.Models;

namespace VenusCore.Gears.Modules.Tonal.Calculator
{
    /// <summary>
    /// TブロックディスプレイのX軸（周波数領域）の範囲を計算するクラスです。
    /// </summary>
    public class AxisXCalculator : IRangeCalculator<ITonalAudibilityResultModel, ITonalAudibilityColorModel, IAxisValue>
    {
        /// <summary>
        /// 軸の範囲を計算します。
        /// </summary>
        /// <param name="arg1">純音可聴度計算結果。</param>
        /// <param name="arg2">色モデル。</param>
        /// <returns>軸の範囲。</returns>
        public IAxisRange<IAxisValue> CalcRange(ITonalAudibilityResultModel arg1, ITonalAudibilityColorModel arg2)
        {
            // Only records whose spectrum is not NaN count toward the upper limit.
            var freqMax = arg2.Records
                .Where(x => !Double.IsNaN(x.Spectrum))
                .Max(x => x.Freq);
            var tmin = arg1.CriticalBand.From;
            var tmax = arg1.CriticalBand.To;

            // 補助線のインターバルを取得
            var addLineInterval = this.CalcAdditionalLineInterval(arg1, arg2);
            // Math.Round uses banker's rounding, so 12.5 rounds to 12. Example: a band from 1030
            // to 1270 gives an interval of 200, a minimum of 1000 - 600 = 400 and a maximum of
            // 1300 + 600 = 1900.
            var min = Math.Round(tmin / 100.0) * 100.0 - addLineInterval.RealValue * 3;
            var max = Math.Round(tmax / 100.0) * 100.0 + addLineInterval.RealValue * 3;

            // 最小値と最大値の調整
            min = min < 0 ? 0 : min;
            // Clamps the range: a negative minimum becomes 0, and with a top frequency of 1500 the
            // 1900 above becomes 1500.
            max = max > freqMax ? freqMax : max;

            return new AxisRange<IAxisValue>
            {
                Min = new AxisValue
                {
                    RealValue = min,
                    ViewValue = min
                },
                Max = new AxisValue
                {
                    RealValue = max,
                    ViewValue = max
                }
            };
        }

        /// <summary>
        /// 補助線のインターバルを計算します。
        /// </summary>
        /// <param name="arg1">純音可聴度計算結果。</param>
        /// <param name="arg2">色モデル。</param>
        /// <returns>補助線のインターバル。</returns>
        public IAxisValue CalcAdditionalLineInterval(ITonalAudibilityResultModel arg1, ITonalAudibilityColorModel arg2)
        {
            var tmin = arg1.CriticalBand.From;
            var tmax = arg1.CriticalBand.To;
            // The band width is rounded to the nearest 100, so 240 gives 200, and a band narrower
            // than 50 gives 0.
            var value = Math.Round((tmax - tmin) / 100.0) * 100.0;

            return new AxisValue
            {
                RealValue = value,
                ViewValue = value
            };
        }

        /// <summary>
        /// 軸の追加ラベルを計算します。
        /// </summary>
        /// <param name="arg1">純音可聴度計算結果。</param>
        /// <param name="arg2">色モデル。</param>
        /// <returns>軸の追加ラベル。</returns>
        public IEnumerable<IAxisValue> CalcAdditionlLabels(ITonalAudibilityResultModel arg1, ITonalAudibilityColorModel arg2)
        {
            // 軸の範囲を計算
            var range = this.CalcRange(arg1, arg2);
            // 補助線のインターバルを取得
            var addLineInterval = this.CalcAdditionalLineInterval(arg1, arg2);

            // Labels start one interval above the minimum and stop before the maximum; with a
            // range of 400 to 1500 and an interval of 200 this yields 600, 800, 1000, 1200 and
            // 1400.
            for (var i = range.Min.RealValue + addLineInterval.RealValue;
                i < range.Max.RealValue;
                i += addLineInterval.RealValue)
            {
                yield return new AxisValue
                {
                    RealValue = i,
                    ViewValue = i
                };
            }
        }
    }
}
