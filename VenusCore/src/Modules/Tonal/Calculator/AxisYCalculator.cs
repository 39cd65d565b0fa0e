/*
 * Finds the Y-axis range from the spectrum levels of the records whose frequency lies inside the
 * given X range, widened outward to multiples of 10. The extra gridline interval is a fixed 10,
 * and labels are built by the factory from that same range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.Modules.AxisValues;
using VenusCore.Gears.Modules.Tonal.Models;

namespace VenusCore.Gears.Modules.Tonal.Calculator
{
    /// <summary>
    /// 純音可聴度グラフの縦軸（レベル）の範囲を、横軸範囲内のスペクトルから 10 dB 単位で求める。
    /// </summary>
    public class AxisYCalculator : IRangeCalculator<ITonalAudibilityColorModel, IAxisRange<IAxisValue>, IAxisValue>
    {
        /// <summary>
        /// Rounding step and gridline interval, in the spectrum's units.
        /// </summary>
        private const double STEP = 10.0;
        private IAxisValueFactory factory;

        public AxisYCalculator(IAxisValueFactory factory)
        {
            this.factory = factory;
        }

        public IAxisRange<IAxisValue> CalcRange(ITonalAudibilityColorModel arg1, IAxisRange<IAxisValue> arg2)
        {
            // Records outside the X range and NaN spectra are left out.
            var values = arg1.Records
                .Where(x => x.Freq >= arg2.Min.RealValue && x.Freq <= arg2.Max.RealValue && !double.IsNaN(x.Spectrum))
                .Select(x => x.Spectrum)
                .ToArray();
            // Min and max round outward: spectra from 23.4 to 67.1 give 20 to 70, and a value
            // already at 60 stays 60. If no record is left after filtering, Min throws
            // InvalidOperationException.
            var min = Math.Floor(values.Min() / STEP) * STEP;
            var max = Math.Ceiling(values.Max() / STEP) * STEP;
            return new AxisRange<IAxisValue>
            {
                Min = new AxisValue { RealValue = min, ViewValue = min },
                Max = new AxisValue { RealValue = max, ViewValue = max },
            };
        }

        public IAxisValue CalcAdditionalLineInterval(ITonalAudibilityColorModel arg1, IAxisRange<IAxisValue> arg2)
        {
            // The interval does not depend on the data.
            return new AxisValue { RealValue = STEP, ViewValue = STEP };
        }

        public IEnumerable<IAxisValue> CalcAdditionlLabels(ITonalAudibilityColorModel arg1, IAxisRange<IAxisValue> arg2)
        {
            // Labels come from the same range that CalcRange returns, so they line up with the
            // axis ends.
            return factory.Make(this.CalcRange(arg1, arg2));
        }
    }
}
