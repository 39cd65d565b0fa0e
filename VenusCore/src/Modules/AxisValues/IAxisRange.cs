/*
 * A generic read-only Min/Max pair; no ordering between the two is enforced here.
 */
namespace VenusCore.Gears.Modules.AxisValues
{
    public interface IAxisRange<T>
    {
        T Min { get; }
        T Max { get; }
    }
}
