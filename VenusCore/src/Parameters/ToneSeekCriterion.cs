namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 成分選択の基準
    /// </summary>
    public enum ToneSeekCriterion
    {
        /// <summary>
        /// 低周波数基準
        /// </summary>
        ToneSeekCriterion1,
        /// <summary>
        /// 中周波数基準
        /// </summary>
        ToneSeekCriterion2,
        /// <summary>
        /// 高周波数基準
        /// </summary>
        ToneSeekCriterion3,
        /// <summary>
        /// 直線演算式
        /// </summary>
        ToneSeekCriterion4
    }
}
