/*
 * Holds FFT results as replaceable arrays: three double series, bar and line point sets, and the
 * frequency axis.
 */
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.ContextMaker.FFT.Interface
{
    public interface IFFTCalcContext
    {
        double[] Inst { get; set; }
        double[] Max { get; set; }
        double[] Ave { get; set; }
        FPoint[] Bar { get; set; }
        FPoint[] Line { get; set; }
        double[] Freq { get; set; }

    }
}
