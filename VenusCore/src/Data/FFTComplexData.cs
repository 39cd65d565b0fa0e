/*
 * Reads complex FFT results from a channel's cache file and yields them one record at a time. Each
 * record's ticks, real and imaginary parts go through the caller's conversion function. The
 * spectrum info is read again on each call, so the range is set against that header.
 */
using System;
using System.Collections.Generic;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.Data
{
    public class FFTComplexData : FFTData
    {
        public FFTComplexData(Calc.Interface.ICalcParameter prm)
            : base(prm)
        {
            ReadInfo(MBK_INFO_NAME_FORMAT);
        }

        #region ICalcData メンバ

        public override IEnumerable<T> GetData<T>(int lv, ICalcOrder order, System.Func<long, double, double, T> conv)
        {
            // The channel is written as two digits, so Ch 3 reads "03fft.cache".
            var cacheFullPath = prm.GetCachePath(string.Format("{0:d2}fft.cache", prm.Ch), prm.HashName);
            ReadInfo(@"{0:d2}mbk.spec.info");
            using (var stream = new MbkFileStreamFreq(cacheFullPath))
            {
                stream.SetRange(order.Start, order.End, headInfo.Head);
                long ticks;
                double realValue;
                double imagValue;
                // As an iterator, this does no work until enumeration starts. The stream is
                // disposed when enumeration ends, is stopped early, or is cancelled.
                while (stream.Read(out ticks, out realValue, out imagValue))
                {
                    // Checked before each record is converted, so a cancel stops the sequence
                    // without converting more records.
                    if (isCancel)
                    {
                        yield break;
                    }

                    OnCalcProgress(stream.GetProgress());

                    yield return conv(ticks, realValue, imagValue);
                }
            }
        }
        #endregion
    }
}
