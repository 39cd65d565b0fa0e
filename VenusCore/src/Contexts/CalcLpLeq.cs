/*
 * Computes octave-band level statistics over a time range. Two cached streams, one of level values
 * and one of equivalent-level values, are read in lock-step as records made of an overall value
 * followed by one value per band. These values are buffered per channel in blocks of 1024 time
 * steps and fed to one LPValue and one LEQValue per slot. When the streams end, each statistic
 * becomes an array laid out as overall, a reserved slot, then bands. CalcPoa must run after Calc
 * to fill the reserved slot.
 */
using System;
using System.Linq;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Parameters;
using Drameza.CalculationModule;
using Drameza.CalculationModule.FFT;
using VenusCore.Gears.Data;

namespace VenusCore.Gears.Contexts
{
	public class CalcLpLeq
	{
		/// <summary>
		/// Builds fresh caches from prm; the other overload lets a caller reuse caches that are
		/// already made.
		/// </summary>
		public void Calc(ICalcParameter prm, long start, long end)
		{
			var cacheData = new OctaveData(prm);
			var cacheDataLeq = new OctaveLeqData(prm);
			Calc(prm, start, end, cacheData, cacheDataLeq);
		}

		public void Calc(ICalcParameter prm, long start, long end, OctaveData cacheData, OctaveLeqData cacheDataLeq)
		{
			//Timeを一度にとる
			var order = new CalcOrder()
				{
					Start = start,
					End = end,
					ReadMode = prm.ReadMode,
					Files = prm.Files
				};

			// If either cache fails to build, the range is 0..0, either stream is empty or a
			// cancel is seen, the result properties keep their previous values.
			if (!cacheData.MakeData(order)) return;
			if (!cacheDataLeq.MakeData(order)) return;

			if (start == 0 && end == 0) return; //何も読めてないのでリターン
			var freq = cacheData.Freq;
			// The selector keeps only the value argument, and both enumerators are advanced
			// together, so the n-th level pairs with the n-th equivalent level.
			using (var e = cacheData.GetData<double>(0, order, (x, y, z) => z).GetEnumerator())
			using (var e2 = cacheDataLeq.GetData<double>(0, order, (x, y, z) => z).GetEnumerator())
			{
				if (!e.MoveNext()) return;
				if (!e2.MoveNext()) return;

				//解析プロセスの初期化
				var lp = GetLp(cacheData, prm);
				var leq = GetLeq(cacheDataLeq, prm);

				var flength = freq.Length;

				var size = 1024;
				//値をとっておいて、演算機を通す
				var timeTask = new[] { new double[size] }.Concat(new double[freq.Length + 1][].Select(x => new double[size])).ToArray();
				var leqTask = new double[freq.Length + 2][].Select(x => new double[size]).ToArray();

				// The largest time index reported for the overall maximum and minimum; -1 means
				// none yet.
				long maxIdx = -1;
				long minIdx = -1;
				int timeCount = 0, freqCount = 0;
				// Counts completed records across all blocks, so the first complete record is 0.
				int idx = -1; //LpLevel演算機へのインデックス
				int srcindex = 0;
				while (true)
				{
					// Each record holds flength+1 values; with 3 bands they land in slots 0, 2, 3
					// and 4.
					var t = e.Current; //ここでデータを受け取る
					var t2 = e2.Current; //ここでデータを受け取る

					//データのマッピング
					if (freqCount == 0)
					{
						timeTask[0][timeCount] = t;
						leqTask[0][timeCount] = t2;
					}
					else
					{
						timeTask[freqCount + 1][timeCount] = t;
						leqTask[freqCount + 1][timeCount] = t2;
					}

					// Either stream running out ends the loop; because of short-circuiting, e2 is
					// not advanced once e has ended.
					var isEnd = !e.MoveNext() || !e2.MoveNext();

					if (cacheData.IsCancel || cacheDataLeq.IsCancel) return;

					// The last band closes a time step: timeCount counts steps in the current
					// block, and idx counts them overall.
					if (freqCount == flength)
					{
						timeCount++;
						idx++;
					}

					//演算機の演算 
					if (timeCount == size || isEnd)
					{
						// The overall channels run first, so their max/min indexes are known
						// before the bands read values at those times.
						leq[0].Exec(leqTask[0], timeCount);
						lp[0].Exec(timeTask[0], timeCount);

						//TimeはBandごとに違うタイミングで発生するかもしれない
						//最大値のインデックスを共有する
						if (lp[0].MaxIndex > maxIdx) maxIdx = lp[0].MaxIndex;
						if (lp[0].MinIndex > minIdx) minIdx = lp[0].MinIndex;

						//Bandごとに演算する。LmaxとLminを共有
						var prev = idx - timeCount + 1;
						// prev is the global index of the block's first step. After the second
						// full block, idx is 2047 and timeCount is 1024, so prev is 1024, and an
						// overall maximum at step 1500 reads offset 476. If the maximum lies in an
						// earlier block, the offset is negative and VMax stays as it was.
						for (int i = 2; i < flength + 2; i++)
						{
							lp[i].Exec(timeTask[i], timeCount);

							//maxIdx maxIdx-prevIndex
							//↑最大値とその時の時間オフセット

							var maxTemp = maxIdx - prev;
							var minTemp = minIdx - prev;
							// Each band records its value at the time of the overall max/min, and
							// GetValue uses it when MaxType is not All.
							if (maxTemp >= 0) lp[i].VMax = timeTask[i][maxTemp];
							if (minTemp >= 0) lp[i].VMin = timeTask[i][minTemp];

							leq[i].Exec(leqTask[i], timeCount);
						}

						// The buffers are reused; stale entries past timeCount are ignored because
						// Exec receives the count.
						timeCount = 0;
					}
					// With 3 bands, freqCount cycles 0, 1, 2, 3, 0.
					freqCount = (freqCount + 1) % (flength + 1);

					if (isEnd) break;
					srcindex++;
				}
				//結果を取る leq le lp lmax
				leqValues = GetValue(leq,CalcTypeOct.Leq);
				leValues = GetValue(leq, CalcTypeOct.LE);
				lpValues = GetValue(lp, CalcTypeOct.Lp, prm.MaxTypeOct);
				lmaxValues = GetValue(lp, CalcTypeOct.Lmax, prm.MaxTypeOct);
				lminValues = GetValue(lp, CalcTypeOct.Lmin, prm.MaxTypeOct);
				ln1Values = GetValue(lp, CalcTypeOct.LN1, prm.MaxTypeOct);
				ln2Values = GetValue(lp, CalcTypeOct.LN2, prm.MaxTypeOct);
				ln3Values = GetValue(lp, CalcTypeOct.LN3, prm.MaxTypeOct);
				ln4Values = GetValue(lp, CalcTypeOct.LN4, prm.MaxTypeOct);
				ln5Values = GetValue(lp, CalcTypeOct.LN5, prm.MaxTypeOct);

				Array.ForEach(lp, x => x.Reset()); //処理プロセスリセット
				Array.ForEach(leq, x => x.Reset()); //処理プロセスをリセット

				Array.ForEach(lp, x => x.Dispose());
				Array.ForEach(leq, x => x.Dispose());
			}
		}

