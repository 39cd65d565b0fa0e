using System.Collections.Generic;

namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
    /// <summary>
    /// 弱いルールインターフェーす
    /// </summary>
    /// <typeparam name="T">探索対象の型</typeparam>
    public interface ICategorizeWeekRule<T> : ICategorizeRule
    {
        /// <summary>
        /// ファイル名を探索するルール
        /// </summary>
        /// <param name="files">探索対象</param>
        /// <returns>探索結果</returns>
        IEnumerable<T> Get(IEnumerable<T> files);
    }
}
