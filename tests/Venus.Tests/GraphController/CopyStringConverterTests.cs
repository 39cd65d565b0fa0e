/*
 * These tests check how the list control's copy command turns grids into clipboard text:
 * tab-separated, quoted cells with a header row first and CRLF after each row. Cell values come
 * from tooltip texts rather than cell values. The calc tab keeps the name and value columns and
 * drops the units, and the marker tab copies the marker grid as it stands. An empty grid gives
 * null, and copying an empty list leaves the clipboard unchanged.
 */
using System.Windows.Forms;
using VenusGraphController.UserControllers;
using Xunit;

namespace Venus.Tests.GraphController
{
    public class CopyStringConverterTests
    {
        // The factory as the list control builds it for its copy command.
        static readonly DgvToCopyStringFactory Factory =
            new DgvToCopyStringFactory(new DgvToCopyStringConverter(), new MarkerGridToCopyStringConverter());

        // The list grid shows values in cell tooltips: the name, the value with its unit, and the unit.
        static ListGrid CalcGrid(params string[][] rows)
        {
            var grid = new ListGrid();
            var dgv = grid.ActiveGrid;
            // With user row-adding left on, the grid would end in a blank new-row placeholder that
            // could be copied as an extra row.
            dgv.AllowUserToAddRows = false;
            // The expected header "Level" shows the bracketed unit being cut from "Level[dB]".
            dgv.Columns[ListGrid.COL_ITEM].HeaderText = "Frequency";
            dgv.Columns[ListGrid.COL_VALUE].HeaderText = "Level[dB]";
            dgv.Columns[ListGrid.COL_UNIT].ToolTipText = "[dB]";
            foreach (var r in rows)
            {
                var i = dgv.Rows.Add();
                dgv[ListGrid.COL_ITEM, i].ToolTipText = r[0];
                dgv[ListGrid.COL_VALUE, i].ToolTipText = r[1];
                dgv[ListGrid.COL_UNIT, i].ToolTipText = r[2];
            }
            return grid;
        }

        [Fact]
        public void CalcTabCopiesNameAndValueOfEveryRowWithoutUnits()
        {
            // The expected text shows units cut from the values as well: "100Hz" becomes "100" and
            // "62.5dB" becomes "62.5". The unit column does not appear at all.
            var grid = CalcGrid(new[] { "100Hz", "62.5dB", "dB" }, new[] { "1000Hz", "48.0dB", "dB" });

            var text = Factory.New(TABKEY.CALC, grid, grid, new DataGridView()).ToString();

            Assert.Equal("\"Frequency\"\t\"Level\"\r\n\"100\"\t\"62.5\"\r\n\"1000\"\t\"48.0\"\r\n", text);
        }

        [Fact]
        public void MarkerTabCopiesTheMarkerGrid()
        {
            // The placeholder row is turned off here too, so the grid holds exactly the one marker
            // row.
            var markers = new DataGridView { AllowUserToAddRows = false };
            markers.Columns.Add("time", "Start");
            markers.Columns.Add("type", "Type");
            var i = markers.Rows.Add();
            markers[0, i].ToolTipText = "00:00:01.000";
            markers[1, i].ToolTipText = "Comment";
            var grid = CalcGrid(new[] { "100Hz", "62.5dB", "dB" });

            // For the marker tab only the last grid is read; the calc grid given alongside it
            // leaves no trace in the output.
            var text = Factory.New(TABKEY.MARKER, grid, grid, markers).ToString();

            Assert.Equal("\"Start\"\t\"Type\"\r\n\"00:00:01.000\"\t\"Comment\"\r\n", text);
        }

        [Fact]
        public void AnEmptyGridGivesNothingToCopy()
        {
            // A grid with no rows gives null instead of a header-only string.
            Assert.Null(Factory.New(TABKEY.CURSOR, CalcGrid(), CalcGrid(), new DataGridView()));
        }

        [Fact]
        public void CopyingAnEmptyListLeavesTheClipboardAsItWas()
        {
            // A known value is put on the clipboard first, so the test can tell that the copy left
            // it untouched.
            Clipboard.SetText("before");

            // A new ListControl has no rows, so there is nothing to copy.
            new VenusGraphController.UserControllers.ListControl().SetClipboard(TABKEY.MARKER);

            Assert.Equal("before", Clipboard.GetText());
        }
    }
}
