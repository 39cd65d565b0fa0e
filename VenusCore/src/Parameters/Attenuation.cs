/*
 * Each value equals its dB figure, so (int)Attenuation.db18 is 18.
 */
namespace VenusCore.Gears.Parameters
{
    public enum Attenuation
    {
        None = 0, db6 = 6, db12 = 12, db18 = 18, db24 = 24
    }
}
