/*
 * Axis scaling choices, valued 0 to 2 in declared order; FreqAxisYScale uses this type.
 */
namespace VenusCore.Gears.Parameters
{
    public enum AxisScale
    {
        Full,
        Auto,
        Manual
    }
}
