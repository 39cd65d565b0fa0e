/*
 * Rebuild levels plus bit masks for read kinds and parameter stages.
 */
using System;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Contexts
{
    public enum MakeType
    {
        /// <summary>
        /// This enum is not [Flags], yet ALL (7) still contains the bit of DataOnly (1).
        /// </summary>
        None = 0, DataOnly = 1, ALL = 7
    }

    /// <summary>
    /// チャンネルコンテキストの読み込みタイプを表現します。
    /// </summary>
    [Flags]
    public enum ReadType
    {
        /// <summary>
        /// Bits combine, for example Wave | FFT = 9.
        /// </summary>
        Wave = 1, Level = 2, Oct = 4, FFT = 8, AccRms = 16,
    }

    [Flags]
    public enum ReadMask
    {
        None = 0,
        Analyze = 1,
        Calc = 2, //打算
        Cursor = 4, //Marker相当
        /// <summary>
        /// 1 | 4 | 2 = 7, which sets every stage bit.
        /// </summary>
        ALL = Analyze | Cursor | Calc
    }

}
