using System.Collections.Generic;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// グループファイル情報のソート処理
    /// </summary>
    public interface IStringSort
    {
        /// <summary>
        /// 並び替える
        /// </summary>
        /// <param name="list">並び替え対象</param>
        /// <returns>並び替え結果</returns>
        IEnumerable<IGroupFileInfo> Order(IEnumerable<IGroupFileInfo> list);
    }
}
