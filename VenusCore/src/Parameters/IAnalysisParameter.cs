using System.ComponentModel;
using System.Xml.Linq;
using static Drameza.CalculationModule.BandFilters;
using Drameza.CalculationModule.FFT;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.IntegralDifferentialFilter;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Contract for the analysis settings of one graph that are saved to and restored from an XML
    /// template; implementers raise PropertyChanged so bound views follow every change.
    /// </summary>
    public interface IAnalysisParameter : INotifyPropertyChanged
    {
        #region XMLテンプレートに保存する
        // 設定値で保存する内容の処理系メソッド郡
        object ToXElement();
        // 設定値で保存している内容から登録する処理メソッド郡
        void SilentLoad(IAnalysisParameter source);
        /// <summary>
        /// Restores settings from a saved template document; the separate Load and SilentLoad
        /// overloads copy from another parameter object instead.
        /// </summary>
        void Load(XDocument xml);
        /// <summary>
        /// Copies every setting from source; SilentLoad takes the same input, so a caller picks
        /// between them by whether the copy should be noticed.
        /// </summary>
        void Load(IAnalysisParameter source);
        #endregion

        #region Display
        /// <summary>
        /// 一括表示使うかを取得または設定する
        /// </summary>
        bool IsAllMode { get; set; }

        #endregion

        #region 時間波形プロパティ
        /// <summary>
        /// 時間テンプレートモードを取得または設定する
        /// </summary>
        bool IsTemplateMode { get; set; }

        /// <summary>
        /// 時間波形の解析方法を取得または設定する
        /// </summary>
        TimeAnalysisType TimeAnalysisType { get; set; }


        /// <summary>
        /// 時間波形の時間特性を取得または設定する
        /// </summary>
        FrequencyWeighting TimeFrequencyWeighting { get; set; }

        /// <summary>
        /// 時間波形の時間重み付けを取得または設定する
        /// </summary>
        TimeWeighting TimeWeighting { get; set; }

        #endregion

        #region 周波数分析系プロパティ

        /// <summary>
        /// 周波数解析モードを取得または設定する
        /// </summary>
        FreqAnalysisType FreqAnalysisType { get; set; }

        /// <summary>
        /// 周波数解析モードの前回使用分を取得または設定する
        /// </summary>
        FreqAnalysisType FreqAnalysisTypeOld { get; set; }

        /// <summary>
        /// 周波数の時間特性を取得または設定する
        /// </summary>
        FrequencyWeighting FreqFrequencyWeighting { get; set; }

        /// <summary>
        /// 周波数の時間重み付けを取得または設定する
        /// </summary>
        TimeWeighting FreqTimeWeighting { get; set; }

        /// <summary>
        /// オクターブ解析時の帯域幅を取得または設定する
        /// </summary>
        BandWidth BandWidth { get; set; }

        /// <summary>
        /// オクターブ解析時の上限値を取得または設定する
        /// </summary>
        MaxType MaxTypeOct { get; set; }

        /// <summary>
        /// FFT解析時の上限値を取得または設定する
        /// </summary>
        MaxType MaxTypeFft { get; set; }

        /// <summary>
        /// POAを使うかを取得または設定する
        /// </summary>
        bool IsPOA { get; set; }

        /// <summary>
        /// Get or set POA Range(OCT)
        /// </summary>
        PoaRange PoaRangeOct { get; set; }

        /// <summary>
        /// Get or set POA Range(1/3OCT)
        /// </summary>
        PoaRange PoaRangeOct3rd { get; set; }

        /// <summary>
        /// Get or set POA Range(FFT)
        /// </summary>
        PoaRange PoaRangeFft { get; set; }

        /// <summary>
        /// FFT解析時の窓関数を取得または設定する
        /// </summary>
        WindowType WindowType { get; set; }

        /// <summary>
        /// フレーム長を取得または設定する
        /// </summary>
        int FrameLength { get; set; }

        /// <summary>
        /// オーバーラップ長を取得または設定する
        /// </summary>
        int OverlapLength { get; set; }

        /// <summary>
        /// 平均回数を取得または設定する
        /// </summary>
        long AverageCount { get; set; }

        /// <summary>
        /// 使用した平均回数を取得する
        /// </summary>
        long? AverageCountTemp { get; set; }

        /// <summary>
        /// FFT解析時のPSD種別を取得または設定する
        /// </summary>
        PSDType PSDType { get; set; }

        /// <summary>
        /// FFT解析時の振幅指標を取得または設定する
        /// </summary>
        MagType MagType { get; set; }

        /// <summary>
        /// FFT/CEPS解析時の表示単位を取得または設定する
        /// </summary>
        AmplitudeType AmplitudeType { get; set; }

        /// <summary>
        /// HPFのカットオフ周波数を取得または設定する
        /// </summary>
        double HPFCutOff { get; set; }

        /// <summary>
        /// LPFのカットオフ周波数を取得または設定する
        /// </summary>
        double LPFCutOff { get; set; }

        /// <summary>
        /// HPFの減衰モードを取得または設定する
        /// </summary>
        Attenuation HPFAttenuation { get; set; }

        /// <summary>
        /// LPFの減衰モードを取得または設定する
        /// </summary>
        Attenuation LPFAttenuation { get; set; }

        /// <summary>
        /// 積分微分の動作を取得または設定する
        /// </summary>
        IntegralDifferential? IntegralDifferential { get; set; }

        /// <summary>
        /// FFT/CEPS時の周波数解析の種類を取得する
        /// </summary>
        SpectrumType SpectrumType { get; }

        #endregion
    }

}
