/*
 * Makes dB gridline values for a waveform that is symmetric about zero. View values from
 * GetNumbers are converted to real amplitudes and then mirrored as negatives, with a zero line at
 * negative infinity dB in between.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VenusCore.Gears.Modules.SafeMath;

namespace VenusCore.Gears.Modules.AxisValues
{
	public class dBWaveAxisValueFactory : IAxisValueFactory
	{
		public dBWaveAxisValueFactory(Func<double, double> toRealConverter, Func<double, double> toViewConverter)
		{
			this.toRealConverter = toRealConverter;
			this.toViewConverter = toViewConverter;
		}


		private Func<double, double> toRealConverter;
		private Func<double, double> toViewConverter;
		public IEnumerable<IAxisValue> Make(IAxisRange<IAxisValue> range)
		{
			var r = GetNumbers(range.Max.ViewValue, range.Min.ViewValue, 2);

			var pos = r.Select(vv => new dt<double, double>(vv, toRealConverter(vv)))
					.Select(a => new AxisValue { RealValue = a.rv, ViewValue = a.vv });

			// The descending positive list is reversed, so the negative side runs from near zero
			// outward.
			var neg = pos.Reverse().Select(av => new AxisValue { RealValue = -av.RealValue, ViewValue = av.ViewValue });
			var middle = new AxisValue { RealValue = 0, ViewValue = double.NegativeInfinity };

			return pos.Concat(new[] { middle }).Concat(neg);
		}


		/// <summary>
		/// Floors max to a multiple of 10 and stops if max is at least 5 above it. Otherwise it
		/// goes down in steps of 10 until lineCount runs out. Examples: max 37 gives 30, and max 32
		/// gives 30 and 20.
		/// </summary>
		public IEnumerable<double> GetNumbers(double max, double a, int lineCount)
		{
			if(lineCount <= 0) yield break;
			if(double.IsNaN(max) || double.IsInfinity(max)) yield break;

			var current = Math.Floor(max / 10) * 10;
			yield return current;

			var nCurrent = max.SafeMinus(current);
			if(nCurrent >= 5) yield break;

			foreach(var n in GetNumbers(current.SafeMinus(10), a, lineCount - 1))
				yield return n;
		}
	}
}
