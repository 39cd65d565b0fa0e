/*
 * CursorData is nullable, so check HasValue before reading Value.
 */
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.ContextMaker.Linear.Interface
{
    public interface ILinearCursorContext
    {
        TPoint? CursorData { get; set; }
    }
}
