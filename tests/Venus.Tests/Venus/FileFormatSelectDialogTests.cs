using System.Linq;
using Infragistics.Win.UltraWinGrid;
using Venus.Views;
using VenusCommon;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project.CommandLine;
using Xunit;

namespace Venus.Tests
{
    public class FileFormatSelectDialogTests
    {
        /// <summary>
        /// Saving as WAV offers waveform graphs only: the graph the dialog is opened for comes ticked,
        /// a level graph of the same file, synchronized with it, stays listed but cannot be ticked.
        /// </summary>
        [Fact]
        public void SavingAsWavOffersOnlyWaveformGraphs()
        {
            TestApp.Start();
            var path = TestWav.Tone(1000, 0.5, channels: 2);
            Core.Instance.Project.LoadFile(new ReadWavFiles(fs => true, fs => { }).GetFileList(new[] { path }));
            var chs = Core.Instance.Project.ChContexts.Where(c => c.IsLoaded && c.Parameter.Files.Any(f => f.FileInfo.FullName == path)).ToArray();
            // The program draws each opened channel's monitor; the main window's tests later close these channels there.
            foreach (var ch in chs) DataContextController.ReadAndCalcMonitorSync(ch);
            chs[0].Parameter.Analysis.TimeAnalysisType = TimeAnalysisType.Wave;
            chs[1].Parameter.Analysis.TimeAnalysisType = TimeAnalysisType.Level;
            foreach (var ch in chs) ch.Parameter.IsSync = true;
            // The graph tiles' analysis view, as the settings panel makes it when a type is chosen; the dialog lists every loaded channel.
            foreach (var ch in Core.Instance.Project.ChContexts.Where(c => c.IsLoaded && c.Parameter.AnalysisOrGvAnalysis == null)) ch.Parameter.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(ch);

            using (var dialog = new FileFormatSelectDialog(chs[0], true))
            {
                dialog.Show();
                var rows = ((UltraGrid)dialog.Controls.Find("ultragridGraph", true)[0]).Rows;
                UltraGridRow wave = rows.Single(r => r.Cells["Context"].Value == chs[0]), level = rows.Single(r => r.Cells["Context"].Value == chs[1]);

                Assert.Equal(1, dialog.FileFormatType);
                Assert.True((bool)wave.Cells[0].Value);
                Assert.Equal(Activation.AllowEdit, wave.Activation);
                Assert.Equal(Activation.Disabled, level.Activation);
                Assert.True(dialog.Controls.Find("btnOK", true)[0].Enabled);
            }
        }
    }
}
