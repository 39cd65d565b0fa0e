/*
 * The array form of the level statistics, with the same names as in ILevelCalcContext, plus line
 * and bar points and a frequency array.
 */
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.ContextMaker.Oct.Interface
{
    public interface IOctCalcContext
    {
        double[] leqValues { get; set; }
        double[] leValues { get; set; }
        double[] lpValues { get; set; }
        double[] lmaxValues { get; set; }
        double[] lminValues { get; set; }
        double[] ln1Values { get; set; }
        double[] ln2Values { get; set; }
        double[] ln3Values { get; set; }
        double[] ln4Values { get; set; }
        double[] ln5Values { get; set; }
        FPoint[] Line { get; set; }
        FPoint[] Bar { get; set; }
        double[] Freq { get; set; }
    }
}
