using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Steema.TeeChart;
using Venus.Views;
using VenusCommon;
using VenusCore.Gears.Contexts;
using VenusGraphController.UserControllers;
using VenusGraphController.UserControllers.Batch;
using Xunit;

namespace Venus.Tests
{
    /// <summary>The wizard's steps on the main window, and Settings > Calibration Settings.</summary>
    public partial class OpenAndCloseTests
    {
        // CH1 440 Hz, CH2 1 kHz, both at half full scale.
        static string Stereo()
        {
            return TestWav.Write(48000, 2, (i, c) => (short)Math.Round(0.5 * 32767 * Math.Sin(2 * Math.PI * (c == 0 ? 440 : 1000) * i / 48000)), 48000);
        }

        static object Call(VenusMain main, string name, params object[] args)
        {
            return typeof(VenusMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, args);
        }

        // Runs a step whose calculations end on the window's thread, as Open does, and waits until
        // what the step leads to is there; the notice shown at its end is answered.
        static void RunAndWait(VenusMain main, Action step, Func<bool> finished)
        {
            var saved = PointCoreAt(main);
            using (var closer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList().ForEach(f => f.Close());
                closer.Start();
                try
                {
                    step();
                    var watch = Stopwatch.StartNew();
                    while (!finished() && watch.Elapsed.TotalSeconds < 60) Application.DoEvents();
                    Assert.True(finished());
                }
                finally
                {
                    CoreAsync.SetValue(null, saved);
                }
            }
        }

        // The refresh of every tile ends by setting this.
        static Func<bool> Refreshed(VenusMain main)
        {
            var done = Field<ManualResetEvent>(main, "resetEvent");
            done.Reset();
            return () => done.WaitOne(0);
        }

        static UltraTile[] Tiles(VenusMain main)
        {
            return Field<UltraTilePanel>(main, "graphTilePanel").Tiles.OfType<UltraTile>().ToArray();
        }

        [Fact]
        public void TheWizardsNewFileGetsItsTilesAndItsAnalysisStepRuns()
        {
            OnUi(main =>
            {
                CloseAll(main);
                Open(main, TestWav.Tone(1000, 0.5, seconds: 0.5, channels: 2));

                // File > Start Wizard closes what is open; its Open File step then opens the file.
                Call(main, "ProjectCloseMain");
                Open(main, Stereo());

                var tiles = Tiles(main);
                Assert.All(tiles, t => Assert.Contains((ChannelContext)t.Tag, Core.Instance.Project.ChContexts));
                Assert.Equal(2, tiles.Count(t => t.Enabled));

                // The Analysis step's Apply ends in the refresh of every tile.
                var analysis = Enum.Parse(typeof(VenusMain).GetNestedType("ProcMode", BindingFlags.NonPublic), "Analysis");
                var refreshed = Refreshed(main);
                RunAndWait(main, () => Assert.True((bool)Call(main, "AllGraphRefresh", analysis)), refreshed);

                // Start Analysis then gives the Calc values.
                var loaded = Core.Instance.Project.ChContexts.Where(c => c.IsLoaded).ToArray();
                RunAndWait(main, () => Call(main, "AnalysisStartEvent", null, EventArgs.Empty), () => loaded.All(c => c.LinearCalcContext.Rms > 0));
                Assert.InRange(loaded[0].LinearCalcContext.Rms, 7150, 7270);
                Assert.InRange(loaded[1].LinearCalcContext.Rms, 11500, 11670);
            });
        }

        [Fact]
        public void AfterBatchCalibrationTheTilesScaleHoldsTheWaveform()
        {
            OnUi(main =>
            {
                CloseAll(main);
                Open(main, Stereo());

                // Settings > Calibration Settings: sensitivity 0.25 on each channel, Apply.
                Call(main, "menuCalibrationSettings_Click", null, EventArgs.Empty);
                var batch = main.Controls.OfType<BatchControl>().Single();
                foreach (var child in Field<List<BatchChildPanel>>(batch, "childList")) child.Setting.View.Calibration.SensitivityValue = 0.25;
                RunAndWait(main, () => Field<Button>(Field<BatchAllPanel>(batch, "allSetting"), "btnSetting").PerformClick(), Refreshed(main));

                foreach (var tile in Tiles(main).Where(t => ((ChannelContext)t.Tag).IsLoaded))
                {
                    var chart = Field<TChart>(((TileMainGraph)tile.Control).GraphControl, "tChart1");
                    var values = chart.Series.OfType<Steema.TeeChart.Styles.Series>().Where(s => s.Active).SelectMany(s => s.YValues.Value).ToArray();
                    Assert.True(values.Max() > 10000);
                    Assert.True(chart.Axes.Left.Minimum <= values.Min() && values.Max() <= chart.Axes.Left.Maximum);
                }
            });
        }
    }
}
