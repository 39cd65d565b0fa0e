/*
 * Holds grid state and pushes each change onto a WinForms DataGridView once Bind has connected the
 * two. Each property setter stores its value and raises a change notification for that property.
 * Bind registers, per property, an action that copies the new value onto the grid, so changes only
 * reach the grid after Bind has run. Rows are built from the grid's current columns, so Columns
 * (or a DataSource) should be set before Rows and ColumnHeaderNames. Bind also sets up
 * CopyToClipboard and can attach a tooltip handler that shows each cell's value.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using VenusGraphController.UserControllers.CommonControls.ViewModel;

namespace VenusGraphController.UserControllers.CommonControls.ViewModel
{
    public class UserDataGridViewModel : IImpleNotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged
    {
        #region IImpleNotifyPropertyChanged メンバ

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Exposes the event's delegate so code outside this class can raise it, since C# only lets
        /// the declaring class invoke an event.
        /// </summary>
        public System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler
        {
            get { return this.PropertyChanged; }
        }

        #endregion

        System.Collections.Generic.IList<object[]> rows = null;
        System.Windows.Forms.DataGridViewColumn[] columns = null;
        object dataSource = null;
        string[] columnHeaderNames = null;
        System.Windows.Forms.DataGridViewCell currentCell = null;
        System.Windows.Forms.DataGridViewCell firstDisplayedCell = null;
        bool isShowValueOnToolTip = false;
        System.Windows.Forms.DataGridViewCellBorderStyle cellBorderStyle = 0;

        /// <summary>
        /// Call once per grid. Every later property assignment is forwarded to this grid.
        /// </summary>
        public void Bind(System.Windows.Forms.DataGridView dgv)
        {
            this.AddPropertyChanged(
                x => x.Rows
                , (x) =>
                {
                    // The grid is fully rebuilt on each Rows assignment, so earlier rows and edits
                    // are dropped.
                    dgv.Rows.Clear();
                    var newRows = x.Rows.Select(values =>
                    {
                        var newRow = new System.Windows.Forms.DataGridViewRow();
                        // CreateCells builds cells from the grid's existing column templates and
                        // fills them in order from values.
                        newRow.CreateCells(dgv, values);
                        return newRow;
                    });

                    // Adding all rows in one AddRange avoids a separate insert for each row.
                    dgv.Rows.AddRange(newRows.ToArray());
                });

            this.AddPropertyChanged(
                x => x.ColumnHeaderNames
                , (x) =>
                {

                    // Header names are matched by position: name i goes to column i.
                    var columns = dgv.Columns.Cast<System.Windows.Forms.DataGridViewColumn>().ToArray();
                    for (int i = 0; i < columns.Count(); i++)
                        columns[i].HeaderText = x.ColumnHeaderNames[i];
                });

            this.AddPropertyChanged(
                x => x.Columns
                , (x) =>
                {
                    // Existing columns are cleared first so the new array replaces them rather
                    // than being appended.
                    dgv.Columns.Clear();
                    dgv.Columns.AddRange(x.Columns);
                });

            this.AddPropertyChanged(
                x => x.DataSource
                , x => dgv.DataSource = x.DataSource);

            this.AddPropertyChanged(
                x => x.CurrentCell
                , x => dgv.CurrentCell = x.currentCell);

            this.AddPropertyChanged(
                x => x.FirstDisplayedCell,
                x => dgv.FirstDisplayedCell = x.firstDisplayedCell);

            this.AddPropertyChanged(
                x => x.IsShowValueOnToolTip,
                x => AddToolTipTextEvent(dgv, x.IsShowValueOnToolTip));

            this.AddPropertyChanged(
                x => x.CellBorderStyle,
                x => dgv.CellBorderStyle = x.CellBorderStyle);

            CopyToClipboard = () =>
                {
                    dgv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
                    dgv.SelectAll();
                    var content = dgv.GetClipboardContent();
                    if (content != null)
                        Clipboard.SetDataObject(content);
                };
        }

        /// <summary>
        /// true subscribes the cell-value tooltip handler to the grid, and false unsubscribes it.
        /// </summary>
        private void AddToolTipTextEvent(DataGridView dgv, bool flg)
        {
            if (flg)
            {
                dgv.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(dgv_CellToolTipTextNeeded);
            }
            else
            {
                // Removal works with a new delegate instance because delegates for the same target
                // and method compare equal.
                dgv.CellToolTipTextNeeded -= new DataGridViewCellToolTipTextNeededEventHandler(dgv_CellToolTipTextNeeded);
            }
        }

        void dgv_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Header cells report index -1, so only body cells get a value tooltip.
            if (e.ColumnIndex >= 0
                && e.RowIndex >= 0)
            {
                var value = (sender as DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                // A null cell value becomes an empty tooltip instead of throwing on ToString.
                e.ToolTipText = value == null ? string.Empty : value.ToString();
            }
        }

        /// <summary>
        /// Assigning a new list triggers a full rebuild of the grid rows. Changing the existing
        /// list's contents does not raise a notification.
        /// </summary>
        public IList<object[]> Rows
        {
            get { return this.rows; }
            set
            {
                this.rows = value;
                this.OnPropertyChanged(o => o.Rows);
            }
        }

        public DataGridViewColumn[] Columns
        {
            get { return this.columns; }
            set
            {
                this.columns = value;
                this.OnPropertyChanged(o => o.Columns);
            }
        }

        public object DataSource
        {
            get { return this.dataSource; }
            set
            {
                this.dataSource = value;
                this.OnPropertyChanged(o => o.DataSource);
            }
        }

        public string[] ColumnHeaderNames
        {
            get { return this.columnHeaderNames; }
            set
            {
                this.columnHeaderNames = value;
                this.OnPropertyChanged(o => o.ColumnHeaderNames);
            }
        }

        public DataGridViewCell CurrentCell
        {
            get { return this.currentCell; }
            set
            {
                this.currentCell = value;
                this.OnPropertyChanged(o => o.CurrentCell);
            }
        }

        public DataGridViewCell FirstDisplayedCell
        {
            get { return this.firstDisplayedCell; }
            set
            {
                this.firstDisplayedCell = value;
                this.OnPropertyChanged(o => o.FirstDisplayedCell);
            }
        }

        public bool IsShowValueOnToolTip
        {
            get { return this.isShowValueOnToolTip; }
            set
            {
                this.isShowValueOnToolTip = value;
                this.OnPropertyChanged(o => o.IsShowValueOnToolTip);
            }
        }

        public DataGridViewCellBorderStyle CellBorderStyle
        {
            get { return this.cellBorderStyle; }
            set
            {
                this.cellBorderStyle = value;
                this.OnPropertyChanged(o => o.CellBorderStyle);
            }
        }

        /// <summary>
        /// Null until Bind runs. After that it selects every cell and places it on the clipboard
        /// with header text included. If GetClipboardContent returns nothing, the clipboard is left
        /// as it was.
        /// </summary>
        public Action CopyToClipboard {get; private set;}
    }
}
