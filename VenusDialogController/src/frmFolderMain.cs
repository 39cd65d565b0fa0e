/*
 * Shows a folder tree so the user can pick a folder to open, or a parent folder plus a new name to
 * save or export into, and hands the outcome back through its properties. The caller sets
 * DialogType, and where needed MaxGraphName and IsProductFolder, before the form loads. Load then
 * builds the tree through a NavigationManager, sets captions from the XML string table and shows
 * or hides controls per DialogType. The tree is filled lazily, one level each time a node is about
 * to expand. A confirm button validates the choice, fills TargetFolderPath and the type-specific
 * results, clears IsCancel and stores the path in the app settings so the next dialog opens there;
 * any other way of closing leaves IsCancel true.
 */
namespace VenusDialogController
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using Infragistics.Win;
    using Infragistics.Win.UltraWinTree;

    using Haskellable.Code.Monads.Maybe;

    using VenusCommon;
    using VenusCommon.Controllers;
    using VenusCore.FileReader;
    using VenusCore.Gears;
    using VenusCore.Gears.Parameters;


    /// <summary>
    /// OKCancelのフォルダー取得フォーム
    /// </summary>
    public partial class frmFolderMain : Form
    {
        #region property
        /// <summary>
        /// 表示対象フォーム
        /// </summary>
        public int DialogType { get; set; }

        /// <summary>
        /// パス長チェックに使うグラフ名
        /// </summary>
        public string MaxGraphName { get; set; }

        /// <summary>
        /// 選択キャンセル
        /// </summary>
        public bool IsCancel { get; private set; }

        /// <summary>
        /// 選択フォルダー
        /// </summary>
        public string TargetFolderPath { get; private set; }

        /// <summary>
        /// 初期フォルダー
        /// </summary>
        public string DefaultFolderPath { get; private set; }

        /// <summary>
        /// 波形保存有無
        /// </summary>
        public bool IsChkWaveSave { get; private set; }

        /// <summary>
        /// 保存テキスト形式
        /// </summary>
        public int SaveTextType { get; private set; }

        /// <summary>
        /// 文字コード
        /// </summary>
        public Encoding CharCode { get; private set; }

        /// <summary>
        /// 製品フォルダー判定
        /// </summary>
        public Func<string, bool> IsProductFolder { get; set; } 

        /// <summary>
        /// キャッシュデータ保存有無
        /// </summary>
        public bool IsSaveCacheData { get; private set; }
        #endregion

        #region member
        /// <summary>
        /// Created in Load rather than here, so it exists only after the form has loaded; every
        /// tree operation (root fill, child fill, path selection, rename) goes through it.
        /// </summary>
        private NavigationManager _navigationmgr;
        /// <summary>
        /// Looks up display strings by key; the same instance serves control captions and
        /// message-box text.
        /// </summary>
        private XMLFileRead m_xml = new XMLFileRead();
        /// <summary>
        /// Read once when the form is constructed, so every string this form looks up uses the
        /// language setting of that moment.
        /// </summary>
        private bool m_IsJapanease = VenusSettingData.GetInstance().IsJapanease;    // 日本語表示フラグ(true:日本語)

        /// <summary>
        /// 編集するノードのキーを保持
        /// </summary>
        private string BeforeEditNodeKey = "";

        /// <summary>
        /// 編集するノードの表示名を保持
        /// </summary>
        private string BeforeEditNodeText = "";
        #endregion

        /// <summary>
        /// Only the designer layout is built here; nothing that depends on DialogType happens until
        /// Load.
        /// </summary>
        public frmFolderMain()
        {
            InitializeComponent();
        }

        #region private method

        /// <summary>
        /// フォームロード時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmFolderMain_Load(object sender, EventArgs e)
        {
            // 選択キャンセル
            this.IsCancel = true;

            // Iconを設定
            if (this.Owner != null)
            {
                // Reuses the owner's icon when shown with an owner; without one the form keeps its
                // default icon.
                this.Icon = this.Owner.Icon;
            }

            // Must be created and wired before InitializeUI, which fills the tree through it;
            // subscribing to CreatedNode first lets the nodes made during the first fill be
            // colored too.
            _navigationmgr = new NavigationManager();
            _navigationmgr.CreatedNode += this._navigationmgr_CreatedNode;
            _navigationmgr.OpenForm = this;

            // Cleared before InitializeUI because selecting the default path in the tree raises
            // AfterSelect, which overwrites this with the selected node's key.
            this.TargetFolderPath = "";
            // Last confirmed folder from the app settings; InitializeUI replaces it when it is
            // null or no longer exists.
            this.DefaultFolderPath = Core.Instance.Project.AppSetting.ResumeOpenProjectFolderPath; 

            // フォーム初期化
            this.InitializeUI();

            // 言語関連設定
            this.SettingLangage();

            // 画面パラメータ毎の制御処理
            this.SettingControl();

            // フォーカス設定
            this.ActiveControl = this.tvwFolders;
            // Enables in-place renaming of tree nodes, which btnFolderNew_Click relies on to let
            // the user name the folder it has just created.
            this.tvwFolders.Override.LabelEdit = DefaultableBoolean.True;

            return;
        }

        /// <summary>
        /// Raised by the navigation manager for each node it creates; nodes whose key the caller's
        /// IsProductFolder accepts get red text, both collapsed and expanded.
        /// </summary>
        private void _navigationmgr_CreatedNode(Infragistics.Win.UltraWinTree.UltraTreeNode node)
        {
            // The query yields the node's Override only when IsProductFolder is set, the node is
            // non-null, the predicate returns true for the node's Key and Override is non-null; if
            // any step fails it yields nothing and no color changes.
            var x = (from n1 in this.IsProductFolder.ToMaybe()
                     from n2 in node.ToMaybe()
                     select new { func = n1, n = n2 })
                     .Where(c => c.func(c.n.Key))
                     .SelectMany(c => c.n.Override
                     .ToMaybe(),
                                 (c, or) => or
                                 );
            
            // The action runs only when the query above produced a value.
            x.On(or => {
                or.NodeAppearance.ForeColor = Color.Red;
                or.ExpandedNodeAppearance.ForeColor = System.Drawing.Color.Red;
            });
        }

        #region private method

        /// <summary>
        /// フォーム初期化
        /// </summary>
        private void InitializeUI()
        {
            // Expansion indicators are decided when a node is displayed, so a folder's contents
            // need not be read before the user sees it.
            this.tvwFolders.Override.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.CheckOnDisplay;
            
            // Fills only the top level; deeper levels come from tvwFolders_BeforeExpand.
            _navigationmgr.PopulateRoot(this.tvwFolders);

            // A remembered folder that has since been deleted is not passed on; the fallback name
            // is handed to SelectPathInTree in place of a path.
            if (this.DefaultFolderPath == null || !Directory.Exists(this.DefaultFolderPath))
            {
                this.DefaultFolderPath = "MyComputer";
            }

            // Selecting a node here raises AfterSelect, which sets TargetFolderPath to that node's
            // key.
            _navigationmgr.SelectPathInTree(this.tvwFolders, DefaultFolderPath);
        }

        /// <summary>
        /// 言語関連設定
        /// </summary>
        private void SettingLangage()
        {
            #region 共通
            // Each caption is looked up by the control's own Name, so renaming a control in the
            // designer changes which string key it reads.
            this.Text = this.m_xml.GetXMLString(this.Name, this.m_IsJapanease);
            this.btnCancel.Text = this.m_xml.GetXMLString(this.btnCancel.Name, this.m_IsJapanease);
            this.btnFolderOpen.Text = this.m_xml.GetXMLString(this.btnFolderOpen.Name, this.m_IsJapanease);
            this.btnFolderSave.Text = this.m_xml.GetXMLString(this.btnFolderSave.Name, this.m_IsJapanease);
            this.btnFolderNew.Text = this.m_xml.GetXMLString(this.btnFolderNew.Name, this.m_IsJapanease);
            this.chkWave.Text = this.m_xml.GetXMLString(this.chkWave.Name, this.m_IsJapanease);
            this.chkCache.Text = this.m_xml.GetXMLString(this.chkCache.Name, this.m_IsJapanease);
            this.lblFolderSelect.Text = this.m_xml.GetXMLString(this.lblFolderSelect.Name, this.m_IsJapanease);
            this.lblTextType.Text = this.m_xml.GetXMLString(this.lblTextType.Name, this.m_IsJapanease);
            this.lblStringType.Text = this.m_xml.GetXMLString(this.lblStringType.Name, this.m_IsJapanease);
            // Project save uses the plain label key; export and folder select use the same key
            // with "2" appended, and the other types keep the label's designer text.
            switch (this.DialogType)
            {
                case (int)FolderDialogController.DialogType.SXA2PRJSAVE: // プロジェクト保存
                    this.lblProjectName.Text = this.m_xml.GetXMLString(this.lblProjectName.Name, this.m_IsJapanease);
                    break;
                case (int)FolderDialogController.DialogType.EXPORT:      // ファイル出力
                case (int)FolderDialogController.DialogType.SXA2FOLDERSELECT: // SXA2フォルダー選択
                    this.lblProjectName.Text = this.m_xml.GetXMLString(this.lblProjectName.Name + "2", this.m_IsJapanease);
                    break;
                default:
                    break;
            }
            #endregion
            // Sets the window title per type; project save and export keep the title taken from
            // the form's Name key and fill the two combo boxes instead.
            switch (this.DialogType)
            {
                // プロジェクトデータ開く
                case (int)FolderDialogController.DialogType.PRJOPEN:      // プロジェクト開く
                    this.Text = this.m_xml.GetXMLString("WindowTitleOpenProjct", this.m_IsJapanease);
                    break;
                // SXA1WR開く
                case (int)FolderDialogController.DialogType.SXA1WROPEN:
                    this.Text = this.m_xml.GetXMLString("WindowTitleOpenSxa1wrProjct", this.m_IsJapanease);
                    break;
                // プロジェクトデータ保存
                case (int)FolderDialogController.DialogType.SXA2PRJSAVE: // プロジェクト保存
                case (int)FolderDialogController.DialogType.EXPORT:      // ファイル出力
                    // テキスト形式
                    this.cmbTextType.Items.Clear();
                    // Items are keyed Name+"1" and Name+"2"; their order matters because
                    // btnFolderSave_Click stores SelectedIndex as SaveTextType.
                    this.cmbTextType.Items.Add(this.m_xml.GetXMLString(this.cmbTextType.Name + "1", this.m_IsJapanease));
                    this.cmbTextType.Items.Add(this.m_xml.GetXMLString(this.cmbTextType.Name + "2", this.m_IsJapanease));
                    // With the DropDownList style, assigning Text selects the matching item, so
                    // the first entry starts selected at index 0.
                    this.cmbTextType.Text = this.m_xml.GetXMLString(this.cmbTextType.Name + "1", this.m_IsJapanease);

                    // 文字コード
                    this.cmbStringType.Items.Clear();
                    // btnFolderSave_Click maps index 0 to Shift_JIS and any other index to UTF-8,
                    // so the entry added first is the one that selects Shift_JIS.
                    this.cmbStringType.Items.Add(this.m_xml.GetXMLString(this.cmbStringType.Name + "1", this.m_IsJapanease));
                    this.cmbStringType.Items.Add(this.m_xml.GetXMLString(this.cmbStringType.Name + "2", this.m_IsJapanease));
                    this.cmbStringType.Text = this.m_xml.GetXMLString(this.cmbStringType.Name + "1", this.m_IsJapanease);
                    break;
                case (int)FolderDialogController.DialogType.SXA2FOLDERSELECT: // SXA2フォルダー選択
                    this.Text = this.m_xml.GetXMLString("WindowTitleSaveProjct", this.m_IsJapanease);
                    break;
                default:
                    break;
            }

            return;
        }

        /// <summary>
        /// 画面パラメータ毎の制御処理
        /// </summary>
        private void SettingControl()
        {
            // Open types show only Open and Cancel and hide the whole options table; the other
            // three show Save and New folder, with project save adding the wave check box, checked
            // by default, export adding both combo boxes, and folder select hiding both option
            // rows so only the name row remains. Save and Open share one designer location, so
            // exactly one of them is shown per handled type.
            switch (this.DialogType)
            {
                // プロジェクトデータ開く
                case (int)FolderDialogController.DialogType.PRJOPEN:      // プロジェクト開く
                case (int)FolderDialogController.DialogType.SXA1WROPEN:  // SXA1WR開く
                    // cancel
                    this.btnCancel.Visible = true;
                    this.btnFolderOpen.Visible = true;
                    this.btnFolderSave.Visible = false;
                    this.btnFolderNew.Visible = false;
                    this.chkWave.Visible = false;
                    this.chkCache.Visible = false;
                    this.cmbStringType.Visible = false;
                    this.cmbTextType.Visible = false;
                    this.lblStringType.Visible = false;
                    this.lblTextType.Visible = false;
                    this.tableLayoutPanel1.Visible = false;
                    // Enter confirms through whichever confirm button this type shows.
                    this.AcceptButton = this.btnFolderOpen;
                    break;
                // プロジェクトデータ保存
                case (int)FolderDialogController.DialogType.SXA2PRJSAVE: // プロジェクト保存
                    // cancel
                    this.btnCancel.Visible = true;
                    this.btnFolderOpen.Visible = false;
                    this.btnFolderSave.Visible = true;
                    this.btnFolderNew.Visible = true;
                    // 波形保存有無
                    this.chkWave.Visible = true;
                    this.chkWave.Checked = true;
                    this.chkCache.Visible = false;   
                    // 文字コード
                    this.cmbStringType.Visible = false;
                    this.cmbTextType.Visible = false;
                    this.lblStringType.Visible = false;
                    this.lblTextType.Visible = false;
                    this.AcceptButton = this.btnFolderSave;
                    break;
                case (int)FolderDialogController.DialogType.EXPORT: // ファイル出力
                    // cancel
                    this.btnCancel.Visible = true;
                    this.btnFolderOpen.Visible = false;
                    this.btnFolderSave.Visible = true;
                    this.btnFolderNew.Visible = true;
                    // 波形保存有無
                    this.chkWave.Visible = false;
                    this.chkCache.Visible = false;
                    // テキスト形式
                    this.cmbStringType.Visible = true;
                    this.cmbTextType.Visible = true;
                    this.lblStringType.Visible = true;
                    this.lblTextType.Visible = true;
                    this.AcceptButton = this.btnFolderSave;
                    break;
                case (int)FolderDialogController.DialogType.SXA2FOLDERSELECT: // SXA2フォルダー選択
                    // cancel
                    this.btnCancel.Visible = true;
                    this.btnFolderOpen.Visible = false;
                    this.btnFolderSave.Visible = true;
                    this.btnFolderNew.Visible = true;
                    // 波形保存有無
                    this.chkWave.Visible = false;
                    this.chkCache.Visible = false;
                    // テキスト形式
                    this.cmbStringType.Visible = false;
                    this.cmbTextType.Visible = false;
                    this.lblStringType.Visible = false;
                    this.lblTextType.Visible = false;
                    this.panel2.Visible = false;
                    this.panel3.Visible = false;
                    this.AcceptButton = this.btnFolderSave;
                    break;
                default:
                    break;
            }

            // Escape acts like the Cancel button for every type, including those the switch does
            // not handle.
            this.CancelButton = this.btnCancel;
            return;
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing here returns to the caller with IsCancel true, as it also is after closing
            // the window by other means.
            this.IsCancel = true;
            this.Close();
            return;
        }

        /// <summary>
        /// フォルダーの存在チェック
        /// </summary>
        /// <returns></returns>
        private bool CheckIllegalFolder(UltraTreeNode node, ref string FolderFullPath)
        {
            // Returns true when the node cannot be used, so true means failure; FolderFullPath is
            // written only on success, and each failure shows its own warning before returning.
            bool IsNg = true;
            // Nodes whose Tag is not a DirectoryInfo are refused with the folder-failure message
            // naming the node text.
            DirectoryInfo directoryInfo = node.Tag as DirectoryInfo;
            if (directoryInfo == null)
            {
                MessageBox.Show(this, string.Format(m_xml.GetXMLString("MESSAGE_TEXT_FOLDER_FAILURE", m_IsJapanease), node.Text), m_xml.GetXMLString("MESSAGE_TITLE_FOLDER_SELECT_ERROR", m_IsJapanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return IsNg;
            }

            // For a folder that no longer exists, a path on a CD-ROM drive gets the folder-failure
            // message naming the node, any other path the not-found message.
            if (!Directory.Exists(directoryInfo.FullName))
            {
                DriveType drivetype = FileSystemSupport.GetDriveType(directoryInfo.FullName);
                if (drivetype == DriveType.CDRom)
                {
                    MessageBox.Show(this, string.Format(m_xml.GetXMLString("MESSAGE_TEXT_FOLDER_FAILURE", m_IsJapanease), node.Text), m_xml.GetXMLString("MESSAGE_TITLE_FOLDER_SELECT_ERROR", m_IsJapanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(this, m_xml.GetXMLString("MESSAGE_TEXT_FOLDER_NOT_FOUND", m_IsJapanease), m_xml.GetXMLString("MESSAGE_TITLE_FOLDER_SELECT_ERROR", m_IsJapanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return IsNg;
            }
            FolderFullPath = directoryInfo.FullName;
            IsNg = false;
            return IsNg;
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFolderSave_Click(object sender, EventArgs e)
        {
            // その他の選択取得
            if (this.tvwFolders.SelectedNodes.Count > 0)
            {
                /// フォルダのチェック
                string FolderFullPath = string.Empty;
                // Stops, with the warning already shown, when the selected node is not a usable
                // existing folder; nothing at all happens when no node is selected.
                if (this.CheckIllegalFolder(this.tvwFolders.SelectedNodes[0], ref FolderFullPath))
                {
                    return;
                }

                // For these three types the result is a new folder named by txtProjectName inside
                // the selected one; the checks below stop at the first failure, each with its own
                // warning, and the dialog stays open.
                if(this.DialogType == (int)FolderDialogController.DialogType.SXA2PRJSAVE || this.DialogType == (int)FolderDialogController.DialogType.EXPORT || this.DialogType == (int)FolderDialogController.DialogType.SXA2FOLDERSELECT)
                {
                    // プロジェクト名を入力して下さい
                    char[] illegalStr = Path.GetInvalidFileNameChars();
                    if (string.IsNullOrEmpty(this.txtProjectName.Text))
                    {
                        // The two messages differ only in which label string is inserted, matching
                        // the label caption SettingLangage chose for the type.
                        string msg = this.DialogType == (int)FolderDialogController.DialogType.SXA2PRJSAVE  ? string.Format(m_xml.GetXMLString("MESSAGE_TEXT_PROJECTNAME_NOTHING", m_IsJapanease), m_xml.GetXMLString(this.lblProjectName.Name, m_IsJapanease))
                                                                                                            :string.Format(m_xml.GetXMLString("MESSAGE_TEXT_PROJECTNAME_NOTHING", m_IsJapanease), m_xml.GetXMLString(this.lblProjectName.Name +"2", m_IsJapanease));
                        MessageBox.Show(this, msg, m_xml.GetXMLString("MESSAGE_TITLE_COMMON", m_IsJapanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // プロジェクト名に使用できない文字が含まれています
                    else if (illegalStr.Any(x => this.txtProjectName.Text.Contains(x)))
                    {
                        // Any character from Path.GetInvalidFileNameChars rejects the name, and
                        // the message lists the common ones literally; this runs before
                        // IsAllowedPathLength, which combines the name into paths.
                        string msg = this.DialogType == (int)FolderDialogController.DialogType.SXA2PRJSAVE ? string.Format(m_xml.GetXMLString("MESSAGE_TEXT_PROJECTNAME_ERROR", m_IsJapanease), m_xml.GetXMLString(this.lblProjectName.Name, m_IsJapanease), @"\ / : * ? "" < > |" )
                            : string.Format(m_xml.GetXMLString("MESSAGE_TEXT_PROJECTNAME_ERROR", m_IsJapanease), m_xml.GetXMLString(this.lblProjectName.Name + "2", m_IsJapanease), @"\ / : * ? "" < > |");
                        MessageBox.Show(this, msg, m_xml.GetXMLString("MESSAGE_TITLE_COMMON", m_IsJapanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (!this.IsAllowedPathLength(FolderFullPath, this.txtProjectName.Text, this.chkWave.Checked))
                    {
                        // Reached when the deepest file the operation would write, as built by
                        // IsAllowedPathLength, is longer than 255 characters.
                        MessageBox.Show(this, m_xml.GetXMLString("MESSAGE_TEXT_PATH_TOO_LONG_ERROR", m_IsJapanease), m_xml.GetXMLString("MESSAGE_TITLE_COMMON", m_IsJapanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (!this.txtProjectName.Text.IsUseFileName())
                    {
                        // IsUseFileName is a further string check from a shared extension; its
                        // failure reuses the folder-failure message with the entered name.
                        MessageBox.Show(this, string.Format(m_xml.GetXMLString("MESSAGE_TEXT_FOLDER_FAILURE", m_IsJapanease), this.txtProjectName.Text), m_xml.GetXMLString("MESSAGE_TITLE_FOLDER_SELECT_ERROR", m_IsJapanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Joins without doubling the separator: a drive root "D:\" with name "Proj"
                    // gives "D:\Proj", while "D:\Work" gives "D:\Work\Proj".
                    string strTragetdDir = FolderFullPath.EndsWith(@"\") ? FolderFullPath + this.txtProjectName.Text : FolderFullPath + @"\" + this.txtProjectName.Text;
                    // A name that matches a folder already present in the selected folder is
                    // refused.
                    if (Directory.Exists(strTragetdDir))
                    {
                        MessageBox.Show(this, m_xml.GetXMLString("MESSAGE_TEXT_PATH_SAME_FOLDER_ERROR", m_IsJapanease), m_xml.GetXMLString("MESSAGE_TITLE_COMMON", m_IsJapanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The folder itself is not created here; the caller receives only the path.
                    this.TargetFolderPath = strTragetdDir;
                }
                else
                {
                    // Types without a project name return the selected folder as it is.
                    this.TargetFolderPath = FolderFullPath;
                }

                // Remembered for the next dialog's DefaultFolderPath; for save types this is the
                // project folder not yet created, so if it still does not exist next time,
                // InitializeUI falls back to "MyComputer".
                Core.Instance.Project.AppSetting.ResumeOpenProjectFolderPath = this.TargetFolderPath;
                // Only project save fills the check box results and only export fills text type
                // and encoding; other types leave those properties at their defaults.
                switch (this.DialogType)
                {
                    case (int)FolderDialogController.DialogType.SXA2PRJSAVE:
                        this.IsChkWaveSave = this.chkWave.Checked;
                        IsSaveCacheData = this.chkCache.Checked;
                        break;
                    case (int)FolderDialogController.DialogType.EXPORT:
                        this.SaveTextType = this.cmbTextType.SelectedIndex;
                        // Index 0 gives Shift_JIS; index 1, or -1 with nothing selected, gives
                        // UTF-8.
                        this.CharCode = this.cmbStringType.SelectedIndex == 0 ? System.Text.Encoding.GetEncoding("shift_jis") : System.Text.Encoding.UTF8;
                        break;
                    default:
                        break;
                }
                // IsCancel becomes false only on the confirm paths, just before closing.
                this.IsCancel = false;
                this.Close(); 
            }
            return;
        }

        /// <summary>
        /// パスが長すぎないかのチェック
        /// </summary>
        /// <param name="path"></param>
        /// <returns>true:異常なし false:異常あり</returns>
        private bool IsAllowedPathLength(string path, string inputName, bool isSaveWave)
        {
            // Builds the path of the longest file expected under the new folder for the current
            // type and compares its length with 255; types without a case leave the path empty and
            // always pass.
            bool isOk = true;
            string chkPath = "";
            switch (this.DialogType)
            {
                case (int)FolderDialogController.DialogType.SXA2PRJSAVE:
                    if (isSaveWave)
                    {
                        // Longest file name among all channels' files, placed under Data\Wav in
                        // the project folder; for example "C:\W", "P" and "ab.wav" give
                        // "C:\W\P\Data\Wav\ab.wav".
                        var waveName = VenusCommon.Core.Instance.Project.ChContexts.SelectMany(x => x.Parameter.Files)
                                                                                  .Select(x => x.FileInfo.Name)
                                                                                  .OrderByDescending(x => x.Length)
                                                                                  .First();
                        chkPath = Path.Combine(path, inputName, "Data", "Wav", waveName);
                        // Builds a target path under Data\VoiceMemo for each voice memo marker,
                        // keeps the longest, and keeps it only when it is longer than the wave
                        // path.
                        var memoFullPath = VenusCommon.Core.Instance.Project.ChContexts.SelectMany(ctxt => ctxt.Parameter.Markers, (ctxt, marker) => new { ctxt, marker })
                                                                                        .Where(c => c.marker.Type == MarkerType.VoiceMemo)
                                                                                        .Select(c => new { c, name = Path.GetFileName(c.marker.VoiceMemoFilePath) })
                                                                                        .Select(c => new { c, fullPath = Path.Combine(path, inputName, "Data", "VoiceMemo", c.name) })
                                                                                        .Select(c => c.fullPath)
                                                                                        .OrderByDescending(x => x.Length)
                                                                                        .FirstOrNothing()
                                                                                        .Where(memo => memo.Length > chkPath.Length);
                        // Falls back to the wave path when there are no voice memos or none of
                        // their paths is longer.
                        chkPath = memoFullPath.Return(chkPath);
                    }
                    else
                    {
                        // Without waves, the settings file is taken as the path to measure.
                        chkPath = Path.Combine(path, inputName, "Settings", "ApplicationSetting.xml");
                    }
                    break;
                case (int)FolderDialogController.DialogType.EXPORT:
                    // MaxGraphName must be set by the caller for export and folder select; with
                    // "G1" the export path ends in "G1\Time
                    // Graph\G1_BandLevel_Tlong_Lmax_0000.bin".
                    chkPath = Path.Combine(path, inputName, MaxGraphName, "Time Graph", string.Format("{0}_BandLevel_Tlong_Lmax_0000.bin", MaxGraphName));
                    break;
                case (int)FolderDialogController.DialogType.SXA2FOLDERSELECT:
                    chkPath = Path.Combine(path, inputName, MaxGraphName, "Data",  string.Format("{0}.rnd", MaxGraphName));
                    break;
                default:
                    break;
            }
            // A length of exactly 255 passes; 256 fails.
            if (chkPath.Length > 255)
            {
                isOk = false;
            }
            return isOk;
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFolderOpen_Click(object sender, EventArgs e)
        {
            // 選択フォルダー取得
            if (this.tvwFolders.SelectedNodes.Count > 0)
            {
                string FolderFullPath = string.Empty;
                // No name or length checks here: the selected existing folder is returned and
                // remembered as is, and on a failed check the warning has already been shown and
                // the dialog stays open.
                if (!this.CheckIllegalFolder(this.tvwFolders.SelectedNodes[0], ref FolderFullPath))
                {
                    this.TargetFolderPath = FolderFullPath;
                    Core.Instance.Project.AppSetting.ResumeOpenProjectFolderPath = FolderFullPath;
                    this.IsCancel = false;
                    this.Close();
                } 
            }
            return;
        }

        /// <summary>
        /// 新規フォルダボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFolderNew_Click(object sender, EventArgs e)
        {

            // Creates a uniquely named folder under the selected one, selects it and starts label
            // editing so the user can rename it at once; does nothing without a selected node
            // backed by an existing folder.
            if (this.tvwFolders.SelectedNodes.Count > 0)
            {
                UltraTreeNode node = this.tvwFolders.SelectedNodes[0];
                DirectoryInfo directoryInfo = node.Tag as DirectoryInfo;
                if (directoryInfo != null)
                {
                    string strCurrentDir = (directoryInfo.FullName);
                    if (Directory.Exists(strCurrentDir))
                    {
                        /// フォルダのチェック
                        string strTragetdDir = GetCreateFolderPath(strCurrentDir);
                        // A new path of 248 characters or more is refused before
                        // Directory.CreateDirectory is tried.
                        if (strTragetdDir.Length > (247))
                        {
                            MessageBox.Show(this, m_xml.GetXMLString("MESSAGE_TEXT_PATH_TOO_LONG_ERROR", m_IsJapanease), m_xml.GetXMLString("MESSAGE_TITLE_COMMON", m_IsJapanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        try
                        {
                            Directory.CreateDirectory(strTragetdDir);
                        }
                        catch (Exception ex)
                        {
                            // Only I/O and access errors become a warning naming the parent node;
                            // anything else is rethrown with throw, keeping its stack trace.
                            if (!(ex is IOException || ex is UnauthorizedAccessException))
                            {
                                throw;
                            }
                            MessageBox.Show(this, string.Format(m_xml.GetXMLString("MESSAGE_TEXT_FOLDER_FAILURE", m_IsJapanease), node.Text), m_xml.GetXMLString("MESSAGE_TITLE_FOLDER_SELECT_ERROR", m_IsJapanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // Selecting through the navigation manager shows the new folder in the
                        // tree; the selection change raises AfterSelect, updating
                        // TargetFolderPath.
                        _navigationmgr.SelectPathInTree(this.tvwFolders, strTragetdDir);


                        // The edit ends in tvwFolders_AfterLabelEdit, which renames through the
                        // navigation manager.
                        if (this.tvwFolders.SelectedNodes != null && this.tvwFolders.SelectedNodes.Count > 0)
                        {
                            //--編集考慮あり--
                            this.tvwFolders.SelectedNodes[0].BeginEdit();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 開くの前に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvwFolders_BeforeExpand(object sender, CancelableNodeEventArgs e)
        {
            // Children are read just before a node opens, so the first fill stays at the root
            // level.
            if (e.TreeNode != null)
            {
                _navigationmgr.PopulateChildFolders(e.TreeNode);
            }
        }

        /// <summary>
        /// ノード選択の後に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvwFolders_AfterSelect(object sender, SelectEventArgs e)
        {
            // TargetFolderPath follows the first selected node's key while browsing; the confirm
            // buttons replace it with the checked path, so after Cancel it may hold the last
            // browsed key, and IsCancel tells the caller to ignore it.
            if (e.NewSelections.All != null && e.NewSelections.All.Length > 0)
            {
                UltraTreeNode node = (UltraTreeNode)e.NewSelections.All[0];
                this.TargetFolderPath = node.Key;
            }
        }

        /// <summary>
        /// ラベル編集の後に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvwFolders_AfterLabelEdit(object sender, NodeEventArgs e)
        {
            // Passes the label from before the edit, saved in tvwFolders_BeforeLabelEdit, together
            // with the node that now carries the new text.
            _navigationmgr.RenameNodeLabel(BeforeEditNodeText, e.TreeNode);
        }

        /// <summary>
        /// ラベル編集の前に発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvwFolders_BeforeLabelEdit(object sender, CancelableNodeEventArgs e)
        {
            // Any exception while checking the node is swallowed, which leaves the edit allowed
            // and the saved key and text unchanged.
            try
            {
                // The Desktop and My Computer nodes cannot be renamed; for any other node the key
                // and text are saved before editing starts.
                if (e.TreeNode.Key == _navigationmgr.DesktopNodeKey || e.TreeNode.Key == _navigationmgr.MyComputerNodeKey)
                {
                    e.Cancel = true;
                }
                else
                {
                    BeforeEditNodeKey = e.TreeNode.Key;
                    BeforeEditNodeText = e.TreeNode.Text;

                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// 新規作成フォルダパスを取得する
        /// </summary>
        /// <param name="strParentFolder">親フォルダパス</param>
        /// <returns>新規作成フォルダパス</returns>
        private string GetCreateFolderPath(string strParentFolder)
        {
            // Returns the first free name among the localized base name, then the base name with 1
            // to 999 appended, so if "Base" exists, "Base1" is tried next, then "Base2"; when
            // every candidate exists the result is the empty string.
            string strFolderPath = "";
            //「新しいフォルダ」
            string strNewFolderName = m_xml.GetXMLString("newFolderName", m_IsJapanease);

            string strNewFolderPath = "";


            strNewFolderPath = Path.Combine(strParentFolder, strNewFolderName);



            if (!Directory.Exists(strNewFolderPath))
            {
                strFolderPath = strNewFolderPath;
            }
            else
            {
                for (int intSeq = 1; intSeq < 1000; intSeq++)
                {
                    // No separator is placed between the base name and the number.
                    strNewFolderPath = Path.Combine(strParentFolder, strNewFolderName + intSeq.ToString());

                    if (!Directory.Exists(strNewFolderPath))
                    {
                        strFolderPath = strNewFolderPath;
                        break;
                    }
                }
            }
            return strFolderPath;
        }
        #endregion
    }
}
