/*
 * Captures the axis bounds, bin resolution and line count from a Parameter once, so that later
 * conversions pass LogConverter consistent values.
 */
using System;
using System.Linq;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 対数目盛りの変換に使用するコンテキストクラス
    /// </summary>
    public class LogConverterContext : ILogConverterContext
    {
        int lineCount;
        double lower;
        double resolution;
        double upper;

        public LogConverterContext(Parameter prm)
        {
            var lower = prm.Axis.FreqAxisXMin.SafeNanValue(0.0);
            // A NaN lower bound falls back to 0, and a NaN upper bound falls back to SamplingRate
            // divided by FrequencyRatio.GetRatio(SamplingRate).
            var upper = prm.Axis.FreqAxisXMax.SafeNanValue(prm.SamplingRate / FrequencyRatio.GetRatio(prm.SamplingRate));

            var resolution = prm.SamplingRate / (double)prm.Analysis.FrameLength;

            // When the GvAnalysis section is enabled, the resolution comes from the
            // AnalysisOrGvAnalysis frame length instead.
            if (prm.GvAnalysis.IsEnabled)
            {
                resolution = prm.SamplingRate / (double)prm.AnalysisOrGvAnalysis.FrameLength;
            }
            var lst = Enumerable.Range(0, (int)((prm.SamplingRate / FrequencyRatio.GetRatio(prm.SamplingRate)) / resolution))
                .Select(i => new { i = i, h = i * resolution })
                .Where(a => lower <= a.h && a.h <= upper)
                .Select(a => a.h)
                ;
            // Counts the bin frequencies i × resolution, taken below the fallback upper limit,
            // that fall inside [lower, upper], plus one. For example, with resolution 10 Hz and
            // bounds 0–1000 Hz, 101 bins pass, so lineCount is 102.
            var lineCount = lst.Count() + 1;

            this.lower = lower;
                this.upper = upper;
                this.lineCount = lineCount;
                this.resolution = resolution;
        }

        public double ToLinHz(double logValue)
        {
            return
                LogConverter.ToLinHz(logValue, lower, upper, lineCount, resolution);
        }

        public double ToLogHz(double linValue)
        {
            return
                LogConverter.ToLogHz(linValue, lower, upper, lineCount, resolution);
        }
    }
}
