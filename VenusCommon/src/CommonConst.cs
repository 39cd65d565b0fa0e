using System;
using System.Collections.Generic;
using System.Drawing;
using VenusCommon.Enum;

namespace VenusCommon
{
    /// <summary>
    /// CommonConstクラスは<br/>
    /// Venusアプリ内で使用する「CONST」をまとめたクラスです
    /// </summary>
    public class CommonConst
    {
        /// <summary>
        /// 画面座標の差分<br/>
        /// </summary>
        public const int SHOW_WINDOW_POINT_ADJUST = 250;
        /**
         * <summary>
         * 画面表示モード定義<br/>
         * SCR_NO_SETTING = 0：解析前指標<br/>
         * SCR_CALC_PLAY_STOP = 1：解析後停止中<br/>
         * SCR_CALC_PLAY_RUNNING = 2：解析後再生中<br/>
         * SCR_ALLSET_TMP_WIZ_ANALYSIS = 3：解析前ウィザード中<br/>
         * SCR_PLAY_RUNNING = 4：解析前再生中<br/>
         */
        public enum SCREEN_STATUS_TYPE : int
        {
            /// <summary>
            /// The values 0 to 4 match the summary above. SCR_CARIBLATION = 5 is not listed in that
            /// summary.
            /// </summary>
            SCR_NO_SETTING = 0,
            SCR_CALC_PLAY_STOP = 1,
            SCR_CALC_PLAY_RUNNING = 2,
            SCR_ALLSET_TMP_WIZ_ANALYSIS = 3,
            SCR_PLAY_RUNNING = 4,
            SCR_CARIBLATION=5,
            // 画面側の状態名: MenuCallEnableEvent が切り替えるのは Start / CalibrationSetting / GraphMonitor / Diagnosis / FileReadException
            Start = SCR_NO_SETTING, Diagnosis = SCR_CALC_PLAY_RUNNING, GraphMonitor = SCR_ALLSET_TMP_WIZ_ANALYSIS, CalibrationSetting = SCR_CARIBLATION, FileReadException = 6, S_5_GRAPH_MODIFY = 7,
            IDLE = Start, NONE = Start, NORMAL = Start, MAIN = Start, ON_NOTHING = Start, PROJECT_NEW = Start, PROJECT_NOT_DATA = Start, INTERLOCK_INIT = Start,
            SCREEN_NOMAL = Start, ACQUISITION_AFTER = Start, S_1_FILE_OPEN = Start, SCREEN_STATUS_NOT_FILE = Start, PROCESS_END_SCREEN_INIT_TIME = Start,
            WAITING = GraphMonitor, ANALYSIS_START = GraphMonitor, DETAIL = GraphMonitor, SCREEN_ANALYSIS = GraphMonitor, S_3_BATCH = GraphMonitor, DLG = GraphMonitor,
            INTERLOCK_PLAYING = Diagnosis, IN_PLAYING = Diagnosis, CALIB_LIST = CalibrationSetting, CALIB_RANGE = CalibrationSetting, SCREEN_CALIBRATION = CalibrationSetting
        }

        /*
         * <summary>
         * モニタ画面表示モード定義<br/>
         * MODE_MAIN 　　　：メインモード<br/>
         * MODE_CARIBLATION：キャリブレーションモード<br/>
         * MODE_ANALYSIS 　：アナライシスモード<br/>
         */
        public enum MONITOR_GRAPH_MODE : int
        {
            /// <summary>
            /// Plain sequential values starting at 0. Stored integers depend on these numbers, so
            /// existing members must not be renumbered.
            /// </summary>
            MODE_MAIN = 0,
            MODE_CARIBLATION = 1,
            MODE_ANALYSIS = 2,
            // 画面側の名前: メイン画面のモニタ
            NORMAL = MODE_MAIN, GRAPH_WAZA_VIEW = MODE_MAIN, WAVEFORM_AND_SYNCWAVE = MODE_MAIN
        }

        /**
         * <summary>
         * 右ペイン表示モード定義<br/>
         * TMP_NO_SETTING = 0：選択なし<br/>
         * TMP_GRAPH = 1：グラフ<br/>
         * TMP_ANALYSIS = 2：アナリシス<br/>
         * TMP_AXIS = 3：テンプレート<br/>
         */
        public enum TMP_RIGHTPAIN_TYPE : int
        {
            /// <summary>
            /// TMP_AXIS is described above as the template pane, even though its name says axis.
            /// </summary>
            TMP_NO_SETTING = 0,
            TMP_GRAPH = 1,
            TMP_ANALYSIS = 2,
            TMP_AXIS = 3,
            // 画面側の名前: テンプレートのペイン、計算リスト
            RIGHTPAIN_TEMPLETE = TMP_AXIS, CalcList = 4
        }

        /**
         * <summary>
         * 解析種別定義<br/>
         * TIME_SIGN = 0：<br/>
         * TIME_LEVEL = 1：<br/>
         * TIME_BAND = 2：<br/>
         * TIME_SPECTRO = 3：<br/>
         * FRE_OCT = 4:<br/>
         * FRE_FFT = 5<br/>
         */
        public enum ANALYSIS_TYPE : int
        {
            /// <summary>
            /// The member order matches the ANALYSIS_TYPE_* label strings in VenusInfo, from
            /// amplitude waveform through to FFT analysis.
            /// </summary>
            TIME_SIGN = 0,
            TIME_LEVEL = 1,
            TIME_BAND = 2,
            TIME_SPECTRO = 3,
            FRE_OCT = 4,
            FRE_FFT = 5,
        }

        /// <summary>
        /// OKCancelDialogのファイルダイアログ保持クラス<br/>
        /// </summary>
        public struct CustomDialogInfo
        {
            /// <summary>
            /// 開いたフォルダ
            /// </summary>
            public string CurrentPath;
            /// <summary>
            /// 初期設定フォルダ
            /// </summary>
            public string InitializePath;
        }

        /*
         * OKCancelDialogのダイアログ保持クラス<br/>
         * DIALOG_FILEOPEN = 0：自由形式のファイル読み込みを表示<br/>
         * DIALOG_PROJECTOPEN = 1：プロジェクトファイルの読み込みダイアログを表示<br/>
         * DIALOG_PROJECTSAVE = 2：プロジェクトファイルの書き込みダイアログを表示<br/>
         * DIALOG_TEXTSAVE = 3：テキストファイル(txt)の書き込みダイアログを表示<br/>
         * DIALOG_AS60SAVE = 4：AS60ファイルの書き込みダイアログを表示<br/>
         * DIALOG_WAVESAVE = 5：WAVEファイル(wav)の書き込みダイアログを表示<br/>
         * DIALOG_SX_A1WRPROJECTOPEN = 6：SX-A1WRプロジェクトファイル(A1WR)の読み込みダイアログを表示<br/>
         */
        public const int DIALOG_FILEOPEN = 0;
        /// <summary>
        /// These dialog kinds are plain ints rather than an enum, so the compiler does not stop
        /// values outside 0 to 6.
        /// </summary>
        public const int DIALOG_PROJECTOPEN = 1;
        public const int DIALOG_PROJECTSAVE = 2;
        public const int DIALOG_TEXTSAVE = 3;
        public const int DIALOG_AS60SAVE = 4;
        public const int DIALOG_WAVESAVE = 5;
        public const int DIALOG_SX_A1WRPROJECTOPEN = 6;
                
