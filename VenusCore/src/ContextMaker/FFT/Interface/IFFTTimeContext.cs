/*
 * Describes a time-frequency FFT view. It holds 3D points, an image, timestamps and a frequency
 * axis. Its X and Z extents are read-only, while the Z limit range can be set separately from
 * them.
 */
using System;
using System.Collections.Generic;
using VenusCore.Gears.Calculations.Actions;
using System.Drawing;

namespace VenusCore.Gears.ContextMaker.FFT.Interface
{
    public interface IFFTTimeContext
    {
        IEnumerable<TPoint3D> Data { get; }
        Image Image { get; set; }
        DateTime[] Dates { get; }
        double[] Freq { get; set; }
        long XMin { get; }
        long XMax { get; }
        double ZMin { get; }
        double ZMax { get; }
        double ZLimitRangeMax { get; set; }
        double ZLimitRangeMin { get; set; }
    }
}
