/*
 * Settable property bag implementing IGvAnalysisParameters, with no validation and no defaults
 * beyond the type defaults. Window and weighting choices are held as strings, not enums.
 */
using System;


using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    public class GvAnalysisParameters : IGvAnalysisParameters
    {
        public GvAnalysisParameters() { }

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