        /// <summary>
        /// 対象ベース情報<br/>
        /// </summary>
        public struct InfoWindow
        {
            /// <summary>
            /// 画面表示位置
            /// </summary>
            public Point ScreenPosition;
            /// <summary>
            /// ウィンドウサイズ
            /// </summary>
            public Size WindowSize;
            /// <summary>
            /// プロジェクト変更の有無
            /// </summary>
            public int ProjectModify;
            /// <summary>
            /// ツールバー表示の有無
            /// </summary>
            public int ToolBarDisplay;
            /// <summary>
            /// 設定画面表示の有無
            /// </summary>
            public int SettingPanelDisplay;
            /// <summary>
            /// 処理結果表示の有無
            /// </summary>
            public int OpeResultListDisplay;
            /// <summary>
            /// 再生状態
            /// </summary>
            public int PlayCondition;
            /// <summary>
            /// バージョン番号
            /// </summary>
            public string VenusVersion;
            /// <summary>
            /// ユーザーマーカ表示の有無
            /// </summary>
            public int UserMarkerCondition;
            /// <summary>
            /// スクロールバー位置
            /// </summary>
            public Point ScrollBarPosition;
            /// <summary>
            /// 検索機能の表示を最大化にする
            /// </summary>
            public bool FuncListMaximum;
            /// <summary>
            /// アクティブな機能のインデックス
            /// </summary>
            public int ActiveFuncIndex;
            /// <summary>
            /// ボリューム値
            /// </summary>
            public int VolumeNum;
            /// <summary>
            /// ズーム値
            /// </summary>
            public int ZoomNum;
            /// <summary>
            /// ファイルのダイアログ
            /// </summary>
            public CustomDialogInfo FileDialog;
            /// <summary>
            /// プロジェクトのダイアログ
            /// </summary>
            public CustomDialogInfo ProjectDialog;
            /// <summary>
            /// 対象 All Set 情報
            /// ALL SET: GRAPH
            /// </summary>
            public AllSetGraph allsetGraph;
            /// <summary>
            /// 校正 All Set 情報
            /// ALL SET: CALIBRATE
            /// </summary>
            public AllSetInfo AllSetCalibrate;
            /// <summary>
            /// 解析 All Set 情報
            /// ALL SET: ANALYSIS
            /// </summary>
            public CommonConst.AllSetInfo AllSetAnalysis;
            /// <summary>
            /// テンプレート読み込み情報
            /// </summary>
            public bool IsGraphTemplateRead;
            /// <summary>
            /// テンプレート読み込みグラフ対象リスト
            /// </summary>
            public bool IsListTemplateRead;
            /// <summary>
            /// テンプレート作成対象第一候補
            /// </summary>
            public bool IsGraphTemplateWrite;
            /// <summary>
            /// テンプレート作成対象第二候補
            /// </summary>
            public bool IsListTemplateWrite;
            /// <summary>
            /// コントロール情報
            /// </summary>
            public List<GraphControl> graphControl;
            /// <summary>
            /// コントロールカウント数
            /// </summary>
            public int TemplateCount;
            /// <summary>
            /// テンプレート設定名
            /// </summary>
            public int TemplateName;
            /// <summary>
            /// キャリブレートを反映
            /// </summary>
            public int UseCalibrate;
            /// <summary>
            /// ファイル読み込み方法
            /// </summary>
            public int WaveFileReadType;
            /// <summary>
            /// サウンドファイルのコピー
            /// </summary>
            public int IsNeedWaveFileCopy;
            /// <summary>
            /// 上書き保存情報/For OverWiteGraph
            /// </summary>
            public OverWriteGraph overWriteGraph;
            /// <summary>
            /// 保存方法/For SaveTypeSelect
            /// </summary>
            public SaveTypeSelect saveTypeSelect;
            /// <summary>
            /// オプション/For OptionSetting
            /// </summary>
            public OptionSetting optionSetting;
        }

        /// <summary>
        /// テキスト・出力ダイアログ情報
        /// </summary>
        public struct InfoTextOutputDialog
        {
            /// <summary>
            /// 選択した項目のコード
            /// </summary>
            public string SelectedCode;
            /// <summary>
            /// 選択した項目のタイプ
            /// </summary>
            public string SelectedType;
        }

        /// <summary>
        /// グラフコントロール情報
        /// </summary>
        public struct GraphControl
        {
            /// <summary>
            /// グラフキー
            /// </summary>
            public string GraphKey;
            /// <summary>
            /// チャンネル数
            /// </summary>
            public int ChannelNum;
            /// <summary>
            /// 音声ファイルパス
            /// </summary>
            public string WaveFilePath;
            /// <summary>
            /// 音声ファイル名
            /// </summary>
            public string WaveFileName;
            /// <summary>
            /// 音声ファイル情報
            /// </summary>
            public List<TempFileInfo> tempFileInfo;
        }
        
        /// <summary>
        /// 上書きする際の項目
        /// </summary>
        public struct OverWriteGraph
        {
            /// <summary>
            /// アクティブなグラフ
            /// </summary>
            public int ActiveGraph;
            /// <summary>
            /// 先頭カーソル
            /// </summary>
            public double CursorPointOCT;
            /// <summary>
            /// 先頭カーソル
            /// </summary>
            public double CursorPointFFT;
            /// <summary>
            /// 周波数範囲
            /// </summary>
            public int FrequencyRangeOCT;
            /// <summary>
            /// 周波数範囲
            /// </summary>
            public int FrequencyRangeFFT;
            /// <summary>
            /// 周波数範囲：上限
            /// </summary>
            public double FrequencyUpper;
            /// <summary>
            /// 周波数範囲：下限
            /// </summary>
            public double FrequencyLower;
            /// <summary>
            /// Logarithm
            /// </summary>
            public int Logarithm;
        }

        /// <summary>
        /// ファイルの保存方法
        /// </summary>
        public struct SaveTypeSelect
        {
            /// <summary>
            /// Type Select
            /// </summary>
            public int SaveType;
            /// <summary>
            ///  Target Select
            /// </summary>
            public int SaveTargetSelect;
            /// <summary>
            /// 1秒毎の演算結果ファイルを作成（リアルタイム収録時）
            /// </summary>
            public int MakeCalcFileRealTime;
            /// <summary>
            /// 演算スパン（リアルタイム収録時）
            /// </summary>
            public int CalcSpanNumRealTime;
            /// <summary>
            ///  演算スパンの単位（リアルタイム収録時）
            /// </summary>
            public int CalcSpanUnitRealTime;
        }

