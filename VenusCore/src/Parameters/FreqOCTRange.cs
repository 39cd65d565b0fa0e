namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// オクターブ解析時の周波数範囲
    /// </summary>
    public enum FreqOCTRange
    {
        /// <summary>
        /// 0.8Hz～31.5kHzのオクターブバンド（全24）
        /// </summary>
        All, 
        /// <summary>
        /// 0.8Hz～315.0Hzのオクターブバンド（全12）
        /// </summary>
        Low, 
        /// <summary>
        /// 400Hz～8kHzのオクターブバンド（全9）
        /// </summary>
        Middle
    }
}
