/*
 * Decides whether a channel goes over range. It converts WAV blocks from tick 0 to the parameter's
 * total ticks and asks the IJudgeOverRange on each block, stopping at the first block reported as
 * over. The answer is cached on the parameter and returned as 1 or 0.
 */
using System;
using System.Linq;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// オーバーレンジ判定クラス
    /// </summary>
    public class OverRangeChecker : IOverRangeChecker
    {
        internal OverRangeChecker(IJudgeOverRange jor)
        {
            this.jor = jor;
        }

        public int GetOverRange(WavFileReader r, int ch, Parameter p)
        {
            // Once OverLoadCache holds a value, the files are not read again.
            if (p.OverLoadCache != null)
                return (bool)p.OverLoadCache ? 1 : 0;

            // For 48000 Hz, 16-bit stereo this is 48000 * 2 * 2 = 192000. It serves as both the
            // read size and the converter length.
            int readLength = r.FmtChunk.SamplingRate * (r.FmtChunk.BitPerSample / 8) * r.FmtChunk.ChannelCount;
            var converter = new TypeConvertProcessAction(r.FmtChunk.BitPerSample, r.FmtChunk.ChannelCount, ch, readLength);
            using (converter)
            {
                converter.InitBuff();
                bool ret = false;

                using (var reader = new WavReadAction(p.Files.Select(x => x.FileInfo.FullName), readLength, 0L, p.TotalTicks, Project.ReadMode.All))
                    foreach (var fd in reader.GetData())
                    {
                        var o = (Output<double[]>)converter.Func(fd);

                        // ret is replaced on every block, so the result is true only if the loop
                        // broke on an over-range block.
                        ret = jor.IsOver(o.data);

                        if (ret)
                            break;
                    }

                converter.DeleteBuff();

                // The result is stored so later calls return it directly.
                p.OverLoadCache = ret;

                return ret ? 1 : 0;
            }
        }

        internal IJudgeOverRange jor { get; set; }
    }
}
