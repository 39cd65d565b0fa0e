/*
 * Extends CalcData with a level-based GetData whose results conv builds from each long and two
 * double values.
 */
using System;
using System.Collections.Generic;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations;

namespace VenusCore.Gears.Data
{
    public abstract class CalcData3D : CalcData
    {
        public CalcData3D(ICalcParameter prm) : base(prm) { }

        public abstract IEnumerable<T> GetData<T>(int lv, ICalcOrder order, Func<long, double, double, T> conv);
    }
}
