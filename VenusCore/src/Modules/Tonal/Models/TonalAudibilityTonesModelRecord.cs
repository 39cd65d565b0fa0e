/*
 * Plain settable record of a frequency and two A-weighted levels; it computes nothing.
 */
namespace VenusCore.Gears.Modules.Tonal.Models
{
    public class TonalAudibilityTonesModelRecord : ITonalAudibilityTonesModelRecord
    {
        public double Frequency { get; set; }

        public double AWeightedSPL { get; set; }

        public double AWeightedSPLPlus10dB { get; set;}
    }
}
