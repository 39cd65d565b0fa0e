/*
 * Holds spectrogram results: 3D points, time stamps, axis and limit ranges, frequencies and a
 * rendered image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.FFT.Interface;

namespace VenusCore.Gears.Contexts
{
	public class SpectrogramContext : IFFTTimeContext, IDisposable
	{
		public IEnumerable<TPoint3D> Data { get; set; }

		public DateTime[] Dates { get; set; }

		public long XMin { get; set; }
		public long XMax { get; set; }
		public double ZMin { get; set; }
		public double ZMax { get; set; }
		public double ZLimitRangeMax { get; set; }
		public double ZLimitRangeMin { get; set; }
		public double[] Freq { get; set; }

		public void Dispose()
		{
			Dates = null;

			// Data goes through ToMaybeAs/On as IDisposable and is then cleared. Image and Freq
			// are not touched.
			Data.ToMaybeAs<IDisposable>().On(x => x.Dispose());
			Data = null;
		}


		public Image Image { get; set; }
	}
}
