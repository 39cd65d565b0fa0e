/*
 * Holds a spectrum cursor's data in four settable arrays: bar points, line points, raw values and
 * Freq.
 */
using System;
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.Contexts
{
    /// <summary>
    /// 频谱游标上下文信息
    /// </summary>
    public class FreqFFTCursorContext : ContextMaker.FFT.Interface.IFFTCursorContext, IDisposable
    {
        /// <summary>
        /// 频谱柱状点队列
        /// </summary>
        public FPoint[] Bar { get; set; }

        /// <summary>
        /// 频谱连线点队列
        /// </summary>
        public FPoint[] Line { get; set; }

        /// <summary>
        /// 原始值队列
        /// </summary>
        public double[] RawData { get; set; }

        public double[] Freq { get; set; }

        /// <summary>
        /// Dispose only nulls Bar, Line and RawData; nothing else is released, and repeat calls are
        /// harmless.
        /// </summary>
        public void Dispose()
        {
            Bar = null;
            Line = null;
            RawData = null;
        }
    }
}
