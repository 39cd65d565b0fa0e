/*
 * Holds the FFT result at one cursor position. Bar, line and frequency arrays are settable, while
 * RawData is read-only.
 */
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.ContextMaker.FFT.Interface
{
    public interface IFFTCursorContext
    {
        FPoint[] Bar { get; set; }
        FPoint[] Line { get; set; }
        double[] Freq { get; set; }

        /// <summary>
        /// カーソル位置のFFT解析raw値
        /// </summary>
        double[] RawData { get; }
    }
}
