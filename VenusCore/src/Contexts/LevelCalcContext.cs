using System;

namespace VenusCore.Gears.Contexts
{
    /// <summary>
    /// Holds the level results of one calculation: Leq, LE, LP, Lmax, Lmin and five Ln percentile
    /// values.
    /// </summary>
    public class LevelCalcContext : ContextMaker.Level.Interface.ILevelCalcContext, IDisposable
    {
        /// <summary>
        /// Leq值
        /// </summary>
        public double leqValues { get; set; }

        /// <summary>
        /// LE值
        /// </summary>
        public double leValues { get; set; }

        /// <summary>
        /// LP值
        /// </summary>
        public double lpValues { get; set; }

        /// <summary>
        /// Lmax值
        /// </summary>
        public double lmaxValues { get; set; }

        /// <summary>
        /// Lmin值
        /// </summary>
        public double lminValues { get; set; }

        /// <summary>
        /// Ln1值
        /// </summary>
        public double ln1Values { get; set; }

        /// <summary>
        /// Ln2值
        /// </summary>
        public double ln2Values { get; set; }

        /// <summary>
        /// Ln3值
        /// </summary>
        public double ln3Values { get; set; }

        /// <summary>
        /// Ln4值
        /// </summary>
        public double ln4Values { get; set; }

        /// <summary>
        /// Ln5值
        /// </summary>
        public double ln5Values { get; set; }

        /// <summary>
        /// No members hold resources, so there is nothing to release here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
