namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// FFT解析の表示範囲
    /// </summary>
    public enum FreqFFTRange
    {
        /// <summary>
        /// 全て
        /// </summary>
        All,

        /// <summary>
        /// 手動設定範囲値
        /// </summary>
        Manual
    }
}
