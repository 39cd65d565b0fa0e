using System.Collections.Generic;
using VenusCore.Gears.Project.ProductOpen;

namespace VenusCore.Gears.Project.CommandLine
{
    // 最終責任 => 引数に対しての実行すべきベストな位置へ配置するか
    // 　　　　 => 入力した引数から、引数に対応した処理役を呼び出し、ベストな結果になるように中継する

    /// <summary>
    /// コマンドラインの解析クラスのインターフェース
    /// </summary>
    public interface IReadCommandLine
    {
        /// <summary>
        /// 指定された引数リストに応じて適切に解析して読み込む
        /// </summary>
        /// <param name="args">解析する引数リスト</param>
        void Read(IEnumerable<string> args);

        /// <summary>
        /// 指定された引数リストが読み込める引数リストかどうか判定する
        /// </summary>
        /// <param name="args">判定する引数リスト</param>
        /// <returns>読み込める引数リストならtrue、それ以外ならfalse</returns>
        bool CanRead(IEnumerable<string> args);

        /// <summary>
        /// 与えられたコマンドライン引数から読み込むファイル情報を収集し返します。
        /// </summary>
        /// <param name="args">指定コマンドライン引数一覧</param>
        /// <returns>読み込むべきファイル情報</returns>
        IOpenFileOrder GetFileList(IEnumerable<string> args);
    }
}
