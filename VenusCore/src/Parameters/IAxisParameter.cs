using System.ComponentModel;
using System.Xml.Linq;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Contract for the graph axis settings of one view, saved in the same XML template as the
    /// analysis settings and raising PropertyChanged on change.
    /// </summary>
    public interface IAxisParameter : INotifyPropertyChanged
    {
        #region XMLテンプレートに保存する
        // 設定値で保存する内容の処理系メソッド郡
        object ToXElement();
        // 設定値で保存している内容から登録する処理メソッド郡
        void Load(XDocument xml);
        /// <summary>
        /// Copies axis settings from another instance; FreqAnalysisType and TimeAnalysisType are
        /// repeated here so the axis ranges can follow the analysis mode.
        /// </summary>
        void Load(IAxisParameter source);
        #endregion

        #region Display
        /// <summary>
        /// 一括表示使うかを取得または設定する
        /// </summary>
        bool IsAllMode { get; set; }
        #endregion

        #region 時間波形プロパティ
        /// <summary>
        /// 縦軸単位を取得または設定する
        /// </summary>
        string TimeAxisYUnit { get; set; }

        /// <summary>
        /// 縦軸のスケールを取得または設定する
        /// </summary>
        AxisScale TimeAxisYScale { get; set; }

        /// <summary>
        /// 縦軸の最大値を取得または設定する
        /// </summary>
        double TimeAxisYMax { get; set; }

        /// <summary>
        /// 縦軸の最小値を取得または設定する
        /// </summary>
        double TimeAxisYMin { get; set; }

        /// <summary>
        /// dB表示の有無を取得または設定する
        /// </summary>
        bool IsTimeAxisDBDisplay { get; set; }

        #endregion

        #region 周波数・プロパティ
        /// <summary>
        /// 縦軸のスケールを取得または設定する
        /// </summary>
        AxisScale FreqAxisYScale { get; set; }

        /// <summary>
        /// 縦軸の最大値を取得または設定する
        /// </summary>
        double FreqAxisYMax { get; set; }

        /// <summary>
        /// 縦軸の最小値を取得または設定する
        /// </summary>
        double FreqAxisYMin { get; set; }

        /// <summary>
        /// dB表示の有無を取得または設定する
        /// </summary>
        bool IsFreqAxisDBDisplay { get; set; }

        /// <summary>
        /// オクターブ解析/周波数解析時の横軸の範囲を取得または設定する
        /// </summary>
        FreqOCTRange FreqOCTRange { get; set; }

        /// <summary>
        /// FFT解析時の横軸の範囲を取得または設定する
        /// </summary>
        FreqFFTRange FreqFFTRange { get; set; }

        /// <summary>
        /// FFT解析時横軸上限を取得または設定する
        /// </summary>
        double FreqAxisXMax { get; set; }

        /// <summary>
        /// FFT(周波数プロット)解析時横軸下限を取得または設定する
        /// </summary>
        double FreqAxisXMin { get; set; }

        /// <summary>
        /// FFT解析時横軸logスケールを取得または設定する
        /// </summary>
        bool IsFreqAxisLogDisplay { get; set; }

        /// <summary>
        /// 周波数解析モードを取得または設定する
        /// </summary>
        FreqAnalysisType FreqAnalysisType { get; set; }

        /// <summary>
        /// 時間波形の解析方法を取得または設定する
        /// </summary>
        TimeAnalysisType TimeAnalysisType { get; set; }
        #endregion
    }

}
