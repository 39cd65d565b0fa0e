using System.Collections.Generic;
using VenusCore.Gears.Project.ProductOpen.SXA1WR;


namespace VenusCore.Gears.Project.ProductOpen
{
    /// <summary>
    /// プロダクトビューに読み込みを要求するファイル情報を保持するインターフェイスです。
    /// </summary>
    public interface IOpenFileOrder
    {
        /// <summary>
        /// ファイルリストのソート処理
        /// </summary>
        IStringSort FileSort { get; }

        /// <summary>
        /// ファイルの読み込み位置
        /// </summary>
        ReadMode ReadMode { get; }

        /// <summary>
        /// ファイルとマーカーのコレクション
        /// </summary>
        IEnumerable<OrderedFileAndMarkers> FileAndMarkers { get; set; }

        /// <summary>
        /// コマンドライン引数から読み込むファイル一覧
        /// </summary>
        /// <returns>読み込むファイル</returns>
        IEnumerable<string> FilePathList();
    }
}
