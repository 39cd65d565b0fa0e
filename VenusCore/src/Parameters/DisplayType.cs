/*
 * The enum is byte-backed, and Both (3) numerically equals Time | Freq even though it has no
 * [Flags] attribute.
 */
namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// グラフの表示種別
    /// </summary>
    public enum DisplayType : byte
    {
        Time = 1, Freq = 2, Both = 3
    }
}
