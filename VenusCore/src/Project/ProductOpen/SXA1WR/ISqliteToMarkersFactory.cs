using System.Collections.Generic;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// sqliteファイルからマーカーへ変換するファクトリ
    /// </summary>
    public interface ISqliteToMarkersFactory
    {
        /// <summary>
        /// sqliteパスからマーカーへ変換
        /// </summary>
        /// <param name="sqliteFile">sqliteファイルのパス</param>
        /// <param name="voiceMemoPath">ボイスメモパス</param>
        /// <returns>マーカー</returns>
        IEnumerable<IMarker> Make(string sqliteFile, string voiceMemoPath);
    }
}
