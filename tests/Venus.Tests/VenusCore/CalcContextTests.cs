using System;
using System.IO;
using System.Linq;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;
using VenusCore.Gears.Project.ProductOpen;
using Xunit;

namespace Venus.Tests
{
    public class CalcContextTests
    {
        /// <summary>Opens the file into a new project as the main window does and returns its first channel.</summary>
        internal static ChannelContext Open(string path)
        {
            TestApp.Start();
            var project = new Project();
            project.LoadFile(new OpenFileOrder { ReadMode = ReadMode.All, FileAndMarkers = new[] { new OrderedFileAndMarkers { FilePath = path } } });
            return project.ChContexts.First(c => c.IsLoaded);
        }

        /// <summary>Selects the whole file as the calculation range and runs the pipelines synchronously.</summary>
        internal static void Calc(ChannelContext ch)
        {
            ch.Parameter.TimeGraphCalcRange = ch.Parameter.MonitorSelectRange;
            bool? canceled = null;
            DataContextController.ReadAndCalc(ch, c => canceled = c, ReadMask.ALL, false, false, false);
            Assert.Equal(false, canceled);
        }

        [Fact]
        public void LevelOfAToneFollowsItsAmplitude()
        {
            var ch = Open(TestWav.Tone(1000, 0.5));
            ch.Parameter.Analysis.TimeAnalysisType = TimeAnalysisType.Level;
            Calc(ch);

            // A sine of half full scale has an RMS of 0.5/sqrt(2) of 32768: 20log10 of that.
            var expected = 20 * Math.Log10(0.5 * 32767 / Math.Sqrt(2));
            Assert.InRange(ch.LevelCalcContext.leqValues, expected - 0.5, expected + 0.5);
        }

        [Fact]
        public void FftOfAToneHasItsPeakAtTheToneFrequency()
        {
            var ch = Open(TestWav.Tone(1000, 0.5));
            ch.Parameter.Analysis.FreqAnalysisType = FreqAnalysisType.FFT;
            Calc(ch);

            // Line holds the spectrum lines the graph draws (Bar holds the overall and POA values).
            var peak = ch.FreqFFTCalcContext.Line.OrderByDescending(p => p.Y).First();
            Assert.InRange(peak.X, 950, 1050);
        }

        [Fact]
        public void GvFftOfAToneAboveTheLowPassCutOffIsAttenuated()
        {
            var ch = Open(TestWav.Tone(1000, 0.5));
            ch.Parameter.TimeGraphCalcRange = ch.Parameter.MonitorSelectRange;
            // The FFT of a Gv file as FFTData runs it, band-limited from 1 Hz to 100 Hz or high-passed only.
            Func<Attenuation, double> level = lpf =>
            {
                var prm = (CalcParameter)ch.Parameter.ToCalcParameter(ch.Project);
                prm.GvIsEnabled = true;
                prm.HPFCutOff = 1;
                prm.HPFAttenuation = Attenuation.db12;
                prm.LPFCutOff = 100;
                prm.LPFAttenuation = lpf;
                double peak = 0;
                using (var calc = new CommonCalc(prm, CommonCalc.CalcConvetClass.FFTCalc))
                {
                    calc.SetParam(prm);
                    var line = Array.FindIndex(calc.Freq, f => f >= 1000);
                    calc.SetReadedDataEvent((object s, ReadedDataEventArgs<double[][]> e) => peak = e.Data[line].Aggregate(peak, Math.Max));
                    calc.Read(new CalcOrder { Start = prm.TimeGraphCalcRange.Start, End = prm.TimeGraphCalcRange.End, Files = prm.Files, ReadMode = prm.ReadMode });
                }
                return peak;
            };

            // 12 dB per octave over the 3.3 octaves from 100 Hz to 1 kHz: about 40 dB down.
            Assert.True(level(Attenuation.db12) < level(Attenuation.None) / 30);
        }
    }
}
