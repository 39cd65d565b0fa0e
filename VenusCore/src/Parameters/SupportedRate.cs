/*
 * Lists the sampling rates that can be set; each member's value equals the rate in its name, e.g.
 * R51200 = 51200.
 */
namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// サンプリングレートに設定可能な周波数
    /// </summary>
    public enum SupportedRate
    {
        R64000 = 64000,
        R51200 = 51200,
        R32000 = 32000,
        R25600 = 25600,
        R16000 = 16000,
        R12800 = 12800,
        R5120 = 5120,
        R2560 = 2560,
        R1280 = 1280,
        R512 = 512,
        R256 = 256,
        /// <summary>
        /// Declaration order does not follow numeric value.
        /// </summary>
        R48000 = 48000,
        R24000 = 24000,
        R12000 = 12000,
        R2400 = 2400,
        R2000 = 2000,
        R1200 = 1200,
        R1000 = 1000,
        R240 = 240,
        R10 = 10
    }
}
