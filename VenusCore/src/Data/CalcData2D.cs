/*
 * Abstract base for calculated data read as a sequence, each item built by a caller function from
 * a tick and one double value.
 */
using System;
using System.Collections.Generic;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Data
{
    public abstract class CalcData2D : CalcData
    {
        public CalcData2D(ICalcParameter prm)
            : base(prm)
        { }

        public abstract IEnumerable<T> GetData<T>(int lv, ICalcOrder order, Func<long, double, T> conv);
    }
}
