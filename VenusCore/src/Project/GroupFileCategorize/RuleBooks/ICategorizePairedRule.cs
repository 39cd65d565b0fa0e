using System.Collections.Generic;

namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
    /// <summary>
    /// グルーピング対象のファイル名探索ルールインターフェイス
    /// </summary>
    /// <typeparam name="T">探索対象のファイル名（Full/Relative）</typeparam>
    public interface ICategorizePairedRule<T> : ICategorizeRule
    {
        /// <summary>
        /// ファイル名ルール関数
        /// </summary>
        /// <param name="file">探索対象のファイル名</param>
        /// <param name="files">読み込んだファイル名一覧</param>
        /// <returns>グルーピング対象のファイル名一覧</returns>
        IEnumerable<T> Get(T file, IEnumerable<T> files);
    }
}
