/*
 * An axis point that keeps its real value and its displayed value separately.
 */
namespace VenusCore.Gears.Modules.AxisValues
{
    public interface IAxisValue
    {
        double RealValue { get; }
        double ViewValue { get; }
    }
}
