namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// センサー種別
    /// </summary>
    public enum SignalDevice
    {
        /// <summary>
        /// 騒音計
        /// </summary>
        NoiseMeter,
        /// <summary>
        /// 振動レベル計
        /// </summary>
        VibrationLevel,
        /// <summary>
        /// マイクロフォン（単位：Pa）
        /// </summary>
        Microphone,
        /// <summary>
        /// ピックアップ（加速度・単位：m/s²ｏｒＶ）
        /// </summary>
        PickVibration,
        /// <summary>
        /// マイクロフォン（感度 : V/Pa）
        /// </summary>
        Microphone_Sensitivity,
        /// <summary>
        /// ピックアップ（感度:V/(m/s²)）
        /// </summary>
        PickVibration_Sensitivity,
        /// <summary>
        /// 振動規制法pickup（[GV-V2/VX53-NT]GVV2
        /// GV2XシリーズPickUp（VM56,VX56WR)）SXA1WR以降
        /// </summary>
        VM56_VX56WR,
        /// <summary>
        /// 新規追加が予定されるセンサー
        /// </summary>
        Other
    }
}
