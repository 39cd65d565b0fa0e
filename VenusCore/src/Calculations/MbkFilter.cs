/*
 * Downsamples a stream by keeping, from each window of 2*blockSize samples, its maximum and
 * minimum in the order they occurred, so peaks survive the reduction. Window state carries over
 * between Set calls. Static helpers choose a level whose block size is 16^level.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.Calculations
{
	public class MbkFilter
	{
		private int blockSize;

		public MbkFilter(int blockSize)
		{
			// Doubled because each window produces up to two points. blockSize 16 reads 32 samples
			// and emits 2, a ratio of 16.
			this.blockSize = 2 * blockSize;

			counter = 0;
			Reset();

			// Level 0 (block size 1) passes data through unchanged.
			isPlain = blockSize == 1;
		}


		private void Reset()
		{
			max = double.NegativeInfinity;
			min = double.PositiveInfinity;

			maxIndex = minIndex = -1;
		}


		private double max, min;
		private long maxIndex, minIndex, counter;

		private bool isPlain;
		public double[] Set(double[] data)
		{
			if(isPlain) return data;

			var ret = new List<double>();
			foreach(var d in data)
			{
				// With <=, the latest equal maximum wins. With >, the earliest equal minimum is
				// kept.
				if(max <= d) { maxIndex = counter; max = d; }
				if(min > d) { minIndex = counter; min = d; }

				counter++;

				// A window left unfinished at the end of data stays in max/min and is completed by
				// the next call.
				if(counter % this.blockSize != 0) continue;

				if(maxIndex == minIndex) ret.Add(max);
				else if(maxIndex < minIndex) { ret.Add(max); ret.Add(min); }
				else { ret.Add(min); ret.Add(max); }

				Reset();
			}

			return ret.ToArray();
		}


		public const int MBK_BASE_VALUE = 16;
		public const int MBK_LIMIT_VALUE = 2000;
		public const int MBK_NUM = 8;


		public static int GetBlockSize(int lv)
		{
			return (int)Math.Pow(MBK_BASE_VALUE, lv);
		}


		/// <summary>
		/// Effective output rate for each level. For example, 48000 gives 48000, 3000, 187.5, and
		/// so on.
		/// </summary>
		public static double[] GetMbkRatio(double rate)
		{
			return Enumerable.Range(0, MBK_NUM)
				.Select(lv => rate / GetBlockSize(lv)).ToArray();
		}


		/// <summary>
		/// Treats start and end as 100 ns ticks and picks the highest level that still leaves at
		/// least 2000 points, or 0. Example: 60 s, rate 48000 and ratio 1 give 2,880,000 samples.
		/// Levels 3 and up fall short, and level 2 gives 11250, so no is 2.
		/// </summary>
		internal static void GetMbkNo(int rate, long start, long end, double ratio, out int no)
		{
			var samples = (end - start) / 1e7 * (rate / ratio);

			no = MBK_NUM - 1;
			while(no > 0)
			{
				var lv = Math.Pow(MBK_BASE_VALUE, no);

				if((samples / lv) >= MBK_LIMIT_VALUE) break;

				no--;
			}
		}
	}
}
