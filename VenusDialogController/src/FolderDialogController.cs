namespace VenusDialogController.FolderDialogController
{
    /// <summary>
    /// フォルダー選択フォーム(frmFolderMain.DialogType)の表示種別
    /// </summary>
    public enum DialogType
    {
        /// <summary>プロジェクト開く</summary>
        PRJOPEN = 1,
        /// <summary>プロジェクト保存</summary>
        SXA2PRJSAVE = 2,
        /// <summary>ファイル出力</summary>
        EXPORT = 3,
        /// <summary>SXA2フォルダー選択</summary>
        SXA2FOLDERSELECT = 4,
        /// <summary>SXA1WR開く</summary>
        SXA1WROPEN = 6,
    }
}
