/*
 * Builds axis tick values. It asks a number source for view-space values between the range's
 * minimum and maximum view values, passing 5, and then pairs each value with its real value from
 * the converter. The result is lazy, so the conversion runs only when the sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.Modules.AxisValues
{
    public class AxisValueFactory : IAxisValueFactory
    {
        private Func<double, double> toRealConverter;
        private IGetNumbers getNumbers;

        public AxisValueFactory(IGetNumbers getNumbers, Func<double, double> toRealConverter)
        {
            this.getNumbers = getNumbers;
            this.toRealConverter = toRealConverter;
        }

        public IEnumerable<IAxisValue> Make(IAxisRange<IAxisValue> range)
        {
            var numbers = this.getNumbers.GetNumbers(range.Min.ViewValue, range.Max.ViewValue, 5);
            return numbers.Select(vv => new {vv = vv, rv = this.toRealConverter(vv) })
                          .Select(a => new AxisValue() { RealValue = a.rv, ViewValue = a.vv });
        }
    }
}
