/*
 * The members have the values 0 to 3 in this order, so reordering them changes those values.
 */
namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// スペクトログラムのカラーバーの種類（DialogInfo.ColorBarPattern の値）
    /// </summary>
    public enum ColorBarPatreen
    {
        PATTERN1,
        PATTERN2,
        PATTERN3,
        PATTERN4,
    }
}
