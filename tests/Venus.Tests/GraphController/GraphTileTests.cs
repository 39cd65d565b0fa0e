using System.Linq;
using Steema.TeeChart.Styles;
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
            ch.Parameter.Analysis.FreqAnalysisType = FreqAnalysisType.FFT;
            // Calculated first, so the FFT line spectrum exists when the graph is made.
            CalcContextTests.Calc(ch);
            var tile = new TileBaseBarGraphCalc();

            tile.MakeGraph(ch, ch.Parameter.TimeGraphCalcRange.Start, ch.Parameter.TimeGraphCalcRange.End);

            // The spectrum series holds the computed lines: the peak sits at the tone's line with its level.
            var series = tile.MyChart.Series.Cast<Series>().Single(s => s.Title == tile.GRAPH_NAME_FREQ);
            // Exact equality: the series must hold the computed X and Y without rescaling.
            var peak = ch.FreqFFTCalcContext.Line.OrderByDescending(p => p.Y).First();
            var top = Enumerable.Range(0, series.Count).OrderByDescending(i => series.YValues[i]).First();
            Assert.Equal(peak.X, series.XValues[top]);
            Assert.Equal(peak.Y, series.YValues[top]);
        }
    }
}
