/*
 * Replaces a DataGridView's built-in cell tooltips with a single ToolTip that shows a cell's
 * ToolTipText as soon as the mouse enters the cell. The constructor hooks three grid events and
 * turns off the grid's own tips. On entering a cell, the handler resolves the cell by index, skips
 * blank text and shows the tip; leaving the cell disposes the tip. One tooltip field is shared and
 * tagged with the cell it was made for, so the same cell reuses it and a different cell replaces
 * it. Dispose detaches the handlers again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Haskellable.Code;

namespace VenusGraphController.UserControllers
{
    // This class handles a certain rare circumstance
    // where ToolTips are to be displayed within cells
    // of a DataGridView, as per the following SO thread:
    // http://stackoverflow.com/q/382910/369320
    public class DataGridTooltipExtension : IDisposable
    {
        public DataGridTooltipExtension(DataGridView grid)
        {
            // The grid is kept so Dispose can unsubscribe; a null grid throws on the first event
            // subscription below.
            this.grid = grid;
            this.grid.CellMouseEnter += grid_CellMouseEnter;
            this.grid.CellMouseLeave += grid_CellMouseLeave;
            this.grid.CellToolTipTextChanged += grid_CellToolTipTextChanged;
            // With the grid's own tips off, only the ToolTip built here appears, so two tips never
            // show together.
            this.grid.ShowCellToolTips = false;
        }

        /// <summary>
        /// All delays are zero so the tip appears the moment SetToolTip is called; Tag records the
        /// cell the tip belongs to, which IsSameObject compares against.
        /// </summary>
        private ToolTip MakeTooltip(object tag)
        {
            return new ToolTip
            {
                ReshowDelay = 0,
                InitialDelay = 0,
                AutomaticDelay = 0,
                // Mono restarts its tooltip timer with AutoPopDelay, and a 0 ms timer throws and ends the
                // program: there the tip stays up as long as it may instead.
                AutoPopDelay = Type.GetType("Mono.Runtime") != null ? 32767 : 0,
                Tag = tag
            };
        }

        /// <summary>
        /// Reuses the open tip when it was made for the same cell; for any other cell the old one
        /// is disposed first, so at most one ToolTip from this class is alive at a time.
        /// </summary>
        private ToolTip GetTooltip(object tag)
        {
            if (tooltip == null)
            {
                tooltip = MakeTooltip(tag);
            }
            else if (!IsSameObject(tag))
            {
                CloseTooltip();
                tooltip = MakeTooltip(tag);
            }
            return tooltip;
        }


        private void grid_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            ShowToolTip(sender, e);
        }

        // fixes a bug where if we popup and then move into a cell with different Tooltip text,
        // then we don't show the new tooltip text.
        private void grid_CellToolTipTextChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only refreshes when the changed cell is the one the open tip belongs to; a text
            // change on any other cell is ignored.
            if (!IsSameObject(GetCell(sender, e))) return;
            ShowToolTip(sender, e);
        }

        /// <summary>
        /// Yields true only when tag and the current tooltip both exist and the tooltip's Tag is
        /// the very same object; both sides are typed object, so == compares references, not cell
        /// contents.
        /// </summary>
        private bool IsSameObject(object tag)
        {
            var dum = tag
                .ToMaybe()
                .SelectMany(cell => tooltip.ToMaybe(), (cell, tip) => new { cell, tip })
                .Where(a => a.tip.Tag == a.cell)
                .Select(a => 0);
            return dum.IsSomething;
        }

        /// <summary>
        /// A cell whose ToolTipText is null, empty or whitespace shows nothing and leaves any open
        /// tip unchanged.
        /// </summary>
        private void ShowToolTip(object sender, DataGridViewCellEventArgs e)
        {
            var dummy = GetCell(sender, e)
                .ToMaybe()
                .SelectMany(cell => cell.ToolTipText.ToMaybe(), (cell, text) => new { cell, text })
                .Where(a => !string.IsNullOrWhiteSpace(a.text))
                .Select(a => new { a.text, a.cell });

            dummy.On(x =>
            {
                ShowTooltip(x.text, sender as Control, x.cell);
            });

        }

        /// <summary>
        /// Returns null for header or out-of-range positions; for example, a row-header cell
        /// arrives with ColumnIndex -1 and fails the non-negative check.
        /// </summary>
        private DataGridViewCell GetCell(object sender, DataGridViewCellEventArgs e)
        {
            return ((sender as DataGridView)
                .ToMaybeAs()
                .Where(grid => grid.Columns.Count > e.ColumnIndex)
                .Where(grid => grid.Rows.Count > e.RowIndex)
                .Where(grid => e.ColumnIndex >= 0)
                .Where(grid => e.RowIndex >= 0)
                .SelectMany(grid => grid[e.ColumnIndex, e.RowIndex].ToMaybe(), (grid, cell) => cell))
                .Return(() => (DataGridViewCell)null);
        }

        private void grid_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            CloseTooltip();
        }

        private void ShowTooltip(string message, Control ctrl, object tag)
        {
            var theTooltip = GetTooltip(tag);
            theTooltip.SetToolTip(ctrl, message);
        }

        private void CloseTooltip()
        {
            // Returns early when no tip is open; clearing the field makes GetTooltip build a fresh
            // one next time.
            if (tooltip == null) return;
            tooltip.Dispose();
            tooltip = null;
        }

        public void Dispose()
        {
            // Removes exactly the three handlers attached in the constructor.
            grid.CellMouseEnter -= grid_CellMouseEnter;
            grid.CellMouseLeave -= grid_CellMouseLeave;
            grid.CellToolTipTextChanged -= grid_CellToolTipTextChanged;
        }

        private ToolTip tooltip;
        private DataGridView grid;
    }
}
