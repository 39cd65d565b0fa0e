/*
 * Maps frequencies between a linear axis and a logarithmic one built over frequency bins. A
 * frequency becomes a bin index (hz / resolution), and log10(bin + 1) / log10(lineCount + 1)
 * scales it onto a span as wide as the linear range. ToLinHz inverts ToLogHz and snaps its result
 * to the bin grid. LogConverterContext holds the per-parameter values that both need.
 */
using System;
using System.Linq;
using VenusCore.Gears.Contexts;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 対数目盛り⇔線形目盛りの変換を行う機能を提供するクラス
    /// </summary>
    public static class LogConverter
    {
        const int K = 4000;
        public static int GetResizeRatio(int lineCount)
        {
            // Uses integer division: 10000 lines gives 2, and 3999 or fewer gives 0, which is
            // raised to the minimum of 1.
            var ratio = lineCount / K;
            return Math.Max(1, ratio);
        }

        /// <summary>
        /// 線形目盛りを対数目盛りに変換する
        /// </summary>
        public static double ToLogHz(double hz, double lowerHz, double upperHz, int lineCount, double resolution)
        {

            hz = Math.Min(Math.Max(hz, lowerHz), upperHz);
            var linHz = hz / resolution;
            // Example: with resolution 10, lineCount 999 and hz 1000, the bin is 100, and
            // log10(101)/log10(1000) ≈ 0.668 of the range. The result is a distance from 0, not
            // from lowerHz.
            var logLin = Math.Log10(linHz + 1) / Math.Log10(lineCount + 1);

            var rangeHz = upperHz - lowerHz;
            var value = logLin * rangeHz;

            return value;
        }

        /// <summary>
        /// 対数目盛りを線形目盛りに変換する
        /// </summary>
        public static double ToLinHz(double hz, double lowerHz, double upperHz, int lineCount, double resolution)
        {
            var linResol = resolution;

            var ToLog = Fn.New((double lin) => { return ToLogHz(lin, lowerHz, upperHz, lineCount, resolution); });

            hz = Math.Min(Math.Max(hz, ToLog(lowerHz)), ToLog(upperHz));

            var rangeHz = upperHz - lowerHz;
            var linHz = hz / rangeHz;
            var logValue = linHz * Math.Log10(lineCount + 1);

            // Undoes ToLogHz: 0.668 × log10(1000) ≈ 2.004, and 10^2.004 − 1 ≈ 100 bins, which × 10
            // gives 1000 Hz, then rounded to the nearest multiple of resolution.
            var linValue = Math.Pow(10, logValue) - 1;
            var v = linValue * linResol;
            v = Math.Round(v / resolution, 0, MidpointRounding.AwayFromZero) * resolution;
            return v;
        }

        public static double SafeNanValue(this double self, double def)
        {
            return double.IsNaN(self) ? def : self;
        }

        public static ILogConverterContext New(ChannelContext chContext)
        {
            return new LogConverterContext(chContext.Parameter);
        }

        public static ILogConverterContext New(Parameter prm)
        {
            return new LogConverterContext(prm);
        }
    }
}
