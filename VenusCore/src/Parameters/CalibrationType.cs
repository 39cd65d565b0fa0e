namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 校正方法
    /// </summary>
    public enum CalibrationType
    {
        /// <summary>
        /// 感度での校正
        /// </summary>
        Sensitivity,

        /// <summary>
        /// 疑似入力信号校正
        /// </summary>
        Signal
    }
}
