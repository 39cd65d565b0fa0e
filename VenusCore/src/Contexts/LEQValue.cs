/*
 * Accumulates Leq and LE over successive sample blocks through an equivalent-level process: the
 * constructor sets the time step, each Exec adds a block, and Reset starts a new accumulation.
 */
using System;
using Drameza.CalculationModule;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Contexts
{
	public class LEQValue : IDisposable
	{
		protected const int LN_COUNT = 5;
		private FlgPersistent flg;
        private LeqLevelProcess leqProcess;
        /// <summary>
        /// Buffer of five entries handed to the process on each Exec; this class never reads it.
        /// </summary>
        private double[] dummyln;
        public LEQValue(int samplingrate, double ratio, double[] ln)
        {
            dummyln = new double[5];

            leqProcess = new LeqLevelProcess();

            // For example, samplingrate 10 and ratio 1 give a step of 0.1.
            var deltaTime = 1.0 / samplingrate * ratio;

            int[] ln_arr = new int[5];
            leqProcess.SetParam(deltaTime  , false, 2, ln_arr, 5);
        }

		public void Reset()
		{
			// Only the flag is cleared; Leq and Le keep their values until the next Exec.
			flg = 0;
		}

        public void Exec(double[] v, int size = -1)
        {
            if (size == -1)
            {
                size = v.Length;
            }

            leqProcess.Exec(v, size
                , flg, ref Leq , ref Le, dummyln);

            // Later blocks then continue the same accumulation.
            flg = FlgPersistent.PERSISTENT_ON;
        }

		public double GetValue(CalcTypeOct calcType)
		{
			switch (calcType)
			{
				case CalcTypeOct.Leq:
					return Leq;
				case CalcTypeOct.LE:
					return Le;
				default:
					throw new ArgumentException();
			}
		}

        public double Leq;
		public double Le;

        public void Dispose()
        {
            leqProcess.Dispose();
        }

    }
}
