using System.Collections.Generic;

namespace VenusCore.Gears.Project.GroupFileCategorize
{
    /// <summary>
    /// ファイル一覧から、グルーピングを行うインターフェイス
    /// </summary>
    /// <typeparam name="T">ファイル一覧を扱う型。普通はstring</typeparam>
    /// <typeparam name="Tout">グループファイルの型</typeparam>
    public interface IGroupFileCategorizer<T, Tout>
    {
        /// <summary>
        /// 解析モード別グループファイルを返す
        /// </summary>
        /// <param name="files">読み込んだファイル一覧</param>
        /// <returns>解析モード別グループファイル一覧</returns>
        IEnumerable<Tout> Categorize(IEnumerable<T> files);
    }
}
