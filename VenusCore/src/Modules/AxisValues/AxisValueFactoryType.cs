namespace VenusCore.Gears.Modules.AxisValues
{
    /// <summary>
    /// Selects how axis tick values are generated; each member's comment describes its rule.
    /// </summary>
    public enum AxisValueFactoryType
    {
        /// <summary>
        /// 上下左右の法則 by AS-70
        /// </summary>
        FluentFeeling,
        /// <summary>
        /// WaveのdB表示Plot用に場合分けで処理 by AS-90
        /// </summary>
        dBWave,
        /// <summary>
        /// 上下左右の法則を入力最大値の0(整数富豪法則？)、入力最小値の1/2(整数寒乏法則？)で用いた
        /// </summary>
        MinMaxHalf,
        /// <summary>
        /// 優先順リストから「この値は最小値の半分以下なら除く」「この値は最大値の2倍以上なら・・」と言った処理で
        /// 除いていった。 by AS-70 (解析部が行う)
        /// </summary>
        FFTLog
    }
}
