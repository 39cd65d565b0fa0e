/*
 * Shows a channel's analysis numbers in a three-page tab control: live cursor readings, statistics
 * over the selected time range, and a list of markers. Build methods add labelled rows that start
 * hidden. Update methods read ChContext, calibrate and format values, and reveal rows by fixed
 * index, so each Update must follow the row order its Build method created. Most branches read the
 * GvAnalysis settings when GvAnalysis is enabled and the Analysis settings otherwise.
 * Frequency-grid checkboxes drive Series visibility and ChContext.Parameter.BandLineVisibles and
 * are mirrored between both grids. SyncGrid and DgvSelectedChanged keep the selected frequency row
 * and the stored frequency cursor in step.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using VenusCore.Gears.Contexts;
using Steema.TeeChart.Styles;
using VenusGraphController.Controllers;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;
using VenusCommon.Controllers;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Data;
using VenusCore.Gears.Calibrator;
using VenusCommon;
using VenusCore.FileReader;

#endregion

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// A TabControl that creates its own pages and grids in InitializeComponent. ChContext must be
    /// set before any Build, Update, Sync or selection method runs, because nearly all of them
    /// dereference it and its Parameter without a null check.
    /// </summary>
    public class ListControl : TabControl
    {
        public delegate void SetLabelXEventHandler(long x);
        public delegate void SetLabelYEventHandler(double y);
        /// <summary>
        /// isdb tells the receiver whether z is a decibel value. It matches the IsTimeAxisDBDisplay
        /// or IsFreqAxisDBDisplay flag that was used when z was calibrated.
        /// </summary>
        public delegate void SetLabelZEventHandler(double z, bool isdb);
        public delegate void LineSelectEventHandler(FastLine selectLine);

        /// <summary>
        /// Raised by the cursor update methods with the time cursor X. The time rows pass that same
        /// value to new DateTime, so it is a tick count. Listeners are optional, and every raise is
        /// guarded by a null check.
        /// </summary>
        public event SetLabelXEventHandler SetLabelX;
        /// <summary>
        /// Raised only from the frequency label updates, and only while the time analysis is
        /// Spectrogram. It carries the frequency of the chosen band or bin.
        /// </summary>
        public event SetLabelYEventHandler SetLabelY;
        public event SetLabelZEventHandler SetLabelZ;

        public event LineSelectEventHandler OctaveLineSelect;

        /// <summary>
        /// Shared channel state. Parameter holds the settings, the cursor positions and the band
        /// visibility list, which this control both reads and writes back. The cursor and calc
        /// contexts hold the data points and statistics it displays.
        /// </summary>
        public ChannelContext ChContext { get; set; }

        /// <summary>
        /// Frequency that the octave label follows. SyncGrid overwrites it with every value it
        /// syncs to. UpdateCursorLabelOCT treats -2.5 as a request for data[0], -1 as a request for
        /// data[1], and any other value as a band frequency to look up.
        /// </summary>
        public double activeOctaveHz = -2.5;
        /// <summary>
        /// Octave Series in row order: index 0 goes to the first row, index 1 to the second, and
        /// index i + 2 to band i. When the list is non-empty it therefore needs two entries plus
        /// one per band frequency. Dispose sets it to null.
        /// </summary>
        public List<Series> OctSeries = new List<Series>();

        /// <summary>
        /// Raised when the header of column 3 of the calc frequency grid is pressed with any mouse
        /// button. The calc frequency grid itself is passed as the sender.
        /// </summary>
        public event MouseEventHandler MouseDownCalcGrid;
        /// <summary>
        /// Raised for every cell click on the marker grid, header clicks included.
        /// </summary>
        public event DataGridViewCellEventHandler CellClickMarkerGrid;

        /// <summary>
        /// Maps each marker type to its display name. AddMarkerGridData rebuilds it from the
        /// application settings on every call, so renamed types show their current names.
        /// </summary>
        private Dictionary<MarkerType, string> m_SettingMarkerList = new Dictionary<MarkerType, string>();


        /// <summary>
        /// Formatter used by most methods for values, colours and the AP/POA centre constants. The
        /// cursor time rows use the separate graphBase instance below instead.
        /// </summary>
        graphBase m_GraphBase = new graphBase();

        /// <summary>
        /// Looks up localised texts by key. The second argument passed with every lookup is the
        /// IsJapanease setting.
        /// </summary>
        XMLFileRead m_xml = new XMLFileRead();

        /// <summary>
        /// Language flag read once in InitGrid. The row builders read the setting again on each
        /// call rather than using this field.
        /// </summary>
        bool m_IsJapanease = true;

        /// <summary>
        /// Second formatter instance. It is used only to format the time row of the cursor time
        /// grid.
        /// </summary>
        private graphBase graphBase = new graphBase();

        /// <summary>
        /// Builds the clipboard text from both list grids and the marker grid, for whichever tab is
        /// passed to SetClipboard.
        /// </summary>
        private DgvToCopyStringFactory copyStringFactory = new DgvToCopyStringFactory(new DgvToCopyStringConverter(), new MarkerGridToCopyStringConverter());

        /// <summary>
        /// Tab that the parameterless BringToFrontTab selects. BringToFrontTab(TABKEY) sets it
        /// before scheduling that delayed call.
        /// </summary>
        private TABKEY tabKind = TABKEY.CALC;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage tpCursor;
        private System.Windows.Forms.TabPage tpCalc;
        private System.Windows.Forms.TabPage tpMarker;
        /// <summary>
        /// The cursor page and the calc page each host a ListGrid. Each ListGrid exposes a
        /// TimeGrid, a FreqGrid and a split container, and both ListGrids use the same column
        /// layout.
        /// </summary>
        private ListGrid listGridCursor;
        private ListGrid listGridCalc;
        private System.Windows.Forms.DataGridView dgvMarker;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;


        #region Constructor

        public ListControl()
        {
            // InitializeComponent must run first, because InitGrid subscribes to events on the
            // grids it creates and indexes their columns.
            this.InitializeComponent();
            this.InitGrid();
        }
        #endregion

        #region Protected Procedure

        /// <summary>
        /// OnDispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Grid handlers are removed before disposal so that no grid event reaches this control
            // while it is being torn down.
            this.listGridCursor.CellValueChangedFreqGrid -= this.listGridCursor_CellValueChangedFreqGrid;
            this.listGridCursor.SelectionChangedFreqGrid -= this.listGridCursor_SelectionChangedFreqGrid;
            this.listGridCalc.CellValueChangedFreqGrid -= this.listGridCalc_CellValueChangedFreqGrid;
            this.listGridCalc.SelectionChangedFreqGrid -= this.listGridCalc_SelectionChangedFreqGrid;
            this.listGridCalc.MouseDownFreqGrid -= this.listGridCalc_MouseDownFreqGrid;
            this.dgvMarker.CellClick -= this.dgvMarker_CellClick;
            this.dgvMarker.KeyDown -= this.dgvMarker_KeyDown;
            this.dgvMarker.PreviewKeyDown -= this.dgvMarker_PreviewKeyDown;
            this.dgvMarker.Sorted -= this.dgvMarker_Sorted;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Dropping OctSeries means this control no longer holds the chart Series it listed.
            this.OctSeries = null;
            base.Dispose(disposing);
        }
        #endregion

        #region Peculler Procedure

        /// <summary>
        /// Runs once, from the constructor. Each handler is removed before it is added; removing a
        /// handler that is not subscribed does nothing, so each one ends up attached exactly once
        /// even if this runs again.
        /// </summary>
        private void InitGrid()
        {
            // The setting is read once here. The tab and header texts set in this method are
            // written nowhere else, so they keep the language that was active at construction.
            m_IsJapanease = VenusSettingData.GetInstance().IsJapanease;

            this.listGridCursor.CellValueChangedFreqGrid -= this.listGridCursor_CellValueChangedFreqGrid;
            this.listGridCursor.CellValueChangedFreqGrid += this.listGridCursor_CellValueChangedFreqGrid;
            this.listGridCursor.SelectionChangedFreqGrid -= this.listGridCursor_SelectionChangedFreqGrid;
            this.listGridCursor.SelectionChangedFreqGrid += this.listGridCursor_SelectionChangedFreqGrid;
            this.listGridCursor.MouseDownFreqGrid -= this.listGridCursor_MouseDownFreqGrid;
            this.listGridCursor.MouseDownFreqGrid += this.listGridCursor_MouseDownFreqGrid;
            this.listGridCalc.CellValueChangedFreqGrid -= this.listGridCalc_CellValueChangedFreqGrid;
            this.listGridCalc.CellValueChangedFreqGrid += this.listGridCalc_CellValueChangedFreqGrid;
            this.listGridCalc.SelectionChangedFreqGrid -= this.listGridCalc_SelectionChangedFreqGrid;
            this.listGridCalc.SelectionChangedFreqGrid += this.listGridCalc_SelectionChangedFreqGrid;
            this.listGridCalc.MouseDownFreqGrid -= this.listGridCalc_MouseDownFreqGrid;
            this.listGridCalc.MouseDownFreqGrid += this.listGridCalc_MouseDownFreqGrid;

            this.dgvMarker.CellClick -= this.dgvMarker_CellClick;
            this.dgvMarker.CellClick += this.dgvMarker_CellClick;

            this.dgvMarker.KeyDown -= this.dgvMarker_KeyDown;
            this.dgvMarker.KeyDown += this.dgvMarker_KeyDown;

            this.dgvMarker.PreviewKeyDown -= this.dgvMarker_PreviewKeyDown;
            this.dgvMarker.PreviewKeyDown += this.dgvMarker_PreviewKeyDown;

            this.dgvMarker.Sorted -= this.dgvMarker_Sorted;
            this.dgvMarker.Sorted += this.dgvMarker_Sorted;

            //tabpage text
            tpCursor.Text = m_xml.GetXMLString(tpCursor.Name, m_IsJapanease);
            tpCalc.Text = m_xml.GetXMLString(tpCalc.Name, m_IsJapanease);
            tpMarker.Text = m_xml.GetXMLString(tpMarker.Name, m_IsJapanease);
            //grid cursor - time
            this.listGridCursor.TimeGrid.Columns[0].HeaderText = "";
            // Column layout shared by the list grids: column 1 holds the item name, column 3 the
            // formatted value, and column 5 only a unit tooltip. The frequency grid also uses
            // column 0 for the visibility checkbox, column 2 for a colour swatch, and column 4 for
            // the Series that the row controls.
            this.listGridCursor.TimeGrid.Columns[1].HeaderText = m_xml.GetXMLString("gridcalc", m_IsJapanease);
            this.listGridCursor.TimeGrid.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.listGridCursor.TimeGrid.Columns[2].HeaderText = "";
            this.listGridCursor.TimeGrid.Columns[3].HeaderText = m_xml.GetXMLString("gridvalue", m_IsJapanease);
            this.listGridCursor.TimeGrid.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.listGridCursor.TimeGrid.Columns[5].HeaderText = m_xml.GetXMLString("UnitOfValues", m_IsJapanease);
            //grid cursor - freq
            this.listGridCursor.FreqGrid.Columns[0].HeaderText = "□";
            this.listGridCursor.FreqGrid.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.listGridCursor.FreqGrid.Columns[1].HeaderText = m_xml.GetXMLString("gridcalc", m_IsJapanease);
            this.listGridCursor.FreqGrid.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.listGridCursor.FreqGrid.Columns[2].HeaderText = "";
            this.listGridCursor.FreqGrid.Columns[3].HeaderText = m_xml.GetXMLString("gridvalue", m_IsJapanease);
            this.listGridCursor.FreqGrid.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.listGridCursor.FreqGrid.Columns[5].HeaderText = m_xml.GetXMLString("UnitOfValues", m_IsJapanease);

            //grid calc - time
            this.listGridCalc.TimeGrid.Columns[0].HeaderText = "";
            this.listGridCalc.TimeGrid.Columns[1].HeaderText = m_xml.GetXMLString("gridcalc", m_IsJapanease);
            this.listGridCalc.TimeGrid.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.listGridCalc.TimeGrid.Columns[2].HeaderText = "";
            this.listGridCalc.TimeGrid.Columns[3].HeaderText = m_xml.GetXMLString("gridvalue", m_IsJapanease);
            this.listGridCalc.TimeGrid.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.listGridCalc.TimeGrid.Columns[5].HeaderText = m_xml.GetXMLString("UnitOfValues", m_IsJapanease);
            //grid calc - freq
            this.listGridCalc.FreqGrid.Columns[0].HeaderText = "□";
            this.listGridCalc.FreqGrid.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.listGridCalc.FreqGrid.Columns[1].HeaderText = m_xml.GetXMLString("gridcalc", m_IsJapanease);
            this.listGridCalc.FreqGrid.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.listGridCalc.FreqGrid.Columns[2].HeaderText = "";
            this.listGridCalc.FreqGrid.Columns[3].HeaderText = m_xml.GetXMLString("gridvalue", m_IsJapanease);
            this.listGridCalc.FreqGrid.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.listGridCalc.FreqGrid.Columns[5].HeaderText = m_xml.GetXMLString("UnitOfValues", m_IsJapanease);

            //grid marker
            this.dgvMarker.Columns[0].HeaderText = m_xml.GetXMLString("Markergridcalc", m_IsJapanease);
            // Only the two visible marker columns get headers. The hidden third column stores the
            // Marker object for each row.
            this.dgvMarker.Columns[1].HeaderText = m_xml.GetXMLString("Markergridvalue", m_IsJapanease);
        }

        #region ListGrid Cursor Event

        /// <summary>
        /// A left click on the column 0 header toggles every editable checkbox; the hit test
        /// reports RowIndex -1 for a header. Clicks on cells or other headers, and clicks on an
        /// empty grid, are ignored.
        /// </summary>
        private void listGridCursor_MouseDownFreqGrid(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.DataGridView.HitTestInfo hti = this.listGridCursor.FreqGrid.HitTest(e.X, e.Y);
            if (listGridCursor.FreqGrid.Rows.Count > 0 && hti.RowIndex == -1 && hti.ColumnIndex == 0 && e.Button == MouseButtons.Left)
            {
                this.CheckALLFreqGridRows(this.listGridCursor.FreqGrid);

            }

        }
        #endregion

        #region ListGrid Calc Event

        /// <summary>
        /// A press on the column 3 header, which shows the statistic name, is forwarded to
        /// MouseDownCalcGrid whatever the button. A left click on the column 0 header toggles the
        /// checkboxes. Both actions need at least one row.
        /// </summary>
        private void listGridCalc_MouseDownFreqGrid(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.DataGridView.HitTestInfo hti = this.listGridCalc.FreqGrid.HitTest(e.X, e.Y);
            if (listGridCalc.FreqGrid.Rows.Count > 0 && hti.RowIndex == -1 && hti.ColumnIndex == 3 && MouseDownCalcGrid != null)
            {
                MouseDownCalcGrid(listGridCalc.FreqGrid, e);
            }
            if (listGridCalc.FreqGrid.Rows.Count > 0 && hti.RowIndex == -1 && hti.ColumnIndex == 0 && e.Button == MouseButtons.Left)
            {
                this.CheckALLFreqGridRows(this.listGridCalc.FreqGrid);
            }
        }

        /// <summary>
        /// CheckALLFreqGridRows
        /// </summary>
        /// <param name="FreqGrid"></param>
        private void CheckALLFreqGridRows(DataGridView FreqGrid)
        {
            // Read-only checkboxes, such as the POA row that is locked while POA is off, are left
            // out of both the test and the update. If any editable box is false, all editable
            // boxes become true; if all are true, all become false. Example: true, false, true
            // gives isAllCHeck true and three ticks. An editable box holding null fails the bool
            // cast.
            var rows = FreqGrid.Rows.Cast<DataGridViewRow>()
                .Where(x => !x.Cells[0].ReadOnly)
                .ToArray();
            bool isAllCHeck = rows.Any(r => (bool)r.Cells[0].Value == false);
            // BeginEdit needs a current cell, so the first editable checkbox becomes current when
            // the grid has none. First throws if no row is editable at that point.
            if (FreqGrid.CurrentCell == null)
            {
                FreqGrid.CurrentCell = rows.First().Cells[0];
            }
            this.UpdateCheckBoxHeader(FreqGrid);

            foreach (var row in rows)
            {
                FreqGrid.BeginEdit(true);
                row.Cells[0].Value = isAllCHeck;
                FreqGrid.EndEdit();
            }
        }

        #endregion

        /// <summary>
        /// Removes every marker row. The Marker objects themselves are not touched.
        /// </summary>
        public void ClearMarkerGrid()
        {
            this.dgvMarker.Rows.Clear();
        }

        /// <summary>
        /// Leaves both calc grids empty. The next UpdateCalcValues call with a non-zero range then
        /// rebuilds them through BuildCalcGrid.
        /// </summary>
        public void ClearCalcGrid()
        {
            this.listGridCalc.FreqGrid.Rows.Clear();
            this.listGridCalc.TimeGrid.Rows.Clear();
        }

        /// <summary>
        /// The factory chooses which grid to copy according to tabkind. Clipboard.SetText throws on
        /// an empty string, so nothing is written when the built text is empty.
        /// </summary>
        public void SetClipboard(TABKEY tabkind)
        {
            var sb = this.copyStringFactory.New(tabkind, this.listGridCalc, this.listGridCursor, this.dgvMarker).ToMaybe().Return(new StringBuilder());

            if (sb.Length > 0)
            {
                Clipboard.SetText(sb.ToString());
            }
        }

        /// <summary>
        /// Reapplies the sort stored in MarkerSort and is the inverse of dgvMarker_Sorted. Values 0
        /// and 1 sort column 1, which AddMarkerGridData fills with start-time text, ascending or
        /// descending. Values 2 and 3 sort column 0, which holds the type name.
        /// </summary>
        public void RestoreMarkerSort()
        {
            DataGridViewColumn column = new DataGridViewColumn();
            ListSortDirection direction = ListSortDirection.Ascending;
            switch (this.ChContext.Parameter.MarkerSort)
            {
                case 0://marker type A-Z
                    column = dgvMarker.Columns[1];
                    direction = ListSortDirection.Ascending;
                    break;

                case 1://marker type Z-A
                    column = dgvMarker.Columns[1];
                    direction = ListSortDirection.Descending;
                    break;

                case 2://start time asc 
                    column = dgvMarker.Columns[0];
                    direction = ListSortDirection.Ascending;
                    break;

                case 3://start time desc
                    column = dgvMarker.Columns[0];
                    direction = ListSortDirection.Descending;
                    break;
            }

            dgvMarker.Sort(column, direction);
        }
        /// <summary>
        /// Stores the user's sort choice in the channel parameters so that RestoreMarkerSort can
        /// apply it again. Column 0 maps to 2 when ascending and 3 otherwise; column 1 maps to 0
        /// when ascending and 1 otherwise. Example: a descending sort on column 1 stores 1.
        /// </summary>
        private void dgvMarker_Sorted(object sender, EventArgs e)
        {
            if (this.dgvMarker.SortedColumn.Index == 0)//start time
            {
                if (this.dgvMarker.SortOrder == SortOrder.Ascending)
                {
                    ChContext.Parameter.MarkerSort = 2;
                }
                else
                {
                    ChContext.Parameter.MarkerSort = 3;
                }
            }
            else if (this.dgvMarker.SortedColumn.Index == 1)//marker type
            {
                if (this.dgvMarker.SortOrder == SortOrder.Ascending)
                {
                    ChContext.Parameter.MarkerSort = 0;
                }
                else
                {
                    ChContext.Parameter.MarkerSort = 1;
                }
            }
        }

        /// <summary>
        /// Marks Up and Down as input keys so that they reach dgvMarker_KeyDown instead of being
        /// taken by the preview key handling.
        /// </summary>
        private void dgvMarker_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Wraps the selection around the ends of the list while keeping the column. Up on the
        /// first row jumps to the last row, and Down on the last row jumps to the first. Example:
        /// with 4 rows, Down on row 3 selects row 0. Setting Handled stops the grid's own move from
        /// also running.
        /// </summary>
        private void dgvMarker_KeyDown(object sender, KeyEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            if (dgv.CurrentCell == null)
            {
                return;
            }
            if (e.KeyCode == Keys.Up && dgv.CurrentCell.RowIndex == 0)
            {
                dgv.CurrentCell = dgv[dgv.CurrentCell.ColumnIndex, dgv.Rows.Count - 1];
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Down && dgv.CurrentCell.RowIndex == dgv.Rows.Count - 1)
            {
                dgv.CurrentCell = dgv[dgv.CurrentCell.ColumnIndex, 0];
                e.Handled = true;
            }

        }

        /// <summary>
        /// Both grids route their value changes into DgvCellValueChanged, passing the ListGrid that
        /// raised them.
        /// </summary>
        private void listGridCalc_CellValueChangedFreqGrid(object sender, DataGridViewCellEventArgs e)
        {
            this.DgvCellValueChanged(listGridCalc, e.ColumnIndex, e.RowIndex);
        }

        private void listGridCursor_CellValueChangedFreqGrid(object sender, DataGridViewCellEventArgs e)
        {
            this.DgvCellValueChanged(listGridCursor, e.ColumnIndex, e.RowIndex);
        }

        /// <summary>
        /// Applies a checkbox change to the row's Series and to BandLineVisibles, then copies the
        /// tick to the same cell of the other grid. Both CellValueChanged handlers are detached
        /// first so that this copy does not re-enter the method. The finally block reattaches them
        /// on every exit, including the early return for a row without a Series. Only column 0
        /// changes on data rows act, and only while the time analysis is Spectrogram.
        /// </summary>
        private void DgvCellValueChanged(ListGrid lg, int columnindex, int rowindex)
        {
            try
            {
                this.listGridCursor.CellValueChangedFreqGrid -= this.listGridCursor_CellValueChangedFreqGrid;
                this.listGridCalc.CellValueChangedFreqGrid -= this.listGridCalc_CellValueChangedFreqGrid;

                // Decides whether the GvAnalysis or the Analysis settings apply. false is passed
                // as the fallback to Return.
                var enabled = ChContext.ToMaybe()
                    .Select(i => i.Parameter)
                    .Select(i => i.GvAnalysis)
                    .Select(i => i.IsEnabled)
                    .Return(false);

                if (!enabled)
                {
                    if (columnindex == 0 && rowindex >= 0)// CheckBox
                    {
                        if (ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                        {
                            // Column 4 holds the Series that this row controls. The octave
                            // builders fill it from OctSeries.
                            bool visible = (bool)lg.FreqGrid[columnindex, rowindex].Value;
                            Series line = (Series)lg.FreqGrid[4, rowindex].Value;
                            if (line == null)
                            {
                                return;
                            }
                            line.Visible = visible;
                            // BandLineVisibles is indexed by grid row, so it must hold at least
                            // rowindex + 1 entries. The build methods size it to the row count.
                            ChContext.Parameter.BandLineVisibles[rowindex] = visible;
                            this.UpdateCheckBoxHeader(lg.FreqGrid);

                            // The two grids are told apart by Name. The mirror write is
                            // bounds-checked because the two grids can have different numbers of
                            // rows.
                            if (lg.Name == listGridCursor.Name)
                            {
                                if (this.listGridCalc.FreqGrid.Columns.Count > columnindex && this.listGridCalc.FreqGrid.Rows.Count > rowindex)
                                {
                                    this.listGridCalc.FreqGrid[columnindex, rowindex].Value = visible;
                                }
                            }
                            else if (lg.Name == listGridCalc.Name)
                            {
                                if (this.listGridCursor.FreqGrid.Columns.Count > columnindex && this.listGridCursor.FreqGrid.Rows.Count > rowindex)
                                {
                                    this.listGridCursor.FreqGrid[columnindex, rowindex].Value = visible;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Same steps as the branch above, but gated on the GvAnalysis time analysis
                    // type.
                    if (columnindex == 0 && rowindex >= 0)// CheckBox
                    {
                        if (ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                        {
                            bool visible = (bool)lg.FreqGrid[columnindex, rowindex].Value;
                            Series line = (Series)lg.FreqGrid[4, rowindex].Value;
                            if (line == null)
                            {
                                return;
                            }
                            line.Visible = visible;
                            ChContext.Parameter.BandLineVisibles[rowindex] = visible;
                            this.UpdateCheckBoxHeader(lg.FreqGrid);

                            if (lg.Name == listGridCursor.Name)
                            {
                                if (this.listGridCalc.FreqGrid.Columns.Count > columnindex && this.listGridCalc.FreqGrid.Rows.Count > rowindex)
                                {
                                    this.listGridCalc.FreqGrid[columnindex, rowindex].Value = visible;
                                }
                            }
                            else if (lg.Name == listGridCalc.Name)
                            {
                                if (this.listGridCursor.FreqGrid.Columns.Count > columnindex && this.listGridCursor.FreqGrid.Rows.Count > rowindex)
                                {
                                    this.listGridCursor.FreqGrid[columnindex, rowindex].Value = visible;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                this.listGridCursor.CellValueChangedFreqGrid += this.listGridCursor_CellValueChangedFreqGrid;
                this.listGridCalc.CellValueChangedFreqGrid += this.listGridCalc_CellValueChangedFreqGrid;
            }
        }

        /// <summary>
        /// Shows □ when any editable checkbox in the given grid is unticked and ☑ when all are
        /// ticked, and writes the same glyph to both grids so they agree. Each value goes through
        /// ToMaybe().Return with false as the fallback before the bool cast. Example: ticks true,
        /// true, false give □. With no editable rows, Any returns false and ☑ is shown.
        /// </summary>
        private void UpdateCheckBoxHeader(DataGridView FreqGrid)
        {
            //###header check update
            var rows = FreqGrid.Rows.Cast<DataGridViewRow>()
                .Where(x => !x.Cells[0].ReadOnly)
                .ToArray();

            var isAllCHeck = rows.Any(r => (bool)r.Cells[0].Value.ToMaybe().Return((object)false) == false);
            listGridCalc.FreqGrid.Columns[0].HeaderText = isAllCHeck ? "□" : "☑";
            listGridCursor.FreqGrid.Columns[0].HeaderText = isAllCHeck ? "□" : "☑";

        }

        /// <summary>
        /// Both grids send selection changes to DgvSelectedChanged, passing their frequency grid.
        /// </summary>
        private void listGridCursor_SelectionChangedFreqGrid(object sender, EventArgs e)
        {
            this.DgvSelectedChanged(listGridCursor.FreqGrid);
        }

        private void listGridCalc_SelectionChangedFreqGrid(object sender, EventArgs e)
        {
            this.DgvSelectedChanged(listGridCalc.FreqGrid);
        }

        /// <summary>
        /// Turns a row selection into a stored frequency cursor. Row 0 maps to AP_XVALUE_CENTER,
        /// row 1 to POA_XVALUE_CENTER, and band rows to the frequency parsed from the column 1
        /// tooltip. The result goes to FreqGraphCursorFft or FreqGraphCursorOct according to the
        /// active frequency analysis type. Nothing is stored when that type is None, when the grid
        /// is empty, or when no row is selected.
        /// </summary>
        private void DgvSelectedChanged(DataGridView dgv)
        {
            // && binds tighter than ||, so this reads as (GvAnalysis off and Analysis type None)
            // or (GvAnalysis on and GvAnalysis type None).
            if (!ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.None
                || ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.None)
            {
                return;
            }

            if (dgv.Rows.Count < 1 || dgv.SelectedRows.Count < 1)
            {
                return;
            }

            var selectedIndex = dgv.SelectedRows[0].Index;
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                // While POA is off, row 1 cannot stay selected: the selection moves back to row 0
                // and the method returns without storing a frequency.
                if (!ChContext.Parameter.Analysis.IsPOA && selectedIndex == 1)
                {
                    dgv.Rows[0].Selected = true;
                    return;
                }
            }
            else
            {
                if (!ChContext.Parameter.GvAnalysis.IsPOA && selectedIndex == 1)
                {
                    dgv.Rows[0].Selected = true;
                    return;
                }
            }

            if (selectedIndex >= 0)
            {
                // A row whose column 1 tooltip is empty leaves the cursor unchanged. FFT peak rows
                // are an example: they have no tooltip until UpdateCursorGridFFT fills them.
                var cellValue = dgv[1, selectedIndex].ToolTipText;
                if (cellValue.Length == 0)
                {
                    return;
                }

                double cursorFreq = 0;
                if (selectedIndex == 0)
                {
                    cursorFreq = m_GraphBase.AP_XVALUE_CENTER;
                }
                else if (selectedIndex == 1)
                {
                    cursorFreq = m_GraphBase.POA_XVALUE_CENTER;
                }
                else
                {
                    // Drops the last two characters, which are the "Hz" suffix that the builders
                    // append. Example: "125Hz" becomes "125" and parses to 125, and "12.345600Hz"
                    // gives 12.3456.
                    cursorFreq = (cellValue.Substring(0, cellValue.Length - 2)).ParseDouble();
                }

                if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        ChContext.Parameter.FreqGraphCursorFft = cursorFreq;
                    }
                    else if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        ChContext.Parameter.FreqGraphCursorOct = cursorFreq;
                    }
                }
                else
                {
                    if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        ChContext.Parameter.FreqGraphCursorFft = cursorFreq;
                    }
                    else if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        ChContext.Parameter.FreqGraphCursorOct = cursorFreq;
                    }
                }

            }
            dgv.Refresh();
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Shows one panel of the split container in both ListGrids. TIME, and any key that is not
        /// listed, expands Panel1 and collapses Panel2; FREQ does the reverse. Each chained
        /// assignment sets the cursor grid and the calc grid alike.
        /// </summary>
        public void ChangeActiveGrid(GRIDKEY gridkey)
        {
            switch (gridkey)
            {
                case GRIDKEY.TIME:
                    this.listGridCursor.SplitCtr.Panel1Collapsed =
                    this.listGridCalc.SplitCtr.Panel1Collapsed = false;
                    this.listGridCursor.SplitCtr.Panel2Collapsed =
                    this.listGridCalc.SplitCtr.Panel2Collapsed = true;
                    break;
                case GRIDKEY.FREQ:
                    this.listGridCursor.SplitCtr.Panel1Collapsed =
                    this.listGridCalc.SplitCtr.Panel1Collapsed = true;
                    this.listGridCursor.SplitCtr.Panel2Collapsed =
                    this.listGridCalc.SplitCtr.Panel2Collapsed = false;
                    break;
                default:
                    this.listGridCursor.SplitCtr.Panel1Collapsed =
                    this.listGridCalc.SplitCtr.Panel1Collapsed = false;
                    this.listGridCursor.SplitCtr.Panel2Collapsed =
                    this.listGridCalc.SplitCtr.Panel2Collapsed = true;
                    break;
            }
        }

        /// <summary>
        /// Selects a tab about half a second later. The key is stored, a pool task sleeps 500 ms,
        /// and its continuation marshals the parameterless overload onto the UI thread with
        /// BeginInvoke. The handle check is needed because BeginInvoke throws when no window handle
        /// exists. A later call within the delay overwrites tabKind, so the last key wins for both
        /// pending continuations.
        /// </summary>
        public void BringToFrontTab(TABKEY tabKind)
        {
            this.tabKind = tabKind;

            var sleepTask = Task.Factory.StartNew(() => Thread.Sleep(500));
            sleepTask.ContinueWith(t =>
            {
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action(this.BringToFrontTab));
                }
            });
        }

        /// <summary>
        /// Maps tabKind to its page and switches only when that page is not already selected. Focus
        /// is then returned to the control that CommonFunction.GetActiveControl reported before the
        /// switch, so that control keeps keyboard focus. An unknown key throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void BringToFrontTab()
        {
            TabPage tabpage = null;
            switch (tabKind)
            {
                case TABKEY.CURSOR:
                    tabpage = tpCursor;
                    break;
                case TABKEY.CALC:
                    tabpage = tpCalc;
                    break;
                case TABKEY.MARKER:
                    tabpage = tpMarker;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (tabpage != this.SelectedTab)
            {
                var focusControl = CommonFunction.GetActiveControl();

                this.Enabled = false;
                this.SelectedTab = tabpage;
                this.Enabled = true;
                focusControl.Focus();
            }
        }

        /// <summary>
        /// Refreshes every cursor readout after the cursor moves. First the time-side readout is
        /// updated according to the time analysis type, then the frequency label and grid according
        /// to the frequency analysis type, and finally SyncGrid moves to the stored frequency.
        /// Under Spectrogram no time grid is filled; the time cursor's Y is copied into
        /// FreqGraphCursorFft instead, so an FFT sync follows the spectrogram cursor. AccRms is
        /// handled only in the GvAnalysis branch; under Analysis it reaches the default case and
        /// throws.
        /// </summary>
        public void UpdateCursorValues()
        {
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                switch (ChContext.Parameter.Analysis.TimeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                        this.UpdateCursorWave();
                        break;
                    case TimeAnalysisType.Level:
                        this.UpdateCursorLevel();
                        break;
                    case TimeAnalysisType.Spectrogram:
                        ChContext.Parameter.FreqGraphCursorFft = ChContext.Parameter.TimeGraphCursor.Y;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                //fixed graph value are update every time
                switch (ChContext.Parameter.Analysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.FFT:
                        this.UpdateCursorLabelFFT();
                        this.UpdateCursorGridFFT();
                        break;
                    case FreqAnalysisType.OCT:
                        this.UpdateCursorLabelOCT();
                        this.UpdateCursorGridOCT();
                        break;
                    case FreqAnalysisType.None:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // SyncGrid finds rows by parsing column 1 tooltips, and UpdateCursorGridFFT
                // rewrites those tooltips. The sync therefore has to run after the grid update.
                if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    this.SyncGrid(ChContext.Parameter.FreqGraphCursorFft);
                }
                else if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    this.SyncGrid(ChContext.Parameter.FreqGraphCursorOct);
                }
            }
            else
            {
                switch (ChContext.Parameter.GvAnalysis.TimeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                    case TimeAnalysisType.AccRms:
                        this.UpdateCursorWave();
                        break;
                    case TimeAnalysisType.Level:
                        this.UpdateCursorLevel();
                        break;
                    case TimeAnalysisType.Spectrogram:
                        ChContext.Parameter.FreqGraphCursorFft = ChContext.Parameter.TimeGraphCursor.Y;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                switch (ChContext.Parameter.GvAnalysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.FFT:
                        this.UpdateCursorLabelFFT();
                        this.UpdateCursorGridFFT();
                        break;
                    case FreqAnalysisType.OCT:
                        this.UpdateCursorLabelOCT();
                        this.UpdateCursorGridOCT();
                        break;
                    case FreqAnalysisType.None:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    this.SyncGrid(ChContext.Parameter.FreqGraphCursorFft);
                }
                else if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    this.SyncGrid(ChContext.Parameter.FreqGraphCursorOct);
                }
            }
        }


        /// <summary>
        /// Shows the linear cursor reading. Its Y is calibrated as From.Wave using the time-axis dB
        /// flag, X and the calibrated value are sent to the label listeners, and the cursor time
        /// grid gets the time in row 0 and the value in every later row. Returns without changes
        /// when CursorData has no value.
        /// </summary>
        private void UpdateCursorWave()
        {
            var data = ChContext.LinearCursorContext.CursorData;
            if (!data.HasValue)
            {
                System.Diagnostics.Debug.Write("ChContext.LinearCursorContext.CursorData null");
                return;
            }
            var value = ChContext.LinearCursorContext.CursorData.Value;

            bool isdb = ChContext.Parameter.Axis.IsTimeAxisDBDisplay;
            From from = From.Wave;
            // X is passed to new DateTime below, so it is a tick count. DatetimeToString formats
            // it together with BaseTime.
            long x = ChContext.Parameter.TimeGraphCursor.X;
            double y = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, value.Y);

            if (this.SetLabelX != null)
            {
                this.SetLabelX(x);
            }
            if (this.SetLabelZ != null)
            {
                this.SetLabelZ(y, isdb);
            }

            if (this.listGridCursor.TimeGrid.Rows.Count > 0)
            {
                for (int i = 0; i < this.listGridCursor.TimeGrid.Rows.Count; i++)
                {
                    if (i == 0)
                    {
                        var time = new DateTime(x);
                        this.listGridCursor.TimeGrid.Rows[i].Cells[3].Value = this.graphBase.DatetimeToString(ChContext.Parameter.BaseTime, time, false, false, true, false, false);
                        this.listGridCursor.TimeGrid.Rows[i].Cells[3].ToolTipText = this.graphBase.DatetimeToString(ChContext.Parameter.BaseTime, time, false, false, true, true, false);
                        this.listGridCursor.TimeGrid.Rows[i].Cells[5].ToolTipText = string.Empty;
                    }
                    else
                    {
                        if (isdb)
                        {
                            // The cell shows one decimal followed by literal dots and "dB"; the
                            // tooltip shows two decimals. Example, with "." as the decimal
                            // separator: 3.14159 shows as "3.1...dB" with the tooltip "3.14dB".
                            this.listGridCursor.TimeGrid.Rows[i].Cells[3].Value = y.ToString(@"0.0\.\.\.dB");
                            this.listGridCursor.TimeGrid.Rows[i].Cells[3].ToolTipText = y.ToString("0.00dB");
                            this.listGridCursor.TimeGrid.Rows[i].Cells[5].ToolTipText = "dB";
                        }
                        else
                        {
                            // When the time unit is hidden, plain numbers are shown. Otherwise the
                            // unit from GetConvertedUnitForGv is appended to both texts and also
                            // placed alone in the column 5 tooltip.
                            if (!ChContext.Parameter.TimeUnitVisible())
                            {
                                this.listGridCursor.TimeGrid.Rows[i].Cells[3].Value = y.ConvertExponentialForm(CONVERT_TYPE.TYPE_SIMPLE2);
                                this.listGridCursor.TimeGrid.Rows[i].Cells[3].ToolTipText = y.ConvertExponentialForm(CONVERT_TYPE.TYPE_DETAIL);
                                this.listGridCursor.TimeGrid.Rows[i].Cells[5].ToolTipText = string.Empty;
                            }
                            else
                            {
                                string label = Calibrator.GetConvertedUnitForGv(ChContext.Parameter, ChContext.Parameter.Axis.TimeAxisYUnit);

                                this.listGridCursor.TimeGrid.Rows[i].Cells[3].Value = y.ConvertExponentialForm(CONVERT_TYPE.TYPE_SIMPLE2) + label;
                                this.listGridCursor.TimeGrid.Rows[i].Cells[3].ToolTipText = y.ConvertExponentialForm(CONVERT_TYPE.TYPE_DETAIL) + label;
                                this.listGridCursor.TimeGrid.Rows[i].Cells[5].ToolTipText = label;
                            }
                        }
                    }
                    // BuildCursorGridTimeGrid creates these rows hidden. They are revealed here,
                    // once they hold a value.
                    this.listGridCursor.TimeGrid.Rows[i].Visible = true;
                }
            }

        }


        /// <summary>
        /// Same layout as UpdateCursorWave, but it reads the level cursor and calibrates as
        /// From.Level. Returns without changes when there is no cursor data.
        /// </summary>
        private void UpdateCursorLevel()
        {
            var data = ChContext.LevelCursorContext.CursorData;
            if (!data.HasValue)
            {
                return;
            }
            var value = ChContext.LevelCursorContext.CursorData.Value;

            bool isdb = ChContext.Parameter.Axis.IsTimeAxisDBDisplay;
            From from = From.Level;
            long x = ChContext.Parameter.TimeGraphCursor.X;
            double y = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, value.Y);

            if (this.SetLabelX != null)
            {
                this.SetLabelX(x);
            }
            if (this.SetLabelZ != null)
            {
                this.SetLabelZ(y, isdb);
            }

            if (this.listGridCursor.TimeGrid.Rows.Count > 0)
            {
                for (int i = 0; i < this.listGridCursor.TimeGrid.Rows.Count; i++)
                {
                    if (i == 0)
                    {
                        var time = new DateTime(x);
                        this.listGridCursor.TimeGrid.Rows[i].Cells[3].Value = this.graphBase.DatetimeToString(ChContext.Parameter.BaseTime, time, false, false, true, false, false);
                        this.listGridCursor.TimeGrid.Rows[i].Cells[3].ToolTipText = this.graphBase.DatetimeToString(ChContext.Parameter.BaseTime, time, false, false, true, true, false);
                        this.listGridCursor.TimeGrid.Rows[i].Cells[5].ToolTipText = string.Empty;
                    }
                    else
                    {
                        if (isdb)
                        {
                            this.listGridCursor.TimeGrid.Rows[i].Cells[3].Value = y.ToString(@"0.0\.\.\.dB");
                            this.listGridCursor.TimeGrid.Rows[i].Cells[3].ToolTipText = y.ToString("0.00dB");
                            this.listGridCursor.TimeGrid.Rows[i].Cells[5].ToolTipText = "dB";
                        }
                        else
                        {
                            if (!ChContext.Parameter.TimeUnitVisible())
                            {
                                this.listGridCursor.TimeGrid.Rows[i].Cells[3].Value = y.ConvertExponentialForm(CONVERT_TYPE.TYPE_SIMPLE2);
                                this.listGridCursor.TimeGrid.Rows[i].Cells[3].ToolTipText = y.ConvertExponentialForm(CONVERT_TYPE.TYPE_DETAIL);
                                this.listGridCursor.TimeGrid.Rows[i].Cells[5].ToolTipText = string.Empty;
                            }
                            else
                            {
                                string label = Calibrator.GetConvertedUnitForGv(ChContext.Parameter, ChContext.Parameter.Axis.TimeAxisYUnit);

                                this.listGridCursor.TimeGrid.Rows[i].Cells[3].Value = y.ConvertExponentialForm(CONVERT_TYPE.TYPE_SIMPLE2) + label;
                                this.listGridCursor.TimeGrid.Rows[i].Cells[3].ToolTipText = y.ConvertExponentialForm(CONVERT_TYPE.TYPE_DETAIL) + label;
                                this.listGridCursor.TimeGrid.Rows[i].Cells[5].ToolTipText = label;
                            }
                        }
                    }
                    this.listGridCursor.TimeGrid.Rows[i].Visible = true;
                }
            }

        }

        /// <summary>
        /// Finds the octave value at activeOctaveHz. Only while the time analysis is Spectrogram
        /// does it send the cursor time, the band frequency and the calibrated level to the label
        /// listeners. data is Bar followed by Line; the code reads data[0] and data[1] as the two
        /// summary values and band i as data[i + 2], which needs Bar to hold two points.
        /// </summary>
        public void UpdateCursorLabelOCT()
        {
            if (ChContext.FreqOctCursorContext.Freq == null || ChContext.FreqOctCursorContext.Bar == null)
            {
                System.Diagnostics.Debug.Write("ChContext.FreqOctCursorContext.Freq or ChContext.FreqOctCursorContext.Bar is null");
                return;
            }
            FPoint[] data = ChContext.FreqOctCursorContext.Bar.Concat(ChContext.FreqOctCursorContext.Line).ToArray();
            bool isdb = ChContext.Parameter.Axis.IsTimeAxisDBDisplay;
            From from = From.Level;
            var x = data[0].X;
            double frm_f = 0;
            double frm_y = 0;

            if (activeOctaveHz == -2.5)
            {
                frm_f = -2.5;
                frm_y = data[0].Y;
            }
            else if (activeOctaveHz == -1)
            {
                frm_f = -1;
                frm_y = data[1].Y;
            }
            else
            {
                var freq = ChContext.FreqOctCursorContext.Freq;

                // A frequency at or above the last band picks the last band. Otherwise the code
                // takes the band just below the first band frequency greater than activeOctaveHz,
                // clamped to band 0. Example with bands 31.5, 63 and 125: 80 picks 63 and data[3],
                // 63 itself also picks 63, 20 picks 31.5 and data[2], and 200 picks 125 and
                // data[4].
                if (freq.Last() <= activeOctaveHz)
                {
                    var idx = freq.Length - 1;

                    frm_f = freq[idx];
                    frm_y = data[idx + 2].Y;
                }
                else
                {
                    var idxs = freq.Select((f, i) => new Tuple<double, int>(f, i));

                    var foundData = idxs.First(f => f.Item1 > activeOctaveHz);
                    var idx = foundData.Item2 - 1;
                    // error handling
                    if (idx < 0)
                    {
                        idx = 0;
                    }
                    frm_f = freq[idx];
                    frm_y = data[idx + 2].Y;
                }
            }

            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                if (ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                {
                    // Before the labels are raised, the level is calibrated as From.Level using
                    // the time-axis dB flag.
                    frm_y = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, frm_y);

                    if (this.SetLabelX != null)
                    {
                        this.SetLabelX(ChContext.Parameter.TimeGraphCursor.X);
                    }
                    if (this.SetLabelY != null)
                    {
                        this.SetLabelY(frm_f);
                    }
                    if (this.SetLabelZ != null)
                    {
                        this.SetLabelZ(frm_y, isdb);
                    }
                }
            }
            else
            {
                if (ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                {
                    frm_y = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, frm_y);

                    if (this.SetLabelX != null)
                    {
                        this.SetLabelX(ChContext.Parameter.TimeGraphCursor.X);
                    }
                    if (this.SetLabelY != null)
                    {
                        this.SetLabelY(frm_f);
                    }
                    if (this.SetLabelZ != null)
                    {
                        this.SetLabelZ(frm_y, isdb);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the calibrated level of each data point into the cursor frequency grid row with
        /// the same index and reveals that row. Nothing is written unless the grid has at least one
        /// row and no more rows than there are data points. The unit is "dB" in dB mode, empty when
        /// the frequency unit is hidden, and the converted time-axis unit otherwise.
        /// </summary>
        private void UpdateCursorGridOCT()
        {
            if (ChContext.FreqOctCursorContext.Bar == null)
            {
                System.Diagnostics.Debug.Write("ChContext.FreqOctCursorContext.Bar is null");
                return;
            }

            FPoint[] data = ChContext.FreqOctCursorContext.Bar.Concat(ChContext.FreqOctCursorContext.Line).ToArray();
            bool isdb = ChContext.Parameter.Axis.IsFreqAxisDBDisplay;
            string yUnit = Calibrator.GetConvertedUnitForGv(ChContext.Parameter, ChContext.Parameter.Axis.TimeAxisYUnit);
            if (isdb)
            {
                yUnit = "dB";
            }
            else
            {
                if (!ChContext.Parameter.FreqUnitVisible())
                {
                    yUnit = string.Empty;
                }
            }
            // The POA flag is taken from whichever analysis settings are active.
            var posAveValue = !ChContext.Parameter.GvAnalysis.IsEnabled ? ChContext.Parameter.Analysis.IsPOA : ChContext.Parameter.GvAnalysis.IsPOA;

            From from = From.Level;
            if (listGridCursor.FreqGrid.Rows.Count > 0 && listGridCursor.FreqGrid.Rows.Count <= data.Length)
            {

                for (int i = 0; i < listGridCursor.FreqGrid.Rows.Count; i++)
                {
                    var value = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, data[i].Y);
                    listGridCursor.FreqGrid[3, i].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + yUnit;
                    listGridCursor.FreqGrid[3, i].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + yUnit;
                    listGridCursor.FreqGrid[5, i].ToolTipText = yUnit;
                    listGridCursor.FreqGrid.Rows[i].Visible = true;
                }
                // While POA is off, row 1 is forced unticked, locked and greyed, and its value is
                // replaced by " ---.-". The locked cell is then skipped by both the check-all
                // toggle and the header glyph logic.
                if (!posAveValue)
                {
                    ChContext.Parameter.BandLineVisibles[1] = false;
                    listGridCursor.FreqGrid[0, 1].Value = false;
                    listGridCursor.FreqGrid[0, 1].ReadOnly = true;
                    listGridCursor.FreqGrid[0, 1].Style.BackColor = System.Drawing.Color.Gray;
                    listGridCursor.FreqGrid[0, 1].Style.SelectionBackColor = System.Drawing.Color.Gray;
                    listGridCursor.FreqGrid[2, 1].Style.BackColor = System.Drawing.Color.White;
                    listGridCursor.FreqGrid[2, 1].Style.SelectionBackColor = System.Drawing.SystemColors.Highlight;
                    listGridCursor.FreqGrid[3, 1].Value = " ---.-";
                    listGridCursor.FreqGrid[3, 1].ToolTipText = "";
                    listGridCursor.FreqGrid[5, 1].ToolTipText = "";
                }
            }
        }

        /// <summary>
        /// Picks the FFT point under the time cursor's Y. The AP and POA centre constants pick
        /// data[0] and data[1]. A Y at or above the last bin picks the last bin. Otherwise the
        /// nearest bin found by SearchApproximateValue is used. Bin i is read from data[i + 2].
        /// When Freq is null and Y matches neither constant, both the frequency and the value stay
        /// 0. Labels are raised only under Spectrogram.
        /// </summary>
        private void UpdateCursorLabelFFT()
        {
            if (ChContext.FreqFFTCursorContext.Bar == null)
            {
                System.Diagnostics.Debug.Write("ChContext.FreqFFTCursorContext.Bar is null");
                return;
            }
            FPoint[] data = ChContext.FreqFFTCursorContext.Bar.Concat(ChContext.FreqFFTCursorContext.Line).ToArray();
            bool isdb = ChContext.Parameter.Axis.IsFreqAxisDBDisplay;
            From from = From.FFT;

            var x = data[0].X;
            double frm_f = 0;
            double frm_y = 0;
            double max_y_ave = 0;
            double min_y_ave_limitavemode = 0;
            double min_y_ave_peakave = 0;
            double min_y_ave_logave = 0;
            double min_y_ave_energyave = 0;

            if (ChContext.Parameter.TimeGraphCursor.Y == m_GraphBase.AP_XVALUE_CENTER)
            {
                frm_f = m_GraphBase.AP_XVALUE_CENTER;
                frm_y = data[0].Y;
                max_y_ave = 0;
                min_y_ave_limitavemode = 0;
                min_y_ave_peakave = 0;
                min_y_ave_logave = 0;
                min_y_ave_energyave = 0;
            }
            else if (ChContext.Parameter.TimeGraphCursor.Y == m_GraphBase.POA_XVALUE_CENTER)
            {
                frm_f = m_GraphBase.POA_XVALUE_CENTER;
                frm_y = data[1].Y;
                max_y_ave = 0;
                min_y_ave_limitavemode = 0;
                min_y_ave_peakave = 0;
                min_y_ave_logave = 0;
                min_y_ave_energyave = 0;
            }
            else if (ChContext.FreqFFTCursorContext.Freq != null)
            {
                var freq = ChContext.FreqFFTCursorContext.Freq;
                if (freq.Last() <= ChContext.Parameter.TimeGraphCursor.Y)
                {
                    var idx = freq.Length - 1;

                    frm_f = freq[idx];
                    frm_y = data[idx + 2].Y;
                    max_y_ave = 0;
                    min_y_ave_limitavemode = 0;
                    min_y_ave_peakave = 0;
                    min_y_ave_logave = 0;
                    min_y_ave_energyave = 0;
                }
                else
                {
                    var approximateValue = 0.0;
                    // SearchApproximateValue writes its result into approximateValue by ref. The
                    // lookup that follows compares that result by exact equality, so it must be
                    // one of the freq entries or First throws InvalidOperationException.
                    Functions.SearchApproximateValue(freq, ChContext.Parameter.TimeGraphCursor.Y, ref approximateValue);
                    var idxs = freq.Select((f, i) => new Tuple<double, int>(f, i));


                    var foundData = idxs.First(f => f.Item1 == approximateValue);
                    var idx = foundData.Item2;
                    if (idx < 0)
                    {
                        idx = 0;
                    }
                    frm_f = freq[idx];
                    frm_y = data[idx + 2].Y;
                    max_y_ave = 0;
                    min_y_ave_limitavemode = 0;
                    min_y_ave_peakave = 0;
                    min_y_ave_logave = 0;
                    min_y_ave_energyave = 0;
                }
            }
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                if (ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                {
                    frm_y = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, frm_y);
                    max_y_ave = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, max_y_ave);
                    min_y_ave_limitavemode = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, min_y_ave_limitavemode);
                    min_y_ave_peakave = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, min_y_ave_peakave);
                    min_y_ave_logave = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, min_y_ave_logave);
                    min_y_ave_energyave = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, min_y_ave_energyave);

                    if (this.SetLabelX != null)
                    {
                        this.SetLabelX(ChContext.Parameter.TimeGraphCursor.X);
                    }
                    if (this.SetLabelY != null)
                    {
                        this.SetLabelY(frm_f);
                    }
                    if (this.SetLabelZ != null)
                    {
                        this.SetLabelZ(frm_y, isdb);
                    }
                }
            }
            else
            {
                if (ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                {
                    frm_y = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, frm_y);
                    max_y_ave = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, max_y_ave);
                    min_y_ave_limitavemode = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, min_y_ave_limitavemode);
                    min_y_ave_peakave = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, min_y_ave_peakave);
                    min_y_ave_logave = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, min_y_ave_logave);
                    min_y_ave_energyave = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, min_y_ave_energyave);

                    if (this.SetLabelX != null)
                    {
                        this.SetLabelX(ChContext.Parameter.TimeGraphCursor.X);
                    }
                    if (this.SetLabelY != null)
                    {
                        this.SetLabelY(frm_f);
                    }
                    if (this.SetLabelZ != null)
                    {
                        this.SetLabelZ(frm_y, isdb);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the FFT cursor grid. Rows 0 and 1 take the two Bar points and are labelled OA and
        /// POA. The following rows take up to 20 spectrum points in order of falling amplitude, and
        /// each row is relabelled with its own frequency. Example: the strongest line at 12.3456 Hz
        /// lands in row 2 as "12.346...Hz" with the tooltip "12.345600Hz". GetGridRowIndex and
        /// DgvSelectedChanged later parse that tooltip back into a number.
        /// </summary>
        private void UpdateCursorGridFFT()
        {
            if (ChContext.FreqFFTCursorContext.Bar == null)
            {
                System.Diagnostics.Debug.Write("ChContext.FreqFFTCursorContext.Bar is null");
                return;
            }
            // Only the 20 largest values are kept, matching the 20 peak rows that
            // BuildCursorGridFFT creates. OrderByDescending is stable, so equal amplitudes keep
            // their spectrum order.
            var dataTakeLine = ChContext.FreqFFTCursorContext.Line.OrderByDescending(x=>x.Y).Take(20);
            FPoint[] data = ChContext.FreqFFTCursorContext.Bar.Concat(dataTakeLine).ToArray();
            bool isdb = ChContext.Parameter.Axis.IsFreqAxisDBDisplay;
            string yUnit = Calibrator.GetConvertedUnitForGv(ChContext.Parameter, Calibrator.GetYUnit(ChContext.Parameter, isdb, false));
            if (isdb)
            {
                yUnit = "dB";
            }
            else
            {
                if (!ChContext.Parameter.FreqUnitVisible())
                {
                    yUnit = string.Empty;
                }
            }
            var posAveValue = !ChContext.Parameter.GvAnalysis.IsEnabled ? ChContext.Parameter.Analysis.IsPOA : ChContext.Parameter.GvAnalysis.IsPOA;
            From from = From.FFT;

            if (listGridCursor.FreqGrid.Rows.Count > 0)
            {

                for (int i = 0; i < data.Length; i++)
                {
                    if (listGridCursor.FreqGrid.RowCount > i)
                    {
                        // Row i takes data[i]. Rows beyond the grid's count are skipped. With
                        // fewer than 20 spectrum points, the remaining peak rows are not revealed
                        // by this call.
                        var value = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isdb, data[i].Y);
                        listGridCursor.FreqGrid[3, i].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + yUnit;
                        listGridCursor.FreqGrid[3, i].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + yUnit;
                        listGridCursor.FreqGrid[5, i].ToolTipText = yUnit;
                        //Name Change
                        if (i == 0)
                        {
                            listGridCursor.FreqGrid[1, i].Value = "OA";
                            listGridCursor.FreqGrid[1, i].ToolTipText = "OA";

                        }
                        else if (i == 1)
                        {
                            listGridCursor.FreqGrid[1, i].Value = "POA";
                            listGridCursor.FreqGrid[1, i].ToolTipText = "POA";
                        }
                        else
                        {
                            listGridCursor.FreqGrid[1, i].Value = data[i].X.ToString(@"0.000\.\.\.Hz");
                            listGridCursor.FreqGrid[1, i].ToolTipText = data[i].X.ToString("0.000000Hz");
                        }

                        listGridCursor.FreqGrid.Rows[i].Visible = true;
                    }

                }
                // While POA is off, the POA row keeps its label but shows " ---.-" and has no
                // tooltip.
                if (!posAveValue)
                {
                    listGridCursor.FreqGrid[3, 1].Value = " ---.-";
                    listGridCursor.FreqGrid[3, 1].ToolTipText = "";
                    listGridCursor.FreqGrid[5, 1].ToolTipText = "";
                }
            }
        }

        /// <summary>
        /// Rebuilds the cursor grids for the current analysis types. The SelectionChanged handlers
        /// of both grids are detached while rows are cleared and added, so the rebuild cannot run
        /// DgvSelectedChanged and overwrite the stored frequency cursor. They are reattached before
        /// the optional selection of the first row.
        /// </summary>
        public void BuildCursorGrid()
        {
            listGridCursor.SelectionChangedFreqGrid -= this.listGridCursor_SelectionChangedFreqGrid;
            listGridCalc.SelectionChangedFreqGrid -= this.listGridCalc_SelectionChangedFreqGrid;
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                // Tag records the time analysis type the rows were built for. The octave builders
                // copy Series between the two grids only when both grids carry an equal Tag.
                listGridCursor.FreqGrid.Tag = ChContext.Parameter.Analysis.TimeAnalysisType;
                // The time rows are cleared before the type switch, so Spectrogram leaves the time
                // grid empty.
                listGridCursor.TimeGrid.Rows.Clear();
                switch (ChContext.Parameter.Analysis.TimeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                        this.BuildCursorGridTimeGrid();
                        break;
                    case TimeAnalysisType.Level:
                        this.BuildCursorGridTimeGrid();
                        break;
                    case TimeAnalysisType.Spectrogram:
                        break;
                }

                // The frequency rows are cleared; when there is no frequency analysis, none are
                // added back.
                listGridCursor.FreqGrid.Rows.Clear();
                switch (ChContext.Parameter.Analysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.OCT:
                        this.BuildCursorGridOCT();
                        break;
                    case FreqAnalysisType.FFT:
                        this.BuildCursorGridFFT();
                        break;
                }
            }
            else
            {
                listGridCursor.FreqGrid.Tag = ChContext.Parameter.GvAnalysis.TimeAnalysisType;
                listGridCursor.TimeGrid.Rows.Clear();
                switch (ChContext.Parameter.GvAnalysis.TimeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                    case TimeAnalysisType.AccRms:
                        this.BuildCursorGridTimeGrid();
                        break;
                    case TimeAnalysisType.Level:
                        this.BuildCursorGridTimeGrid();
                        break;
                }

                listGridCursor.FreqGrid.Rows.Clear();
                switch (ChContext.Parameter.GvAnalysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.OCT:
                        this.BuildCursorGridOCT();
                        break;
                    case FreqAnalysisType.FFT:
                        this.BuildCursorGridFFT();
                        break;
                }
            }
            var rows = listGridCursor.FreqGrid.Rows.Cast<DataGridViewRow>().ToArray();
            if (rows.Length != ChContext.Parameter.BandLineVisibles.Count)
            {
                ChContext.Parameter.BandLineVisibles.Clear();
                // When the stored visibility list does not match the new row count, it is reset so
                // that only row 0 is ticked. Example: 12 rows and 10 stored flags give true
                // followed by 11 false.
                ChContext.Parameter.BandLineVisibles.AddRange(Enumerable.Range(0, rows.Length).Select(i => i == 0));
            }
            // GUI側の列数に合わせる
            ChContext.Parameter.BandLineVisibles.RemoveRange(rows.Length, ChContext.Parameter.BandLineVisibles.Count - rows.Length);

            // The stored flags are then written into the checkbox column, one row at a time.
            ChContext.Parameter.BandLineVisibles
                .ToMaybe()
                .On(x =>
                {
                    for (int i = 0; i < ChContext.Parameter.BandLineVisibles.Count; i++)
                    {
                        rows[i].Cells[0].Value = ChContext.Parameter.BandLineVisibles[i];
                    }
                });

            listGridCursor.SelectionChangedFreqGrid += this.listGridCursor_SelectionChangedFreqGrid;
            listGridCalc.SelectionChangedFreqGrid += this.listGridCalc_SelectionChangedFreqGrid;

            //force first select 
            if (isRefreshSelect(false))
            {
                // The first row is selected only when isRefreshSelect allows it. Since that needs
                // octave analysis, the row selected is the AP row.
                listGridCursor.FreqGrid.Rows[0].Selected = true;
            }
        }

        /// <summary>
        /// Creates 22 hidden rows: OA, POA and 20 unlabelled peak rows, which UpdateCursorGridFFT
        /// labels and reveals. The checkbox and colour columns are hidden, and no Series is placed
        /// in column 4. Column 3 is headed INST.
        /// </summary>
        private void BuildCursorGridFFT()
        {
            DataGridViewRow row = listGridCursor.FreqGrid.Rows[listGridCursor.FreqGrid.Rows.Add()];
            DataGridViewRow row2 = listGridCursor.FreqGrid.Rows[listGridCursor.FreqGrid.Rows.Add()];
            row.Cells[1].Value = row2.Cells[1].ToolTipText = "OA";
            row.Visible = false;
            row2.Cells[1].Value = row2.Cells[1].ToolTipText = "POA";
            row2.Visible = false;
            for (int i = 0; i < 20; i++)
            {
                DataGridViewRow rowAdd = listGridCursor.FreqGrid.Rows[listGridCursor.FreqGrid.Rows.Add()];
                rowAdd.Visible = false;
            }
            listGridCursor.FreqGrid.Columns[3].HeaderText = "INST";
            listGridCursor.FreqGrid.Columns[0].Visible = false;
            listGridCursor.FreqGrid.Columns[2].Visible = false;
        }

        /// <summary>
        /// Creates hidden rows for AP, POA and each octave band frequency. Column 4 gets the
        /// matching Series, and column 2 a colour swatch: RoyalBlue, Salmon, then GetLineColor for
        /// each band. FreqOctCursorContext.Freq must be non-null. Band labels are the frequency
        /// followed by "Hz", for example "125Hz", which GetGridRowIndex parses back.
        /// </summary>
        private void BuildCursorGridOCT()
        {
            DataGridViewRow row = listGridCursor.FreqGrid.Rows[listGridCursor.FreqGrid.Rows.Add()];
            DataGridViewRow row2 = listGridCursor.FreqGrid.Rows[listGridCursor.FreqGrid.Rows.Add()];
            // OctSeries may be empty. The rows then carry no Series, and DgvCellValueChanged
            // returns early for them.
            row.Cells[4].Value = OctSeries.Count > 0 ? OctSeries[0] : null;
            row.Cells[2].Style.BackColor = System.Drawing.Color.RoyalBlue;
            row.Cells[2].Style.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            row.Cells[1].Value = row.Cells[1].ToolTipText = "AP";
            row.Visible = false;
            row2.Cells[4].Value = OctSeries.Count > 0 ? OctSeries[1] : null;
            row2.Cells[2].Style.BackColor = System.Drawing.Color.Salmon;
            row2.Cells[2].Style.SelectionBackColor = System.Drawing.Color.Salmon;
            row2.Cells[1].Value = row2.Cells[1].ToolTipText = "POA";
            row2.Visible = false;

            double[] freq = ChContext.FreqOctCursorContext.Freq;

            for (int i = 0; i < freq.Length; i++)
            {
                DataGridViewRow row3 = listGridCursor.FreqGrid.Rows[listGridCursor.FreqGrid.Rows.Add()];
                row3.Cells[4].Value = OctSeries.Count > 0 ? OctSeries[i + 2] : null;
                row3.Cells[2].Style.BackColor = m_GraphBase.GetLineColor(freq[i]);
                // The swatch uses the same colour for selection, so selecting a row does not
                // change its swatch.
                row3.Cells[2].Style.SelectionBackColor = row3.Cells[2].Style.BackColor;
                row3.Cells[1].Value = row3.Cells[1].ToolTipText = freq[i].ToString() + "Hz";
                row3.Visible = false;
            }
            // The checkbox and colour columns appear only under Spectrogram, which is the only
            // mode in which DgvCellValueChanged acts on the checkboxes.
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                listGridCursor.FreqGrid.Columns[3].HeaderText = "Lp";
                listGridCursor.FreqGrid.Columns[0].Visible = ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;
                listGridCursor.FreqGrid.Columns[2].Visible = ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;
            }
            else
            {
                // Under GvAnalysis the value header comes from a resource key instead of the fixed
                // "Lp".
                listGridCursor.FreqGrid.Columns[3].HeaderText = m_xml.GetXMLString("RESOURCE_BASIC_GVINST", VenusSettingData.GetInstance().IsJapanease);
                listGridCursor.FreqGrid.Columns[0].Visible = ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;
                listGridCursor.FreqGrid.Columns[2].Visible = ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;
            }

            // When both grids were built for the same time analysis type, each calc row takes the
            // Series reference of the cursor row with the same index. The copy stops at the end of
            // the shorter grid.
            if (listGridCursor.FreqGrid.Tag != null
                && listGridCalc.FreqGrid.Tag != null
                && listGridCursor.FreqGrid.Tag.Equals(listGridCalc.FreqGrid.Tag)
                )
            {
                foreach (DataGridViewRow row4 in listGridCursor.FreqGrid.Rows)
                {
                    if (row4.Index >= listGridCalc.FreqGrid.Rows.Count)
                    {
                        break;
                    }
                    listGridCalc.FreqGrid.Rows[row4.Index].Cells[4].Value = row4.Cells[4].Value;
                }
            }
        }

        /// <summary>
        /// Creates two hidden rows, time and value, in the order that UpdateCursorWave and
        /// UpdateCursorLevel fill them. The checkbox and colour columns are hidden.
        /// </summary>
        private void BuildCursorGridTimeGrid()
        {
            bool IsJapanease = VenusSettingData.GetInstance().IsJapanease;
            listGridCursor.TimeGrid.Columns[0].Visible = false;
            listGridCursor.TimeGrid.Columns[2].Visible = false;

            DataGridViewRow row0 = listGridCursor.TimeGrid.Rows[listGridCursor.TimeGrid.Rows.Add()];
            row0.Cells[1].Value = m_xml.GetXMLString("CursorgridItem_Time", IsJapanease); 
            row0.Cells[1].ToolTipText = m_xml.GetXMLString("CursorgridItem_Time", IsJapanease);
            row0.Visible = false;

            DataGridViewRow row1 = listGridCursor.TimeGrid.Rows[listGridCursor.TimeGrid.Rows.Add()];
            row1.Cells[1].Value = m_xml.GetXMLString("CursorgridItem_Value", IsJapanease);
            row1.Cells[1].ToolTipText = m_xml.GetXMLString("CursorgridItem_Value", IsJapanease);
            row1.Visible = false;
        }

        /// <summary>
        /// Heads the calc value column with the selected statistic. For octave analysis it uses the
        /// StatsTypeOct label from the resource table together with the application's time rate.
        /// For FFT it uses the entry at index StatsTypeFft of the RESOURCE_0613 value list. With no
        /// frequency analysis the header is left unchanged.
        /// </summary>
        public void SetCalcListHeaderText()
        {
            int type = 0;

            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                switch (ChContext.Parameter.Analysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.OCT:
                        type = (int)ChContext.Parameter.StatsTypeOct;
                        this.listGridCalc.FreqGrid.Columns[3].HeaderText = VenusCommon.Project.ResourceControl.RESOURCE_0612.GetLabel(type, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.GetTimeRate());
                        break;
                    case FreqAnalysisType.FFT:
                        type = (int)ChContext.Parameter.StatsTypeFft;
                        this.listGridCalc.FreqGrid.Columns[3].HeaderText = VenusCommon.Project.ResourceControl.Instance.GetValueList(typeof(VenusCommon.Project.ResourceControl.RESOURCE_0613.PARAMETER)).ToArray()[type].Value;
                        break;
                }
            }
            else
            {
                switch (ChContext.Parameter.GvAnalysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.OCT:
                        type = ChContext.Parameter.ConvertCalcTypeOctToComboValue(ChContext.Parameter.StatsTypeOct) + 1;//to match with GraphValueList
                        this.listGridCalc.FreqGrid.Columns[3].HeaderText = VenusCommon.Project.ResourceControl.RESOURCE_0612_GV.GetLabel(type, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.GetTimeRate());
                        break;
                    case FreqAnalysisType.FFT:
                        type = (int)ChContext.Parameter.StatsTypeFft;
                        this.listGridCalc.FreqGrid.Columns[3].HeaderText = VenusCommon.Project.ResourceControl.Instance.GetValueList(typeof(VenusCommon.Project.ResourceControl.RESOURCE_0613.PARAMETER)).ToArray()[type].Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Refreshes the calc tab for the current range. A zero range clears both grids. Otherwise
        /// empty grids are rebuilt first, the time statistics and frequency values are written
        /// according to the analysis types, and SyncGrid then reselects the row for the stored
        /// frequency cursor. Analysis types that are not listed throw ArgumentOutOfRangeException.
        /// </summary>
        public void UpdateCalcValues()
        {
            bool isZero = ChContext.Parameter.TimeGraphCalcRange.IsZero;
            if (isZero)
            {
                this.ClearCalcGrid();
            }
            else
            {
                // BuildCalcGrid rebuilds both grids, so either emptiness check can trigger a full
                // rebuild.
                if (listGridCalc.TimeGrid.Rows.Count == 0)
                {
                    this.BuildCalcGrid();
                }
                if (listGridCalc.FreqGrid.Rows.Count == 0)
                {
                    this.BuildCalcGrid();
                }
                if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    switch (ChContext.Parameter.Analysis.TimeAnalysisType)
                    {
                        case TimeAnalysisType.Wave:
                            this.UpdateCalcGridWave();
                            break;
                        case TimeAnalysisType.Level:
                            this.UpdateCalcGridLevel();
                            break;
                        case TimeAnalysisType.Spectrogram:
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    switch (ChContext.Parameter.Analysis.FreqAnalysisType)
                    {
                        case FreqAnalysisType.None:
                            break;
                        case FreqAnalysisType.FFT:
                            this.UpdateCalcGridFFT();
                            break;
                        case FreqAnalysisType.OCT:
                            this.UpdateCalcGridOCT();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                else
                {
                    switch (ChContext.Parameter.GvAnalysis.TimeAnalysisType)
                    {
                        case TimeAnalysisType.Wave:
                            this.UpdateCalcGridGvWave();
                            break;
                        case TimeAnalysisType.AccRms:
                            this.UpdateCalcGridAccRms();
                            break;
                        case TimeAnalysisType.Level:
                            this.UpdateCalcGridGvLevel();
                            break;
                        case TimeAnalysisType.Spectrogram:
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    switch (ChContext.Parameter.GvAnalysis.FreqAnalysisType)
                    {
                        case FreqAnalysisType.None:
                            break;
                        case FreqAnalysisType.FFT:
                            this.UpdateCalcGridFFT();
                            break;
                        case FreqAnalysisType.OCT:
                            this.UpdateCalcGridOCT();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }

            if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                this.SyncGrid(ChContext.Parameter.FreqGraphCursorFft);
            }
            else if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
            {
                this.SyncGrid(ChContext.Parameter.FreqGraphCursorOct);
            }

            // Update repaints the invalidated areas of the calc grid immediately rather than
            // waiting for the next paint cycle.
            listGridCalc.Update();
        }

        /// <summary>
        /// Fills the nine rows of BuildCalcGridWave by fixed index: start and end of the range, the
        /// maximum and its time, the minimum and its time, the average, the variance, and the RMS.
        /// Values pass through GetCalibrationValueWidhConvertdB as From.Wave with the time-axis dB
        /// flag. A NaN maximum means there is no result, and the grid is left unchanged.
        /// </summary>
        private void UpdateCalcGridWave()
        {
            bool isdb = ChContext.Parameter.Axis.IsTimeAxisDBDisplay;
            bool posAveValue = ChContext.Parameter.Analysis.IsPOA;

            // Unlike the GV methods, this uses the raw axis unit, with no conversion and no
            // visibility check.
            var yUnit = ChContext.Parameter.Axis.TimeAxisYUnit.Trim();
            if (isdb)
            {
                yUnit = "dB";
            }

            var basetime = ChContext.Parameter.BaseTime;

            // The range bounds are tick counts, like the cursor X.
            var startTime = new DateTime(ChContext.Parameter.TimeGraphCalcRange.Start);
            var endTime = new DateTime(ChContext.Parameter.TimeGraphCalcRange.End);
            if (double.IsNaN(ChContext.LinearCalcContext.Max))
            {
                System.Diagnostics.Debug.Write("ChContext.LinearCalcContext.Max is NaN");
                return;
            }

            this.listGridCalc.TimeGrid.Rows[0].Cells[3].Value = this.m_GraphBase.DatetimeToString(basetime, startTime, false, false, true, false, false);
            this.listGridCalc.TimeGrid.Rows[0].Cells[3].ToolTipText = this.m_GraphBase.DatetimeToString(basetime, startTime, false, false, true, true, false);
            this.listGridCalc.TimeGrid.Rows[0].Cells[5].ToolTipText = string.Empty;
            this.listGridCalc.TimeGrid.Rows[0].Visible = true;
            this.listGridCalc.TimeGrid.Rows[1].Cells[3].Value = this.m_GraphBase.DatetimeToString(basetime, endTime, false, false, true, false, false);
            this.listGridCalc.TimeGrid.Rows[1].Cells[3].ToolTipText = this.m_GraphBase.DatetimeToString(basetime, endTime, false, false, true, true, false);
            this.listGridCalc.TimeGrid.Rows[1].Cells[5].ToolTipText = string.Empty;
            this.listGridCalc.TimeGrid.Rows[1].Visible = true;

            // Calc statistics use GetCalibrationValueWidhConvertdB, while the cursor readouts use
            // GetCalibrationValue.
            var value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Max);
            this.listGridCalc.TimeGrid.Rows[2].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + yUnit;
            this.listGridCalc.TimeGrid.Rows[2].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + yUnit;
            this.listGridCalc.TimeGrid.Rows[2].Cells[5].ToolTipText = yUnit;
            this.listGridCalc.TimeGrid.Rows[2].Visible = true;
            this.listGridCalc.TimeGrid.Rows[3].Cells[3].Value = this.m_GraphBase.DatetimeToString(basetime, ChContext.LinearCalcContext.TimeOfMax, false, false, true, false, false);
            this.listGridCalc.TimeGrid.Rows[3].Cells[3].ToolTipText = this.m_GraphBase.DatetimeToString(basetime, ChContext.LinearCalcContext.TimeOfMax, false, false, true, true, false);
            this.listGridCalc.TimeGrid.Rows[3].Cells[5].ToolTipText = string.Empty;
            this.listGridCalc.TimeGrid.Rows[3].Visible = true;

            value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Min);
            this.listGridCalc.TimeGrid.Rows[4].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + yUnit;
            this.listGridCalc.TimeGrid.Rows[4].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + yUnit;
            this.listGridCalc.TimeGrid.Rows[4].Cells[5].ToolTipText = yUnit;
            this.listGridCalc.TimeGrid.Rows[4].Visible = true;
            this.listGridCalc.TimeGrid.Rows[5].Cells[3].Value = this.m_GraphBase.DatetimeToString(basetime, ChContext.LinearCalcContext.TimeOfMin, false, false, true, false, false);
            this.listGridCalc.TimeGrid.Rows[5].Cells[3].ToolTipText = this.m_GraphBase.DatetimeToString(basetime, ChContext.LinearCalcContext.TimeOfMin, false, false, true, true, false);
            this.listGridCalc.TimeGrid.Rows[5].Cells[5].ToolTipText = string.Empty;
            this.listGridCalc.TimeGrid.Rows[5].Visible = true;

            value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Ave);
            this.listGridCalc.TimeGrid.Rows[6].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + yUnit;
            this.listGridCalc.TimeGrid.Rows[6].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + yUnit;
            this.listGridCalc.TimeGrid.Rows[6].Cells[5].ToolTipText = yUnit;
            this.listGridCalc.TimeGrid.Rows[6].Visible = true;

            // The variance is passed through its square root, so calibration is applied to a
            // first-power value. Outside dB mode the result is squared back and "^2" is appended
            // to the unit. Example: a variance of 4 gives 2, which is calibrated to c and shown as
            // c squared; in dB mode the calibrated root is shown as it is.
            double val = Math.Sqrt(ChContext.LinearCalcContext.Variance);
            value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, val);
            string unit = yUnit;
            if (!isdb)
            {
                value = Math.Pow(value, 2);
                unit += "^2";
            }
            this.listGridCalc.TimeGrid.Rows[7].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + unit;
            this.listGridCalc.TimeGrid.Rows[7].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + unit;
            this.listGridCalc.TimeGrid.Rows[7].Cells[5].ToolTipText = unit;
            this.listGridCalc.TimeGrid.Rows[7].Visible = true;

            value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Rms);
            this.listGridCalc.TimeGrid.Rows[8].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + yUnit;
            this.listGridCalc.TimeGrid.Rows[8].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + yUnit;
            this.listGridCalc.TimeGrid.Rows[8].Cells[5].ToolTipText = yUnit;
            this.listGridCalc.TimeGrid.Rows[8].Visible = true;
        }

        /// <summary>
        /// Fills the GV wave rows in the order BuildCalcGridGvWave created them, using a running
        /// index. The order is start, end and RMS; then, depending on Dimensional, three rows for
        /// Acc (crest factor, MTVV, VDV), one for Vel (PPV) or two otherwise (zero-to-peak,
        /// peak-to-peak); then max, max time, min, min time, average and variance. The two methods
        /// must branch on Dimensional the same way, or values land in the wrong rows.
        /// </summary>
        private void UpdateCalcGridGvWave()
        {
            //first refresh
            #region refresh_Gridces

            bool IsJapanease = VenusSettingData.GetInstance().IsJapanease;
            bool isdb = ChContext.Parameter.Axis.IsTimeAxisDBDisplay;
            bool posAveValue = ChContext.Parameter.GvAnalysis.IsPOA;

            // The frequency-style unit label comes from a resource key and is used only for the
            // VDV row. It becomes "dB" or empty under the same rules as the time label.
            string unitLabelFreq = m_xml.GetXMLString("RESOURCE_BASIC_MMS175", IsJapanease);
            string unitLabelTime = Calibrator.GetConvertedUnitForGv(ChContext.Parameter, ChContext.Parameter.Axis.TimeAxisYUnit.Trim());

            if (isdb)
            {
                unitLabelTime = "dB";
                unitLabelFreq = "dB";
            }
            else
            {
                if (!ChContext.Parameter.TimeUnitVisible())
                {
                    unitLabelTime = string.Empty;
                    unitLabelFreq = string.Empty;
                }
            }

            var basetime = ChContext.Parameter.BaseTime;

            var startTime = new DateTime(ChContext.Parameter.TimeGraphCalcRange.Start);
            var endTime = new DateTime(ChContext.Parameter.TimeGraphCalcRange.End);
            double val = 0;
            int cnt;
            double value;
            double val2;
            string unit;

            #endregion refresh_Gridces
            if (double.IsNaN(ChContext.LinearCalcContext.Max))
            {
                System.Diagnostics.Debug.Write("ChContext.LinearCalcContext.Max is NaN");
                return;
            }

            //clear rows
            foreach (DataGridViewRow row in this.listGridCalc.TimeGrid.Rows)
            {
                row.Visible = false;
            }

            cnt = 0;
            // cnt advances once per written row, so each SetRowValue call targets the next row.
            this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], startTime, string.Empty, true);
            this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], endTime, string.Empty, true);
            val = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Rms);
            this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], val, unitLabelTime, false);
            if (ChContext.Parameter.GvAnalysis.Dimensional == Dimmention.Acc)
            {
                // The crest factor is written without calibration and without a unit.
                val = ChContext.LinearCalcContext.CrestFactor;
                this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], val, string.Empty, false);

                value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Mtvv);
                this.listGridCalc.TimeGrid.Rows[4].Visible = true;
                this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], value, unitLabelTime, false);
                value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Vdv);
                this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], value, unitLabelFreq, false);
            }
            else if (ChContext.Parameter.GvAnalysis.Dimensional == Dimmention.Vel)
            {
                value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Ppv);
                this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], value, unitLabelTime, false);
            }
            else
            {
                value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.ZeroToPeak);
                this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], value, unitLabelTime, false);
                value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.PeakToPeak);
                this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], value, unitLabelTime, false);
            }

            val = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Max);
                this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], val, unitLabelTime, false);
            this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], ChContext.LinearCalcContext.TimeOfMax, string.Empty, true);
            val = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Min);
            this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], val, unitLabelTime, false);
            this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], ChContext.LinearCalcContext.TimeOfMin, string.Empty, true);
            val = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Ave);
            this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], val, unitLabelTime, false);
            {
                val2 = Math.Sqrt(ChContext.LinearCalcContext.Variance);
                val = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, val2);
                unit = unitLabelTime;
                if (!isdb)
                {
                    val = Math.Pow(val, 2);
                    // Outside dB mode the unit becomes "(u)^2", or stays empty when there is no
                    // unit. Example: "m/s" becomes "(m/s)^2".
                    unit = string.IsNullOrEmpty(unit) ? string.Empty : "(" + unit + ")^2";
                }
                this.SetRowValue(this.listGridCalc.TimeGrid.Rows[cnt++], val, unit, false);
            }

        }

        /// <summary>
        /// Writes one row and shows it. With isDateTime, value must be a boxed DateTime and is
        /// formatted together with BaseTime. Otherwise it must be a boxed double and is formatted
        /// using the time-axis dB flag and the given unit; a boxed int would throw
        /// InvalidCastException on unboxing. The column 5 tooltip carries the unit alone.
        /// </summary>
        private void SetRowValue(DataGridViewRow row, object value, string unit, bool isDateTime = false)
        {
            if (isDateTime)
            {
                row.Cells[3].Value = this.m_GraphBase.DatetimeToString(ChContext.Parameter.BaseTime, (DateTime)value, false, false, true, false, false);
                row.Cells[3].ToolTipText = this.m_GraphBase.DatetimeToString(ChContext.Parameter.BaseTime, (DateTime)value, false, false, true, true, false);
                row.Cells[5].ToolTipText = string.Empty;
            }
            else
            {
                row.Cells[3].Value =this.m_GraphBase.MakeValueString(false, ChContext.Parameter.Axis.IsTimeAxisDBDisplay, CONVERT_TYPE.TYPE_SIMPLE2, (double)value) + unit;
                row.Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, ChContext.Parameter.Axis.IsTimeAxisDBDisplay, CONVERT_TYPE.TYPE_DETAIL, (double)value) + unit;
                row.Cells[5].ToolTipText = unit;
            }
            row.Visible = true;
        }


        /// <summary>
        /// Hides all time rows, then writes the calibrated PPV into row 0 and shows it; row 0 is
        /// the single row that BuildCalcGridGvAccWave creates. A NaN maximum leaves the grid
        /// unchanged.
        /// </summary>
        private void UpdateCalcGridAccRms()
        {
            bool IsJapanease = VenusSettingData.GetInstance().IsJapanease;
            bool isdb = ChContext.Parameter.Axis.IsTimeAxisDBDisplay;
            bool posAveValue = ChContext.Parameter.GvAnalysis.IsPOA;

            var yUnit = Calibrator.GetConvertedUnitForGv(ChContext.Parameter, ChContext.Parameter.Axis.TimeAxisYUnit.Trim());

            if (isdb)
            {
                yUnit = "dB";
            }
            else
            {
                if (!ChContext.Parameter.TimeUnitVisible())
                {
                    yUnit = string.Empty;
                }
            }

            var basetime = ChContext.Parameter.BaseTime;

            var startTime = new DateTime(ChContext.Parameter.TimeGraphCalcRange.Start);
            var endTime = new DateTime(ChContext.Parameter.TimeGraphCalcRange.End);
            if (double.IsNaN(ChContext.LinearCalcContext.Max))
            {
                System.Diagnostics.Debug.Write("ChContext.LinearCalcContext.Max is NaN");
                return;
            }

            //clear rows
            foreach (DataGridViewRow row in this.listGridCalc.TimeGrid.Rows)
            {
                row.Visible = false;
            }

            var value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Wave, isdb, ChContext.LinearCalcContext.Ppv);
            this.listGridCalc.TimeGrid.Rows[0].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + yUnit;
            this.listGridCalc.TimeGrid.Rows[0].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + yUnit;
            this.listGridCalc.TimeGrid.Rows[0].Cells[5].ToolTipText = yUnit;
            this.listGridCalc.TimeGrid.Rows[0].Visible = true;
         
        }

        /// <summary>
        /// Fills the eleven rows of BuildCalcGridLevel: start, end, Leq, LE, Lmax, Lmin, then five
        /// rows labelled from the TimeRateN settings. Those five rows show the ln values only when
        /// CommonFunction reports a one-minute calc range; otherwise they show "-----". Values are
        /// calibrated as From.Level with the time-axis dB flag. Returns without changes when
        /// LevelCalcContext is null.
        /// </summary>
        private void UpdateCalcGridLevel()
        {
            var isdb = ChContext.Parameter.Axis.IsTimeAxisDBDisplay;
            var posAveValue = ChContext.Parameter.Analysis.IsPOA;
            var unitLabel = ChContext.Parameter.Axis.TimeAxisYUnit;
            if (isdb)
            {
                unitLabel = "dB";
            }

            var basetime = ChContext.Parameter.BaseTime;

            var startTime = new DateTime(ChContext.Parameter.TimeGraphCalcRange.Start);
            var endTime = new DateTime(ChContext.Parameter.TimeGraphCalcRange.End);
            if (ChContext.LevelCalcContext == null)
            {
                System.Diagnostics.Debug.Write("ChContext.LevelCalcContext is null");
                return;
            }

            this.listGridCalc.TimeGrid.Rows[0].Cells[3].Value = this.m_GraphBase.DatetimeToString(basetime, startTime, false, false, true, false, false);
            this.listGridCalc.TimeGrid.Rows[0].Cells[3].ToolTipText = this.m_GraphBase.DatetimeToString(basetime, startTime, false, false, true, true, false);
            this.listGridCalc.TimeGrid.Rows[0].Cells[5].ToolTipText = string.Empty;
            this.listGridCalc.TimeGrid.Rows[0].Visible = true;
            this.listGridCalc.TimeGrid.Rows[1].Cells[3].Value = this.m_GraphBase.DatetimeToString(basetime, endTime, false, false, true, false, false);
            this.listGridCalc.TimeGrid.Rows[1].Cells[3].ToolTipText = this.m_GraphBase.DatetimeToString(basetime, endTime, false, false, true, true, false);
            this.listGridCalc.TimeGrid.Rows[1].Cells[5].ToolTipText = string.Empty;
            this.listGridCalc.TimeGrid.Rows[1].Visible = true;

            var value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Level, isdb, ChContext.LevelCalcContext.leqValues);
            this.listGridCalc.TimeGrid.Rows[2].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[2].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[2].Cells[5].ToolTipText = unitLabel;
            this.listGridCalc.TimeGrid.Rows[2].Visible = true;
            value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Level, isdb, ChContext.LevelCalcContext.leValues);
            this.listGridCalc.TimeGrid.Rows[3].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[3].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[3].Cells[5].ToolTipText = unitLabel;
            this.listGridCalc.TimeGrid.Rows[3].Visible = true;
            value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Level, isdb, ChContext.LevelCalcContext.lmaxValues);
            this.listGridCalc.TimeGrid.Rows[4].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[4].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[4].Cells[5].ToolTipText = unitLabel;
            this.listGridCalc.TimeGrid.Rows[4].Visible = true;
            value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Level, isdb, ChContext.LevelCalcContext.lminValues);
            this.listGridCalc.TimeGrid.Rows[5].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[5].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[5].Cells[5].ToolTipText = unitLabel;
            this.listGridCalc.TimeGrid.Rows[5].Visible = true;

            bool isOneMinuteCalcRange = CommonFunction.GetInstance().IsOneMinuteCalcRange(ChContext);

            // i runs over rows 6 to 10, and i - 6 selects ln1 to ln5. Example: row 8 takes
            // ln3Values.
            for (int i = 6; i < 11; i++)
            {
                if (isOneMinuteCalcRange)
                {
                    double val = ChContext.LevelCalcContext.ln1Values;
                    switch (i - 6)
                    {
                        case 0:
                            val = ChContext.LevelCalcContext.ln1Values;
                            break;
                        case 1:
                            val = ChContext.LevelCalcContext.ln2Values;
                            break;
                        case 2:
                            val = ChContext.LevelCalcContext.ln3Values;
                            break;
                        case 3:
                            val = ChContext.LevelCalcContext.ln4Values;
                            break;
                        case 4:
                            val = ChContext.LevelCalcContext.ln5Values;
                            break;

                    }
                    value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Level, isdb, val);
                    this.listGridCalc.TimeGrid.Rows[i].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + unitLabel;
                    this.listGridCalc.TimeGrid.Rows[i].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + unitLabel;
                    this.listGridCalc.TimeGrid.Rows[i].Cells[5].ToolTipText = unitLabel;
                }
                else
                {
                    this.listGridCalc.TimeGrid.Rows[i].Cells[3].Value = "-----";
                    this.listGridCalc.TimeGrid.Rows[i].Cells[3].ToolTipText = "";
                    this.listGridCalc.TimeGrid.Rows[i].Cells[5].ToolTipText = "";
                }
                this.listGridCalc.TimeGrid.Rows[i].Visible = true;
            }
        }

        /// <summary>
        /// Fills the five GV level rows with a running index: start, end, Leq, Lmax and Lmin. These
        /// go into the start, end, effective, max and min rows that BuildCalcGridGvLevel creates.
        /// The unit follows the same dB and visibility rules as the other GV methods.
        /// </summary>
        private void UpdateCalcGridGvLevel()
        {
            var isdb = ChContext.Parameter.Axis.IsTimeAxisDBDisplay;
            var posAveValue = ChContext.Parameter.GvAnalysis.IsPOA;
            var unitLabel = Calibrator.GetConvertedUnitForGv(ChContext.Parameter, ChContext.Parameter.Axis.TimeAxisYUnit);
            int idx = 0;
            if (isdb)
            {
                unitLabel = "dB";
            }
            else
            {
                if (!ChContext.Parameter.TimeUnitVisible())
                {
                    unitLabel = string.Empty;
                }
            }

            var basetime = ChContext.Parameter.BaseTime;

            var startTime = new DateTime(ChContext.Parameter.TimeGraphCalcRange.Start);
            var endTime = new DateTime(ChContext.Parameter.TimeGraphCalcRange.End);
            if (ChContext.LevelCalcContext == null)
            {
                System.Diagnostics.Debug.Write("ChContext.LevelCalcContext is null");
                return;
            }

            this.listGridCalc.TimeGrid.Rows[idx].Cells[3].Value = this.m_GraphBase.DatetimeToString(basetime, startTime, false, false, true, false, false);
            this.listGridCalc.TimeGrid.Rows[idx].Cells[3].ToolTipText = this.m_GraphBase.DatetimeToString(basetime, startTime, false, false, true, true, false);
            this.listGridCalc.TimeGrid.Rows[idx].Cells[5].ToolTipText = string.Empty;
            this.listGridCalc.TimeGrid.Rows[idx++].Visible = true;

            this.listGridCalc.TimeGrid.Rows[idx].Cells[3].Value = this.m_GraphBase.DatetimeToString(basetime, endTime, false, false, true, false, false);
            this.listGridCalc.TimeGrid.Rows[idx].Cells[3].ToolTipText = this.m_GraphBase.DatetimeToString(basetime, endTime, false, false, true, true, false);
            this.listGridCalc.TimeGrid.Rows[idx].Cells[5].ToolTipText = string.Empty;
            this.listGridCalc.TimeGrid.Rows[idx++].Visible = true;

            var value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Level, isdb, ChContext.LevelCalcContext.leqValues);
            this.listGridCalc.TimeGrid.Rows[idx].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[idx].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[idx].Cells[5].ToolTipText = unitLabel;
            this.listGridCalc.TimeGrid.Rows[idx++].Visible = true;

            value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Level, isdb, ChContext.LevelCalcContext.lmaxValues);
            this.listGridCalc.TimeGrid.Rows[idx].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[idx].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[idx].Cells[5].ToolTipText = unitLabel;
            this.listGridCalc.TimeGrid.Rows[idx++].Visible = true;

            value = Calibrator.GetCalibrationValueWidhConvertdB(ChContext.Parameter, From.Level, isdb, ChContext.LevelCalcContext.lminValues);
            this.listGridCalc.TimeGrid.Rows[idx].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[idx].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value) + unitLabel;
            this.listGridCalc.TimeGrid.Rows[idx].Cells[5].ToolTipText = unitLabel;
            this.listGridCalc.TimeGrid.Rows[idx].Visible = true;
        }

        /// <summary>
        /// Writes the octave result. Row 0 takes Bar[0]. Row 1 takes Bar[1] only when POA is on and
        /// shows " ---.-" otherwise. Line[i] goes into row i + 2 for as many band rows as exist.
        /// Values are calibrated as From.Level with the frequency-axis dB flag. Returns unchanged
        /// when Bar is null, and finishes by refreshing the value-column header.
        /// </summary>
        private void UpdateCalcGridOCT()
        {
            var isdb = ChContext.Parameter.Axis.IsFreqAxisDBDisplay;
            var posAveValue = ChContext.Parameter.Analysis.IsPOA;

            // The POA flag comes from GvAnalysis when it is enabled, and from Analysis otherwise.
            if (ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                posAveValue = ChContext.Parameter.GvAnalysis.IsPOA;
            }

            var yUnit = Calibrator.GetConvertedUnitForGv(ChContext.Parameter, ChContext.Parameter.Axis.TimeAxisYUnit);
            if (isdb)
            {
                yUnit = "dB";
            }
            else
            {
                if (!ChContext.Parameter.FreqUnitVisible())
                {
                    yUnit = string.Empty;
                }
            }
            if (ChContext.FreqOctCalcContext.Bar == null)
            {
                System.Diagnostics.Debug.Write("ChContext.FreqOctCalcContext.Bar is null");
                return;
            }

            var value_indb = Calibrator.GetCalibrationValue(ChContext.Parameter, From.Level, isdb, ChContext.FreqOctCalcContext.Bar[0].Y);
            this.listGridCalc.FreqGrid.Rows[0].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value_indb) + yUnit;
            this.listGridCalc.FreqGrid.Rows[0].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value_indb) + yUnit;
            this.listGridCalc.FreqGrid.Rows[0].Cells[5].ToolTipText = yUnit;
            this.listGridCalc.FreqGrid.Rows[0].Visible = true;

            string ap_dispaly = " ---.-";
            string ap_tooltip = "";
        string ap_unit = "";
            if (posAveValue)
            {
                value_indb = Calibrator.GetCalibrationValue(ChContext.Parameter, From.Level, isdb, ChContext.FreqOctCalcContext.Bar[1].Y);
                ap_dispaly = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value_indb) + yUnit;
                ap_tooltip = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value_indb) + yUnit;
                ap_unit = yUnit;
            }

            this.listGridCalc.FreqGrid.Rows[1].Cells[3].Value = ap_dispaly;
            this.listGridCalc.FreqGrid.Rows[1].Cells[3].ToolTipText = ap_tooltip;
            this.listGridCalc.FreqGrid.Rows[1].Cells[5].ToolTipText = ap_unit;
            this.listGridCalc.FreqGrid.Rows[1].Visible = true;

            // When the calc context holds no frequencies, an OctaveData built from the channel's
            // calc parameters supplies them.
            var freq = ChContext.FreqOctCalcContext.Freq ?? new OctaveData(ChContext.Parameter.ToCalcParameter(ChContext.Project)).Freq;
            var orderMag = freq.ToArray();

            for (int i=0; i < ChContext.FreqOctCalcContext.Line.Length; i++)
            {
                if (listGridCalc.FreqGrid.RowCount > i + 2)
                {
                    value_indb = Calibrator.GetCalibrationValue(ChContext.Parameter, From.Level, isdb, ChContext.FreqOctCalcContext.Line[i].Y);
                    ap_dispaly = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value_indb) + yUnit;
                    ap_tooltip = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value_indb) + yUnit;
                    ap_unit = yUnit;

                    listGridCalc.FreqGrid.Rows[i + 2].Cells[3].Value = ap_dispaly;
                    listGridCalc.FreqGrid.Rows[i + 2].Cells[3].ToolTipText = ap_tooltip;
                    listGridCalc.FreqGrid.Rows[i + 2].Cells[5].ToolTipText = ap_unit;
                    listGridCalc.FreqGrid.Rows[i + 2].Visible = true;
                }
            }
                        
            SetCalcListHeaderText();
        }

        /// <summary>
        /// Writes the FFT result like the octave version, but calibrated as From.FFT. The band rows
        /// are the 20 strongest spectrum points in falling order, so every update relabels rows 2
        /// onward with their current frequencies. Example: a strong peak at 50 Hz and a weaker one
        /// at 100 Hz put "50.000...Hz" in row 2 and "100.000...Hz" in row 3.
        /// </summary>
        private void UpdateCalcGridFFT()
        {
            var isdb = ChContext.Parameter.Axis.IsFreqAxisDBDisplay;
            var posAveValue = ChContext.Parameter.Analysis.IsPOA;
            if (ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                posAveValue = ChContext.Parameter.GvAnalysis.IsPOA;
            }

            var yUnit = Calibrator.GetYUnit(ChContext.Parameter, isdb, false);
            if (isdb)
            {
                yUnit = "dB";
            }
            else
            {
                if (!ChContext.Parameter.FreqUnitVisible())
                {
                    yUnit = string.Empty;
                }
            }
            if (ChContext.FreqFFTCalcContext.Bar == null)
            {
                System.Diagnostics.Debug.Write("ChContext.FreqFFTCalcContext.Bar is null");
                return;
            }

            var value_indb = Calibrator.GetCalibrationValue(ChContext.Parameter, From.FFT, isdb, ChContext.FreqFFTCalcContext.Bar[0].Y);
            this.listGridCalc.FreqGrid.Rows[0].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value_indb) + yUnit;
            this.listGridCalc.FreqGrid.Rows[0].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value_indb) + yUnit;
            this.listGridCalc.FreqGrid.Rows[0].Cells[5].ToolTipText = yUnit;
            this.listGridCalc.FreqGrid.Rows[0].Visible = true;

            if (posAveValue)
            {
                value_indb = Calibrator.GetCalibrationValue(ChContext.Parameter, From.FFT, isdb, ChContext.FreqFFTCalcContext.Bar[1].Y);
                this.listGridCalc.FreqGrid.Rows[1].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value_indb) + yUnit;
                this.listGridCalc.FreqGrid.Rows[1].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value_indb) + yUnit;
                this.listGridCalc.FreqGrid.Rows[1].Cells[5].ToolTipText = yUnit;
            }
            else
            {
                this.listGridCalc.FreqGrid.Rows[1].Cells[3].Value = " ---.-";
                this.listGridCalc.FreqGrid.Rows[1].Cells[3].ToolTipText = "";
                this.listGridCalc.FreqGrid.Rows[1].Cells[5].ToolTipText = "";
            }
            this.listGridCalc.FreqGrid.Rows[1].Visible = true;

            var line = ChContext.FreqFFTCalcContext.Line.OrderByDescending(x => x.Y).Take(20).ToArray();
            for (int i = 0; i < line.Length; i++)
            {
                if (listGridCalc.FreqGrid.RowCount > i +2)
                {
                    listGridCalc.FreqGrid.Rows[i + 2].Cells[1].Value = line[i].X.ToString(@"0.000\.\.\.Hz");
                    listGridCalc.FreqGrid.Rows[i + 2].Cells[1].ToolTipText = line[i].X.ToString("0.000000Hz");

                    value_indb = Calibrator.GetCalibrationValue(ChContext.Parameter, From.FFT, isdb, line[i].Y);
                    listGridCalc.FreqGrid.Rows[i + 2].Cells[3].Value = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_SIMPLE2, value_indb) + yUnit;
                    listGridCalc.FreqGrid.Rows[i + 2].Cells[3].ToolTipText = this.m_GraphBase.MakeValueString(false, isdb, CONVERT_TYPE.TYPE_DETAIL, value_indb) + yUnit;
                    listGridCalc.FreqGrid.Rows[i + 2].Cells[5].ToolTipText = yUnit;
                    listGridCalc.FreqGrid.Rows[i + 2].Visible = true;
                }
            }
            SetCalcListHeaderText();
        }

        /// <summary>
        /// Rebuilds both calc grids for the current analysis types, with the selection handlers
        /// detached as in BuildCursorGrid. The frequency-grid checkboxes are then loaded from
        /// BandLineVisibles, which is reset so that only row 0 is ticked whenever its length
        /// differs from the row count.
        /// </summary>
        public void BuildCalcGrid()
        {
            listGridCursor.SelectionChangedFreqGrid -= this.listGridCursor_SelectionChangedFreqGrid;
            listGridCalc.SelectionChangedFreqGrid -= this.listGridCalc_SelectionChangedFreqGrid;
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                // Same Tag bookkeeping as in BuildCursorGrid; the octave builders use it to share
                // Series between the grids.
                listGridCalc.FreqGrid.Tag = ChContext.Parameter.Analysis.TimeAnalysisType;
                listGridCalc.TimeGrid.Rows.Clear();

                switch (ChContext.Parameter.Analysis.TimeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                        this.BuildCalcGridWave();
                        break;
                    case TimeAnalysisType.Level:
                        this.BuildCalcGridLevel();
                        break;
                    case TimeAnalysisType.Spectrogram:
                        break;
                }

                listGridCalc.FreqGrid.Rows.Clear();
                switch (ChContext.Parameter.Analysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.None:
                        break;
                    case FreqAnalysisType.FFT:
                        this.BuildCalcGridFFT();
                        break;
                    case FreqAnalysisType.OCT:
                        this.BuildCalcGridOCT();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                listGridCalc.FreqGrid.Tag = ChContext.Parameter.GvAnalysis.TimeAnalysisType;
                listGridCalc.TimeGrid.Rows.Clear();
                switch (ChContext.Parameter.GvAnalysis.TimeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                        this.BuildCalcGridGvWave();
                        break;
                    case TimeAnalysisType.AccRms:
                        this.BuildCalcGridGvAccWave();
                        break;
                    case TimeAnalysisType.Level:
                        this.BuildCalcGridGvLevel();
                        break;
                }

                listGridCalc.FreqGrid.Rows.Clear();
                switch (ChContext.Parameter.GvAnalysis.FreqAnalysisType)
                {
                    case FreqAnalysisType.None:
                        break;
                    case FreqAnalysisType.FFT:
                        this.BuildCalcGridFFT();
                        break;
                    case FreqAnalysisType.OCT:
                        this.BuildCalcGridOCT();
                        break;
                }
            }

            var rows = listGridCalc.FreqGrid.Rows.Cast<DataGridViewRow>().ToArray();
            // With no frequency rows, for example when the frequency analysis is None or Bar is
            // null, the method stops here.
            if (rows.Length == 0)
            {
                return;
            }
            if (rows.Length != ChContext.Parameter.BandLineVisibles.Count)
            {
                ChContext.Parameter.BandLineVisibles.Clear();
                ChContext.Parameter.BandLineVisibles.AddRange(Enumerable.Range(0, rows.Length).Select(i => i == 0));
            }

            for (int i = 0; i < rows.Length; i++)
            {
                if (i >= ChContext.Parameter.BandLineVisibles.Count)
                {
                    System.Diagnostics.Debug.Write("BuildCalcGrid:i >= ChContext.Parameter.BandLineVisibles.Count");
                    ChContext.Parameter.BandLineVisibles.Add(true);
                }
                var row = rows[i];
                // Each row's checkbox takes the stored visibility flag with the same index.
                row.Cells[0].Value = ChContext.Parameter.BandLineVisibles[i];
            }

            // GUI側の列数に合わせる
            ChContext.Parameter.BandLineVisibles.RemoveRange(rows.Length, ChContext.Parameter.BandLineVisibles.Count - rows.Length);

            listGridCursor.SelectionChangedFreqGrid += this.listGridCursor_SelectionChangedFreqGrid;
            listGridCalc.SelectionChangedFreqGrid += this.listGridCalc_SelectionChangedFreqGrid;

            // After the rebuild, the AP row is selected when isRefreshSelect(true) allows it.
            if (this.isRefreshSelect(true))
            {
                listGridCalc.FreqGrid.Rows[0].Selected = true;
            }
        }
        //select refresh select judge
        private bool isRefreshSelect(bool isCalc)
        {
            // Returns true only for octave analysis whose stored octave cursor is exactly 0 and
            // whose grid has rows. It then stays true when nothing is selected, or when the
            // selected row's column 1 tooltip, with "Hz" removed, parses to a frequency other than
            // 0. Example: a selected "125Hz" row gives true, while "AP" fails to parse and gives
            // false. isCalc chooses between the calc grid and the cursor grid.
            var result = false;
            var dgv = isCalc ? listGridCalc.FreqGrid : listGridCursor.FreqGrid;
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                var freqAnalysisFreq = ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT
                                ? ChContext.Parameter.FreqGraphCursorFft
                                : ChContext.Parameter.FreqGraphCursorOct;

                if (dgv.Rows.Count > 0
                       && ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT
                       && freqAnalysisFreq == 0)
                {
                    result = true;
                    if (dgv.SelectedRows.Count > 0)
                    {
                        var val = 0.0;
                        var ret = double.TryParse(dgv.SelectedRows[0].Cells[1].ToolTipText.Replace("Hz", string.Empty), out val);

                        result = dgv.RowCount > 0
                            && ret != false
                            && val != freqAnalysisFreq;
                    }
                }
            }
            else
            {
                var gvAnalysisFreq = ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT
                               ? ChContext.Parameter.FreqGraphCursorFft
                               : ChContext.Parameter.FreqGraphCursorOct;

                if (dgv.Rows.Count > 0
                       && ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT
                       && gvAnalysisFreq == 0)
                {
                    result = true;
                    if (dgv.SelectedRows.Count > 0)
                    {
                        var val = 0.0;
                        var ret = double.TryParse(dgv.SelectedRows[0].Cells[1].ToolTipText.Replace("Hz", string.Empty), out val);

                        result = dgv.RowCount > 0
                            && ret != false
                            && val != gvAnalysisFreq;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Creates the nine hidden rows that UpdateCalcGridWave fills by index: start time, end
        /// time, maximum, time of maximum, minimum, time of minimum, average, variance and
        /// effective value. Labels come from resource keys in the current language.
        /// </summary>
        private void BuildCalcGridWave()
        {
            bool IsJapanease = VenusSettingData.GetInstance().IsJapanease;
            listGridCalc.TimeGrid.Columns[0].Visible = false;
            listGridCalc.TimeGrid.Columns[2].Visible = false;

            DataGridViewRow row0 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row0.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_StartTime",IsJapanease); 
            row0.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_StartTime", IsJapanease);
            row0.Visible = false;

            DataGridViewRow row1 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row1.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_EndTime", IsJapanease);
            row1.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_EndTime", IsJapanease);
            row1.Visible = false;

            DataGridViewRow row2 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row2.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MaxValue", IsJapanease);
            row2.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MaxValue",IsJapanease);
            row2.Visible = false;

            DataGridViewRow row3 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row3.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MaxTime", IsJapanease);
            row3.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MaxTime", IsJapanease);
            row3.Visible = false;

            DataGridViewRow row4 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row4.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MinValue", IsJapanease);
            row4.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MinValue", IsJapanease);
            row4.Visible = false;

            DataGridViewRow row5 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row5.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MinTime", IsJapanease);
            row5.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MinTime", IsJapanease);
            row5.Visible = false;

            DataGridViewRow row6 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row6.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_Average", IsJapanease);
            row6.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_Average", IsJapanease);
            row6.Visible = false;

            DataGridViewRow row7 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row7.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_Variance", IsJapanease);
            row7.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_Variance", IsJapanease);
            row7.Visible = false;

            DataGridViewRow row8 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row8.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_Effective", IsJapanease);
            row8.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_Effective", IsJapanease);

            row8.Visible = false;
        }

        /// <summary>
        /// Builds the GV wave rows in the order UpdateCalcGridGvWave writes them. The order is
        /// start, end and effective; then CF, MTVV and VDV for Acc, one PPV row for Vel, or
        /// zero-peak and peak-peak otherwise; then max, max time, min, min time, average and
        /// variance. This gives 12, 10 or 11 rows.
        /// </summary>
        private void BuildCalcGridGvWave()
        {
            bool IsJapanease = VenusSettingData.GetInstance().IsJapanease; 
            listGridCalc.TimeGrid.Columns[0].Visible = false;
            listGridCalc.TimeGrid.Columns[2].Visible = false;

            DataGridViewRow row0 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row0.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_StartTime", IsJapanease); 
            row0.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_StartTime", IsJapanease); 
            row0.Visible = false;
            DataGridViewRow row1 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row1.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_EndTime", IsJapanease);
            row1.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_EndTime",IsJapanease);
            row1.Visible = false;
            DataGridViewRow row8 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row8.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_Effective", IsJapanease);
            row8.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_Effective", IsJapanease);
            row8.Visible = false;

            if (ChContext.Parameter.GvAnalysis.Dimensional == Dimmention.Acc)
            {
                DataGridViewRow row9 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row9.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_CF", IsJapanease);
                row9.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_CF", IsJapanease);
                row9.Visible = false;
                DataGridViewRow row10 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row10.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MTVV",IsJapanease);
                row10.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MTVV", IsJapanease);
                row10.Visible = false;
                DataGridViewRow row11 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row11.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_VDV", IsJapanease);
                row11.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_VDV", IsJapanease);
                row11.Visible = false;
            }
            else if (ChContext.Parameter.GvAnalysis.Dimensional == Dimmention.Vel)
            {
                string Ppv = string.Empty;
                // The PPV label depends on the display frequency weighting. KB, Hv, Wb, Wd and Wm
                // each have their own resource key, and any other weighting uses the plain PPV
                // key.
                if (ChContext.Parameter.GvAnalysis.DispTimeFrequencyWeighting == DispFrequencyWeighting.KB)
                {
                    Ppv = m_xml.GetXMLString("CalcgridItem_PpvKB", IsJapanease);
                }
                else if (ChContext.Parameter.GvAnalysis.DispTimeFrequencyWeighting == DispFrequencyWeighting.Hv)
                {
                    Ppv = m_xml.GetXMLString("CalcgridItem_PpvHv", IsJapanease);
                }
                else if (ChContext.Parameter.GvAnalysis.DispTimeFrequencyWeighting == DispFrequencyWeighting.Wb)
                {
                    Ppv = m_xml.GetXMLString("CalcgridItem_PpvWb", IsJapanease);
                }
                else if (ChContext.Parameter.GvAnalysis.DispTimeFrequencyWeighting == DispFrequencyWeighting.Wd)
                {
                    Ppv = m_xml.GetXMLString("CalcgridItem_PpvWd", IsJapanease);
                }
                else if (ChContext.Parameter.GvAnalysis.DispTimeFrequencyWeighting == DispFrequencyWeighting.Wm)
                {
                    Ppv = m_xml.GetXMLString("CalcgridItem_PpvWm", IsJapanease);
                }
                else
                {
                    Ppv = m_xml.GetXMLString("CalcgridItem_Ppv", IsJapanease);
                }
                DataGridViewRow row9 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row9.Cells[1].Value = Ppv;
                row9.Cells[1].ToolTipText = Ppv;
                row9.Visible = false;
            }
            else
            {
                DataGridViewRow row9 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row9.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_ZeroPeak", IsJapanease);
                row9.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_ZeroPeak", IsJapanease);
                row9.Visible = false;
                DataGridViewRow row10 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row10.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_PeakPeak", IsJapanease);
                row10.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_PeakPeak", IsJapanease);
                row10.Visible = false;
            }

            {
                DataGridViewRow row2 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row2.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MaxValue", IsJapanease);
                row2.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MaxValue", IsJapanease);
                row2.Visible = false;
                DataGridViewRow row3 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row3.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MaxTime", IsJapanease);
                row3.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MaxTime", IsJapanease);
                row3.Visible = false;

                DataGridViewRow row4 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row4.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MinValue", IsJapanease);
                row4.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MinValue", IsJapanease);
                row4.Visible = false;
                DataGridViewRow row5 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row5.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MinTime", IsJapanease);
                row5.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MinTime", IsJapanease);
                row5.Visible = false;

                DataGridViewRow row6 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row6.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_Average", IsJapanease);
                row6.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_Average", IsJapanease);
                row6.Visible = false;
                DataGridViewRow row7 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row7.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_Variance", IsJapanease);
                row7.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_Variance", IsJapanease);
                row7.Visible = false;
            }
        }

        /// <summary>
        /// Creates a single hidden row, which UpdateCalcGridAccRms writes into.
        /// </summary>
        private void BuildCalcGridGvAccWave()
        {
            bool IsJapanease = VenusSettingData.GetInstance().IsJapanease;
            listGridCalc.TimeGrid.Columns[0].Visible = false;
            listGridCalc.TimeGrid.Columns[2].Visible = false;

            DataGridViewRow row1 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row1.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MaxValue", IsJapanease);
            row1.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MaxValue", IsJapanease);
            row1.Visible = false;
        }

        /// <summary>
        /// Creates the eleven hidden rows that UpdateCalcGridLevel fills: start, end, Leq, LE,
        /// Lmax, Lmin, then five rows labelled "L" followed by the TimeRateN1 to TimeRateN5
        /// settings.
        /// </summary>
        private void BuildCalcGridLevel()
        {
            bool IsJapanease = VenusSettingData.GetInstance().IsJapanease;
            listGridCalc.TimeGrid.Columns[0].Visible = false;
            listGridCalc.TimeGrid.Columns[2].Visible = false;

            DataGridViewRow row0 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row0.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_StartTime", IsJapanease);
            row0.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_StartTime", IsJapanease);
            row0.Visible = false;
            DataGridViewRow row1 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row1.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_EndTime", IsJapanease);
            row1.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_EndTime", IsJapanease);
            row1.Visible = false;
            DataGridViewRow row2 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row2.Cells[1].Value = "Leq";
            row2.Cells[1].ToolTipText = "Leq";
            row2.Visible = false;
            DataGridViewRow row3 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row3.Cells[1].Value = "LE";
            row3.Cells[1].ToolTipText = "LE";
            row3.Visible = false;
            DataGridViewRow row4 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row4.Cells[1].Value = "Lmax";
            row4.Cells[1].ToolTipText = "Lmax";
            row4.Visible = false;
            DataGridViewRow row5 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row5.Cells[1].Value = "Lmin";
            row5.Cells[1].ToolTipText = "Lmin";
            row5.Visible = false;

            for (int i = 0; i < 5; i++)
            {

                string strL = "";
                switch (i)
                {
                    case 0:
                        strL = string.Format("L{0}", VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN1);
                        break;
                    case 1:
                        strL = string.Format("L{0}", VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN2);
                        break;
                    case 2:
                        strL = string.Format("L{0}", VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN3);
                        break;
                    case 3:
                        strL = string.Format("L{0}", VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN4);
                        break;
                    case 4:
                        // N5 is formatted with one decimal, the others with default formatting.
                        // Example: a setting of 5 gives "L5.0" for N5 but "L5" for N1 to N4.
                        strL = string.Format("L{0:0.0}", VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.TimeRateN5); 
                        break;
                }
                DataGridViewRow row6 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
                row6.Cells[1].ToolTipText = strL;
                row6.Cells[1].Value = strL;
                row6.Visible = false;
            }
        }

        /// <summary>
        /// Creates five hidden rows: start, end, effective, max and min. The max row label changes
        /// for velocity with Wb time weighting under a named standard. Under DIN it uses the KB-F
        /// label for the s10 weighting and otherwise a KB label formatted with the weighting text;
        /// any other named standard uses the Veff labels in the same way.
        /// </summary>
        private void BuildCalcGridGvLevel()
        {
            var isdb = ChContext.Parameter.Axis.IsTimeAxisDBDisplay;
            var IsJapanease = VenusSettingData.GetInstance().IsJapanease;

            listGridCalc.TimeGrid.Columns[0].Visible = false;
            listGridCalc.TimeGrid.Columns[2].Visible = false;

            DataGridViewRow row0 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row0.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_StartTime", IsJapanease);
            row0.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_StartTime", IsJapanease);
            row0.Visible = false;

            DataGridViewRow row1 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row1.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_EndTime", IsJapanease);
            row1.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_EndTime", IsJapanease);
            row1.Visible = false;

            DataGridViewRow row2 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row2.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_Effective", IsJapanease);
            row2.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_Effective", IsJapanease);
            row2.Visible = false;

            DataGridViewRow row3 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row3.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MaxValue", IsJapanease);
            row3.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MaxValue", IsJapanease);
            if (ChContext.Parameter.GvAnalysis.Dimensional == Dimmention.Vel
                && ChContext.Parameter.GvAnalysis.TimeFrequencyWeighting == Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Wb
                && ChContext.Parameter.GvAnalysis.Iso_Din != Standard.others)
            {
                // Spaces are removed from the time weighting text before it is inserted into the
                // placeholder of the label format.
                string w = ChContext.Parameter.GvAnalysis.GetTimeWeightStr(ChContext.Parameter.GvAnalysis.TimeWeighting).Replace(" ", "");
                if (ChContext.Parameter.GvAnalysis.Iso_Din == Standard.DIN)
                {
                    if (ChContext.Parameter.GvAnalysis.TimeWeighting == TimeWeighting.s10)
                    {
                        row3.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_KBFMax", IsJapanease);
                        row3.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_KBFMax",IsJapanease);
                    }
                    else
                    {
                        row3.Cells[1].Value = string.Format(m_xml.GetXMLString("CalcgridItem_KBXMax", IsJapanease),w);
                        row3.Cells[1].ToolTipText = string.Format(m_xml.GetXMLString("CalcgridItem_KBXMax",IsJapanease),w);
                    }
                }
                else
                {
                    if (ChContext.Parameter.GvAnalysis.TimeWeighting == TimeWeighting.s10)
                    {
                        row3.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_VeffMax", IsJapanease);
                        row3.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_VeffMax", IsJapanease);
                    }
                    else
                    {
                        row3.Cells[1].Value = string.Format(m_xml.GetXMLString("CalcgridItem_VeffMaxX", IsJapanease), w);
                        row3.Cells[1].ToolTipText = string.Format(m_xml.GetXMLString("CalcgridItem_VeffMaxX",IsJapanease),w);
                    }
                }
            }
            row3.Visible = false;

            DataGridViewRow row4 = listGridCalc.TimeGrid.Rows[listGridCalc.TimeGrid.Rows.Add()];
            row4.Cells[1].Value = m_xml.GetXMLString("CalcgridItem_MinValue",IsJapanease);
            row4.Cells[1].ToolTipText = m_xml.GetXMLString("CalcgridItem_MinValue", IsJapanease);
            row4.Visible = false;
        }

        /// <summary>
        /// Creates hidden AP, POA and band rows with Series, colour swatches and checkbox states,
        /// after fitting BandLineVisibles to the number of data points. Returns with no rows when
        /// Bar is null. Band labels come from FreqOctCalcContext.Freq, or from a new OctaveData
        /// when that is null.
        /// </summary>
        private void BuildCalcGridOCT()
        {
            var posAveValue = ChContext.Parameter.Analysis.IsPOA;
            if (ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                posAveValue = ChContext.Parameter.GvAnalysis.IsPOA;
            }

            if (ChContext.FreqOctCalcContext.Bar == null)
            {
                System.Diagnostics.Debug.Write("ChContext.FreqOctCalcContext.Bar is null");
                return;
            }

            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                listGridCalc.FreqGrid.Columns[0].Visible = ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;
                listGridCalc.FreqGrid.Columns[2].Visible = ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;
            }
            else
            {
                listGridCalc.FreqGrid.Columns[0].Visible = ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;
                listGridCalc.FreqGrid.Columns[2].Visible = ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;
            }
            var data = ChContext.FreqOctCalcContext.Bar.Concat(ChContext.FreqOctCalcContext.Line).ToArray();
            bool[] visibles;
            // Trims or extends the list to data.Length. Trace: 10 stored flags and 8 points give 9
            // and 7, so two flags are removed at index 7 and 8 remain. 5 flags and 8 points give 4
            // and 7, so three true flags are appended. With 0 flags, -1 and 7 append eight.
            if (ChContext.Parameter.BandLineVisibles.Count != data.Length)
            {
                var beforeBandLinesCount = ChContext.Parameter.BandLineVisibles.Count - 1;  // - 1にしないとおかしくなる
                var nowBandLinesCount = data.Length - 1;
                if (beforeBandLinesCount > nowBandLinesCount)
                {
                    var remove = beforeBandLinesCount - nowBandLinesCount;
                    ChContext.Parameter.BandLineVisibles.RemoveRange(beforeBandLinesCount - remove, remove);
                }
                else
                {
                    var add = nowBandLinesCount - beforeBandLinesCount;
                    visibles = Enumerable.Repeat(true, add).ToArray();
                    ChContext.Parameter.BandLineVisibles.AddRange(visibles);
                }
            }           

            // Row 0 takes BandLineVisibles[0] as its tick and OctSeries[0] as its Series.
            DataGridViewRow row = listGridCalc.FreqGrid.Rows[listGridCalc.FreqGrid.Rows.Add()];
            row.Cells[0].Value = ChContext.Parameter.BandLineVisibles[0];
            row.Cells[0].ToolTipText = "";
            row.Cells[2].Style.BackColor = System.Drawing.Color.RoyalBlue;
            row.Cells[2].Style.SelectionBackColor = System.Drawing.Color.RoyalBlue;
            row.Cells[1].Value = "AP";
            row.Cells[1].ToolTipText = "AP";
            row.Cells[4].Value = OctSeries.Count > 0 ? OctSeries[0] : null;
            row.Visible = false;

            DataGridViewRow row2 = listGridCalc.FreqGrid.Rows[listGridCalc.FreqGrid.Rows.Add()];
            // While POA is off, the POA flag is cleared and its checkbox is locked and greyed, so
            // CheckALLFreqGridRows and UpdateCheckBoxHeader skip it.
            if (posAveValue)
            {
                row2.Cells[2].Style.BackColor = System.Drawing.Color.Salmon;
                row2.Cells[2].Style.SelectionBackColor = System.Drawing.Color.Salmon;
            }
            else
            {
                ChContext.Parameter.BandLineVisibles[1] = false;
                row2.Cells[0].Value = false;
                row2.Cells[0].ReadOnly = true;
                row2.Cells[0].Style.BackColor = System.Drawing.Color.Gray;
                row2.Cells[0].Style.SelectionBackColor = System.Drawing.Color.Gray;
                row2.Cells[2].Style.BackColor = System.Drawing.Color.White;
                row2.Cells[2].Style.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            }
            // This tick is written after the POA branch, so while POA is off it reads the false
            // that was just stored.
            row2.Cells[0].Value = ChContext.Parameter.BandLineVisibles[1];
            row2.Cells[0].ToolTipText = "";
            row2.Cells[1].Value = "POA";
            row2.Cells[1].ToolTipText = "POA";
            row2.Cells[4].Value = OctSeries.Count > 0 ? OctSeries[1] : null;
            row2.Visible = false;

            var freq = (ChContext.FreqOctCalcContext.Freq ?? new OctaveData(ChContext.Parameter.ToCalcParameter(ChContext.Project)).Freq).ToArray();

            // Band rows follow Line. freq needs at least as many entries as Line, and OctSeries,
            // when non-empty, needs at least Line.Length + 2 entries.
            for (int i = 0; i < ChContext.FreqOctCalcContext.Line.Length; i++)
            {
                row2 = listGridCalc.FreqGrid.Rows[listGridCalc.FreqGrid.Rows.Add()];
                row2.Cells[0].Value = ChContext.Parameter.BandLineVisibles[i];
                row2.Cells[0].ToolTipText = "";
                row2.Cells[2].Style.BackColor = m_GraphBase.GetLineColor(freq[i]);
                row2.Cells[2].Style.SelectionBackColor = m_GraphBase.GetLineColor(freq[i]);
                row2.Cells[1].Value = freq[i].ToString() + "Hz";
                row2.Cells[1].ToolTipText = freq[i].ToString() + "Hz";
                row2.Cells[4].Value = OctSeries.Count > 0 ? OctSeries[i + 2] : null;
                row2.Visible = false;
            }

            // Same Series sharing as in BuildCursorGridOCT: each calc row takes the Series of the
            // cursor row with the same index.
            if (listGridCursor.FreqGrid.Tag != null
                && listGridCalc.FreqGrid.Tag != null
                && listGridCursor.FreqGrid.Tag.Equals(listGridCalc.FreqGrid.Tag)
                )
            {
                foreach (DataGridViewRow rowcur in listGridCursor.FreqGrid.Rows)
                {
                    if (rowcur.Index >= listGridCalc.FreqGrid.Rows.Count)
                    {
                        break;
                    }
                    listGridCalc.FreqGrid.Rows[rowcur.Index].Cells[4].Value = rowcur.Cells[4].Value;
                }
            }
        }

        /// <summary>
        /// Creates OA, POA and up to 20 peak rows labelled with the frequencies of the strongest
        /// spectrum points at build time; UpdateCalcGridFFT relabels them on every update. While
        /// POA is off, the POA row is pre-filled with " ---.-". The checkbox and colour columns are
        /// hidden. Returns with no rows when Bar is null.
        /// </summary>
        private void BuildCalcGridFFT()
        {
            var posAveValue = ChContext.Parameter.Analysis.IsPOA;
            if (ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                posAveValue = ChContext.Parameter.GvAnalysis.IsPOA;
            }

            if (ChContext.FreqFFTCalcContext.Bar == null)
            {
                System.Diagnostics.Debug.Write("ChContext.FreqFFTCalcContext.Bar is null");
                return;
            }

            listGridCalc.FreqGrid.Columns[0].Visible = false;
            listGridCalc.FreqGrid.Columns[2].Visible = false;

            DataGridViewRow row = listGridCalc.FreqGrid.Rows[listGridCalc.FreqGrid.Rows.Add()];
            row.Cells[1].Value = "OA";
            row.Cells[1].ToolTipText = "OA";
            row.Visible = false;
            DataGridViewRow row2 = listGridCalc.FreqGrid.Rows[listGridCalc.FreqGrid.Rows.Add()];
            if (posAveValue)
            {
                row2.Cells[1].Value = "POA";
            }
            else
            {
                row2.Cells[1].Value = "POA";
                row2.Cells[3].Value = " ---.-";
                row2.Cells[3].ToolTipText = "";
                row2.Cells[5].ToolTipText = "";
            }
            row2.Cells[1].ToolTipText = "POA";
            row2.Visible = false;

            var datatmp = ChContext.FreqFFTCalcContext.Line.OrderByDescending(x => x.Y).Take(20).ToArray();
            var line = datatmp;
            for (int i = 0; i < line.Length; i++)
            {
                row2 = listGridCalc.FreqGrid.Rows[listGridCalc.FreqGrid.Rows.Add()];
                // Build-time labels use default number formatting, for example "50Hz", while
                // UpdateCalcGridFFT writes the padded "50.000...Hz" form.
                row2.Cells[1].Value = line[i].X.ToString() + "Hz";
                row2.Cells[1].ToolTipText = line[i].X.ToString() + "Hz";
                row2.Visible = false;
            }
        }

        #endregion

        #region Picculler Method

        /// <summary>
        /// Finds the row for a frequency in both frequency grids. The AP and POA centre constants
        /// map straight to rows 0 and 1. Any other value is compared exactly with the number parsed
        /// from each row's column 1 tooltip after "Hz" is removed, and a grid with no match reports
        /// -1. Example: 125 matches a row whose tooltip is "125Hz", but 125.0001 matches nothing.
        /// </summary>
        private void GetGridRowIndex(double freqValue, ref int rowindexCur, ref int rowindexCalc)
        {
            rowindexCur = -1;
            rowindexCalc = -1;

            if (freqValue == m_GraphBase.AP_XVALUE_CENTER)
            {
                rowindexCur = 0;
                rowindexCalc = 0;
                return;
            }
            if (freqValue == m_GraphBase.POA_XVALUE_CENTER)
            {
                rowindexCur = 1;
                rowindexCalc = 1;
                return;
            }

            var target = 0.0;

            var rows = listGridCursor.FreqGrid.Rows.Cast<DataGridViewRow>().ToArray();
            foreach (DataGridViewRow row in rows)
            {
                bool ret = Double.TryParse(row.Cells[1].ToolTipText.Replace("Hz", string.Empty), out target);
                if (ret && target == freqValue)
                {
                    rowindexCur = row.Index;
                    break;
                }
            }

            var rows2 = listGridCalc.FreqGrid.Rows.Cast<DataGridViewRow>().ToArray();
            foreach (DataGridViewRow row in rows2)
            {
                bool ret = Double.TryParse(row.Cells[1].ToolTipText.Replace("Hz", string.Empty), out target);
                if (ret && target == freqValue)
                {
                    rowindexCalc = row.Index;
                    break;
                }
            }
        }

        /// <summary>
        /// アクティブなオクターブグラフの線を返す
        /// </summary>
        /// <returns>アクティブなオクターブグラフの線</returns>
        public Series GetActiveOctaveLine()
        {
            // Reads column 4 of the first selected row in the cursor grid. FFT rows, and rows
            // built while OctSeries was empty, give null.
            Series line = null;
            if (listGridCursor.FreqGrid.SelectedRows.Count > 0 && listGridCursor.FreqGrid.SelectedRows[0].Cells[4].Value != null)
            {
                line = (Series)listGridCursor.FreqGrid.SelectedRows[0].Cells[4].Value;
            }
            return line;
        }

        /// <summary>
        /// グリッド同期
        /// </summary>
        /// <param name="freqValue"></param>
        public void SyncGrid(double freqValue)
        {
            // Selects the row for freqValue in both frequency grids and scrolls them. The grid on
            // the shown tab is the reference; the cursor and marker tabs both use the cursor grid.
            // Any other tab returns early, before activeOctaveHz changes.
            int rowindexCur = 0;
            int rowindexCalc = 0;
            bool isScroll = false;
            this.GetGridRowIndex(freqValue, ref rowindexCur, ref rowindexCalc);

            DataGridView dgv = null;
            if (this.SelectedTab == tpCursor || this.SelectedTab == this.tpMarker)
            {
                dgv = this.listGridCursor.FreqGrid;
            }
            else if (this.SelectedTab == this.tpCalc)
            {
                dgv = this.listGridCalc.FreqGrid;
            }
            else
            {
                return;
            }

            this.GetGridRowIndex(freqValue, ref rowindexCur, ref rowindexCalc);

            if (this.SelectedTab == tpCursor || this.SelectedTab == this.tpMarker)
            {
                // isScroll is true when the reference grid has no selection or its selected row
                // differs from the target. A target of -1 therefore sets it, and the bounds checks
                // below then skip that grid.
                isScroll = dgv.SelectedRows.Count > 0 && dgv.SelectedRows[0].Index == rowindexCur ? false : true;
            }
            else if (this.SelectedTab == this.tpCalc)
            {
                isScroll = dgv.SelectedRows.Count > 0 && dgv.SelectedRows[0].Index == rowindexCalc ? false : true;
            }

            // activeOctaveHz is updated even when neither grid has a matching row, so the octave
            // label still follows the value.
            this.activeOctaveHz = freqValue;

            if (rowindexCur >= 0 && this.listGridCursor.FreqGrid.Rows.Count > rowindexCur)
            {
                // The selection handler is detached only around the scroll step and is reattached
                // before Selected is set.
                this.listGridCursor.SelectionChangedFreqGrid -= this.listGridCursor_SelectionChangedFreqGrid;

                if (isScroll)
                {
                    if (this.listGridCursor.FreqGrid.Rows[rowindexCur].Visible)
                    {
                        this.listGridCursor.FreqGrid.FirstDisplayedScrollingRowIndex = rowindexCur;
                    }
                }
                else
                {
                    var firstVisibleRowIndex = dgv.FirstDisplayedScrollingRowIndex;
                    // Only visible rows are used as the first displayed row; hidden rows are never
                    // scrolled to. When no scroll is needed, each grid copies the reference grid's
                    // first displayed row so both stay aligned.
                    if (firstVisibleRowIndex >= 0 && this.listGridCursor.FreqGrid.Rows[firstVisibleRowIndex].Visible)
                    {
                        this.listGridCursor.FreqGrid.FirstDisplayedScrollingRowIndex = dgv.FirstDisplayedScrollingRowIndex;
                    }
                }

                this.listGridCursor.SelectionChangedFreqGrid += this.listGridCursor_SelectionChangedFreqGrid;
                this.listGridCursor.FreqGrid.Rows[rowindexCur].Selected = true;
            }

            if (rowindexCalc >= 0 && this.listGridCalc.FreqGrid.Rows.Count > rowindexCalc)
            {
                this.listGridCalc.SelectionChangedFreqGrid -= this.listGridCalc_SelectionChangedFreqGrid;

                if (isScroll)
                {
                    if (this.listGridCalc.FreqGrid.Rows[rowindexCalc].Visible)
                    {
                        this.listGridCalc.FreqGrid.FirstDisplayedScrollingRowIndex = rowindexCalc;
                    }
                }
                else
                {
                    var firstVisibleRowIndex = dgv.FirstDisplayedScrollingRowIndex;
                    if (firstVisibleRowIndex >= 0 && this.listGridCalc.FreqGrid.Rows[firstVisibleRowIndex].Visible)
                    {
                        this.listGridCalc.FreqGrid.FirstDisplayedScrollingRowIndex = dgv.FirstDisplayedScrollingRowIndex;
                    }
                }

                this.listGridCalc.SelectionChangedFreqGrid += this.listGridCalc_SelectionChangedFreqGrid;
                this.listGridCalc.FreqGrid.Rows[rowindexCalc].Selected = true;
            }
        }
        /// <summary>
        /// Appends one row for the marker. Column 0 shows the type name, cut to 10 characters plus
        /// "..." when longer, with the full name as its tooltip. Column 1 shows the start time
        /// formatted together with BaseTime. Hidden column 2 stores the Marker for
        /// DelMarkerGridData. The marker tab is then brought to the front after the usual delay.
        /// Example: "ABCDEFGHIJKL" shows as "ABCDEFGHIJ...". A type with no entry in the map throws
        /// KeyNotFoundException.
        /// </summary>
        public void AddMarkerGridData(Marker marker)
        {
            this.MakeSettingMarkerList();

            dgvMarker.Rows.Add();
            var idx = dgvMarker.Rows.Count;

            var basetime = ChContext.Parameter.BaseTime;
            var time = new DateTime(marker.SelectRange.Start);

            dgvMarker[0, idx - 1].Value = m_SettingMarkerList[marker.Type].Length > 10 ? m_SettingMarkerList[marker.Type].Substring(0, 10) + "..." : m_SettingMarkerList[marker.Type];
            dgvMarker[1, idx - 1].Value = m_GraphBase.DatetimeToString(basetime, time, false, false, false, false, true);
            dgvMarker[2, idx - 1].Value = marker;
            dgvMarker[0, idx - 1].ToolTipText = m_SettingMarkerList[marker.Type];
            dgvMarker[1, idx - 1].ToolTipText = m_GraphBase.DatetimeToString(basetime, time, false, false, false, true, true);
            dgvMarker[0, idx - 1].Selected = true;

            this.BringToFrontTab(TABKEY.MARKER);
        }

        /// <summary>
        /// Clears the map and refills it for the ten user marker types from the current dialog
        /// settings. Other marker types get no entry.
        /// </summary>
        private void MakeSettingMarkerList()
        {
            m_SettingMarkerList.Clear();
            m_SettingMarkerList.Add(MarkerType.UserMarker01, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn01);
            m_SettingMarkerList.Add(MarkerType.UserMarker02, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn02);
            m_SettingMarkerList.Add(MarkerType.UserMarker03, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn03);
            m_SettingMarkerList.Add(MarkerType.UserMarker04, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn04);
            m_SettingMarkerList.Add(MarkerType.UserMarker05, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn05);
            m_SettingMarkerList.Add(MarkerType.UserMarker06, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn06);
            m_SettingMarkerList.Add(MarkerType.UserMarker07, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn07);
            m_SettingMarkerList.Add(MarkerType.UserMarker08, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn08);
            m_SettingMarkerList.Add(MarkerType.UserMarker09, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn09);
            m_SettingMarkerList.Add(MarkerType.UserMarker10, VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.MarkerTypeNameIn10);
        }

        /// <summary>
        /// Removes the first row whose hidden column 2 holds a marker equal to the given one under
        /// ==, then clears the selection. Nothing happens when no row matches.
        /// </summary>
        public void DelMarkerGridData(Marker marker)
        {
            for (int i = 0; i < dgvMarker.Rows.Count; i++)
            {
                // Rows reach dgvMarker only through AddMarkerGridData, which always stores a
                // Marker in column 2.
                Marker tmpMarker = (Marker)dgvMarker[2, i].Value;
                if (tmpMarker == marker)
                {
                    dgvMarker.Rows.RemoveAt(i);
                    dgvMarker.ClearSelection();
                    break;
                }
            }
        }

        /// <summary>
        /// Forwards grid clicks unchanged, including header clicks, for which RowIndex is -1.
        /// </summary>
        private void dgvMarker_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (CellClickMarkerGrid != null)
            {
                CellClickMarkerGrid(sender, e);
            }
        }

        /// <summary>
        /// Full mode shows the marker tab, adding it back at the end if it is missing; otherwise
        /// the tab is removed. The tpMarker field keeps the page either way, so AddMarkerGridData
        /// can still fill dgvMarker while the tab is hidden.
        /// </summary>
        public void ChangeMode(bool isFullVer)
        {
            if (isFullVer)
            {
                if (!this.TabPages.Contains(tpMarker))
                {
                    this.TabPages.Add(tpMarker);
                }
            }
            else
            {
                this.TabPages.Remove(tpMarker);
            }
        }

        #endregion

        /// <summary>
        /// Creates the three pages, the two ListGrids and the marker grid, then adds the pages in
        /// the order cursor, calc, marker. The marker grid is read-only and single-selection,
        /// selects full rows, and lets users neither add nor delete rows. Its third column is
        /// hidden and holds the Marker objects. InitGrid replaces the placeholder tab and header
        /// texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tpCursor = new System.Windows.Forms.TabPage();
            this.tpCalc = new System.Windows.Forms.TabPage();
            this.tpMarker = new System.Windows.Forms.TabPage();
            this.listGridCursor = new VenusGraphController.UserControllers.ListGrid();
            this.listGridCalc = new VenusGraphController.UserControllers.ListGrid();
            this.dgvMarker = new System.Windows.Forms.DataGridView();
            this.tpCursor.SuspendLayout();
            this.tpCalc.SuspendLayout();
            this.tpMarker.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMarker)).BeginInit();
            this.SuspendLayout();
            // 
            // tpCursor
            // 
            this.tpCursor.Controls.Add(this.listGridCursor);
            this.tpCursor.Location = new System.Drawing.Point(4, 22);
            this.tpCursor.Name = "tpCursor";
            this.tpCursor.Padding = new System.Windows.Forms.Padding(3);
            this.tpCursor.Size = new System.Drawing.Size(421, 368);
            this.tpCursor.TabIndex = 0;
            this.tpCursor.Text = "tabPage1";
            this.tpCursor.UseVisualStyleBackColor = true;
            // 
            // tpCalc
            // 
            this.tpCalc.Controls.Add(this.listGridCalc);
            this.tpCalc.Location = new System.Drawing.Point(4, 22);
            this.tpCalc.Name = "tpCalc";
            this.tpCalc.Padding = new System.Windows.Forms.Padding(3);
            this.tpCalc.Size = new System.Drawing.Size(421, 368);
            this.tpCalc.TabIndex = 1;
            this.tpCalc.Text = "tabPage2";
            this.tpCalc.UseVisualStyleBackColor = true;
            // 
            // tpMarker
            // 
            this.tpMarker.Controls.Add(this.dgvMarker);
            this.tpMarker.Location = new System.Drawing.Point(4, 22);
            this.tpMarker.Name = "tpMarker";
            this.tpMarker.Padding = new System.Windows.Forms.Padding(3);
            this.tpMarker.Size = new System.Drawing.Size(421, 368);
            this.tpMarker.TabIndex = 2;
            this.tpMarker.Text = "tabPage3";
            this.tpMarker.UseVisualStyleBackColor = true;
            // 
            // listGridCursor
            // 
            this.listGridCursor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listGridCursor.Location = new System.Drawing.Point(3, 3);
            this.listGridCursor.Name = "listGridCursor";
            this.listGridCursor.Size = new System.Drawing.Size(415, 362);
            this.listGridCursor.TabIndex = 0;
            // 
            // listGridCalc
            // 
            this.listGridCalc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listGridCalc.Location = new System.Drawing.Point(3, 3);
            this.listGridCalc.Name = "listGridCalc";
            this.listGridCalc.Size = new System.Drawing.Size(415, 362);
            this.listGridCalc.TabIndex = 0;
            // 
            // dgvMarker
            // 
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvMarker.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMarker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMarker.Location = new System.Drawing.Point(0, 0);
            this.dgvMarker.Name = "dgvMarker";
            this.dgvMarker.RowTemplate.Height = 21;
            this.dgvMarker.Size = new System.Drawing.Size(415, 362);
            this.dgvMarker.TabIndex = 0;
            this.dgvMarker.AllowUserToAddRows = false;
            this.dgvMarker.AllowUserToDeleteRows = false;
            this.dgvMarker.AllowUserToResizeColumns = false;
            this.dgvMarker.AllowUserToResizeRows = false;
            this.dgvMarker.ColumnHeadersHeight = 20;
            this.dgvMarker.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvMarker.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.dgvMarker.MultiSelect = false;
            this.dgvMarker.ReadOnly = true;
            this.dgvMarker.RowHeadersVisible = false;
            this.dgvMarker.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dgvMarker.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvMarker.RowTemplate.Height = 16;
            this.dgvMarker.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 93;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Column3";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Visible = false;
            // 
            // ListControl
            // 
            this.Name = "ListControl";
            this.Size = new System.Drawing.Size(429, 394);
            this.Controls.Add(this.tpCursor);
            this.Controls.Add(this.tpCalc);
            this.Controls.Add(this.tpMarker);
            this.tpCursor.ResumeLayout(false);
            this.tpCalc.ResumeLayout(false);
            this.tpMarker.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMarker)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