		/// <summary>
		/// Needs all ten arrays from Calc. For each one, slot 1 becomes the POA of the band values
		/// from index 2 between prm.PoaLower and prm.PoaUpper, with the arrays handled in parallel.
		/// </summary>
		public void CalcPoa(ICalcParameter prm)
		{
			var src = new[] { leqValues,  leValues, 
				lpValues, lmaxValues, lminValues, ln1Values, ln2Values, ln3Values , ln4Values , ln5Values };
			System.Threading.Tasks.Parallel.ForEach(src, vs =>
				{
					vs[1] = Functions.GetPoa(vs.Skip(2).ToArray(), prm.PoaLower, prm.PoaUpper);
				});
		}

		/// <summary>
		/// Returns the stored array itself, so a caller's changes show in later reads; other types
		/// throw ArgumentOutOfRangeException.
		/// </summary>
		public double[] GetValue(CalcTypeOct cType)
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

		/// <summary>
		/// Slots 0 and 1 use MaxType.All, so only the bands follow mType.
		/// </summary>
		protected virtual double[] GetValue(LPValue[] lp, CalcTypeOct cType, MaxType mType)
		{
			return lp.Take(2).Select(x => x.GetValue(cType)).Concat(lp.Skip(2).Select(x => x.GetValue(cType, mType))).ToArray();
		}

		protected virtual double[] GetValue(LEQValue[] leq, CalcTypeOct cType)
		{
			return leq.Select(x => x.GetValue(cType)).ToArray();
		}

		/// <summary>
		/// One accumulator per slot, all sharing the sampling rate, the cache ratio and the N1..N5
		/// time rates.
		/// </summary>
		private LPValue[] GetLp(OctaveData cacheData, ICalcParameter prm)
		{
			var lnArray = new[]
				{
					prm.TimeRateN1, prm.TimeRateN2, prm.TimeRateN3, prm.TimeRateN4, prm.TimeRateN5
				};
			var lp = new LPValue[cacheData.Freq.Length + 2];
			for (int i = 0; i < lp.Length; i++)
			{
				lp[i] = new LPValue(prm.SamplingRate, cacheData.GetRatio(), lnArray);
			}
			return lp;
		}

		private LEQValue[] GetLeq(OctaveLeqData cacheData, ICalcParameter prm)
		{
			var lnArray = new[]
				{
					prm.TimeRateN1, prm.TimeRateN2, prm.TimeRateN3, prm.TimeRateN4, prm.TimeRateN5
				};
			var lp = new LEQValue[cacheData.Freq.Length + 2];
			for (int i = 0; i < lp.Length; i++)
			{
				lp[i] = new LEQValue(prm.SamplingRate, cacheData.GetRatio(), lnArray);
			}
			return lp;
		}

		/// <summary>
		/// These are set together at the end of Calc and are null before the first successful run.
		/// </summary>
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
	}
}
