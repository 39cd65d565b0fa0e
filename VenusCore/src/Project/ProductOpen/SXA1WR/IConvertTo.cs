namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// 入力から変換の活用一般仕様名
    /// </summary>
    /// <typeparam name="Tin">入力</typeparam>
    /// <typeparam name="Tout">出力</typeparam>
    public interface IConvertTo<Tin , Tout>
    {
        /// <summary>
        /// 任意処理の呼び出し場所
        /// </summary>
        /// <param name="input">処理を起こす対象・間接的に取得してもよい</param>
        /// <returns>変換結果</returns>
        Tout Func(Tin input);
    }
}
