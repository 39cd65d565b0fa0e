namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// 表示方式の種別
    /// </summary>
    public enum SimpleDisplayType
    {
        /// <summary>
        /// モニタグラフの単チャンネル表示
        /// </summary>
        MonitorGraph,
        /// <summary>
        /// タイムグラフの単チャンネル表示
        /// </summary>
        TimeGraph
    }
}
