/*
 * CursorData is nullable, so check HasValue before reading Value.
 */
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.ContextMaker.Level.Interface
{
    public interface ILevelCursorContext
    {
        TPoint? CursorData { get; set; }

    }
}
