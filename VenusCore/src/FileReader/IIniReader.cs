namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// iniファイルの情報を取得します。
    /// </summary>
    public interface IIniReader
    {
        /// <summary>
        /// iniファイルの情報を取得します。
        /// </summary>
        /// <param name="key">Keyを指定します。Keyは大文字小文字を区別しません。</param>
        /// <returns>Valueを返却します。</returns>
        string GetValue(string key);
    }
}
