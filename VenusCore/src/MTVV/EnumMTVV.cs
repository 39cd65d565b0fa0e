namespace VenusCore.Gears.MTVV
{
    /// <summary>
    /// WAV保存時のMTVVの扱い。値は Project.SaveWav の音量(dB)として渡るので、
    /// NONE は 0 dB: データに係数を掛けずに書き出す。
    /// </summary>
    public static class EnumMTVV
    {
        /// <summary>
        /// MTVVなし(0 dB)
        /// </summary>
        public const int NONE = 0;
    }
}
