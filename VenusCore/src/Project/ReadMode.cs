/*
 * Selects where a file is read: All, Head or Tail; All is 0.
 */
namespace VenusCore.Gears.Project
{
    /// <summary>
    /// 目的別ファイルの読み込み位置を示します
    /// </summary>
    public enum ReadMode
    {
        All
        , Head
        , Tail
    }
}
