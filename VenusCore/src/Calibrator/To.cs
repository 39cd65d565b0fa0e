/*
 * Three target forms, Wave, Volt and EU, valued 0, 1 and 2.
 */
namespace VenusCore.Gears.Calibrator
{ 
    public enum To
    {
        Wave,
        Volt,
        EU
    }
}
