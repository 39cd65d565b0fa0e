/*
 * Plain holder with two settable doubles and no checks.
 */
namespace VenusCore.Gears.Modules.Tonal.Models
{
    /// <summary>臨界帯域内の純音（周波数 [Hz] とレベル [dB]）</summary>
    public class Tone
    {
        public double Frequency { get; set; }
        public double Value { get; set; }
    }
}
