using System;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.Monitor.Interface;

namespace VenusCore.Gears.Contexts
{
    /// <summary>
    /// Dataビュアー用 Mode の Context
    /// </summary>
    public class MonitorContext : IMonitorTimeContext, IDisposable
    {
        /// <summary>
        /// Get or Set Dataビュアー用 Data
        /// </summary>
        public TPoint[] Data { get; set; }

        /// <summary>
        /// Dispose Dataビュアー用 Data only
        /// </summary>
        public void Dispose()
        {
            // Only the reference is dropped; nothing else is released here.
            Data = null;
        }
    }
}
