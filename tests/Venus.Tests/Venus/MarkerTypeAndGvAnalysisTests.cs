/*
 * Tests on the shared main window through OnUi. Each one closes all files, opens a half-second
 * two-channel 1 kHz tone and invokes a private event handler by reflection. Both change settings
 * that later tests on the same window also see, so they restore them in finally.
 */
using System;
using System.Linq;
using System.Reflection;
using Infragistics.Win.Misc;
using Venus.Views;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.Gears.Parameters;
using VenusGraphController.UserControllers;
using Xunit;

namespace Venus.Tests
{
    /// <summary>The marker type drop-down and the GV analysis start, in the main window.</summary>
    public partial class OpenAndCloseTests
    {
        /// <summary>
        /// Passes the sender and EventArgs.Empty to the named private handler of VenusMain.
        /// </summary>
        static void Handler(VenusMain main, string name, object sender)
        {
            typeof(VenusMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new[] { sender, EventArgs.Empty });
        }

        [Fact]
        public void AMarkerTypePickedInTheDropDownGoesToTheGraphs()
        {
            OnUi(main =>
            {
                CloseAll(main);
                Open(main, TestWav.Tone(1000, 0.5, seconds: 0.5, channels: 2));
                var info = Core.Instance.Project.AppSetting.InfoWindow;
                // Starting from 0 shows that the change to 3 comes from the pick.
                info.MarkerTypeSelect = 0;
                try
                {
                    // The drop-down item at index 3 is the sender, the item the user would have
                    // clicked.
                    Handler(main, "toolDropDownAddUserMarker_Click", main.toolDropDownAddUserMarker.DropDownItems[3]);

                    Assert.Equal(3, info.MarkerTypeSelect);
                    // Index 3 must reach every tile's chart as UserMarker04.
                    Assert.All(Field<UltraTilePanel>(main, "graphTilePanel").Tiles.OfType<UltraTile>(),
                        t => Assert.Equal(MarkerType.UserMarker04, Field<CommentableChart>(((TileMainGraph)t.Control).GraphControl, "tChart1").CommentType));
                }
                finally
                {
                    info.MarkerTypeSelect = 0;
                }
            });
        }

        [Fact]
        public void AGvTimeFrequencyDistortionAnalysisSwitchesTheTimeAxisToDecibels()
        {
            OnUi(main =>
            {
                CloseAll(main);
                Open(main, TestWav.Tone(1000, 0.5, seconds: 0.5, channels: 2));
                var parameter = VenusSettingData.GetInstance().activePanel.Parameter;
                var type = parameter.GvAnalysis.TimeAnalysisType;
                // Starting from false shows that the handler itself switches the axis to decibels.
                parameter.Axis.IsTimeAxisDBDisplay = false;
                parameter.GvAnalysis.TimeAnalysisType = TimeAnalysisType.TimeFrequencyAnalysis;
                try
                {
                    Handler(main, "GvAnalysisStartEvent", null);

                    Assert.True(parameter.Axis.IsTimeAxisDBDisplay);
                }
                finally
                {
                    // The saved type and the false flag are restored, whatever the assertion's
                    // outcome.
                    parameter.GvAnalysis.TimeAnalysisType = type;
                    parameter.Axis.IsTimeAxisDBDisplay = false;
                }
            });
        }
    }
}
