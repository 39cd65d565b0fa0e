namespace VenusCore.Gears.Project.ProductOpen
{
    /// <summary>
    /// ボイスメモマーカーのインターフェース
    /// </summary>
    public interface IVoiceMemoMarker : IMarker
    {
        /// <summary>
        /// ボイスメモファイルパスを取得する
        /// </summary>
        string VoiceMemoFilePath { get; }
    }
}
