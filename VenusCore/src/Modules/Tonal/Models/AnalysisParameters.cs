/*
 * Mutable property bag implementing IAnalysisParameters. It holds the analysis settings as plain
 * values, with window and weighting kept as strings and the tone seek and regression settings as
 * decimals, and it performs no validation.
 */
using System;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    public class AnalysisParameters : IAnalysisParameters
    {
        public int PointCount { get; set; }
        public TimeSpan MeasuringTime { get; set; }
        public int AverageNumber { get; set; }
        public string TimeWindow { get; set; }
        public string TimeWeighting { get; set; }
        public string FrequencyWeighting { get; set; }
        public double EffectiveFrequencyBandwidth { get; set; }
        public double FrequencyResolution { get; set; }
        public decimal ToneSeekCriterion { get; set; }
        public decimal RegressionRange { get; set; }
    }
}
