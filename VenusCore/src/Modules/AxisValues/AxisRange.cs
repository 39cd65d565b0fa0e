/*
 * Holds an axis's Min and Max of type T, without validation.
 */
namespace VenusCore.Gears.Modules.AxisValues
{
    /// <summary>
    /// 表示軸のレンジ
    /// </summary>
    public class AxisRange<T> : IAxisRange<T>
    {
        public T Min { get; set; }

        public T Max { get; set; }
    }
}
