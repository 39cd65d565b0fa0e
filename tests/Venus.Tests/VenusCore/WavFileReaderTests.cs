/*
 * Checks the WAV reader's header fields and positioning on a generated file, and that
 * MbkFileStream reads back what it wrote when asked for a range starting before its first sample.
 */
using System.IO;
using VenusCore.Gears.FileReader;
using Xunit;

namespace Venus.Tests
{
    public class WavFileReaderTests
    {
        [Fact]
        public void ReadsChannelsRateSamplesAndTheRecorderChunk()
        {
            // Channel 0 holds the frame index and channel 1 its negative, so any frame's position
            // can be read off its values.
            var path = TestWav.Write(12800, 2, (i, c) => (short)(c == 0 ? i : -i), 1000);
            using (var r = new WavFileReader(path))
            {
                r.ReadHeader();
                Assert.Equal(2, r.FmtChunk.ChannelCount);
                Assert.Equal(12800, r.FmtChunk.SamplingRate);
                Assert.Equal(1000, r.TotalSamples);
                // Write's default preTrigger of -2 comes back as TriggerPreTime.
                Assert.Equal(-2, r.WSetChunk.TriggerPreTime);

                // The data stream starts at the first sample: frame 5 holds 5 and -5.
                r.SetPosition(r.CalcPosition(5.0 / 12800, true));
                // One stereo 16-bit frame is 4 bytes: channel 0 then channel 1.
                var bytes = new byte[4];
                r.Read(bytes, 4);
                Assert.Equal(5, System.BitConverter.ToInt16(bytes, 0));
                Assert.Equal(-5, System.BitConverter.ToInt16(bytes, 2));
            }
            File.Delete(path);
        }

        /// <summary>A cached range read from before the cache's first sample starts at that sample.</summary>
        [Fact]
        public void ACacheRangeFromBeforeItsStartReadsTheStoredSamples()
        {
            var path = Path.GetTempFileName();
            // One second in ticks, the time of the first stored sample.
            const long start = System.TimeSpan.TicksPerSecond;
            using (var w = new MbkFileStream(path, start, 10, 48000))
                for (int i = 1; i <= 3; i++) w.Write(i);
            using (var r = new MbkFileStream(path))
            {
                // The range starts at 0, before the first sample at 1 s.
                r.SetRange(0, start * 3, start);
                long x;
                double y;
                for (int i = 1; i <= 3; i++)
                {
                    Assert.True(r.Read(out x, out y));
                    // Samples come back 0.1 s apart from 1 s: 1.0, 1.1 and 1.2 s.
                    Assert.Equal(start + (i - 1) * start / 10, x);
                    Assert.Equal(i, y);
                }
                // After the three stored samples Read reports the end.
                Assert.False(r.Read(out x, out y));
            }
            File.Delete(path);
        }
    }
}
