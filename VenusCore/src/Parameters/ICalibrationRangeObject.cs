using System;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// 校正計算処理データ格納
    /// </summary>
    public interface ICalibrationRangeObject
    {
        /// <summary>
        /// ファイルパス（校正実施中に重複して受けないためのcloneコレクション）
        /// </summary>
        string[] Path { get; }

        /// <summary>
        /// クローンIndex
        /// </summary>
        int Ch { get; }

        /// <summary>
        /// 開始Tick
        /// </summary>
        long Start { get; }

        /// <summary>
        /// 終了Tick
        /// </summary>
        long End { get; }
        
        /// <summary>
        /// 進捗状況
        /// </summary>
        double Progress { set; get; }

        /// <summary>
        /// 校正値を取得します
        /// </summary>
        /// <param name="ave">平均値</param>
        /// <param name="rms">実行値</param>
        void GetCalibration(ref double ave, ref double rms);
    }
}
