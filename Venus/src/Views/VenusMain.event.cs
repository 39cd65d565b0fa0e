/*
 * Handles the main window's analysis, display and start-up events for the active channel panel and
 * its graph tiles. The two analysis-start handlers adjust the active panel's selected range,
 * calculation range and dB flag, then redraw through GraphRefresh. AfterAnalysisProc then starts
 * the bar graphs of tiles whose frequency analysis has just been switched on.
 * InitializeMainDisplay sets the menu and toolbar texts and icons from the XML resource, shows the
 * default layout and subscribes the handlers, including static wizard events, so it is meant to
 * run once. MainDisplaySetting picks the visible panel set for a display pattern, and
 * ExecuteTonalCalculation_Event runs the tonal calculation on a worker task, sending each UI step
 * back to the form's thread.
 */
#region Using
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;


using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;

using VenusCore.Gears;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Modules;
using VenusCore.Gears.Modules.Tonal;
using VenusCore.Gears.Parameters;

using VenusGraphController.UserControllers;
using VenusGraphController.UserControllers.Settings;
using VenusCommon;
using VenusCommon.Controllers;

#endregion

namespace Venus.Views
{
    public partial class VenusMain
    {
        /// <summary>
        /// 解析実行時イベント
        /// </summary>
        private void AnalysisStartEvent(object sender, EventArgs e)
        {
            // The steps run in a fixed order. Menus are greyed out and the wait cursor is shown.
            // For FFT the selected range is replaced, the calculation range is then derived from
            // that range, and only then is the graph refreshed in analysis mode. Any failure lands
            // in one of the two catch blocks, and the finally block puts the cursor back in every
            // case, including when the menu call itself throws.
            try
            {
                // MenuEvent GrayOut制御
                this.MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.ANALYSIS_START);

                // マウスカーソル変更
                this.Cursor = Cursors.WaitCursor;

                // 解析モードで画面更新
                var chContext = VenusSettingData.GetInstance().activePanel;

                // FFT解析の場合にFFT枠平均を行うための範囲を取得する
                if (chContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    // For FFT the selected range is overwritten with the range GetFFTFrameRange
                    // returns for frame averaging. This must happen before SetTimeGraphCalcRange
                    // below, which reads MonitorSelectRange; swapping the two would build the
                    // calculation range from the unadjusted selection. Because the range is
                    // written back into the parameters, the adjusted range stays in place after
                    // the run.
                    chContext.Parameter.MonitorSelectRange = Functions.GetFFTFrameRange(chContext.Parameter, chContext.Parameter.MonitorSelectRange);
                }

                // 選択範囲をもとに計算範囲を設定する
                chContext.Parameter.SetTimeGraphCalcRange(chContext.Parameter.MonitorSelectRange);

                // 時間周波数歪率解析時はdBに切り替え
                if (chContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.TimeFrequencyAnalysis)
                {
                    // Time-frequency analysis forces the time axis into dB display. The settings
                    // tree is then given a new SettingManager over the same active parameters and
                    // redrawn, so its check box shows the flag that was just set.
                    chContext.Parameter.Axis.IsTimeAxisDBDisplay = true;

                    //チェックボックスをtrueに切り替える
                    this.mainTreeAnalysis2.SetParameter(new SettingManager(VenusSettingData.GetInstance().activePanel.Parameter));
                    this.mainTreeAnalysis2.ViewControls();
                }

                // 解析の再実行（画面更新）
                this.GraphRefresh(ProcMode.Analysis);
            }
            catch (System.IO.IOException ioEx)
            {
                // 他ソフトで開いている際の警告表示
                // ファイルストリーム上で発生した例外（ファイルが見つからないなど）
                ioEx.TraceLog(this);
                // An IOException, such as a file held open by another program or not found, is
                // logged and reported with the resource-keyed warning instead of the raw exception
                // text.
                MsgBox.Show("MESSAGE_TEXT_CATCH_FILENOTFOUND_EXCEPTION", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
            }
            catch (Exception ex)
            {
                // Every other exception is logged and shown with its full ToString text, stack
                // trace included. The handler then returns normally, so the event source never
                // sees the exception.
                ex.TraceLog(this);
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // マウスカーソル変更
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// GV解析実行時イベント
        /// </summary>
        private void GvAnalysisStartEvent(object sender, EventArgs e)
        {
            // Runs the same steps as AnalysisStartEvent, but reads the FFT and time-frequency
            // choices from GvAnalysis instead of Analysis and refreshes with ProcMode.GvAnalysis.
            // Keep the two handlers in step when changing their shared order of steps.
            try
            {
                // MenuEvent GrayOut制御
                this.MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.ANALYSIS_START);

                // マウスカーソル変更
                this.Cursor = Cursors.WaitCursor;

                // 解析モードで画面更新
                var chContext = VenusSettingData.GetInstance().activePanel;

                // FFT解析の場合にFFT枠平均を行うための範囲を取得する
                if (chContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    // The FFT range adjustment here is chosen by the GV frequency type alone. For
                    // example, with GvAnalysis set to FFT and Analysis set to something else, only
                    // this handler adjusts the range.
                    chContext.Parameter.MonitorSelectRange = Functions.GetFFTFrameRange(chContext.Parameter, chContext.Parameter.MonitorSelectRange);
                }

                // 選択範囲をもとに計算範囲を設定する
                chContext.Parameter.SetTimeGraphCalcRange(chContext.Parameter.MonitorSelectRange);

                // 時間周波数歪率解析時はdBに切り替え
                if (chContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.TimeFrequencyAnalysis)
                {
                    // The dB switch depends on the GV time analysis type, but it writes the same
                    // Axis flag that the normal analysis path sets.
                    chContext.Parameter.Axis.IsTimeAxisDBDisplay = true;

                    //チェックボックスをtrueに切り替える
                    this.mainTreeAnalysis2.SetParameter(new SettingManager(VenusSettingData.GetInstance().activePanel.Parameter));
                    // The settings tree is rebuilt from the active parameters, so its check box
                    // matches the dB display flag set above, as in the normal analysis path.
                    this.mainTreeAnalysis2.ViewControls();
                }

                // 解析の再実行（画面更新）
                this.GraphRefresh(ProcMode.GvAnalysis);
            }
            catch (System.IO.IOException ioEx)
            {
                // 他ソフトで開いている際の警告表示
                // ファイルストリーム上で発生した例外（ファイルが見つからないなど）
                ioEx.TraceLog(this);
                // The same file warning as the normal analysis path, shown through the resource
                // key.
                MsgBox.Show("MESSAGE_TEXT_CATCH_FILENOTFOUND_EXCEPTION", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
            }
            catch (Exception ex)
            {
                ex.TraceLog(this);
                // Other failures are logged and shown in full, and the cursor is still restored by
                // the finally block.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // マウスカーソル変更
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 解析後処理
        /// </summary>
        /// <param name="chcontext">チャンネルコンテキスト</param>
        /// <param name="isAll">全て処理化のフラグ</param>
        private void AfterAnalysisProc(ChannelContext chcontext, bool isAll)
        {
            // プロダクトキー利用時に実行する
            if (this._HaspInfo.IsHaspKey)
            {
                // The whole method does nothing unless a product key is present. With isAll, the
                // GV parameters are first set from every loaded tile context, and then each tile
                // is checked in turn; chcontext is not read on this path. Without isAll, only
                // chcontext's tile is handled, so chcontext must then be non-null.
                if (isAll)
                {
                    // Tiles whose Tag is not a ChannelContext, or whose context is not loaded, are
                    // filtered out. SetGvAnalyisParameter therefore receives only loaded contexts,
                    // and it receives an empty list when no tile is loaded.
                    this.SetGvAnalyisParameter(this.graphTilePanel.Tiles.Select(item => item.Tag as ChannelContext).Where(ctxt => ctxt != null ? ctxt.IsLoaded : false).ToList());
                    
                    foreach (UltraTile tile in this.graphTilePanel.Tiles)
                    {
                        if (tile.Tag != null)
                        {
                            // Unlike the 'as' filter above, this direct cast expects every
                            // non-null Tag to be a ChannelContext.
                            var ch = (ChannelContext)tile.Tag;
                            // Unloaded channels are skipped, matching the list handed to
                            // SetGvAnalyisParameter above.
                            if (!ch.IsLoaded)
                            {
                                continue;
                            }

                            // GvAnalysis.IsEnabled decides which settings block is compared. The
                            // normal Analysis block is used when GV is off, and the GvAnalysis
                            // block when it is on.
                            if (!ch.Parameter.GvAnalysis.IsEnabled)
                            {
                                // 直線
                                if (ch.Parameter.Analysis.FreqAnalysisTypeOld == FreqAnalysisType.None &&
                                    ch.Parameter.Analysis.FreqAnalysisType != FreqAnalysisType.None)
                                {
                                    // This point is reached only when the frequency type has
                                    // changed from None to something else. For example, Old=None
                                    // with new=FFT gets here, while Old=FFT with new=FFT, or any
                                    // old type with new=None, does not. The tile's first control
                                    // is cast to TileMainGraph and its graph control to the bar
                                    // graph type, so the main graph must stay first in the tile.
                                    var tileGraph = (TileMainGraph)tile.Controls[0];
                                    var targetGraph = (TileBaseLineBarGraph)tileGraph.GraphControl;

                                    // If the bar graph reports that it needs a size change while
                                    // the small-size menu item is checked, the graph size is
                                    // switched to middle. The resize therefore happens before
                                    // AnalysisStartProc rather than after it.
                                    if (targetGraph.IsNeedGraphSizeChange() &&
                                        this.menuControlSizeSmall.Checked)
                                    {
                                        // 中へリサイズ出来るようにする
                                        this.GraphSizeMiddleClick();
                                    }

                                    // Starts the graph's analysis processing once any resize has
                                    // been done.
                                    targetGraph.AnalysisStartProc();
                                }
                            }
                            else
                            {
                                // 直線
                                if (ch.Parameter.GvAnalysis.FreqAnalysisTypeOld == FreqAnalysisType.None &&
                                    ch.Parameter.GvAnalysis.FreqAnalysisType != FreqAnalysisType.None)
                                {
                                    // 先頭はMainGraph
                                    var tileGraph = (TileMainGraph)tile.Controls[0];
                                    // These are the same steps as the normal-analysis branch,
                                    // keyed on the GvAnalysis old and new frequency types instead.
                                    var targetGraph = (TileBaseLineBarGraph)tileGraph.GraphControl;

                                    // The same resize rule applies: small size plus a reported
                                    // size need switches to middle first.
                                    if (targetGraph.IsNeedGraphSizeChange() &&
                                        this.menuControlSizeSmall.Checked)
                                    {
                                        // 中へリサイズ出来るようにする
                                        this.GraphSizeMiddleClick();
                                    }

                                    targetGraph.AnalysisStartProc();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // On the single-tile path, the same None-to-active check as in the loop is
                    // applied only to chcontext's tile, with GV or normal settings chosen by
                    // GvAnalysis.IsEnabled.
                    if (!chcontext.Parameter.GvAnalysis.IsEnabled)
                    {
                        // 直線
                        if (chcontext.Parameter.Analysis.FreqAnalysisTypeOld == FreqAnalysisType.None &&
                            chcontext.Parameter.Analysis.FreqAnalysisType != FreqAnalysisType.None)
                        {
                            // GetActiveTile maps the context to its tile. The result is used
                            // directly, so the context is expected to have a tile showing its main
                            // graph first.
                            var tile = this.GetActiveTile(chcontext);
                            // 先頭はMainGraph
                            var tileGraph = (TileMainGraph)tile.Controls[0];
                            var targetGraph = (TileBaseLineBarGraph)tileGraph.GraphControl;

                            if (targetGraph.IsNeedGraphSizeChange() &&
                                this.menuControlSizeSmall.Checked)
                            {
                                // 中へリサイズ出来るようにする
                                this.GraphSizeMiddleClick();
                            }

                            targetGraph.AnalysisStartProc();
                            return;
                        }
                    }
                    else
                    {
                        
                        // 直線
                        if (chcontext.Parameter.GvAnalysis.FreqAnalysisTypeOld == FreqAnalysisType.None &&
                            chcontext.Parameter.GvAnalysis.FreqAnalysisType != FreqAnalysisType.None)
                        {
                            // This is the GV counterpart of the single-tile case, comparing the
                            // GvAnalysis old and new frequency types.
                            var tile = this.GetActiveTile(chcontext);
                            // 先頭はMainGraph
                            var tileGraph = (TileMainGraph)tile.Controls[0];
                            var targetGraph = (TileBaseLineBarGraph)tileGraph.GraphControl;

                            if (targetGraph.IsNeedGraphSizeChange() &&
                                this.menuControlSizeSmall.Checked)
                            {
                                // 中へリサイズ出来るようにする
                                this.GraphSizeMiddleClick();
                            }

                            // As in the other branches, the graph starts its analysis processing
                            // after the optional resize to middle.
                            targetGraph.AnalysisStartProc();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs the graph list by greying out the menus, showing the wait cursor and redrawing all
        /// graphs in axis mode. It then re-evaluates the tonal and audibility conditions of every
        /// channel context in the project, after the refresh and for every context rather than only
        /// the active one.
        /// </summary>
        private void GraphListRunEvent(object sender, EventArgs e)
        {
            bool isWizard = VenusSettingData.GetInstance().IsWizerd;

            // MenuEvent GrayOut制御
            this.MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.ANALYSIS_START);

            // マウスカーソル変更
            this.Cursor = Cursors.WaitCursor;

            // 解析モードで画面更新
            // データをControlに反映した上で、View側に再描画してもらう
            this.GraphRefresh(ProcMode.Axis);

            // ForEach visits the project's channel contexts in list order without filtering on
            // loaded state, and calls each one's conditions check.
            VenusCommon.Core.Instance.Project.ChContexts.ForEach(x =>
            {
                // Tonal and Audibility Calculation
                x.IsEnableTonalAudibilityConditionsChange();
            });
        }
        /// <summary>
        /// メイン画面初期化
        /// </summary>
        private void InitializeMainDisplay()
        {
            // タイトルバーのアイコンを設定
            this.Icon = this.m_xml.GetIcon("venus", 16);

            // メニューの初期化
            this.SettigMenu();

            // ツールバーの初期化
            this.SettigToolBar();

            // サイドバーの初期化
            this.SettingExplorerBar();

            // 画面表示パターン
            this.MainDisplaySetting(VenusCommon.Controllers.VenusInfo.displayPattern.Default);

            // 設定画面でのイベント登録
            this.mainTreeAnalysis2.CalibrationRunEvent += new EventHandler(CalibrationRunEvent);
            // Handlers are attached with +=, so calling this method a second time would register
            // each handler again and every event would then run it twice.
            this.mainTreeAnalysis2.CalibrationRangeEvent += new EventHandler<RangeSelectEventArgs>(CalibrationRangeEvent);
            this.mainTreeAnalysis2.AnalysisStartEvent += new EventHandler(AnalysisStartEvent);
            this.mainTreeAnalysis2.GvAnalysisStartEvent += new EventHandler(GvAnalysisStartEvent);

            // グラフでのイベント登録
            this.mainTreeAnalysis2.GraphListRunEvent += new EventHandler(GraphListRunEvent);
            // These subscribe to the shared VenusSynchro instance. The delegates hold this form as
            // their target for as long as they stay subscribed.
            VenusSynchro.Instance.OverWriteGraphEvent += this.VenusMain_OverWriteGraphEvent;
            VenusSynchro.Instance.ExecuteTonalCalculation.Event += this.ExecuteTonalCalculation_Event;
            // ShowSaveDialog is assigned rather than added, so it replaces any delegate that was
            // set before.
            VenusSynchro.Instance.ShowSaveDialog = this.ShowSaveDialog;

            //ウィザード
            VenusGraphController.UserControllers.NavigationWizard.WizardEndEven += this.navigationWizardUC_WizardEndEven;
            // The wizard events are static on NavigationWizard, so these handlers stay attached
            // regardless of which wizard control instance raises them.
            VenusGraphController.UserControllers.NavigationWizard.WizardMainEvent += this.navigationWizardUC_WizardMainEvent;
            VenusGraphController.UserControllers.NavigationWizard.WizardExcuteWaveReadEvent += this.navigationWizardUC_WizardExcuteWaveReadEvent;
            VenusGraphController.UserControllers.NavigationWizard.WizardExcuteAllCalibrateEvent += this.navigationWizardUC_WizardExcuteAllCalibrateEvent;
            VenusGraphController.UserControllers.NavigationWizard.WizardExcuteAllGraphSettingEvent += this.navigationWizardUC_WizardExcuteAllGraphSettingEvent;
            VenusGraphController.UserControllers.NavigationWizard.WizardExcuteFileSaveEvent += this.navigationWizardUC_WizardExcuteFileSaveEvent;
            VenusGraphController.UserControllers.NavigationWizard.WizardCompEven += this.navigationWizardUC_WizardCompEven;
        }

        /// <summary>
        /// Allows one tonal calculation at a time: the static IsCalculating flag rejects a new
        /// request while a run is in progress. The work runs on a Task, and each UI step is sent
        /// back to the form's thread.
        /// </summary>
        private void ExecuteTonalCalculation_Event()
        {
            // The dialog instance is fetched before the busy check. Inside the task it may be
            // replaced after the old one is cleared and hidden.
            var dialog = TonalDialog.GetInstance();

            if (TonalModule.IsCalculating)
            {
                return;
            }

            // invokeAction queues the action on the form's UI thread with BeginInvoke and then
            // blocks on EndInvoke until it has finished. The worker therefore waits for each UI
            // step, much as Control.Invoke would make it wait.
            Action<Action> invokeAction = (action) =>
            {
                var result = this.BeginInvoke((MethodInvoker)(() => action()));
                this.EndInvoke(result);
            };

            // The flag is set on the calling thread before the task starts. A request arriving
            // while the task is still starting already sees the calculation as busy, and the
            // finally block below clears the flag.
            TonalModule.IsCalculating = true;

            Task.Factory.StartNew(() =>
            {
                invokeAction(() =>
                {
                    // A dialog whose handle already exists comes from an earlier run. Its view
                    // model is cleared, the dialog is hidden, and GetInstance is called again to
                    // get the dialog used for this run.
                    if (dialog.IsHandleCreated)
                    {
                        dialog.ViewModel.Clear.Fire();
                        dialog.Visible = false;
                        dialog = TonalDialog.GetInstance();
                    }
                });

                // A dialog with no view model gets a new one built on fresh grid and context menu
                // view models. It is bound before the module is created, because the module takes
                // its copy handlers from this view model.
                var viewModel = dialog.ViewModel;
                if (viewModel == null)
                {
                    viewModel = new Venus.ViewModels.TonalDialogViewModel(new VenusGraphController.UserControllers.CommonControls.ViewModel.UserDataGridViewModel(), new VenusGraphController.UserControllers.CommonControls.ViewModel.UserContextMenuStripViewModel());
                    dialog.Bind(viewModel);
                }

                // The module is created with the view model's copy-graph and copy-list handlers
                // and with the current language setting.
                var tonalModule = TonalModule.Create(viewModel.OnCopyGraphEvent, viewModel.OnCopyListEvent, VenusSettingData.GetInstance().IsJapanease);

                // showDialog and bindResult are handed to Run, so Run decides when to show the
                // dialog and when to attach the module as the view model's source. Both callbacks
                // marshal onto the UI thread through invokeAction.
                Action showDialog = () =>
                {
                    invokeAction(() => dialog.Show(this));
                };

                Action bindResult = () =>
                {
                    invokeAction(() => viewModel.Source = tonalModule);
                };

                try
                {
                    // Run works on the currently active panel and on the application settings of
                    // that panel's project.
                    tonalModule.Run(VenusSettingData.GetInstance().activePanel, VenusSettingData.GetInstance().activePanel.Project.AppSetting, showDialog, bindResult);
                }
                catch (Exception ex)
                {
                    // On failure the error is logged, the abort message is shown, and the dialog
                    // is closed on the UI thread.
                    ex.TraceLog(this);
                    MsgBox.Show("MESSAGE_TEXT_ABORT_TONAL_AUDIBILITY_CALCULATION", MessageBoxButtons.OK, MessageBoxIcon.Error, "");
                    invokeAction(() =>
                    {
                        dialog.Close();
                    });
                }
                finally
                {
                    // The flag is cleared whether Run succeeded or threw, so a failed run does not
                    // block later requests.
                    TonalModule.IsCalculating = false;
                }
            });
        }

        /// <summary>
        /// メイン画面 表示設定
        /// </summary>
        private void MainDisplaySetting(VenusCommon.Controllers.VenusInfo.displayPattern pattern)
        {
            // Both wizard flags are read once here. They decide whether the wizard panels are
            // shown and how the Default pattern lays out the monitor controls.
            bool isWizard = VenusSettingData.GetInstance().IsWizerd;
            bool isBatchWizard = VenusSettingData.GetInstance().IsBatchWizerd;

            // Outside wizard mode, redraw is switched off with WM_SETREDRAW. The many visibility
            // changes below then appear together when redraw is switched back on at the end.
            if (!VenusSettingData.GetInstance().IsWizerd)
            {
                // 再描画を抑止
                VenusMain.SendMessage(this.Handle, Venus.Views.VenusMain.WM_SETREDRAW, Win32False, 0);
            }

            // Every content panel fills the same area, so they sit on top of each other and the
            // pattern only chooses which ones are visible.
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMonitorCtrl.Dock = DockStyle.Fill;
            this.panelGaphTile.Dock = DockStyle.Fill;
            this.panelCalibration.Dock = DockStyle.Fill;
            this.panelAnlyze.Dock = DockStyle.Fill;

            this.panelAxis.Dock = DockStyle.Fill;
            this.panelTemplate.Dock = DockStyle.Fill;

            this.panelMonitorTile.Dock = DockStyle.Fill;

            // The wizard panel is docked and shown only in wizard mode. Otherwise it is only
            // hidden, and its Dock value is left as it was.
            if (isWizard)
            {
                // ウィザード状態を設定
                this.panelWizard.Dock = DockStyle.Fill;
                this.panelWizard.Visible = true;
            }
            else
            {
                // ウィザード非表示状態に設定
                this.panelWizard.Visible = false;
            }

            // The batch wizard panel is set independently of the normal wizard, so both can be
            // visible when both flags are true.
            if (isBatchWizard)
            {
                // ウィザード状態を設定
                this.panelBatchWizard.Dock = DockStyle.Fill;
                this.panelBatchWizard.Visible = true;
            }
            else
            {
                // ウィザード非表示状態に設定
                this.panelBatchWizard.Visible = false;
            }

            // The row height is reset to 100 on every call. Only the Default pattern outside
            // wizard mode lowers it to 80, so switching to any other pattern restores 100.
            this.tableLayoutPanel1.RowStyles[0].Height = 100;

            // A pattern with no case here leaves every panel's visibility as it was, apart from
            // the wizard panels set above.
            switch (pattern)
            {
                // Default shows the main panel, the monitor controls and the graph tiles, and
                // hides all the settings panels.
                case VenusCommon.Controllers.VenusInfo.displayPattern.Default:
                    this.panelMain.Visible = true;
                    this.panelMonitorCtrl.Visible = true;
                    this.panelGaphTile.Visible = true;
                    this.panelCalibration.Visible = false;
                    this.panelAnlyze.Visible = false;
                    this.panelAxis.Visible = false;
                    this.panelTemplate.Visible = false;
                    this.panelMonitorTile.Visible = false;

                    // In wizard mode the monitor controls and the docking area are hidden. Outside
                    // wizard mode, the docking area follows isSettingPanelVisible and the top row
                    // shrinks to 80.
                    if (isWizard)
                    {
                        // WizardMode時は
                        this.panelMonitorCtrl.Visible = false;
                        this.windowDockingArea1.Visible = false;
                    }
                    else
                    {
                        this.panelMonitorCtrl.Visible = true;
                        this.windowDockingArea1.Visible = this.isSettingPanelVisible;
                        this.tableLayoutPanel1.RowStyles[0].Height = 80;
                    }
                    break;
                // Calibration, Analysis and Axis each show one settings panel in place of the
                // monitor and graph tiles. They leave windowDockingArea1's visibility unchanged.
                case VenusCommon.Controllers.VenusInfo.displayPattern.Calibration:
                    this.panelMain.Visible = true;
                    this.panelMonitorCtrl.Visible = false;
                    this.panelGaphTile.Visible = false;
                    this.panelCalibration.Visible = true;
                    this.panelAnlyze.Visible = false;
                    this.panelAxis.Visible = false;
                    this.panelTemplate.Visible = false;
                    this.panelMonitorTile.Visible = false;
                    break;
                case VenusCommon.Controllers.VenusInfo.displayPattern.Analysis:
                    this.panelMain.Visible = true;
                    this.panelMonitorCtrl.Visible = false;
                    this.panelGaphTile.Visible = false;
                    this.panelCalibration.Visible = false;
                    this.panelAnlyze.Visible = true;
                    this.panelAxis.Visible = false;
                    this.panelTemplate.Visible = false;
                    this.panelMonitorTile.Visible = false;
                    break;
                case VenusCommon.Controllers.VenusInfo.displayPattern.Axis:
                    this.panelMain.Visible = true;
                    this.panelMonitorCtrl.Visible = false;
                    this.panelGaphTile.Visible = false;
                    this.panelCalibration.Visible = false;
                    this.panelAnlyze.Visible = false;
                    this.panelAxis.Visible = true;
                    this.panelTemplate.Visible = false;
                    this.panelMonitorTile.Visible = false;
                    break;
                // Template is the only pattern that also hides panelMain. It shows the template
                // panel alone and hides the docking area.
                case VenusCommon.Controllers.VenusInfo.displayPattern.Template:
                    this.panelMain.Visible = false;
                    this.panelMonitorCtrl.Visible = false;
                    this.panelGaphTile.Visible = false;
                    this.panelCalibration.Visible = false;
                    this.panelAnlyze.Visible = false;
                    this.panelAxis.Visible = false;
                    this.panelTemplate.Visible = true;
                    this.panelMonitorTile.Visible = false;
                    this.windowDockingArea1.Visible = false;
                    break;
                // MonitorTile and WaveReadProcess set identical visibilities: the main and monitor
                // tile panels are shown and the docking area is hidden.
                case VenusCommon.Controllers.VenusInfo.displayPattern.MonitorTile:
                    this.panelMain.Visible = true;
                    this.panelMonitorCtrl.Visible = false;
                    this.panelGaphTile.Visible = false;
                    this.panelCalibration.Visible = false;
                    this.panelAnlyze.Visible = false;
                    this.panelAxis.Visible = false;
                    this.panelTemplate.Visible = false;
                    this.windowDockingArea1.Visible = false;
                    this.panelMonitorTile.Visible = true;
                    break;
                case VenusCommon.Controllers.VenusInfo.displayPattern.WaveReadProcess:
                    // 波形読込中の画面表示
                    this.panelMain.Visible = true;
                    this.panelMonitorCtrl.Visible = false;
                    this.panelGaphTile.Visible = false;
                    this.panelCalibration.Visible = false;
                    this.panelAnlyze.Visible = false;
                    this.panelAxis.Visible = false;
                    this.panelTemplate.Visible = false;
                    this.windowDockingArea1.Visible = false;
                    this.panelMonitorTile.Visible = true;
                    break;
            }

            // The wizard flag is read again here instead of using isWizard. In wizard mode redraw
            // was never switched off, so this re-enable, invalidate and refresh step is skipped;
            // otherwise it paints the new layout.
            if (!VenusSettingData.GetInstance().IsWizerd)
            {
                // 再描画開始
                VenusMain.SendMessage(this.Handle, Venus.Views.VenusMain.WM_SETREDRAW, Win32True, 0);
                this.Invalidate();
                this.Refresh();
            }
        }
        /// <summary>
        /// メニュー初期設定
        /// </summary>
        private void SettigMenu()
        {
            // Every menu item gets its text from the XML resource, looked up by the control's Name
            // in the chosen language. An empty image key leaves the item's current image
            // untouched.
            bool isJapanease = VenusSettingData.GetInstance().IsJapanease;

            // Top-level menus get text only, because their image key is empty.
            this.SettingMenuItemData(this.menuFile, "", isJapanease);
            this.SettingMenuItemData(this.menuSetting, "", isJapanease);
            this.SettingMenuItemData(this.menuEdit, "", isJapanease);
            this.SettingMenuItemData(this.menuDisp, "", isJapanease);
            this.SettingMenuItemData(this.menuSoundReproducing, "", isJapanease);
            this.SettingMenuItemData(this.menuHelp, "", isJapanease);

            // 製品使い方ガイド表示
            this.SettingMenuItemData(this.menuProductOpen, "menuProductOpen", isJapanease);

            // 波形読込
            this.SettingMenuItemData(this.menuFileOpen, "openFile", isJapanease);

            // 別名で保存
            this.SettingMenuItemData(this.menuSaveDataInAnalysisRangeAs, "save_data_inanalysisrange_as", isJapanease);

            // 波形ファイルを閉じる
            this.SettingMenuItemData(this.menuFileClose, "", isJapanease);

            // プロジェクト開く
            this.SettingMenuItemData(this.menuProjectOpen, "", isJapanease);

            //  プロジェクト上書き保存
            this.SettingMenuItemData(this.menuProjectSave, "", isJapanease);

            //  プロジェクト名前をつけて保存
            this.SettingMenuItemData(this.menuProjectSaveAs, "saveProjectAs", isJapanease);

            //  プロジェクトを閉じる
            this.SettingMenuItemData(this.menuProjectClose, "", isJapanease);

            //  ウィザード起動
            this.SettingMenuItemData(this.menuWizStart, "startWizard", isJapanease);

            //  終了
            this.SettingMenuItemData(this.menuClose, "", isJapanease);

            // 補正設定
            this.SettingMenuItemData(this.menuCalibrationSettings, "calibration", isJapanease);

            // 解析設定
            this.SettingMenuItemData(this.menuAnalysisSettings, "analysis", isJapanease);

            // グラフ設定
            this.SettingMenuItemData(this.menuAxisSetting, "graphsettings", isJapanease);

            // テンプレート設定
            this.SettingMenuItemData(this.menuTemplateSettings, "", isJapanease);

            // テンプレート適用 
            this.SettingMenuItemData(this.menuTemplateLoad, "template_load", isJapanease);

            // テンプレート保存
            this.SettingMenuItemData(this.menuTemplateSave, "template_save", isJapanease);

            // 計算結果設定
            this.SettingMenuItemData(this.menuCalculationSettings, "calculation_settings", isJapanease);

            // オプション
            this.SettingMenuItemData(this.menuOption, "option", isJapanease);

            // 設定パネル表示
            this.SettingMenuItemData(this.menuDisplaySettingPanel, "displaySettingPanel", isJapanease);

            // グラフリストパネル表示
            this.SettingMenuItemData(this.menuDisplayGraphListPanel, "displayGraphListPanel", isJapanease);

            // 分析情報
            this.SettingMenuItemData(this.menuDispFileInfo, "", isJapanease);

            // compo制御
            this.SettingMenuItemData(this.menuControlSize, "", isJapanease);

            // graph資制御
            this.SettingMenuItemData(this.menuControlSizeLarge, "", isJapanease);

            // graph制御
            this.SettingMenuItemData(this.menuControlSizeMiddle, "", isJapanease);

            // graph制御
            this.SettingMenuItemData(this.menuControlSizeSmall, "", isJapanease);

            // compo制御
            this.SettingMenuItemData(this.menuControlVisible, "", isJapanease);
            
            // 制御
            this.SettingMenuItemData(this.menuControlVisibleToolBer, "", isJapanease);

            // 制御
            this.SettingMenuItemData(this.menuControlVisibleGraphSetting, "", isJapanease);
            
            // 制御
            this.SettingMenuItemData(this.menuControlVisibleCalcResults, "", isJapanease);

            // カラーバー
            this.SettingMenuItemData(this.menuColorbar, "Colorbar", isJapanease);
            
            // 表示形式
            this.SettingMenuItemData(this.menuDisplayFormat, "displayFormat", isJapanease);

            // 左パネル切替
            this.menuExchangeLeftPanel.ShortcutKeys =
                ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.Back)
                            | System.Windows.Forms.Keys.Control)));

            // グラフ大きく
            this.menuGraphSizeUp.ShortcutKeys =
                ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                            | System.Windows.Forms.Keys.Space)
                            | System.Windows.Forms.Keys.Shift)
                            | System.Windows.Forms.Keys.Control)));

            // グラフ小さく
            this.menuGraphSizeDown.ShortcutKeys =
                ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space)
                            | System.Windows.Forms.Keys.Shift)
                            | System.Windows.Forms.Keys.Control)));

