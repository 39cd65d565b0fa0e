/*
 * Pairs an axis position's underlying value with its displayed value; ToString prints both.
 */
namespace VenusCore.Gears.Modules.AxisValues
{
    public class AxisValue : IAxisValue
    {
        public double RealValue { get; set; }

        public double ViewValue { get; set; }

        public override string ToString()
        {
            return string.Format("Real={0} View={1}", this.RealValue, this.ViewValue);
        }
    }
}
