/*
 * Stub approach-zone calculator. Get ignores its parameters and returns a fixed span of 300000000
 * ticks, and Apply copies an order into a new approach-zone order that carries that span.
 */
namespace VenusCore.Gears.ContextMaker.ApproachZone
{
    using VenusCore.Gears.Calc;
    using VenusCore.Gears.Calc.Interface;

    public class DummyCalcApproachZone : ICalcApproachZone
    {
        public long Get(ICalcParameter prm)
        {
            return 300000000L;
        }

        public IApproachZoneCalcOrder Apply(ICalcParameter prm, ICalcOrder order)
        {
            var approach = this.Get(prm);

            // The order's Files sequence is passed on by reference, not copied.
            return new ApproachZoneCalcOrder
            {
                Start = order.Start,
                End = order.End,
                Files = order.Files,
                ReadMode = order.ReadMode,
                ApproachTicks = approach
            };
        }
    }
}
