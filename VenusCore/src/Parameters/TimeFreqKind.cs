/*
 * Two-member enum: Time has value 0, Feq has value 1.
 */
namespace VenusCore.Gears.Parameters
{
    public enum TimeFreqKind
    {
        Time,
        Feq
    }
}
