/*
 * Holds a filtered file list together with a sequence of group files, both starting empty instead
 * of null so a new result can be enumerated without null checks.
 */
using System.Linq;
using System.Collections.Generic;

namespace VenusCore.Gears.Project.GroupFileCategorize
{
    /// <summary>ガイドファイル分類結果クラス</summary>
    /// <typeparam name="T">ファイルリスト型</typeparam>
    /// <typeparam name="Tout">グループファイル型</typeparam>
    public class GroupFileCategorizeResult<T, Tout> : IGroupFileCategorizeResult<T, Tout>
    {
        public GroupFileCategorizeResult()
        {
            FileListResult = FileListFilteredResult.New<T>(Enumerable.Empty<T>());
            GroupFiles = Enumerable.Empty<Tout>();
        }

        /// <summary>フィルタ済ファイルリスト</summary>
        public IListFilteredResult<T> FileListResult { get; set; }

        /// <summary>グループファイルリスト</summary>
        public IEnumerable<Tout> GroupFiles { get; set; }
    }
}
