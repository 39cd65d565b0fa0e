using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// タコ・LDC の記録は波形からオーバーを判定し、それ以外はチャンクのオーバーロード情報を返す。
    /// </summary>
    public class OverRangeCheckerProxy : IOverRangeChecker
    {
        private int ch;

        public OverRangeCheckerProxy(int ch)
        {
            this.ch = ch;
        }

        public int GetOverRange(WavFileReader r, int orgCh, Parameter p)
        {
            if (r.IsTacho())
            {
                return new OverRangeChecker(new TachoJudgeOverRange()).GetOverRange(r, orgCh, p);
            }
            if (r.IsLDC())
            {
                // The 12.6 limit is in measured units; it is turned into the raw sample value.
                return new OverRangeChecker(new LDCJudgeOverRange(v => (v - r.GetValuePerBitOffset(orgCh)) / r.GetValuePerBit(orgCh))).GetOverRange(r, orgCh, p);
            }
            return new OverRangeCheckerRefChunk(ch).GetOverRange(r, orgCh, p);
        }
    }
}
