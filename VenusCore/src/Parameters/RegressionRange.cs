namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 直線演算の領域値設定
    /// </summary>
    public enum RegressionRange
    {
        /// <summary>
        /// 低周波数領域
        /// </summary>
        RegressionRange1,
        /// <summary>
        /// 中周波数領域
        /// </summary>
        RegressionRange2,
        /// <summary>
        /// 高周波数領域
        /// </summary>
        RegressionRange3,
        /// <summary>
        /// ノッチ除去周波数範囲
        /// </summary>
        RegressionRange4
    }
}