        /// <summary>
        /// オプションの項目
        /// </summary>
        public struct OptionSetting
        {
            /// <summary>
            ///  オペレーション関連
            /// </summary>
            public ModeOperation Operation;
            /// <summary>
            /// マーカ関連
            /// </summary>
            public ModeMarker Marker;
            /// <summary>
            /// カラーバー関連
            /// </summary>
            public  ModeColorBar ColorBar;
            /// <summary>
            ///  表示形式関連
            /// </summary>
            public ModeDisplayFormat DisplayFormat;
        }
        /// <summary>
        /// オプションの項目：オペレーション関連
        /// </summary>
        public struct ModeOperation
        {
            /// <summary>
            ///  ピーク値監視時間
            /// </summary>
            public int TimeRateN1;
            /// <summary>
            /// Max平均時間
            /// </summary>
            public int TimeRateN2;
            /// <summary>
            /// Equivalent時間
            /// </summary>
            public int TimeRateN3;
            /// <summary>
            /// 母数
            /// </summary>
            public int TimeRateN4;
            /// <summary>
            /// 母数適用
            /// </summary>
            public double TimeRateN5;
        }
        /// <summary>
        /// オプションの項目：マーカ関連
        /// </summary>
        public struct ModeMarker
        {
            /// <summary>
            /// マーカ表示
            /// </summary>
            public string MarkerTypeNameIn01;
            /// <summary>
            /// マーカ表示
            /// </summary>
            public string MarkerTypeNameIn02;
            /// <summary>
            /// マーカ表示
            /// </summary>
            public string MarkerTypeNameIn03;
            /// <summary>
            /// マーカ表示
            /// </summary>
            public string MarkerTypeNameIn04;
            /// <summary>
            /// マーカ表示
            /// </summary>
            public string MarkerTypeNameIn05;
            /// <summary>
            /// マーカ表示
            /// </summary>
            public string MarkerTypeNameIn06;
            /// <summary>
            /// マーカ表示
            /// </summary>
            public string MarkerTypeNameIn07;
            /// <summary>
            /// マーカ表示
            /// </summary>
            public string MarkerTypeNameIn08;
            /// <summary>
            /// マーカ表示
            /// </summary>
            public string MarkerTypeNameIn09;
            /// <summary>
            /// マーカ表示
            /// </summary>
            public string MarkerTypeNameIn10;
        }
        /// <summary>
        /// オプションの項目：カラーバー関連
        /// </summary>
        public struct ModeColorBar
        {
            /// <summary>
            /// 配色パターン
            /// </summary>
            public int ColorBarPattern;
        }
        /// <summary>
        /// Display format options for time, date and the maximum number of decimal places. The
        /// values are stored as integers.
        /// </summary>
        public struct ModeDisplayFormat
        {
            /// <summary>
            /// 時刻
            /// </summary>
            public int DispFormatTime;
            /// <summary>
            /// 年月日
            /// </summary>
            public int DispFormatDate;
            /// <summary>
            /// 小数点表示最大
            /// </summary>
            public int DispFormatDecimal;
        }

        /// <summary>
        /// グラフ情報（ウィザード上書き）
        /// </summary>
        public struct AllSetGraph
        {
            /// <summary>
            /// グラフ表示領域：大
            /// </summary>
            public bool IsGraphSizeLarge;
            /// <summary>
            /// グラフ表示領域：中
            /// </summary>
            public bool IsGraphSizeMiddle;
            /// <summary>
            /// グラフ表示領域：小
            /// </summary>
            public bool IsGraphSizeSmall;
        }
        /// <summary>
        /// Scroll position saved for the calibrate and analysis All Set panels. It is a Point, so
        /// the default is (0, 0).
        /// </summary>
        public struct AllSetInfo
        {
            /// <summary>
            /// スクロールバー位置
            /// </summary>
            public Point ScrollBarIndex;
        }


        /// <summary>
        /// 拡張タブ情報
        /// </summary>
        public struct AnlysisTypeTimeInfo
        {
            /// <summary>
            /// 加工種別
            /// </summary>
            public string FrequencyDignity;
        }

        /// <summary>
        /// 右パネルの情報：グラフ情報（ウィザード上書き）
        /// </summary>
        public struct InfoWaveGraph
        {
            /// <summary>
            /// グラフキー
            /// </summary>
            public string GraphKey;
            /// <summary>
            /// 表示リストの最大化
            /// </summary>
            public bool GraphListMaximum;
            /// <summary>
            /// グラフタイプ
            /// </summary>
            public int GraphType;
            /// <summary>
            /// スクロールバー位置
            /// </summary>
            public Point ScrollBarIndex;
            /// <summary>
            /// アクティブ
            /// </summary>
            public bool IsActive;
            /// <summary>
            ///  PainSetting
            /// </summary>
            public PainSetting painSetting;
            /// <summary>
            /// PanelCalibrate
            /// </summary>
            public PanelCalibrate panelCalibrate;
            /// <summary>
            /// PanelAnalysis
            /// </summary>
            public PanelAnalysis panelAnalysis;
            /// <summary>
            /// PanelGraph
            /// </summary>
            public PanelGraph panelGraph;
            /// <summary>
            /// GraphPain
            /// </summary>
            public GraphPain graphPain;
            /// <summary>
            /// SettingList
            /// </summary>
            public SettingList settingList;
            /// <summary>
            /// グラフ名
            /// </summary>
            public string GraphName;

            /// <summary>
            /// キャリブレーション情報
            /// </summary>
            public PanelCalibrate panelCalibrateRef;
        }

        /// <summary>
        /// 対象ベース
        /// PainSetting
        /// </summary>
        public struct PainSetting
        {
            /// <summary>
            ///  対象名
            /// </summary>
            public string ChannelName;
            /// <summary>
            /// 基準 校正 情報
            /// </summary>
            public bool IsExistsCalibrate;
            /// <summary>
            /// サンプリング周波数
            /// </summary>
            public double SamplingRate;
            /// <summary>
            /// アクティブなキャリブレーション状態
            /// </summary>
            public bool IsActiveCalibrate;
            /// <summary>
            /// アクティブなアナライズ状態
            /// </summary>
            public bool IsActiveAnalysis;
            /// <summary>
            /// アクティブなグラフ状態
            /// </summary>
            public bool IsActiveGraph;
        }
        /// <summary>
        /// 対象ベース
        /// PanelCalibrate
        /// </summary>
        public struct PanelCalibrate
        {
            /// <summary>
            /// グラフ登録・ウィザード検索を目的とした使用
            /// </summary>
            public int IsExistsGraph;
            /// <summary>
            /// 対象 前回  校正タイプ
            /// </summary>
            public int IsExistsLasTime;
            /// <summary>
            /// 単位
            /// </summary>
            public string MeasureUnit;

            /// <summary>
            /// 測定名
            /// </summary>
            public bool IsMeasureSensitivity;
            /// <summary>
            /// 測定名
            /// </summary>
            public bool IsMeasureSignal;
            /// <summary>
            /// 入力感度
            /// Input Sensitivity
            /// </summary>
            public CalibrateInfo InputSensitivity;
            /// <summary>
            /// 校正信号
            /// Caribration Signal
            /// </summary>
            public CalibrateInfo CaribrationSignal;
            /// <summary>
            /// Signal Detail
            /// </summary>
            public SignalDetail signalDetail;
            /// <summary>
            /// 具体的な条件
            /// </summary>
            public bool IsChecked;
        }
      
        /// <summary>
        /// 対象ベース
        /// PanelAnalysis
        /// </summary>
        public struct PanelAnalysis
        {
            /// <summary>
            /// グラフ登録・ウィザード検索を目的とした使用
            /// </summary>
            public int IsExistsGraph;
            /// <summary>
            /// Time Setting
            /// </summary>
            public bool IsTime;
            /// <summary>
            /// Frequency Setting
            /// </summary>
            public bool IsFrequency;
            /// <summary>
            /// 拡張タブ情報
            /// Time Analysis
            /// </summary>
            public AnalysisTime analysisTime;
            /// <summary>
            /// Frequency Analysis
            /// </summary>
            public AnalysisFrequency analysisFrequency;
            /// <summary>
            /// Filter
            /// </summary>
            public Filter filter;
            /// <summary>
            /// 具体的な条件
            /// </summary>
            public bool IsChecked;
        }
    
