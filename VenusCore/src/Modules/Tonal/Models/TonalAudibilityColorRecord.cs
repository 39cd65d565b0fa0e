/*
 * Carries one row of per-frequency tonal audibility values as plain settable doubles; nothing is
 * validated or computed here, so callers set every field themselves.
 */
namespace VenusCore.Gears.Modules.Tonal.Models
{
    public class TonalAudibilityColorRecord : ITonalAudibilityColorRecord
    {
        public double Freq { get; set; }

		public double FinalNoisePouse { get; set; }

		public double BwNoisePouse { get; set; }

		public double FwNoisePouse { get; set; }

		public double Over6dB { get; set; }

		public double Spectrum { get; set; }

		public double Ltone { get; set; }

		public double Lmasking { get; set; }

		public double DeltaLta { get; set; }

		public double Kt { get; set; }

        public double RegLine { get; set; }
    }
}
