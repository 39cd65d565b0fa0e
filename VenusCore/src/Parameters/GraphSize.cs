namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// グラフサイズ
    /// </summary>
    public enum GraphSize
    {
        /// <summary>
        /// 小
        /// </summary>
        S, 
        /// <summary>
        /// 中
        /// </summary>
        M, 
        /// <summary>
        /// 大
        /// </summary>
        L
    }
}
