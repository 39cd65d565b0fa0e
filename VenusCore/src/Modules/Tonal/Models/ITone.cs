/*
 * A read-only frequency and value pair for one tone.
 */
namespace VenusCore.Gears.Modules.Tonal.Models
{
    public interface ITone
    {
        double Frequency { get; }
        double Value { get; }
    }
}
