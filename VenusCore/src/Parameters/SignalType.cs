namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// CalibrationSignalType
    /// </summary>
    public enum SignalType
    {
        /// <summary>
        /// AC or DC form of the calibration signal.
        /// </summary>
        AC, DC
    }
}
