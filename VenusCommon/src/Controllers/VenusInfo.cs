namespace VenusCommon.Controllers
{
    /// <summary>
    /// VenusInfoクラスは<br/>
    /// 当アプリ全般に共通する情報を保持するクラスです
    /// </summary>
    public class VenusInfo
    {
        /**
         * <summary>
         * グラフ表示パターン<br/>
         */
        public enum displayPattern : int
        {
            /// <summary>
            /// パターン(メイングラフ)
            /// </summary>
            MainGraph = 0,
            /// <summary>
            /// パターン(カービレーション)
            /// </summary>
            Calibration = 1,
            /// <summary>
            /// パターン(アナリシス)
            /// </summary>
            analyze = 2,
            /// <summary>
            /// パターン(グラフ)
            /// </summary>
            Graph = 3,
            /// <summary>
            /// パターン(テンプレート)
            /// </summary>
            Template = 4,
            /// <summary>
            /// パターン(カリブレーションレンジ)
            /// </summary>
            CalibrationRange=5,
            /// <summary>
            /// パターン(アナライズレンジ)
            /// </summary>
            AnalyzeRange=6,
            // 画面側のパターン名: MainDisplaySetting が切り替えるのは Default / Calibration / Analysis / Axis / Template / MonitorTile / WaveReadProcess
            Default = Graph, Analysis = analyze, Axis = 7, MonitorTile = CalibrationRange, WaveReadProcess = AnalyzeRange,
            LOAD = Default, MODE0_ACQUISITION = Default, PATTERN_NON_PROJECT = Default, NotData = Default, VENUS_DISPLAY_ALL = Default, VENUS_DISPLAY_GRAPH = Default,
            Compe = Default, OSC = Default, WAVE_VALUE_SET = Default, LARGE_FFT = Default, GRAPH_SETTING = Axis, GRAPH_CALIBRATE = Calibration, TEMPLATE = Template,
        }

        /// <summary>
        /// グラフ表示形式<br/>
        /// </summary>
        public enum GraphTypeKey : int
        {
            /// <summary>
            /// グラフ無し
            /// </summary>
            None = 0,
            /// <summary>
            /// ラインタイプグラフ
            /// </summary>
            Line = 1,
            /// <summary>
            /// ラインタイプ＋バータイプグラフ
            /// </summary>
            LineAndBar = 2,
            /// <summary>
            /// スペクトログラフ
            /// </summary>
            Spectrogram = 3,
            /// <summary>
            /// テンプレート
            /// </summary>
            Template = 4,
            /// <summary>
            /// モニタコントロール
            /// </summary>
            MonitorControl = 5,
            // 画面側の名前: チャンネルのタイルはライン＋バー
            MainGraph = LineAndBar, Standard = LineAndBar, TILE_GRAPHMAIN = LineAndBar, TIME_WAVE = LineAndBar, TIME_BAR = LineAndBar,
            Wazto = LineAndBar, XLINEGRAPH = LineAndBar, TimeClustering = Spectrogram,
        }

        /// <summary>
        /// 音量変更形式<br/>
        /// </summary>
        public enum VolumeControlType : int
        {
            /// <summary>
            /// デフォルト
            /// </summary>
            Default = 0,
            /// <summary>
            /// 音量
            /// </summary>
            Up = 1,
            /// <summary>
            /// 音量
            /// </summary>
            Down = 2,
        }

        /// <summary>
        /// 音量制御値<br/>
        /// </summary>
        public const int VOLUME_CONTROL_VALUME = 10;


        /// <summary>
        /// 要素数不定の配列データ(ファイル情報格納用)<br/>
        /// インデックスの最大値
        /// </summary>
        public const uint FILEINFO_NOT_FOUND = 999;

        /// <summary>
        /// VenusInfo.cs コンストラクタ<br/>
        /// VenusInfo.cs Constructor
        /// </summary>
        public VenusInfo()
        {  }

        // グラフに格納するときのキー
        /// <summary>
        /// モニタ出力グラフのキー
        /// </summary>
        public const string GRAPHDATAKEY_MONITOR = "MONITOR";
        /// <summary>
        /// モニタ出力グラフのキー
        /// </summary>
        public const string GRAPHDATAKEY_CH = "CH";
        /// <summary>
        /// スペクトログラフのキー
        /// </summary>
        public const string GRAPHDATAKEY_SPECTROGRAM = "SPECTROGRAM";
        /// <summary>
        /// グラフ名
        /// </summary>
        public const string GRAPHNAME = "グラフ";


        /// <summary>
        /// 校正タイプA
        /// </summary>
        public const string CALIBATION_TYPE_INPUTSENSITIVITY = "A";
        /// <summary>
        /// 校正タイプB
        /// </summary>
        public const string CALIBATION_TYPE_CALIBRATIONSIGNAL = "B";


        /// <summary>
        /// 解析設定<br/>
        /// なし
        /// </summary>
        public const string ANALYSIS_TYPE_NONE = "なし";

        /// <summary>
        /// 解析設定<br/>
        /// 振幅波形
        /// </summary>
        public const string ANALYSIS_TYPE_TIME_SIGN = "振幅波形";
        /// <summary>
        /// 解析設定<br/>
        /// レベル波形
        /// </summary>
        public const string ANALYSIS_TYPE_TIME_LEVEL = "レベル波形";
        /// <summary>
        /// 解析設定<br/>
        /// バンドレベル
        /// </summary>
        public const string ANALYSIS_TYPE_TIME_BAND = "バンドレベル";
        /// <summary>
        /// 解析設定<br/>
        /// スペクトログラム
        /// </summary>
        public const string ANALYSIS_TYPE_TIME_SPECTRO = "スペクトログラム";
        /// <summary>
        /// 解析設定<br/>
        /// オクターブ解析
        /// </summary>
        public const string ANALYSIS_TYPE_FRE_OCT = "オクターブ分析";
        /// <summary>
        /// 解析設定<br/>
        /// FFT分析
        /// </summary>
        public const string ANALYSIS_TYPE_FRE_FFT = "FFT分析";
    }
}
