using System.Windows.Forms;

namespace VenusDialogController
{
    /// <summary>
    /// ファイルオープンダイアログ拡張機能(基底クラス):派生クラスが実装するメンバー
    /// </summary>
    public abstract partial class ExtendOpenFileDialogBase
    {
        /// <summary>
        /// ダイアログを表示します。
        /// </summary>
        /// <param name="w">表示元</param>
        /// <param name="openedFilePath">オープン済みファイルパス</param>
        /// <returns>DialogResult</returns>
        public abstract DialogResult ShowDialog(IWin32Window w, string[] openedFilePath);
    }
}
