/*
 * Computes the statistics of a single overall level over a time range. Two cached streams of level
 * and equivalent-level values are read in lock-step and buffered in blocks of up to 0x200000
 * samples. Each block goes to one LPValue and one LEQValue, which accumulate across blocks. When
 * the streams end, each statistic is stored as a scalar property, and GetValue(CalcTypeOct)
 * selects one of them.
 */
using System;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Contexts
{
	public class CalcLpLeqSingle
	{
		public void Calc(ICalcParameter prm, long start, long end)
		{
			var cachedata = new LevelData(prm);
			var cachedataleq = new LevelLeqData(prm);

			//Timeを一度にとる
			var order = new CalcOrder()
			{
				Start = start,
				End = end,
				Files = prm.Files,
                ReadMode = prm.ReadMode
			};

			// If either cache cannot be built, nothing is computed and the properties keep their
			// previous values.
			if (!cachedata.MakeData(order)) return;
			if (!cachedataleq.MakeData(order)) return;

			// The selector keeps the value argument, and advancing both enumerators together pairs
			// the values by position.
			using (var e = cachedata.GetData<double>(0, order, (x, y) => y).GetEnumerator())
			using (var e2 = cachedataleq.GetData<double>(0, order, (x, y) => y).GetEnumerator())
			{
				// An empty stream returns before any accumulator is created.
				if (!e.MoveNext()) return;
				if (!e2.MoveNext()) return;

				//解析プロセスの初期化
				var lp = GetLp(cachedata, prm);
				var leq = GetLeq(cachedataleq, prm);


				// 0x200000 is 2,097,152 samples per block; both buffers are reused, and only the
				// first ecount entries are passed on each flush.
				var size = 0x200000;
				var order1 = new double[size];
				var order2 = new double[size];

				int ecount = 0;
				int srcindex = 0;
				while (true)
				{
					var t = e.Current; //ここでデータを受け取る
					var t2 = e2.Current; //ここでデータを受け取る
					//値をとっておいて、演算機を通す
					order1[ecount] = t;
					order2[ecount] = t2;

					// Short-circuiting means e2 is not advanced once e has ended.
					var isEnd = !e.MoveNext() || !e2.MoveNext();

					ecount++;
					// The accumulators keep state between Exec calls, so the results cover every
					// block, not only the last.
					if (ecount == size || isEnd)
					{
						leq.Exec(order2, ecount);
						lp.Exec(order1, ecount);

						ecount = 0;
					}

					if (isEnd) break;
					srcindex++;
				}
				//結果を取る leq le lp lmax
				leqValues = GetValue(leq, CalcTypeOct.Leq);
				leValues = GetValue(leq, CalcTypeOct.LE);
				lpValues = GetValue(lp, CalcTypeOct.Lp);
				lmaxValues = GetValue(lp, CalcTypeOct.Lmax);
				lminValues = GetValue(lp, CalcTypeOct.Lmin);
				ln1Values = GetValue(lp, CalcTypeOct.LN1);
				ln2Values = GetValue(lp, CalcTypeOct.LN2);
				ln3Values = GetValue(lp, CalcTypeOct.LN3);
				ln4Values = GetValue(lp, CalcTypeOct.LN4);
				ln5Values = GetValue(lp, CalcTypeOct.LN5);

				// The scalar results have already been copied out, so the processes can be
				// released.
				lp.Dispose();
				leq.Dispose();
			}
		}

		/// <summary>
		/// Other types throw ArgumentOutOfRangeException, and every value is 0 until Calc
		/// completes.
		/// </summary>
		public double GetValue(CalcTypeOct cType)
		{
			switch (cType)
			{
				case CalcTypeOct.Lp:
					return lpValues;
				case CalcTypeOct.Leq:
					return leqValues;
				case CalcTypeOct.LE:
					return leValues;
				case CalcTypeOct.Lmax:
					return lmaxValues;
				case CalcTypeOct.Lmin:
					return lminValues;
				case CalcTypeOct.LN1:
					return ln1Values;
				case CalcTypeOct.LN2:
					return ln2Values;
				case CalcTypeOct.LN3:
					return ln3Values;
				case CalcTypeOct.LN4:
					return ln4Values;
				case CalcTypeOct.LN5:
					return ln5Values;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		protected virtual double GetValue(LPValue lp, CalcTypeOct cType)
		{
			return lp.GetValue(cType);
		}

		protected virtual double GetValue(LEQValue leq, CalcTypeOct cType)
		{
			return leq.GetValue(cType);
		}

		/// <summary>
		/// The five LN time rates are passed in the order N1 to N5.
		/// </summary>
		private LPValue GetLp(LevelData cacheData, ICalcParameter prm)
		{
			var lnArray = new[]
				{
					prm.TimeRateN1, prm.TimeRateN2, prm.TimeRateN3, prm.TimeRateN4, prm.TimeRateN5
				};
			var lp = new LPValue(prm.SamplingRate, cacheData.GetRatio(), lnArray);
			return lp;
		}

		private LEQValue GetLeq(LevelLeqData cacheData, ICalcParameter prm)
		{
			var lnArray = new[]
				{
					prm.TimeRateN1, prm.TimeRateN2, prm.TimeRateN3, prm.TimeRateN4, prm.TimeRateN5
				};
			var lp = new LEQValue(prm.SamplingRate, cacheData.GetRatio(), lnArray);
			return lp;
		}

		public double leqValues { get; set; }
		public double leValues { get; set; }
		public double lpValues { get; set; }
		public double lmaxValues { get; set; }
		public double lminValues { get; set; }
		public double ln1Values { get; set; }
		public double ln2Values { get; set; }
		public double ln3Values { get; set; }
		public double ln4Values { get; set; }
		public double ln5Values { get; set; }
	}
}
