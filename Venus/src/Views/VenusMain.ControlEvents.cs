/*
 * Handles the main form's events: opening files and projects, keyboard shortcuts, choosing the
 * user marker type, following playback seeks, switching the display from the wizard, and
 * reordering or activating graph tiles from the channel grid. Most handlers share the project
 * singleton (cmm.Core.Instance.Project), the settings singleton with its activePanel, and
 * graphTilePanel. Each tile in graphTilePanel is expected to hold a TileMainGraph as Controls[0],
 * and that graph's GraphControl is cast to TileBaseLineBarGraph. Grid handlers find a channel's
 * tile through GetCreateTilesIndex, where -1 means no tile. After a drop they call
 * RefreshTilePosition so the tile order matches the channel numbers again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Xml.Linq;
using Infragistics.Win.UltraWinEditors;
using gex = VenusCore.Gears.Extensions;
using gcn = VenusCommon.Controllers;
using cnt = VenusCommon.CommonConst;
using wrp = VenusCore.Gears.Parameters;
using mca = VenusCore.Gears.ModeManager;
using rdr = VenusCore.FileReader;
using prj = VenusCore.Gears.Project;
using ctx = VenusCore.Gears.Contexts;
using gri = Infragistics.Win.UltraWinGrid;
using wce = VenusGraphController.UserControllers;
using cmm = VenusCommon;
using vpl = Venus.Controllers;

using Infragistics.Win;
using Infragistics.Win.Misc;


namespace Venus.Views
{
    public partial class VenusMain : Form
    {
        #region File Open

        /// <summary>
        /// Checks whether the paths in fs can be opened. The dialog is first given the names of
        /// files already loaded, then it checks the paths in ReadMode.All.
        /// </summary>
        private Tuple<bool, string> CanOpenFilesWithReason(IEnumerable<string> fs)
        {
            // Gathers the names of the files of every loaded channel context into one flat
            // sequence. Only FileInfo.Name is taken, so the names carry no directory part.
            var loadedFiles =
                from project in cmm.Core.Instance.Project.ToMaybe()
                from ctxtList in project.ChContexts.ToMaybe()
                let files = from ctxt in ctxtList
                            where ctxt.IsLoaded
                            let fileNames = from p in ctxt.Parameter.ToMaybe()
                                            let names = p.Files.Select(fi => fi.FileInfo.Name)
                                            select names
                            let xs = fileNames.Return(Enumerable.Empty<string>)
                            from x in xs
                            select x
                select files;

            // When there is no project, no context list or no parameter, the Return fallback gives
            // an empty sequence, so the dialog gets an empty array rather than null.
            string[] openedFiles = loadedFiles.Return(Enumerable.Empty<string>).ToArray();

            VenusDialogController.ExtendOpenFileDialogBase dialog = VenusDialogController.ExtendOpenFileDialogBase.GetInstance(true, true);
            // The opened names are set before FileOpenProc runs, so that check can see them.
            dialog.SetOpenedFilePaths(openedFiles);

            string reason = string.Empty;
            // The dialog fills reason through the ref argument. It starts empty so that a call
            // which sets no reason leaves it blank.
            bool result = dialog.FileOpenProc(fs.ToArray(), prj.ReadMode.All, ref reason);
            // The first value is true when FileOpenProc reports no error and gives no reason, that
            // is, when the files can be opened; otherwise the reason says why they cannot.
            return Tuple.Create(!result && string.IsNullOrWhiteSpace(reason), reason);
        }

        /// <summary>
        /// The window title changes only when ProjectLoadMain returns true. On failure the old
        /// title stays.
        /// </summary>
        private void OpenProject(string file)
        {
            if (ProjectLoadMain(file))
            {
                string projectName = cmm.Core.Instance.Project.Name;
                // The title template is looked up in the language chosen by the IsJapanease
                // setting. The current mode then formats it with the project name and an empty
                // third argument.
                string title = m_xml.GetXMLString("WindowTitleMain", gcn.VenusSettingData.GetInstance().IsJapanease);
                mca.ModeManager modeManager = mca.ModeManager.New();
                title = modeManager.CurrentMode.GetTitleMain(title, projectName, "");
                this.Text = title;
            }
        }

        /// <summary>
        /// Maps the exception type to a message key. An OutOfMemoryException gives the
        /// out-of-memory key. Any IOException gives the file-not-found key, and this includes
        /// FileNotFoundException because it derives from IOException. Any other exception shows its
        /// full ToString text. The exception is logged before the modal box blocks.
        /// </summary>
        private void ShowError(Exception obj)
        {
            string message = obj.ToCaseOf()
                .Match<OutOfMemoryException, string>(ex => "MESSAGE_TEXT_OUT_OF_MEMORY_EXCEPTION")
                .Match<IOException>(ex => "MESSAGE_TEXT_CATCH_FILENOTFOUND_EXCEPTION")
                .Return(ex => ex.ToString());

            gex.TraceLog(this, obj);
            cmm.MsgBox.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
        }

        /// <summary>
        /// Returns the subdirectories of directoryShare, sorted by full path, without any directory
        /// that holds a file named Locked.
        /// </summary>
        private DirectoryInfo[] GetAS60Directories(DirectoryInfo directoryShare)
        {
            List<DirectoryInfo> directories = new List<DirectoryInfo>(
                directoryShare.GetDirectories().OrderBy(x => x.FullName).ToArray());

            // Walks backwards so that RemoveAt never shifts an item that has not been checked yet.
            // Example: for [A, B, C] with B locked, i=2 keeps C, i=1 removes B and i=0 keeps A,
            // which leaves [A, C].
            for (int i = directories.Count - 1; i >= 0; i--)
            {
                if (File.Exists(directories[i].FullName + "\\Locked"))
                {
                    directories.RemoveAt(i);
                }
            }

            return directories.ToArray();
        }

        #endregion

        #region Key Event

        private void VenusMain_PreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
        {
            // Arrow keys are marked as input keys so that they reach KeyDown instead of being used
            // to move focus. Without this the Ctrl+arrow shortcuts below would not fire.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right ||
                e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// The order of the tests matters. Ctrl+Shift+Up and Ctrl+Shift+Down come first because the
        /// plain Ctrl+Up and Ctrl+Down tests are also true while Shift is held. If they were
        /// swapped, Ctrl+Shift+Up would change the volume. Ctrl+Left and Ctrl+Right without Shift
        /// are not handled.
        /// </summary>
        private void VenusMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Shift && e.KeyCode == Keys.Up)
            {
                GraphSizeUp();
                e.Handled = true;
            }
            else if (e.Control && e.Shift && e.KeyCode == Keys.Down)
            {
                GraphSizeDown();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.Up)
            {
                menuVolumeUp.PerformClick();
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == Keys.Down)
            {
                menuVolumeDown.PerformClick();
                e.Handled = true;
            }
            else if (e.Control && e.Shift && e.KeyCode == Keys.Left)
            {
                menuControlVisibleGraphSetting.PerformClick();
                e.Handled = true;
            }
            else if (e.Control && e.Shift && e.KeyCode == Keys.Right)
            {
                menuControlVisibleCalcResults.PerformClick();
                e.Handled = true;
            }
        }

        private void VenusMain_KeyUp(object sender, KeyEventArgs e)
        {
            // Alt+Shift+PrintScreen is caught on key release and runs the bitmap-capture menu
            // item.
            if (e.KeyCode == Keys.Snapshot && e.Alt && e.Shift)
            {
                menuCaptureGraphAsBitmap.PerformClick();
                e.Handled = true;
            }
        }

        #endregion

        #region Add User Marker Event

        private void toolDropDownAddUserMarker_Click(object sender, EventArgs e)
        {
            // sender is the clicked drop-down item. Its text becomes the caption of the drop-down
            // button.
            ToolStripDropDownItem halfLineStyle = (ToolStripDropDownItem)sender;
            this.toolDropDownAddUserMarker.Text = halfLineStyle.Text;

            foreach (UltraTile tile in graphTilePanel.Tiles)
            {
                wce.TileMainGraph mainGraph = (wce.TileMainGraph)tile.Controls[0];
                wce.TileBaseLineBarGraph barGraph = (wce.TileBaseLineBarGraph)mainGraph.GraphControl;

                // The clicked item's index is shifted by one to get the marker type, so index 0
                // gives type value 1. The loop below stores the same index as the selection.
                wrp.MarkerType markerType = (wrp.MarkerType)(toolDropDownAddUserMarker.DropDownItems.IndexOf(halfLineStyle) + 1);
                // Every tile's bar graph gets the same marker type. The current check state of
                // menuAddUserMarker decides whether marker mode is on.
                barGraph.SetMakerMode(menuAddUserMarker.Checked, markerType);
            }

            // Saves the clicked item's position in the project's info-window settings. The loop
            // stops at the first match.
            for (int i = 0; i < toolDropDownAddUserMarker.DropDownItems.Count; ++i)
            {
                ToolStripItem item = toolDropDownAddUserMarker.DropDownItems[i];
                if (halfLineStyle == item)
                {
                    cmm.Core.Instance.Project.AppSetting.InfoWindow.MarkerTypeSelect = i;
                    break;
                }
            }
        }

        #endregion

        #region Play Ctrl Event

        void PlayCtrl_PlayComplete(object sender, EventArgs e)
        {
            // Finishing playback runs the same path as pressing the Stop button.
            toolBtnStop.PerformClick();
        }

        void PlayCtrl_SeekValueChanged(object sender, vpl.SeekValueChangedEventArgs e)
        {
            try
            {
                // When called off the UI thread, the handler calls itself again through Invoke and
                // waits for it. The second call then runs the body on the UI thread.
                var _OnSeekChange = default(EventHandler<vpl.SeekValueChangedEventArgs>);

                // 呼出し側のスレッドが解析を実施したスレッドではない場合、
                // Invoke()を使用して呼出し先のUIスレッドに通知する。
                if (this.InvokeRequired)
                {
                    // 通知するとき、Visual StudioのIntellisenseにしたがうと
                    // うまくいかなかったので次の行のコードにしている。
                    _OnSeekChange = new EventHandler<vpl.SeekValueChangedEventArgs>(PlayCtrl_SeekValueChanged);
                    this.Invoke(
                        // デリゲートの指定
                        _OnSeekChange,
                        // 引数1
                        sender,
                        // 引数2
                        e                          
                        );
                    // メソッドを抜ける
                    return;
                }
                else if(this.IsDisposed)
                {
                    return;
                }

                // Seek events are ignored unless the player is in the Play state.
                if (PlayCtrl.State != vpl.PlayState.Play) return;

                // Example: a Percent of 2.5 gives 25,000,000. The fraction is cut off by the cast
                // to long.
                long continueTime = (long)(e.Percent * 10000000.0);
                
                int index = GetCreateTilesIndex(gcn.VenusSettingData.GetInstance().activePanel);

                wce.TileMainGraph mainGraph = (wce.TileMainGraph)graphTilePanel.Tiles[index].Controls[0];
                wce.TileBaseLineBarGraph barGraph = (wce.TileBaseLineBarGraph)mainGraph.GraphControl;

                // The cursor moves only while the computed value is below the active panel's
                // TotalTicks. A seek at or past the end is dropped.
                if (gcn.VenusSettingData.GetInstance().activePanel.Parameter.TotalTicks > continueTime)
                {
                    barGraph.MoveCursorPosition(continueTime);
                    gex.TraceLog(this, "PlayCtrl_SeekValueChanged {0}", continueTime);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from Invoke or from the casts, is only logged, so a
                // failed seek does not stop playback.
                gex.TraceLog(this, ex);
            }
        }

        #endregion

        #region WizardEvent

        /// <summary>
        /// Each wizard handler below switches the main display to a pattern and logs any exception
        /// and writes it to the console instead of throwing it.
        /// </summary>
        private void navigationWizardUC_WizardMainEvent(object sender)
        {
            try
            {
                MainDisplaySetting(gcn.VenusInfo.displayPattern.WAVE_VALUE_SET);
            }
            catch (Exception ex)
            {
                gex.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        private void navigationWizardUC_WizardExcuteFileSaveEvent(object sender)
        {
            try
            {
                MainDisplaySetting(gcn.VenusInfo.displayPattern.WAVE_VALUE_SET);
            }
            catch (Exception ex)
            {
                gex.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        private void navigationWizardUC_WizardExcuteAllGraphSettingEvent(object sender)
        {
            try
            {
                MainDisplaySetting(gcn.VenusInfo.displayPattern.GRAPH_SETTING);
            }
            catch (Exception ex)
            {
                gex.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        private void navigationWizardUC_WizardExcuteAllCalibrateEvent(object sender)
        {
            try
            {
                MainDisplaySetting(gcn.VenusInfo.displayPattern.GRAPH_CALIBRATE);
            }
            catch (Exception ex)
            {
                gex.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        private void navigationWizardUC_WizardExcuteWaveReadEvent(object sender)
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                gex.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }
        private void navigationWizardUC_WizardCompEven(object sender)
        {
            try
            {
                MainDisplaySetting(gcn.VenusInfo.displayPattern.WAVE_VALUE_SET);
            }
            catch (Exception ex)
            {
                gex.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        private void navigationWizardUC_WizardEndEven(object sender)
        {
            try
            {
                // The wizard flag is cleared before the display switch and the menu refresh, so
                // both run in non-wizard mode. Menu enabling is then reset with the NONE screen
                // status.
                gcn.VenusSettingData.GetInstance().IsWizerd = false;
                MainDisplaySetting(gcn.VenusInfo.displayPattern.WAVE_VALUE_SET);
                MenuCallEnableEvent(cnt.SCREEN_STATUS_TYPE.NONE);
            }
            catch (Exception ex)
            {
                gex.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }
 
        #endregion

        #region file Event

        private void mainTreeGraphList2_FileDragDrop(string[] files)
        {
            // A file dropped on the channel tree takes the same path as any other drop.
            DragDropMain(files);
        }
        #endregion

        #region SearchWavFileToTree

        /// <summary>
        /// Lays out the tiles in one column, sorted by channel number, with disabled tiles placed
        /// after all enabled ones. Every tile's Tag must be a ChannelContext.
        /// </summary>
        private void RefreshTilePosition()
        {
            graphTilePanel.BeginUpdate();
            var larg = graphTilePanel.LargeTiles;
            // In large-size mode the first large tile is set back to Normal before reordering.
            // ChangeGraphSize below enlarges the active tile again, so at least one large tile
            // must exist.
            if (menuControlSizeLarge.Checked)
            {
                larg[0].State = TileState.Normal;
            }

            var tiles = (from tile in graphTilePanel.Tiles.OfType<UltraTile>()
                         let context = tile.Tag as ctx.ChannelContext
                         let isDisable = !tile.Enabled
                         let order = context.Parameter.No + (isDisable ? int.MaxValue / 2 : 0)
                         orderby order
                         select new { tile, context.Parameter }).ToArray();

            // All tiles are made visible before positions are set, so hidden tiles also get a
            // slot. Each then gets the point (0, i) from its sorted index.
            foreach (var pair in tiles) pair.tile.Visible = true;
            foreach (var pair in tiles.Select((x,i)=> new { tile = x.tile, i})) pair.tile.PositionInNormalMode = new Point(0, pair.i);

            if (menuControlSizeLarge.Checked)
            {
                ChangeGraphSize(
                    GetActiveTile(gcn.VenusSettingData.GetInstance().activePanel)
                    );
            }

            graphTilePanel.EndUpdate();
            // Visibility is restored from each channel's Visible flag only after EndUpdate.
            foreach (var pair in tiles) pair.tile.Visible = pair.Parameter.Visible;
        }

        private void mainTreeGraphList2_GridDragDrop(object sender, gri.UltraGridRow selrow)
        {
            // Column 3 of each row holds the row's ChannelContext. Only the row at the drop
            // position is activated, and only if its channel is visible and has a tile.
            gri.UltraGrid gr = (gri.UltraGrid)sender;

            foreach (gri.UltraGridRow row in gr.Rows)
            {
                gri.UltraGridCell c =
                    (gri.UltraGridCell)row.Cells.All[3];
                int iIndex = GetCreateTilesIndex((ctx.ChannelContext)c.Value);

                if (iIndex > -1 && ((ctx.ChannelContext)c.Value).Parameter.Visible)
                {
                    var tile = graphTilePanel.Tiles[iIndex];
                    if (selrow.Index == row.Index)
                    {
                        ChangeTitleHeader((ctx.ChannelContext)c.Value);
                        tile.Select();
                        monitorControl1.ChangeActiveTimeGraph((ctx.ChannelContext)c.Value);
                        // Focus returns to the grid after the tile is selected, so the user stays
                        // in the list.
                        gr.Select();
                        ChangeActiveGraph(tile, false, 1, false, false);
                    }
                }
            }

            // The layout is refreshed even when no row matched.
            RefreshTilePosition();
        }

        /// <summary>
        /// Before a row enters edit mode, its visible channel's tile is made active and selected,
        /// and the time graph follows it. Focus then goes back to the grid so that editing can go
        /// on.
        /// </summary>
        private void mainTreeGraphList2_BeforeEnterEditMode(object sender, gri.UltraGridRow row)
        {
            gri.UltraGrid gr = (gri.UltraGrid)sender;

            gri.UltraGridRow activeRow = row;
            string cellName = (string)activeRow.Cells[2].Value;
            gri.UltraGridCell c =
                (gri.UltraGridCell)activeRow.Cells.All[3];

            int iIndex = GetCreateTilesIndex((ctx.ChannelContext)c.Value);

            if (iIndex > -1 && ((ctx.ChannelContext)c.Value).Parameter.Visible)
            {
                var tile = graphTilePanel.Tiles[iIndex];
                ChangeActiveGraph(tile, false, 1, false, false);
                tile.Select();
                monitorControl1.ChangeActiveTimeGraph((ctx.ChannelContext)c.Value);
                gr.Select();
            }
        }
        #endregion
    }
}