        /// <summary>
        /// 解析情報：Time,Frequency情報
        /// AnalysisType
        /// </summary>
        public struct AnalysisTime
        {
            /// <summary>
            /// Time Analysis
            /// </summary>
            public string AnalysisType;
            /// <summary>
            /// 拡張タブ情報
            /// </summary>
            public AnlysisTypeTimeInfo anlysisTypeTime;
            /// <summary>
            /// レベル波形情報
            /// </summary>
            public LevelWave levelWave;
        }

        /// <summary>
        /// 解析情報：Time,Frequency情報
        /// AnalysisType
        /// </summary>
        public struct AnalysisFrequency
        {
            /// <summary>
            /// Frequency Analysis
            /// </summary>
            public string AnalysisType;
            /// <summary>
            /// OCT
            /// </summary>
            public OctaveBandAnalysisPA octaveBandAnalysisPA;
            /// <summary>
            /// FFT
            /// </summary>
            public FFTAnalysisPA fftAnalysisPA;
        }
         
        /// <summary>
        /// フィルター情報
        /// </summary>
        public struct Filter
        {
            /// <summary>
            /// HPF
            /// </summary>
            public string HPF;
            /// <summary>
            /// LPF
            /// </summary>
            public string LPF;
            /// <summary>
            /// 演算フィルター
            /// </summary>
            public int CalculusFilter;
            /// <summary>
            /// HPF Combo Box Select Index
            /// </summary>
            public int HPF_Next;
            /// <summary>
            /// LPF Combo Box Select Index
            /// </summary>
            public int LPF_Next; 
        }

        /// <summary>
        /// Paint項目
        /// PanelGraph
        /// </summary>
        public struct PanelGraph
        {
            /// <summary>
            /// グラフ登録・ウィザード検索を目的とした使用
            /// </summary>
            public int IsExistsGraph;
            /// <summary>
            /// Time Setting
            /// </summary>
            public bool IsTime;
            /// <summary>
            /// Frequency Setting
            /// </summary>
            public bool IsFrequency;
            /// <summary>
            /// Graph Time Setting
            /// </summary>
            public GraphTimePG graphTime;
            /// <summary>
            /// Graph Frequency Setting
            /// </summary>
            public GraphFrequencyPG graphFrequency;
            /// <summary>
            /// 具体的な条件
            /// </summary>
            public bool IsChecked;
        }


        /// <summary>
        /// GraphPain
        /// </summary>
        public struct GraphPain
        {
            /// <summary>
            /// 表示・非表示
            /// </summary>
            public bool StatusDisplay;
            /// <summary>
            /// 同期・非同期
            /// </summary>
            public bool StatusSynchro;

            /// <summary>
            /// 並び順
            /// </summary>
            public int SortIndex;
            /// <summary>
            /// HPFの有無
            /// </summary>
            public bool IsHPF;
            /// <summary>
            /// LPFの有無
            /// </summary>
            public bool IsLPF;
            /// <summary>
            /// 時間軸グラフ表示の有無
            /// </summary>
            public bool IsDispTime;
            /// <summary>
            /// 周波数軸グラフ表示の有無
            /// </summary>
            public bool IsDispFrequency;
            /// <summary>
            /// Time Graph
            /// </summary>
            public GraphTimeGP graphTime;
            /// <summary>
            /// Frequency Graph
            /// </summary>
            public GraphFrequencyGP graphFrequency;
            /// <summary>
            /// MONITORのSELECT RANGE情報
            /// </summary>
            public RangeInfo MonitorSelect;
            /// <summary>
            /// MONITORのDISPLAY RANGE情報
            /// </summary>
            public RangeInfo MonitorDisplay;
            /// <summary>
            /// CALC演算手段 : 周波数補正
            /// </summary>
            public int CalcFrequencyType;
            /// <summary>
            /// CALC演算手段
            /// </summary>
            public int CalcCalculusType;
        }
        /// <summary>
        /// グラフ編集情報：時間軸情報
        /// Time Setting
        /// </summary>
        public struct GraphTimeGP
        {
            /// <summary>
            /// 矩形枠情報
            /// </summary>
            public RangeInfo RangeBand;
            /// <summary>
            /// カーソル情報
            /// </summary>
            public RangeInfo Cursor;
            /// <summary>
            /// CALC演算範囲
            /// </summary>
            public RangeInfo CalculateRange;
            /// <summary>
            /// ズーム表示の有無 1:表示 2:非表示
            /// </summary>
            public int IsZoom;
            /// <summary>
            /// MONITORのSELECT RANGE情報
            /// </summary>
            public RangeInfo MonitorSelect;
        }

        /// <summary>
        /// グラフ編集情報：時間軸情報
        /// Graph Time Setting
        /// </summary>
        public struct GraphTimePG
        {
            /// <summary>
            /// 偏差単位名
            /// X Axis Label
            /// </summary>
            public string AxisLabelX;
            /// <summary>
            /// 偏差単位名
            /// </summary>
            public AxisInfoY axisInfoY; 
        }

        /// <summary>
        /// グラフ編集情報：周波数軸情報
        /// Frequency Setting
        /// </summary>
        public struct GraphFrequencyGP
        {
            /// <summary>
            /// 矩形枠情報
            /// </summary>
            public RangeInfo RangeBand;
            /// <summary>
            /// カーソル情報
            /// </summary>
            public RangeInfo Cursor;
            /// <summary>
            /// OCT：Freq(Hz),Time(s),Level(dB),Sum(dB), dB base for effective
            /// </summary>
            public double CursorPointOCT;
            /// <summary>
            /// FFT：Freq(Hz),Time(s),Level(dB),Power Spectrum (dB)
            /// </summary>
            public double CursorPointFFT;
            /// <summary>
            /// カーソルスクロール
            /// </summary>
            public int CalculateTypeOCT;
            /// <summary>
            /// カーソルスクロール
            /// </summary>
            public int CalculateTypeFFT;
        }
        /// <summary>
        /// グラフ編集情報：周波数軸情報
        /// Graph Frequency Setting
        /// </summary>
        public struct GraphFrequencyPG
        {
            /// <summary>
            /// 周波数範囲
            /// Octave Analysis
            /// </summary>
            public OctaveBandAnalysisPG octaveBandAnalysisPGX;
            /// <summary>
            /// 周波数範囲
            /// FFT Analysis
            /// </summary>
            public FFTAnalysisPG fftAnalysisPGX;
            /// <summary>
            /// 偏差単位名
            /// </summary>
            public AxisInfoY axisInfoY; 
        }

        /// <summary>
        /// リストメニュー情報
        /// 主に2段目 初期化項目
        /// </summary>
        public struct SettingList
        {
            /// <summary>
            /// アクティブなカーソル状態
            /// </summary>
            public bool IsActiveCursor;
            /// <summary>
            /// アクティブな演算状態
            /// </summary>
            public bool IsActiveCalucrate;
            /// <summary>
            /// アクティブなマーカ状態
            /// </summary>
            public bool IsActiveMarker;
            /// <summary>
            /// カーソル情報
            /// </summary>
            public ListCursor listCursor;
            /// <summary>
            /// 演算情報
            /// </summary>
            public ListCalucrate listCalucrate;
            /// <summary>
            /// マーカ情報
            /// </summary>
            public ListMarker listMarker;
            /// <summary>
            /// バンドレベルグラフで表示するグラフを管理する
            /// </summary>
            public int DispBandLevelGraph;

        }
        
        /// <summary>
        /// リストメニュー情報：カーソル
        /// </summary>
        public struct ListCursor
        {
            /// <summary>
            /// スクロールバー位置
            /// </summary>
            public Point ScrollBarIndex;

