/*
 * Octave results at the cursor; Line and Bar are settable but Freq is read-only.
 */
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.ContextMaker.Oct.Interface
{
    public interface IOctCursorContext
    {
        FPoint[] Line { get; set; }
        FPoint[] Bar { get; set; }
        double[] Freq { get; }

    }
}
