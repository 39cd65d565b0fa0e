/*
 * Flattens an IDataList into one sequence in display order: 22 fixed entries from DateTime to
 * NumberOfTones, then every item of TonesInTheCriticalBand.
 */
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.Modules.Tonal.Models {
	public static class IDataListExtention {
        public static IEnumerable<IListItem> ToList(this IDataList<IListItem> @this) {
            // ToArray copies the item references at call time, so later changes to the tone
            // sequence do not show in the result.
            return new IListItem[] {
                @this.DateTime,
                @this.File,
                @this.SamplingFrequency,
                @this.FFT,
                @this.MeasuringTime,
                @this.AverageNumber,
                @this.TimeWindow,
                @this.TimeWeighting,
                @this.FrequencyWeighting,
                @this.EffectiveFrequencyBandWidth,
                @this.FrequencyResolution,
                @this.ToneSeekCriterion,
                @this.RegressionRangeForMaskingNoise,
				@this.CriticalBand,
				@this.CenterFrequencyOfTheCriticalBand,
				@this.TonalLevel,
				@this.AverageNoiseLevel,
				@this.MaskingNoiseLevel,
				@this.LptMinusLpn,
				@this.TonalAudibility,
				@this.Adjustment,
				@this.NumberOfTones
			}.Concat(
                @this.TonesInTheCriticalBand
            ).ToArray();
        }
	}
}
