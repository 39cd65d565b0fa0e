using System.Collections.Generic;

namespace VenusCore.Gears.Project.GroupFileCategorize
{
    /// <summary>
    /// フィルター結果を保持するインターフェイス
    /// </summary>
    /// <typeparam name="T">一覧に保持するファイル一覧の型</typeparam>
    public interface IListFilteredResult<T>
    {
        /// <summary>
        /// ルールに従って分類されたファイル一覧
        /// </summary>
        IEnumerable<T> Filtered { get; }

        /// <summary>
        /// ルールに従って分類されなかったファイル一覧
        /// </summary>
        IEnumerable<T> Remains { get; }
    }
}
