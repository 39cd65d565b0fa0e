/*
 * Holds one scalar double per level statistic, using the same names as the octave per-band arrays,
 * with five slots ln1 to ln5 for level statistics.
 */
namespace VenusCore.Gears.ContextMaker.Level.Interface
{
    public interface ILevelCalcContext
    {
        double leqValues { get; set; }
        double leValues { get; set; }
        double lpValues { get; set; }
        double lmaxValues { get; set; }
        double lminValues { get; set; }
        double ln1Values { get; set; }
        double ln2Values { get; set; }
        double ln3Values { get; set; }
        double ln4Values { get; set; }
        double ln5Values { get; set; }

    }
}
