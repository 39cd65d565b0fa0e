namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 時間波形の解析方法を定義する
    /// </summary>
    public enum TimeAnalysisType
    {
        /// <summary>
        /// 時間波形
        /// </summary>
        Wave,
        /// <summary>
        /// 実効値
        /// </summary>
        Level,
        /// <summary>
        /// バンドレベル
        /// </summary>
        BandLevel, 
        /// <summary>
        /// Spectrogram
        /// </summary>
        Spectrogram, 
        /// <summary>
        /// AccRms
        /// </summary>
        AccRms
    }
}
