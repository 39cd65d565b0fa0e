/*
 * The FFT statistic choice, Lin (0) or Max (1), held in StatsTypeFft.
 */
namespace VenusCore.Gears.Parameters
{
    public enum CalcTypeFft
    {
        Lin, 
        Max
    }
}
