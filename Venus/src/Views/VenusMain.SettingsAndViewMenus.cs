/*
 * Menu handlers of the main form open step screens, dialogs and display toggles. A step screen
 * pairs a BatchHead band with a body control stacked under the menu and tool strips. Each screen
 * keeps its head and body in local variables that a shared close callback closes, removes from the
 * form and nulls; the same callback runs if showing the screen throws. The range screens swap
 * every channel's monitor display range for a synchronized relative range and put the saved values
 * back on close, then re-read and recalculate loaded channels. Analysis settings stage edits in
 * Temp fields, and its exec action commits them per channel before refreshing all graphs.
 */
namespace Venus.Views
{
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.UltraWinExplorerBar;
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using VenusCommon;
    using VenusCommon.Controllers;
    using VenusCommon.Enum;
    using VenusCore.Gears;
    using VenusCore.Gears.Calc;
    using VenusCore.Gears.Calc.Interface;
    using VenusCore.Gears.Contexts;
    using VenusCore.Gears.Parameters;
    using VenusCore.FileReader;
    using VenusGraphController.UserControllers;
    using VenusGraphController.UserControllers.Batch;
    using VenusGraphController.UserControllers.Settings;

    /// <summary>
    /// タイル型のフォーム用
    /// </summary>
    public partial class VenusMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the calibration range step screen and hands the user's choice of files, channel
        /// and range to e.Callback. Display ranges are swapped for synchronized ones while the
        /// screen is open and restored when it closes, whether by Next or by return.
        /// </summary>
        private void ShowCalibrationRange(RangeSelectEventArgs e)
        {
            // Holds each channel's current display range by index so the close callback can put it
            // back. The index order must match ChContexts, which the restore loop relies on.
            SelectRange[] rangeback = new SelectRange[Core.Instance.Project.ChContexts.Length];
            for (int i = 0; i < Core.Instance.Project.ChContexts.Length; i++)
            {
                rangeback[i] = Core.Instance.Project.ChContexts[i].Parameter.MonitorDisplayRange;
                // Start and end come from VenusSynchro relative to the channel's parameter, so the
                // calibration view shows the synchronized span rather than whatever range was
                // displayed before.
                long iStart = VenusSynchro.Instance.GetIRangeStartToRelative(Core.Instance.Project.ChContexts[i].Parameter);
                long iEnd = VenusSynchro.Instance.GetIRangeEndToRelative(Core.Instance.Project.ChContexts[i].Parameter);
                Core.Instance.Project.ChContexts[i].Parameter.MonitorDisplayRange = new SelectRange(iStart, iEnd);
            }
            VenusGraphController.UserControllers.Settings.CalibrationRangeControl range = new VenusGraphController.UserControllers.Settings.CalibrationRangeControl(Core.Instance.Project);

            // Declared null before the lambdas so they capture the variable itself; it is assigned
            // before the screen is shown, so the SelectionChanged handler and callback see the
            // real head.
            BatchHead head = null;

            // Shared teardown for both Next and return: closes and removes both controls, then
            // restores per-channel state. Nulling head and range lets the error handler below tell
            // whether teardown already ran.
            Action callback = () =>
                {
                    range.Close();
                    head.Close();
                    Controls.Remove(head);
                    Controls.Remove(range);
                    range = null;
                    head = null;
                    for (int i = 0; i < rangeback.Length; i++)
                    {
                        // Drops any temporary selection made on the calibration screen, so it
                        // cannot leak into later analysis settings that commit
                        // MonitorSelectRangeTemp.
                        Core.Instance.Project.ChContexts[i].Parameter.MonitorSelectRangeTemp = new SelectRange();
                        Core.Instance.Project.ChContexts[i].Parameter.MonitorDisplayRange = rangeback[i];
                        // Only loaded channels are re-read and recalculated with the restored
                        // display range; the cancel callback passed in ignores its flag.
                        if (Core.Instance.Project.ChContexts[i].IsLoaded)
                        {
                            var parameter = Core.Instance.Project.ChContexts[i].Parameter.ToCalcParameter(Core.Instance.Project.ChContexts[i].Project);
                            DataContextController.ReadAndCalcMonitor(Core.Instance.Project.ChContexts[i], parameter, isCancel => { });
                        }
                    }
                    // Returns the menus to the analysis state, which is the state the calibration
                    // screen was launched from.
                    MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.SCREEN_ANALYSIS);
                };
            // Next action: passes the selection to the requester first, then tears the screen
            // down. The order matters because callback nulls range, so SelectFiles and SelectRange
            // must be read before it runs.
            Action call = () =>
                {
                    e.Callback(range.SelectFiles, range.SelectCh, range.SelectRange.Start, range.SelectRange.End);
                    callback();
                };


