/*
 * Supplies DataReader with an FFTCalculator of double[][] results for each parameter, passing on
 * the buffer size and both callbacks the base class gives.
 */
namespace VenusCore.Gears.Calculations
{
	using VenusCore.Gears.Parameters;
	using System;

	public class FFTDataReader : DataReader<double[][]>
	{
		public FFTDataReader(long startTicks, long endTicks, Parameter[] prms)
			: base(startTicks, endTicks, prms)
		{
		}

		protected override Calculator<double[][]> CreateCalculator(Parameter p, int readBuffSize, Action<int, double[][]> readedFirstDelegate, Action<int, double[][]> readedSecondDelegate = null)
		{
			return new FFTCalculator(p, readBuffSize, readedFirstDelegate, readedSecondDelegate);
		}
	}
}
