namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Time-Frequecy用の算出次元
    /// </summary>
    public enum Dimmention
    {
        /// <summary>
        /// 加速度値
        /// </summary>
        Acc,
        /// <summary>
        /// 速度値
        /// </summary>
        Vel,
        /// <summary>
        /// 変位値
        /// </summary>
        Disp
    }
}
