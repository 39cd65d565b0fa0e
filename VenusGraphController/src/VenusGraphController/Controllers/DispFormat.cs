namespace VenusGraphController.Controllers
{
    /// <summary>
    /// 時刻表示形式(DialogInfo.DispFormatTime の値): 1 は開始日時に経過時間を足した日時で表示する
    /// </summary>
    public enum DISP_FORMAT_TIME
    {
        DATE_PLAYTIME = 1,
    }

    /// <summary>
    /// 小数点の表示形式(DialogInfo.DispFormatDecimal の値): 0 はドット、1 はカンマ
    /// </summary>
    public enum DISP_FORMAT_DECIMAL
    {
        P = 0,
    }
}
