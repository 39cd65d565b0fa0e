/*
 * Chooses one axis value factory from the axis type, once, in the constructor, and forwards every
 * Make call to it. dBWave gets a factory that uses both converters, MinMaxHalf uses min/max-half
 * numbers, and FFTLog uses a log factory over ten-division numbers. Any other type falls back to
 * the fluent-feeling number source. toViewConverter is used only by the dBWave branch.
 */
using System;
using VenusCore.Gears.Modules.AxisValues;
using Haskellable.Code;
using System.Collections.Generic;

namespace VenusCore.Gears.Modules.AxisValues
{
    public class AxisValueFactoryFacade : IAxisValueFactory
    {
        private IAxisValueFactory factory;
        public AxisValueFactoryFacade(Func<double, double> toRealConverter, Func<double, double> toViewConverter, AxisValueFactoryType axisType)
        {
            this.factory = axisType.ToGuards().When(t => t == AxisValueFactoryType.dBWave,
                                           _ => (IAxisValueFactory)new dBWaveAxisValueFactory(toRealConverter, toViewConverter))
                                           .When(t => t == AxisValueFactoryType.MinMaxHalf,
                                           _ => new AxisValueFactory(new GetMinMaxHalfNumbers(), toRealConverter))
                                           .When(t => t == AxisValueFactoryType.FFTLog,
                                           _ => new FFTLogAxisValueFactory(new GetTenDivisionNumbers(), toRealConverter))
                                           .Return(_ => new AxisValueFactory(new GetNumbersInFluentFeeling(), toRealConverter));
        }

        public IEnumerable<IAxisValue> Make(IAxisRange<IAxisValue> range)
        {
            return factory.Make(range);
        }
    }
}
