using System.Collections.Generic;

namespace VenusCore.Gears.Project.GroupFileCategorize
{
    /// <summary>
    /// GroupFileCategorizeで分類した結果
    /// </summary>
    /// <typeparam name="T">ファイルパスの型</typeparam>
    /// <typeparam name="Tout">GroupFileの型</typeparam>
    public interface IGroupFileCategorizeResult<T, Tout>
    {
        /// <summary>
        /// 分類結果のグループファイル結果
        /// </summary>
        IListFilteredResult<T> FileListResult { get; }

        /// <summary>
        /// FileListResultから生成したGroupFileのコレクション
        /// </summary>
        IEnumerable<Tout> GroupFiles { get; }
    }
}
