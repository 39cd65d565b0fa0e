using System;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// PSD,Powerの表示が切り替わる
    /// </summary>
    [Flags]
    public enum PSDType
    {
        /// <summary>
        /// Powerスペクトルを選択している時 ⇒ a.b² 反対は使用しない
        /// </summary>
        Power = 0,
        /// <summary>
        /// PSDスペクトルを選択している時 ⇒ (a.b²)/1Hz
        /// </summary>
        PSD = 0x0001,
    }
}
