/*
 * Computes the approach zone for octave calculation. It takes 30 seconds of samples, rounds that
 * down to a whole multiple of the time-weighting ratio and converts it to ticks. Apply attaches
 * the result to a copy of a calculation order.
 */
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.ContextMaker.ApproachZone
{
	/// <summary>
	/// オクターブ計算用の近接領域を算出。
	/// </summary>
	public class OctCalcApproachZone : ICalcApproachZone
	{
		public long Get(ICalcParameter prm) {
			int TimeWeightRatio = TimeWeightProcessAction.GetRatio( prm.SamplingRate , prm.FreqTimeWeighting , prm.IsRawLevel, prm.GvIsEnabled );
			long TimeWeightRate = 30;	// 30秒分を近接領域とする

			// 近接領域
			long newMonStart = (prm.SamplingRate * TimeWeightRate) / TimeWeightRatio * TimeWeightRatio;
			// The index above is truncated to a multiple of the ratio. For example, 48000 Hz and a
			// ratio of 7 give 1,440,000, which becomes 1,439,998 before the tick conversion.
			long ApproachTicks = TicksConverter.IndexToTicks( newMonStart, prm.SamplingRate ,true, 0 );

			return ApproachTicks;
		}

		public IApproachZoneCalcOrder Apply(ICalcParameter prm, ICalcOrder order) {
			var z = Get( prm );
			// Only ApproachTicks is new; start, end, files and read mode are carried over from the
			// order unchanged.
			return new ApproachZoneCalcOrder() { Start = order.Start, End = order.End, Files = order.Files, ReadMode = order.ReadMode, ApproachTicks = z };
		}
	}
}
