using System;
using System.Collections.Generic;

namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
    /// <summary>
    /// GroupFileCategorizer実装時に使用するルールブック
    /// </summary>
    /// <typeparam name="T">ファイルパスの型</typeparam>
    /// <typeparam name="TOut">生成するグループファイルの型</typeparam>
    public interface ICategorizeRuleBook<T, TOut>
    {
        /// <summary>
        /// ルール表に従ってアナライザを分類分けを行う
        /// </summary>
        /// <param name="files">ファイル名</param>
        /// <returns>分類結果</returns>
        IListFilteredResult<T> Filter(IEnumerable<T> files);

        /// <summary>
        /// ルール表に従ってアナライザをグルーピングしたグループファイルを生成を行う
        /// </summary>
        Func<IEnumerable<T>, TOut> Create { get; }
    }
}
