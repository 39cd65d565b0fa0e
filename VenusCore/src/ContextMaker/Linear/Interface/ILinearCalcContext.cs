/*
 * Extends ICalcContext with scalar statistics of a signal. Max, Min and Ppv each have a matching
 * timestamp, so readers can locate when each of those values occurred.
 */
using System;
using VenusCore.Gears.ContextMaker.Main.Interface;

namespace VenusCore.Gears.ContextMaker.Linear.Interface
{
    public interface ILinearCalcContext : ICalcContext
    {
        double Max { get; set; }
        double Min { get; set; }
        DateTime TimeOfMax { get; set; }
        DateTime TimeOfMin { get; set; }
        double Ave { get; set; }
        double Variance { get; set; }
        double Rms { get; set; }
        double Ppv { get; set; }
        DateTime TimeOfPpv { get; set; }
        double Vdv { get; set; }
        double Mtvv { get; set; }
        double ZeroToPeak { get; set; }
        double PeakToPeak { get; set; }
        double CrestFactor { get; set; } 
    }
}
