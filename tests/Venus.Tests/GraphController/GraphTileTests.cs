/*
 * These tests check that graph tiles draw the computed data. A calc tile's spectrum series must
 * hold the FFT result, and a Template main tile must draw the same points and the same calibrated
 * Y labels as a LineAndBar tile. A linear spectrogram frequency axis must be labelled at even
 * steps across its range. The charts are private fields, so DrawnTile reads them by reflection
 * after the tile has been put in a shown form and drawn.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using VenusCommon.Controllers;
using VenusCore.Gears.Parameters;
using VenusGraphController.UserControllers;
using Xunit;

namespace Venus.Tests.GraphController
{
    public class GraphTileTests
    {
        [Fact]
        public void CalcTileDrawsTheComputedSpectrumIntoItsChart()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5));
            // FFT is chosen so that the FreqFFTCalcContext read at the peak check holds the
            // computed result.
            ch.Parameter.Analysis.FreqAnalysisType = FreqAnalysisType.FFT;
            CalcContextTests.Calc(ch);
            var tile = new TileBaseBarGraphCalc();

            tile.MakeGraph(ch, ch.Parameter.TimeGraphCalcRange.Start, ch.Parameter.TimeGraphCalcRange.End);

            // The spectrum series holds the computed lines: the peak sits at the tone's line with its level.
            var series = tile.MyChart.Series.Cast<Series>().Single(s => s.Title == tile.GRAPH_NAME_FREQ);
            var peak = ch.FreqFFTCalcContext.Line.OrderByDescending(p => p.Y).First();
            // This finds the index of the series' highest point. Exact equality of both X and Y
            // with the context's peak means the series carries the computed values unchanged.
            var top = Enumerable.Range(0, series.Count).OrderByDescending(i => series.YValues[i]).First();
            Assert.Equal(peak.X, series.XValues[top]);
            Assert.Equal(peak.Y, series.YValues[top]);
        }

        // A main tile of the given key, shown in the form and drawn for the channel, and its chart.
        static TChart DrawnTile(Form form, VenusInfo.GraphTypeKey key, VenusCore.Gears.Contexts.ChannelContext ch, out TileMainGraph main)
        {
            main = new TileMainGraph { Dock = DockStyle.Top, Height = 300 };
            main.SettingGraphTypeControl(key, false);
            // The form is sized and shown before MakeGraphData, so the tile is laid out on screen
            // when it draws.
            form.ClientSize = new System.Drawing.Size(1000, 600);
            form.Controls.Add(main);
            form.Show();
            main.MakeGraphData(false, ch);
            // FieldInfo.GetValue throws if GraphControl is not a TileBaseLineBarGraph, so both
            // graph types must use that control or a subclass of it.
            return (TChart)typeof(TileBaseLineBarGraph).GetField("tChart1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main.GraphControl);
        }

        static double[] Points(TChart chart)
        {
            // All series' Y values are joined in series order, so comparing two charts also checks
            // that their series counts and order match.
            return chart.Series.Cast<Series>().SelectMany(s => s.YValues.Value).ToArray();
        }

        static string[] LeftLabels(TChart chart)
        {
            return chart.Axes.Left.Labels.Items.Select(i => i.Text).ToArray();
        }

        [Fact]
        public void ATemplateTileDrawsTheChannelAsALineAndBarTileDoes()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(440, 0.5, seconds: 1));
            CalcContextTests.Calc(ch);
            using (var form = new Form())
            {
                TileMainGraph main;
                var standard = DrawnTile(form, VenusInfo.GraphTypeKey.LineAndBar, ch, out main);

                // The same form is reused for the second tile. The out variable is overwritten,
                // but the first chart is still held in standard.
                var template = DrawnTile(form, VenusInfo.GraphTypeKey.Template, ch, out main);

                Assert.NotEmpty(Points(standard));
                Assert.Equal(Points(standard), Points(template));
            }
        }

        [Fact]
        public void ATemplateTileTakesTheCalibratedYAxisAsALineAndBarTileDoes()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(440, 0.5, seconds: 1));
            CalcContextTests.Calc(ch);
            using (var form = new Form())
            {
                TileMainGraph standardTile, templateTile;
                var standard = DrawnTile(form, VenusInfo.GraphTypeKey.LineAndBar, ch, out standardTile);
                var template = DrawnTile(form, VenusInfo.GraphTypeKey.Template, ch, out templateTile);

                standardTile.SetCalibrationYaxis(2.0, "Pa");
                // Both tiles get the same calibration (factor 2.0, unit "Pa"), so their left-axis
                // label texts must come out identical.
                templateTile.SetCalibrationYaxis(2.0, "Pa");

                Assert.NotEmpty(LeftLabels(standard));
                Assert.Equal(LeftLabels(standard), LeftLabels(template));
            }
        }

        [Fact]
        public void ALinearSpectrogramFrequencyAxisIsLabelledEvenlyOverItsWholeRange()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5, seconds: 1));
            ch.Parameter.Axis.IsFreqAxisLogDisplay = false;
            var chart = new TChart();

            // The axis is built over 100 to 12000 Hz with log display turned off.
            new VenusGraphController.Controllers.graphBase().AxisCreateSpectrogramY(chart, 100, 12000, "Hz", null, ch.Parameter);

            var values = chart.Axes.Left.Labels.Items.Select(i => i.Value).ToArray();
            // The label values are passed as the failure message, so a failing run shows them.
            Assert.True(values.Length >= 3, string.Join(" ", values));
            var step = values[1] - values[0];
            // Every gap between neighbouring labels must equal the first gap to 6 decimal places.
            Assert.All(values.Skip(1).Zip(values, (b, a) => b - a), d => Assert.Equal(step, d, 6));
            // The labels must cover the whole range within one step at each end: with a step of
            // 2000, the first label lies between 100 and 2100, and the last between 10000 and
            // 12000.
            Assert.InRange(values.First() - 100, 0, step);
            Assert.InRange(12000 - values.Last(), 0, step);
        }
    }
}
