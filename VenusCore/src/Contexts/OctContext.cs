/*
 * Holds octave band point series and their frequencies. Dispose clears only the band data.
 */
using System;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.Oct.Interface;

namespace VenusCore.Gears.Contexts
{
	public class OctContext : IOctTimeContext, IDisposable
	{
		public TPoint[][] BandData { get; set; }

		public double[] Freq { get; set; }

		public void Dispose() { BandData = null; }
	}
}
