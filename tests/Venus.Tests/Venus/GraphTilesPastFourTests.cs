/*
 * Opens a stereo file and a four-channel file in the shared main window and checks that all six
 * channels, including those past the fourth tile, get tiles in channel order, drawn charts and
 * graph list rows.
 */
using System.Linq;
using Infragistics.Win.Misc;
using Steema.TeeChart;
using VenusCommon;
using VenusCore.Gears.Contexts;
using VenusGraphController.UserControllers;
using Xunit;

namespace Venus.Tests
{
    /// <summary>Graphs past the fourth tile in the main window.</summary>
    public partial class OpenAndCloseTests
    {
        [Fact]
        public void AFourChannelFileOpenedAfterAStereoOneGetsDrawnTilesAndGraphListRowsForAllSixGraphs()
        {
            OnUi(main =>
            {
                CloseAll(main);

                Open(main, TestWav.Tone(440, 0.5, seconds: 0.5, channels: 2), TestWav.Tone(1000, 0.5, seconds: 0.5, channels: 4));

                var tiles = Field<UltraTilePanel>(main, "graphTilePanel").Tiles.OfType<UltraTile>().ToArray();
                // Order matters: the loaded channels' graph names must appear on the tiles in the
                // same sequence.
                Assert.Equal(Core.Instance.Project.ChContexts.Where(ch => ch.IsLoaded).Select(ch => ch.Parameter.GraphName), tiles.Select(t => (ChannelContext)t.Tag).Where(ch => ch.IsLoaded).Select(ch => ch.Parameter.GraphName));
                Assert.Equal(6, tiles.Count(t => t.Enabled && Field<TChart>(((TileMainGraph)t.Control).GraphControl, "tChart1").Series.Any(s => s.Count > 0)));
                Assert.Equal(6, Field<mainTreeGraphList>(main, "mainTreeGraphList2").GetGraphListCount());

                // Closing again leaves the shared window empty for the next test.
                CloseAll(main);
            });
        }
    }
}
