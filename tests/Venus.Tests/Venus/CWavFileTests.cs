using System;
using System.IO;
using Venus.Controllers;
using Xunit;

namespace Venus.Tests
{
    /// <summary>
    /// Playback reads a WAV file through CWavFile: the header is checked and the first Read after
    /// Open returns sample bytes.
    /// </summary>
    public class CWavFileTests
    {
        private static string WriteWav(string riff, byte[] samples)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".wav");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(riff.ToCharArray()); w.Write(36 + samples.Length); w.Write("WAVE".ToCharArray());
                w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)2);
                w.Write(8000); w.Write(8000 * 4); w.Write((short)4); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(samples.Length); w.Write(samples);
            }
            return path;
        }

        [Fact]
        public void OpenReadsHeaderAndThenSampleBytes()
        {
            var samples = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
            var wav = new CWavFile();
            Assert.True(wav.Open(WriteWav("RIFF", samples)));

            var wf = new Microsoft.DirectX.DirectSound.WaveFormat();
            wav.GetWaveInfo(ref wf);
            Assert.Equal(2, wf.Channels);
            Assert.Equal(8000, wf.SamplesPerSecond);
            Assert.Equal(16, wf.BitsPerSample);

            var buffer = new byte[16];
            Assert.Equal(samples.Length, wav.Read(buffer));
            Assert.Equal(samples, new ArraySegment<byte>(buffer, 0, samples.Length));
            wav.Close();
            Assert.False(wav.IsOpen());
        }

        [Fact]
        public void OpenRefusesAFileThatIsNotRiffWave()
        {
            var wav = new CWavFile();
            Assert.False(wav.Open(WriteWav("RIFX", new byte[8])));
            Assert.False(wav.IsOpen());
        }
    }
}
