namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 振動規制法以降を参照する
    /// </summary>
    public enum Standard
    {
        /// <summary>
        /// Vibration standard chosen through Iso_Din.
        /// </summary>
        DIN,SBR,ISO,others
    }
}
