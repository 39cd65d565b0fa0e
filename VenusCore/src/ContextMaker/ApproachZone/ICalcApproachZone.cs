/*
 * Computes a long from the calculation parameters, and wraps an ICalcOrder into an approach-zone
 * order.
 */
using VenusCore.Gears.Calc.Interface;

namespace VenusCore.Gears.ContextMaker.ApproachZone
{
    public interface ICalcApproachZone
    {
        long Get(ICalcParameter prm);
        IApproachZoneCalcOrder Apply(ICalcParameter prm, ICalcOrder order);
    }
}
