namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 解析の方法
    /// </summary>
    public enum AnalysisDistance
    {
        /// <summary>
        /// サンプリング周波数に対して、解析間隔が1Hzあるいは1秒である。
        /// </summary>
        Auto,

        /// <summary>
        /// Rawにして、解析間隔はサンプリング周波数を下回らない
        /// </summary>
        Raw
    }
}
