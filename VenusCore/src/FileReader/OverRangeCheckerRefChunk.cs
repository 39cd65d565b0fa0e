/*
 * Reports the overload status of one fixed channel from whichever metadata chunk a WavFileReader
 * holds. It returns the per-channel value from the first chunk found, or -1 when none of the three
 * chunks is present.
 */
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// 参照用データからオーバーレンジを検出するクラス。
    /// </summary>
    public class OverRangeCheckerRefChunk : IOverRangeChecker
    {
        /// <summary>
        /// ch is a zero-based channel index, fixed at construction and used for every lookup.
        /// </summary>
        private int ch;
        public OverRangeCheckerRefChunk(int ch)
        {
            this.ch = ch;
        }

        public int GetOverRange(WavFileReader r, int orgCh, Parameter p)
        {
            // The first chunk present decides the result, in this order: CSet, then Drameza, then
            // DA40.
            if (r.CSetChunk != null)
            {
                return r.CSetChunk.ChData[ch].ChxOverload;
            }
            else if (r.DramezaChunk != null)
            {
                int ch1_ovrinf;
                // Only channels 0 to 3 map to this chunk's four overload fields; any other index
                // throws ArgumentOutOfRangeException.
                switch (ch)
                {
                    case 0:
                        ch1_ovrinf = r.DramezaChunk.Ch1OverloadInfo;
                        break;
                    case 1:
                        ch1_ovrinf = r.DramezaChunk.Ch2OverloadInfo;
                        break;
                    case 2:
                        ch1_ovrinf = r.DramezaChunk.Ch3OverloadInfo;
                        break;
                    case 3:
                        ch1_ovrinf = r.DramezaChunk.Ch4OverloadInfo;
                        break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
                return ch1_ovrinf;
            }
            else if (r.DA40Chunk != null)
            {
                return r.DA40Chunk.ChInfo[ch].Over;
            }
            // -1 signals that the reader holds none of the three chunks.
            return -1;
        }
    }
}