            /// <summary>
            /// 拡張のリスト
            /// Time Analysis
            /// </summary>
            public List<ListInfoStandard> AnlysisTypeTime;
            /// <summary>
            /// レベル波形情報
            /// Level Wave
            /// </summary>
            public List<ListInfoStandard> LevelWave;
            /// <summary>
            /// 1/1 / 1/3 オクターブバンドレベル
            /// </summary>
            public List<ListInfoStandard> BandLevel;
            /// <summary>
            /// スペクトログラム
            /// </summary>
            public List<ListInfoStandard> Spectrogram;
            /// <summary>
            /// オクターブ分析リスト
            /// </summary>
            public List<ListInfoStandard> OctaveBandAnalysis;
            /// <summary>
            /// FFT分析リスト
            /// </summary>
            public List<ListInfoStandard> FFTAnalysis;
        }
        /// <summary>
        /// リストメニュー情報：演算
        /// </summary>
        public struct ListCalucrate
        {
            /// <summary>
            /// スクロールバー位置
            /// </summary>
            public Point ScrollBarIndex;
            
            /// <summary>
            /// 拡張のリスト
            /// Time Analysis
            /// </summary>
            public List<ListInfoStandard> AnlysisTypeTime;
            /// <summary>
            /// レベル波形情報
            /// Level Wave
            /// </summary>
            public List<ListInfoStandard> LevelWave;
            /// <summary>
            /// 1/1 / 1/3 オクターブバンドレベル
            /// </summary>
            public List<ListInfoStandard> BandLevel;
            /// <summary>
            /// スペクトログラム
            /// </summary>
            public List<ListInfoStandard> Spectrogram;
            /// <summary>
            /// オクターブ分析リスト
            /// </summary>
            public List<ListInfoStandard> OctaveBandAnalysis;
            /// <summary>
            /// FFT分析リスト
            /// </summary>
            public List<ListInfoStandard> FFTAnalysis;
        }
        /// <summary>
        /// リストメニュー情報：マーカ
        /// </summary>
        public struct ListMarker
        {
            /// <summary>
            /// スクロールバー位置
            /// </summary>
            public Point ScrollBarIndex;

            /// <summary>
            /// マーカリスト
            /// </summary>
            public List<CustomMarkerInfo> MarkerList;
            /// <summary>
            /// マーカリストのソートの状態
            /// </summary>
            public int SortType;
        }

        /// <summary>
        /// カスタムマーカ情報を保持するクラス
        /// </summary>
        public struct CustomMarkerInfo
        {
            /// <summary>
            /// マーカ名
            /// </summary>
            public string MarkerName;
            /// <summary>
            /// 矩形の位置情報
            /// </summary>
            public RangeInfo MarkerBand;
            /// <summary>
            /// コメント
            /// </summary>
            public string Comment;
            /// <summary>
            /// 色情報
            /// </summary>
            public int[] ColorRGB;
            /// <summary>
            /// カスタムマーカレコード情報
            /// </summary>
            public int MarkerCount;

            /// <summary>
            /// アクティブなカスタムマーカ
            /// </summary>
            public int ActiveMarker;
            /// <summary>
            /// カスタムマーカ
            /// 常設・作成(Fixed) アクティブ（Active）
            /// </summary>
            public string MarkerType;
            
        }

        /// <summary>
        /// リストメニュー情報：カーソル、演算などの情報
        /// </summary>
        public struct ListInfoStandard
        {
            /// <summary>
            /// 列名
            /// </summary>
            public string ColumnsName;
            /// <summary>
            /// 列値
            /// </summary>
            public string ColumnsData;
            /// <summary>
            /// On or Off
            /// </summary>
            public bool Checked;
        }

        /// <summary>
        /// ノード項目情報
        /// </summary>
        public struct NodeItemList
        {
            /// <summary>
            /// 項目名
            /// </summary>
            public string ColumnusTitle;
            /// <summary>
            /// 項目値
            /// </summary>
            public string ColumnusValue;
        }

        /// <summary>
        /// 範囲情報
        /// </summary>
        public struct RangeInfo
        {
            /// <summary>
            /// 開始位置
            /// </summary>
            public double RangeStart;
            /// <summary>
            /// 終了位置
            /// </summary>
            public double RangeEnd;
        }
       

        /// <summary>
        /// キャリブレーション画面情報
        /// </summary>
        public struct CalibrateInfo
        {
            /// <summary>
            /// AC
            /// </summary>
            public bool IsTypeAC;
            /// <summary>
            /// DC
            /// </summary>
            public bool IsTypeDC;
            /// <summary>
            /// 計測感度
            /// </summary>
            public string Num;
            /// <summary>
            /// 単位
            /// </summary>
            public string Unit;
            /// <summary>
            /// dB基準値
            /// </summary>
            public string dBBasicNum;
            /// <summary>
            /// dB単位
            /// </summary>
            public string dBBasicUnit;

            /// <summary>
            /// Num Select
            /// </summary>
            public int NumSelect;
            /// <summary>
            /// 選択されたグラフの状態
            /// </summary>
            public int SelectedGraph;

            /// <summary>
            /// 収録前に読み取る情報を保持
            /// </summary>
            public double NumRmsOrAve;

            /// <summary>
            /// 収録前に読み取る情報を保持
            /// </summary>
            public int ExecedNumInputType;

            /// <summary>
            /// 収録前に読み取る情報を保持
            /// </summary>
            public int ExecedUnitSelect;

            /// <summary>
            /// 収録前に読み取る情報を保持
            /// </summary>
            public string ExecedUnit;

            /// <summary>
            /// 収録前に読み取る情報を保持
            /// </summary>
            public int dBBasicNumSelect;
        }

        /// <summary>
        /// 校正信号
        /// </summary>
        public struct SignalDetail
        {
            /// <summary>
            /// b&amp;k
            /// </summary>
            public string bNum;
            /// <summary>
            /// FullScale Calibrate
            /// </summary>
            public string FullScaleCalibrate;
            /// <summary>
            /// FullScale Messure
            /// </summary>
            public string FullScaleMessure;
        }
        
        /// <summary>
        /// レベル波形情報
        /// </summary>
        public struct LevelWave
        {
            /// <summary>
            /// 周波数範囲
            /// </summary>
            public string FrequencyDignity;
            /// <summary>
            /// 加重
            /// </summary>
            public string TimeDignity;
        }



        /// <summary>
        ///  FFT分析
        /// </summary>
        public struct FFTAnalysisPA
        {
            /// <summary>
            /// 周波数範囲
            /// </summary>
            public string FrequencyDignity;
            /// <summary>
            /// 窓関数
            /// </summary>
            public string WindowFunction;
            /// <summary>
            /// 加工間隔
            /// </summary>
            public string ConstAnalysis;
            /// <summary>
            /// オーバーラップ
            /// </summary>
            public string OverRap;
            /// <summary>
            /// 平均
            /// </summary>
            public string AverageCount;
            /// <summary>
            /// ピーク超過値
            /// </summary>
            public string POA;
            /// <summary>
            /// 上限
            /// </summary>
            public string POA_Upper;
            /// <summary>
            /// 下限
            /// </summary>
            public string POA_Lower;
            /// <summary>
            ///  Power Spec
            /// </summary>
            public string PowerPSD;
            /// <summary>
            /// RMS
            /// </summary>
            public string PeqkRMS;
            /// <summary>
            ///  Pow Spetor
            /// </summary>
            public string PowerMag;
            /// <summary>
            /// Max/Min tun exchang
            /// </summary>
            public int MaxType;
        }

