using System;
using System.Collections.Generic;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    /// <summary>
    /// トーナルオーディビリティ算出結果モデルクラス
    /// </summary>
    public class TonalAudibilityResultModel : ITonalAudibilityResultModel
    {
        /// <summary>
        /// 演算終了時刻
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// サンプリング周波数
        /// </summary>
        public int SamplingFrequency { get; set; }

        /// <summary>
        /// 解析パラメータ
        /// </summary>
        public IAnalysisParameters AnalysisParameters { get; set; }

        /// <summary>
        /// 一臨界帯域
        /// </summary>
        public IRange<double> CriticalBand { get; set; }

        /// <summary>
        /// 中心周波数
        /// </summary>
        public double CenterFrequency { get; set; }

        /// <summary>
        /// トーンレベル
        /// </summary>
        public double TonalLevel { get; set; }

        /// <summary>
        /// 平均ノイズレベル
        /// </summary>
        public double AverageNoiseLevel { get; set; }

        /// <summary>
        /// マスキングノイズ
        /// </summary>
        public double MaskingNoiseLevel { get; set; }

        /// <summary>
        /// マスキングノイズ補正値
        /// </summary>
        public double LptMinusLpn { get; set; }

        /// <summary>
        /// トーナルオーディビリティ
        /// </summary>
        public double TonalAudibility { get; set; }

        /// <summary>
        /// 補正値 
        /// </summary>
        public double Adjustment { get; set; }

        /// <summary>
        /// 一臨界帯域に存在するトーンの数
        /// </summary>
        public int NumberOfTones { get; set; }

        /// <summary>
        /// 一臨界帯域に存在するトーン群
        /// </summary>
        public IEnumerable<Tone> ToneInTheCriticalBand { get; set; }
    }
}
