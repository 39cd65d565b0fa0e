using System;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// ソート対象の項目
    /// </summary>
    public interface ISXA1WRSortItem
    {
        /// <summary>
        /// 単位パス
        /// </summary>
        string UnitPath { get; set; }

        /// <summary>
        /// 開始時刻
        /// </summary>
        DateTime StartTime { get; set; }

        /// <summary>
        /// 種別
        /// </summary>
        int Kind { get; set; }
    }
}