        /// <summary>
        /// FFT分析
        /// </summary>
        public struct FFTAnalysisPG
        {
            /// <summary>
            ///  周波数範囲
            /// </summary>
            public string FrequencyRange;
            /// <summary>
            ///  上限 Hz
            /// </summary>
            public string Upper;
            /// <summary>
            ///  下限 Hz
            /// </summary>
            public string Lower;
            /// <summary>
            ///  レベル単位
            /// </summary>
            public string IsLogarithm;
        }
        
        /// <summary>
        /// オクターブ分析情報
        /// </summary>
        public struct OctaveBandAnalysisPA
        {
            /// <summary>
            /// オクターブバンド
            /// </summary>
            public string BandRange;
            /// <summary>
            /// 標準化
            /// </summary>
            public string FrequencyDignity;
            /// <summary>
            /// 時間加重特性
            /// </summary>
            public string TimeDignity;
            /// <summary>
            /// MAX/MIN値切替
            /// </summary>
            public string MaxType;
            /// <summary>
            /// ピーク超過値
            /// </summary>
            public string POA;
            /// <summary>
            /// 上限
            /// </summary>
            public string POA_Upper;
            /// <summary>
            /// 下限
            /// </summary>
            public string POA_Lower;
            /// <summary>
            /// 上限存在時情報
            /// </summary>
            public int POA_UpperSP;
            /// <summary>
            /// 下限存在時情報
            /// </summary>
            public int POA_LowerSP;
        }

        /// <summary>
        /// オクターブ分析情報
        /// </summary>
        public struct OctaveBandAnalysisPG
        {
            /// <summary>
            /// 周波数範囲
            /// </summary>
            public string FrequencyRange;
        }
        
        /// <summary>
        /// 表示軸情報
        /// </summary>
        public struct AxisInfoY
        {
            /// <summary>
            /// 偏差単位名
            /// </summary>
            public string AxisLabel;
            /// <summary>
            /// 偏差単位目盛り
            /// </summary>
            public string Scale;
            /// <summary>
            /// 偏差単位
            /// </summary>
            public string Upper;
            /// <summary>
            /// 偏差単位
            /// </summary>
            public string Lower;
            /// <summary>
            /// 偏差単位
            /// </summary>
            public int DisplaydB;
        }

        /// <summary>
        /// 既読み込み情報
        /// </summary>
        public struct TempFileInfo
        {
            /// <summary>
            /// 消すかどうか。1:消す、0：残す
            /// </summary>
            public int InfanticideNum;

            /// <summary>
            /// テンポラリに格納されたファイルのパス
            /// </summary>
            public string TempFilePath;

            /// <summary>
            /// ファイル名
            /// </summary>
            public string TempFileName;
        }

        /// <summary>
        /// 対象ベース情報
        /// </summary>
        public struct VenusProjectInfo
        {
            /// <summary>
            /// ウィンドウ情報
            /// </summary>
            public InfoWindow windowInfo;
            /// <summary>
            /// 出力ダイアログ
            /// </summary>
            public InfoTextOutputDialog outputInfo;
            /// <summary>
            /// ウィザードの情報
            /// </summary>
            public List<InfoWaveGraph> wavegraphInfo;
        }

        /// <summary>
        /// DIFFER_CHECK_COMP_SETTING
        /// DIFFERCheckCompSettingクラスで使用する列挙定数
        /// </summary>
        [Flags]
        public enum DIFFER_CHECK_COMP_SETTING : int
        {
            /// <summary>
            /// Each member is a distinct power of two, so several differences can be combined with
            /// bitwise OR. DIFFER_NONE (0) means no bit is set.
            /// </summary>
            DIFFER_NONE = 0,
            /// <summary>
            /// Test a single flag with (value &amp; flag) != 0. Using HasFlag(DIFFER_NONE) is
            /// always true because that flag is 0.
            /// </summary>
            DIFFER_TIME_RATE_N = 1,
            DIFFER_MARKER_TYPE_NAME = 2,
            DIFFER_ANALYZE_DISTANCE = 4,
            DIFFER_DATE_FORMAT = 8,
            DIFFER_DEC_FORMAT = 16,
            DIFFER_TIME_FORMAT = 32,
            DIFFER_COLOR_FORMAT = 64,
            // 画面側の名前（同じフラグ）
            DIFFER_WAV = DIFFER_TIME_RATE_N, DIFFER_MARKERSETTINGS = DIFFER_MARKER_TYPE_NAME, DIFFER_KIND_TIME = DIFFER_ANALYZE_DISTANCE,
            DIFFER_POINT_FORMAT = DIFFER_DEC_FORMAT, DIFFER_COLOR = DIFFER_COLOR_FORMAT
        }

        /// <summary>
        /// ERROR_CHECK_WAVE_SAME
        /// TSWaveSameCheckクラスで使用する列挙定数
        /// </summary>
        [Flags]
        public enum ERROR_CHECK_WAVE_SAME : int
        {
            /// <summary>
            /// This is a bit mask of error causes, where ERROR_NONE (0) means every check passed.
            /// For example, 8 | 16 = 24 reports both a sampling-rate mismatch and a channel-count
            /// mismatch.
            /// </summary>
            ERROR_NONE = 0,
            ERROR_EXCEPTION = 1,
            ERROR_FILE_NOT_FOUND = 2,
            ERROR_NOT_SAME_FILENAME = 4,

            /// <summary>
            /// The flags from 8 upward compare properties of two wave files: sampling rate, channel
            /// count, bits per sample and length.
            /// </summary>
            ERROR_NOT_SAME_STATUS_SAMPLINGRATE = 8,
            ERROR_NOT_SAME_STATUS_CHANNELCOUNT = 16,
            ERROR_NOT_SAME_STATUS_BPS = 32,
            ERROR_NOT_SAME_STATUS_FILELENGTH = 64,
            // 画面側の名前: 相違なし
            NON_DUPTICATED = ERROR_NONE
        }
        
        /// <summary>
        /// Vマークのキー
        /// </summary>
        public const string LIST_ITEM_CODE = "ITEM_CD";

        /// <summary>
        /// Vマークのキー
        /// </summary>
        public const string LIST_ITEM_NAME = "ITEM_NM";

        /// <summary>
        /// 基本のチャンネル名
        /// </summary>
        public const  string BASIC_CHANNEL_NAME = "CH";

        /// <summary>
        /// This is the Windows path separator, written as a single backslash.
        /// </summary>
        public const string PATH_DELIMITER = "\\";

        /// <summary>
        /// Separates the base file name from its extension, as in the ".wav" of FILE_TYPE_WAVE.
        /// </summary>
        public const string FILE_DELIMITER = ".";

        /// <summary>
        /// 拡張子 音声ファイル：Wave
        /// </summary>
        public const string FILE_TYPE_WAVE = ".wav";

        /// <summary>
        /// テキストファイル.txt の形式指定。
        /// </summary>
        public const int FILE_FORMAT_TEXT = 0;

        /// <summary>
        /// 音声ファイル.wav の形式指定。
        /// </summary>
        public const int FILE_FORMAT_WAVE = 1;

        /// <summary>
        /// AS60形式ファイルの形式指定。
        /// </summary>
        public const int FILE_FORMAT_AS60 = 2;

        /// <summary>
        /// ウィンドウタイトルの「ファイル情報」。
        /// </summary>
        public const string WINDOW_TITLE_FILEINFO = "WindowTitleFileInfo";

