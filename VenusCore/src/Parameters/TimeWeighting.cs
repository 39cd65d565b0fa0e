namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 時間重みを定義する
    /// </summary>
    public enum TimeWeighting
    {
        /// <summary>
        /// F|Fast
        /// </summary>
        F = 125,
        
        /// <summary>
        /// S|Slow
        /// </summary>
        S = 1000,

        /// <summary>
        /// 35
        /// </summary>
        Ms35 = 35,

        /// <summary>
        /// 630
        /// </summary>
        Ms630 = 630,

        /// <summary>
        /// 10
        /// </summary>
        Ms10 = 10,
        
        /// <summary>
        /// 10 s
        /// </summary>
        s10 = 10000,
    }
}
