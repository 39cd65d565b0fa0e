using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.IntegralDifferentialFilter;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 測定条件情報インターフェース
    /// </summary>
    public interface ITemplate
    {
        /// <summary>
        /// 校正データを取得する
        /// </summary>
        ICalibrationParameter Calibration { get; }

        /// <summary>
        /// 計算設定情報
        /// </summary>
        IAnalysisParameter Analysis { get; set; }

        /// <summary>
        /// グラフ軸設定情報
        /// </summary>
        IAxisParameter Axis { get; set; }

        /// <summary>
        /// 番号取得
        /// グループ画面はAS-70で使用しているが、凡用メソッドであるため
        /// 任意番号になるのでリフォーマット対象
        /// </summary>
        int No { get; }

        /// <summary>
        /// 表示サイズを取得
        /// </summary>
        int DisplaySize { get; }

        /// <summary>
        /// グラフ名称を取得
        /// </summary>
        string GraphName { get; }

        /// <summary>
        /// SamplingRateを取得する
        /// </summary>
        int SamplingRate { get; }

        /// <summary>
        /// Old system SamplingRateを取得する
        /// 廃止（保管庫なので互換性努力に意味もない）
        /// </summary>
        int GvSamplingRate { get; }

        /// <summary>
        /// グラフ表示タイプを取得する
        /// </summary>
        DisplayType DisplayType { get; }

        /// <summary>
        /// 時間重み乗数を取得します
        /// </summary>
        FrequencyWeighting StatsFrequencyWeighting { get; }

        /// <summary>
        /// 積分微分型
        /// </summary>
        IntegralDifferential? StatsIntegralDifferential { get; }

        /// <summary>
        /// MIVV計測時の校正値を取得する
        /// </summary>
        ICalibration CalibrationValue { get; }
        
        /// <summary>
        /// MTVV計測時にRMS=校正情報使用（AS-70では、校正画面情報を使わない為constant.csから参照して使用するように）
        /// </summary>
        bool UseCalibrationInfo { get; }

        /// <summary>
        /// ファイルに記録されているFWバージョン情報
        /// </summary>
        string Version { get; set; }
    }

}
