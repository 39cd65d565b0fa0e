/*
 * Handles the main form's file and project menu commands, file drag-and-drop, name and sync edits
 * in the graph list grid, cursor moves during playback, and the calibration batch screen. Opening
 * files, products and dropped paths all end in FileOpenMain or ExecuteCommandLine, usually after
 * the current project is closed. That close goes through a save prompt when m_bIsSaveFlag marks
 * unsaved changes. The modalDialogVisible flag, set while the open-file dialog is up, makes drops
 * be ignored. resetEvent is signalled whenever an open request ends without reaching FileOpenMain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using VenusCore.Gears;
using VenusCommon;

using VenusCore.Gears.Contexts;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Project.CommandLine;

using VenusGraphController.UserControllers.Settings;
using static VenusGraphController.UserControllers.TileBaseLineBarGraph;
using VenusGraphController.UserControllers.Batch;

using VenusCommon.Controllers;
using VenusCommon.Enum;

using Infragistics.Win.UltraWinGrid;

using VenusCore.Gears.Project.ProductOpen;
using VenusCore.Gears.Project.ProductOpen.SXA1WR;

using Haskellable.Code.Monads.Maybe;

namespace Venus.Views
{
    /// <summary>
    /// VenusMain.cs
    /// </summary>
    public partial class VenusMain : Form
    {
        /// <summary>
        /// Checks a graph name edited in the grid and applies it to the tile's ChannelContext. An
        /// invalid name puts the stored name back into the cell.
        /// </summary>
        private void mainTreeGraphList2_AfterExitEdit(object sender, UltraGridRow row)
        {
            UltraGrid gr2 = (UltraGrid)sender;

            if (gr2.ActiveCell != null)
            {
                var row2 = row;
                // Cell 3 of the row holds the ChannelContext. It is used to find the tile, whose
                // Tag holds the context that is actually changed.
                var c = (UltraGridCell)row2.Cells.All[3];

                var ctxIndex = GetCreateTilesIndex((ChannelContext)c.Value);
                // A negative index means no tile exists for this context, so the edit is ignored.
                if (ctxIndex > -1)
                {
                    var t = graphTilePanel.Tiles[ctxIndex];
                    var ctxo = (ChannelContext)t.Tag;

                    if (ctxo.IsLoaded)
                    {
                        string gn = row2.Cells[2].Text;
                        bool iserr = false;

                        // An empty name is rejected without a message of its own. All three checks
                        // still run, so one edit can show both message boxes.
                        if (gn.Length <= 0)
                            iserr = true;

                        if (!gn.IsUseFileName())
                        {
                            //ファイル名に使えない文字が含まれています。  \ / : * ? " < > |
                            MsgBox.ShowFormat("MESSAGE_TEXT_PROJECTNAME_ERROR", m_xml.GetXMLString("clmGraphName", true), "\\ / : * ? \" < > |");
                            iserr = true;
                        }

                        // Other contexts' names are compared after trimming and ignoring case, so
                        // " Graph1" clashes with "graph1 ". The edited context is left out so that
                        // keeping its own name is allowed.
                        if (VenusCommon.Core.Instance.Project.ChContexts.Where(x => x != ctxo).Select(x => x.Parameter.GraphName).Any(name => gn.Trim().Equals(name.Trim(), StringComparison.OrdinalIgnoreCase)))
                        {
                            //"グラフ名称が重複しています。"
                            MsgBox.ShowFormat("MESSAGE_TEXT_DUPLICATE_NAME_ERROR");
                            iserr = true;
                        }

                        if (iserr)
                        {
                            //エラーではグラフ名を戻す
                            row2.Cells[2].Value = ctxo.Parameter.GraphName;
                            return;
                        }

                        // The name is stored as typed, untrimmed. The tree view and the tile
                        // header are then redrawn to show it.
                        ctxo.Parameter.GraphName = gn;

                        mainTreeAnalysis2.ViewControls();
                        tileHeaderImage(t, ctxo.Parameter.IsSync, true);
                    }

                    // The monitor title is refreshed even when the context is not loaded and the
                    // name was not applied.
                    monitorControl1.ChangeGraphTitle(ctxo);
                }
            }
        }

        /// <summary>
        /// モニタクリックセルイベント
        /// </summary>
        /// <remarks>単クリックで同期フラグを外すことができるようにする対策</remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mainTreeGraphList2_ClickCell(object sender, Infragistics.Win.UltraWinGrid.ClickCellEventArgs e)
        {
            var row = e.Cell.Row;
            // Only the tile lookup below uses the context, taken again from cell 3. A click on a
            // row without a tile does nothing.
            var c = (ChannelContext)row.Cells[3].Value;

            var cell = (UltraGridCell)row.Cells.All[3];

            var ctxIndex = GetCreateTilesIndex((ChannelContext)cell.Value);
            if (ctxIndex > -1)
            {
                var t = graphTilePanel.Tiles[ctxIndex];
                var ctxo = (ChannelContext)t.Tag;
                // A click on column 1 toggles the sync flag at once, so one click is enough to
                // clear it, as the remarks note.
                if (e.Cell.Column.Index == 1)
                {
                    UpdateSyncFlag(t, false, !ctxo.Parameter.IsSync);
                    return;
                }

                // A click on column 0 reflows the tile layout.
                if (e.Cell.Column.Index == 0)
                {
                    RefreshTilePosition();
                }
            }
        }



        /// <summary>
        /// ドラッグアンドドロップ処理
        /// </summary>
        private void VenusMain_DragDrop(object sender, System.Windows.Forms.DragEventArgs drgevent)
        {
            Action<object> operation = files => DragDropMain((string[])files);
            try
            {
                string[] droppedFilenames;
                // GetData returns the dropped paths for the FileDrop format.
                droppedFilenames = (string[])drgevent.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);

                // Drops are ignored while the open-file dialog in SelectFiles is showing.
                // BeginInvoke queues the work on the UI thread, so this handler returns before any
                // prompt or load starts.
                if(!modalDialogVisible){
                    this.BeginInvoke(operation, (object) droppedFilenames);
                }
            }
            catch (Exception exc)
            {
                this.TraceLog(exc);
                System.Console.WriteLine(exc.Message);
            }
        }

        /// <summary>
        /// Runs a drop. If the paths form a readable project and the key is present, the current
        /// project is closed first, with a save prompt when there are unsaved changes. Any other
        /// drop goes straight to the command line handler without closing anything.
        /// </summary>
        private void DragDropMain(string[] files)
        {
            var dialogResult = DialogResult.OK;

            var dd = new ReadAs70Project(_HaspInfo.IsHaspKey, OpenProject);
            if (dd.CanRead(files) && _HaspInfo.IsHaspKey)
            {
                if (m_bIsSaveFlag)
                {
                    dialogResult = FileSave_Confirmation();
                    if (dialogResult != DialogResult.Cancel)
                    {
                        ProjectCloseMain();
                    }
                }
                else
                {
                    ProjectCloseMain();
                }
            }
            // Stays OK unless the user cancelled the save prompt, and cancelling skips the load.
            if (dialogResult != DialogResult.Cancel)
            {
                // 起動コマンドライン
                ExecuteCommandLine(files);
            }
        }

        /// <summary>
        /// Decides the drop cursor. Copy is offered only when the data holds a FileDrop string
        /// array that readCommandLine can read.
        /// </summary>
        private void VenusMain_DragEnter(object sender, System.Windows.Forms.DragEventArgs drgevent)
        {
            try
            {
                // Brings the main form to the front while the user drags over it.
                this.Activate();

                // Each step yields nothing when its test fails, so a missing format, a non-array
                // payload or an unreadable path list all end in the empty case.
                var result =
                    drgevent.Data.ToMaybe()
                        .Where(data => data.GetDataPresent(DataFormats.FileDrop))
                        .SelectMany(data => data.GetData(DataFormats.FileDrop).ToMaybeAs<string[]>(), (data, pathList) => new { data, pathList })
                        .Where(a => readCommandLine.CanRead(a.pathList))
                        .Select(a => true);

                result.On(_ =>
                    drgevent.Effect = DragDropEffects.Copy);

                // On runs when a value is present and Or runs when it is empty, so exactly one
                // effect is set.
                result.Or(() => 
                    drgevent.Effect = DragDropEffects.None);
            }
            catch (Exception exc)
            {
                this.TraceLog(exc);
                System.Console.WriteLine(exc.Message);
            }
        }

        private void menuFileOpen_Click(object sender, EventArgs e)
        {
            MainDisplaySetting(VenusInfo.displayPattern.Compe);

            var order = SelectFiles();
            // The open is in modify mode only when the screen is in graph-modify state.
            order.On(o =>
            {
                var isModifyMode = screenMode == CommonConst.SCREEN_STATUS_TYPE.S_5_GRAPH_MODIFY;
                FileOpenMain(o, isModifyMode);
            });
            // If no file was chosen, resetEvent is still signalled, so nothing waiting on it stays
            // blocked.
            order.Or(() => resetEvent.Set());
        }

        /// <summary>
        /// Shows the open-file dialog and turns the chosen paths into an open order. It yields
        /// nothing when the dialog returns null or an empty selection.
        /// </summary>
        private IMaybe<IOpenFileOrder> SelectFiles()
        {
            // Collects the distinct full paths of the files behind every loaded context and hands
            // them to the dialog.
            string[] filePathsAlreadyOpened =
                VenusCommon.Core.Instance.Project.ChContexts
                    .Where(x => x.IsLoaded)
                    .SelectMany(x => x.Parameter.Files.Select(z => z.FileInfo.FullName))
                    .Distinct()
                    .ToArray();

            //ダイアログボックス初期化
            var frm = VenusDialogController.ExtendOpenFileDialogBase.GetInstance(true, true);
            //ダイアログボックス表示
            this.modalDialogVisible = true;
            frm.ShowDialog(this, filePathsAlreadyOpened);
            // Cleared right after the modal dialog closes, so drops are accepted again.
            this.modalDialogVisible = false;

            string[] filenames = frm.SelectedFilePath;
            var readMode = frm.FileReadMode;

            // Every path gets an entry with null markers, and the read mode from the dialog plus a
            // new FileSort go into the order.
            return
                filenames.ToMaybe()
                    .Where(files => files.Any())
                    .Select(files => new { files, file = files.Select(f => new OrderedFileAndMarkers { FilePath = f, Markers = null }) })
                    .Select(a => new { a, list = a.file.ToArray() })
                    .Select(a => new OpenFileOrder { FileAndMarkers = a.list, ReadMode = readMode, FileSort = new VenusCore.Gears.Project.ProductOpen.FileSort() } as IOpenFileOrder);
        }

        private void menuProductOpen_Click(object sender, EventArgs e)
        {
            MainDisplaySetting(VenusInfo.displayPattern.Compe);

            // The converters and the builder both look up text with m_xml. Conversion failures are
            // reported through ProductOpenError.
            var director =
                new OpenOrderFactoryDirector(
                    new OpenOrderFactoryBuilder(
                        new OpenOrderFactoryConverters(key => m_xml.GetXMLString(key, true), ProductOpenError),
                        key => m_xml.GetXMLString(key, true)
                    )
                );
            var factory = director.Build();

            // The product is opened only if the folder dialog was not cancelled.
            SelectFolder().On(x => OpenProduct(x, factory));
        }

        private void OpenProduct<TInput>(TInput input, IOpenOrderFactory<TInput> factory)
        {
            // Make yields either an error or an order. A Right order is opened through OpenFile,
            // and a Left exception goes to ProductOpenError.
            factory.Make(input)
                .OnRight(OpenFile)
                .OnLeft(ProductOpenError);
        }

        /// <summary>
        /// Reports a failed product open. It signals resetEvent first so the open request counts as
        /// finished, then logs the exception.
        /// </summary>
        private void ProductOpenError(Exception ex)
        {
            resetEvent.Set();

            this.TraceLog(ex);

            // Any IOException shows a fixed file-not-found message. Other exceptions show their
            // own message text.
            if (ex is IOException)
            {
                MsgBox.Show("MESSAGE_TEXT_CATCH_FILENOTFOUND_EXCEPTION", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
            }
            else
            {
                MsgBox.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
            }
        }

        private void OpenFile(IOpenFileOrder order)
        {
            FileOpenMain(order, false);
        }

        /// <summary>
        /// Shows the folder picker and yields the chosen folder path, or nothing if the dialog
        /// reports IsCancel. The ShowDialog result itself is not used.
        /// </summary>
        private IMaybe<string> SelectFolder()
        {
            var dialog = new VenusDialogController.frmFolderMain
            {
                DialogType = 6,
                IsProductFolder = path => readSXA1WRProject.CanRead(isDesktop(path)),
            };

            return
                dialog.ToMaybe()
                    .Select(d => new { dialog = d, result = d.ShowDialog(this) })
                    .Where(a => !a.dialog.IsCancel)
                    .Select(a => a.dialog.TargetFolderPath);
        }

        /// <summary>
        /// Removes a leading "Desktop" from the path and wraps the result in a one-element
        /// sequence. For example "Desktop\Data" becomes "\Data", and any other path is passed
        /// through unchanged.
        /// </summary>
        private IEnumerable<string> isDesktop(string path)
        {
            if (path.StartsWith("Desktop"))
                path = path.Substring("Desktop".Length);
            return new[] { path };
        }

        /// <summary>
        /// カーソル位置が変更された時のイベントハンドラ
        /// </summary>
        private void VenusMain_ChangeCursorPosition(object sender, ChangeCursorPositionEventArgs e)
        {
            // Reloads the player after the cursor moves, as long as the player is not idle.
            // Playback restarts only if it was playing before.
            var index = GetCreateTilesIndex(VenusSettingData.GetInstance().activePanel);

            if (PlayCtrl.State != Venus.Controllers.PlayState.None)
            {
                bool isPlay = (PlayCtrl.State == Venus.Controllers.PlayState.Play);

                // The player is stopped and given the active context's recomputed parameters with
                // the current trackbar position. Without this, playback would continue from stale
                // settings.
                PlayCtrl.PlayStop();
                var p = VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.ToCalcParameter(VenusCommon.Core.Instance.Project);
                PlayCtrl.SetParameter(p, tracBar.Value);

                if (isPlay)
                {
                    // The restart runs through Invoke on the UI thread because it shows message
                    // boxes and clicks toolbar buttons.
                    Action operation = () =>
                    {
                        try
                        {
                            // The monitor range length decides whether the sound is long enough. A
                            // length of 600000 gives 60, which is below 62.5, so playback is
                            // stopped with a too-short message.
                            var soundScale = VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.MonitorSelectRange.End - VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.MonitorSelectRange.Start;

                            // 再生時間が短すぎる時はExceptionにならない
                            if (soundScale / 10000d < 62.5)
                            {
                                MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR_TOO_SHORT_SOUND", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
                                toolBtnStop.PerformClick();
                                isPlay = false;
                            }
                            else if (VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.IsRestrictCtrlChunk())
                            {
                                if (VenusCommon.Core.Instance.Project.ChContexts[index].Parameter.IsLDC())
                                {
                                    MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR_LDC", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
                                }
                                else
                                {
                                    MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR_TACHO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
                                }

                                toolBtnStop.PerformClick();
                                isPlay = false;
                            }
                            else
                            {
                                // WillPlayStart is raised before PlayStart, so subscribers act
                                // before the sound begins.
                                Core.Instance.EventAggregator.WillPlayStart.Fire();

                                PlayCtrl.PlayStart();
                            }
                        }
                        catch (Exception exc)
                        {
                            // Any failure while restarting is logged and stops playback through
                            // the stop button.
                            toolBtnStop.PerformClick();
                            isPlay = false;

                            this.TraceLog(exc);
                            MsgBox.Show("MESSAGE_TEXT_PLAY_ERROR", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
                        }
                    };

                    this.Invoke(operation);
                }
            }
        }

        private void menuFileClose_Click(object sender, EventArgs e)
        {
            FileCloseMain();
        }

        private void menuProjectOpen_Click(object sender, EventArgs e)
        {
            MainDisplaySetting(VenusInfo.displayPattern.Compe);
            OpenFolderDialog();
        }

        /// <summary>
        /// Save overwrites the project file it came from. A project with no name yet goes through
        /// the Save As flow instead.
        /// </summary>
        private void menuProjectSave_Click(object sender, EventArgs e)
        {
            MainDisplaySetting(VenusInfo.displayPattern.Compe);

            if (string.IsNullOrEmpty(VenusCommon.Core.Instance.Project.Name))
            {
                ProjectSaveMain();
            }
            else
            {
                //元々のプロジェクトファイルを上書き
                //保存出来ない状態の場合は保存しない
                if (!CanSaveProject())
                {
                    MsgBox.Show("MESSAGETEXT_PROJECT_RESTRICTED_SAVE", MessageBoxButtons.OK, MessageBoxIcon.Hand, "");
                    return;
                }

                try
                {
                    // The project is written to OrgProjectPath with the project's own wave and
                    // cache settings.
                    VenusCommon.Core.Instance.Project.Save(
                        VenusCommon.Core.Instance.Project.OrgProjectPath,
                        VenusCommon.Core.Instance.Project.AppSetting.IsInProjectWave,
                        VenusCommon.Core.Instance.Project.AppSetting.IsInProjectCache,
                        true);
                    // The unsaved-changes flag is cleared only after a successful write, so a
                    // failed save still prompts on close.
                    m_bIsSaveFlag = false;
                }
                catch (OperationCanceledException)
                {
                    MsgBox.Show("MESSAGE_TEXT_CATCH_EXCEPTION", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                    return;
                }
                catch (IOException ioe)
                {
                    this.TraceLog(ioe);
                    MsgBox.Show("MESSAGE_TEXT_ERROR_APPSETTING_SAVE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                    return;
                }
                catch (Exception exc)
                {
                    this.TraceLog(exc);
                    MessageBox.Show(exc.ToString());
                    return;
                }
            }
        }

        private void menuProjectSaveAs_Click(object sender, EventArgs e)
        {
            MainDisplaySetting(VenusInfo.displayPattern.Compe);
            ProjectSaveMain();
        }

        private void menuProjectClose_Click(object sender, EventArgs e)
        {
            // The save prompt appears only when the key is present, there are unsaved changes and
            // the loaded project is not a template. In every other case the project is closed
            // without asking.
            if (_HaspInfo.IsHaspKey && m_bIsSaveFlag && VenusCommon.Core.Instance.Project.isTemplateLoaded == false)
            {
                var dialogResult = FileSave_Confirmation();
                if (dialogResult != DialogResult.Cancel)
                {
                    ProjectCloseMain();
                }
            }
            else
            {
                ProjectCloseMain();
            }
        }

        /// <summary>
        /// 印刷物ウィザード
        /// </summary>
        private void menuWizStart_Click(object sender, EventArgs e)
        {
            // ウィザード開始
            var cs = Core.Instance.Project.ChContexts.Where(x => x.IsLoaded).ToArray();
            // If any context is loaded, the user must confirm before the wizard starts. With
            // nothing loaded, a loaded template is closed at once.
            if (cs.Any())
            {
                if (MsgBox.Show("MESSAGE_WIZARD_START", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, "") == DialogResult.Cancel)
                {
                    return;
                }
            }
            else if (VenusCommon.Core.Instance.Project.isTemplateLoaded == true)
            {
                ProjectCloseMain();
            }

            DialogResult dialogResult = DialogResult.OK;

            // After that, the project is closed again behind the same save-prompt rule as Project
            // Close. Cancelling the prompt keeps the project and stops the wizard from starting.
            if (_HaspInfo.IsHaspKey && m_bIsSaveFlag && VenusCommon.Core.Instance.Project.isTemplateLoaded == false)
            {
                dialogResult = FileSave_Confirmation();
                if (dialogResult != DialogResult.Cancel)
                    ProjectCloseMain();
            }
            else
            {
                ProjectCloseMain();
            }

            if (dialogResult != DialogResult.Cancel)
            {
                //ウィザード起動へ
                wizard.Start();
            }
        }

        private void menuClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 補正処理制御画面表示ボタンクリック処理
        /// </summary>
        private void menuCalibrationSettings_Click(object sender, EventArgs e)
        {
            // Both start as null so the lambdas below can capture them before the controls are
            // built.
            BatchHead batchHead = null;
            BatchControl batchCtrl = null;

            // Teardown restores the file-open menu state, closes and removes both controls, and
            // nulls them. Calling it when either is already null would fail on Close.
            Action callback = () =>
            {
                MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.S_1_FILE_OPEN);
                batchHead.Close();
                batchCtrl.Close();
                this.Controls.Remove(batchHead);
                this.Controls.Remove(batchCtrl);
                batchHead = null;
                batchCtrl = null;
            };
            // After calibration runs, the title, the analysis tree and every graph are refreshed
            // for the active panel. Then the screen is torn down.
            Action refreshView = () =>
            {
                ChangeTitleHeader(VenusSettingData.GetInstance().activePanel);
                mainTreeAnalysis2.SetParameter(new SettingManager(VenusSettingData.GetInstance().activePanel.Parameter));
                mainTreeAnalysis2.ViewControls();
                AllGraphRefresh(ProcMode.Calibration);
                callback();
            };
            batchHead =
                new BatchHead(
                    before: null,
                    after: null,
                    forward: null,
                    cancel: callback,
                    exit: null
                );
            // The body's factory makes a fresh CalibrationSetting whose range requests open the
            // calibration range view.
            batchCtrl =
                new BatchControl(VenusCommon.Core.Instance.Project,
                    BatchMode.Calibration,
                    _ =>
                    {
                        CalibrationSetting calibrationSetting = new CalibrationSetting();

                        calibrationSetting.CalibrationRangeRequest += (s, arg) => ShowCalibrationRange(arg); 

                        return calibrationSetting;
                    },
                    refreshView,
                    null);

            batchHead.SetTitle(m_xml.GetXMLString("TitleBatchCalibrate", true));
            batchHead.SetText(m_xml.GetXMLString("DescriptionTextCalibrate", true));
            batchHead.SetEndText(m_xml.GetXMLString("btnRangeReturn", true));
            batchHead.VisibleNavi(false);
            this.Controls.Add(batchHead);
            this.Controls.Add(batchCtrl);

            // The header and body are positioned only after they have been added to Controls.
            SetHeadPosition(batchHead);
            SetBodyPosition(batchCtrl);

            // Showing both controls switches the menus into batch state.
            Act.New(() =>
            {
                batchHead.Show();
                batchCtrl.Show();

                MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.S_3_BATCH);
            })
            .ToShowException(() =>
            {
                if (!(batchHead == null && batchCtrl == null))
                {
                    callback();
                }
            });
        }
    }
}
