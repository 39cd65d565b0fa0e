/*
 * A WinForms user control that lists the project's channel contexts as rows of an UltraGrid. Each
 * row holds a visibility icon, a sync icon, the editable graph name and the ChannelContext itself
 * in a hidden column. ReMakeGraphList rebuilds the shared static DataTable from
 * Core.Instance.Project.ChContexts sorted by Parameter.No, but only after the Load handler has
 * created the table's columns. Name-cell clicks, arrow keys, drag-and-drop and SetActiveRow update
 * m_ActiveRow and then repaint the highlight through ChangeActiveRowColor. Reordering rewrites
 * each listed context's No from its row index and raises NoChanged, and other changes are passed
 * to the host through the public events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.Gears.Contexts;

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// グラフリスト用UserControlクラス
    /// </summary>
    public class mainTreeGraphList : UserControl
    {
        #region デザイナ
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;

        protected override void Dispose(bool disposing)
        {
            // components stays null unless something assigns it; the grid is a child in Controls
            // and is disposed by base.Dispose with the other child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the single docked grid and attaches each ultraGrid1_ handler of this class.
        /// AllowDrop lets both row moves and file drops reach DragOver and DragDrop.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.SuspendLayout();
            this.ultraGrid1.AllowDrop = true;
            this.ultraGrid1.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(339, 452);
            this.ultraGrid1.TabIndex = 1;
            this.ultraGrid1.AfterExitEditMode += new System.EventHandler(this.ultraGrid1_AfterExitEditMode);
            this.ultraGrid1.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.ultraGrid1_BeforeEnterEditMode);
            this.ultraGrid1.SelectionDrag += new System.ComponentModel.CancelEventHandler(this.ultraGrid1_SelectionDrag);
            this.ultraGrid1.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.ultraGrid1_ClickCell);
            this.ultraGrid1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ultraGrid1_PreviewKeyDown);
            this.ultraGrid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraGrid1_KeyDown);
            this.ultraGrid1.DragDrop += new System.Windows.Forms.DragEventHandler(this.ultraGrid1_DragDrop);
            this.ultraGrid1.DragOver += new System.Windows.Forms.DragEventHandler(this.ultraGrid1_DragOver);
            this.ultraGrid1.DoubleClick += new System.EventHandler(this.ultraGrid1_DoubleClick);
            this.ultraGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraGrid1_MouseDown);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGrid1);
            this.Name = "mainTreeGraphList";
            this.Size = new System.Drawing.Size(339, 452);
            this.Load += new System.EventHandler(this.mainTreeGraphList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region 定数 メソッド内private変数
        /// <summary>
        /// Set by MouseDown to the row under the pointer, or null when the press is not on a row.
        /// DragDrop moves this row, not the dragged data object.
        /// </summary>
        private UltraGridRow m_SelRow; //ドラッグ時に参照する
        /// <summary>
        /// The row treated as selected. It is highlighted by ChangeActiveRowColor and passed to the
        /// BeforeEnterEditMode and AfterExitEditMode handlers, and it stays null until a click,
        /// arrow key, drop or SetActiveRow assigns it.
        /// </summary>
        private UltraGridRow m_ActiveRow; //Activeなユーザーインターフェイス要素
        /// <summary>
        /// One shared Appearance instance is assigned to many rows, so changing its colors restyles
        /// every row that uses it; the colors are set in Load.
        /// </summary>
        Infragistics.Win.Appearance ActiveAppearance = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance NormalAppearance = new Infragistics.Win.Appearance();
        /// <summary>
        /// Loaded once in the constructor and reused as cell values for the on and off states of
        /// the two icon columns.
        /// </summary>
        private Bitmap m_BmpSyncImage;
        private Bitmap m_BmpNotSyncImage;
        private Bitmap m_BmpDispGraphImage;
        private Bitmap m_BmpNotDispGraphImage;
        /// <summary>
        /// Static, so every instance of this control shares one table. Its initial value has no
        /// columns, which makes ReMakeGraphList a no-op until Load has run.
        /// </summary>
        private static DataTable dt1 = new DataTable();

        #region xml定義
        VenusCore.FileReader.XMLFileRead m_xml = new VenusCore.FileReader.XMLFileRead();
        #endregion

        #endregion

        /// <summary>
        /// 親コントロールを含めてデザインモードかどうか
        /// </summary>
        private new bool DesignMode
        {
            get
            {
                // base.DesignMode reflects only this control's own site, so the loop ORs in the
                // DesignMode of each ancestor's site up to the top-level control, whose Parent is
                // null.
                bool isDesign = base.DesignMode;
                for (Control parent = this.Parent; parent != null; parent = parent.Parent)
                {
                    ISite site = parent.Site;
                    if (site != null)
                    {
                        isDesign |= site.DesignMode;
                    }
                }
                return isDesign;
            }
        }

        public mainTreeGraphList()
        {
            InitializeComponent();
            // graphdisp and graphdisp2 mark visible and hidden graphs; sync and sync2 mark sync on
            // and off, matching how ReMakeGraphList picks them.
            m_BmpDispGraphImage = m_xml.GetIconImage("graphdisp");
            m_BmpNotDispGraphImage = m_xml.GetIconImage("graphdisp2");
            m_BmpSyncImage = m_xml.GetIconImage("sync");
            m_BmpNotSyncImage = m_xml.GetIconImage("sync2");
        }

        #region イベント定義

        
        /// <summary>
        /// The events below re-raise grid activity for the host, mostly with the affected row
        /// instead of grid-specific arguments.
        /// </summary>
        public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);
        public event ClickCellEventHandler ClickCell;
        /// <summary>
        /// 表示/非表示、同期/非同期の切り替えにより発生
        /// </summary>
        public void OnClickCell(object sender, ClickCellEventArgs e)
        {
            if (ClickCell != null)
            {
                // The sender is replaced by this control, whereas the other On methods forward the
                // sender they are given.
                ClickCell(this,e);
            }
        }
        
        public delegate void AfterExitEditModeEventHandler(object sender, UltraGridRow row);
        public event AfterExitEditModeEventHandler AfterExitEditMode;
        /// <summary>
        /// グラフ切り替えにより発生
        /// </summary>
        public void OnAfterExitEditMode(object sender, UltraGridRow row)
        {
            if (AfterExitEditMode != null)
            {
                AfterExitEditMode(sender, row);
            }
        }
        
        public delegate void BeforeEnterEditModeEventHandler(object sender, UltraGridRow row);
        public event BeforeEnterEditModeEventHandler BeforeEnterEditMode;
        /// <summary>
        /// セル切り替え時に発生
        /// </summary>
        public void OnBeforeEnterEditMode(object sender, UltraGridRow row)
        {
            if (BeforeEnterEditMode != null)
            {
                BeforeEnterEditMode(sender, row);
            }
        }
        

        /// <summary>
        /// Raised by DragDrop only when the moved row's graph is visible.
        /// </summary>
        public delegate void GridDragDropEventHandler(object sender, UltraGridRow moverow);
        public event GridDragDropEventHandler GridDragDrop;
        /// <summary>
        /// DragDropにより発生
        /// </summary>
        public void OnGridDragDrop(object sender, UltraGridRow moverow)
        {
            if (GridDragDrop != null)
            {
                GridDragDrop(sender,moverow);
            }
        }

        /// <summary>
        /// Receives the dropped file paths unchanged; this control does not open them itself.
        /// </summary>
        public delegate void FileDragDropEventHandler(string[] files);
        public event FileDragDropEventHandler FileDragDrop;
        /// <summary>
        /// DragDropにより発生
        /// </summary>
        public void OnFileDragDrop(string[] files)
        {
            if (FileDragDrop != null)
            {
                FileDragDrop(files);
            }
        }

        /// <summary>
        /// Raised by SetTileNo after the No of every listed context has been rewritten.
        /// </summary>
        public event Action NoChanged;
        /// <summary>
        /// No項目変更により発生
        /// </summary>
        protected void OnNoChanged()
        {
            if (NoChanged == null)
            {
                return;
            }
            NoChanged();
        }

        #endregion

        #region 親Formから呼ばれるメソッド群

        /// <summary>
        /// 言語表示を設定
        /// </summary>
        public void displayLangageSetting()
        {
        }
        #endregion

        #region UserControlイベント
        /// <summary>
        /// 親FormのLoadで呼ばれる処理
        /// </summary>
        private void mainTreeGraphList_Load(object sender, EventArgs e)
        {
            
            // Skips building the table at design time, when Core.Instance has no project to read.
            if (DesignMode == true)
            {
                return;
            }

            // Column order matters because other methods read cells by index: 0 visibility icon, 1
            // sync icon, 2 graph name, 3 ChannelContext.
            dt1 = new DataTable();
            dt1.Columns.Add("image1", typeof(Image));
            dt1.Columns.Add("image2", typeof(Image));
            dt1.Columns.Add("list", typeof(string));
            dt1.Columns.Add("key", typeof(ChannelContext));

            // Binding the table creates the band's columns, so this call must come before the
            // layout settings below that look them up by key.
            ReMakeGraphList();

            #region プロパティ設定
            ultraGrid1.DisplayLayout.Bands[0].Columns["image1"].Width = 25;
            ultraGrid1.DisplayLayout.Bands[0].Columns["image2"].Width = 25;
         
            ultraGrid1.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            
            ultraGrid1.DisplayLayout.Bands[0].Columns["image1"].CellAppearance.BorderColor = Color.Black;
            ultraGrid1.DisplayLayout.Bands[0].Columns["image2"].CellAppearance.BorderColor = Color.Black;
            ultraGrid1.DisplayLayout.Bands[0].Columns["list"].CellAppearance.BorderColor = Color.Black;
            
            ultraGrid1.DisplayLayout.Bands[0].Columns["image1"].CellActivation = Activation.NoEdit;
            ultraGrid1.DisplayLayout.Bands[0].Columns["image2"].CellActivation = Activation.NoEdit;
            // Only the name column is editable; the icon columns are NoEdit so a click toggles
            // them in ClickCell instead of starting an edit.
            ultraGrid1.DisplayLayout.Bands[0].Columns["list"].CellActivation = Activation.AllowEdit;
            
            ultraGrid1.DisplayLayout.Bands[0].Columns["list"].CellClickAction = CellClickAction.EditAndSelectText;
            ultraGrid1.DisplayLayout.Bands[0].Columns["list"].MaxLength = 20;

            ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;

            // The key column stays bound so code can read the ChannelContext from Cells[3] without
            // showing it.
            ultraGrid1.DisplayLayout.Bands[0].Columns["key"].Hidden = true;
            ultraGrid1.DisplayLayout.Bands[0].ColHeadersVisible = false;
            ultraGrid1.DisplayLayout.Bands[0].Columns["image1"].CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            ultraGrid1.DisplayLayout.Bands[0].Columns["image1"].CellAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
            ultraGrid1.DisplayLayout.Bands[0].Columns["image2"].CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            ultraGrid1.DisplayLayout.Bands[0].Columns["image2"].CellAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;


            ultraGrid1.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGrid1.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.ExtendedAutoDrag;
            // Single row selection; SelectionDrag drags ultraGrid1.Selected.Rows.
            ultraGrid1.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;

            // Edited names are written back to the DataTable row when the cell changes or the grid
            // loses focus.
            ultraGrid1.UpdateMode = UpdateMode.OnCellChangeOrLostFocus;

            // Return ends editing and F2 starts it, in addition to the grid's own key mappings.
            ultraGrid1.KeyActionMappings.Add(new GridKeyActionMapping(Keys.Return, UltraGridAction.ExitEditMode, 0, 0, 0, 0));
            ultraGrid1.KeyActionMappings.Add(new GridKeyActionMapping(Keys.F2, UltraGridAction.EnterEditMode, 0, 0, 0, 0));

            #endregion
            #region select
            //　Activeセルの背景色を濃い青色に設定
            ActiveAppearance.BackColor = SystemColors.Highlight;
            // Activeセルの前景色を白色に設定
            ActiveAppearance.ForeColor = SystemColors.HighlightText;

            //　非Activeセルの背景色を白色に設定
            NormalAppearance.BackColor = Color.White;
            // 非Activeセルの前景色を黒色に設定
            NormalAppearance.ForeColor = Color.Black;

            // Built-in active and selected styling is switched off so the only highlight is the
            // row Appearance set by ChangeActiveRowColor.
            ultraGrid1.DisplayLayout.Override.ActiveAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            ultraGrid1.DisplayLayout.Override.SelectedAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            #endregion

        }

        private void ultraGrid1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // Marks the arrow keys as input keys so they reach KeyDown below instead of being
                // handled as form navigation.
                e.IsInputKey = true;
            }
        }
        private void ultraGrid1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                
                // Starts from the grid's active row index, which KeyDown relies on being set.
                int line = ultraGrid1.ActiveRow.Index;

                UltraGridRow afterRow = null;

                // The index is clamped to the list. Example with 5 rows: Down at index 4 fails 4 +
                // 1 < 5, so the index stays 4, afterRow equals the current row and the method
                // returns.
                if (e.KeyCode == Keys.Up && 0 <= line - 1) //上
                {
                    line--;
                }
                else if (e.KeyCode == Keys.Down && line + 1 < ultraGrid1.Rows.Count) //下
                {
                    line++;
                }

                afterRow = ultraGrid1.Rows[line];

                //行が同じだった場合には変更しない
                if (m_ActiveRow == afterRow)
                {
                    // Returning without setting e.Handled leaves the key to the grid's default
                    // handling.
                    return;
                }

                m_ActiveRow = afterRow;
                // Activates the name cell of the new row, notifies the host, repaints, and marks
                // the key handled so the grid does not move a second time.
                ultraGrid1.ActiveCell = afterRow.Cells[2];
                OnBeforeEnterEditMode(sender, m_ActiveRow);
                ChangeActiveRowColor();
                e.Handled = true;
                return;
            }
                
        }
        /// <summary>
        /// GridRowのクリック更新
        /// </summary>
        private void ultraGrid1_ClickCell(object sender, ClickCellEventArgs e)
        {
            #region 変数定義
            UltraGridRow selectedRow = e.Cell.Row;
            ChannelContext projectContext;
            #endregion

            if (e.Cell.Column.Key == "image1" || e.Cell.Column.Key == "image2")
            {
                // Reads the row's ChannelContext from the hidden key column.
                projectContext = (ChannelContext)selectedRow.Cells[3].Value;
               
                if (e.Cell.Column.Key == "image1")
                {
                    //表示を切り替える場合
                    if (projectContext.Parameter.Visible == true)
                    {
                        // Counts the visible graphs in the list before hiding one. With 5 visible
                        // the count is 5 and hiding is allowed, leaving 4; with 4 visible the
                        // count is 4 and the warning is shown, so at least four listed graphs stay
                        // visible.
                        int count = 0;
                        foreach (var row in ultraGrid1.Rows)
                        {
                            ChannelContext ctxt = (ChannelContext)row.Cells[3].Value;
                            if(ctxt.Parameter.Visible == true){
                                count ++;
                            }
                        }
                        if (count <= 4)
                        {
                            VenusCommon.MsgBox.Show("MESSAGE_TEXT_NOT_CHANGE_GRAPH_VISIBLE", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                            return;
                        }

                    }


                    // The flag is toggled first and the icon is then chosen from the new value.
                    projectContext.Parameter.Visible = !projectContext.Parameter.Visible;
                    
                    if (projectContext.Parameter.Visible == true)
                    {
                        e.Cell.Value = m_BmpDispGraphImage;
                    }
                    else if (projectContext.Parameter.Visible == false)
                    {
                        e.Cell.Value = m_BmpNotDispGraphImage;
                    }
                    
                    // Raised after Visible and the icon have changed, so handlers see the new
                    // state.
                    OnClickCell(sender, e);
                    
                    // When the toggled row is the active one, activity moves to the first other
                    // visible row through ChangeActiveRow.
                    if (m_ActiveRow == selectedRow)
                    {
                        ChangeActiveRow(selectedRow);
                    }
                    
                }
                else if (e.Cell.Column.Key == "image2")
                {
                    // The handler is raised before the icon is set, so toggling IsSync is left to
                    // the handler and the icon reflects whatever IsSync holds after it returns.
                    OnClickCell(sender, e);

                    bool isSync = projectContext.Parameter.IsSync;
                    if(isSync){
                        e.Cell.Value = m_BmpSyncImage;
                    }else{
                        e.Cell.Value = m_BmpNotSyncImage;
                    }
                    
                }
            }
            else if (m_ActiveRow != selectedRow)
            {
                // A click on the name cell only notifies the host when it selects a different row.
                m_ActiveRow = selectedRow;
                OnBeforeEnterEditMode(sender, m_ActiveRow);
            }

            // Runs for every click, including icon clicks, so a newly hidden or shown row is
            // restyled at once.
            ChangeActiveRowColor();
        }

        #endregion

        #region メソッド
        public void ReMakeGraphList()
        {
            // Before Load the table has no columns, so there is nothing to bind yet.
            if (dt1.Columns.Count == 0)
            {
                return;
            }

            var isJapanese = VenusSettingData.GetInstance().IsJapanease;

            dt1.Rows.Clear();
            ultraGrid1.DataSource = dt1;

            ChannelContext[] ps = Core.Instance.Project.ChContexts.ToArray();
            
            // Sorts ascending by No. Example: No 2 against No 0 gives 2 - 0 = 2 > 0, so the No 2
            // context follows the No 0 context.
            Array.Sort<ChannelContext>(ps, (x, y) => x.Parameter.No - y.Parameter.No);

			// The grid is enabled only if at least one listed context IsLoaded; with none loaded,
			// or an empty list, it stays disabled.
			bool enable = false;
            for (int i = 0; i < ps.Length; i++)
            {
                // Contexts with no graph name get no row, so grid rows need not match ChContexts
                // one to one.
                if (string.IsNullOrEmpty(ps[i].Parameter.GraphName))
                {
                    continue;
                }

                Bitmap imgDisp = m_BmpDispGraphImage;
                Bitmap imgSync = m_BmpSyncImage;

                if (ps[i].Parameter.Visible == false)
                {
                    imgDisp = m_BmpNotDispGraphImage;
                }

                if (ps[i].Parameter.IsSync == false)
                {
                    imgSync = m_BmpNotSyncImage;
                }

                // Values follow the column order created in Load.
                dt1.Rows.Add(new object[] { imgDisp, imgSync, ps[i].Parameter.GraphName, ps[i] });
				if (ps[i].IsLoaded == true)
				{
					enable = true;
				}
            }

            // Marks the added rows as unchanged in the table.
            dt1.AcceptChanges();

            ultraGrid1.DataSource = dt1;
            ultraGrid1.Refresh();
			ultraGrid1.Enabled = enable;
            
            // Tooltips are set on the grid rows, which exist only after binding, so this has to
            // follow the DataSource assignment.
            foreach(UltraGridRow row in ultraGrid1.Rows){
                 row.Cells[0].ToolTipText = m_xml.GetXMLString("tooltipDisp", true);
                 row.Cells[1].ToolTipText = m_xml.GetXMLString("tooltipSync", true);
            }
            
        }

        /// <summary>
        /// Counts grid rows, which covers only contexts that have a graph name.
        /// </summary>
        public int GetGraphListCount()
        {
            return ultraGrid1.Rows.Count;
        }

        /// <summary>
        /// colKey is one of image1, image2, list or key, and the cell's value is returned as text.
        /// </summary>
        public string GetCellData(int row, string colKey)
        {
            return ultraGrid1.Rows[row].Cells[colKey].Value.ToString();
        }

        private void ultraGrid1_AfterExitEditMode(object sender, EventArgs e)
        {
            // Passes m_ActiveRow rather than the edited cell's row, then clears the cell
            // appearance set in BeforeEnterEditMode so the cell falls back to its row's styling.
            OnAfterExitEditMode(sender, m_ActiveRow);
            ultraGrid1.ActiveCell.Appearance = null;
        }

        private void ultraGrid1_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            // While editing, the active cell uses normal colors instead of the row highlight.
            ultraGrid1.ActiveCell.Appearance = NormalAppearance;
        }

        private void ultraGrid1_SelectionDrag(object sender, CancelEventArgs e)
        {
            // Starts a move drag; DragOver and DragDrop treat any data that is not a file drop as
            // a row move.
            ultraGrid1.DoDragDrop(ultraGrid1.Selected.Rows, DragDropEffects.Move);
        }

        private void ultraGrid1_MouseDown(object sender, MouseEventArgs e)
        {
            UltraGrid grid = (UltraGrid)sender;
            // Records the row under the pointer before any drag begins, so DragDrop knows which
            // row to move.
            Infragistics.Win.UIElement objUiElement = grid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
            m_SelRow = (UltraGridRow)objUiElement.GetContext(typeof(UltraGridRow));
        }

		
        private void ultraGrid1_DragOver(object sender, DragEventArgs e)
        {
            // Dropped files get the Copy effect and skip the edge scrolling below.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) // ファイルだった場合
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }

            e.Effect = DragDropEffects.Move;
            UltraGrid grid = (UltraGrid)sender;

            // DragOver gives screen coordinates, so they are converted to client coordinates.
            // Within 20 pixels of the top or bottom edge each DragOver event scrolls one line, so
            // holding the pointer there keeps scrolling.
            Point pt = grid.PointToClient(new Point(e.X, e.Y));
            if (pt.Y < 20)
            {
                ultraGrid1.ActiveRowScrollRegion.Scroll(RowScrollAction.LineUp);
            }
            else if (pt.Y > grid.Height - 20)
            {
                ultraGrid1.ActiveRowScrollRegion.Scroll(RowScrollAction.LineDown);
            }
        }

        private void ultraGrid1_DragDrop(object sender, DragEventArgs e)
        {
            // GetData returns null when the data holds no file list, which separates a file drop
            // from a row move.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null)  // ファイルだった場合は処理呼び出しのみ
            {
                OnFileDragDrop(files);
                return;
            }

            Point pt = ultraGrid1.PointToClient(new Point(e.X, e.Y));
            Infragistics.Win.UIElement objUiElement = ultraGrid1.DisplayLayout.UIElement.ElementFromPoint(pt);
            UltraGridRow overRow = (UltraGridRow)objUiElement.GetContext(typeof(UltraGridRow), true);

            // A drop that is not over a row does nothing.
            if (overRow != null)
            {
                int insertTo = overRow.Index;
                // The dragged row takes the index of the row it was dropped on. Example: dropping
                // row 0 on row 3 puts it at index 3 and shifts former rows 1 to 3 up by one.
                ultraGrid1.Rows.Move(m_SelRow, insertTo);

                // Renumbers every listed context from its new position before the host is
                // notified.
                SetTileNo();

                var selContext = (ChannelContext)m_SelRow.Cells[3].Value;
                if (selContext.Parameter.Visible == true)
                {
                    OnGridDragDrop(sender, m_SelRow);
                }

                // The moved row becomes the active, highlighted row.
                m_ActiveRow = m_SelRow;


                ChangeActiveRowColor();
            }
        }

        /// <summary>
        /// Updates the sync icon of the first row whose name equals title. Each call reloads the
        /// bitmap from the XML reader instead of reusing the cached fields; when no name matches,
        /// nothing changes.
        /// </summary>
        public void SetSyncrhoImage(string title, bool isSync)
        {
            Bitmap img;

            if (isSync)
            {
                img = m_xml.GetIconImage("sync");
            }
            else
            {
                img = m_xml.GetIconImage("sync2");
            }

            for (int i = 0; i < ultraGrid1.Rows.Count; i++)
            {
                if (ultraGrid1.Rows[i].Cells[2].Value.ToString() == title)
                {
                    ultraGrid1.Rows[i].Cells[1].Value = img;
                    return;
                }
            }
        }

        /// <summary>
        /// 行の色の切り替え
        /// 選択中のグラフが非表示の場合は色の切り替えはしない
        /// </summary>
        private void ChangeActiveRowColor()
        {
            // If the active row's graph is hidden the method returns at once, leaving the earlier
            // highlight in place.
            ChannelContext selChContext = (ChannelContext)m_ActiveRow.Cells[3].Value;

            if (selChContext == null || selChContext.Parameter.Visible == false)
            {
                return;
            }

            // Every other row gets the normal look and the active row gets the highlight;
            // Invalidate followed by Refresh repaints the grid immediately.
            foreach (UltraGridRow row in ultraGrid1.Rows)
            {
                if (m_ActiveRow == row)
                {
                    continue;
                }
                else
                {
                    row.Appearance = NormalAppearance;
                }
            }

            m_ActiveRow.Appearance = ActiveAppearance; //activeの状態で再描画されるのでInvalidateしておく
            ultraGrid1.Invalidate();
            ultraGrid1.Refresh();
        }

        private void SetTileNo()
        {
			// Each listed context's No becomes its grid row index, giving 0 to n - 1 in display
			// order. Contexts without a graph name have no row and keep their No.
			foreach (UltraGridRow row in ultraGrid1.Rows)
            {
                ChannelContext context = (ChannelContext)row.Cells[3].Value;
                context.Parameter.No = row.Index;
            }
            OnNoChanged();
        }



        /// <summary>
        /// 表示非表示で行がかわったときに行を切り替える
        /// </summary>
        /// <param name="selectRow"></param>
        private void ChangeActiveRow(UltraGridRow selectRow)
        {
            // Picks the first visible row in grid order other than selectRow; if there is none,
            // m_ActiveRow stays unchanged.
            foreach (UltraGridRow row in ultraGrid1.Rows)
            {
                ChannelContext context = (ChannelContext)row.Cells[3].Value;
                if (!(selectRow == row) && context.Parameter.Visible)
                {
                    ultraGrid1.ActiveCell = row.Cells[2];
                    m_ActiveRow = row;
                    OnBeforeEnterEditMode(ultraGrid1, m_ActiveRow);
                    break;
                }
            }
        }

        public void SetActiveRow(ChannelContext ctxt)
        {
            // Does nothing when the list is empty or the grid is disabled because no context is
            // loaded.
            if (ultraGrid1.Rows.Count > 0 && ultraGrid1.Enabled == true)
            {
				// A null ctxt selects the first row. A context with no row leaves m_ActiveRow
				// unchanged, but the repaint below still runs. Unlike the click and key paths, no
				// BeforeEnterEditMode is raised here.
				if (ctxt != null)
                {
                    foreach (UltraGridRow row in ultraGrid1.Rows)
                    {
                        if ((ChannelContext)row.Cells[3].Value == ctxt)
                        {
                            m_ActiveRow = row;
                            ultraGrid1.ActiveCell = row.Cells[2];
                            break;
                        }
                    }
                }
                else
                {
                    m_ActiveRow = ultraGrid1.Rows[0];
                    ultraGrid1.ActiveCell = ultraGrid1.Rows[0].Cells[2];
                }

               
                ChangeActiveRowColor();
            }
        }

        /// <summary>
        /// グラフの右クリックメニューの行移動から呼び出して、並び順を移動
        /// </summary>
        /// <param name="chcontext">移動場所を取得したいチャンネルコンテキスト</param>
        /// <param name="index">移動したいところ</param>
        public void MoveGridRow(ChannelContext chcontext, int index)
        {
            // index is a grid row index. When chcontext has no row, nothing moves, but SetTileNo
            // still renumbers and raises NoChanged.
            foreach (UltraGridRow row in ultraGrid1.Rows)
            {
                if ((ChannelContext)row.Cells[3].Value == chcontext)
                {
                    ultraGrid1.Rows.Move(row, index);
                    break;
                }
            }
            SetTileNo();
        }

        #endregion

        #region UltraGridイベント

        /// <summary>
        /// UltraGridのダブルクリックでのイベント
        /// </summary>
        private void ultraGrid1_DoubleClick(object sender, EventArgs e)
        {
            if(ultraGrid1.ActiveCell != null)
            {
                // The event arguments are cast to MouseEventArgs, and only a left double-click on
                // the name column (index 2) starts editing.
                if (((MouseEventArgs)e).Button == MouseButtons.Left && ultraGrid1.ActiveCell.Column.Index == 2)
                {
                    ultraGrid1.PerformAction(UltraGridAction.EnterEditMode);
                }
            }
        }
        #endregion
    }
}
