/*
 * Runs the settings dialog. Its five pages hold the time rates, marker names, color bar pattern,
 * display format and analysis options; they share PnlBody, and the toolbar switches between them
 * through ChangeGroup. On load it snapshots the saved application settings into the group arrays
 * and fills the controls from DialogInfo, OptionParameter and the user marker dictionary. From
 * then on, edits are compared with the saved values: changed items are painted red, and
 * btnSettingRegist is enabled while any compared setting differs. Registering writes the marker
 * names and every control value back and records which kinds of change happened in public flags.
 * Any other close counts as a cancel, and with pending changes the user must confirm it first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VenusCommon;
using System.Data;
using System.Drawing;
using VenusCore.Gears;
using VenusCore.Gears.Contexts;
using VenusCore.FileReader;
using VenusCommon.Controllers;


namespace Venus.Views
{
    /// <summary>
    /// 視聴感/カレンダーパラメーター設定ダイアログ
    /// </summary>
    public partial class SettingDialog : Form
    {
        #region メンバー

        #region 定数

        /// <summary> 列名 マーカータイトル </summary>
        private const String COLUNMS_MARKER_TITLE = "MARKER_TITLE";

        /// <summary> 列名 マーカーデータ </summary>
        private const String COLUNMS_MARKER_DATA  = "MARKER_DATA";

        /// <summary> 列名 マーカータイプ </summary>
        private const String COLUNMS_MARKER_TYPE  = "MARKER_TYPE";

        /// <summary> 列タイプ 文字列 </summary>
        private const String TYPE_STRING = "System.String";

        /// <summary> マーカータイトルテンプレート  </summary>
        private const String MARKER_TITLE_TEMPLATE = "NameTemplate";

        /// <summary> マーカーデータ 表示余白 </summary>
        private const String MARKER_TITLE_DATA_PADDING = "    ";

        /// <summary> 列の位置 マーカータイトル </summary>
        private const int COLUNMS_INDEX_TITLE = 0;

        /// <summary> 列の位置 マーカーデータ </summary>
        private const int COLUNMS_INDEX_DATA = 1;

        /// <summary> 列の位置 マーカータイプ </summary>
        private const int COLUNMS_INDEX_TYPE = 2;

        /// <summary> グリッド表示数 </summary>
        private const int MAXROWCOUNT_MARKER = 10;

        /// <summary> グリッド行ヘッダ タイトル幅  </summary>
        private const int  ROWHEADER_MARKER_WIDTH_TITLE = 100;

       
        
        /// <summary>設定状態Enum
        /// </summary>
        public enum SelectMode
        {
            /// <summary>
            /// The order of these values matches the toolbar pages; SetModeWithSelectType turns
            /// each value into a click on that page's button, and the constructor starts with
            /// ModeOperation.
            /// </summary>
            ModeOperation = 0,
            ModeMarker,
            ModeColorBar,
            ModeDisplayFormat,
            Option,
        }
        #endregion

        /// <summary> 取消しflg(true:キャンセル) </summary>
        private bool isCancelClosing;

        /// <summary> 出力タイプ  </summary>
        private int save_flg;

        /// <summary> 解折するch内音圧列コントロールグループ</summary>
        private NumericUpDown[] group01;

        /// <summary> 解析する時間率コントロールグループ</summary>
        private Label[] group02;

        /// <summary> 時間率</summary>
        private double[] group03;

        /// <summary> マーカー名グループ </summary>
        private String[] group04;

        /// <summary> 色バーグループ</summary>
        private RadioButton[] group05;

        /// <summary> 経過時間グループ</summary>
        private RadioButton[] group06;

        /// <summary> 日付形式グループ</summary>
        private RadioButton[] group07;

        /// <summary> 小数点表記グループ</summary>
        private RadioButton[] group08;

        /// <summary>
        /// Radio buttons for the regression range. A button's position in this array is compared
        /// with the stored RegressionRange cast to int, by isRadioButtonValueChanged and
        /// radioButtonValidate.
        /// </summary>
        private RadioButton[] group09;

        /// <summary>
        /// Radio buttons for the tone seek criterion. As with group09, the array position is
        /// compared with the stored ToneSeekCriterion cast to int.
        /// </summary>
        private RadioButton[] group10;

        /// <summary> メインフォーム</summary>
        private VenusMain vmain;

        #endregion

        /// <summary>
        /// 設定状態
        /// </summary>
        public SelectMode StartMode { get; set;}

        /// <summary>
        /// フラグ取得
        /// </summary>
        public bool CancelFlag
        {
            // True from the end of a completed load until btnSettingRegist_Click clears it. A
            // caller reading it after the dialog closes therefore sees true for every close except
            // one made through the register button.
            get { return this.isCancelClosing; }
        }

        /// <summary>
        /// Set by AppSettingSave to whether the time rates, marker names, color bar, time, date or
        /// decimal format, regression range or tone seek criterion differed from the stored values.
        /// The other option settings do not feed this flag.
        /// </summary>
        public bool UpdateFlg { get; set; }

        /// <summary>
        /// 収集時間更新フラグ
        /// </summary>
        public bool IsUpdateDispFormatTime { get; set; }

        /// <summary>
        /// 時間率
        /// </summary>
        public bool IsUpdateDispTimeRate { get; set; }

        /// <summary> XMLファイル読込クラス </summary>
        private XMLFileRead m_xml = new XMLFileRead();

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="f">メインフォーム</param>
        public SettingDialog(VenusMain f)
        {
            vmain = f;
            InitializeComponent();

            // デフォルト
            this.StartMode = SelectMode.ModeOperation;
        }

        #endregion

        /// <summary>
        /// 画面表示初期化
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント</param>
        private void SettingDialog_Load(object sender, EventArgs e)
        {
            // The load sequence depends on its order. The group arrays must exist before any value
            // is assigned, because setting Checked raises handlers that index into them. The grid
            // must be bound before SettingInitializeInfo fills its rows. group03 and group04
            // freeze the stored rates and marker names at load, so later edits are compared with
            // what was saved when the dialog opened. Any exception is logged and rethrown, leaving
            // isCancelClosing false.
            try
            {
                //条件コントロールグループ
                group01 = new NumericUpDown[] { this.nudLnSet1, this.nudLnSet2, this.nudLnSet3, this.nudLnSet4, this.nudLnSet5, };
                //時間率コントロールグループ
                group02 = new Label[] { this.lblLnSet1, this.lblLnSet2, this.lblLnSet3, this.lblLnSet4, this.lblLnSet5, };
                //Appの設定情報を表示する
                group03 = new double[] 
                { 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN1, 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN2,  
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN3,  
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN4,  
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN5, 
                };
                // Valueの値はRestoreOptionの値を使わず、Appの値を使う
                // 赤文字回避
                this.group04 = new String[] 
                { 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn01, 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn02, 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn03, 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn04, 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn05, 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn06, 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn07, 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn08, 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn09, 
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn10,
                };
                //色バーコントロールグループ
                this.group05 = new RadioButton[] { this.rbColorPattern1, this.rbColorPattern2, this.rbColorPattern3, this.rbColorPattern4, };
                //経過時間コントロールグループ
                this.group06 = new RadioButton[] { this.rbSpanTime, this.rbAbsTime, };
                //日付形式コントロールグループ
                this.group07 = new RadioButton[] { this.rbYMD, this.rbDMY, this.rbMDY, };
                //小数点表記コントロールグループ
                this.group08 = new RadioButton[] { this.rbDecimalDot, this.rbDecimalCon, };

                // A button's position in each group array is the stored index it stands for, so
                // reordering an array changes which stored value counts as unchanged.
                this.group09 = new RadioButton[] { this.rbRegressionRange1, this.rbRegressionRange2, this.rbRegressionRange3, this.rbRegressionRange4 };
                this.group10 = new RadioButton[] { this.rbToneSeekCriterion1, this.rbToneSeekCriterion2, this.rbToneSeekCriterion3, this.rbToneSeekCriterion4 };

                // Form Iconの設定
                this.Icon = this.m_xml.GetIcon("venus", 16);

                //コントロール　初期化
                InitializeControlCondition();

                //マーカーリスト　初期化
                InitializeMarkerList();

                //言語切替
                SettingLangage();

                //文言設定をする
                SettingInitializeInfo();

                // Shows the page requested by StartMode by simulating a toolbar click. The marker
                // and color-bar buttons are hidden only afterwards, and only when IsHaspKey is
                // false.
                SetModeWithSelectType();

                // ファイル同期がONになっているチャネルが2個以上ある場合、設定値の変更をさせない
                this.CheckSyncState();
                // The color-bar and marker pages are reachable only while HaspInfo reports
                // IsHaspKey as true; otherwise their toolbar buttons are hidden.
                VenusCommon.HaspInfo hasp = VenusCommon.HaspInfo.Instance();
                this.toolBtnColorBar.Visible = hasp.IsHaspKey;
                this.toolBtnMarker.Visible = hasp.IsHaspKey;

                //設定ボタンのEnableを変更する
                SetEnableSettingButton();
                // Set last, so that from here on any close counts as a cancel until the register
                // button clears the flag; FormClosing reads it to decide whether to ask for
                // confirmation.
                this.isCancelClosing = true;
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
        }

        #region 画面操作イベント

        /// <summary>
        /// 設定ボタンクリック
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント</param>
        private void btnSettingRegist_Click(object sender, EventArgs e)
        {
            // Writes the marker dictionary first and the application settings second. The cancel
            // flag is cleared before Close, so FormClosing skips the unsaved-changes prompt.
            try
            {
                //プロジェクト情報を書き込む
                this.WriteProject();
                // Appに設定を保存する
                this.AppSettingSave();
                this.isCancelClosing = false;

                this.Close();
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
        }

        /// <summary>
        /// 取消ボタンクリック
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント</param>
        private void btnSettingCancel_Click(object sender, EventArgs e)
        {
            // Closing here leaves isCancelClosing true, so FormClosing checks for unsaved changes
            // and may keep the dialog open.
            this.Close();
        }

        /// <summary>
        /// 閉じる時
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント</param>
        private void SettingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only a cancel-type close is checked; after registering the flag is false and the
                // dialog closes without asking.
                if (this.CancelFlag)
                {
                    // 確認ダイヤログでのボタンフォーカスをCancelに設定
                    SetEnableSettingButton();
                    // フォーカスをcancelに移動
                    this.btnSettingCancel.Focus();
                    // The button state is recomputed just before this test, so the prompt appears
                    // only when some compared setting still differs from its stored value.
                    // Choosing Cancel sets e.Cancel, and the dialog stays open with the edits
                    // intact.
                    if (this.btnSettingRegist.Enabled == true)
                    {
                        if (MsgBox.Show("MESSAGE_TEXT_END_CONFIRMATION", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, "") == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
        }
        #endregion

        #region フォームコントロール関連の操作

        /// <summary>
        /// グループコントロールのアンカーを同じにする
        /// </summary>
        private void InitializeControlCondition()
        {
            // All five group boxes are moved to the origin and docked to fill PnlBody. They
            // overlap exactly, so ChangeGroup only has to toggle visibility and z-order.
            Point loc = new Point();
            loc.X = 0;
            loc.Y = 0;
            this.gbCalc.Location = loc;
            this.gbCalc.Dock = DockStyle.Fill;

            this.gbMarker.Location = loc;
            this.gbMarker.Dock = DockStyle.Fill;

            this.gbColorBar.Location = loc;
            this.gbColorBar.Dock = DockStyle.Fill;

            this.gbDisplay.Location = loc;
            this.gbDisplay.Dock = DockStyle.Fill;

            this.pnlOption.Dock = DockStyle.Fill;
            this.gbOption.Location = loc;
            this.gbOption.Dock = DockStyle.Fill;
            // The bottom padding is the part of PnlBody not covered by gbOption's display area,
            // plus the height of the button bar. For example, a 274-pixel body, a 250-pixel
            // display area and a 31-pixel bar give 24 + 31 = 55. The auto-scrolling pnlOption,
            // docked inside, then ends that far above the group box's bottom edge.
            this.gbOption.Padding = new Padding(0, 0, 0,
                (this.PnlBody.ClientRectangle.Height - this.gbOption.DisplayRectangle.Height) + this.panel1.DisplayRectangle.Height);
        }

        /// <summary>
        /// ツールボタンの変更(画面操作のGroupChange対応)
        /// </summary>
        /// <param name="Target"></param>
        /// <param name="ClickedItem"></param>
        private void ChangeGroup(Control Target, ToolStripButton ClickedItem)
        {
            // Every page is hidden and every toolbar button unchecked first, so after the call
            // exactly one page is visible and one button checked.
            this.gbCalc.Visible = false;
            this.gbMarker.Visible = false;
            this.gbColorBar.Visible = false;
            this.gbDisplay.Visible = false;
            this.gbOption.Visible = false;
            this.toolBtnCalc.Checked = false;
            this.toolBtnColorBar.Checked = false;
            this.toolBtnDisplay.Checked = false;
            this.toolBtnMarker.Checked = false;
            this.toolBtnOption.Checked = false;

            // Checked is set again after the reset because the buttons use CheckOnClick, and
            // clicking the page already shown would otherwise leave its button unchecked.
            // BringToFront lifts the page above the others that share the same docked area.
            Target.Visible = true;
            ClickedItem.Checked = true;
            Target.BringToFront();
        }

        #region イベント
        /// <summary>
        /// トップボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e"></param>
        private void toolBtnCalc_Click(object sender, EventArgs e)
        {
            try
            {
                // Each toolbar handler shows its page through ChangeGroup. During load,
                // SetModeWithSelectType also reaches these handlers through PerformClick.
                this.ChangeGroup(this.gbCalc, this.toolBtnCalc);
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
        }

        /// <summary>
        /// マーカーボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e"></param>
        private void toolBtnMarker_Click(object sender, EventArgs e)
        {
            try
            {
                this.ChangeGroup(this.gbMarker, this.toolBtnMarker);
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
        }

        /// <summary>
        /// 色バーボタンクリック時のイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e"></param>
        private void toolBtnColorBar_Click(object sender, EventArgs e)
        {
            try
            {
                this.ChangeGroup(this.gbColorBar, this.toolBtnColorBar);
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
        }

        /// <summary>
        /// 表示    
        /// </summary>
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e"></param>
        private void toolBtnDisplay_Click(object sender, EventArgs e)
        {
            try
            {
                this.ChangeGroup(this.gbDisplay, this.toolBtnDisplay);
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
        }


        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e"></param>
        private void dgvMarkerList_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {

                // Column 0 holds the read-only marker titles, so leaving it does not change the
                // edit mode.
                if (e.ColumnIndex == 0)
                {
                    return;
                }
                // After a data cell is left, the grid edits only when code calls BeginEdit, so a
                // keystroke alone does not open an editor; dgvMarkerList_CellClick supplies that
                // call.
                dgvMarkerList.EditMode = DataGridViewEditMode.EditProgrammatically;
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
        }
        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">セル選択イベント</param>
        private void dgvMarkerList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicks on the title column are ignored. A click on a data cell opens the editor
                // at once, and the false argument leaves the existing text unselected.
                if (e.ColumnIndex == 0)
                {
                    return;
                }
                dgvMarkerList.BeginEdit(false);
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 言語設定
        /// 
        /// 言語設定はモードに関係ないため、常に全てセット
        /// </summary>
        private void SettingLangage()
        {
            // Captions come from the XML text table, keyed by each control's Name and the current
            // language flag, so renaming a control in the designer changes which text it receives.
            // The toolbar icons are loaded by key at 32 pixels.
            Boolean isJapanease = VenusSettingData.GetInstance().IsJapanease;
            this.toolBtnCalc.Text = this.m_xml.GetXMLString(this.toolBtnCalc.Name, isJapanease);
            this.toolBtnMarker.Text = this.m_xml.GetXMLString(this.toolBtnMarker.Name, isJapanease);
            this.toolBtnColorBar.Text = this.m_xml.GetXMLString(this.toolBtnColorBar.Name, isJapanease);
            this.toolBtnDisplay.Text = this.m_xml.GetXMLString(this.toolBtnDisplay.Name, isJapanease);
            this.toolBtnOption.Text = this.m_xml.GetXMLString(this.toolBtnOption.Name, isJapanease);

            this.toolBtnCalc.Image = this.m_xml.GetIconImage("calculation_settings", 32);
            this.toolBtnMarker.Image = this.m_xml.GetIconImage("add_user_marker", 32);
            this.toolBtnColorBar.Image = this.m_xml.GetIconImage("Colorbar", 32);
            this.toolBtnDisplay.Image = this.m_xml.GetIconImage("displayFormat", 32);
            this.toolBtnOption.Image = this.m_xml.GetIconImage("option", 32);

            this.btnSettingRegist.Text = this.m_xml.GetXMLString(this.btnSettingRegist.Name, isJapanease);
            this.btnSettingCancel.Text = this.m_xml.GetXMLString(this.btnSettingCancel.Name, isJapanease);

            this.gbCalc.Text = this.m_xml.GetXMLString(this.gbCalc.Name, isJapanease);
            this.lblLnSet1.Text = this.m_xml.GetXMLString(this.lblLnSet1.Name, isJapanease);
            this.lblLnSet2.Text = this.m_xml.GetXMLString(this.lblLnSet2.Name, isJapanease);
            this.lblLnSet3.Text = this.m_xml.GetXMLString(this.lblLnSet3.Name, isJapanease);
            this.lblLnSet4.Text = this.m_xml.GetXMLString(this.lblLnSet4.Name, isJapanease);
            this.lblLnSet5.Text = this.m_xml.GetXMLString(this.lblLnSet5.Name, isJapanease);
            this.gbMarker.Text = this.m_xml.GetXMLString(this.gbMarker.Name, isJapanease);
            this.gbColorBar.Text = this.m_xml.GetXMLString(this.gbColorBar.Name, isJapanease);
            this.lblMinNum.Text = this.m_xml.GetXMLString(this.lblMinNum.Name, isJapanease);
            this.lblMaxNum.Text = this.m_xml.GetXMLString(this.lblMaxNum.Name, isJapanease);

            this.rbColorPattern1.Text = this.m_xml.GetXMLString(this.rbColorPattern1.Name, isJapanease);
            this.rbColorPattern2.Text = this.m_xml.GetXMLString(this.rbColorPattern2.Name, isJapanease);
            this.rbColorPattern3.Text = this.m_xml.GetXMLString(this.rbColorPattern3.Name, isJapanease);
            this.rbColorPattern4.Text = this.m_xml.GetXMLString(this.rbColorPattern4.Name, isJapanease);

            // The four color bar previews are images looked up by key, each shown beside the radio
            // button with the same number.
            this.upbColorPattern1.Image = this.m_xml.GetIconImage("Colorbar1");
            this.upbColorPattern2.Image = this.m_xml.GetIconImage("Colorbar2");
            this.upbColorPattern3.Image = this.m_xml.GetIconImage("Colorbar3");
            this.upbColorPattern4.Image = this.m_xml.GetIconImage("Colorbar4");

            this.gbDisplay.Text = this.m_xml.GetXMLString(this.gbDisplay.Name, isJapanease);
            this.gbTime.Text = this.m_xml.GetXMLString(this.gbTime.Name, isJapanease);
            this.rbSpanTime.Text = this.m_xml.GetXMLString(this.rbSpanTime.Name, isJapanease);
            this.rbAbsTime.Text = this.m_xml.GetXMLString(this.rbAbsTime.Name, isJapanease);
            this.gbDate.Text = this.m_xml.GetXMLString(this.gbDate.Name, isJapanease);
            this.rbYMD.Text = this.m_xml.GetXMLString(this.rbYMD.Name, isJapanease);
            this.rbDMY.Text = this.m_xml.GetXMLString(this.rbDMY.Name, isJapanease);
            this.rbMDY.Text = this.m_xml.GetXMLString(this.rbMDY.Name, isJapanease);
            this.gbDecimal.Text = this.m_xml.GetXMLString(this.gbDecimal.Name, isJapanease);
            this.rbDecimalDot.Text = this.m_xml.GetXMLString(this.rbDecimalDot.Name, isJapanease);
            this.rbDecimalCon.Text = this.m_xml.GetXMLString(this.rbDecimalCon.Name, isJapanease);

            // The window title uses a fixed key rather than the form's Name.
            this.Text = this.m_xml.GetXMLString("WindowTitleOptionSetting", isJapanease);

            this.gbOption.Text = this.m_xml.GetXMLString(this.gbOption.Name, isJapanease);
            this.gbAnalysysDistance.Text = this.m_xml.GetXMLString(this.gbAnalysysDistance.Name, isJapanease);
            this.rbAuto.Text = this.m_xml.GetXMLString(this.rbAuto.Name, isJapanease);
            this.rbRaw.Text = this.m_xml.GetXMLString(this.rbRaw.Name, isJapanease);
            this.lblAnalysysChangeMessage.Text = this.m_xml.GetXMLString(this.lblAnalysysChangeMessage.Name, isJapanease);
            this.gbIsOutTShortOnTlong.Text = this.m_xml.GetXMLString(this.gbIsOutTShortOnTlong.Name, isJapanease);
            this.isLimitedTShortWhenTLong.Text = this.m_xml.GetXMLString(this.isLimitedTShortWhenTLong.Name, true);
            this.gbIsOutTShortOnFreq.Text = this.m_xml.GetXMLString(this.gbIsOutTShortOnFreq.Name, isJapanease);
            this.isLimitedTShortWhenFreq.Text = this.m_xml.GetXMLString(this.isLimitedTShortWhenFreq.Name, true);
            this.gbNormalize.Text = this.m_xml.GetXMLString(this.gbNormalize.Name, isJapanease);
            this.isDoNormalization.Text = this.m_xml.GetXMLString(this.isDoNormalization.Name, isJapanease);
            this.gbOutputDivRowNum.Text = this.m_xml.GetXMLString(this.gbOutputDivRowNum.Name, isJapanease);
            this.lblOutputDivRowNum.Text = this.m_xml.GetXMLString(this.lblOutputDivRowNum.Name, isJapanease);

            this.gbTonalAudibility.Text = this.m_xml.GetXMLString(this.gbTonalAudibility.Name, isJapanease);
            this.gbRegressionRange.Text = this.m_xml.GetXMLString(this.gbRegressionRange.Name, isJapanease);
            this.rbRegressionRange1.Text = this.m_xml.GetXMLString(this.rbRegressionRange1.Name, isJapanease);
            this.rbRegressionRange2.Text = this.m_xml.GetXMLString(this.rbRegressionRange2.Name, isJapanease);
            this.rbRegressionRange3.Text = this.m_xml.GetXMLString(this.rbRegressionRange3.Name, isJapanease);
            this.rbRegressionRange4.Text = this.m_xml.GetXMLString(this.rbRegressionRange4.Name, isJapanease);
            this.gbToneSeekCriterion.Text = this.m_xml.GetXMLString(this.gbToneSeekCriterion.Name, isJapanease);
            this.rbToneSeekCriterion1.Text = this.m_xml.GetXMLString(this.rbToneSeekCriterion1.Name, isJapanease);
            this.rbToneSeekCriterion2.Text = this.m_xml.GetXMLString(this.rbToneSeekCriterion2.Name, isJapanease);
            this.rbToneSeekCriterion3.Text = this.m_xml.GetXMLString(this.rbToneSeekCriterion3.Name, isJapanease);
            this.rbToneSeekCriterion4.Text = this.m_xml.GetXMLString(this.rbToneSeekCriterion4.Name, isJapanease);
        }

        #region 設定関連

        /// <summary>
        /// 設定メニューから押下されたボタンに合わせてモードを変える
        /// </summary>
        private void SetModeWithSelectType()
        {
            // PerformClick raises the matching toolbar Click handler, which goes through
            // ChangeGroup. A StartMode outside the five listed values leaves page visibility as
            // the designer set it.
            switch (this.StartMode)
            {
                case SelectMode.ModeOperation:
                    {
                        //計算を開く
                        this.toolBtnCalc.PerformClick();
                        break;
                    }
                case SelectMode.ModeMarker:
                    {
                        //マーカーを開く
                        this.toolBtnMarker.PerformClick();
                        break;
                    }
                case SelectMode.ModeColorBar:
                    {
                        //色バーを開く
                        this.toolBtnColorBar.PerformClick();
                        break;
                    }
                case SelectMode.ModeDisplayFormat:
                    {
                        //表示形式を開く
                        this.toolBtnDisplay.PerformClick();
                        break;
                    }
                case SelectMode.Option:
                    {
                        this.toolBtnOption.PerformClick();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        #endregion

        #region マーカーリスト
        
        /// <summary>
        /// マーカータイトル初期化
        /// </summary>
        private void InitializeMarkerList()
        {
            // Builds a ten-row table and binds it to the grid. Column 0 is a padded, read-only
            // title; column 1 is the editable marker name, limited to 20 typed characters; column
            // 2 is a hidden, empty type column. Column 1 is filled later by ResetAllSetting and
            // AppSettingInitializeInfo.
            DataTable dt = new DataTable();
            Boolean isJapanease = VenusSettingData.GetInstance().IsJapanease;

            dgvMarkerList.RowHeadersVisible = false;    // 行ヘッダ非表示
            dgvMarkerList.ColumnHeadersVisible = false; // 列ヘッダ非表示

            // 列定義
            dt.Columns.Add(COLUNMS_MARKER_TITLE, Type.GetType(TYPE_STRING));
            dt.Columns.Add(COLUNMS_MARKER_DATA, Type.GetType(TYPE_STRING));
            dt.Columns.Add(COLUNMS_MARKER_TYPE, Type.GetType(TYPE_STRING));

            //マーカー数分だけ行を作成する
            for (int index = 0; index < MAXROWCOUNT_MARKER; index++)
            {
                // Each title is four spaces, then the localized template text, then the 1-based
                // row number; row index 2, for example, is titled with the template text followed
                // by 3.
                dt.Rows.Add(new object[] { 
                    MARKER_TITLE_DATA_PADDING + this.m_xml.GetXMLString(MARKER_TITLE_TEMPLATE, isJapanease) + (index + 1), 
                    string.Empty, 
                    string.Empty });
            }

            // After binding, DataSource is a DataTable, which ResetAllSetting and WriteProject
            // cast back to read and write rows. Column settings come after this line because the
            // grid creates its columns from the table when DataSource is set.
            dgvMarkerList.DataSource = dt;

            dgvMarkerList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill; // 列幅の自動調整：画面全体幅
            dgvMarkerList.Columns[COLUNMS_INDEX_TITLE].ReadOnly = true;                 // マーカータイトル列を読取専用

            //マーカーデータ琉は編集可能にする
            dgvMarkerList.Columns[COLUNMS_INDEX_DATA].ReadOnly = false;

            dgvMarkerList.Columns[COLUNMS_INDEX_TYPE].Visible = false;                  // マーカータイプ列を非表示
            dgvMarkerList.Columns[COLUNMS_INDEX_TITLE].Width = ROWHEADER_MARKER_WIDTH_TITLE;

            // 行の高さ変更不可
            dgvMarkerList.AllowUserToResizeRows = false;

            // ユーザーによるソート処理の禁止
            foreach (DataGridViewColumn column in dgvMarkerList.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // With row addition disabled, Rows.Count stays at MAXROWCOUNT_MARKER. IsChangedMarker
            // and dgvMarkerList_CellValueChanged rely on that when they index group04 and every
            // row.
            dgvMarkerList.AllowUserToAddRows = false; // ユーザーによる行追加を禁止
            dgvMarkerList.CurrentCell = null;         // 一番最初にはカレントセルを持っていないようにする

            // 表示位置(左、中央、右)
            dgvMarkerList.Columns[COLUNMS_INDEX_TITLE].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgvMarkerList.Columns[COLUNMS_INDEX_DATA].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            // 文字数オーバー防止
            (dgvMarkerList.Columns[COLUNMS_INDEX_DATA] as DataGridViewTextBoxColumn).MaxInputLength = 20;

            //一度クリックするとマーカーデータが編集状態になるようにする
            this.dgvMarkerList.CellClick +=
                new DataGridViewCellEventHandler(this.dgvMarkerList_CellClick);

            // The click and leave handlers are attached in code rather than in the designer;
            // together they make a single click on a data cell start editing.
            this.dgvMarkerList.CellLeave +=
                new DataGridViewCellEventHandler(this.dgvMarkerList_CellLeave);
        }
        #endregion

        #region アプリケーション設定関連

        /// <summary>
        /// ファイル情報の初期化を行う
        /// </summary>
        private void SettingInitializeInfo()
        {
            //全設定を初期化をする
            this.ResetAllSetting();
            //アプリの設定に初期化をする
            this.AppSettingInitializeInfo();
        }

        /// <summary>
        /// 全設定を初期化する
        /// </summary>
        private void ResetAllSetting()
        {
            // These hard-coded time rates are defaults, which AppSettingInitializeInfo overwrites
            // right after; they lie within the 1–99 range the first four boxes allow.
            this.nudLnSet1.Value = 5;
            this.nudLnSet2.Value = 10;
            this.nudLnSet3.Value = 50;
            this.nudLnSet4.Value = 90;
            this.nudLnSet5.Value = 95;

            int index = 0;

            // A missing user marker dictionary is created and stored back into VenusSettingData,
            // so WriteProject can assume it exists later.
            var userMarkDic = VenusSettingData.GetInstance().UserMarkarList;
            if (userMarkDic == null)
            {
                userMarkDic = new Dictionary<int, string>();
                VenusSettingData.GetInstance().UserMarkarList = userMarkDic;
            }

            DataTable dt = (DataTable)dgvMarkerList.DataSource;

            // Row i takes the dictionary entry with key i, or an empty name when that key is
            // absent. AppSettingInitializeInfo then replaces these names with the ones from
            // DialogInfo.
            foreach (DataRow r in dt.Rows)
            {
                if (userMarkDic.ContainsKey(index))
                {
                    r[COLUNMS_INDEX_DATA] = userMarkDic[index];
                }
                else 
                {
                    r[COLUNMS_INDEX_DATA] = string.Empty;
                }
                index++;
            }

            //色バーパターン設定
            this.rbColorPattern1.Checked = true;
            //経過時間設定
            this.rbSpanTime.Checked = true;
            //日付形式設定
            this.rbYMD.Checked = true;
            //小数点表記設定
            this.rbDecimalDot.Checked = true;

            // These radio defaults are only a fallback. AppSettingInitializeInfo and RestoreOption
            // check the stored choice afterwards, and a stored display index outside the expected
            // range leaves these defaults checked.
            this.rbRegressionRange1.Checked = true;
            this.rbToneSeekCriterion1.Checked = true;
        }

        /// <summary>
        /// プロジェクトレベル情報の書き込み
        /// </summary>
        private void WriteProject()
        {
            // Copies each row's marker name into the user marker dictionary under its row index,
            // updating existing keys and adding missing ones, so keys 0 to 9 are all present
            // afterwards. During load, ResetAllSetting made sure the dictionary is not null.
            int index = 0;
            var userMarkDic = VenusSettingData.GetInstance().UserMarkarList;
            DataTable dt = (DataTable)dgvMarkerList.DataSource;
            foreach (DataRow r in dt.Rows)
            {
                if (userMarkDic.ContainsKey(index))
                {
                    userMarkDic[index] = r[COLUNMS_INDEX_DATA].ToString();
                }
                else 
                {
                    userMarkDic.Add(index, r[COLUNMS_INDEX_DATA].ToString());
                }
                index++;
            }
        }

        /// <summary>
        /// アプリケーション情報の初期化
        /// </summary>
        private void AppSettingInitializeInfo()
        {
            // NumericUpDown throws on values outside its Minimum and Maximum. The stored rates
            // must therefore lie in 1–99 for the first four boxes and in 1.0–99.9 for the fifth.
            this.nudLnSet1.Value = (decimal)VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN1;
            this.nudLnSet2.Value = (decimal)VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN2;
            this.nudLnSet3.Value = (decimal)VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN3;
            this.nudLnSet4.Value = (decimal)VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN4;
            // The fifth rate can have one decimal place and is converted through its string form;
            // 95.5 prints as "95.5" and parses to the decimal 95.5.
            this.nudLnSet5.Value = decimal.Parse(VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN5.ToString());
            
            //Tagを設定
            this.nudLnSet1.Tag = this.nudLnSet1.Value;
            // Each box's Tag holds its last accepted value; nudLnSet_Validated restores it when a
            // new value is rejected as a duplicate.
            this.nudLnSet2.Tag = this.nudLnSet2.Value;
            this.nudLnSet3.Tag = this.nudLnSet3.Value;
            this.nudLnSet4.Tag = this.nudLnSet4.Value;
            this.nudLnSet5.Tag = this.nudLnSet5.Value;

            // Marker names from DialogInfo overwrite the dictionary values that ResetAllSetting
            // put into the rows; rows 0–9 take MarkerTypeNameIn01 to MarkerTypeNameIn10.
            this.dgvMarkerList.Rows[0].Cells[1].Value = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn01;
            this.dgvMarkerList.Rows[1].Cells[1].Value = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn02;
            this.dgvMarkerList.Rows[2].Cells[1].Value = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn03;
            this.dgvMarkerList.Rows[3].Cells[1].Value = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn04;
            this.dgvMarkerList.Rows[4].Cells[1].Value = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn05;
            this.dgvMarkerList.Rows[5].Cells[1].Value = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn06;
            this.dgvMarkerList.Rows[6].Cells[1].Value = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn07;
            this.dgvMarkerList.Rows[7].Cells[1].Value = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn08;
            this.dgvMarkerList.Rows[8].Cells[1].Value = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn09;
            this.dgvMarkerList.Rows[9].Cells[1].Value = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn10;

            //Tagを設定
            this.dgvMarkerList.Rows[0].Cells[1].Tag = this.dgvMarkerList.Rows[0].Cells[1].Value.ToString();
            // Each name cell's Tag keeps its last accepted text, which
            // dgvMarkerList_CellValueChanged writes back when an edit is rejected.
            this.dgvMarkerList.Rows[1].Cells[1].Tag = this.dgvMarkerList.Rows[1].Cells[1].Value.ToString();
            this.dgvMarkerList.Rows[2].Cells[1].Tag = this.dgvMarkerList.Rows[2].Cells[1].Value.ToString();
            this.dgvMarkerList.Rows[3].Cells[1].Tag = this.dgvMarkerList.Rows[3].Cells[1].Value.ToString();
            this.dgvMarkerList.Rows[4].Cells[1].Tag = this.dgvMarkerList.Rows[4].Cells[1].Value.ToString();
            this.dgvMarkerList.Rows[5].Cells[1].Tag = this.dgvMarkerList.Rows[5].Cells[1].Value.ToString();
            this.dgvMarkerList.Rows[6].Cells[1].Tag = this.dgvMarkerList.Rows[6].Cells[1].Value.ToString();
            this.dgvMarkerList.Rows[7].Cells[1].Tag = this.dgvMarkerList.Rows[7].Cells[1].Value.ToString();
            this.dgvMarkerList.Rows[8].Cells[1].Tag = this.dgvMarkerList.Rows[8].Cells[1].Value.ToString();
            this.dgvMarkerList.Rows[9].Cells[1].Tag = this.dgvMarkerList.Rows[9].Cells[1].Value.ToString();

            // The value-changed handler is attached only now, after the initial names are in
            // place. Loading the names therefore neither runs the empty/duplicate check nor
            // recolors the titles.
            this.dgvMarkerList.CellValueChanged += new DataGridViewCellEventHandler(this.dgvMarkerList_CellValueChanged);


            // Each stored index checks the radio button at that position in its group; an index
            // not listed leaves the default from ResetAllSetting. Checking a button raises its
            // CheckedChanged handler, which recolors the group and updates the register button.
            switch (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.ColorBarPattern)
            {
                case 0: this.rbColorPattern1.Checked = true; break;
                case 1: this.rbColorPattern2.Checked = true; break;
                case 2: this.rbColorPattern3.Checked = true; break;
                case 3: this.rbColorPattern4.Checked = true; break;
            }

            switch (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime)
            {
                case 0: this.rbSpanTime.Checked = true; break;
                case 1: this.rbAbsTime.Checked = true; break;
            }
            switch (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate)
            {
                case 0: this.rbYMD.Checked = true; break;
                case 1: this.rbDMY.Checked = true; break;
                case 2: this.rbMDY.Checked = true; break;
            }
            switch (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal)
            {
                case 0: this.rbDecimalDot.Checked = true; break;
                case 1: this.rbDecimalCon.Checked = true; break;
            }

            // The option controls are set from OptionParameter and then colored against it. At
            // this point they match, so they come out black, and lblAnalysysChangeMessage depends
            // only on StartupAnalysisDistance.
            this.RestoreOption();
            this.ColorChangeOption();

            this.save_flg = 1;
        }

        /// <summary>
        /// 解析条件の変更処理
        /// </summary>
        public void AppSettingSave()
        {
            //設定が変更されているか
            bool isOneWayChange = this.IsChangedLn() || this.IsChangedMarker() || this.IsChangedColor() || this.IsChangedTime() || this.IsChangedTimeFormat() || this.IsChangedDot()
                || this.IsChangedRegressionRange() || this.IsChangedToneSeekCriterion();

            // The change flags are computed before anything is overwritten, because they compare
            // the controls with the stored values. Once one rate comparison is true, the ternaries
            // keep it true. For example, a stored third rate of 50 against a box showing 60 sets
            // the flag whatever the fourth and fifth compare to. The first four rates go through
            // int.Parse of the decimal's text, the fifth through ParseDouble.
            this.IsUpdateDispTimeRate = (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN1 != int.Parse(this.nudLnSet1.Value.ToString()));
            this.IsUpdateDispTimeRate = this.IsUpdateDispTimeRate ? this.IsUpdateDispTimeRate : (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN2 != int.Parse(this.nudLnSet2.Value.ToString()));
            this.IsUpdateDispTimeRate = this.IsUpdateDispTimeRate ? this.IsUpdateDispTimeRate : (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN3 != int.Parse(this.nudLnSet3.Value.ToString()));
            this.IsUpdateDispTimeRate = this.IsUpdateDispTimeRate ? this.IsUpdateDispTimeRate : (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN4 != int.Parse(this.nudLnSet4.Value.ToString()));
            this.IsUpdateDispTimeRate = this.IsUpdateDispTimeRate ? this.IsUpdateDispTimeRate :
                !(VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN5 == VenusCore.Gears.Parameters.Extends.ParseDouble(this.nudLnSet5.Value.ToString()));

            // From here on the stored settings are overwritten, so any comparison with the saved
            // values has to happen before this point.
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN1 = int.Parse(this.nudLnSet1.Value.ToString());
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN2 = int.Parse(this.nudLnSet2.Value.ToString());
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN3 = int.Parse(this.nudLnSet3.Value.ToString());
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN4 = int.Parse(this.nudLnSet4.Value.ToString());
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN5 = VenusCore.Gears.Parameters.Extends.ParseDouble(this.nudLnSet5.Value.ToString());

            // The names are read from the grid's data column for rows 0 to 9 and written to the
            // ten stored marker names in order.
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn01 = this.dgvMarkerList.Rows[0].Cells[1].Value.ToString();
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn02 = this.dgvMarkerList.Rows[1].Cells[1].Value.ToString();
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn03 = this.dgvMarkerList.Rows[2].Cells[1].Value.ToString();
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn04 = this.dgvMarkerList.Rows[3].Cells[1].Value.ToString();
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn05 = this.dgvMarkerList.Rows[4].Cells[1].Value.ToString();
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn06 = this.dgvMarkerList.Rows[5].Cells[1].Value.ToString();
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn07 = this.dgvMarkerList.Rows[6].Cells[1].Value.ToString();
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn08 = this.dgvMarkerList.Rows[7].Cells[1].Value.ToString();
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn09 = this.dgvMarkerList.Rows[8].Cells[1].Value.ToString();
            VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn10 = this.dgvMarkerList.Rows[9].Cells[1].Value.ToString();

            // The radio groups are stored by position. Because of the final else branches, a group
            // with none of the earlier buttons checked stores its last index: 3 for the color bar,
            // 1 for time and decimal, and 2 for date.
            if (this.rbColorPattern1.Checked)
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.ColorBarPattern = 0;
            }
            else if (this.rbColorPattern2.Checked)
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.ColorBarPattern = 1;
            }
            else if (this.rbColorPattern3.Checked)
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.ColorBarPattern = 2;
            }
            else
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.ColorBarPattern = 3;
            }

            // The previous time format is kept so that IsUpdateDispFormatTime is raised only when
            // the stored value actually changes; this method only ever sets that flag to true.
            int tmpDispTime = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime;

            if (this.rbSpanTime.Checked)
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime = 0;
            }
            else
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime = 1;
            }

            if(tmpDispTime != VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime)
            {
                this.IsUpdateDispFormatTime = true;
            }

            if (this.rbYMD.Checked)
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate = 0;
            }
            else if (this.rbDMY.Checked)
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate = 1;
            }
            else
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate = 2;
            }

            if (this.rbDecimalDot.Checked)
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal = 0;
            }
            else
            {
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal = 1;
            }

            // UpdateOption writes the options page into OptionParameter after the display
            // settings.
            this.UpdateOption();

            this.UpdateFlg = isOneWayChange;

        }

        /// <summary>
        /// 設定プロジェクトの対象のボタンのみ変更をできるようにする
        /// </summary>
        private void SetEnableSettingButton()
        {
            // The button starts disabled and is enabled by the first check that finds a
            // difference. The order is time rates, markers, color bar, time, date, decimal, then
            // all option settings, and the remaining checks are skipped once one succeeds.
            this.btnSettingRegist.Enabled = false;
            //設定変更があるか
            if (this.IsChangedLn())
            {
                this.btnSettingRegist.Enabled = true;
                return;//いずれかで設定変更があるなら終了
            }
            if (this.IsChangedMarker())
            {
                this.btnSettingRegist.Enabled = true;
                return;//いずれかで設定変更があるなら終了
            }
            if (this.IsChangedColor())
            {
                this.btnSettingRegist.Enabled = true;
                return;//いずれかで設定変更があるなら終了
            }
            if (this.IsChangedTime())
            {
                this.btnSettingRegist.Enabled = true;
                return;//いずれかで設定変更があるなら終了
            }
            if (this.IsChangedTimeFormat())
            {
                this.btnSettingRegist.Enabled = true;
                return;//いずれかで設定変更があるなら終了
            }
            if (this.IsChangedDot())
            {
                this.btnSettingRegist.Enabled = true;
                return;//いずれかで設定変更があるなら終了
            }
            
            if (this.IsChangedOption())
            {
                this.btnSettingRegist.Enabled = true;
                return;//いずれかで設定変更があるなら終了
            }
        }

        /// <summary>
        /// 小数点表記変更検査
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedDot()
        {
            // For example, with DispFormatDecimal stored as 0 and rbDecimalCon checked, index 1
            // differs from 0 and a change is reported.
            return this.isRadioButtonValueChanged(this.group08, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal);
        }

        /// <summary>
        /// 表示日付形式変更検査
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedTimeFormat()
        {
            return this.isRadioButtonValueChanged(this.group07, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate);
        }

        /// <summary>
        /// 表示経過時間変更検査
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedTime()
        {
            return this.isRadioButtonValueChanged(this.group06, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime);
        }

        /// <summary>
        /// カラーパターン変更検査
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedColor()
        {
            return this.isRadioButtonValueChanged(this.group05, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.ColorBarPattern);
        }

        /// <summary>
        /// The stored enum is cast to int and compared with the position of the checked button in
        /// group09. The result is correct only when the enum's numeric values follow the button
        /// order.
        /// </summary>
        private Boolean IsChangedRegressionRange()
        {
            return this.isRadioButtonValueChanged(this.group09, (int)VenusCommon.Core.Instance.Project.AppSetting.OptionParameter.RegressionRange);
        }

        /// <summary>
        /// Same comparison as for the regression range, made against group10 and ToneSeekCriterion.
        /// </summary>
        private Boolean IsChangedToneSeekCriterion()
        {
            return this.isRadioButtonValueChanged(this.group10, (int)VenusCommon.Core.Instance.Project.AppSetting.OptionParameter.ToneSeekCriterion);
        }


        /// <summary>
        /// マーカー名称変更検査
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedMarker()
        {
            // Each row's name is compared with the name saved at load (group04), not with the last
            // accepted edit. Typing a new name and then restoring the original therefore counts as
            // unchanged.
            for (int index = 0; index < this.dgvMarkerList.Rows.Count; index++)
            {
                if (this.dgvMarkerList.Rows[index].Cells[1].Value.ToString() != this.group04[index])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 条件変更検査
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedLn()
        {
            // Each box is compared with the rate captured at load in group03. The decimal is cast
            // to double, so 95.5 in the fifth box equals a stored 95.5.
            for (int index = 0; index < this.group01.Length; index++)
            {
                if (this.group03[index] != (double)this.group01[index].Value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// ラジオボタン変更検査
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean isRadioButtonValueChanged(RadioButton[] src, int value)
        {
            // Reports a change only when a checked button's index differs from value. For group07
            // with value 2 and rbDMY (index 1) checked, it returns true; with no button checked,
            // it returns false.
            for (int index = 0; index < src.Length; index++)
            {
                if (src[index].Checked && (value != index))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 条件変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nudLnSet_Validated(object sender, EventArgs e)
        {
            // Runs when a time-rate box loses focus and validates. The loop finds the sender's
            // position and rejects a value equal to any other box. For example, with boxes at 5,
            // 10, 50, 90 and 95, entering 50 in the second box shows the invalid-input message and
            // returns that box to its Tag value, 10.
            NumericUpDown nud = (NumericUpDown)sender;
            int index = 0;
            for (int i = 0; i < this.group01.Length; i++)
            {
                if (nud != this.group01[i])
                {
                    if (nud.Value == this.group01[i].Value)
                    {
                        MsgBox.Show(this.m_xml.GetXMLString("MESSAGE_TEXT_INVALIDITY", true),
                            //60132=入力値が不正です。
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        nud.Value = (decimal)nud.Tag;
                        return;
                    }
                }
                else
                {
                    index = i;
                }
            }
            // Value is reassigned from the displayed text, so the committed value is what the box
            // shows before it is stored in Tag as the new fallback.
            nud.Value = Convert.ToDecimal(nud.Text);
            nud.Tag = nud.Value;
            // The matching label turns red while the box differs from the rate saved at load, and
            // black again once it matches.
            group02[index].ForeColor = this.group03[index] != (double)nud.Value ? Color.Red : Color.Black;
            this.SetEnableSettingButton();
        }

        /// <param name="sender">イベントハンドラ</param>
        /// <param name="e">変更があった時のイベント</param>
        private void dgvMarkerList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

            // Runs after a marker name cell changes, taking the edited row from CurrentCell. An
            // empty name, or one equal to any other row's name, is rejected: a warning is shown
            // and the cell is put back to its Tag value. For example, typing in row 2 a name
            // already used in row 5 restores row 2's previous name.
            Boolean isStr = false;
            int rowIndex = this.dgvMarkerList.CurrentCell.RowIndex;
            if (dgvMarkerList.Rows[rowIndex].Cells[1].Value.ToString() == "")
            {
                isStr = true;
            }
            for (int i = 0; i < this.dgvMarkerList.Rows.Count; i++)
            {
                if (rowIndex != i)
                {
                    if (dgvMarkerList.Rows[rowIndex].Cells[1].Value.ToString() == this.dgvMarkerList.Rows[i].Cells[1].Value.ToString())
                    {
                        isStr = true;
                    }
                }
            }
            if (isStr)
            {
                MsgBox.Show(this.m_xml.GetXMLString("MESSAGE_TEXT_INVALIDITY", true),
                    //60132=入力値が不正です。
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The handler is detached while the old value is written back, so the restore does
                // not run this check again. Removing a new delegate for the same method and target
                // detaches the existing one.
                this.dgvMarkerList.CellValueChanged -= new DataGridViewCellEventHandler(this.dgvMarkerList_CellValueChanged);
                dgvMarkerList.Rows[rowIndex].Cells[1].Value = dgvMarkerList.Rows[rowIndex].Cells[1].Tag;
                this.dgvMarkerList.CellValueChanged += new DataGridViewCellEventHandler(this.dgvMarkerList_CellValueChanged);

                return;
            }
            // An accepted name becomes the new fallback in Tag, and the row's title turns red
            // while the name differs from the one saved at load.
            dgvMarkerList.Rows[rowIndex].Cells[1].Tag = dgvMarkerList.Rows[rowIndex].Cells[1].Value;
            dgvMarkerList.Rows[rowIndex].Cells[0].Style.ForeColor = this.group04[rowIndex] != dgvMarkerList.Rows[rowIndex].Cells[1].Value.ToString() ? Color.Red : Color.Black;
            this.SetEnableSettingButton();
        }

        /// <summary>
        /// ラジオボタン：文字色の変更及び設定ボタンの有効制御
        /// </summary>
        /// <param name="target">チェックボックス対象</param>
        /// <param name="src">チェックボックスを押したもの</param>
        /// <param name="chackvalue">アプリチェックのインデックス</param>
        private void radioButtonValidate(RadioButton[] target, RadioButton src, int chackvalue)
        {

            // Each call paints the whole group black, then paints only src red when its index
            // differs from the stored index, so the colors reflect the button that raised the
            // latest CheckedChanged. Unchecking a button also raises the event, with that button
            // as src.
            for (int i = 0; i < target.Length; i++)
            {
                target[i].ForeColor = Color.Black;

                if (target[i] == src)
                {
                    target[i].ForeColor = chackvalue != i ? Color.Red : Color.Black;
                }
            }
            this.SetEnableSettingButton();
        }

        /// <summary>
        /// 色バーパターン：何を押した検査
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbColorPattern_CheckedChanged(object sender, EventArgs e)
        {
            // Each radio group's handler passes its own group array and stored index. The
            // regression-range and tone-seek handlers cast their enums to int for the same
            // comparison.
            this.radioButtonValidate(this.group05, (RadioButton)sender, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.ColorBarPattern);
        }

        /// <summary>
        /// 小数点表記：何を押した検査
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbDecimal_CheckedChanged(object sender, EventArgs e)
        {
            this.radioButtonValidate(this.group08, (RadioButton)sender, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal);
        }

        /// <summary>
        /// 経過時間表示：何を押した検査
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbTime_CheckedChanged(object sender, EventArgs e)
        {
            this.radioButtonValidate(this.group06, (RadioButton)sender, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime);
        }

        /// <summary>
        /// 日付形式：何を押した検査
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbDate_CheckedChanged(object sender, EventArgs e)
        {
            this.radioButtonValidate(this.group07, (RadioButton)sender, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate);
        }

        private void rbRegressionRange_CheckedChanged(object sender, EventArgs e)
        {
            this.radioButtonValidate(this.group09, (RadioButton)sender, (int)VenusCommon.Core.Instance.Project.AppSetting.OptionParameter.RegressionRange);
        }

        private void rbToneSeekCriterion_CheckedChanged(object sender, EventArgs e)
        {
            this.radioButtonValidate(this.group10, (RadioButton)sender, (int)VenusCommon.Core.Instance.Project.AppSetting.OptionParameter.ToneSeekCriterion);
        }
        #endregion

        /// <summary>
        /// ファイル同期がONになっているチャネルが2個以上ある場合、設定値の変更をさせない
        /// </summary>
        private void CheckSyncState()
        {
            // Counts the project channels whose IsSync is set. With two or more, both time-format
            // radio buttons are disabled, a localized message is shown, and gbTime grows by the
            // message's height to make room. With zero or one synced channel, nothing changes.
            int syncCount = 0;
            foreach (ChannelContext context in VenusCommon.Core.Instance.Project.ChContexts)
            {
                if (context.Parameter.IsSync) syncCount++;
            }
            if (syncCount > 1)
            {
                this.rbSpanTime.Enabled = false;
                this.rbAbsTime.Enabled = false;
                this.lblMsg.Text = this.m_xml.GetXMLString(this.lblMsg.Name, VenusSettingData.GetInstance().IsJapanease);
                this.lblMsg.Visible = true;
                this.gbTime.Height += this.lblMsg.Height;
            }
        }

        private void toolBtnOption_Click(object sender, EventArgs e)
        {
            try
            {
                this.ChangeGroup(this.gbOption, this.toolBtnOption);
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
        }

        /// <summary>
        /// Each options-page handler recolors the option controls against OptionParameter and then
        /// recomputes the register button.
        /// </summary>
        private void rbRaw_CheckedChanged(object sender, EventArgs e)
        {
            this.ColorChangeOption();
            this.SetEnableSettingButton();
        }

        private void rbAuto_CheckedChanged(object sender, EventArgs e)
        {
            this.ColorChangeOption();
            this.SetEnableSettingButton();
        }
        private void isLimitedTShortWhenTLong_CheckedChanged(object sender, EventArgs e)
        {
            this.ColorChangeOption();
            this.SetEnableSettingButton();
        }
        private void isLimitedTShortWhenFreq_CheckedChanged(object sender, EventArgs e)
        {
            this.ColorChangeOption();
            this.SetEnableSettingButton();
        }
        /// <summary>
        /// Raised on every value change of the row-count box, including assignments from code such
        /// as the one in RestoreOption.
        /// </summary>
        private void nudOutputDivRowNum_ValueChanged(object sender, EventArgs e)
        {
            this.ColorChangeOption();
            this.SetEnableSettingButton();
        }

        /// <summary>
        /// オプション設定値取得
        /// </summary>
        private void UpdateOption()
        {
            // Writes the options page back: rbAuto checked stores Auto, anything else stores Raw.
            Core.Instance.Project.AppSetting.OptionParameter.AnalysisDistance = this.rbAuto.Checked ? VenusCore.Gears.Parameters.AnalysisDistance.Auto : VenusCore.Gears.Parameters.AnalysisDistance.Raw;
            // The two limit checkboxes are stored inverted: a checked box stores false in its
            // IsOutput flag. This matches RestoreOption, which sets Checked to the negated flag.
            Core.Instance.Project.AppSetting.OptionParameter.IsOutputTshortWhenTlong = !this.isLimitedTShortWhenTLong.Checked;
            Core.Instance.Project.AppSetting.OptionParameter.IsOutputTshortWhenFreq = !this.isLimitedTShortWhenFreq.Checked;
            Core.Instance.Project.AppSetting.OptionParameter.IsDoNormalization = this.isDoNormalization.Checked;
            Core.Instance.Project.AppSetting.OptionParameter.OutputDivRowNum = (int)this.nudOutputDivRowNum.Value;

            // The conditional chain tests buttons 4, 3 and 2 in turn and falls back to the first
            // value, so with none of those three checked, the first value is stored.
            Core.Instance.Project.AppSetting.OptionParameter.RegressionRange = this.rbRegressionRange4.Checked ? VenusCore.Gears.Parameters.RegressionRange.RegressionRange4 : this.rbRegressionRange3.Checked ? VenusCore.Gears.Parameters.RegressionRange.RegressionRange3 : this.rbRegressionRange2.Checked ? VenusCore.Gears.Parameters.RegressionRange.RegressionRange2 : VenusCore.Gears.Parameters.RegressionRange.RegressionRange1;
            Core.Instance.Project.AppSetting.OptionParameter.ToneSeekCriterion = this.rbToneSeekCriterion4.Checked ? VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion4 : this.rbToneSeekCriterion3.Checked ? VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion3 : this.rbToneSeekCriterion2.Checked ? VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion2 : VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion1;
        }

        /// <summary>
        /// オプション設定値反映
        /// </summary>
        private void RestoreOption()
        {
            // rbRaw is set to the opposite of rbAuto. Setting Checked on these controls raises
            // their change handlers, which recolor the options and update the register button
            // during loading.
            this.rbAuto.Checked = (Core.Instance.Project.AppSetting.OptionParameter.AnalysisDistance == VenusCore.Gears.Parameters.AnalysisDistance.Auto);
            this.rbRaw.Checked = !this.rbAuto.Checked;

            this.isLimitedTShortWhenTLong.Checked = !Core.Instance.Project.AppSetting.OptionParameter.IsOutputTshortWhenTlong;
            this.isLimitedTShortWhenFreq.Checked = !Core.Instance.Project.AppSetting.OptionParameter.IsOutputTshortWhenFreq;
            this.isDoNormalization.Checked = Core.Instance.Project.AppSetting.OptionParameter.IsDoNormalization;
            // The stored row count must lie between the box's Minimum of 60000 and int.MaxValue,
            // or the assignment throws.
            this.nudOutputDivRowNum.Value = Core.Instance.Project.AppSetting.OptionParameter.OutputDivRowNum;

            // The guard chain picks the button for values 4, 3 or 2 and falls back to the first
            // button for any other value, so exactly one button in the group ends up checked.
            var regressionRangeRadio = Core.Instance.Project.AppSetting.OptionParameter.RegressionRange
                .ToGuards()
                .When(VenusCore.Gears.Parameters.RegressionRange.RegressionRange4, this.rbRegressionRange4)
                .When(VenusCore.Gears.Parameters.RegressionRange.RegressionRange3, this.rbRegressionRange3)
                .When(VenusCore.Gears.Parameters.RegressionRange.RegressionRange2, this.rbRegressionRange2)
                .Return(this.rbRegressionRange1);
            regressionRangeRadio.Checked = true;

            var toneSeekCriterionRadio = Core.Instance.Project.AppSetting.OptionParameter.ToneSeekCriterion
                .ToGuards()
                .When(VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion4, this.rbToneSeekCriterion4)
                .When(VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion3, this.rbToneSeekCriterion3)
                .When(VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion2, this.rbToneSeekCriterion2)
                .Return(this.rbToneSeekCriterion1);
            toneSeekCriterionRadio.Checked = true;
        }

        /// <summary>
        /// オプション「項目の文字色」を設定変更に応じて変更する。
        /// </summary>
        private void ColorChangeOption()
        {
            // Each entry pairs an option control with a flag derived from the stored
            // OptionParameter. For radio buttons and checkboxes, the flag is the Checked state the
            // control has when unchanged; for the row-count box, it tells whether the stored count
            // equals the current value.
            var args = new di<Control, bool>[] 
            {
                new di<Control, bool>(this.rbAuto, Core.Instance.Project.AppSetting.OptionParameter.AnalysisDistance == VenusCore.Gears.Parameters.AnalysisDistance.Auto),
                new di<Control, bool>(this.rbRaw, Core.Instance.Project.AppSetting.OptionParameter.AnalysisDistance == VenusCore.Gears.Parameters.AnalysisDistance.Raw),
                new di<Control, bool>(this.isLimitedTShortWhenTLong, !Core.Instance.Project.AppSetting.OptionParameter.IsOutputTshortWhenTlong),
                new di<Control, bool>(this.isLimitedTShortWhenFreq, !Core.Instance.Project.AppSetting.OptionParameter.IsOutputTshortWhenFreq),
                new di<Control, bool>(this.isDoNormalization, Core.Instance.Project.AppSetting.OptionParameter.IsDoNormalization),
                new di<Control, bool>(this.nudOutputDivRowNum, Core.Instance.Project.AppSetting.OptionParameter.OutputDivRowNum == (int)this.nudOutputDivRowNum.Value),
                new di<Control, bool>(this.rbRegressionRange1, Core.Instance.Project.AppSetting.OptionParameter.RegressionRange == VenusCore.Gears.Parameters.RegressionRange.RegressionRange1),
                new di<Control, bool>(this.rbRegressionRange2, Core.Instance.Project.AppSetting.OptionParameter.RegressionRange == VenusCore.Gears.Parameters.RegressionRange.RegressionRange2),
                new di<Control, bool>(this.rbRegressionRange3, Core.Instance.Project.AppSetting.OptionParameter.RegressionRange == VenusCore.Gears.Parameters.RegressionRange.RegressionRange3),
                new di<Control, bool>(this.rbRegressionRange4, Core.Instance.Project.AppSetting.OptionParameter.RegressionRange == VenusCore.Gears.Parameters.RegressionRange.RegressionRange4),
                new di<Control, bool>(this.rbToneSeekCriterion1, Core.Instance.Project.AppSetting.OptionParameter.ToneSeekCriterion == VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion1),
                new di<Control, bool>(this.rbToneSeekCriterion2, Core.Instance.Project.AppSetting.OptionParameter.ToneSeekCriterion == VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion2),
                new di<Control, bool>(this.rbToneSeekCriterion3, Core.Instance.Project.AppSetting.OptionParameter.ToneSeekCriterion == VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion3),
                new di<Control, bool>(this.rbToneSeekCriterion4, Core.Instance.Project.AppSetting.OptionParameter.ToneSeekCriterion == VenusCore.Gears.Parameters.ToneSeekCriterion.ToneSeekCriterion4),
            };
                
            args.ForEach(arg =>
            {
                // Colors are chosen by control type. A radio button is red only when it is checked
                // and its flag is false, so only the newly selected button of a changed group is
                // highlighted. A checkbox is red when its Checked differs from the flag, the
                // row-count box is red when its flag is false, and anything else stays black.
                // Example: with Raw stored and rbAuto checked, rbAuto is red and rbRaw black.
                Color c = arg.radio.ToCaseOf()
                    .Match<RadioButton, Color>(x => (x.Checked && (x.Checked != arg.state)) ? Color.Red : Color.Black)
                    .Match<CheckBox>(x => (x.Checked != arg.state) ? Color.Red : Color.Black)
                    .Match<NumericUpDown>(x => (!arg.state) ? Color.Red : Color.Black)
                    .Return(Color.Black);
                arg.radio.ForeColor = c;
            });

            // The restart notice compares rbAuto with StartupAnalysisDistance, not with the
            // current OptionParameter value. It therefore stays visible while the choice differs
            // from the startup value, even when the options page otherwise shows no change.
            this.lblAnalysysChangeMessage.Visible = this.IsChangedOptionStartupAnalysisDistance();
            this.lblAnalysysChangeMessage.ForeColor = Color.Red;
        }

        /// <summary>
        /// オプション設定の設定変更を比較する。
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedOption()
        {
            // True when any options-page control differs from OptionParameter; this is the part of
            // SetEnableSettingButton that covers the options page.
            return (
                this.IsChangedOptionAnalysisDistance() ||
                this.IsChangedOptionIsOutputTshortWhenTlong() ||
                this.IsChangedOptionIsOutputTshortWhenFreq() ||
                this.IsChangedOptionIsDoNormalization() ||
                this.IsChangedOptionMaxLine() ||
                this.IsChangedRegressionRange() ||
                this.IsChangedToneSeekCriterion());
        }

        /// <summary>
        /// オプション設定の最大行数の変更を比較する。
        /// </summary>
        /// <returns>true＝変更</returns>
        private bool IsChangedOptionMaxLine()
        {
            // The row-count box counts as changed whenever its integer value differs from the
            // stored OutputDivRowNum.
            return Core.Instance.Project.AppSetting.OptionParameter.OutputDivRowNum != (int)this.nudOutputDivRowNum.Value;
        }

        /// <summary>
        /// オプション設定の解析距離（連続モード/単発モード）の変更を比較する。
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedOptionAnalysisDistance()
        {
            // The stored value maps to true only for Auto and is then compared with rbAuto. For
            // example, with Raw stored and rbAuto checked, false != true reports a change.
            return (Core.Instance.Project.AppSetting.OptionParameter.AnalysisDistance
                .ToGuards()
                .When(VenusCore.Gears.Parameters.AnalysisDistance.Auto, true)
                .Return(false) != rbAuto.Checked);
        }

        /// <summary>
        /// オプション設定の解析距離（連続モード/単発モード）の変更を比較する。
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedOptionStartupAnalysisDistance()
        {
            // Same mapping as IsChangedOptionAnalysisDistance, but made against the value recorded
            // at startup; ColorChangeOption uses it to show or hide the notice label.
            return (Core.Instance.Project.AppSetting.StartupAnalysisDistance
                .ToGuards()
                .When(VenusCore.Gears.Parameters.AnalysisDistance.Auto, true)
                .Return(false) != rbAuto.Checked);
        }

        /// <summary>
        /// オプション設定の長時間定常音のハンドリング条件（有効/無効）の変更を比較する。
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedOptionIsOutputTshortWhenTlong()
        {
            // Equality means changed because the checkbox shows the negated flag. A stored true is
            // shown unchecked, so once the user checks the box, true == true reports a change.
            return Core.Instance.Project.AppSetting.OptionParameter.IsOutputTshortWhenTlong == this.isLimitedTShortWhenTLong.Checked;
        }

        /// <summary>
        /// オプション設定の短時間定常音のハンドリング条件（有効/無効）の変更を比較する。
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedOptionIsOutputTshortWhenFreq()
        {
            // Same inverted comparison as IsChangedOptionIsOutputTshortWhenTlong, applied to the
            // other limit checkbox.
            return Core.Instance.Project.AppSetting.OptionParameter.IsOutputTshortWhenFreq == this.isLimitedTShortWhenFreq.Checked;
        }

        /// <summary>
        /// オプション設定の「dBAに正規化する」（有効/無効）の変更を比較する。
        /// </summary>
        /// <returns>true＝変更</returns>
        private Boolean IsChangedOptionIsDoNormalization()
        {
            // Normalization is stored without inversion, so here a difference between the stored
            // flag and the checkbox means a change.
            return (Core.Instance.Project.AppSetting.OptionParameter.IsDoNormalization != this.isDoNormalization.Checked);
        }
    }
}