        /// <summary>
        /// ウィンドウタイトルの「グラフ情報の削除」。
        /// </summary>
        public const string WINDOW_TITLE_GRAPHDELETE = "WindowTitleGraphDelete";

        /// <summary>
        /// ウィンドウタイトルの「上書きグラフ情報の設定」。
        /// </summary>
        public const string WINDOW_TITLE_OVERWRITE = "WindowTitleOverWrite";

        /// <summary>
        /// ウィンドウタイトルの「オプション設定」。
        /// </summary>
        public const string WINDOW_TITLE_OPTIONSETTING = "WindowTitleOptionSetting";

        /// <summary>
        /// ウィンドウタイトルの「バージョン情報」。
        /// </summary>
        public const string WINDOW_TITLE_VERSION = "WindowTitleVersion";

        /// <summary>
        /// ウィンドウタイトルの「ファイルを開く」。
        /// </summary>
        public const string WINDOW_TITLE_OPENFILE = "WindowTitleOpenFile";

        /// <summary>
        /// ウィンドウタイトルの「プロジェクトを開く」。
        /// </summary>
        public const string WINDOW_TITLE_OPENPROJCT = "WindowTitleOpenProjct";

        /// <summary>
        /// ウィンドウタイトルの「プロジェクトの保存」。
        /// </summary>
        public const string WINDOW_TITLE_SAVEPROJCT = "WindowTitleSaveProjct";
        /// <summary>
        /// These window title values are key names, not the text shown on screen.
        /// </summary>
        public const string WINDOW_TITLE_SAVETEMPLATE = "WindowTitleSaveTemplate";
        public const string WINDOW_TITLE_SAVETEXTFILE = "WindowTitleSaveTextFile";
        public const string WINDOW_TITLE_SAVEWAVEFILE = "WindowTitleSaveWaveFile";

        public const string WINDOW_TITLE_SAVEAS60FILE = "WindowTitleSaveAS60File";

        public const string WINDOW_TITLE_SXA1WR_OPENPROJCT = "WindowTitleOpenSxa1wrProjct";

        /// <summary>
        /// A fixed key name used for each setting's stored value.
        /// </summary>
        public const string SETTING_VALUE = "Value";

        /// <summary>
        /// The group keys begin with "//", the XPath step that selects descendants at any depth
        /// below the current node.
        /// </summary>
        public const string KEY_ROOT = "//venus";
        /// <summary>
        /// These are relative paths, so they are resolved against the current working directory
        /// unless a caller combines them with a base folder.
        /// </summary>
        public const string NODELIST_SYSTEM = "Project/NodeListSystem.txt";
        public const string NODELIST_PROJECT = "Project/NodeListProject.txt";

        //LEVEL01_KEY
        public const string GROUP_KEY_LEVEL01_WINDOW = "//window";
        /// <summary>
        /// These are the top-level groups below the root key, and each one matches a part of
        /// VenusProjectInfo.
        /// </summary>
        public const string GROUP_KEY_LEVEL01_GRAPHINFO = "//graphinfo";
        public const string GROUP_KEY_LEVEL01_TEXTOUT = "//textoutputdialog";
       
        //LEVEL02_KEY
        //LEVEL01:WINDOW
        public const string GROUP_KEY_LEVEL02_SCREENCONDITION = "//screencondition"; //Form::Point ScreenPosition;
        /// <summary>
        /// Maps to InfoWindow.WindowSize.
        /// </summary>
        public const string GROUP_KEY_LEVEL02_WINDOWSIZE = "//windowsize"; //Form::Sie WindowSize;
        
        public const string GROUP_KEY_LEVEL02_SCROLLBARCONDITION = "//scrollbarcondition"; //Point ScrollbarPosition;
        /// <summary>
        /// The comment names a monitor pane, and no field of InfoWindow is shown with that name.
        /// </summary>
        public const string GROUP_KEY_LEVEL02_MONITORPAIN = "//monitorpain"; //MonitorPain;

        public const string GROUP_KEY_LEVEL02_CURRENTPATH = "//currentpath";//Dialog CurrentPath;
        //LEVEL01:GraphInfo
        public const string GROUP_KEY_LEVEL02_ALLSETGRAPH  = "//allsetgraph"; // Allset Graph:
        /// <summary>
        /// These map to the All Set, template and graph-control fields of InfoWindow.
        /// </summary>
        public const string GROUP_KEY_LEVEL02_ALLSETCALIBRATE = "//allsetcalibrate"; // Allset Calibrate:
        public const string GROUP_KEY_LEVEL02_ALLSETANALYSIS = "//allsetanalysis"; // Allset Analysis:
        public const string GROUP_KEY_LEVEL02_TEMPLATEREAD = "//templateread"; // Template Read:
        public const string GROUP_KEY_LEVEL02_TEMPLATEWRITE = "//templatewrite"; // Template Write:
        public const string GROUP_KEY_LEVEL02_GRAPHCONTROL = "//graphcontrol"; // Graph Control:
        
        //LEVEL03_KEY
        public const string GROUP_KEY_LEVEL03_GRAPHSIZE = "//graphsize"; // Graph Size:
        /// <summary>
        /// These level-03 keys sit under the graph-size group.
        /// </summary>
        public const string GROUP_KEY_LEVEL03_TILES = "//tiles"; // Tiles:
        
        //LEVEL02:CONST
        public const string GROUP_KEY_LEVEL02_SCROLLBARINDEX = "//scrollbarindex";
        /// <summary>
        /// These keys match the nested structs of InfoWaveGraph, such as PainSetting,
        /// PanelCalibrate and GraphPain.
        /// </summary>
        public const string GROUP_KEY_LEVEL02_PAINSETTING = "//painsetting";
        public const string GROUP_KEY_LEVEL02_PANELCALIBRATE = "//panelcalibrate";
        public const string GROUP_KEY_LEVEL02_PANELANALYSIS = "//panelanalysis";
        public const string GROUP_KEY_LEVEL02_PANELGRAPH = "//panelgraph";
        public const string GROUP_KEY_LEVEL02_GRAPHPAIN = "//graphpain";
        public const string GROUP_KEY_LEVEL02_SETTINGLIST = "//settinglist";
        
        //LEVEL03_KEY
        public const string GROUP_KEY_LEVEL03_SCROLLBARINDEX = "//scrollbarindex";
        /// <summary>
        /// This key holds the list of TempFileInfo entries inside GraphControl.
        /// </summary>
        public const string GROUP_KEY_LEVEL03_TEMPFILEINFO = "//tempfileinfo";

        /// <summary>
        /// The input-sensitivity and calibration-signal keys both hold a CalibrateInfo struct.
        /// </summary>
        public const string GROUP_KEY_LEVEL03_INPUTSENSITIVITY = "//inputsensitivity";
        public const string GROUP_KEY_LEVEL03_CARIBRATIONSIGNAL= "//caribrationsignal";
        public const string GROUP_KEY_LEVEL03_SIGNALDETAIL = "//signaldetail";
       
        /// <summary>
        /// These keys map to the AnalysisTime, AnalysisFrequency and Filter members of
        /// PanelAnalysis.
        /// </summary>
        public const string GROUP_KEY_LEVEL03_ANALYSISTIME = "//analysistime";
        public const string GROUP_KEY_LEVEL03_ANALYSISFREQUENCY = "//analysisfrequency";
        public const string GROUP_KEY_LEVEL03_FILTER = "//filter";
        
