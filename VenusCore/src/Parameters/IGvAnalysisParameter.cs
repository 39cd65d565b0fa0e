using System.ComponentModel;
using System.Xml.Linq;
using static Drameza.CalculationModule.BandFilters;
using Drameza.CalculationModule.FFT;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using System.Data;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Analysis settings for the GV variant. Unlike IAnalysisParameter, TimeFrequencyWeighting and
    /// FreqFrequencyWeighting have only getters and are driven by the Disp weighting properties;
    /// the filters use HPF and LPF with separate enable flags.
    /// </summary>
    public interface IGvAnalysisParameter : INotifyPropertyChanged
    {
        #region XMLテンプレートに保存する
        // 設定値で保存する内容の処理系メソッド郡
        object ToXElement();
        // 設定値で保存している内容から登録する処理メソッド郡
        void SilentLoad(IGvAnalysisParameter source);
        /// <summary>
        /// Restores settings from a saved XML template document.
        /// </summary>
        void Load(XDocument xml);
        /// <summary>
        /// Copies every setting from source; SilentLoad is the other overload for the same input.
        /// </summary>
        void Load(IGvAnalysisParameter source);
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
        /// 権限：機能拡張2式が有効かを取得または設定する
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// 次元[RMS演算]を取得または設定する
        /// </summary>
        Dimmention Dimensional { get; set; }

        /// <summary>
        /// 時間波形の解析方法を取得または設定する
        /// </summary>
        TimeAnalysisType TimeAnalysisType { get; set; }

        /// <summary>
        /// 時間波形の時間特性を取得する
        /// 時間波形解析では、AとFしか使えない為、FrequencyWeightingを使用しない。
        /// </summary>
        FrequencyWeighting TimeFrequencyWeighting { get; }

        /// <summary>
        /// 時間波形の時間重み付け乗数を取得/設定する
        /// </summary>
        DispFrequencyWeighting DispTimeFrequencyWeighting { get; set; }

        /// <summary>
        /// 振動規格を取得/設定する
        /// </summary>
        Standard Iso_Din { get; set; }

        /// <summary>
        /// 時間波形の時間重み付けを取得または設定する
        /// </summary>
        TimeWeighting TimeWeighting { get; set; }

        /// <summary>
        /// 廃止予定 - 固定値nullはGVで使用しない - 廃止
        /// </summary>
        string TimeCulculation { get; set; }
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
        /// 次元[RMS演算]を取得または設定する
        /// </summary>
        Dimmention FreqDimensional { get; set; }

        /// <summary>
        /// 周波数の時間特性（固定値：FrequencyWeighting.A）
        /// </summary>
        FrequencyWeighting FreqFrequencyWeighting { get; }

        /// <summary>
        /// 周波数の時間重み付け乗数
        /// </summary>
        DispFrequencyWeighting DispFreqFrequencyWeighting { get; set; }

        /// <summary>
        /// 周波数の時間重み付け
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
        /// POA解析範囲（OCT）を取得または設定する
        /// </summary>
        PoaRange PoaRangeOct { get; set; }

        /// <summary>
        /// POA解析範囲（1/3OCT）を取得または設定する
        /// </summary>
        PoaRange PoaRangeOct3rd { get; set; }

        /// <summary>
        /// POA解析範囲（Fft）を取得または設定する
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
        /// オーバラップ長を取得または設定する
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
        double HPF { get; set; }

        /// <summary>
        /// LPFのカットオフ周波数を取得または設定する
        /// </summary>
        double LPF { get; set; }

        /// <summary>
        /// HPFの有効無効
        /// </summary>
        bool HPFEnabled { get; set; }

        /// <summary>
        /// LPFの有効無効
        /// </summary>
        bool LPFEnabled { get; set; }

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
        
        /// <summary>
        /// GVのみのパラメータ - CEPS/FFT/ENVのFilterの上限値下限値差取得
        /// </summary>
        HPF_LPF_Pulldown HPF_LPF_Pulldown { get; set; }
        
        /// <summary>
        /// GVのみのパラメータ - dimentionが切り替わると任意値でtrueになり、
        /// 一旦ワークエリアにコピーされる半変更値が削除される。ガード解除のコードも任意 2020/04/13
        /// </summary>
        bool IsFilterInitialize { get; set; }

        /// <summary>
        /// GVのみのパラメータ - グラフグリッドの小数点以下表示桁数
        /// </summary>
        int DispFormatDecimal { get; set; }
        #endregion


        // 以下4種類は、xsd変更のない暫定対応するのでインターフェース拡張手法 2020/04/21

        /// <summary>
        /// 時間重み
        /// </summary>
        DataTable TimeWeight { get; set; }

        /// <summary>
        /// MTVV解析時 - true
        /// </summary>
        bool IsMTVVAnalysis { get; }

        /// <summary>
        /// 時間重みパレットを取得する 2020/03～暫定仕様
        /// </summary>
        /// <returns>時間重みパレット</returns>
        DataTable GetTimeWeightDataTable();

        /// <summary>
        /// 時間重み情報を変換する q(FastMS) | s(Slow) | f(Fast) | Ms35 | Ms630 | Ms10
        /// </summary>
        /// <param name="t">参照する時間重み情報</param>
        /// <returns>時間重み文字列</returns>
        string GetTimeWeightStr(TimeWeighting t);
    }

}
