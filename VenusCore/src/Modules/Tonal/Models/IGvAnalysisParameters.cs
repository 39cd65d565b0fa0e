/*
 * Has the same members and types as IAnalysisParameters but is declared separately. The two are
 * not related by inheritance, so a value of one type cannot be passed where the other is expected.
 */
using System;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    public interface IGvAnalysisParameters
    {
        int PointCount            { get; }
        TimeSpan MeasuringTime    { get; }
        int AverageNumber         { get; }
        string TimeWindow         { get; }
        string TimeWeighting      { get; }
        string FrequencyWeighting { get; }
        double EffectiveFrequencyBandwidth { get; }
        double FrequencyResolution { get; }
        decimal ToneSeekCriterion  { get; }
        decimal RegressionRange    { get; }
    }
}
