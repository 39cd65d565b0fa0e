/*
 * Reads the per-channel leq band cache, which OctaveData.MakeCache fills from its second data
 * event, instead of a level file. GetData ignores lv, because there is only one leq file per
 * channel, but otherwise reads, groups, filters and yields records just as OctaveData.GetData
 * does.
 */
using System;
using System.Collections.Generic;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Data
{
    public class OctaveLeqData : OctaveData
    {
        #region Constructors

        public OctaveLeqData(ICalcParameter prm)
            : base(prm)
        {
            // Reads the same band info header that the base constructor already loaded.
            ReadInfo("{0:d2}band.info");
        }

        #endregion

        #region Methods

        public override IEnumerable<T> GetData<T>(int lv, ICalcOrder order, Func<long, double, double, T> conv)
        {
            // lv is not used; every level request reads the single leq file for this channel.
            string cachePath = prm.GetCachePath(string.Format("{0:d2}leq.band.cache", prm.Ch), prm.HashName);
            ReadInfo("{0:d2}band.info");

            using (var r = new MbkFileStreamFreq(cachePath))
            using (var filter = new SecondFilter(prm.BandWidth, prm.BandLower, prm.StatsIntegralDifferential, prm.StatsFrequencyWeighting, Freq.Length))
            {
                r.SetRange(order.Start, order.End, headInfo.Head);

                var tick = new long[Freq.Length + 1];
                var dbMax = new double[Freq.Length + 1];
                var dbLeq = new double[Freq.Length + 1];
                int ch = 0;

                // Records are grouped in sets of Freq.Length+1, and a trailing partial group is
                // never yielded.
                while (r.Read(out tick[ch], out dbMax[ch], out dbLeq[ch]))
                {
                    // On cancel the enumeration stops and any partial group is dropped.
                    if (isCancel)
                    {
                        Dispose();
                        break;
                    }
                    
                    OnCalcProgress(r.GetProgress());

                    ch = (ch + 1) % (Freq.Length + 1);
                    if (ch != 0) continue;

                    // SecondFilter is applied to each full group's Leq values before they are
                    // yielded.
                    filter.Filter(dbLeq);
                    for (int i = 0; i < Freq.Length + 1; i++)
                    {
                        yield return conv(tick[i], dbMax[i], dbLeq[i]);
                    }
                }
            }
        }

        #endregion

    }
}
