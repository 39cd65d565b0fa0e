/*
 * Holds one tonal audibility result. It includes file and sampling header data, the analysis
 * settings, critical band bounds as an IRange, a center frequency, several level figures and a
 * tone count. The tones in that band are typed as the concrete Tone rather than ITone.
 */
using System;
using System.Collections.Generic;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    public interface ITonalAudibilityResultModel
    {
        DateTime DateTime          { get; }
        String FileName            { get; }
        int SamplingFrequency      { get; }
        IAnalysisParameters AnalysisParameters { get;}
        IRange<double> CriticalBand { get; }
        double CenterFrequency      { get; }
        double TonalLevel           { get; }
        double AverageNoiseLevel    { get; }
        double MaskingNoiseLevel    { get; }
        double LptMinusLpn { get; }
        double TonalAudibility { get; }
        double Adjustment { get; }
        int NumberOfTones { get; }
        IEnumerable<Tone> ToneInTheCriticalBand { get; }
    }
}
