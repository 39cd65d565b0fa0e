/*
 * Exposes level results over time as a read-only TPoint array.
 */
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.ContextMaker.Level.Interface
{
    public interface ILevelTimeContext
    {
        TPoint[] Data { get; }
    }
}
