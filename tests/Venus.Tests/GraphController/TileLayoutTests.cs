/*
 * Builds a tile panel of four main-graph tiles in a shown form and checks, through private fields
 * read by reflection, how a tile's chart and calculation list share its height. It also checks
 * that the list draws its effective value visibly. Tiles must run before any lookup, since it
 * starts the test app and shows the form, so layout and screen coordinates exist.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using VenusCommon.Controllers;
using VenusGraphController.UserControllers;
using Xunit;

namespace Venus.Tests.GraphController
{
    /// <summary>The graph tiles of the main window at its start size: four tiles of 147 pixels in a 588 high panel.</summary>
    public class TileLayoutTests
    {
        /// <summary>
        /// Reads a private instance field declared on the object's runtime type; a wrong name makes
        /// GetField return null and the call throw NullReferenceException.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // The tile panel with four tiles built as the main window's CreateTiles builds them, shown.
        static UltraTilePanel Tiles(Form form)
        {
            TestApp.Start();
            var panel = new UltraTilePanel { Dock = DockStyle.Fill };
            for (int i = 0; i < 4; i++)
            {
                var main = new TileMainGraph();
                main.SettingGraphTypeControl(VenusInfo.GraphTypeKey.MainGraph, false);
                panel.Tiles.Add(new UltraTile { Control = main });
            }
            form.ClientSize = new Size(1000, 588);
            form.Controls.Add(panel);
            form.Show();
            return panel;
        }

        /// <summary>
        /// The cast expects a MainGraph tile to host a TileBaseLineBarGraph, and throws
        /// InvalidCastException otherwise.
        /// </summary>
        static TileBaseLineBarGraph Graph(UltraTile tile)
        {
            return (TileBaseLineBarGraph)((TileMainGraph)tile.Control).GraphControl;
        }

        /// <summary>
        /// Screen coordinates let the chart and the list be compared even if they sit in different
        /// parents.
        /// </summary>
        static Rectangle OnScreen(Control c) { return c.RectangleToScreen(c.ClientRectangle); }

        [Fact]
        public void ATileAtTheStartSizeShowsItsChartAboveItsList()
        {
            using (var form = new Form())
            {
                var tile = Tiles(form).Tiles[0];
                var graph = Graph(tile);
                var chart = OnScreen(Field<Control>(graph, "tChart1"));
                var list = OnScreen(Field<Control>(graph, "listCtrl"));

                Assert.Equal(147, tile.Height);
                Assert.True(chart.Height > 0);
                Assert.True(list.Height > 0);
                // Rectangle.Bottom is Y plus Height, so a chart that ends exactly where the list
                // begins still passes.
                Assert.True(chart.Bottom <= list.Top, chart + " above " + list);
            }
        }

        [Fact]
        public void HidingTheCalcResultsGivesTheListsHeightToTheChart()
        {
            using (var form = new Form())
            {
                var graph = Graph(Tiles(form).Tiles[0]);
                var chart = Field<Control>(graph, "tChart1");
                var list = Field<Control>(graph, "listCtrl");
                // Heights are taken while the list is shown; for example, a 90 high chart over a
                // 40 high list must become 130 when the list is hidden and 90 again when it is
                // shown.
                int shown = chart.Height, listHeight = list.Height;

                graph.IsVisibleDockManager = false;
                Assert.False(list.Visible);
                Assert.Equal(shown + listHeight, chart.Height);

                graph.IsVisibleDockManager = true;
                Assert.True(list.Visible);
                Assert.Equal(shown, chart.Height);
            }
        }

        [Fact]
        public void TheCalcListShowsTheEffectiveValueAsText()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5));
            CalcContextTests.Calc(ch);
            using (var form = new Form { ClientSize = new Size(600, 400) })
            {
                // The name is qualified to avoid System.Windows.Forms.ListControl, which the using
                // directives also bring in.
                var list = new VenusGraphController.UserControllers.ListControl { Dock = DockStyle.Fill, ChContext = ch };
                form.Controls.Add(list);
                form.Show();
                list.UpdateCalcValues();
                var grid = Field<ListGrid>(list, "listGridCalc").TimeGrid;
                var row = grid.Rows.Cast<DataGridViewRow>().Last();
                // Column 3 holds the value; passing false returns the cell's whole rectangle
                // rather than only its visible part.
                var cell = grid.GetCellDisplayRectangle(3, row.Index, false);

                // The value cell of the last row (the effective value) has dark text pixels.
                using (var image = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(image, new Rectangle(Point.Empty, grid.Size));
                    // Every pixel of that rectangle is read from the off-screen copy, and
                    // brightness under 0.4 counts as text.
                    var dark = Enumerable.Range(cell.Left, cell.Width).SelectMany(x => Enumerable.Range(cell.Top, cell.Height).Select(y => image.GetPixel(x, y)))
                        .Count(p => p.GetBrightness() < 0.4f);
                    Assert.True(dark > 10, row.Cells[3].FormattedValue + ": " + dark);
                }
            }
        }
    }
}
