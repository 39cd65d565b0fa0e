/*
 * The members here run the template screen and the main graph tile area of the form. Template
 * names come from the project into cmbTemplateList, and choosing one loads its parameters into
 * m_Parameters. It then builds the graph tiles in templateChild1 and fills columns 2 and 3 of
 * tableLayoutPanel2 with one analysis panel and one axis panel per named parameter, and
 * templateRightPainShow widens one of columns 1–3 to choose which pane shows. Calibration changes
 * raised by any of these panels come back to ChangeCalibrationInfo, which finds the matching
 * panels by the parameter index used as their column. The rest handles tile sizing by the checked
 * Large/Middle/Small menu item, POA range setup, unsaved-change tracking, the save prompt and tile
 * removal when files close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win.Misc;

using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.Gears;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Project;
using VenusCore.Gears.Calc;
using VenusCore.Gears.ContextMaker.FFT;
using VenusCore.Gears.ContextMaker.FFT.Interface;
using VenusGraphController;
using VenusGraphController.UserControllers;
using VenusCore.Gears.ModeManager;

namespace Venus.Views
{
    public partial class VenusMain : Form
    {
        #region テンプレート補助機能
        /// <summary>
        /// テンプレートセーブ
        /// </summary>
        /// <param name="tempname">テンプレート名</param>
        public void templateSave(string tempname)
        {
            // The check runs before anything is written, so when it fails the warning is the only
            // effect and the stored templates stay as they were.
            if(!this.CanSaveTemplete())
            {
                MsgBox.Show("MESSAGETEXT_TEMPLATE_RESTRICTED_LOAD", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                return;
            }
            VenusCommon.Core.Instance.Project.SaveTemplate(tempname);
        }

        /// <summary>
        /// テンプレートロード
        /// </summary>
        public void templeteLoad()
        {
            // The remembered name is read before DataSource is reassigned, because the
            // reassignment may raise SelectedIndexChanged, whose handler overwrites
            // Project.BeforeSelectedTemplate with whatever item is then selected.
            string beforTemplateName = Project.BeforeSelectedTemplate;

            cmbTemplateList.DataSource = VenusCommon.Core.Instance.Project.GetTemplateNames();
            if (cmbTemplateList.Items.Count > 0)
            {
                string[] tempNames = cmbTemplateList.DataSource as string[];
                // IndexOf gives -1 when the remembered template is no longer in the list, which
                // sends control to the fallback below; for example, a remembered "B" in the list
                // {"A","B"} gives index 1 and is reselected.
                int beforTemplateIndex = Array.IndexOf(tempNames, beforTemplateName);
                if (beforTemplateIndex >= 0)
                {
                    cmbTemplateList.SelectedIndex = beforTemplateIndex;
                }
                else
                {
                    cmbTemplateList.SelectedIndex = 0;
                    // Storing the first name keeps the remembered selection in step with what the
                    // combo box now shows, so the next reload starts from it.
                    Project.BeforeSelectedTemplate = (cmbTemplateList.DataSource as string[])[0];
                }

                // The delete, setting and display-mode controls act on a selected template, so
                // they are enabled only while at least one template exists and disabled otherwise.
                btnTemplateDelete.Enabled = true;
                btnTemplateSetting.Enabled = true;
                rdoGraphDisplay.Enabled = true;
                rdoListDisplay.Enabled = true;
            }
            else
            {
                btnTemplateDelete.Enabled = false;
                btnTemplateSetting.Enabled = false;
                rdoGraphDisplay.Enabled = false;
                rdoListDisplay.Enabled = false;
            }
        }

        /// <summary>
        /// テンプレート削除イベント（ボタン）
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void btnTemplateDelete_Click(object sender, EventArgs e)
        {
            // With an empty list SelectedItem would be null, so nothing is done.
            if (cmbTemplateList.Items.Count > 0)
            {
                // The template is deleted by the text of the shown item, and the names are then
                // fetched again from the project instead of removing the item locally, so the
                // combo box matches the stored templates.
                VenusCommon.Core.Instance.Project.DeleteTemplate(cmbTemplateList.SelectedItem.ToString());

                var source = VenusCommon.Core.Instance.Project.GetTemplateNames();
                cmbTemplateList.DataSource = source;
                if (cmbTemplateList.Items.Count > 0)
                {
                    // After a deletion the selection moves to the first remaining template, not to
                    // the neighbour of the deleted one.
                    cmbTemplateList.SelectedIndex = 0;
                }
                else
                {
                    // When the last template is gone, the screen is reset: text cleared, graph
                    // display mode reselected and every template-dependent control disabled.
                    cmbTemplateList.Text = "";
                    rdoGraphDisplay.Checked = true;
                    btnTemplateDelete.Enabled = false;
                    btnTemplateSetting.Enabled = false;
                    rdoGraphDisplay.Enabled = false;
                    rdoListDisplay.Enabled = false;

                    // The graph tiles and the per-parameter panes built by the selection handler
                    // are torn down; the loop covers columns 2 up to ColumnCount − 1, which hold
                    // the analysis (2) and axis (3) wrapper panels, while column 1 is the graph
                    // area cleared just above.
                    templateChild1.ClearTile();
                    for(int iSet = 2; iSet < tableLayoutPanel2.ColumnCount; iSet++)
                    {
                        Control ctrl = tableLayoutPanel2.GetControlFromPosition(iSet, 0);
                        if (ctrl != null)
                        {
                            tableLayoutPanel2.Controls.Remove(ctrl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 分析設定プレインボタンクリックイベント（ボタン）
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void btnAnalysisSettingDisplay_Click(object sender, EventArgs e)
        {
            // Shows the analysis settings pane in column 2 and moves focus into it.
            templateRightPainShow(VenusCommon.CommonConst.TMP_RIGHTPAIN_TYPE.TMP_ANALYSIS);
        }

        /// <summary>
        /// 軸設定プレインボタンクリックイベント（ボタン）
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void btnAxisSettingDisplay_Click(object sender, EventArgs e)
        {
            // Shows the axis settings pane in column 3 and moves focus into it.
            templateRightPainShow(VenusCommon.CommonConst.TMP_RIGHTPAIN_TYPE.TMP_AXIS);
        }

        /// <summary>
        /// テンプレート右プレイン差し替え
        /// </summary>
        /// <param name="TempType"></param>
        private void templateRightPainShow(VenusCommon.CommonConst.TMP_RIGHTPAIN_TYPE TempType)
        {
            // プレインの表示を切り替える
            switch (TempType)
            {
                // Exactly one of columns 1–3 gets the 80 percent share and the other two collapse
                // to 0, so only one pane is visible; TemplateLoadSetForcus finds the visible pane
                // by comparing against exactly 80, so a different width here needs the same change
                // there.
                case VenusCommon.CommonConst.TMP_RIGHTPAIN_TYPE.TMP_NO_SETTING:
                    tableLayoutPanel2.ColumnStyles[1] = new ColumnStyle(SizeType.Percent, 80);
                    tableLayoutPanel2.ColumnStyles[2] = new ColumnStyle(SizeType.Percent, 0);
                    tableLayoutPanel2.ColumnStyles[3] = new ColumnStyle(SizeType.Percent, 0);
                    break;
                case VenusCommon.CommonConst.TMP_RIGHTPAIN_TYPE.TMP_ANALYSIS:
                    tableLayoutPanel2.ColumnStyles[1] = new ColumnStyle(SizeType.Percent, 0);
                    tableLayoutPanel2.ColumnStyles[2] = new ColumnStyle(SizeType.Percent, 80);
                    tableLayoutPanel2.ColumnStyles[3] = new ColumnStyle(SizeType.Percent, 0);
                    break;
                case VenusCommon.CommonConst.TMP_RIGHTPAIN_TYPE.TMP_AXIS:
                    tableLayoutPanel2.ColumnStyles[1] = new ColumnStyle(SizeType.Percent, 0);
                    tableLayoutPanel2.ColumnStyles[2] = new ColumnStyle(SizeType.Percent, 0);
                    tableLayoutPanel2.ColumnStyles[3] = new ColumnStyle(SizeType.Percent, 80);
                    break;
            }

            // フォーカス設定
            TemplateLoadSetForcus();
        }

        /// <summary>
        /// 戻るボタン
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void btnTemplateBack_Click(object sender, EventArgs e)
        {
            // Returns to the acquisition display and menu state; the graph radio button is reset
            // so the template screen reopens in graph mode.
            try
            {
                this.MainDisplaySetting(VenusInfo.displayPattern.MODE0_ACQUISITION);
                this.MenuCallEnableEvent(CommonConst.SCREEN_STATUS_TYPE.ACQUISITION_AFTER);

                rdoGraphDisplay.Checked = true;

            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failure while switching screens
                // does not reach the caller of the click event.
                this.TraceLog(ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// テンプレート選択変更イベント（コンボボックス）
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void cmbTemplateList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is null while the data source is empty or being replaced, and the
            // handler then does nothing.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox.SelectedValue == null)
            {
                return;
            }
            string strSelect = comboBox.SelectedValue.ToString();
            // Remembering the name lets templeteLoad reselect the same template after the list is
            // rebuilt.
            Project.BeforeSelectedTemplate = strSelect;

            GraphSize parentSize;
            // parentSize receives the graph size stored with the template and is passed to
            // CreateTile; ToArray gives m_Parameters fixed positions, and each position is reused
            // below as the column of that parameter's panels and later as the Index in
            // ChangeCalibrationInfo.
            m_Parameters = VenusCommon.Core.Instance.Project.GetTemplate(cmbTemplateList.Text, out parentSize).ToArray();

            foreach (Parameter prm in m_Parameters)
            {
                // Every loaded parameter starts with calibration info in use, which
                // ChangeCalibrationInfo later sets from the combo choice; parameters with GV
                // analysis enabled also get Max as their FFT statistic.
                prm.UseCalibrationInfo = true;
                if(prm.GvAnalysis.IsEnabled)
                {
                    prm.StatsTypeFft = CalcTypeFft.Max;
                }
            }

            templateChild1.CreateTile(m_Parameters, parentSize);
            // Calibration changes made in the upper graph area are routed to
            // ChangeCalibrationInfo, like those from the panels built below.
            templateChild1.ChangeCalibrationInfo += new TemplateChild.ChangeCalibrationInfoEventHandler(ChangeCalibrationInfo);

            // Any analysis pane from a previous selection is removed from column 2 before the new
            // one is added, so the cell holds one pane.
            Control ctrlA = tableLayoutPanel2.GetControlFromPosition(2, 0);
            if (ctrlA != null)
            {
                tableLayoutPanel2.Controls.Remove(ctrlA);
            }
            // The inner table docks left with width 0 and grows by 220 per added panel plus an
            // 80-pixel margin at the end, so the scrolling wrapper shows a horizontal bar once the
            // panels exceed the visible width; for example, three named parameters give 3 × 220 +
            // 80 = 740 pixels.
            var wrapPain2 = new Panel() { Dock = DockStyle.Fill, AutoScroll = true };
            var tableLayout2 = new TableLayoutPanel()
            {
                Dock = DockStyle.Left,
                ColumnCount = 1,
                RowCount = 1,
                Width = 0
            };

            // Parameters with an empty GraphName get no panel, but their index is still used as
            // the column of the next ones, so a panel's column always equals its position in
            // m_Parameters.
            for (int nDataCount = 0; nDataCount < m_Parameters.Length; nDataCount++)
            {
                if (!string.IsNullOrEmpty(m_Parameters[nDataCount].GraphName))
                {
                    // The plain analysis panel is used when the parameter has GV analysis off or
                    // the current mode does not allow it; only when both allow it is the GV panel
                    // built.
                    if(!m_Parameters[nDataCount].GvAnalysis.IsEnabled  || !ModeManager.New().CurrentMode.EnableGvAnalysis)
                    {
                        var TempAnalysis = new TemplateAnalysis(nDataCount, m_Parameters[nDataCount]);
                        TempAnalysis.Dock = DockStyle.Fill;
                        TempAnalysis.EnableAnalysisPane(false);                // 表示部を変更無しとする。
                        TempAnalysis.AnalyzeViewControls();
                        TempAnalysis.ChangeCalibrationInfo += new TemplateAnalysis.ChangeCalibrationInfoEventHandler(ChangeCalibrationInfo);
                        TempAnalysis.Width = 220;

                        TempAnalysis.BorderStyle = BorderStyle.FixedSingle;
                        tableLayout2.Width += TempAnalysis.Width;
                        tableLayout2.ColumnCount += 1;
                        tableLayout2.Controls.Add(TempAnalysis, nDataCount, 0);
                    }
                    else
                    {
                        // The GV panel gets the same width, border, column and calibration routing
                        // as the plain one, so ChangeCalibrationInfo can find either kind at the
                        // same position.
                        var analysis = new TemplateGvAnalysis(nDataCount, m_Parameters[nDataCount]);
                        analysis.Dock = DockStyle.Fill;
                        analysis.GvAnalyzeViewControls();
                        analysis.EnableAnalysisPane(false);
                        analysis.ChangeCalibrationInfo += new TemplateGvAnalysis.ChangeCalibrationInfoEventHandler(ChangeCalibrationInfo);
                        analysis.Width = 220;
                        analysis.BorderStyle = BorderStyle.FixedSingle;
                        tableLayout2.Width += analysis.Width;
                        tableLayout2.ColumnCount += 1;
                        tableLayout2.Controls.Add(analysis, nDataCount, 0);
                    }
                }
            }

            // Trailing margin after the last panel, matched by the axis table below.
            tableLayout2.Width += 80;
            wrapPain2.Controls.Add(tableLayout2);
            tableLayoutPanel2.Controls.Add(wrapPain2, 2, 0);

            // The axis pane in column 3 is rebuilt the same way; each named parameter gets an axis
            // panel whatever its analysis type, so a column that holds an analysis panel also
            // holds an axis panel.
            Control ctrlB = tableLayoutPanel2.GetControlFromPosition(3, 0);
            if (ctrlB != null)
            {
                tableLayoutPanel2.Controls.Remove(ctrlB);
            }
            var wrapPain3 = new Panel() { Dock = DockStyle.Fill, AutoScroll = true };
            var tableLayout3 = new TableLayoutPanel()
            {
                Dock = DockStyle.Left,
                ColumnCount = 1,
                RowCount = 1,
                Width = 0
            };

            for (int nDataCount = 0; nDataCount < m_Parameters.Length; nDataCount++)
            {
                if (!string.IsNullOrEmpty(m_Parameters[nDataCount].GraphName))
                {
                    // Each axis panel is tied to its parameter and index, and its calibration
                    // changes also return to ChangeCalibrationInfo.
                    var TemplateAxis = new TemplateAxis(nDataCount, m_Parameters[nDataCount]);
                    TemplateAxis.Dock = DockStyle.Fill;
                    TemplateAxis.EnableAxisPane(false);                // 表示部を変更無しとする。
                    TemplateAxis.AxisViewControls();
                    TemplateAxis.AxisSetCalibrationValue();

                    TemplateAxis.ChangeCalibrationInfo += new TemplateAxis.ChangeCalibrationInfoEventHandler(ChangeCalibrationInfo);

                    TemplateAxis.Width = 220;

                    TemplateAxis.BorderStyle = BorderStyle.FixedSingle;

                    tableLayout3.Width += TemplateAxis.Width;
                    tableLayout3.ColumnCount += 1;
                    tableLayout3.Controls.Add(TemplateAxis, nDataCount, 0);
                }

            }
            tableLayout3.Width += 80;
            wrapPain3.Controls.Add(tableLayout3);
            tableLayoutPanel2.Controls.Add(wrapPain3, 3, 0);

            // Focus is set again because the panes in columns 2 and 3 were just replaced and the
            // previously focused control may no longer be on the form.
            TemplateLoadSetForcus();
        }

        /// <summary>
        /// テンプレート読み込み時フォーカス設定
        /// </summary>
        private void TemplateLoadSetForcus()
        {
            // The visible pane is the column whose width is exactly 80 as set by
            // templateRightPainShow; if none matches, focus is left unchanged.
            if (tableLayoutPanel2.ColumnStyles[1].Width == 80F)
            {
                templateChild1.Focus();
            }
            else if(tableLayoutPanel2.ColumnStyles[2].Width == 80F)
            {
                Control ctrl = tableLayoutPanel2.GetControlFromPosition(2, 0);
                ctrl.Focus();
            }
            else if(tableLayoutPanel2.ColumnStyles[3].Width == 80F)
            {
                Control ctrl = tableLayoutPanel2.GetControlFromPosition(3, 0);
                ctrl.Focus();
            }
        }

        #region 相関対応
        /// <summary>
        /// Calibration情報変更イベント
        /// </summary>
        /// <param name="sender">センダ</param>
        /// <param name="Index">変更するCalibration情報のインデックス</param>
        private void ChangeCalibrationInfo(object sender, int Index)
        {
            // 上部のグラフ表示エリアに対する設定
            templateChild1.SetCalibrationInfoIndex(sender, Index);

            // 分析設定に対するCalibration Info選択肢を設定
            Panel wrapPain2 = (Panel)tableLayoutPanel2.GetControlFromPosition(2, 0);
            // The wrapper panel's first child is the inner table built by the selection handler,
            // and Index is both the position in m_Parameters and the panel's column in that table.
            TableLayoutPanel tableLayout2 = (TableLayoutPanel)wrapPain2.Controls[0];
            // The analysis column holds either a plain or a GV panel, so both casts are tried and
            // only the one that matches is updated.
            TemplateAnalysis TempAnalysis = tableLayout2.GetControlFromPosition(Index, 0) as TemplateAnalysis;
            if(TempAnalysis != null)
            {
                TempAnalysis.SetCalibrationInfoIndex(sender);
            }
            TemplateGvAnalysis tempGvAnalysis = tableLayout2.GetControlFromPosition(Index, 0) as TemplateGvAnalysis;
            if(tempGvAnalysis != null)
            {
                tempGvAnalysis.SetCalibrationInfoIndex(sender);
            }

            // 軸設定に対するCalibration Info選択肢を設定
            Panel wrapPain3 = (Panel)tableLayoutPanel2.GetControlFromPosition(3, 0);
            TableLayoutPanel tableLayout3 = (TableLayoutPanel)wrapPain3.Controls[0];
            // The axis panel at the same column is updated as well, keeping all three views on the
            // same calibration choice.
            TemplateAxis templateAxis = (TemplateAxis)tableLayout3.GetControlFromPosition(Index, 0);
            templateAxis.SetCalibrationInfoIndex(sender);

            // Index 1 of the sending combo box means calibration info is used and any other index
            // turns it off; for example, SelectedIndex 0 sets UseCalibrationInfo to false.
            m_Parameters[Index].UseCalibrationInfo = 
                ((((ComboBox)sender).SelectedIndex == 1) ? true : false);
        }
        #endregion 相関対応
        #endregion

        #region グラフ編集パネル アクティブ更新変更
        /// <summary>
        /// グラフ編集パネル アクティブ更新変更
        /// </summary>
        private void monitorControl_ChangeSelectionGraph()
        {
            // Finds the tile whose Tag is the active channel context, clears activePanel and
            // passes that tile to ChangeActiveGraph; the loop stops at the first match, and when
            // no tile matches nothing changes.
            for (int nTile = 0; nTile < graphTilePanel.Tiles.Count; nTile++)
            {
                if (graphTilePanel.Tiles[nTile].Tag == VenusSettingData.GetInstance().activePanel)
                {
                    VenusSettingData.GetInstance().activePanel = null;
                    ChangeActiveGraph(graphTilePanel.Tiles[nTile], true, 1);
                    return;
                }
            }
        }

        /// <summary>
        /// グラフ編集パネル選択範囲変更時
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void monitorControl_ChangeSelectRange(object sender, MonitorControl.ChangeSelectRangeEventArgs e)
        {
            // Only a MonitorControl sender triggers the synchronized refresh; the range in the
            // event arguments is not read here.
            if (sender is MonitorControl)
            {
                MonitorControl monitor = (MonitorControl)sender;
                SyncGraphRefresh(monitor);
            }
        }
        #endregion

        /// <summary>
        /// Drag Function using TilePanel
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void graphTilePanel_TileDropped(object sender, TileDroppedEventArgs e)
        {
            // A tile's Tag holds its ChannelContext, and its Y position in normal mode after the
            // drop becomes the target row, so the graph list order follows the tile order.
            ChannelContext oldChContext = (ChannelContext)e.Tile.Tag;
            int targetPoint = e.Tile.PositionInNormalMode.Y;
            mainTreeGraphList2.MoveGridRow(oldChContext, targetPoint);
        }

        /// <summary>
        /// Ctrl+Spaceで再生／一時停止を切り替える
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <param name="keyData">キー</param>
        /// <returns>処理結果</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+Space clicks the pause item while playback is checked on the toolbar and the
            // playback item otherwise.
            if (keyData == (Keys.Control | Keys.Space))
            {
                if (toolBtnPlayback.Checked)
                {
                    menuPause.PerformClick();
                }
                else
                {
                    menuPlayback.PerformClick();
                }
            }
            // The base result is returned even after the toggle, so the key is not marked handled
            // here and normal processing still runs.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// グラフサイズ変更
        /// </summary>
        /// <param name="input">対象タイル</param>
        private void ChangeGraphSize(UltraTile input)
        {
            // Large mode enlarges only the given tile, with no maximum size (0,0), and resets
            // every other tile to normal state, capped and set to 150 pixels high.
            if (menuControlSizeLarge.Checked)
            {
                // Each tile's first child is a TileMainGraph whose GraphControl is a
                // TileBaseLineBarGraph; the casts throw if a tile holds anything else.
                TileMainGraph inputMain = (TileMainGraph)input.Controls[0];
                TileBaseLineBarGraph inputGraph = (TileBaseLineBarGraph)inputMain.GraphControl;
                // The dock manager is shown only outside the wizard and while
                // m_IsVisibleDockManager is set; in Large mode the other tiles always hide it.
                inputGraph.IsVisibleDockManager = !VenusSettingData.GetInstance().IsWizerd && m_IsVisibleDockManager;
                input.State = TileState.Large;
                inputGraph.ChangeVisibleLargeGraph(true);
                input.MaximumSize = new Size(0, 0);

                foreach (UltraTile tile in graphTilePanel.Tiles)
                {
                    TileMainGraph tileMain = (TileMainGraph)tile.Controls[0];
                    TileBaseLineBarGraph tileGraph = (TileBaseLineBarGraph)tileMain.GraphControl;
                    // SetGraphSize(false) is applied to every tile in Large mode, including the
                    // enlarged one, and true is used only in Small mode.
                    tileGraph.SetGraphSize(false);
                    if (tile != input)
                    {
                        tileGraph.IsVisibleDockManager = false;
                        tile.State = TileState.Normal;
                        tileGraph.ChangeVisibleLargeGraph(false);
                        tile.MaximumSize = new Size(0, 150);
                        tile.Height = 150;
                    }
                }
                // The minimum tile size is recomputed after the states change, and the chosen size
                // is stored in the app settings only when it differs from the current value.
                SetMinimumTileSize();
                if (VenusCommon.Core.Instance.Project.AppSetting.GraphSize != GraphSize.L)
                {
                    VenusCommon.Core.Instance.Project.AppSetting.GraphSize = GraphSize.L;
                }
            }
            else if (menuControlSizeMiddle.Checked)
            {
                // Middle and Small both return every tile to normal state with no maximum size and
                // show the large graph; they differ only in the SetGraphSize argument and the
                // stored GraphSize.
                foreach (UltraTile tile in graphTilePanel.Tiles)
                {
                    tile.State = TileState.Normal;
                    tile.MaximumSize = new Size(0, 0);
                    TileMainGraph tileMain = (TileMainGraph)tile.Controls[0];
                    TileBaseLineBarGraph tileGraph = (TileBaseLineBarGraph)tileMain.GraphControl;
                    tileGraph.IsVisibleDockManager = !VenusSettingData.GetInstance().IsWizerd && m_IsVisibleDockManager;
                    tileGraph.SetGraphSize(false);
                    tileGraph.ChangeVisibleLargeGraph(true);
                }
                SetMinimumTileSize();
                if (VenusCommon.Core.Instance.Project.AppSetting.GraphSize != GraphSize.M)
                {
                    VenusCommon.Core.Instance.Project.AppSetting.GraphSize = GraphSize.M;
                }
            }
            else if (menuControlSizeSmall.Checked)
            {
                foreach (UltraTile tile in graphTilePanel.Tiles)
                {
                    tile.State = TileState.Normal;
                    tile.MaximumSize = new Size(0, 0);
                    TileMainGraph tileMain = (TileMainGraph)tile.Controls[0];
                    TileBaseLineBarGraph tileGraph = (TileBaseLineBarGraph)tileMain.GraphControl;
                    tileGraph.IsVisibleDockManager = !VenusSettingData.GetInstance().IsWizerd && m_IsVisibleDockManager;
                    tileGraph.SetGraphSize(true);
                    tileGraph.ChangeVisibleLargeGraph(true);
                }
                SetMinimumTileSize();
                if (VenusCommon.Core.Instance.Project.AppSetting.GraphSize != GraphSize.S)
                {
                    VenusCommon.Core.Instance.Project.AppSetting.GraphSize = GraphSize.S;
                }
            }

            // Outside Large mode, selection passes through tile 0 and ends on the given tile; a
            // null input skips the reselection.
            if (input != null && !menuControlSizeLarge.Checked)
            {
                graphTilePanel.Tiles[0].Select();
                input.Select();
            }
        }

        /// <summary>
        /// タイルの最小サイズ設定
        /// </summary>
        private void SetMinimumTileSize()
        {
            // Integer division is used throughout; when no size item is checked, the minimum size
            // stays (0,0).
            int panelHeight = graphTilePanel.Height;
            int panelWidth = graphTilePanel.Width;
            int tileHeight;
            Size minimumSize = new Size();

            if (menuControlSizeLarge.Checked)
            {
                int minimumWidth = 241;
                // Large mode fits three tiles across: for example, a 900-pixel panel gives 900 / 3
                // − 15 = 285, while a 600-pixel panel gives 185, raised to the 241 floor.
                int tileWidth = panelWidth / 3 - 15;
                if (tileWidth < minimumWidth)
                {
                    tileWidth = minimumWidth;
                }
                minimumSize = new Size(tileWidth, 150);
            }
            else if (menuControlSizeMiddle.Checked)
            {
                // Middle mode aims for two tiles per panel height with a 265 floor: a 700-pixel
                // panel gives 700 / 2 − 15 = 335.
                tileHeight = panelHeight / 2 - 15;
                if (tileHeight < 265)
                {
                    tileHeight = 265;
                }
                minimumSize = new Size(0, tileHeight);
            }
            else if (menuControlSizeSmall.Checked)
            {
                // Small mode aims for four tiles per panel height with a 126 floor: a 600-pixel
                // panel gives 135, a 400-pixel panel gives 85, raised to 126.
                tileHeight = panelHeight / 4 - 15;
                if (tileHeight < 126)
                {
                    tileHeight = 126;
                }
                minimumSize = new Size(0, tileHeight);
            }
            graphTilePanel.MinimumTileSize = minimumSize;
        }

        /// <summary>
        /// POA範囲の初期設定
        /// </summary>
        private void SetPoaInitialize()
        {
            // Channels with a sampling rate of zero or less are skipped; for the others each POA
            // range runs from the first to the last entry of the matching rate array.
            for (int nCh = 0; nCh < VenusCommon.Core.Instance.Project.ChContexts.Length; nCh++)
            {
                Parameter prm = VenusCommon.Core.Instance.Project.ChContexts[nCh].Parameter;
                if (prm.SamplingRate > 0)
                {
                    double[] octRate = Functions.GetPoaRateOct(prm.SamplingRate);
                    double[] oneThirdRate = Functions.GetPoaRateOneThirdOct(prm.SamplingRate);
                    double[] fftRate = Functions.GetPoaRateFFT(prm.SamplingRate, prm.Analysis.FrameLength, prm.Analysis.WindowType, prm.Analysis.OverlapLength);

                    PoaRange octRange = new PoaRange(octRate[0], octRate[octRate.Count() - 1]);
                    PoaRange oneThirdRange = new PoaRange(oneThirdRate[0], oneThirdRate[oneThirdRate.Count() - 1]);
                    PoaRange fftRange = new PoaRange(fftRate[0], fftRate[fftRate.Count() - 1]);

                    // Each range is assigned only when it differs from the current one, so
                    // unchanged channels are left as they are.
                    if (prm.Analysis.PoaRangeOct != octRange)
                    {
                        prm.Analysis.PoaRangeOct = octRange;
                    }
                    if (prm.Analysis.PoaRangeOct3rd != oneThirdRange)
                    {
                        prm.Analysis.PoaRangeOct3rd = oneThirdRange;
                    }
                    if (prm.Analysis.PoaRangeFft != fftRange)
                    {
                        prm.Analysis.PoaRangeFft = fftRange;
                    }
                }
            }
        }

        /// <summary>
        /// チャンネルパラメータ変更イベント
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void ChContextParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any parameter change marks the project as unsaved.
            if (!m_bIsSaveFlag)
            {
                m_bIsSaveFlag = true;
            }

            Parameter prm = sender as Parameter;
            // Only a GraphName change rebuilds the graph list, reselects the active row and
            // redraws tile headers; tiles without a channel context, or any tile while graphs are
            // being generated, keep their header.
            if (e.PropertyName.Equals(Extensions.GetName(() => prm.GraphName)))
            {
                mainTreeGraphList2.ReMakeGraphList();
                mainTreeGraphList2.SetActiveRow(VenusSettingData.GetInstance().activePanel);
                foreach (UltraTile tile in graphTilePanel.Tiles)
                {
                    ChannelContext chContext = (ChannelContext)tile.Tag;
                    if (chContext != null && !generatingGraphs)
                    {
                        tileHeaderImage(tile, chContext.Parameter.IsSync, true);
                    }
                }
            }
        }

        /// <summary>
        /// アプリケーション設定変更イベント
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void AppSetting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // App-setting changes mark the project unsaved only while a project exists, but the
            // settings themselves are saved on every change at the end.
            if (m_bIsProjectExist && !m_bIsSaveFlag)
            {
                m_bIsSaveFlag = true;
            }

            // Only a ColorBarPattern change that differs from the factory's shared pattern is
            // applied, and spectrogram data is rebuilt only while monitorControl1 is enabled and
            // only for tiles whose spectrogram already has an image.
            if (string.Compare(e.PropertyName, "ColorBarPattern") == 0 &&
                VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.ColorBarPattern != FFTTimeDataFactory.ColorBarPattern)
            {
                FFTTimeDataFactory.ColorBarPattern = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.ColorBarPattern;
                if (monitorControl1.Enabled)
                {
                    FFTTimeDataFactory factory = new FFTTimeDataFactory();
                    for (int nTile = 0; nTile < graphTilePanel.Tiles.Count; nTile++)
                    {
                        TileMainGraph tileMain = (TileMainGraph)graphTilePanel.Tiles[nTile].Controls[0];
                        TileBaseLineBarGraph tileGraph = (TileBaseLineBarGraph)tileMain.GraphControl;
                        ChannelContext chContext = tileGraph.ChContext;
                        if (chContext.SpectrogramContext != null && chContext.SpectrogramContext.Image != null)
                        {
                            factory.MakeDataOnly(chContext.Parameter.ToCalcParameter(chContext.Project), (IFFTTimeContext)chContext.SpectrogramContext);
                        }
                    }
                }
            }

            VenusCommon.Core.Instance.Project.SaveAppSetting();
        }

        /// <summary>
        /// ファイル保存確認
        /// </summary>
        /// <returns>確認結果</returns>
        private DialogResult FileSave_Confirmation()
        {
            string message;
            // The prompt names the project, or uses the localized new-project title when the
            // project has no name yet.
            if (!string.IsNullOrEmpty(VenusCommon.Core.Instance.Project.Name))
            {
                message = string.Format(m_xml.GetXMLString("MESSAGE_TEXT_FILESAVE_CONFIRMATION", VenusSettingData.GetInstance().IsJapanease),
                                        VenusCommon.Core.Instance.Project.Name);
            }
            else
            {
                message = string.Format(m_xml.GetXMLString("MESSAGE_TEXT_FILESAVE_CONFIRMATION", VenusSettingData.GetInstance().IsJapanease),
                                        m_xml.GetXMLString("WindowTitleMainNewProject", VenusSettingData.GetInstance().IsJapanease));
            }

            // Yes triggers a save, while No and Cancel are returned unchanged for the caller to
            // act on.
            DialogResult result = MessageBox.Show(message, m_xml.GetXMLString("MESSAGE_TITLE_COMMON", true), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                if (string.IsNullOrEmpty(VenusCommon.Core.Instance.Project.Name))
                {
                    // An unnamed project goes through ProjectSaveMain; when that succeeds the
                    // prompt is shown again and its answer returned, and when it fails Yes is
                    // returned without saving.
                    if (ProjectSaveMain())
                    {
                        result = FileSave_Confirmation();
                    }
                }
                else
                {
                    try
                    {
                        VenusCommon.Core.Instance.Project.Save(
                            VenusCommon.Core.Instance.Project.OrgProjectPath,
                            VenusCommon.Core.Instance.Project.AppSetting.IsInProjectWave,
                            VenusCommon.Core.Instance.Project.AppSetting.IsInProjectCache,
                            true);
                        // The unsaved flag is cleared only after Save returns; if Save throws, the
                        // prompt is shown again, so the user can retry, or answer No or Cancel.
                        m_bIsSaveFlag = false;
                    }
                    catch (Exception)
                    {
                        result = FileSave_Confirmation();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// タイル削除
        /// </summary>
        /// <param name="fileId">対象ファイルID（空の場合は全て）</param>
        private void DeleteTiles(string fileId)
        {
            // Walks the channels from last to first and skips unloaded ones; an empty or
            // whitespace fileId removes every loaded channel, otherwise only those whose HashName
            // equals it.
            for (int nCh = VenusCommon.Core.Instance.Project.ChContexts.Length - 1; nCh >= 0; nCh--)
            {
                ChannelContext chContext = VenusCommon.Core.Instance.Project.ChContexts[nCh];
                if (chContext.IsLoaded)
                {
                    if (string.IsNullOrWhiteSpace(fileId) || chContext.Parameter.HashName == fileId)
                    {
                        // A negative index means no tile was built for the channel; its context is
                        // still deleted.
                        int tileIndex = GetCreateTilesIndex(chContext);
                        if (tileIndex >= 0)
                        {
                            UltraTile tile = graphTilePanel.Tiles[tileIndex];
                            // The channel's sync control is removed before its tile is removed
                            // from the panel.
                            RemoveSyncControl(tile);
                            graphTilePanel.Tiles.Remove(tile, true);
                        }
                        VenusCommon.Core.Instance.Project.DeleteContext(chContext);
                    }
                }
            }
            // When the last file closes, DeleteContext replaces every context: the tiles left hold
            // the discarded ones, so they go too and the callers rebuild them on the new contexts.
            if (!VenusCommon.Core.Instance.Project.ChContexts[0].IsLoaded)
            {
                // Tiles are removed from the end so the remaining indices stay valid during the
                // loop.
                for (int i = graphTilePanel.Tiles.Count - 1; i >= 0; i--)
                {
                    graphTilePanel.Tiles.RemoveAt(i, true);
                }
            }
            // Whatever was removed, the first channel context becomes the active panel afterwards.
            VenusSettingData.GetInstance().activePanel = VenusCommon.Core.Instance.Project.ChContexts[0];
        }
    }
}
