/*
 * Produces axis tick values for a range. It asks IGetNumbers for view values between the range's
 * view bounds and pairs each one with a real value from the injected converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.Modules.AxisValues
{
    public class FFTLogAxisValueFactory : IAxisValueFactory
    {
        private Func<double, double> toRealConverter;
        private IGetNumbers getNumbers;

        public FFTLogAxisValueFactory(IGetNumbers getNumbers, Func<double, double> toRealConverter)
        {
            this.getNumbers = getNumbers;
            this.toRealConverter = toRealConverter;
        }

        public IEnumerable<IAxisValue> Make(IAxisRange<IAxisValue> range)
        {
            var roughValues = getNumbers.GetNumbers(range.Min.ViewValue, range.Max.ViewValue, 10);
            // The query is lazy, so toRealConverter runs again on every enumeration of the
            // returned sequence.
            return roughValues
                .Select(vv => new { vv = vv, rv = toRealConverter(vv) })
                .Select(a => new AxisValue { RealValue = a.rv, ViewValue = a.vv });
        }
    }
}
