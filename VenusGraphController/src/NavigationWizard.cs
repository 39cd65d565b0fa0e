/*
 * Runs a six-page step guide that sits above the main graph screen. Each page is one tab of the
 * wizard-style tab control. Every move between pages goes through SetNavigateCondition, which
 * updates the shared header, bolds the current step in the progress strip, selects the tab, checks
 * the file page's Next button and then raises a static event so the host can show the matching
 * work area. The click handlers only pick the target step, and the End and Cancel buttons raise
 * WizardEndEven and leave the wizard where it is. Because the events are static, a subscriber
 * hears every instance, which passes itself as sender; the host can steer the wizard through
 * IsCompProcess, SetButtonEnabled, SetCompAxisNavigate and InitNavivationWizard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// 案内機能UserControl
    /// </summary>
    public partial class NavigationWizard : UserControl
    {
        /// <summary>
        /// 案内機能(主画面)用デリゲート
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        public delegate void WizardMainEventHandler(object sender);
        /// <summary>
        /// 案内機能(主画面)イベント
        /// </summary>
        public static event WizardMainEventHandler WizardMainEvent = (sender) => { };

        /// <summary>
        /// 案内機能(波形読込)用デリゲート
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        public delegate void WizardExcuteWaveReadEventHandler(object sender);
        /// <summary>
        /// 案内機能(波形読込)イベント
        /// </summary>
        public static event WizardExcuteWaveReadEventHandler WizardExcuteWaveReadEvent = (sender) => { };

        /// <summary>
        /// 案内機能(全校正)用デリゲート
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        public delegate void WizardExcuteAllCalibrateEventHandler(object sender);
        /// <summary>
        /// 案内機能(全校正)イベント
        /// </summary>
        public static event WizardExcuteAllCalibrateEventHandler WizardExcuteAllCalibrateEvent = (sender) => { };

        /// <summary>
        /// 案内機能(全解析)用デリゲート
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        public delegate void WizardExcuteAllAnalyzeEventHandler(object sender);
        /// <summary>
        /// 案内機能(全解析)イベント
        /// </summary>
        public static event WizardExcuteAllAnalyzeEventHandler WizardExcuteAllAnalyzeEvent = (sender) => { };

        /// <summary>
        /// 案内機能(グラフ設定)用デリゲート
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        public delegate void WizardExcuteAllGraphSettingEventHandler(object sender);
        /// <summary>
        /// 案内機能(グラフ設定)イベント
        /// </summary>
        public static event WizardExcuteAllGraphSettingEventHandler WizardExcuteAllGraphSettingEvent = (sender) => { };

        /// <summary>
        /// 案内機能(後計算画面)用デリゲート
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        public delegate void WizardCompEventHandler(object sender);
        /// <summary>
        /// 案内機能(後計算画面)イベント
        /// </summary>
        public static event WizardCompEventHandler WizardCompEven = (sender) => { };

        /// <summary>
        /// ファイル保存設定用デリゲート
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        public delegate void WizardExcuteFileSaveEventHandler(object sender);
        /// <summary>
        /// ファイル保存設定イベント
        /// </summary>
        public static event WizardExcuteFileSaveEventHandler WizardExcuteFileSaveEvent = (sender) => { };

        /// <summary>
        /// 選択画面に戻すスルー用デリゲート
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        public delegate void WizardEndEventHandler(object sender);
        /// <summary>
        /// 選択画面に戻すスルーイベント
        /// </summary>
        public static event WizardEndEventHandler WizardEndEven = (sender) => { };

        /// <summary>
        /// 案内機能遷移状態
        /// </summary>
        private enum NAVIGATE_TYPE
        {
            /// <summary>
            /// The values also number the steps: START through COMP are 0 to 5, and
            /// GetWizardTitleStr shows the value plus one over six, so CALIBRATE (2) displays as
            /// step 3 of 6.
            /// </summary>
            START = 0,
            FILE_OPEN,
            CALIBRATE,
            ANALYZE,
            GRAPH_AXIS,
            COMP,
            /// <summary>
            /// RETURN is not a page. SetNavigateCondition turns it into the end event before any
            /// title, progress, tab or display code runs, so those switches never receive it.
            /// </summary>
            RETURN
        }

        /// <summary>
        /// XMLController
        /// </summary>
        private VenusCore.FileReader.XMLFileRead m_xml = new VenusCore.FileReader.XMLFileRead();

        /// <summary>
        /// 言語判定
        /// </summary>
        private bool isJapanease = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;

        /// <summary>
        /// 後計算の解析実行を押下したときにtrueにする
        /// </summary>
        public bool IsCompProcess { get; set; }

        /// <summary>
        /// Creates instance of NavigationWizard
        /// </summary>
        public NavigationWizard()
        {
            // The designer layout must exist before anything touches the labels and buttons.
            // Translated texts and the starting page are applied later in the Load handler, not
            // here. The language flag field was already read when the instance was created, before
            // this body runs.
            InitializeComponent();
            // The flag starts cleared, so the Return buttons on the calibrate and analyze pages
            // step one page back until the host sets it.
            IsCompProcess = false;
        }

        /// <summary>
        /// NavigationWizardがロードされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void NavigationWizard_Load(object sender, EventArgs e)
        {
            // Texts are translated first so page one appears with its captions. Entering START
            // then raises WizardMainEvent, so subscribers already attached are notified as soon as
            // the control loads. An exception is logged and printed but not rethrown, so it never
            // leaves the Load handler.
            try
            {
                // 言語設定
                this.SettingLangage();

                // 案内機能が起動した際の初期状態にする
                this.SetNavigateCondition(NAVIGATE_TYPE.START);
            }
            catch (Exception ex)
            {
                // Every handler in this class uses this log-then-print pattern. Since nothing is
                // rethrown, the wizard stays in whatever partial state it reached when the failure
                // happened.
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 案内機能が起動した際の初期状態にする
        /// </summary>
        public void InitNavivationWizard()
        {
            // The host calls this to bring the wizard back to page one. Unlike loading, it does
            // not reload the texts, and it leaves IsCompProcess as it was.
            try
            {
                // 案内機能が起動した際の初期状態にする
                this.SetNavigateCondition(NAVIGATE_TYPE.START);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        #region -イベント-

        /// <summary>
        /// btnWizardStartがClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardStart_Click(object sender, EventArgs e)
        {
            // Entering FILE_OPEN shows page two and raises WizardMainEvent. Through
            // SetEnableToDisplayBtn it also enables Next only when some channel is already loaded.
            try
            {
                // ファイル選択画面に遷移する
                this.SetNavigateCondition(NAVIGATE_TYPE.FILE_OPEN);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardCancelがClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardCancel_Click(object sender, EventArgs e)
        {
            // Cancel only raises WizardEndEven. The title, progress strip and tab stay as they
            // are, so the wizard still shows page one the next time it appears.
            try
            {
                // グラフが表示されている画面に戻る
                this.SetNavigateCondition(NAVIGATE_TYPE.RETURN);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnFileOpenがClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnFileOpen_Click(object sender, EventArgs e)
        {
            // The read handler runs synchronously. When it returns, the finally block recounts the
            // loaded channels, so Next on the file page reflects the file just opened. The recount
            // also runs when the handler threw.
            try
            {
                // The event is created with an empty handler, so this check passes and the call
                // reaches that placeholder and then each subscriber in the order it subscribed.
                if (null != WizardExcuteWaveReadEvent)
                {
                    // ファイルオープンダイアログを表示する
                    WizardExcuteWaveReadEvent(this);
                }
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // For example, with four channel contexts of which one reports IsLoaded, the count
                // is 1 and Next is enabled. With none loaded, Next is disabled and the user cannot
                // move on to calibration.
                this.SetEnableToDisplayBtn(NAVIGATE_TYPE.FILE_OPEN);
            }
        }

        /// <summary>
        /// btnWizardNext2がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardNext2_Click(object sender, EventArgs e)
        {
            // This button can only be clicked after at least one channel has loaded, since
            // SetEnableToDisplayBtn disables it otherwise. Entering CALIBRATE raises
            // WizardExcuteAllCalibrateEvent.
            try
            {
                // 補正設定画面に遷移する
                this.SetNavigateCondition(NAVIGATE_TYPE.CALIBRATE);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardEnd2がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardEnd2_Click(object sender, EventArgs e)
        {
            // Like every End button, this hands control back to the host through WizardEndEven
            // without changing the page.
            try
            {
                // グラフが表示されている画面に戻る
                this.SetNavigateCondition(NAVIGATE_TYPE.RETURN);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardNext3がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardNext3_Click(object sender, EventArgs e)
        {
            // The analyze event is raised inside the navigation, before the flag is cleared, so
            // its handlers still see the value the host set. If the navigation throws, the
            // clearing line is skipped and the flag keeps its value.
            try
            {
                // 解析画面に遷移する
                this.SetNavigateCondition(NAVIGATE_TYPE.ANALYZE);

                // 解析結果画面からの遷移であることを判断する為に、Falseを設定する
                this.IsCompProcess = false;
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardReturn3がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardReturn3_Click(object sender, EventArgs e)
        {
            try
            {
                // When the host has set IsCompProcess, Return reloads this same calibrate page and
                // raises the calibrate event again, instead of going back to file selection. The
                // flag is then cleared. For example, the host sets it to true: the first Return
                // goes from CALIBRATE to CALIBRATE, and a second Return goes to FILE_OPEN.
                if (IsCompProcess)
                {
                    // 後計算の解析実行から補正設定画面に遷移する
                    this.SetNavigateCondition(NAVIGATE_TYPE.CALIBRATE);

                    // 解析結果画面からの遷移であることを判断する為に、Falseを設定する
                    this.IsCompProcess = false;
                }
                else
                {
                    // ファイルオープン画面に戻る
                    this.SetNavigateCondition(NAVIGATE_TYPE.FILE_OPEN);
                }
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardEnd3がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardEnd3_Click(object sender, EventArgs e)
        {
            // Leaves the wizard on page three and lets the host take over again.
            try
            {
                // グラフが表示されている画面に戻る
                this.SetNavigateCondition(NAVIGATE_TYPE.RETURN);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardNext4がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardNext4_Click(object sender, EventArgs e)
        {
            // Entering GRAPH_AXIS raises WizardExcuteAllGraphSettingEvent. As on page three, the
            // flag is cleared only after that event has run, and not at all if the move throws.
            try
            {
                // グラフ軸設定画面に遷移する
                this.SetNavigateCondition(NAVIGATE_TYPE.GRAPH_AXIS);

                // 解析結果画面からの遷移であることを判断する為に、Falseを設定する
                this.IsCompProcess = false;
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardReturn4がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardReturn4_Click(object sender, EventArgs e)
        {
            try
            {
                // With IsCompProcess set, Return re-enters the analyze page and raises the analyze
                // event again. Otherwise it steps back to calibration, which re-raises the
                // calibrate event. Only the first branch clears the flag.
                if (IsCompProcess)
                {
                    // 後計算の解析実行に遷移する
                    this.SetNavigateCondition(NAVIGATE_TYPE.ANALYZE);

                    // 解析結果画面からの遷移であることを判断する為に、Falseを設定する
                    this.IsCompProcess = false;
                }
                else
                {
                    // 補正設定画面に遷移する
                    this.SetNavigateCondition(NAVIGATE_TYPE.CALIBRATE);
                }
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardEnd4がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardEnd4_Click(object sender, EventArgs e)
        {
            try
            {
                // グラフが表示されている画面に戻る
                this.SetNavigateCondition(NAVIGATE_TYPE.RETURN);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardNext5がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardNext5_Click(object sender, EventArgs e)
        {
            // Leads to the last page, whose host event is WizardCompEven. This handler does not
            // touch IsCompProcess.
            try
            {
                // 後計算画面に遷移する
                this.SetNavigateCondition(NAVIGATE_TYPE.COMP);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardReturn5がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardReturn5_Click(object sender, EventArgs e)
        {
            // Unlike Return on pages three and four, this ignores IsCompProcess. It always goes to
            // the analyze page and raises the analyze event again.
            try
            {
                // 解析画面に戻る
                this.SetNavigateCondition(NAVIGATE_TYPE.ANALYZE);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardEnd5がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardEnd5_Click(object sender, EventArgs e)
        {
            try
            {
                // グラフが表示されている画面に戻る
                this.SetNavigateCondition(NAVIGATE_TYPE.RETURN);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardSaveがClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Save raises the file-save event but does not change the page. The user stays on
                // page six and can save again, go back, or leave with End.
                if (null != WizardExcuteFileSaveEvent)
                {
                    // ファイル保存を行う
                    WizardExcuteFileSaveEvent(this);
                }
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardReturn6がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardReturn6_Click(object sender, EventArgs e)
        {
            // Going back to page five raises the graph-setting event again, so the host redisplays
            // that work area.
            try
            {
                // グラフ軸設定画面に戻る
                this.SetNavigateCondition(NAVIGATE_TYPE.GRAPH_AXIS);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// btnWizardEnd6がClickされた時に実行する処理
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベントクラス</param>
        private void btnWizardEnd6_Click(object sender, EventArgs e)
        {
            // The last page's End behaves like all the others: it raises WizardEndEven and keeps
            // page six selected.
            try
            {
                // グラフが表示されている画面に戻る
                this.SetNavigateCondition(NAVIGATE_TYPE.RETURN);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// 言語設定
        /// </summary>
        private void SettingLangage()
        {
            // 案内機能パネル テキスト
            lblWizardStart.Text = this.m_xml.GetXMLString(lblWizardStart.Name, isJapanease);
            // Each label text, including lblWizardStart above, is looked up by the control's Name,
            // so renaming a control in the designer changes its lookup key. The language comes
            // from the flag captured when this instance was created. The arrow labels are not
            // looked up and keep their designer text.
            lblFileOpen.Text = this.m_xml.GetXMLString(lblFileOpen.Name, isJapanease);
            lblWizardCalibrate.Text = this.m_xml.GetXMLString(lblWizardCalibrate.Name, isJapanease);
            lblAnlyze.Text = this.m_xml.GetXMLString(lblAnlyze.Name, isJapanease);
            lblGraphAxis.Text = this.m_xml.GetXMLString(lblGraphAxis.Name, isJapanease);
            lblWizardComp.Text = this.m_xml.GetXMLString(lblWizardComp.Name, isJapanease);

            // ボタン
            btnWizardStart.Text = this.m_xml.GetXMLString(btnWizardStart.Name, isJapanease);
            // Button captions use the same Name-keyed lookup. All seventeen buttons on the six
            // pages are set here at load, including those on tabs that are not yet shown.
            btnWizardCancel.Text = this.m_xml.GetXMLString(btnWizardCancel.Name, isJapanease);
            btnFileOpen.Text = this.m_xml.GetXMLString(btnFileOpen.Name, isJapanease);
            btnWizardNext2.Text = this.m_xml.GetXMLString(btnWizardNext2.Name, isJapanease);
            btnWizardEnd2.Text = this.m_xml.GetXMLString(btnWizardEnd2.Name, isJapanease);
            btnWizardNext3.Text = this.m_xml.GetXMLString(btnWizardNext3.Name, isJapanease);
            btnWizardReturn3.Text = this.m_xml.GetXMLString(btnWizardReturn3.Name, isJapanease);
            btnWizardEnd3.Text = this.m_xml.GetXMLString(btnWizardEnd3.Name, isJapanease);
            btnWizardNext4.Text = this.m_xml.GetXMLString(btnWizardNext4.Name, isJapanease);
            btnWizardReturn4.Text = this.m_xml.GetXMLString(btnWizardReturn4.Name, isJapanease);
            btnWizardEnd4.Text = this.m_xml.GetXMLString(btnWizardEnd4.Name, isJapanease);
            btnWizardNext5.Text = this.m_xml.GetXMLString(btnWizardNext5.Name, isJapanease);
            btnWizardReturn5.Text = this.m_xml.GetXMLString(btnWizardReturn5.Name, isJapanease);
            btnWizardEnd5.Text = this.m_xml.GetXMLString(btnWizardEnd5.Name, isJapanease);
            btnWizardSave.Text = this.m_xml.GetXMLString(btnWizardSave.Name, isJapanease);
            btnWizardReturn6.Text = this.m_xml.GetXMLString(btnWizardReturn6.Name, isJapanease);
            btnWizardEnd6.Text = this.m_xml.GetXMLString(btnWizardEnd6.Name, isJapanease);
        }

        /// <summary>
        /// 次画面へ進む
        /// </summary>
        private void SetNavigateCondition(NAVIGATE_TYPE type)
        {
            // RETURN only hands control back to the host. Every other step updates the header,
            // progress strip, tab and Next button before ChangeMainDisplay raises the host event.
            // A subscriber that calls SetButtonEnabled therefore acts on the page already shown,
            // and nothing later in this method overwrites what it set.
            if (type == NAVIGATE_TYPE.RETURN)
            {
                if (null != WizardEndEven)
                {
                    // グラフ表示に戻る
                    WizardEndEven(this);
                }
            }
            else
            {
                // タイトル設定
                this.lblNaviTitle.Text = this.GetWizardTitleStr(type);
                // The title carries the step counter and the remark does not. Both come from the
                // same key table as the control texts and use the same language flag.
                this.lblNaviRemark.Text = this.GetWizardTitleDetailStr(type);

                // 進捗状況設定
                this.SetEmphasizesOfCurrentNavegate(type);

                // 次画面へ遷移する
                this.ChangeNavigateControl(type);

                // 表示されているボタンの状態を変更する
                this.SetEnableToDisplayBtn(type);

                // メイン画面の表示を変更する
                this.ChangeMainDisplay(type);
            }
        }

        /// <summary>
        /// 案内機能の各画面タイトルを取得
        /// </summary>
        /// <param name="type">現在の画面</param>
        /// <returns>WizardTitle</returns>
        private string GetWizardTitleStr(NAVIGATE_TYPE type)
        {
            // The title stays empty when the lookup returns nothing. A missing key therefore shows
            // a blank title rather than a bare counter.
            string strWizardTitle = string.Empty;
            string strNaviTitle = string.Empty;
            string strTemp = string.Empty;

            // 案内機能ウィンドウに表示するタイトルを取得
            switch (type)
            {
                // Each step has its own title key. The keys follow the step names used by the
                // progress labels.
                case NAVIGATE_TYPE.START:
                    // 案内機能
                    strNaviTitle = "TitleStart";
                    break;
                case NAVIGATE_TYPE.FILE_OPEN:
                    // ファイル選択
                    strNaviTitle = "TitleFileOpen";
                    break;
                case NAVIGATE_TYPE.CALIBRATE:
                    // 補正設定
                    strNaviTitle = "TitleWizardCalibrate";
                    break;
                case NAVIGATE_TYPE.ANALYZE:
                    // 解析設定
                    strNaviTitle = "TitleAnlyze";
                    break;
                case NAVIGATE_TYPE.GRAPH_AXIS:
                    // グラフ軸設定
                    strNaviTitle = "TitleGraphAxis";
                    break;
                case NAVIGATE_TYPE.COMP:
                    // 後計算
                    strNaviTitle = "TitleWizardComp";
                    break;
            }
            // One lookup serves all six steps, so adding a step means adding a case above and a
            // key in the text table.
            strTemp = this.m_xml.GetXMLString(strNaviTitle, isJapanease);

            if (strTemp != string.Empty)
            {
                // The counter is the enum value plus one over a fixed six, inside full-width
                // parentheses. For example, GRAPH_AXIS (4) yields the looked-up title followed by
                // (5/6). A seventh step would need both the constant and the tab pages changed.
                strWizardTitle = strTemp + string.Format("（{0}/{1}）", Convert.ToString((int)type + 1), Convert.ToString(6));
            }

            return strWizardTitle;
        }

        /// <summary>
        /// 案内機能の各画面タイトルサブを取得
        /// </summary>
        /// <param name="type">現在の画面</param>
        /// <returns>WizardTitle</returns>
        private string GetWizardTitleDetailStr(NAVIGATE_TYPE type)
        {
            string strWizardTitleDetail = string.Empty;
            string strNaviTitleDetail = string.Empty;

            // This uses the same step-to-key pattern as the title, with a separate detail key for
            // each step.
            switch (type)
            {
                case NAVIGATE_TYPE.START:
                    strNaviTitleDetail = "TitleDetailStart";
                    break;
                case NAVIGATE_TYPE.FILE_OPEN:
                    strNaviTitleDetail = "TitleDetailFileOpen";
                    break;
                case NAVIGATE_TYPE.CALIBRATE:
                    strNaviTitleDetail = "TitleDetailWizardCalibrate";
                    break;
                case NAVIGATE_TYPE.ANALYZE:
                    strNaviTitleDetail = "TitleDetailAnlyze";
                    break;
                case NAVIGATE_TYPE.GRAPH_AXIS:
                    strNaviTitleDetail = "TitleDetailGraphAxis";
                    break;
                case NAVIGATE_TYPE.COMP:
                    strNaviTitleDetail = "TitleDetailWizardComp";
                    break;
            }
            // There is no empty check here, so the remark shows exactly what the lookup returns.
            strWizardTitleDetail = this.m_xml.GetXMLString(strNaviTitleDetail, isJapanease);

            return strWizardTitleDetail;
        }

        /// <summary>
        /// 案内機能の進捗状況
        /// </summary>
        /// <param name="type">変更する対象の表示画面</param>
        private void SetEmphasizesOfCurrentNavegate(NAVIGATE_TYPE type)
        {
            // All eleven progress labels, six step names and five arrows, are reset to regular and
            // disabled first. This way only the current step and its arrow end up emphasized,
            // whatever the previous step was.
            this.SetEmphasizes(lblWizardStart, false);
            this.SetEmphasizes(lblWizardStartAdvance, false);
            this.SetEmphasizes(lblFileOpen, false);
            this.SetEmphasizes(lblFileOpenAdvance, false);
            this.SetEmphasizes(lblWizardCalibrate, false);
            this.SetEmphasizes(lblCalibrateAdvance, false);
            this.SetEmphasizes(lblAnlyze, false);
            this.SetEmphasizes(lblAnlyzeAdvance, false);
            this.SetEmphasizes(lblGraphAxis, false);
            this.SetEmphasizes(lblGraphAxisAdvance, false);
            this.SetEmphasizes(lblWizardComp, false);

            switch (type)
            {
                case NAVIGATE_TYPE.START:
                    SetEmphasizes(this.lblWizardStart, true);
                    SetEmphasizes(this.lblWizardStartAdvance, true);
                    break;
                case NAVIGATE_TYPE.FILE_OPEN:
                    SetEmphasizes(this.lblFileOpen, true);
                    SetEmphasizes(this.lblFileOpenAdvance, true);
                    break;
                case NAVIGATE_TYPE.CALIBRATE:
                    SetEmphasizes(this.lblWizardCalibrate, true);
                    SetEmphasizes(this.lblCalibrateAdvance, true);
                    break;
                case NAVIGATE_TYPE.ANALYZE:
                    SetEmphasizes(this.lblAnlyze, true);
                    SetEmphasizes(this.lblAnlyzeAdvance, true);
                    break;
                case NAVIGATE_TYPE.GRAPH_AXIS:
                    SetEmphasizes(this.lblGraphAxis, true);
                    SetEmphasizes(this.lblGraphAxisAdvance, true);
                    break;
                // The last step has no arrow label after it, so only its name is emphasized.
                case NAVIGATE_TYPE.COMP:
                    SetEmphasizes(this.lblWizardComp, true);
                    break;
            }
        }

        /// <summary>
        /// LabelのフォントTypeとEnableを変更する
        /// </summary>
        /// <param name="Target">変更する対象のLabel</param>
        /// <param name="IsTarget">true：強調する、false：強調しない</param>
        private void SetEmphasizes(Control Target, bool IsTarget)
        {
            if (IsTarget)
            {
                // Emphasis uses a bold twelve-point font in the same face and character set the
                // designer gives these labels. The other branch restores the designer's regular
                // font.
                Target.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            }
            else
            {
                Target.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            }
            // Enabled follows emphasis, so WinForms draws every non-current step label in its
            // greyed disabled style.
            Target.Enabled = IsTarget;
        }

        /// <summary>
        /// 次画面へ進む
        /// </summary>
        private void ChangeNavigateControl(NAVIGATE_TYPE type)
        {
            switch (type)
            {
                case NAVIGATE_TYPE.START:
                    // Steps map one-to-one onto the six tab pages in designer order, and selecting
                    // a tab swaps the button row. The header panel and progress strip are shared
                    // controls of the tab control, so they stay visible on every page.
                    utcWizard.SelectedTab = utpWizard01.Tab;
                    break;
                case NAVIGATE_TYPE.FILE_OPEN:
                    utcWizard.SelectedTab = utpWizard02.Tab;
                    break;
                case NAVIGATE_TYPE.CALIBRATE:
                    utcWizard.SelectedTab = utpWizard03.Tab;
                    break;
                case NAVIGATE_TYPE.ANALYZE:
                    utcWizard.SelectedTab = utpWizard04.Tab;
                    break;
                case NAVIGATE_TYPE.GRAPH_AXIS:
                    utcWizard.SelectedTab = utpWizard05.Tab;
                    break;
                case NAVIGATE_TYPE.COMP:
                    utcWizard.SelectedTab = utpWizard06.Tab;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// メインの表示画面を変更する
        /// </summary>
        /// <param name="type"></param>
        private void ChangeMainDisplay(NAVIGATE_TYPE type)
        {
            switch (type)
            {
                // The opening step and file selection both raise WizardMainEvent, so the host
                // receives the same notification for the first two pages.
                case NAVIGATE_TYPE.START:
                    if (null != WizardMainEvent)
                    {
                        // 波形選択画面を表示する
                        WizardMainEvent(this);
                    }
                    break;
                case NAVIGATE_TYPE.FILE_OPEN:
                    if (null != WizardMainEvent)
                    {
                        // 波形選択画面を表示する
                        WizardMainEvent(this);
                    }
                    break;
                // From here on, each step has its own event. Going back to a step with a Return
                // button raises its event again, because every navigation ends here.
                case NAVIGATE_TYPE.CALIBRATE:
                    if (null != WizardExcuteAllCalibrateEvent)
                    {
                        // 補正設定を行う
                        WizardExcuteAllCalibrateEvent(this);
                    }
                    break;
                case NAVIGATE_TYPE.ANALYZE:
                    if (null != WizardExcuteAllAnalyzeEvent)
                    {
                        // 解析設定開始
                        WizardExcuteAllAnalyzeEvent(this);
                    }
                    break;
                case NAVIGATE_TYPE.GRAPH_AXIS:
                    if (null != WizardExcuteAllGraphSettingEvent)
                    {
                        // グラフ軸設定開始
                        WizardExcuteAllGraphSettingEvent(this);
                    }
                    break;
                // The last page's event also fires when the host jumps here through
                // SetCompAxisNavigate.
                case NAVIGATE_TYPE.COMP:
                    if (null != WizardCompEven)
                    {
                        // 後計算画面
                        WizardCompEven(this);
                    }
                    break;
            }
        }

        /// <summary>
        /// 表示しているアイコンのビジブルを変更する
        /// </summary>
        /// <param name="type">遷移しようとしているアイコンのNAVIGATE_TYPE</param>
        private void SetEnableToDisplayBtn(NAVIGATE_TYPE type)
        {
            // Only FILE_OPEN has a rule. For every other step this method leaves all buttons as
            // they are.
            int iDispaleyFile = 0, i = 0;
            switch (type)
            {
                case NAVIGATE_TYPE.FILE_OPEN:

                    iDispaleyFile = 0;
                    // Counts the channel contexts of the shared project that report IsLoaded. An
                    // empty ChContexts array gives zero, which disables Next.
                    for (i = 0; i < VenusCommon.Core.Instance.Project.ChContexts.Length; i++)
                    {
                        if (VenusCommon.Core.Instance.Project.ChContexts[i].IsLoaded)
                        {
                            iDispaleyFile++;
                        }
                    }
                    // For example, three contexts with only the second loaded give a count of 1,
                    // which enables Next.
                    if (iDispaleyFile == 0)
                    {
                        this.btnWizardNext2.Enabled = false;
                    }
                    else
                    {
                        this.btnWizardNext2.Enabled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// 後計算画面に遷移する
        /// </summary>
        public void SetCompAxisNavigate()
        {
            // The host calls this to jump straight to page six from any page. WizardCompEven fires
            // exactly as it does for btnWizardNext5, and IsCompProcess is left unchanged.
            try
            {
                // 後計算画面に遷移する
                this.SetNavigateCondition(NAVIGATE_TYPE.COMP);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 次へや戻るボタンの有効、無効を設定する
        /// </summary>
        /// <param name="dpPattern"></param>
        /// <param name="bEnabled"></param>
        public void SetButtonEnabled(VenusCommon.Controllers.VenusInfo.displayPattern dpPattern, bool bEnabled)
        {
            // Each display pattern locks or unlocks all three buttons of one page together:
            // Calibration for page three, analyze for page four and Graph for page five. Other
            // patterns, and the buttons on pages one, two and six, are left unchanged. Navigation
            // never re-enables these buttons, so a caller that disables them must enable them
            // again itself.
            switch (dpPattern)
            {
                // 解析結果画面
                case VenusCommon.Controllers.VenusInfo.displayPattern.Calibration:

                    this.btnWizardNext3.Enabled = bEnabled;
                    this.btnWizardReturn3.Enabled = bEnabled;
                    this.btnWizardEnd3.Enabled = bEnabled;
                    break;

                // グラフ画面
                case VenusCommon.Controllers.VenusInfo.displayPattern.analyze:

                    this.btnWizardNext4.Enabled = bEnabled;
                    this.btnWizardReturn4.Enabled = bEnabled;
                    this.btnWizardEnd4.Enabled = bEnabled;
                    break;

                // 後計算画面
                case VenusCommon.Controllers.VenusInfo.displayPattern.Graph:

                    this.btnWizardNext5.Enabled = bEnabled;
                    this.btnWizardReturn5.Enabled = bEnabled;
                    this.btnWizardEnd5.Enabled = bEnabled;
                    break;
            }
        }
        #endregion
    }
}
