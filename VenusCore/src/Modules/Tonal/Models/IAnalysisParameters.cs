/*
 * Read-only analysis settings for one tonal result. ToneSeekCriterion and RegressionRange are
 * decimal here but double in IApplicationSettingWrapper, so moving values between the two needs a
 * conversion.
 */
using System;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    public interface IAnalysisParameters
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
