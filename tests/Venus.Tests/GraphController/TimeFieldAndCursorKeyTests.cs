/*
 * Tests a graph tile that shows an opened tone in a real form. Tile opens a generated 440 Hz tone
 * as a channel and calculates it. It then puts a TileMainGraph in the form, shows the form, draws
 * the channel and returns the inner line/bar tile. The tests reach private fields such as tChart1
 * and listCtrl by reflection. Raise then fires the controls' protected mouse and key handlers
 * directly, so no real input is needed. Each test owns its form in a using block, so the tile and
 * its chart go away with it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VenusCommon.Controllers;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusGraphController.UserControllers;
using Xunit;

namespace Venus.Tests.GraphController
{
    /// <summary>A graph tile of an opened file: its range fields when its window closes, and its cursor keys.</summary>
    public class TimeFieldAndCursorKeyTests
    {
        // A tile built as the main window's CreateTiles builds it, shown in the form with the channel's graph drawn.
        static TileBaseLineBarGraph Tile(Form form, out ChannelContext ch, FreqAnalysisType? freq = null)
        {
            // The channel is a one-second 440 Hz tone, opened and calculated through the helpers
            // of CalcContextTests.
            ch = CalcContextTests.Open(TestWav.Tone(440, 0.5, seconds: 1));
            // The analysis type must be set before Calc so that the calculation uses it; passing
            // null keeps the channel's own type.
            if (freq.HasValue) ch.Parameter.Analysis.FreqAnalysisType = freq.Value;
            CalcContextTests.Calc(ch);
            var main = new TileMainGraph { Dock = DockStyle.Fill };
            main.SettingGraphTypeControl(VenusInfo.GraphTypeKey.Standard, false);
            // The form is sized and shown before the graph is drawn; the click tests compute their
            // positions from the chart's resulting width, height and axes.
            form.ClientSize = new Size(1000, 300);
            form.Controls.Add(main);
            form.Show();
            main.MakeGraphData(false, ch);
            // The cast throws if the Standard graph type puts any control other than a
            // TileBaseLineBarGraph in GraphControl.
            return (TileBaseLineBarGraph)main.GraphControl;
        }

        static void Raise(Control c, string name, EventArgs e)
        {
            // Invoke on the virtual On* method dispatches to the control's override. An unknown
            // name gives a null method and a NullReferenceException, and a handler's exception
            // comes back wrapped in TargetInvocationException.
            typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        [Fact]
        public void ClosingTheWindowOfATileWhoseRangeFieldsAreUntouchedShowsNoMessage()
        {
            using (var form = new Form())
            {
                ChannelContext ch;
                Tile(form, out ch);
                int messages = 0;
                // The timer is started before Close and disposed right after it, so it only counts
                // message boxes that come up while the window closes.
                using (var closer = new Timer { Interval = 50 })
                {
                    // A message box's modal loop lets the timer tick; each box found by its type
                    // name is counted and closed, so the close can finish.
                    closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList().ForEach(f => { messages++; f.Close(); });
                    closer.Start();
                    form.Close();
                }
                Assert.Equal(0, messages);
            }
        }

        [Fact]
        public void RightAndShiftRightMoveTheTilesCursorByOneAndTenPoints()
        {
            using (var form = new Form())
            {
                ChannelContext ch;
                var chart = (CommentableChart)typeof(TileBaseLineBarGraph).GetField("tChart1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tile(form, out ch));
                // A click in the middle of the chart puts the cursor there.
                int x = chart.Width / 2;
                // A down and up at the same point make a click rather than a drag.
                Raise(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, chart.Height / 2, 0));
                Raise(chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, chart.Height / 2, 0));
                var points = ch.LinearContext.Data.Select(p => p.X).ToArray();
                // Index of the last point at or before the cursor, assuming X ascends; with points
                // 0, 10, 20, 30 and the cursor at 20, the count is 3 and the index is 2.
                int clicked = points.Count(p => p <= ch.Parameter.TimeGraphCursor.X) - 1;

                Raise(chart, "OnKeyDown", new KeyEventArgs(Keys.Right));
                Assert.Equal(points[clicked + 1], ch.Parameter.TimeGraphCursor.X);

                Raise(chart, "OnKeyDown", new KeyEventArgs(Keys.Right | Keys.Shift));
                // Shift+Right moves ten points on from clicked+1, so the cursor lands at
                // clicked+11; the tone needs at least eleven points after the click.
                Assert.Equal(points[clicked + 11], ch.Parameter.TimeGraphCursor.X);
            }
        }

        [Fact]
        public void UpAndDownOnATilesEmptyListsLeaveTheProgramRunning()
        {
            using (var form = new Form())
            {
                ChannelContext ch;
                var list = typeof(TileBaseLineBarGraph).GetField("listCtrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tile(form, out ch));
                // The frequency grid of the calc list and the marker list: a tone without markers leaves both empty.
                foreach (var name in new[] { "listGridCalc", "dgvMarker" })
                {
                    var value = list.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
                    // dgvMarker is a DataGridView itself, so `as` returns it. listGridCalc is a
                    // ListGrid, `as` gives null, and its FreqGrid is used instead.
                    var grid = value as DataGridView ?? ((ListGrid)value).FreqGrid;
                    // This precondition makes the key presses run on a grid with no current cell.
                    Assert.Null(grid.CurrentCell);
                    // The test passes if neither key throws; there is nothing else to assert.
                    Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Up));
                    Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Down));
                }
            }
        }

        [Fact]
        public void DrawingATileAgainKeepsTheCommentsOfItsMarkers()
        {
            using (var form = new Form())
            {
                ChannelContext ch;
                Tile(form, out ch);
                ch.Parameter.Markers.Add(new Marker { Type = MarkerType.UserMarker01, SelectRange = new SelectRange(1000000, 5000000), Comment = "truck" });
                // Controls[0] is the TileMainGraph that Tile added to the form.
                var main = (TileMainGraph)form.Controls[0];

                // Each drawing puts the channel's markers on the chart anew.
                main.MakeGraphData(false, ch);
                main.MakeGraphData(false, ch);

                // Single also fails if redrawing left more than one marker.
                Assert.Equal("truck", ch.Parameter.Markers.Single().Comment);
            }
        }

        [Fact]
        public void DraggingARangeIntoAMarkerLeavesTheMarkerWhereItIs()
        {
            using (var form = new Form())
            {
                ChannelContext ch;
                var chart = (CommentableChart)typeof(TileBaseLineBarGraph).GetField("tChart1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tile(form, out ch));
                double min = chart.Axes.Bottom.Minimum, span = chart.Axes.Bottom.Maximum - min;
                // The marker spans 40% to 60% of the visible bottom axis, truncated to long.
                var range = new SelectRange((long)(min + span * 0.4), (long)(min + span * 0.6));
                ch.Parameter.Markers.Add(new Marker { Type = MarkerType.UserMarker01, SelectRange = range });
                ((TileMainGraph)form.Controls[0]).MakeGraphData(false, ch);

                // A drag from before the marker to its middle.
                int x1 = chart.Axes.Bottom.CalcPosValue(min + span * 0.2), x2 = chart.Axes.Bottom.CalcPosValue(min + span * 0.5), y = chart.Height / 2;
                // The drag starts at 20%, before the marker, and the move keeps the left button
                // down with zero clicks.
                Raise(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x1, y, 0));
                Raise(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x2, y, 0));
                Raise(chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2, y, 0));

                // The marker's range must still equal the one it was created with.
                Assert.Equal(range, ch.Parameter.Markers.Single().SelectRange);
            }
        }

        [Fact]
        public void TheOctaveCursorListTakesTheBandsItHasRowsForWhenTheBandsGrow()
        {
            using (var form = new Form())
            {
                ChannelContext ch;
                var tile = Tile(form, out ch, FreqAnalysisType.OCT);
                var list = (VenusGraphController.UserControllers.ListControl)typeof(TileBaseLineBarGraph).GetField("listCtrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tile);
                var grid = ((ListGrid)list.GetType().GetField("listGridCursor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list)).FreqGrid;

                // Cursor data that holds one band more than the list has rows for.
                var old = ch.FreqOctCursorContext;
                // The new cursor data has one extra band. Line repeats the last value and Freq
                // doubles the last frequency, so 8000 would become 16000. Bar is kept.
                ch.FreqOctCursorContext = new FreqOctCursorContext
                {
                    Bar = old.Bar,
                    Line = old.Line.Concat(new[] { old.Line.Last() }).ToArray(),
                    Freq = old.Freq.Concat(new[] { 2 * old.Freq.Last() }).ToArray()
                };
                // The list re-reads the replaced cursor context here.
                list.UpdateCursorValues();

                // Each band row shows its band's value.
                Assert.All(grid.Rows.Cast<DataGridViewRow>().Skip(2), r => Assert.NotNull(r.Cells[3].Value));
            }
        }
    }
}
