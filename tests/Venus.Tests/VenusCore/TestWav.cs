/*
 * Builds the test WAV files: one RIFF file with fmt, a recorder WSET chunk and interleaved 16-bit
 * data, taking each sample from a callback by frame and channel. Tone wraps Write with a sine
 * generator.
 */
using System;
using System.IO;
using System.Text;

namespace Venus.Tests
{
    /// <summary>Writes a 16-bit PCM WAV with the recorder's WSET chunk between fmt and data.</summary>
    static class TestWav
    {
        public static string Write(int rate, int channels, Func<int, int, short> sample, int frames, short preTrigger = -2)
        {
            var path = Path.Combine(Path.GetTempPath(), "venuscore_" + Guid.NewGuid().ToString("N") + ".wav");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // The RIFF size is written as 0 here and patched once the file length is known.
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(0); w.Write(Encoding.ASCII.GetBytes("WAVE"));
                w.Write(Encoding.ASCII.GetBytes("fmt ")); w.Write(16);
                // PCM format 1, then channels, rate, bytes per second, bytes per frame and 16
                // bits; for stereo at 48 kHz that is 192000 and 4.
                w.Write((short)1); w.Write((short)channels); w.Write(rate); w.Write(rate * channels * 2); w.Write((short)(channels * 2)); w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("WSET")); w.Write(28);
                // 4 + 2 + 2 + 2 + 2 + 16 bytes make up the 28 declared above.
                w.Write(rate); w.Write((short)2); w.Write(preTrigger); w.Write((short)0); w.Write((short)0); w.Write(new byte[16]);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(frames * channels * 2);
                for (int i = 0; i < frames; i++)
                    for (int c = 0; c < channels; c++) w.Write(sample(i, c));
                // The RIFF size counts everything after its own 8 bytes of id and size.
                w.Seek(4, SeekOrigin.Begin); w.Write((int)w.BaseStream.Length - 8);
            }
            return path;
        }

        /// <summary>A sine of the given frequency and peak (full scale 32767) on every channel.</summary>
        public static string Tone(double freq, double peak, int rate = 48000, double seconds = 2, int channels = 1)
        {
            // Frames are rate times seconds truncated: the defaults give 48000 × 2 = 96000.
            return Write(rate, channels, (i, c) => (short)Math.Round(peak * 32767 * Math.Sin(2 * Math.PI * freq * i / rate)), (int)(rate * seconds));
        }
    }
}
