/*
 * Three source forms, Wave, Level and FFT, valued 0, 1 and 2.
 */
namespace VenusCore.Gears.Calibrator
{
    public enum From
    {
        Wave,
        Level,
        FFT
    }
}
