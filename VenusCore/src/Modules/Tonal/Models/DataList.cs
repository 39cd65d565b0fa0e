using System.Collections.Generic;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    /// <summary>データリスト クラスの機能を提供します。</summary>
    /// <typeparam name="T">各項目の型。</typeparam>
    public class DataList<T> : IDataList<T>
    {
        /// <summary>日時を取得または設定します。</summary>
        public T DateTime { get; set; }

        /// <summary>ファイル名を取得または設定します。</summary>
        public T File { get; set; }

        /// <summary>サンプリング周波数を取得または設定します。</summary>
        public T SamplingFrequency { get; set; }

        /// <summary>FFTポイント数を取得または設定します。</summary>
        public T FFT { get; set; }

        /// <summary>測定時間を取得または設定します。</summary>
        public T MeasuringTime { get; set; }

        /// <summary>平均化回数を取得または設定します。</summary>
        public T AverageNumber { get; set; }

        /// <summary>時間窓を取得または設定します。</summary>
        public T TimeWindow { get; set; }

        /// <summary>時間重み特性を取得または設定します。</summary>
        public T TimeWeighting { get; set; }

        /// <summary>周波数重み特性を取得または設定します。</summary>
        public T FrequencyWeighting { get; set; }

        /// <summary>実効周波数帯域幅を取得または設定します。</summary>
        public T EffectiveFrequencyBandWidth { get; set; }

        /// <summary>周波数分解能を取得または設定します。</summary>
        public T FrequencyResolution { get; set; }

        /// <summary>トーン検索閾値を取得または設定します。</summary>
        public T ToneSeekCriterion { get; set; }

        /// <summary>マスキングノイズ回帰閾値を取得または設定します。</summary>
        public T RegressionRangeForMaskingNoise { get; set; }

        /// <summary>臨界帯域を取得または設定します。</summary>
        public T CriticalBand { get; set; }

        /// <summary>臨界帯域中心周波数を取得または設定します。</summary>
        public T CenterFrequencyOfTheCriticalBand { get; set; }

        /// <summary>トーンレベルを取得または設定します。</summary>
        public T TonalLevel { get; set; }

        /// <summary>平均ノイズレベルを取得または設定します。</summary>
        public T AverageNoiseLevel { get; set; }

        /// <summary>マスキングノイズレベルを取得または設定します。</summary>
        public T MaskingNoiseLevel { get; set; }

        /// <summary>(Lpt - Lpn)を取得または設定します。</summary>
        public T LptMinusLpn { get; set; }

        /// <summary>トーン領域オーディビリティを取得または設定します。</summary>
        public T TonalAudibility { get; set; }

        /// <summary>最終調整値を取得または設定します。</summary>
        public T Adjustment { get; set; }

        /// <summary>臨界帯域内トーン数を取得または設定します。</summary>
        public T NumberOfTones { get; set; }

        /// <summary>臨界帯域内トーン周波数を取得または設定します。</summary>
        public IEnumerable<T> TonesInTheCriticalBand { get; set; }
    }
}
