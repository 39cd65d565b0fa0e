/*
 * Runs the analysis refresh for the active channel and every channel synced with it, switches
 * which graph tile is active, and disposes the main form. GraphRefresh builds a list of channels,
 * adjusts their calculation ranges, hands the list to DataContextController.ReadAndCalc, and
 * redraws in a callback that can restore the project backup on cancel. ChangeActiveGraph makes a
 * tile's ChannelContext the shared activePanel, updates the tabs, grid and graphs to match, and
 * restarts playback for the new channel if it was playing. Every tile lookup relies on a tile's
 * Tag holding its ChannelContext and its first control being a TileMainGraph.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VenusCommon.Controllers;
using VenusCommon;
using VenusCore.Gears;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using Venus.Controllers;
using VenusGraphController.UserControllers;
using VenusCore.Gears.Parameters;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using System.Diagnostics.CodeAnalysis;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;

namespace Venus.Views
{
    /// <summary>
    /// Main クラスの概要の説明です。
    /// </summary>
    public partial class VenusMain : System.Windows.Forms.Form
    {
        #region ここからキーボードでの時刻移動
        /// <summary>
        /// Analsisからのメソッド呼び出し
        /// </summary>
        /// <param name="mode">処理モード</param>
        private void GraphRefresh(ProcMode mode)
        {
            VenusCommon.Core.Instance.SetCurrentThreadCulture();
            // The active panel is read once here and captured by both lambdas below, so the redraw
            // targets this channel even if activePanel changes while the read runs.
            ChannelContext chcontext = VenusSettingData.GetInstance().activePanel;
            // Captured by the lambdas below; only the ReadAndCalc callback sets it, which happens
            // after both range-adjusting branches have run.
            bool cancel = false;

            // The monitor line is prepared for the analysis kind before the read, and is redrawn
            // with MakeLine in drawgraph afterwards.
            if (mode == ProcMode.Analysis)
            {
                monitorControl1.PreMakeLine(chcontext);
            }
            else if (mode == ProcMode.GvAnalysis)
            {
                monitorControl1.PreMakeLineGv(chcontext);
            }

            // The active channel always comes first, followed by the other synced channels in tile
            // order; this one list drives the read, the parameter setup and the redraw.
            List<ChannelContext> syncObject = new List<ChannelContext>();
            syncObject.Add(chcontext);

            if (mode == ProcMode.Analysis && !cancel)
            {
                if (chcontext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    // For FFT, the selection is adjusted on the graph control before
                    // calculating, so the calculation uses the adjusted range.
                    int createTileIndex = GetCreateTilesIndex(VenusSettingData.GetInstance().activePanel);
                    TileMainGraph mainGraph = (TileMainGraph)graphTilePanel.Tiles[createTileIndex].Controls[0];
                    TileBaseLineBarGraph fftgraphctrl = (TileBaseLineBarGraph)mainGraph.GraphControl;
                    // The selection is adjusted on the active channel's FFT graph.
                    fftgraphctrl.AjustSelectRange();
                }

                // Only when the active channel is synced are other tiles pulled in, and only those
                // whose own IsSync flag is also set; the active channel is skipped by reference.
                if (chcontext.Parameter.IsSync)
                {
                    for (int i = 0; i < graphTilePanel.Tiles.Count; i++)
                    {
                        ChannelContext temp = (ChannelContext)graphTilePanel.Tiles[i].Tag;
                        if (temp.Parameter.IsSync && temp != chcontext)
                        {
                            // Each synced channel calculates over its own monitor selection rather
                            // than the active channel's range.
                            temp.Parameter.TimeGraphCalcRange = temp.Parameter.MonitorSelectRange;
                            if (temp.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                            {
                                TileMainGraph mainGraphTmp = (TileMainGraph)graphTilePanel.Tiles[i].Controls[0];
                                TileBaseLineBarGraph fftgraphctrlTmp = (TileBaseLineBarGraph)mainGraphTmp.GraphControl;
                                fftgraphctrlTmp.AjustSelectRange();
                            }
                            syncObject.Add(temp);
                        }
                    }
                }
            }
            else if (mode == ProcMode.GvAnalysis && !cancel)
            {
                // Same FFT selection adjustment as above, decided by the GV analysis type rather
                // than the normal analysis type.
                if (chcontext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    int createTileIndex = GetCreateTilesIndex(VenusSettingData.GetInstance().activePanel);
                    TileMainGraph mainGraph = (TileMainGraph)graphTilePanel.Tiles[createTileIndex].Controls[0];
                    TileBaseLineBarGraph fftgraphctrl = (TileBaseLineBarGraph)mainGraph.GraphControl;
                    fftgraphctrl.AjustSelectRange();
                }

                if (chcontext.Parameter.GvAnalysis.IsMTVVAnalysis)
                {
                    var tmp = chcontext.Parameter.MonitorSelectRange;
                    // Example: a selection of 5000000..80000000 becomes 10000000..80000000; a
                    // start already at or above 10000000 is left as it is.
                    if (tmp.Start < 10000000)
                    {
                        var newRange = new SelectRange(10000000, chcontext.Parameter.MonitorSelectRange.End); // 10s以上で解析してほしいから開始時刻を変える
                        // The range is both assigned through the property and passed to
                        // SetTimeGraphCalcRange.
                        chcontext.Parameter.TimeGraphCalcRange = newRange;
                        chcontext.Parameter.SetTimeGraphCalcRange(newRange);
                    }
                }

                // Unlike the normal analysis branch, a synced channel's calculation range is
                // changed here only when it uses MTVV and its start is below 10000000.
                if (chcontext.Parameter.IsSync)
                {
                    for (int i = 0; i < graphTilePanel.Tiles.Count; i++)
                    {
                        ChannelContext temp = (ChannelContext)graphTilePanel.Tiles[i].Tag;
                        if (temp.Parameter.IsSync && temp != chcontext)
                        {
                            if (temp.Parameter.GvAnalysis.IsMTVVAnalysis)
                            {
                                // 作成辺りにFineTimeの判定が入っているので、立っていたら切らないと作成時に上書きされてしまうので注意。
                                if (temp.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                                {
                                    TileMainGraph mainGraphTmp = (TileMainGraph)graphTilePanel.Tiles[i].Controls[0];
                                    TileBaseLineBarGraph fftgraphctrlTmp = (TileBaseLineBarGraph)mainGraphTmp.GraphControl;
                                    fftgraphctrlTmp.AjustSelectRange();
                                }

                                var tmpTemp = temp.Parameter.MonitorSelectRange;
                                if (tmpTemp.Start < 10000000)
                                {
                                    var newRange = new SelectRange(10000000, temp.Parameter.MonitorSelectRange.End); // 10s以上で解析してほしいから開始時刻を変える
                                    temp.Parameter.TimeGraphCalcRange = newRange;
                                    temp.Parameter.SetTimeGraphCalcRange(newRange);
                                }
                            }

                            // Every synced channel joins the list whether or not it uses MTVV.
                            syncObject.Add(temp);
                        }
                    }
                }
            }

            // GV analysis parameters are set on the whole list before the read starts.
            SetGvAnalyisParameter(syncObject);
            // Runs once after the read and calculation for the whole list finish; it redraws the
            // monitor and every listed graph, then restores the screen state and menus.
            Action<bool> drawgraph = isCancel =>
            {
                // The backup is dropped only after the callback has had its chance to restore from
                // it on cancel.
                VenusCommon.Core.Instance.Project.DeleteBackUp();
                monitorControl1.MakeLine(true);

                //アクティブな公差を含むSyncpanel分描き直し
                foreach (ChannelContext temp in syncObject)
                {
                    TileBaseLineBarGraph grqphctrl = GetLineBarGraph(temp);
                    // IsCalc is cleared and the zoom reset on each listed graph before it redraws.
                    grqphctrl.IsCalc = false;
                    grqphctrl.MakeLineWithClearZoom();
                }

                int index = GetCreateTilesIndex(chcontext);

                tileHeaderImage(graphTilePanel.Tiles[index], chcontext.Parameter.IsSync, false);

                // An octave result makes the tile's first graph active; the type is read from
                // GvAnalysis in GV mode and from Analysis otherwise.
                if (mode != ProcMode.GvAnalysis && chcontext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    ChangeActiveGraph(GetActiveTile(chcontext), false, 1, true, false);
                }
                else if (mode == ProcMode.GvAnalysis && chcontext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    ChangeActiveGraph(GetActiveTile(chcontext), false, 1, true, false);
                }

                AfterAnalysisProc(chcontext, false);

                //都度解析キャンセルの時は、タイムグラフのラベル「Time」を隠ぺいさせる。
                if (cancel)
                {
                    this.mainTreeAnalysis2.RefreshLabel();
                }

                MainDisplaySetting(VenusInfo.displayPattern.Graph);

                MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.MAIN);

                GetLineBarGraph(chcontext);
                Cursor = Cursors.Default;

                if (!cancel)
                {
                    // The message is posted with BeginInvoke so it is shown after the redraw work
                    // has returned. It is skipped when the run was cancelled.
                    this.BeginInvoke(new Action(() =>
                    {
                        switch (mode)
                        {
                            case ProcMode.Calibration:      // キャリブレーション実行
                                MsgBox.Show("MESSAGE_TEXT_CALIBRATION_RUN",
                                  MessageBoxButtons.OK,
                                   MessageBoxIcon.Asterisk);
                                break;
                            case ProcMode.Analysis: // 解析実行
                                MsgBox.Show("MESSAGE_TEXT_ANALYZE_START",
                                MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                                break;
                            case ProcMode.GvAnalysis:       // GV解析実行
                                MsgBox.Show("MESSAGE_TEXT_ANALYZE_START",
                                MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                                break;
                            case ProcMode.Axis:
                                MsgBox.Show("MESSAGE_TEXT_GRAPHLIST_RUN",
                                MessageBoxButtons.OK,
                                 MessageBoxIcon.Asterisk);
                                break;
                            case ProcMode.Template:
                                MsgBox.Show("MESSAGE_TEXT_GRAPHLIST_RUN",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                                break;
                        }

                    }));
                }
            };


            // On cancel, the project is restored from its backup before the redraw, and drawgraph
            // then deletes that backup.
            Action<bool> callback = isCancel =>
            {
                if (isCancel)
                {
                    cancel = isCancel;
                    VenusCommon.Core.Instance.Project.Restore();
                }
                drawgraph(isCancel);
            };
            if (mode == ProcMode.Analysis || mode == ProcMode.GvAnalysis)
            {
                // Analysis, calculation and cursor data are read for all channels in the list together, and
                // the callback then runs once for the whole set.
                DataContextController.ReadAndCalc(syncObject.ToArray(), callback, ReadMask.ALL); // 解析
            }
            else
            {
                // Other modes use the same call and read mask as the analysis modes.
                DataContextController.ReadAndCalc(syncObject.ToArray(), callback, ReadMask.ALL);
            }
        }
        #endregion

        #region 復帰
        /// <summary>
        /// monitorControlから起動
        /// </summary>
        private TileBaseLineBarGraph GetLineBarGraph(ChannelContext chcontext)
        {
            // The tile's first control is taken as a TileMainGraph and its GraphControl as the
            // line/bar graph; any other layout makes the casts throw.
            int createTileIndex = GetCreateTilesIndex(chcontext);
            TileMainGraph mainGraph = (TileMainGraph)graphTilePanel.Tiles[createTileIndex].Controls[0];
            return (TileBaseLineBarGraph)mainGraph.GraphControl;
        }
        #endregion

        #region Hide


        /// <summary>
        /// ファイルクローズ
        /// </summary>
        private void FileCloseMain()
        {
            try
            {
                // With no rows in the graph list the method returns before any dialog is shown.
                int maxLines = mainTreeGraphList2.GetGraphListCount(); //採取量
                if (maxLines == 0)
                {
                    return;
                }

                string[] graphKeys = new string[maxLines];
                int index = GetCreateTilesIndex(VenusSettingData.GetInstance().activePanel);

                for (int i = 0; i < maxLines; i++)
                {
                    // Collects each row's "key" cell in row order for the dialog.
                    graphKeys[i] = mainTreeGraphList2.GetCellData(i, "key");
                }

                GraphDeleteDialog graphDeleteDlg = new GraphDeleteDialog();
                graphDeleteDlg.SettingDisplay(graphKeys, index);

                // The flag is set only while the modal dialog is open.
                modalDialogVisible = true;
                graphDeleteDlg.ShowDialog(this);
                modalDialogVisible = false;

                // Any result other than Cancel removes one tile at the active panel's index.
                if (graphDeleteDlg.DialogResult != DialogResult.Cancel)
                {
                    DeleteGraphTiles(index, 1);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so a failure leaves the tiles as they were.
                VenusCore.Gears.Extensions.TraceLog(this, e);
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Makes the tile's ChannelContext the shared activePanel and brings the analysis tab, tool
        /// buttons, title header, graph list row and every tile's graph into line with it.
        /// graphIndex selects the graph within the tile. Playback that was running is stopped and
        /// restarted for the new channel. If the panel changed, the previous channel's cursor is
        /// moved back to the start of its selection.
        /// </summary>
        private void ChangeActiveGraph(UltraTile tile, bool isMonitor, int graphIndex,
                                         bool changePanel = true, bool isOnChart = false)
        {
            var tempTile = tile;
            var control = (ChannelContext)tempTile.Tag;

            // The change test and the previous panel are taken before activePanel is overwritten;
            // temp is later used to reset the old channel's cursor.
            var isChange = VenusSettingData.GetInstance().activePanel != control;
            var temp = VenusSettingData.GetInstance().activePanel;
            VenusSettingData.GetInstance().activePanel = control;
            
            var ctrl = CommonFunction.GetActiveControl();

            // Graph 1 shows the analyze tab and graphs 2 and 3 hide it; other values leave the tab
            // as it is.
            switch (graphIndex)
            {
                case 1:
                    this.mainTreeAnalysis2.SetAnalyzeTab(true);
                    break;

                case 2:
                case 3:
                    this.mainTreeAnalysis2.SetAnalyzeTab(false);
                    break;
            }

            ctrl.Focus();


            if (changePanel == true)
            {
                ultraExplorerBar1.SelectedGroup = this.ultraExplorerBar1.Groups["groupAnalysis"];
                this.toolBtnDisplayGraphListPanel.Checked = false;
                this.toolBtnDisplaySettingPanel.Checked = true;
            }

            if (isChange)
            {
                ChangeTitleHeader(control);
                tempTile.Focus();
            }

            if (this.menuControlSizeLarge.Checked)
            {
                ChangeGraphSize(tile);
            }

            var grid = (UltraGrid)mainTreeGraphList2.Controls[0];

            this.mainTreeGraphList2.SetActiveRow(control);

            grid.Refresh();

            for (int i = 0; i < graphTilePanel.Tiles.Count; i++)
            {
                TileMainGraph mainGraps = (TileMainGraph)graphTilePanel.Tiles[i].Controls[0];
                TileBaseLineBarGraph grqphctrl = (TileBaseLineBarGraph)mainGraps.GraphControl;
                // Only the selected channel's tile gets the graph index; every other tile is set
                // to ActiveGraph 0.
                if (control == (ChannelContext)graphTilePanel.Tiles[i].Tag)
                {
                    grqphctrl.RefreshMenu();
                    grqphctrl.ActiveGraph = graphIndex;
                    grqphctrl.ActiveGrid = graphIndex;
                    // 1/12オク、1/24オクのとき
                    // かつ1/1オク、1/3オクのグラフを選択したときTAB変更
                    if ((control.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Octave_1_12 ||
                        control.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Octave_1_24) &&
                        graphIndex > 1)
                    {
                        // Example: graphIndex 2 parses TABKEY from "0" and graphIndex 3 from "1".
                        var tag = ParseExtends.EnumParse<TABKEY>((graphIndex - 2).ToString());
                        grqphctrl.ChangeActiveTab(tag);
                    }
                }
                else
                {
                    grqphctrl.ActiveGraph = 0;
                }

                // 「都度解析（CommonAnalyzeExecFlag）」が設定OFFのとき以外『順次実行』後にグラフ状態を変更するために、以下を追加
                if (control.Parameter.IsSync && ((ChannelContext)graphTilePanel.Tiles[i].Tag).Parameter.IsSync)
                {
                    grqphctrl.ActiveGrid = graphIndex;
                }
            }

            if (isMonitor == false)
            {
                monitorControl1.ChangeActiveTimeGraph(control);
            }
            else
            {
                tempTile.Select();
            }

            this.isActiveGraphChanged = isChange;

            // The play state is taken before PlayStop so playback can be resumed with the new
            // channel's parameters.
            bool isPlay = PlayCtrl.State == PlayState.Play;
            this.PlayCtrl.PlayStop();

            var param = control.Parameter.ToCalcParameter(VenusCommon.Core.Instance.Project);
            // The new calculation parameters and the track bar position are loaded while playback
            // is stopped.
            this.PlayCtrl.SetParameter(param, this.tracBar.Value);
            if (isPlay)
            {
                // Invoke runs synchronously, so any change it makes to isPlay is seen by the
                // isChange check below.
                this.Invoke(new Action(() =>
                {
                    int index = GetCreateTilesIndex(VenusSettingData.GetInstance().activePanel);
                    try
                    {
                        // The tile index is also used as an index into Project.ChContexts, so this
                        // relies on the two sharing the same order.
                        long monitorSelectRangeEnd = VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.MonitorSelectRange.End;
                        long monitorSelectRangeStart = VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.MonitorSelectRange.Start;
                        long monitorSelectRange = monitorSelectRangeEnd - monitorSelectRangeStart;
                        // ビープ音のみ鳴るチャネル、周期０にて再生エラー発生する問題の対応
                        var duration = monitorSelectRange / 10000d;
                        if (duration < 62.50)
                        {
                            // error : 波形時間 < 62.5 msec
                            MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR_TOO_SHORT_SOUND",
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Asterisk, "");
                            // Each error path clicks Stop and clears isPlay, so the cursor reset
                            // below is skipped.
                            this.toolBtnStop.PerformClick();
                            isPlay = false;
                        }
                        else if (control.Parameter.IsRestrictCtrlChunk())
                        {
                            //error : CTRLチャンネル、ＬＤＣ
                            if (VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.IsLDC())
                            {
                                MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR_LDC",
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Asterisk, "");
                            }
                            else
                            {
                                MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR_TACHO",
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Asterisk, "");
                            }
                            this.toolBtnStop.PerformClick();
                            isPlay = false;
                        }
                        else
                        {
                            // WillPlayStart is fired before PlayStart, so its handlers run before
                            // playback resumes.
                            VenusCommon.Core.Instance.EventAggregator.WillPlayStart.Fire();
                            PlayCtrl.PlayStart();
                        }
                    }
                    catch (Exception e)
                    {
                        this.toolBtnStop.PerformClick();
                        isPlay = false;
                        VenusCore.Gears.Extensions.TraceLog(this, e);
                        MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk, "");
                    }
                }));
            }

            if (isChange)
            {
                // Only when playback continues and the change did not come from the chart is the
                // previous channel's time cursor moved back to the start of its selection.
                if (isPlay && isOnChart == false)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        int index = GetCreateTilesIndex(temp);
                        long start = VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.MonitorSelectRange.Start;
                        TPoint cur = VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.TimeGraphCursor;
                        // TimeGraphCursor is read, X is changed, and the value is assigned back,
                        // so the change reaches the parameter even if TPoint is a value type.
                        cur.X = start;
                        VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.TimeGraphCursor = cur;
                        TileMainGraph mainGraph = (TileMainGraph)graphTilePanel.Tiles[index].Controls[0];
                        var chart = (TileBaseLineBarGraph)mainGraph.GraphControl;
                        chart.MoveCursorPosition(start);
                    }));
                }
            }
        }

        #endregion

        private void CalibrationSettingUnitChangedEvent(object sender)
        {
        }

        /// <summary>
        /// 各種Dispose処理
        /// <para name="components.Dispose()">componentsのDispose</para>
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The event handlers are detached first, whatever the value of disposing, so the
            // aggregator stops calling into this form.
            VenusCommon.Core.Instance.EventAggregator.WillPlayVoiceMemo.Event -= this.WillPlayVoiceMemo_Event;// event_Handle解除
            VenusCommon.Core.Instance.EventAggregator.DonePlayVoiceMemo.Event -= this.DonePlayVoiceMemo_Event; // event_Handle解除

            try
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // base.Dispose runs inside the try, so an exception from either it or
                // components.Dispose is logged and not rethrown.
                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                VenusCore.Gears.Extensions.TraceLog(this, e);
            }
        }
    }
}
