/*
 * Both tests open a 2 s, 1 kHz, half-scale tone and calculate its Level through the
 * CalcContextTests helpers. One saves the level graph as text, waits on the save's callback, then
 * parses the written CSV; the other sets a sensitivity and compares the calibrated dB value before
 * and after.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusCommon;
using Xunit;

namespace Venus.Tests
{
    public class SaveAndCalibrationTests
    {
        static ChannelContext LevelOfATone()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5));
            ch.Parameter.Analysis.TimeAnalysisType = TimeAnalysisType.Level;
            CalcContextTests.Calc(ch);
            return ch;
        }

        [Fact]
        public void ALevelGraphSavedAsTextReadsBackOneRowPerStepAndTheSteadyLevelAsLeq()
        {
            var ch = LevelOfATone();
            // What the program has when it saves: Core's strings on the project and the graph tile's analysis view.
            ch.Project.GetXMLString = Core.Instance.GetXMLString;
            ch.Parameter.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(ch);
            var dir = Path.Combine(Path.GetTempPath(), "venuscore_" + Guid.NewGuid().ToString("N"));

            var saved = new ManualResetEvent(false);
            bool? canceled = null;

            // The callback records the canceled flag before signalling, so the flag is already set
            // when WaitOne returns.
            ch.Project.SaveText(dir, ch, false, 0, "", c => { canceled = c; saved.Set(); }, Encoding.UTF8, ',');
            Assert.True(saved.WaitOne(30000));
            Assert.Equal(false, canceled);

            // Single fails unless exactly one Level file with Tshort in its name is written
            // anywhere under dir.
            var lines = File.ReadAllLines(Directory.GetFiles(dir, "*_Level_Tshort*", SearchOption.AllDirectories).Single());
            Func<string, double> value = s => double.Parse(s.Trim('"'));
            // Data rows are every line after the quoted Time/Level header, split on the ','
            // separator passed to SaveText.
            var rows = lines.SkipWhile(l => l != "\"Time\",\"Level\"").Skip(1).Select(l => l.Split(',')).ToArray();
            // Leq is the first field of the line two below the "[Calc Data]" marker.
            var leq = value(lines[Array.IndexOf(lines, "\"[Calc Data]\"") + 2].Split(',')[0]);

            // 2 s of Fast levels every 10 ms; once settled the level of a steady tone is its Leq.
            Assert.Equal(200, rows.Length);
            // 200 rows 10 ms apart from 0 end at 1.990 s.
            Assert.Equal("\"0d 00:00:01.990\"", rows.Last()[0]);
            Assert.InRange(leq / value(rows.Last()[1]), 0.99, 1.01);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SensitivityCalibrationRaisesTheLevelByItsDecibels()
        {
            var ch = LevelOfATone();
            var p = ch.Parameter;
            // Reading in the calibration's unit before and after keeps both values on the same
            // scale.
            p.Axis.TimeAxisYUnit = p.Calibration.Unit;
            var before = p.GetCalibrationValueWidhConvertdB(From.Level, true, ch.LevelCalcContext.leqValues);

            // 10 mV per unit: one bit (1 V uncalibrated) is 100 units, 40 dB up.
            p.Calibration.SensitivityValue = 0.01;
            p.UpdateCalibration();

            // 0.01 V per unit gives 1 / 0.01 = 100 units, and 20·log10(100) = 40 dB; equality is
            // checked to 6 decimal places.
            Assert.Equal(before + 40, p.GetCalibrationValueWidhConvertdB(From.Level, true, ch.LevelCalcContext.leqValues), 6);
        }
    }
}
