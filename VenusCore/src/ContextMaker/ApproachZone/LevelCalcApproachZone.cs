/*
 * Works out how long before a requested start the level calculation begins reading. Apply returns
 * a copy of the order with that span set as ApproachTicks.
 */
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.ContextMaker.ApproachZone
{
    public class LevelCalcApproachZone : ICalcApproachZone
    {
        public long Get(ICalcParameter prm)
        {
            var ratio = TimeWeightProcessAction.GetRatio(prm.SamplingRate, prm.TimeWeighting, prm.IsRawLevel, prm.GvIsEnabled);
            long approachTime = 30;
            // Thirty seconds of samples rounded down to a multiple of ratio, then converted to
            // ticks. For example, 48000 Hz with ratio 7 gives 1440000/7*7 = 1439998 samples.
            var fixedSampleCount = prm.SamplingRate * approachTime / ratio * ratio;
            return TicksConverter.IndexToTicks(fixedSampleCount, (double)prm.SamplingRate, true, 0);
        }

        public IApproachZoneCalcOrder Apply(ICalcParameter prm, ICalcOrder order)
        {
            long value = Get(prm);

            return new ApproachZoneCalcOrder
            {
                Start = order.Start,
                End = order.End,
                Files = order.Files,
                ReadMode = order.ReadMode,
                ApproachTicks = value,
            };
        }
    }
}
