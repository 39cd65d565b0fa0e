/*
 * BandData is jagged: each outer index holds its own TPoint series.
 */
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.ContextMaker.Oct.Interface
{
    public interface IOctTimeContext
    {
        TPoint[][] BandData { get; set; }
        double[] Freq { get; set; }
    }
}
