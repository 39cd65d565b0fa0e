using System;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Magの表示型を取得または設定する
    /// </summary>
    [Flags]
    public enum MagType
    {
        /// <summary>
        /// Power 経験的に[Lin]と表示されることが多い
        /// </summary>
        Power = 0x0002,
        /// <summary>
        /// Magnitude 経験的に[Pk]と表示されることが多い
        /// </summary>
        Magnitude = 0x0004,
    }
}
