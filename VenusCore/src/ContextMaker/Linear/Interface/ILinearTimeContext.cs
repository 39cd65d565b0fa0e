/*
 * Holds linear results over time as a TPoint array that callers may replace.
 */
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.ContextMaker.Linear.Interface
{
    public interface ILinearTimeContext
    {
        TPoint[] Data { get; set; }
    }
}
