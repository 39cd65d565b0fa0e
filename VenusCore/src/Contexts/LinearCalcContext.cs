/*
 * Stores a fixed set of settable double results and three DateTime stamps behind
 * ILinearCalcContext, with no calculation of its own: values are only assigned by callers and read
 * back.
 */
namespace VenusCore.Gears.Contexts
{
    using System;
    using VenusCore.Gears.ContextMaker.Linear.Interface;

    public class LinearCalcContext : ILinearCalcContext
    {
        public double Ave { get; set; }

        public double CrestFactor { get; set; }

        /// <summary>
        /// Dispose has nothing to release because the class holds only value-type properties.
        /// </summary>
        public void Dispose()
        {
        }

        public double Max { get; set; }

        public double Min { get; set; }

        public double Mtvv { get; set; }

        public double PeakToPeak { get; set; }

        public double Ppv { get; set; }

        public double Rms { get; set; }

        public DateTime TimeOfMax { get; set; }

        public DateTime TimeOfMin { get; set; }

        public DateTime TimeOfPpv { get; set; }

        public double Variance { get; set; }

        public double Vdv { get; set; }

        public double ZeroToPeak { get; set; }
    }
}
