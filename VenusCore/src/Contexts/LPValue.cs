/*
 * Tracks, across successive blocks, the maximum and minimum with their indexes, five LN values,
 * and the first sample as LP. GetValue returns one result, choosing Max/Min or the VMax/VMin that
 * CalcLpLeq assigns, depending on MaxType.
 */
using System;
using System.Linq;
using Drameza.CalculationModule;
using Drameza.CalculationModule.FFT;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Contexts
{
	public class LPValue : IDisposable
	{
		protected const int LN_COUNT = 5;
        private FlgPersistent flg;
        private LpLevelProcess lpProcess;

		public LPValue(int samplingrate, double ratio, double[] ln)
		{
			lpProcess = new LpLevelProcess();

            // The rates are scaled by 10 and truncated, so 5.0 becomes 50 and 0.55 becomes 5.
            lpProcess.SetParam(2 // step 1 の場合はこれを 1 にする。
                , ln.Select(x => (int)(x * 10)).ToArray()
                , 5); // 5 固定;
            // Ln is a copy of the rates and is handed to the process on each Exec; GetValue reads
            // its five entries as LN1 to LN5.
            Ln = ln.ToArray();

			Reset();
		}

		public void Reset()
		{
			flg = 0;
			LP = double.NaN; //こうしないとLeqと比較が正常でなくなる
		}

        public void Exec(double[] v, int size = -1)
        {
            if (size == -1)
			{
				size = v.Length;
			}

			lpProcess.Exec(v, size
				, flg
				, ref Max, ref MaxIndex, ref Min, ref MinIndex
				, Ln);
			flg = FlgPersistent.PERSISTENT_ON;

			// LP takes the first sample of the first block after Reset, and later blocks leave it
			// unchanged.
			if (double.IsNaN(LP)) LP = v[0]; 
		}

		public double GetValue(CalcTypeOct calcType, MaxType maxType = MaxType.All)
		{
			switch (calcType)
			{
				case CalcTypeOct.Lp:
					return LP;
				case CalcTypeOct.Lmax:
					// Any other MaxType returns VMax or VMin, which stay 0 unless a caller sets
					// them.
					return maxType == MaxType.All ? Max : VMax;
				case CalcTypeOct.Lmin:
					return maxType == MaxType.All ? Min : VMin;
				case CalcTypeOct.LN1:
					return Ln[0];
				case CalcTypeOct.LN2:
					return Ln[1];
				case CalcTypeOct.LN3:
					return Ln[2];
				case CalcTypeOct.LN4:
					return Ln[3];
				case CalcTypeOct.LN5:
					return Ln[4];
				default:
					throw new ArgumentException();
			}
		}

		public double LP;
		public double[] Ln { get; set; }

		public int MaxIndex;
		public int MinIndex;
		public double VMax;
		public double VMin;
		public double Max;
		public double Min;

        public void Dispose()
        {
            lpProcess.Dispose();
        }
    }
}
