namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Unit strings that calibration updates use for dB reference handling. These are mutable
    /// public static fields, so changing one affects every reader in the process.
    /// </summary>
    public static class UpdateCalibrationHelper
    {
        /// <summary>
        /// 2020/08/30 - 暫定対応～下位バージョン互換性検討 感度単位　|　デジベル基準値で使用する
        /// </summary>
        public static string SignalUnitCaseOfdB = "V";
        
        /// <summary>
        /// 感度単位　V/W
        /// </summary>
        public static string SensitivityUnitCaseOfdB = "V/W";

        /// <summary>
        /// 感度単位　V → デジベル基準値で使用する
        /// </summary>
        public static string SensitivityUnitCaseOfVolt = "V";
    }
}
