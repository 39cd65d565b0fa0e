namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// タイル内でアクティブなグラフ(ActiveGraph の値): 0 なし、1 時間グラフ、2 カーソル位置の周波数グラフ、3 演算範囲の周波数グラフ
    /// </summary>
    public enum ActiveTileBaseGraph
    {
        Select = 0,
        View = 1,
        CursorTileBaseGraph = 2,
        CalcTileBaseGraph = 3,
    }
}
