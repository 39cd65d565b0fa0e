/*
 * A generic record with one slot per row of the tonal data list, covering header, analysis-setting
 * and result rows. The same shape can hold labels, since ILanguage returns IDataList<String>, or
 * the matching values. Every member is settable. TonesInTheCriticalBand is the only
 * collection-typed member, so it can hold any number of entries while each other row holds exactly
 * one T.
 */
using System;
using System.Collections.Generic;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    public interface IDataList<T>
    {
        T DateTime                          { get; set; }
        T File                              { get; set; }
        T SamplingFrequency                 { get; set; }
        T FFT                               { get; set; }
        T MeasuringTime                     { get; set; }
        T AverageNumber                     { get; set; }
        T TimeWindow                        { get; set; }
        T TimeWeighting                     { get; set; }
        T FrequencyWeighting                { get; set; }
        T EffectiveFrequencyBandWidth       { get; set; }
        T FrequencyResolution               { get; set; }
        T ToneSeekCriterion                 { get; set; }
        T RegressionRangeForMaskingNoise    { get; set; }
        T CriticalBand                      { get; set; }
        T CenterFrequencyOfTheCriticalBand  { get; set; }
        T TonalLevel                        { get; set; }
        T AverageNoiseLevel                 { get; set; }
        T MaskingNoiseLevel                 { get; set; }
        T LptMinusLpn                       { get; set; }
        T TonalAudibility                   { get; set; }
        T Adjustment                        { get; set; }
        T NumberOfTones                     { get; set; }
        IEnumerable<T> TonesInTheCriticalBand { get; set; }
    }

}
