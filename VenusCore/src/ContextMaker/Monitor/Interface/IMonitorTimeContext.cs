using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.ContextMaker.Monitor.Interface
{
    /// <summary>
    /// Read-only series for the monitor display.
    /// </summary>
    public interface IMonitorTimeContext
    {
        TPoint[] Data { get; }
    }
}
