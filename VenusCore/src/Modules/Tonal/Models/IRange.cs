/*
 * A read-only From/To pair; no ordering between the two ends is enforced.
 */
namespace VenusCore.Gears.Modules.Tonal.Models
{
    public interface IRange<T1>
    {
        T1 From { get; }
        T1 To { get; }
    }
}
