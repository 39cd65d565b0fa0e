/*
 * Holds octave-band calculation results for display: line and bar points, per-band level arrays
 * and the band frequencies. Dispose only drops Line and Bar; the level arrays and Freq stay set.
 */
namespace VenusCore.Gears.Contexts
{
	using VenusCore.Gears.Calculations.Actions;
	using VenusCore.Gears.ContextMaker.Oct.Interface;

	public class FreqOctCalcContext : IOctCalcContext
	{
		public FPoint[] Line { get; set; }
		public FPoint[] Bar { get; set; }

		public double[] leqValues { get; set; }
		public double[] leValues { get; set; }
		public double[] lpValues { get; set; }
		public double[] lmaxValues { get; set; }
		public double[] lminValues { get; set; }
		public double[] ln1Values { get; set; }
		public double[] ln2Values { get; set; }
		public double[] ln3Values { get; set; }
		public double[] ln4Values { get; set; }
		public double[] ln5Values { get; set; }

		public double[] Freq { get; set; }

		#region Dispose
		public void Dispose()
		{
			Bar = null;
			Line = null;
		}
		#endregion
	}
}
