/*
 * Holds the cursor's octave line and bar points with their frequencies; Dispose only clears Line
 * and Bar.
 */
namespace VenusCore.Gears.Contexts
{
	using VenusCore.Gears.Calculations.Actions;
	using VenusCore.Gears.ContextMaker.Oct.Interface;

	public class FreqOctCursorContext : IOctCursorContext
	{
		public FPoint[] Line { get; set; }
		public FPoint[] Bar { get; set; }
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