        public const string GROUP_KEY_LEVEL03_GRAPHTIME = "//graphtime";
        public const string GROUP_KEY_LEVEL03_GRAPHFREQUENCY = "//graphfrequency";
       
        /// <summary>
        /// This key equals GROUP_KEY_LEVEL04_CURSOR. Because the string does not tell the two
        /// depths apart, the parent path must do it.
        /// </summary>
        public const string GROUP_KEY_LEVEL03_CURSOR = "//cursor";
        public const string GROUP_KEY_LEVEL03_CALUCRATE = "//calucrate";
        public const string GROUP_KEY_LEVEL03_MARKER = "//marker";

        //LEVEL04_KEY
        public const string GROUP_KEY_LEVEL04_ANLYSISTYPETIME  = "//anlysistypetime";
        /// <summary>
        /// The octave-band and FFT keys repeat the level-05 strings, so they are told apart only by
        /// the level they are looked up under.
        /// </summary>
        public const string GROUP_KEY_LEVEL04_LEVELWAVE = "//levelwave";
        public const string GROUP_KEY_LEVEL04_OCTAVEBANDANALYSIS = "//octavebandanalysis";
        public const string GROUP_KEY_LEVEL04_FFTANALYSIS = "//fftanalysis";

        /// <summary>
        /// These keys hold the X and Y parts of a stored Point.
        /// </summary>
        public const string GROUP_KEY_LEVEL04_COORDINATES_X = "//x";
        public const string GROUP_KEY_LEVEL04_COORDINATES_Y = "//y";

        public const string GROUP_KEY_LEVEL04_RANGEBAND = "//rangeband";
        public const string GROUP_KEY_LEVEL04_USERMARKER = "//usermarker";
        public const string GROUP_KEY_LEVEL04_CURSOR = "//cursor";
        /// <summary>
        /// This has the same text at levels 02, 03 and 04. Searching for it from the root with "//"
        /// can therefore return nodes from more than one level.
        /// </summary>
        public const string GROUP_KEY_LEVEL04_SCROLLBARINDEX = "//scrollbarindex";

        public const string GROUP_KEY_LEVEL04_BANDLEVEL = "//bandlevel";
        public const string GROUP_KEY_LEVEL04_SPECTROGRAM = "//spectrogram";
        /// <summary>
        /// This key holds list entries such as ListInfoStandard items.
        /// </summary>
        public const string GROUP_KEY_LEVEL04_LIST = "//list";
        
        //LEVEL05_KEY
        public const string GROUP_KEY_LEVEL05_OCTAVEBANDANALYSIS = "//octavebandanalysis";
        public const string GROUP_KEY_LEVEL05_FFTANALYSIS = "//fftanalysis";
        /// <summary>
        /// This color group is the parent of the level-06 item keys. It is used for the ColorRGB
        /// values of CustomMarkerInfo.
        /// </summary>
        public const string GROUP_KEY_LEVEL05_COLOR = "//color";


        /// <summary>
        /// Item keys get one digit wider at each level, as in "01", "001", "0001" and so on. The
        /// same number at different depths is therefore distinguished by its length.
        /// </summary>
        public const string ITEM_KEY_LEVEL01_01 = "01";
        public const string ITEM_KEY_LEVEL01_02 = "02";
        public const string ITEM_KEY_LEVEL01_03 = "03";

        /// <summary>
        /// Each _NONE key is all zeros at the width of its level, and stands for the absence of an
        /// item at that depth.
        /// </summary>
        public const string ITEM_KEY_LEVEL02_NONE = "000";
        public const string ITEM_KEY_LEVEL02_01 = "001";
        public const string ITEM_KEY_LEVEL02_02 = "002";
        public const string ITEM_KEY_LEVEL02_03 = "003";
        public const string ITEM_KEY_LEVEL02_04 = "004";
        public const string ITEM_KEY_LEVEL02_05 = "005";
        public const string ITEM_KEY_LEVEL02_06 = "006";
        public const string ITEM_KEY_LEVEL02_07 = "007";
        public const string ITEM_KEY_LEVEL02_08 = "008";
        public const string ITEM_KEY_LEVEL02_09 = "009";
        public const string ITEM_KEY_LEVEL02_10 = "010";
        public const string ITEM_KEY_LEVEL02_11 = "011";
        public const string ITEM_KEY_LEVEL02_12 = "012";
        public const string ITEM_KEY_LEVEL02_13 = "013";
        public const string ITEM_KEY_LEVEL02_14 = "014";

        public const string ITEM_KEY_LEVEL03_NONE = "0000";
        public const string ITEM_KEY_LEVEL03_01 = "0001";
        public const string ITEM_KEY_LEVEL03_02 = "0002";
        public const string ITEM_KEY_LEVEL03_03 = "0003";
        public const string ITEM_KEY_LEVEL03_04 = "0004";
        public const string ITEM_KEY_LEVEL03_05 = "0005";
        public const string ITEM_KEY_LEVEL03_06 = "0006";
        public const string ITEM_KEY_LEVEL03_07 = "0007";
        public const string ITEM_KEY_LEVEL03_08 = "0008";
        public const string ITEM_KEY_LEVEL03_09 = "0009";

        public const string ITEM_KEY_LEVEL04_NONE = "00000";
        public const string ITEM_KEY_LEVEL04_01 = "00001";
        public const string ITEM_KEY_LEVEL04_02 = "00002";
        public const string ITEM_KEY_LEVEL04_03 = "00003";
        public const string ITEM_KEY_LEVEL04_04 = "00004";
        public const string ITEM_KEY_LEVEL04_05 = "00005";
        public const string ITEM_KEY_LEVEL04_06 = "00006";
        public const string ITEM_KEY_LEVEL04_07 = "00007";
        public const string ITEM_KEY_LEVEL04_08 = "00008";
        public const string ITEM_KEY_LEVEL04_09 = "00009";

        //COMMON
        public const string ITEM_KEY_LEVEL05_NONE = "000000";
        public const string ITEM_KEY_LEVEL05_01 = "000001";
        public const string ITEM_KEY_LEVEL05_02 = "000002";
        public const string ITEM_KEY_LEVEL05_03 = "000003";
        public const string ITEM_KEY_LEVEL05_04 = "000004";
        public const string ITEM_KEY_LEVEL05_05 = "000005";
        public const string ITEM_KEY_LEVEL05_06 = "000006";
        public const string ITEM_KEY_LEVEL05_07 = "000007";
        public const string ITEM_KEY_LEVEL05_08 = "000008";
        public const string ITEM_KEY_LEVEL05_09 = "000009";
        public const string ITEM_KEY_LEVEL05_10 = "000010";
        public const string ITEM_KEY_LEVEL05_11 = "000011";
        
        //COLOR
        public const string ITEM_KEY_LEVEL06_NONE = "0000000";
        /// <summary>
        /// These four keys are the entries under the color group. The three RGB parts would use
        /// three of them, but the mapping is not shown.
        /// </summary>
        public const string ITEM_KEY_LEVEL06_01 = "0000001";
        public const string ITEM_KEY_LEVEL06_02 = "0000002";
        public const string ITEM_KEY_LEVEL06_03 = "0000003";
        public const string ITEM_KEY_LEVEL06_04 = "0000004";


        /// <summary>
        /// The trailing space is part of the value, so comparing with trimmed text never matches.
        /// </summary>
        public const string GV_PRODUCT_TYPE = "VX-56WR ";
    }
}
