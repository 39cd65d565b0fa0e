/*
 * Both constants are negative, so they cannot collide with any real, non-negative frequency value.
 */
namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// AS-70では周波数を特殊処理するために特殊な値を使用しています。
    /// </summary>
    public static class ExtendHz
    {
        public const double APOA = -2.5;
        public const double POA = -1.0;
    }
}
