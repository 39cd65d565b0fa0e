/*
 * Computes the mean and RMS, in raw sample values, of one channel over a time span that may run
 * across several WAV files. The files in Path are taken as recorded back to back. Each file's
 * length in ticks is added to a running offset, so Start and End, measured from the first file's
 * start, are shifted into each file's own time and clamped to it. Progress is rewritten while
 * frames are read.
 */
using System;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// 校正範囲として選んだ波形(ファイル群 Path の チャンネル Ch の Start～End、記録開始からの Tick)。
    /// GetCalibration でその範囲の平均値と実効値をビット値で求める。
    /// </summary>
    public class CalibrationRangeObject : ICalibrationRangeObject
    {
        public string[] Path { get; set; }
        public int Ch { get; set; }
        public long Start { get; set; }
        public long End { get; set; }
        public double Progress { get; set; }

        public void GetCalibration(ref double ave, ref double rms)
        {
            // The sums and the count carry across all files, so ave and rms cover the whole span
            // and are not per file.
            double sum = 0, square = 0;
            long count = 0, offset = 0;
            foreach (var path in Path)
            {
                using (var reader = new WavFileReader(path))
                {
                    reader.ReadHeader();
                    var fmt = reader.FmtChunk;
                    int bytes = fmt.BitPerSample / 8;
                    var frame = new byte[bytes * fmt.ChannelCount];
                    long fileTicks = (long)(reader.TotalTime * TimeSpan.TicksPerSecond);
                    // Example with two 10 s files, Start 8 s and End 12 s: the first file reads
                    // 8–10 s. For the second, offset is 10 s, so s = max(-2 s, 0) = 0 and e = 2 s.
                    // A file wholly outside the span gives s >= e and is skipped, but its length
                    // still adds to offset.
                    long s = Math.Max(Start - offset, 0), e = Math.Min(End - offset, fileTicks);
                    if (s < e)
                    {
                        reader.SetPosition(reader.CalcPosition((double)s / TimeSpan.TicksPerSecond, true));
                        long endPosition = reader.CalcPosition((double)e / TimeSpan.TicksPerSecond, false);
                        long startPosition = reader.GetPosition();
                        while (reader.GetPosition() < endPosition && reader.Read(frame, frame.Length) == frame.Length)
                        {
                            // A frame holds every channel's sample in turn, so the chosen channel
                            // starts at byte Ch * bytes. Two-byte samples are read as Int16 and
                            // any other width as Int32.
                            double v = bytes == 2 ? BitConverter.ToInt16(frame, Ch * bytes) : BitConverter.ToInt32(frame, Ch * bytes);
                            sum += v;
                            square += v * v;
                            count++;
                            // This is the fraction of the current file's range read so far, so it
                            // starts again from 0 for each file. Max(1, ...) keeps the divisor
                            // from being zero.
                            Progress = (double)(reader.GetPosition() - startPosition) / Math.Max(1, endPosition - startPosition);
                        }
                    }
                    offset += fileTicks;
                }
            }
            // If no frame was read, as with an empty Path or a span outside every file, both
            // results are NaN. The values passed in by ref are never read. The RMS is the root of
            // the mean square, so it includes the mean (DC) part.
            ave = count == 0 ? double.NaN : sum / count;
            rms = count == 0 ? double.NaN : Math.Sqrt(square / count);
        }
    }
}
