using System.Windows.Forms;

namespace VenusDialogController
{
    /// <summary>
    /// ファイルダイアログ拡張機能(基底クラス):派生クラスが実装するメンバー
    /// </summary>
    public abstract partial class ExtendFileDialogBase
    {
        /// <summary>
        /// ダイアログを表示します。
        /// </summary>
        /// <param name="window">表示元</param>
        /// <returns>DialogResult</returns>
        public abstract DialogResult ShowDialog(IWin32Window window);

        /// <summary>
        /// 破棄処理
        /// </summary>
        public abstract void Dispose();
    }
}
