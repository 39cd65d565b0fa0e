/*
 * Holds the main form's permission checks, analysis-data factory, diff-message builder,
 * project-save flow and toolbar handlers. Each permission check splits the relevant items into two
 * counts: WAV files or loaded channels by VX56 header, and loaded channels or template files by
 * GVA. It passes both counts to the current mode from ModeManager.New(). ProjectSaveMain runs
 * CanSaveProject first, then the folder dialog and the project save, then clears m_bIsSaveFlag,
 * sets m_bIsProjectExist and rebuilds the window title. Most toolbar clicks forward to the
 * matching menu handler, so both entry points behave the same.
 */
namespace Venus.Views
{
    using Infragistics.Win;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.UltraWinExplorerBar;
    using Infragistics.Win.UltraWinGrid;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using VenusCommon;
    using VenusCommon.Controllers;
    using VenusCore;
    using VenusCore.Gears;
    using VenusCore.Gears.Calc;
    using VenusCore.Gears.Data;
    using VenusCore.Gears.FileReader;
    using VenusCore.Gears.ModeManager;
    using VenusCore.Gears.Parameters;
    using VenusCore.Gears.Project.ProductOpen;
    using VenusDialogController;
    using VenusGraphController.UserControllers;

    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class VenusMain : Form
    {
        #region "メソッド(private)"

        /// <summary>
        /// WAV読み込み許可チェック
        /// </summary>
        /// <returns>true:許可 / false:禁止</returns>
        private bool CanOpenWAV(IOpenFileOrder order)
        {
            // Deferred query over the order's files. It is enumerated once inside the VX56
            // filter's Count and once more for the total.
            var wavpaths = from x in order.FileAndMarkers select x.FilePath;
            // The filter opens every file with WavFileReader and reads only its header chunks.
            // Files are opened when Count runs below, not here.
            var vx56paths = wavpaths.Where(x =>
            {
                using (var reader = new WavFileReader(x))
                {
                    // A file without a DramezaChunk yields null here and is counted as a non-VX56
                    // file.
                    var rc = reader.ReadHeader().FirstOrDefault(c => c is DramezaChunk) as DramezaChunk;
                    // The product type must match the literal exactly, including its trailing
                    // space, to count as VX56.
                    if (rc != null && rc.ProductType == "VX-56WR ")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            });
            // 読み込むファイルのうち VX56 とそれ以外の数
            var vx56Count = vx56paths.Count();
            // Example: four paths with one VX56 header give vx56Count 1 and notVX56Count 3.
            var notVX56Count = wavpaths.Count() - vx56Count;
            var vm = VenusCore.Gears.ModeManager.ModeManager.New();
            var current = vm.CurrentMode;
            // The restriction applies only when a HASP key is present. Without one, any mix of
            // files is allowed and the mode is never consulted.
            if (_HaspInfo.IsHaspKey && !current.AvailableWAVs(notVX56Count, vx56Count))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// プロジェクト読み込み許可チェック
        /// </summary>
        /// <returns>true:許可 / false:禁止</returns>
        private bool CanLoadProject()
        {
            // Unlike CanOpenWAV, this check asks the mode regardless of the HASP key.
            var current = VenusCore.Gears.ModeManager.ModeManager.New().CurrentMode;
            // 読み込んだ Wav のなかの ch とそれらが VX56 かどうかの区分け
            var loadedChContexts = from x in VenusCommon.Core.Instance.Project.ChContexts where x.IsLoaded select x;
            // The filter is not materialized, so each loaded channel's OrgFileChunks is scanned
            // twice, once for each Count call below.
            var vx56ChContexts = loadedChContexts.Where(x =>
            {
                // A channel whose original file chunks contain no DramezaChunk counts as non-VX56.
                var rc = x.Parameter.OrgFileChunks.FirstOrDefault(chunk => chunk is DramezaChunk) as DramezaChunk;
                if (rc != null && rc.ProductType == "VX-56WR ")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
            // 読み込んだチャネルのうち VX56 とそれ以外の数
            var notVX56Count = loadedChContexts.Count() - vx56ChContexts.Count();
            var vx56Count = vx56ChContexts.Count();
            // Example: five loaded channels, two of them VX56, call AvailableSettings(3, 2), with
            // the non-VX56 count first.
            return current.AvailableSettings(notVX56Count, vx56Count);
        }

        /// <summary>
        /// プロジェクト保存許可チェック
        /// </summary>
        /// <returns>true:許可/false:禁止</returns>
        private bool CanSaveProject()
        {
            var current = VenusCore.Gears.ModeManager.ModeManager.New().CurrentMode;
            // チャネル
            var loadedChContexts = from x in VenusCommon.Core.Instance.Project.ChContexts where x.IsLoaded select x;
            // Only channels whose IsLoaded is true are tested; unloaded channels count in neither
            // group.
            var enabledGVAChContexts = loadedChContexts.Where(x =>
            {
                return x.Parameter.GvAnalysis.IsEnabled;
            });
            // 有効になっているGVAと無効になっているGVAの数
            var invalidGVACount = enabledGVAChContexts.Count();
            // Here invalidGVACount holds the GVA-enabled channels and validGVACount the rest.
            // Example: five loaded channels with two enabled give (3, 2).
            var validGVACount = loadedChContexts.Count() - invalidGVACount;
            // The disabled count goes first and the enabled count second, the same argument order
            // CanLoadTemplete uses with its files.
            return current.AvailableSettings(validGVACount, invalidGVACount);
        }

        /// <summary>
        /// テンプレートの許可チェック
        /// </summary>
        /// <returns>true:許可/false:禁止</returns>
        private bool CanSaveTemplete()
        {
            // Same counting and argument order as CanSaveProject, applied when a template is
            // saved.
            var current = VenusCore.Gears.ModeManager.ModeManager.New().CurrentMode;
            // チャネル
            var loadedContexts = from x in VenusCommon.Core.Instance.Project.ChContexts where x.IsLoaded select x;
            var enabledGVAChContexts = loadedContexts.Where(x =>
            {
                return x.Parameter.GvAnalysis.IsEnabled;
            });
            // 有効になっているGVAと無効になっているGVAの数
            var invalidGVACount = enabledGVAChContexts.Count();
            var validGVACount = loadedContexts.Count() - invalidGVACount;
            return current.AvailableSettings(validGVACount, invalidGVACount);
        }

        /// <summary>
        /// テンプレート許可チェック
        /// </summary>
        /// <param name="name">モード名</param>
        /// <returns>true:許可/false:禁止</returns>
        private bool CanLoadTemplete(String name)
        {
            var current = VenusCore.Gears.ModeManager.ModeManager.New().CurrentMode;
            // Only the work directory itself is created here; the Templates subfolder for the mode
            // is not.
            string dir = ApplicationConfig.Instance.WorkDirectory;
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            dir = Path.Combine(dir, "Templates", name);
            // Directory.GetFiles throws DirectoryNotFoundException when Templates\name does not
            // exist. Only files matching No.*.xml in that folder are read, not subfolders.
            var files = Directory.GetFiles(dir, "No.*.xml");

            // Deferred: every enumeration below reloads and reparses each file. XDocument.Load
            // throws on malformed XML.
            var docs = from x in files select XDocument.Load(x);
            // First throws InvalidOperationException when a root has no GraphName child. Files
            // whose GraphName is empty are left out of both counts.
            var graphFile = from x in docs where ! string.IsNullOrEmpty(x.Root.Elements().First(e => e.Name == "GraphName").Value) select x;
            // A template file counts as notAssign when its root has any GvAnalysis child, whatever
            // that element's content.
            var notAssign = graphFile.Count(x => x.Root.Elements().Any(e => e.Name == "GvAnalysis"));

            // Example: four files with a graph name, one of them with GvAnalysis, call
            // AvailableSettings(3, 1).
            return current.AvailableSettings(graphFile.Count() - notAssign, notAssign);
        }

        /// <summary>
        /// 分析データ生成処理
        /// </summary>
        /// <param name="p">パラメータ</param>
        /// <returns>分析データ</returns>
        private CalcData MakeData(Parameter p)
        {
            // The first matching condition wins. A Wave or Level time type takes precedence
            // over any frequency type, and BandLevel is checked before FFT, so time BandLevel with
            // frequency FFT gives OctaveData. If nothing matches, the result is null.
            return GuardsExtension.ToGuards<VenusCore.Gears.Parameters.IAnalysisParameter>(p.Analysis)
                .When<CalcData>(a => a.TimeAnalysisType == TimeAnalysisType.Wave,
                      a => new LinearData(p.ToCalcParameter(VenusCommon.Core.Instance.Project)))
                .When(a => a.TimeAnalysisType == TimeAnalysisType.Level,
                      a => new LevelData(p.ToCalcParameter(VenusCommon.Core.Instance.Project)))
                .When(a => (a.TimeAnalysisType == TimeAnalysisType.BandLevel) || (a.FreqAnalysisType == FreqAnalysisType.OCT),
                      a => new OctaveData(p.ToCalcParameter(VenusCommon.Core.Instance.Project)))
                .When(a => (a.TimeAnalysisType == TimeAnalysisType.Spectrogram) || (a.FreqAnalysisType == FreqAnalysisType.FFT),
                      a => new FFTData(p.ToCalcParameter(VenusCommon.Core.Instance.Project)))
                .Return(a => null as CalcData);
        }

        /// <summary>
        /// 差分チェック結果の Enum を文字列リストに和訳して返す
        /// </summary>
        /// <param name="ret">差分チェック結果</param>
        /// <returns>文字列リスト</returns>
        private IEnumerable<string> ToDiffMsg(CommonConst.DIFFER_CHECK_COMP_SETTING ret)
        {
            // Each flag is tested on its own, so several set bits yield several messages in this
            // fixed order, and zero yields an empty sequence. Being an iterator, nothing is looked
            // up until the caller enumerates it.
            if ((ret & CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_WAV) > 0)
                yield return m_xml.GetXMLString("MESSAGE_TEXT_DIFFER_CHECK_LN", true);
            if ((ret & CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_MARKERSETTINGS) > 0)
                yield return m_xml.GetXMLString("MESSAGE_TEXT_DIFFER_CHECK_MARKER", true);
            if ((ret & CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_KIND_TIME) > 0)
                yield return m_xml.GetXMLString("MESSAGE_TEXT_DIFFER_ANALYZE_DISTANCE", true);
            if ((ret & CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_DATE_FORMAT) > 0)
                yield return m_xml.GetXMLString("MESSAGE_TEXT_DIFFER_DATE_FORMAT", true);
            if ((ret & CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_POINT_FORMAT) > 0)
                yield return m_xml.GetXMLString("MESSAGE_TEXT_DIFFER_DEC_FORMAT", true);
            if ((ret & CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_TIME_FORMAT) > 0)
                yield return m_xml.GetXMLString("MESSAGE_TEXT_DIFFER_TIME_FORMAT", true);
            if ((ret & CommonConst.DIFFER_CHECK_COMP_SETTING.DIFFER_COLOR) > 0)
                yield return m_xml.GetXMLString("MESSAGE_TEXT_DIFFER_COLOR_FORMAT", true);
        }

        /// <summary>
        /// Clears the save flag once a graph finishes loading a project, then unsubscribes itself
        /// so later loads do not fire it. The sender must be a TileBaseLineBarGraph or the cast
        /// throws. Removing a new delegate works because delegates compare equal by target and
        /// method.
        /// </summary>
        private void VenusMain_ProjectLoadEnd(object sender)
        {
            // 保存フラグをオフする。
            this.m_bIsSaveFlag = false;

            // プロジェクト読み込み完了時のイベントハンドラを破棄する。
            ((TileBaseLineBarGraph)sender).ProjectLoadEnd -= new TileBaseLineBarGraph.ProjectLoadEndEventHandler(VenusMain_ProjectLoadEnd);
        }

        #region プロジェクト保存処理
        /// <summary>
        /// プロジェクト保存
        /// </summary>
        /// <returns>true: キャンセル実施</returns>
        private bool ProjectSaveMain()
        {
            // The restriction check comes before any dialog, so a disallowed save never asks for a
            // folder.
            if (CanSaveProject()==false)
            {
                VenusCommon.MsgBox.Show("MESSAGETEXT_PROJECT_RESTRICTED_SAVE", MessageBoxButtons.OK, MessageBoxIcon.Error, "");
                // True here means the save did not happen, the same meaning as a user cancel.
                return true;
            }
            try
            {
                // ---- 保存先選択ダイアログ表示 ---- //
                frmFolderMain frm = new frmFolderMain();
                frm.DialogType = 2;
                // The flag is true only while the folder dialog is open.
                this.modalDialogVisible = true;
                frm.ShowDialog(this);
                this.modalDialogVisible = false;
                // Everything below runs only when a folder was chosen; a cancel leaves the flags
                // and title unchanged.
                if (!frm.IsCancel)
                {
                    this.Refresh();
                    this.Cursor = Cursors.Default;

                    // --------	プロジェクトの保存 -------- //
                    Console.WriteLine(frm.TargetFolderPath);
                    // Saves to the chosen folder with the dialog's wave and cache choices. A
                    // failure here skips the flag and title updates and is handled by the catches
                    // below.
                    VenusCommon.Core.Instance.Project.Save(frm.TargetFolderPath,
                                                            frm.IsChkWaveSave,
                                                            frm.IsSaveCacheData,
                                                            false);

                    // ---- プロジェクトの保存が終了したら、 --- //

                    // 保存判定フラグをオフにする。
                    m_bIsSaveFlag = false;

                    // プロジェクトの保存済みの判定フラグをオンにする。
                    m_bIsProjectExist = true;

                    // The name is read after Save so the title reflects the project as just saved.
                    string strProjectName = VenusCommon.Core.Instance.Project.Name;
                    //背景タイトル更新
                    string windowTitle = m_xml.GetXMLString("WindowTitleMain",
                                                            VenusSettingData.GetInstance().IsJapanease);

                    var mm = VenusCore.Gears.ModeManager.ModeManager.New();

                    // The mode builds the title from the localized template and the project name,
                    // with an empty third part.
                    windowTitle = mm.CurrentMode.GetTitleMain(windowTitle, strProjectName, "");

                    this.Text = windowTitle;
                }
                // False only after a completed save; true when the dialog was cancelled.
                return frm.IsCancel;
            }
            catch (OperationCanceledException)
            {
                /**************************/
                /* 操作中断ExceptionCatch */
                /**************************/

                // 強制終了メッセージ
                VenusCommon.MsgBox.Show("MESSAGE_TEXT_CATCH_EXCEPTION", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");

                // Every failure path returns true, so callers treat errors like a cancel.
                return true;

            }
            catch (IOException ex)
            {
                // Any IOException during the save shows the settings-save message after logging.
                this.TraceLog(ex);
                // 設定ファイル保存エラー
                VenusCommon.MsgBox.Show("MESSAGE_TEXT_ERROR_APPSETTING_SAVE", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");

                return true;

            }
            catch (Exception ex)
            {
                // Any other exception is logged and its full text is shown in a plain MessageBox.
                this.TraceLog(ex);
                /********************************/
                /* 分析工程保存異常ExceptionCatch */
                /********************************/

                // エラーメッセージ
                MessageBox.Show(ex.ToString());

                return true;

            }
            finally
            {
                // The cursor is reset on every path, including the error returns.
                this.Cursor = Cursors.Default;
            }
        }
        #endregion
        #endregion

        #region "メニュー/ツールバー イベント"
        /// <summary>
        /// ファイルオープンボタン処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントハンドラ</param>
        private void toolBtnOpenFile_Click(object sender, System.EventArgs e)
        {
            // Delegates to the menu handler so the toolbar button and the menu share one open
            // flow.
            this.menuFileOpen_Click(sender, e);
        }

        /// <summary>
        /// 設定パネル表示ボタン処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントハンドラ</param>
        private void toolBtnDisplaySettingPanel_Click(object sender, System.EventArgs e)
        {

            // 設定パネルを切り替える。
            this.menuDisplaySettingPanel_Click(sender, e);

            // グラフリストパネルを処理する。
            if (toolBtnDisplayGraphListPanel.Checked)
            {
                // After toggling the setting panel, the graph-list button is unchecked so both
                // buttons are not shown checked at once.
                toolBtnDisplayGraphListPanel.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// グラフリスト表示ボタン処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントハンドラ</param>
        private void toolBtnDisplayGraphListPanel_Click(object sender, System.EventArgs e)
        {

            // グラフパネルを切り替える。
            this.menuDisplayGraphListPanel_Click(sender, e);

            // 設定リストを処理する。

            if (toolBtnDisplaySettingPanel.Checked)
            {
                // The same mutual exclusion in reverse: showing the graph list unchecks the
                // setting-panel button.
                toolBtnDisplaySettingPanel.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// 名前を付けてプロジェクトを保存ボタン処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントハンドラ</param>
        private void toolBtnSaveProjectAs_Click(object sender, System.EventArgs e)
        {
            this.menuProjectSaveAs_Click(sender, e);
        }

        /// <summary>
        /// 分析データの出力ボタン処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントハンドラ</param>
        private void toolBtnSaveFile_Click(object sender, System.EventArgs e)
        {
            this.menuSaveDataInAnalysisRangeAs_Click(sender, e);
        }

        /// <summary>
        /// ウィザードスタートボタン処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントハンドラ</param>
        private void toolBtnStartWizard_Click(object sender, EventArgs e)
        {
            this.menuWizStart_Click(sender, e);
        }


        /// <summary>
        /// テンプレート読み込みボタン処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントハンドラ</param>
        private void toolBtnTemplateLoad_Click(object sender, EventArgs e)
        {
            this.menuTemplateLoad_Click(sender, e);
        }

        /// <summary>
        /// テンプレート書き込みボタン処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントハンドラ</param>
        private void toolBtnTemplateSave_Click(object sender, EventArgs e)
        {
            this.menuTemplateSave_Click(sender, e);
        }

        /// <summary>
        /// 重ね描きプロットボタン処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントハンドラ</param>
        private void toolBtnOverlayPlot_Click(object sender, EventArgs e)
        {
            this.menuEditOverWriteGraph_Click(sender, e);
        }

        /// <summary>
        /// ユーザマーカーボタン処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベントハンドラ</param>
        private void toolBtnUserMarker_Click(object sender, EventArgs e)
        {
            // Passes the button's checked state after the click, so marker mode follows the
            // toggle.
            this.VenusMain_ChangeMarkerMode(toolBtnUserMarker.Checked);
        }
        #endregion
    }
}
