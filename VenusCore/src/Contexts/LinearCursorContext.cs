/*
 * Holds an optional TPoint cursor value for a linear cursor context and resets it to null when
 * disposed.
 */
using System;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.Linear.Interface;

namespace VenusCore.Gears.Contexts
{
    public class LinearCursorContext : ILinearCursorContext, IDisposable
    {
        public TPoint? CursorData { get; set; }
        
        public void Dispose()
        {
            this.CursorData = null;
        }
    }
}
