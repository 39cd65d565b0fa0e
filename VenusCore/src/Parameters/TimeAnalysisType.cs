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
        AccRms,
        /// <summary>
        /// 時間周波数歪率解析（時間軸はdB表示）
        /// </summary>
        TimeFrequencyAnalysis,
        /// <summary>
        /// UnitLengthMinus（時間軸はdB表示）
        /// </summary>
        UnitLengthMinus,
        /// <summary>
        /// 1/12オクターブ
        /// </summary>
        Octave_1_12,
        /// <summary>
        /// 1/24オクターブ
        /// </summary>
        Octave_1_24
    }
}
