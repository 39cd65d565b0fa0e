/*
 * A color model is just a sequence of records. Each record holds one frequency with its
 * double-valued columns, and ITonalAudibilityColorConverter turns these columns into point series
 * for charting.
 */
using System.Collections.Generic;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    public interface ITonalAudibilityColorModel
    {
        IEnumerable<ITonalAudibilityColorRecord> Records { get; }
    }

    public interface ITonalAudibilityColorRecord
    {
        double Freq { get; }
        double FinalNoisePouse { get; }
        double BwNoisePouse { get; }
        double FwNoisePouse { get; }
        double Over6dB { get; }
        double Spectrum { get; }
        double Ltone { get; }
        double Lmasking { get; }
        double DeltaLta { get; }
        double Kt { get; }
        double RegLine { get; }
        
    }
}
