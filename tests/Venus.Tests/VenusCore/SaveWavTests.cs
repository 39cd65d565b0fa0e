/*
 * Writes a two-channel tone file, calculates a flat-weighted waveform on each channel, saves one
 * second of it as WAV and compares every saved sample with the generator.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using VenusCore.Gears.Parameters;
using Xunit;

namespace Venus.Tests
{
    public class SaveWavTests
    {
        /// <summary>A range of a flat-weighted waveform graph saved as WAV gives back the file's samples of that range.</summary>
        [Fact]
        public void ARangeSavedAsWavHoldsTheInputSamples()
        {
            // Channel 0 carries 440 Hz and channel 1 carries 1 kHz, both at half scale sampled at
            // 48 kHz, so a swapped channel would fail the comparison.
            Func<int, int, short> sample = (i, c) => (short)Math.Round(0.5 * 32767 * Math.Sin(2 * Math.PI * (c == 0 ? 440 : 1000) * i / 48000));
            // 96000 frames at 48 kHz is 2 s.
            var ch = CalcContextTests.Open(TestWav.Write(48000, 2, sample, 96000));
            var chs = ch.Project.ChContexts.Where(c => c.IsLoaded).ToArray();
            foreach (var c in chs)
            {
                c.Parameter.Analysis.TimeAnalysisType = TimeAnalysisType.Wave;
                // Z weighting leaves the waveform unchanged, so the saved samples can match the
                // input.
                c.Parameter.Analysis.TimeFrequencyWeighting = Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Z;
                CalcContextTests.Calc(c);
            }
            // 0.5 s to 1.5 s at 48 kHz is frames 24000 to 72000, the 48000 frames checked below.
            foreach (var c in chs) c.Parameter.MonitorSelectRange = new SelectRange(TimeSpan.TicksPerSecond / 2, TimeSpan.TicksPerSecond * 3 / 2);
            var path = Path.Combine(Path.GetTempPath(), "venuscore_" + Guid.NewGuid().ToString("N") + ".wav");

            var saved = new ManualResetEvent(false);
            ch.Project.SaveWav(path, chs, 0, c => saved.Set(), false);
            Assert.True(saved.WaitOne(30000));

            using (var r = new BinaryReader(File.OpenRead(path)))
            {
                // Skips the RIFF id, size and WAVE id; chunks other than data are then skipped by
                // their stated size.
                r.ReadBytes(12);
                while (Encoding.ASCII.GetString(r.ReadBytes(4)) != "data") r.ReadBytes(r.ReadInt32());
                // Each stereo 16-bit frame is 4 bytes.
                var frames = r.ReadInt32() / 4;
                Assert.Equal(48000, frames);
                // A tolerance of one count allows for rounding in the save path.
                for (int i = 0; i < frames; i++)
                    for (int c = 0; c < 2; c++) Assert.InRange(r.ReadInt16() - sample(24000 + i, c), -1, 1);
            }
            File.Delete(path);
            // The save also leaves an .inf file beside the WAV, removed here as well.
            File.Delete(Path.ChangeExtension(path, ".inf"));
        }
    }
}
