namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Values are fixed integers and may be stored, so do not renumber them. Manual is 0, so an
    /// unset value means manual.
    /// </summary>
    public enum HPF_LPF_Pulldown : int
    {
        /// <summary>
        /// 手動
        /// </summary>
        Manual = 0,

        /// <summary>
        /// HPF=0.5Hz LPF=80Hz
        /// </summary>
        HPF05 = 1,

        /// <summary>
        /// HPF=1Hz LPF=80Hz
        /// </summary>
        HPF1LPF80 = 2,

        /// <summary>
        /// HPF=1Hz LPF=315Hz
        /// </summary>
        HPF1LPF315 = 3,

        /// <summary>
        /// HPF=4Hz LPF=315Hz
        /// </summary>
        HPF4LPF315 = 4,

        /// <summary>
        /// HPF=4.5Hz LPF=250Hz
        /// </summary>
        HPF4_5LPF250 = 5,

        /// <summary>
        /// HPF=4Hz LPF=200Hz
        /// </summary>
        HPF4LPF200 = 6,

        /// <summary>
        /// SBR-Aタブレット用
        /// </summary>
        SBRA = 7,

        /// <summary>
        /// SBR-Bタブレット用
        /// </summary>
        SBRB = 8
    }
}
