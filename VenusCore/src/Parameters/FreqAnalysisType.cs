/*
 * The choices None, OCT and FFT, valued 0 to 2, are held in FreqAnalyzeType.
 */
namespace VenusCore.Gears.Parameters
{
    public enum FreqAnalysisType
    {
        None, OCT, FFT
    }
}