            // Each selection change makes the head re-check whether Next is allowed, using the
            // range.IsSelected predicate given to BatchHead.
            range.SelectionChanged += (s, a) =>
                {
                    head.UpdateCanNext();
                };
            // The form's AddTempChannels is set to the range control's AddTempChannels while this
            // screen is in use.
            this.AddTempChannels = range.AddTempChannels;

            // Only the third and fourth actions are set, matching the Next and End texts set
            // below; the last argument decides whether Next can be used.
            head = new BatchHead(
                        (Action)null,
                        (Action)null,
                        (Action)call,
                        (Action)callback,
                        ()=>range.IsSelected
                    );
            head.SetTitle(m_xml.GetXMLString("TitleCalibrationRange", true));
            head.SetText(m_xml.GetXMLString("DescriptionCalibRange", true));
            head.SetNextText(m_xml.GetXMLString("btnRange", true));
            head.SetEndText(m_xml.GetXMLString("btnRangeReturn", true));
            head.VisibleNavi(false);

            this.Controls.Add(head);
            this.Controls.Add(range);

            SetHeadPosition(head);
            SetBodyPosition(range);

            // Shows both controls and switches menus to calibration state. If that throws, the
            // handler runs teardown when either control is still present.
            Act.New(() =>
                {
                    head.Show();
                    range.Show();
                    MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.SCREEN_CALIBRATION);
                }).ToShowException(() =>
                {
                    if (range != null || head != null)
                    {
                        callback();
                    }
                });
        }

        /// <summary>
        /// Places a step head as a 100-pixel band under the menu strip, and under the tool strip
        /// when it is visible. Example: menu 24 and visible tool strip 25 give Top 49. Width
        /// follows the client area at call time only.
        /// </summary>
        private void SetHeadPosition(Control c)
        {
            c.Top = toolStrip1.Visible ? menuStrip1.Height + toolStrip1.Height : menuStrip1.Height;
            c.Height = 100;
            c.Width = ClientRectangle.Width;
        }

        /// <summary>
        /// Places the step body directly under the 100-pixel head band and stretches it to the
        /// client bottom. Example: menu 24, tool strip 25 visible, client height 700 give Top 149
        /// and Height 551. Toggling the tool strip later does not move controls already placed.
        /// </summary>
        private void SetBodyPosition(Control c)
        {
            c.Top = toolStrip1.Visible ? menuStrip1.Height + toolStrip1.Height + 100 : menuStrip1.Height + 100;
            c.Height = ClientRectangle.Height - c.Top;
            c.Width = ClientRectangle.Width;
        }

        // 解析...
        private void menuAnalysisSettings_Click(object sender, EventArgs e)
        {
            // Opens the analysis settings step screen built from a BatchControl in Condition mode;
            // edits are staged in Temp fields and only committed by exec.
            BatchHead head = null;
            BatchControl content = null;
            // Clears staged selections and average counts first, so values left over from an
            // earlier session are not committed by exec.
            foreach (var c in Core.Instance.Project.ChContexts)
            {
                c.Parameter.MonitorSelectRangeTemp = new SelectRange();
                c.Parameter.Analysis.AverageCountTemp = null;
                c.Parameter.GvAnalysis.AverageCountTemp = null;
            }
            // Teardown for this screen; it clears the staged values again so a cancelled session
            // leaves nothing behind.
            Action callback = () =>
                {
                    MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.SCREEN_NOMAL);
                    head.Close();
                    content.Close();
                    Controls.Remove(head);
                    Controls.Remove(content);
                    foreach (var c in Core.Instance.Project.ChContexts)
                    {
                        c.Parameter.MonitorSelectRangeTemp = new SelectRange();
                        c.Parameter.Analysis.AverageCountTemp = null;
                        c.Parameter.GvAnalysis.AverageCountTemp = null;
                    }
                    head = null;
                    content = null;
                };

            // Commit action run by the BatchControl: applies staged ranges per channel, updates
            // the settings tree for the active panel, refreshes every graph in analysis mode and
            // closes the screen.
            Action exec = () =>
                {
                    this.ChangeTitleHeader(VenusSettingData.GetInstance().activePanel);
                    foreach (var c in Core.Instance.Project.ChContexts)
                    {
                        SelectRange select = c.Parameter.MonitorSelectRangeTemp;
                        // Channels with a zero staged range keep their current MonitorSelectRange;
                        // only a non-zero staged range is committed and then reset.
                        if (!select.IsZero)
                        {
                            // Reads the average count of whichever analysis is enabled, GV when
                            // GvAnalysis.IsEnabled, and writes it back to that same analysis while
                            // clearing its staged count.
                            long avg = c.Parameter.GvAnalysis.IsEnabled ? c.Parameter.GvAnalysis.AverageCount : c.Parameter.Analysis.AverageCount;
                            c.Parameter.MonitorSelectRange = c.Parameter.MonitorSelectRangeTemp;
                            c.Parameter.MonitorSelectRangeTemp = new SelectRange();
                            if (!c.Parameter.GvAnalysis.IsEnabled)
                            {
                                c.Parameter.Analysis.AverageCount = avg;
                                c.Parameter.Analysis.AverageCountTemp = null;
                            }
                            else
                            {
                                c.Parameter.GvAnalysis.AverageCount = avg;
                                c.Parameter.GvAnalysis.AverageCountTemp = null;
                            }
                        }
                        // Runs for every channel, committed or not, so the time graph calculation
                        // range always matches the selection after exec.
                        c.Parameter.TimeGraphCalcRange = c.Parameter.MonitorSelectRange;
                        c.Parameter.SetTimeGraphCalcRange(c.Parameter.MonitorSelectRange);
                        if (c.IsLoaded)
                        {
                            // For loaded channels using UnitLengthMinus time analysis, the time
                            // axis is switched to dB display.
                            if (c.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.UnitLengthMinus)
                            {
                                c.Parameter.Axis.IsTimeAxisDBDisplay = true;
                            }
                        }
                    }
                    this.mainTreeAnalysis2.SetParameter(new SettingManager(VenusSettingData.GetInstance().activePanel.Parameter));
                    this.mainTreeAnalysis2.ViewControls();
                    this.AllGraphRefresh(ProcMode.Analysis);
                    callback();
                };
            // The head only gets the return action; committing is driven by exec inside the
            // BatchControl.
            head = new BatchHead((Action)null, (Action)null, (Action)null, callback);
            // The factory maps setting names to their panels; any other name throws
            // ArgumentException. ShowAnalyzeRange is handed in so the body can open the range
            // sub-screen on top of this one.
            content = new BatchControl(Core.Instance.Project, BatchMode.Condition,
                    (string settingName) =>
                    {
                        switch (settingName)
                        {
                            case "AnalyzeSetting": return new VenusGraphController.UserControllers.Settings.AnalyzeSetting();
                            case "GvAnalyzeSetting": return new VenusGraphController.UserControllers.Settings.GvAnalyzeSetting();
                            default: throw new System.ArgumentException();
                        }
                    }, exec, ShowAnalyzeRange);

            head.SetTitle(m_xml.GetXMLString("TitleBatchAnlyze", true));
            head.SetText(m_xml.GetXMLString("DescriptionTextAnlyze", true));
            head.SetEndText(m_xml.GetXMLString("btnRangeReturn", true));
            head.VisibleNavi(false);

            SetHeadPosition(head);
            SetBodyPosition(content);

            this.Controls.Add(head);
            this.Controls.Add(content);

            // Shows the screen and sets menus to analysis state; on failure, teardown runs if
            // either control still exists.
            Act.New(() =>
                {
                    head.Show();
                    content.Show();
                    MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.SCREEN_ANALYSIS);
                }).ToShowException(() =>
                {
                    if (head != null || content != null)
                    {
                        callback();
                    }
                });

        }

        /// <summary>
        /// Opens the analysis range sub-screen over the analysis settings screen. Per channel, it
        /// saves the display range, the selected range, the staged range and the active average
        /// count, and restores them on close.
        /// </summary>
        private void ShowAnalyzeRange()
        {
            SelectRange[] rangeback = new SelectRange[Core.Instance.Project.ChContexts.Length];
            SelectRange[] selectrangeback = new SelectRange[Core.Instance.Project.ChContexts.Length];
            SelectRange[] selectrangetmpback = new SelectRange[Core.Instance.Project.ChContexts.Length];
            // Taken from GvAnalysis when it is enabled, otherwise from Analysis, matching the
            // branch used when restoring the staged count.
            long[] averageCount = new long[Core.Instance.Project.ChContexts.Length];
            for (int i = 0; i < Core.Instance.Project.ChContexts.Length; i++)
            {
                rangeback[i] = Core.Instance.Project.ChContexts[i].Parameter.MonitorDisplayRange;
                selectrangeback[i] = Core.Instance.Project.ChContexts[i].Parameter.MonitorSelectRange;
                selectrangetmpback[i] = Core.Instance.Project.ChContexts[i].Parameter.MonitorSelectRangeTemp;

                long iStart = VenusSynchro.Instance.GetIRangeStartToRelative(Core.Instance.Project.ChContexts[i].Parameter);
                long iEnd = VenusSynchro.Instance.GetIRangeEndToRelative(Core.Instance.Project.ChContexts[i].Parameter);
                Core.Instance.Project.ChContexts[i].Parameter.MonitorDisplayRange = new SelectRange(iStart, iEnd);
                averageCount[i] = Core.Instance.Project.ChContexts[i].Parameter.GvAnalysis.IsEnabled
                    ? Core.Instance.Project.ChContexts[i].Parameter.GvAnalysis.AverageCount
                    : Core.Instance.Project.ChContexts[i].Parameter.Analysis.AverageCount;
            }
            BatchHead head = null;
            AnalyzeRangeControl range = null;
            // Teardown restores display and select ranges for every channel. The staged range and
            // average count are restored only when range.IsUpdate is false, so values set by
            // UpdateRange stay staged for the settings screen's exec to commit.
            Action callback = () =>
                {
                    head.Close();
                    range.Close();
                    Controls.Remove(head);
                    Controls.Remove(range);
                    // The step screen's head underneath sank below the graph area when this screen
                    // was added; it is brought back in front.
                    Controls.OfType<BatchHead>().ToList().ForEach(h => h.BringToFront());
                    for (int i = 0; i < rangeback.Length; i++)
                    {
                        Core.Instance.Project.ChContexts[i].Parameter.MonitorDisplayRange = rangeback[i];
                        Core.Instance.Project.ChContexts[i].Parameter.MonitorSelectRange = selectrangeback[i];
                        // Read before range is nulled at the end of this callback; moving the
                        // nulling earlier would throw here.
                        if (!range.IsUpdate)
                        {
                            Core.Instance.Project.ChContexts[i].Parameter.MonitorSelectRangeTemp = selectrangetmpback[i];
                            if (Core.Instance.Project.ChContexts[i].Parameter.GvAnalysis.IsEnabled)
                            {
                                Core.Instance.Project.ChContexts[i].Parameter.GvAnalysis.AverageCountTemp = averageCount[i];
                            }
                            else
                            {
                                Core.Instance.Project.ChContexts[i].Parameter.Analysis.AverageCountTemp = averageCount[i];
                            }
                        }
                        // Loaded channels are recalculated with the restored display range, as on
                        // the calibration screen.
                        if (Core.Instance.Project.ChContexts[i].IsLoaded)
                        {
                            var parameter = Core.Instance.Project.ChContexts[i].Parameter.ToCalcParameter(Core.Instance.Project.ChContexts[i].Project);
                            DataContextController.ReadAndCalcMonitor(Core.Instance.Project.ChContexts[i], parameter, isCancel => { });
                        }
                    }
                    head = null;
                    range = null;
                };
            // Next action: asks the range control to apply its selection, then tears down; the
            // order lets IsUpdate reflect the apply step when callback checks it.
            Action call = () =>
                {
                    range.UpdateRange();
                    callback();
                };
            
            head = new BatchHead((Action)null, (Action)null, (Action)call, callback);
            range = new AnalyzeRangeControl(Core.Instance.Project);
            head.SetTitle(m_xml.GetXMLString("TitleAnalyzeRange", true));
            head.SetText(m_xml.GetXMLString("DescriptionAnalyRange", true));
            head.SetNextText(m_xml.GetXMLString("btnRange", true));
            head.SetEndText(m_xml.GetXMLString("btnRangeReturn", true));
            head.VisibleNavi(false);

            SetHeadPosition(head);
            SetBodyPosition(range);

            this.Controls.Add(head);
            this.Controls.Add(range);

            // Unlike the other screens, menu state is not changed here, because the settings
            // screen underneath already set it.
            Act.New(() =>
                {
                    head.Show();
                    range.Show();
                }).
                ToShowException(() =>
                 {
                     if (head != null || range != null)
                     {
                         callback();
                     }
                 });
        }

        // 軸設定...
        private void menuAxisSetting_Click(object sender, EventArgs e)
        {
            // Opens the axis settings step screen: a BatchControl in Axis mode whose factory
            // returns a new AxisSetting for every setting name.
            BatchHead head = null;
            BatchControl content = null;
            // Teardown returns menus to normal state before closing and removing both controls;
            // nulling them lets the error handler skip a second teardown.
            Action callback = () =>
            {
                MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.SCREEN_NOMAL);
                head.Close();
                content.Close();
                Controls.Remove(head);
                Controls.Remove(content);
                head = null;
                content = null;
            };
            // Commit action: updates the title header for the active panel, refreshes all graphs
            // in axis mode, then closes the screen.
            Action exec = () =>
                {
                    this.ChangeTitleHeader(VenusSettingData.GetInstance().activePanel);
                    this.AllGraphRefresh(ProcMode.Axis);
                    callback();
                };

            head = new BatchHead((Action)null, (Action)null, (Action)null, callback);
            content = new BatchControl(Core.Instance.Project, BatchMode.Axis,
                    _ => new AxisSetting(), exec);

            head.SetTitle(m_xml.GetXMLString("TitleBatchAxis", true));
            head.SetText(m_xml.GetXMLString("DescriptionTextAxis", true));
            head.SetEndText(m_xml.GetXMLString("btnRangeReturn", true));
            head.VisibleNavi(false);

            SetHeadPosition(head);
            SetBodyPosition(content);

            this.Controls.Add(head);
            this.Controls.Add(content);

            Act.New(() =>
                {
                    head.Show();
                    content.Show();
                    MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.SCREEN_ANALYSIS);
                }).ToShowException(() =>
                {
                    if (head != null || content != null)
                    {
                        callback();
                    }
                });

        }

        // テンプレートの呼出し
        private void menuTemplateLoad_Click(object sender, EventArgs e)
        {
            // ユーザーコントロールを移動する
            this.SettingTemplate();
            // The right pane is switched to template mode and the display pattern set before
            // templeteLoad runs, so loading happens with the template layout in place.
            this.templateRightPainShow(CommonConst.TMP_RIGHTPAIN_TYPE.RIGHTPAIN_TEMPLETE);
            MainDisplaySetting(VenusInfo.displayPattern.TEMPLATE);

            this.templeteLoad();
            MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.SCREEN_ANALYSIS);
        }

        // テンプレートの保存
        private void menuTemplateSave_Click(object sender, EventArgs e)
        {
            try
            {
                string templateName = string.Empty;

                // Saving is refused with a message when CanSaveTemplete reports false; no dialog
                // is shown then.
                if (!CanSaveTemplete())
                {
                    MsgBox.Show("MESSAGETEXT_TEMPLATE_RESTRICTED_LOAD");
                    return;
                }

                SaveTemplate saveDialog = new SaveTemplate();
                // modalDialogVisible is true only while the save dialog is open; any code reading
                // it sees the form as blocked during that time.
                modalDialogVisible = true;
                saveDialog.ShowDialog(this);
                modalDialogVisible = false;

                // Nothing is saved unless the dialog ends with OK.
                if (saveDialog.DialogResult == DialogResult.OK)
                {
                    templateName = saveDialog.SaveTemplateName;

                    this.templateSave(templateName);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialog or templateSave is logged and written to the
                // console, not rethrown, so the menu click itself never fails.
                this.TraceLog(ex);
                Console.WriteLine(ex.Message);
            }
        }

        #region メニュー表示

        /// <summary>
        /// 演算処理設定起動
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuCalculationSettings_Click(object sender, EventArgs e)
        {
            this.DispSettingDialog(SettingDialog.SelectMode.ModeOperation);
        }

        /// <summary>
        /// オプション設定起動
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuOption_Click(object sender, EventArgs e)
        {
            this.DispSettingDialog(SettingDialog.SelectMode.Option);
        }

        /// <summary>
        /// 表示設定パネル起動
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuDisplaySettingPanel_Click(object sender, EventArgs e)
        {
            // Selects the analysis group of the explorer bar and marks the matching toolbar
            // button, unchecking the graph-list button so only one panel button is checked.
            ultraExplorerBar1.SelectedGroup = this.ultraExplorerBar1.Groups["groupAnalysis"];

            toolBtnDisplaySettingPanel.CheckState = CheckState.Checked;
            if (toolBtnDisplayGraphListPanel.Checked)
            {
                toolBtnDisplayGraphListPanel.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// ファイル一覧パネル起動
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuDisplayGraphListPanel_Click(object sender, EventArgs e)
        {
            // Mirror of the settings panel handler: selects the graph-list group and unchecks the
            // settings panel button.
            ultraExplorerBar1.SelectedGroup = this.ultraExplorerBar1.Groups["groupGraphList"];

            toolBtnDisplayGraphListPanel.CheckState = CheckState.Checked;
            if (toolBtnDisplaySettingPanel.Checked)
            {
                toolBtnDisplaySettingPanel.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// ファイル情報表示起動
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント引数</param>
        private void menuDispFileInfo_Click(object sender, EventArgs e)
        {
            // Shows the file information dialog modally, with modalDialogVisible set only for its
            // lifetime.
            FileInfoDialog fileInfoDialog = new FileInfoDialog();
            modalDialogVisible = true;
            fileInfoDialog.ShowDialog(this);
            modalDialogVisible = false;
        }


        #endregion

        #region メニュー描画

        // グラフサイズ[大]
        private void menuControlSizeLarge_Click(object sender, EventArgs e)
        {
            this.GraphSizeLargeClick();
        }

        /// <summary>
        /// グラフサイズ[大]イベントの実装
        /// </summary>
        private void GraphSizeLargeClick()
        {
            this.Cursor = Cursors.WaitCursor;
            // Acts only when Large is not already checked, so re-picking the current size does no
            // resize. The wait cursor covers the check update and the resize of the active tile.
            if (this.menuControlSizeLarge.Checked == false)
            {
                SettingMenuControlSizeCheckStatus(menuControlSizeLarge.Name, true);

                // グラフサイズ変更処理
                ChangeGraphSize(this.GetActiveTile(VenusSettingData.GetInstance().activePanel));
            }
            this.Cursor = Cursors.Default;
        }

        // グラフサイズ[中]
        private void menuControlSizeMiddle_Click(object sender, EventArgs e)
        {
            this.GraphSizeMiddleClick();
        }

        /// <summary>
        /// グラフサイズ[中]イベントの実装
        /// </summary>
        private void GraphSizeMiddleClick()
        {
            this.Cursor = Cursors.WaitCursor;
            // Same pattern as the Large size: skips work when Middle is already checked, otherwise
            // checks it and resizes the active panel's tile.
            if (this.menuControlSizeMiddle.Checked == false)
            {
                SettingMenuControlSizeCheckStatus(menuControlSizeMiddle.Name, true);

                // グラフサイズ変更処理       
                ChangeGraphSize(this.GetActiveTile(VenusSettingData.GetInstance().activePanel));
            }
            this.Cursor = Cursors.Default;
        }

        // グラフサイズ[小]
        private void menuControlSizeSmall_Click(object sender, EventArgs e)
        {
            this.GraphSizeSmallClick();
        }

        /// <summary>
        /// グラフサイズ[小]イベントの実装
        /// </summary>
        private void GraphSizeSmallClick()
        {
            this.Cursor = Cursors.WaitCursor;
            // Same pattern for Small: only an unchecked item triggers the check update and resize.
            if (this.menuControlSizeSmall.Checked == false)
            {
                SettingMenuControlSizeCheckStatus(menuControlSizeSmall.Name, true);

                // グラフサイズ変更処理
                ChangeGraphSize(this.GetActiveTile(VenusSettingData.GetInstance().activePanel));
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// ツールバー表示イベントの実装
        /// </summary>
        private void menuControlVisibleToolBer_Click(object sender, EventArgs e)
        {
            // Flips tool strip visibility; SetHeadPosition and SetBodyPosition read it when
            // called, so only screens opened afterwards use the new offset.
            if (this.toolStrip1.Visible)
            {
                this.toolStrip1.Visible = false;
            }
            else
            {
                this.toolStrip1.Visible = true;
            }
        }

        /// <summary>
        /// 表示設定パネル表示イベントの実装
        /// </summary>
        private void menuControlVisibleGraphSetting_Click(object sender, EventArgs e)
        {
            // Does nothing unless both the display menu and this item are enabled; otherwise
            // toggles the docking area and records the new state in isSettingPanelVisible.
            if (this.menuDisp.Enabled == true && this.menuControlVisibleGraphSetting.Enabled)
            {
                if (this.windowDockingArea1.Visible == false)
                {
                    this.windowDockingArea1.Visible = true;
                }
                else
                {
                    this.windowDockingArea1.Visible = false;
                }
                this.isSettingPanelVisible = this.windowDockingArea1.Visible;
            }
        }

        /// <summary>
        /// 演算結果の表示設定イベントの実装
        /// </summary>
        private void menuControlVisibleCalcResults_Click(object sender, EventArgs e)
        {
            // Large tiles decide the scope: with none, every tile's result dock is toggled; with
            // some, only tiles in that collection are toggled.
            LargeTileCollection tc = this.graphTilePanel.LargeTiles;
            if (this.menuDisp.Enabled == true && this.menuControlVisibleCalcResults.Enabled)
            {
                foreach (UltraTile tile in this.graphTilePanel.Tiles)
                {
                    // タイル工を１個に絞ると選択されているのが判らないので、ダミーのリストが１個あるのをあることにします（InfraGistics的には不正とのこと）
                    if (tc.Count == 0)
                    {
                        // Each tile's first control must be a TileMainGraph whose GraphControl is
                        // a TileBaseLineBarGraph; any other control makes these casts throw
                        // InvalidCastException.
                        VenusGraphController.UserControllers.TileMainGraph ti = ((VenusGraphController.UserControllers.TileMainGraph)tile.Controls[0]);
                        VenusGraphController.UserControllers.TileBaseLineBarGraph tBase = (VenusGraphController.UserControllers.TileBaseLineBarGraph)ti.GraphControl;
                        tBase.IsVisibleDockManager = !tBase.IsVisibleDockManager;
                    }
                    else if (tc.Count > 0 && tc.Contains(tile) == true)
                    {
                        VenusGraphController.UserControllers.TileMainGraph ti = ((VenusGraphController.UserControllers.TileMainGraph)tile.Controls[0]);
                        VenusGraphController.UserControllers.TileBaseLineBarGraph tBase = (VenusGraphController.UserControllers.TileBaseLineBarGraph)ti.GraphControl;
                        tBase.IsVisibleDockManager = !tBase.IsVisibleDockManager;
                    }
                }
                // The form-wide flag flips once per click, even when no tile was toggled.
                this.m_IsVisibleDockManager = !this.m_IsVisibleDockManager;
            }
        }

        /// <summary>
        /// パレット起動イベントの実装
        /// </summary>
        private void menuColorbar_Click(object sender, System.EventArgs e)
        {
            this.DispSettingDialog(SettingDialog.SelectMode.ModeColorBar);
        }
        
        #endregion

        #region グラフ編集

        /// <summary>
        /// 表示書式イベントの実装
        /// </summary>
        private void menuDisplayFormat_Click(object sender, EventArgs e)
        {
            this.DispSettingDialog(SettingDialog.SelectMode.ModeDisplayFormat);
        }
        /// <summary>
        /// グラフの複製
        /// </summary>
        private void menuDuplicateGraph_Click(object sender, EventArgs e)
        {
            this.DuplicateGraph();
        }

        private void DuplicateGraph()
        {
            // Duplicates the active panel's graph under a name the user confirms; the name dialog
            // validates through ValidateDuplicateGraphName before it can close with OK.
            ChannelContext context = VenusSettingData.GetInstance().activePanel;
            var model = new GraphNameViewModel
            {
                Message = m_xml.GetXMLString("MESSAGE_TEXT_WILL_COPY_GRAPH", true),
                InputName = ToDuplicateGraphDefault(context.Parameter.GraphName),
            };

            var form = new GraphNameView(model, ValidateDuplicateGraphName)
            {
                Text = m_xml.GetXMLString("MESSAGE_TEXT_COPY_GRAPH", true),
            };
            modalDialogVisible = true;
            // Cancelling clears modalDialogVisible and returns before any project change.
            if (form.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
                modalDialogVisible = false;
                return;
            }
            modalDialogVisible = false;

            // The project is backed up before duplication, so the state before the copy is kept.
            Core.Instance.Project.BackUp();
            int rsl = Core.Instance.Project.DuplicateGraph(context, model.InputName);

            // A negative result skips graph generation; otherwise the result is the count of
            // graphs to add.
            if (rsl >= 0)
            {
                int addCnt = rsl;
                int addDefaultCnt = 1;
                bool overLayUpdateFlag = false;
                // Holds a single cache entry keyed by the source graph's HashName, passed to
                // GenerationGraphs with one default graph and no overlay update.
                AdditionalCopyCache[] addtionalCopyList = new[]
                {
                    new AdditionalCopyCache(context.Parameter.HashName)
                };
                // Once generation finishes without cancel, the monitor's zoom is reset.
                Action<bool> callback = (bool isCancel) =>
                    {
                        if (!isCancel)
                        {
                            this.monitorControl1.ResetZoom();
                        }
                    };

                this.GenerationGraphs(addCnt, addDefaultCnt, overLayUpdateFlag, addtionalCopyList, callback);
            }
        }

        private string ToDuplicateGraphDefault(string name)
        {
            // Builds the suggested copy name and cuts it to 20 characters. Example: "Spectrum"
            // becomes "Spectrum - Copy" (15 chars, kept); "Acceleration Channel" (20 chars)
            // becomes "Acceleration Channel - Copy", cut back to "Acceleration Channel".
            const string format = "{0} - Copy";
            const int count = 20;
            return new string(string.Format(format, name).Take(count).ToArray());
        }

        private Tuple<bool, string> ValidateDuplicateGraphName(string testName)
        {
            // Checks the proposed name against two conditions: blank after trimming, and equal to
            // an existing graph name (case-sensitive Contains). The blank check is listed first,
            // and the message keys are returned with false; true with an empty message is the
            // result when neither applies.
            return testName.ToGuards()
                .Where(name => new
                {
                    isSame = Core.Instance.Project.ChContexts.Select(x => x.Parameter.GraphName).Contains(name),
                    isEmpty = name.Trim().Length == 0
                })
                .When(a => a.isEmpty, Tuple.Create(false, "MESSAGE_TEXT_FAIL_GRAPH_NAME_EMPTY"))
                .When(a => a.isSame, Tuple.Create(false, "MESSAGE_TEXT_FAIL_GRAPH_NAME_SAME"))
                .Return(Tuple.Create(true, string.Empty));
        }

        // オーバーレイ表示
        private void menuEditOverWriteGraph_Click(object sender, EventArgs e)
        {
            this.menuEditOverWriteGraphClick();
        }

        /// <summary>
        /// オーバーレイ表示のイベント処理
        /// </summary>
        private void menuEditOverWriteGraphClick()
        {
            // Menu item and toolbar button are disabled before the overlay dialog opens; it is
            // shown modelessly, so the form stays usable while it is open.
            this.menuOverlayPlot.Enabled = false;
            this.toolBtnOverlayPlot.Enabled = false;

            OverwriteGraphDialog.Instance.Show(this);
        }

        // マーカー挿入
        private void menuAddUserMarker_Click(object sender, EventArgs e)
        {
            // Passes the opposite of the current check state, so each click switches marker mode
            // on or off.
            VenusMain_ChangeMarkerMode(!this.menuAddUserMarker.Checked);
        }

        /// <summary>
        /// マーカー名編集起動
        /// </summary>
        private void menuEditUserMarkerNames_Click(object sender, EventArgs e)
        {
            this.DispSettingDialog(SettingDialog.SelectMode.ModeMarker);
        }
        #endregion

        private void menuSaveDataInAnalysisRangeAs_Click(object sender, System.EventArgs e)
        {
            // Opens the format dialog with no channel and wave mode on.
            ShowSaveDialog(null, true);
        }

        private void ShowSaveDialog(ChannelContext context, bool isWave)
        {
            // The format dialog is modal; modalDialogVisible is true only while it is open.
            var formatDialog = new FileFormatSelectDialog(context, isWave);
            modalDialogVisible = true;
            formatDialog.ShowDialog(this);
            modalDialogVisible = false;
        }
    }
}
