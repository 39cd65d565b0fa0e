/*
 * Saves analysed channels as text and checks the results: the tonal module's FFT writer must
 * report that it finished without being canceled, and a GV level file under DIN with KB weighting
 * must head its maximum column with the KB maximum text. Both tests open a generated tone and
 * calculate it through CalcContextTests. They then write into a new folder under the temp path and
 * delete that folder's parent at the end.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using VenusCore.FileReader;
using VenusCore.Gears.Modules.Tonal.FileWriter;
using VenusCore.Gears.Parameters;
using VenusCommon;
using Xunit;

namespace Venus.Tests
{
    public class SaveTextTests
    {
        static string NewFolder()
        {
            // A GUID folder for each call keeps runs apart; the path returned is its "out" child,
            // so deleting the parent removes everything the test wrote.
            return Path.Combine(Path.GetTempPath(), "venuscore_" + Guid.NewGuid().ToString("N"), "out");
        }

        /// <summary>The FFT spectrum written for the tonal module reports its completion, as every text save does.</summary>
        [Fact]
        public void AnFftSavedWithoutDataReportsItsCompletion()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5));
            ch.Parameter.Analysis.FreqAnalysisType = FreqAnalysisType.FFT;
            CalcContextTests.Calc(ch);
            ch.Project.GetXMLString = Core.Instance.GetXMLString;
            var dir = NewFolder();
            Directory.CreateDirectory(dir);

            // canceled stays null unless the save calls back; false means the save finished and
            // was not canceled.
            bool? canceled = null;
            new SaveGraphToTextFreqFftWithoutData(',', CultureInfo.InvariantCulture).Save(dir, ch, ch.Project.AppSetting, string.Empty, c => canceled = c);

            Assert.Equal(false, canceled);
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }

        /// <summary>A GV velocity level under DIN with KB weighting heads its maximum as the KB maximum.</summary>
        [Fact]
        public void AGvLevelUnderDinWithKbWeightingHeadsItsMaximumAsKbMax()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(20, 0.5));
            ch.Parameter.Analysis.TimeAnalysisType = TimeAnalysisType.Level;
            CalcContextTests.Calc(ch);
            // Only the header is read: the levels come from the plain analysis, then GV is switched on for the save.
            var gv = ch.Parameter.GvAnalysis;
            gv.Iso_Din = Standard.DIN;
            gv.Dimensional = Dimmention.Vel;
            gv.TimeAnalysisType = TimeAnalysisType.Level;
            gv.DispTimeFrequencyWeighting = DispFrequencyWeighting.KB;
            gv.IsEnabled = true;
            ch.Project.GetXMLString = Core.Instance.GetXMLString;
            // AnalysisOrGvAnalysis is built only after every GV setting above has been set, so it
            // is made from the final GV state.
            ch.Parameter.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(ch);
            var dir = NewFolder();

            var saved = new ManualResetEvent(false);
            // SaveText reports through its callback; the test waits up to 30 seconds for the
            // callback and fails if it does not come.
            ch.Project.SaveText(dir, ch, false, 0, "", c => saved.Set(), Encoding.UTF8, ',');
            Assert.True(saved.WaitOne(30000));

            // Single fails unless exactly one file under the folder matches the GV level pattern.
            var lines = File.ReadAllLines(Directory.GetFiles(dir, "*_GV_Level_Tshort*", SearchOption.AllDirectories).Single());
            // The header row is the line after the quoted GV section title; its second field is
            // the maximum column.
            var header = lines[Array.IndexOf(lines, "\"[Calc Data (GV)]\"") + 1].Split(',');
            // The expected heading is looked up in the configured language, so the check holds
            // whether or not the language is Japanese.
            var isJapanese = ApplicationConfig.Instance.Language == "J";
            Assert.Equal("\"" + new XMLFileRead().GetXMLString("CalcgridItem_KBFMax", isJapanese) + "\"", header[1]);
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }
    }
}