            // グラフの複製
            this.SettingMenuItemData(this.menuDuplicateGraph, "menuDuplicateGraph", isJapanease);

            // オーバーレイ
            this.SettingMenuItemData(this.menuOverlayPlot, "overlay_plot", isJapanease);

            // ユーザーマーカー
            this.SettingMenuItemData(this.menuUserMarker, "", isJapanease);
            
            // ユーザーマーカー追加
            this.SettingMenuItemData(this.menuAddUserMarker, "add_user_marker", isJapanease);

            // ユーザーマーカーの名前編集
            this.SettingMenuItemData(this.menuEditUserMarkerNames, "edit_user_marker_name", isJapanease);

            // 画面全体のHC画像
            this.SettingMenuItemData(this.menuCaptureWindowAsBitmap, "", isJapanease);
            // Shortcut keys are built by OR'ing Keys values with modifier flags. ToolStripMenuItem
            // throws when ShortcutKeys is given a value it rejects as a shortcut, so each
            // combination must stay valid.
            this.menuCaptureWindowAsBitmap.ShortcutKeys =
                ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back)
                            | System.Windows.Forms.Keys.Space)
                            | System.Windows.Forms.Keys.Alt));

            // グラフ部分のHC画像
            this.SettingMenuItemData(this.menuCaptureGraphAsBitmap, "", isJapanease);
            this.menuCaptureGraphAsBitmap.ShortcutKeys =
                ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Back)
                            | System.Windows.Forms.Keys.Space)
                            | System.Windows.Forms.Keys.Shift)
                            | System.Windows.Forms.Keys.Alt));
            // 計算値の書式設定テキストコピー
            this.SettingMenuItemData(this.menuCopyCalculatedValuesAsFormattedText, "", isJapanease);

            // 再生
            this.SettingMenuItemData(this.menuPlayback, "play", isJapanease);
            // Playback and pause only set the displayed shortcut text, the same Ctrl+Space for
            // both. No ShortcutKeys value is given, so the menu shows the text without binding a
            // key to either item.
            this.menuPlayback.ShortcutKeyDisplayString = "Ctrl+Space";

            // 一時停止
            this.SettingMenuItemData(this.menuPause, "pause", isJapanease);
            this.menuPause.ShortcutKeyDisplayString = "Ctrl+Space";

            // 停止
            this.SettingMenuItemData(this.menuStop, "stop", isJapanease);
            // Stop gets a real ShortcutKeys value, built the same way as the capture shortcuts
            // above.
            this.menuStop.ShortcutKeys =
                ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                            | System.Windows.Forms.Keys.Back)
                            | System.Windows.Forms.Keys.Space)
                            | System.Windows.Forms.Keys.Control)));

            // 音量
            this.SettingMenuItemData(this.menuVolume, "", isJapanease);

            // 音量上げ
            this.SettingMenuItemData(this.menuVolumeUp, "", isJapanease);
            // The volume-up and volume-down items get their own OR'ed ShortcutKeys values.
            this.menuVolumeUp.ShortcutKeys =
                ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                            | System.Windows.Forms.Keys.Space)
                            | System.Windows.Forms.Keys.Control)));

            // 音量下げ
            this.SettingMenuItemData(this.menuVolumeDown, "", isJapanease);
            this.menuVolumeDown.ShortcutKeys =
                ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space)
                            | System.Windows.Forms.Keys.Control)));

            // バージョン情報
            this.SettingMenuItemData(this.menuHelpVersion, "", isJapanease);

            // ヘルプ表示
            this.SettingMenuItemData(this.menuHelpDispHtml, "", isJapanease);
        }

        /// <summary>
        /// メニュー設定
        /// </summary>
        private void SettingMenuItemData(ToolStripMenuItem obj, string imageKey, bool isJapanease)
        {
            // The lookup key is obj.Name, so renaming the control in the designer changes which
            // resource string is used.
            obj.Text = this.m_xml.GetXMLString(obj.Name, isJapanease);

            // imageKey must not be null. An empty key skips the icon and keeps whatever image the
            // item already had.
            if (imageKey.Length > 0)
            {
                // Menu items use GetIconImage's overload without a size, while toolbar buttons ask
                // for size 32.
                obj.Image = this.m_xml.GetIconImage(imageKey);
            }
        }

        /// <summary>
        /// ツールバー初期設定
        /// </summary>
        private void SettigToolBar()
        {
            // Toolbar buttons get their resource text and 32-size icons. The last argument makes a
            // button toggle its Checked state on each click; it is true for the panel, overlay,
            // marker, playback and pause buttons.
            bool isJapanease = VenusSettingData.GetInstance().IsJapanease;

            // 左ペイン
            this.SettingTooolBtnData(this.toolBtnDisplaySettingPanel, "displaySettingPanel", isJapanease, true);

            // グラフリストペイン
            this.SettingTooolBtnData(this.toolBtnDisplayGraphListPanel, "displayGraphListPanel", isJapanease, true);

            // 開く
            this.SettingTooolBtnData(this.toolBtnOpenFile, "openFile", isJapanease, false);

            // 解析設定
            this.SettingTooolBtnData(this.toolBtnAnalysisSettings, "analysis", isJapanease, false);

            // 補正設定
            this.SettingTooolBtnData(this.toolBtnCalibrationSettings, "calibration", isJapanease, false);

            // グラフ設定
            this.SettingTooolBtnData(this.toolBtnAxisSetting, "graphsettings", isJapanease, false);

            // 名前を付けて
            this.SettingTooolBtnData(this.toolBtnSaveProjectAs, "saveProjectAs", isJapanease, false);

            // 解析範囲で保存
            this.SettingTooolBtnData(this.toolBtnSaveFile, "save_data_inanalysisrange_as", isJapanease, false);

            // ウィザードスタート
            this.SettingTooolBtnData(this.toolBtnStartWizard, "startWizard", isJapanease, false);

            // テンプレート読込
            this.SettingTooolBtnData(this.toolBtnTemplateLoad, "template_load", isJapanease, false);

            // テンプレート保存
            this.SettingTooolBtnData(this.toolBtnTemplateSave, "template_save", isJapanease, false);

            // オーバーレイ
            this.SettingTooolBtnData(this.toolBtnOverlayPlot, "overlay_plot", isJapanease, true);

            // ユーザーマーカー
            this.SettingTooolBtnData(this.toolBtnUserMarker, "add_user_marker", isJapanease, true);

            // ユーザーマーカー追加
            this.SettingTooolDropDownData(this.toolDropDownAddUserMarker, "", isJapanease);

            // 再生
            this.SettingTooolBtnData(this.toolBtnPlayback, "play", isJapanease, true);

            // 一時停止
            this.SettingTooolBtnData(this.toolBtnPause, "pause", isJapanease, true);

            // 停止
            this.SettingTooolBtnData(this.toolBtnStop, "stop", isJapanease, false);

            // 音声ラベル
            this.SettingTooolLabelData(this.toolabelSound, "sound", isJapanease);
        }

        /// <summary>
        /// ツールバー資ボタンの制御
        /// </summary>
        private void SettingTooolBtnData(ToolStripButton obj, string imageKey, bool isJapanease, bool isTogle)
        {
            // As with the menu, the text is looked up by the button's Name in the chosen language.
            obj.Text = this.m_xml.GetXMLString(obj.Name, isJapanease);

            if (imageKey.Length > 0)
            {
                // Toolbar icons are requested at size 32, unlike the menu, dropdown and label,
                // which use the default overload.
                obj.Image = this.m_xml.GetIconImage(imageKey, 32);
            }

            // With CheckOnClick true, each click flips Checked, so handlers see the new toggle
            // state. False keeps a plain push button.
            obj.CheckOnClick = isTogle;
            obj.TextImageRelation = TextImageRelation.ImageAboveText;
            // Image-only display draws just the icon. The resource text is still stored in Text.
            obj.DisplayStyle = ToolStripItemDisplayStyle.Image;
        }

        /// <summary>
        /// ツールバーのドロップダウンボタンの制御
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="imageKey"></param>
        /// <param name="isJapanease"></param>
        private void SettingTooolDropDownData(ToolStripDropDownButton obj, string imageKey, bool isJapanease)
        {
            // The add-marker dropdown is passed an empty key, so no icon is assigned here. It
            // shows its resource text together with whatever image it already has.
            obj.Text = this.m_xml.GetXMLString(obj.Name, isJapanease);

            if (imageKey.Length > 0)
            {
                obj.Image = this.m_xml.GetIconImage(imageKey);
            }

            obj.TextImageRelation = TextImageRelation.ImageAboveText;
            // ImageAndText with ImageAboveText puts the text under the image, unlike the
            // image-only buttons.
            obj.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }

        /// <summary>
        /// ツールバーラベルの制御
        /// </summary>
        private void SettingTooolLabelData(ToolStripLabel obj, string imageKey, bool isJapanease)
        {
            // The sound label gets its text and default-size icon the same way, shown with the
            // text under the image.
            obj.Text = this.m_xml.GetXMLString(obj.Name, isJapanease);

            if (imageKey.Length > 0)
            {
                obj.Image = this.m_xml.GetIconImage(imageKey);
            }

            obj.TextImageRelation = TextImageRelation.ImageAboveText;
            obj.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }
    }
}
