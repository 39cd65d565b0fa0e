/*
 * Shows a channel's frequency-analysis result at the time-graph cursor as a bar graph with a
 * characteristic label, a frame-number box and an overall-value bar. Every method reads its
 * settings from either the Analysis block or the GvAnalysis block, chosen by GvAnalysis.IsEnabled.
 * LoadResource builds the label text from those settings. MakeFFTGraph and MakeOCTGraph record the
 * cursor X, then read the FFT or octave cursor result from ChContext into the shared PointOA and
 * PointFreq fields. They then compute the X range, fill PointFreqX/PointFreqY, draw the graph and
 * move the cursor. CalcPOARange redraws the overall value from the same cursor results.
 */
namespace VenusGraphController.UserControllers
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Common = VenusCommon;
    using Core = VenusCore;
    using CoreGears = VenusCore.Gears;
    using ResourceControl = VenusCommon.Project.ResourceControl;
    using CoreCalc = VenusCore.Gears.Calculations.Actions;
    using Parameters = VenusCore.Gears.Parameters;

    /// <summary>
    /// 棒グラフ/カーソル/カーソルスライドバー/フレームNo/周波数分析特性表示　コントロール
    /// </summary>
    public partial class TileBaseBarGraphCursor : TileBaseBarGraph
    {
        /// <summary> Graphの時間位置</summary>
        public double TimeGraphCursorX { get; private set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>	
        public TileBaseBarGraphCursor()
        {
            // Designer setup has to run first so that the inherited controls exist before their
            // visibility is changed below.
            InitializeComponent();
            // 計算種別は使用しないので非表示にする
            cmbCalcType.Visible = false;
            // The label is made visible here, but its text is only filled in by LoadResource.
            lblAnalysisCharacteristic.Visible = true;
            // 初期値
            TimeGraphCursorX = double.NaN;
        }

        /// <summary>
        /// リソース更新
        /// </summary>
        /// <param name="parameter">設定値データ</param>
        public override void LoadResource(Parameters.Parameter parameter)
        {
            // Base resources are loaded first, so lblAnalysisCharacteristic.Text set below
            // overrides anything the base assigned.
            base.LoadResource(parameter);

            #region 設定値リソース更新

            // 周波数重み付け特性の名称表示
            string freqFrequencyWeighting = string.Empty;
            // Only the GvAnalysis branch assigns this. Each branch below casts parameter to
            // Template, so a non-Template parameter throws InvalidCastException.
            int uiFrequencyW;

            // With GvAnalysis disabled, the numeric value of Analysis.FreqFrequencyWeighting is
            // used directly as the key into the RESOURCE_0306 table.
            if (((Parameters.Template)parameter).GvAnalysis.IsEnabled == false)
            {
                freqFrequencyWeighting = ResourceControl.Instance.GetValue(typeof(ResourceControl.RESOURCE_0306.PARAMETER)
                                            , (int)((Parameters.Template)parameter).Analysis.FreqFrequencyWeighting);
            }
            else
            {
                // 周波数重み付け特性
                // 0なら256を入れる（指定なし）
                uiFrequencyW = ((Parameters.Template)parameter).GvAnalysis.DispFreqFrequencyWeighting == 0 
                     ? 256 : (int)((Parameters.Template)parameter).GvAnalysis.DispFreqFrequencyWeighting;
                // A display weighting of 0 is looked up as key 256 instead, for example 0 becomes
                // 256. Any non-zero value, such as 3, is used as its own key.
                freqFrequencyWeighting = ResourceControl.Instance.GetValue(typeof(ResourceControl.RESOURCE_0306.PARAMETER)
                                            , uiFrequencyW);
            }

            // 周波数分析方向表示
            string freqPlusMinus = string.Empty;
            // These working variables are shared by the Analysis and GvAnalysis branches, and each
            // branch resets them before use.
            Array values;
            int selltedIndex;
            int i;

            if (((Parameters.Template)parameter).GvAnalysis.IsEnabled == false)
            {
                switch (((Parameters.Template)parameter).Analysis.FreqAnalysisType)
                {
                    case Parameters.FreqAnalysisType.FFT:
                        // FFT analysis always shows the fixed text INST as its characteristic,
                        // regardless of the time weighting.
                        freqPlusMinus = "INST";
                        break;

                    case Parameters.FreqAnalysisType.OCT:
                        // The lookup key is the position of the weighting in the declared enum
                        // order, not its numeric value. For example, the third declared member
                        // gives index 2. If no member matches, index 0 is used.
                        values = Enum.GetValues(typeof(Parameters.TimeWeighting));
                        selltedIndex = 0;

                        for (i = 0; i < values.Length; i++)
                        {
                            if ((Parameters.TimeWeighting)values.GetValue(i) ==
                                ((Parameters.Template)parameter).Analysis.FreqTimeWeighting)
                            {
                                selltedIndex = i;
                                break;
                            }
                        }

                        // The position found above selects the display name from the RESOURCE_0307
                        // table.
                        freqPlusMinus = ResourceControl.Instance.GetValue(typeof(ResourceControl.RESOURCE_0307.PARAMETER), selltedIndex);
                        break;

                    case Parameters.FreqAnalysisType.None:
                        // 分析特性のリソースを設定しない場合は空文字を維持
                        break;
                }

                // For None the label text is left unchanged rather than set to weighting plus
                // "()".
                if (((Parameters.Template)parameter).Analysis.FreqAnalysisType != Parameters.FreqAnalysisType.None)
                {
                    // The label text is the weighting name followed by the characteristic in
                    // parentheses, for example a weighting name A with FFT gives A(INST).
                    lblAnalysisCharacteristic.Text = freqFrequencyWeighting + '(' + freqPlusMinus + ')';
                }
            }
            else
            {
                // This mirrors the Analysis branch above but reads type and time weighting from
                // GvAnalysis.
                switch (((Parameters.Template)parameter).GvAnalysis.FreqAnalysisType)
                {
                    case Parameters.FreqAnalysisType.FFT:
                        freqPlusMinus = "INST";
                        break;

                    case Parameters.FreqAnalysisType.OCT:
                        values = Enum.GetValues(typeof(Parameters.TimeWeighting));
                        selltedIndex = 0;

                        for (i = 0; i < values.Length; i++)
                        {
                            if ((Parameters.TimeWeighting)values.GetValue(i) ==
                                ((Parameters.Template)parameter).GvAnalysis.FreqTimeWeighting)
                            {
                                selltedIndex = i;
                                break;
                            }
                        }

                        freqPlusMinus = ResourceControl.Instance.GetValue(typeof(ResourceControl.RESOURCE_0307.PARAMETER), selltedIndex);
                        break;

                    case Parameters.FreqAnalysisType.None:
                        // 分析特性のリソースを設定しない場合は空文字を維持
                        break;
                }

                // As in the Analysis branch, None leaves the previous label text in place.
                if (((Parameters.Template)parameter).GvAnalysis.FreqAnalysisType != Parameters.FreqAnalysisType.None)
                {
                    // TemplateのAnalysis/GvAnalysisによって値を変える。
                    lblAnalysisCharacteristic.Text = freqFrequencyWeighting + '(' + freqPlusMinus + ')';
                }
            }
            #endregion
        }

        /// <summary>棒グラフ描画処理を行う Process in FFT Mode</summary>
        /// <param name="startTick">表示開始時間</param>
        /// <param name="endTick">表示終了時間</param>
        protected override void MakeFFTGraph(long startTick, long endTick)
        {
            // The cursor position is stored before drawing, so TimeGraphCursorX reflects the
            // parameter used for the most recent FFT draw.
            TimeGraphCursorX = ChContext.Parameter.TimeGraphCursor.X;
            // Drawing fills PointOA and PointFreq before the frame number is calculated from
            // startTick.
            this.ReadAndDrawFFTGraph();
            // フレーム番号表示
            this.DrawFrameNo(startTick);
        }

        /// <summary>
        /// 周波数分析結果読み込み
        /// and
        /// 周波数分析グラフ描画
        /// </summary>
        /// <remarks>FFTの場合</remarks>
        protected override void ReadAndDrawFFTGraph()
        {
            // FFT計算結果の読み込み
            if (ChContext.FreqFFTCursorContext.Bar == null) { return; }
            // Only Bar is checked for null above. Line is used directly, and PointFreq.Max and Min
            // below throw InvalidOperationException if it is empty.
            PointOA = ChContext.FreqFFTCursorContext.Bar;
            PointFreq = ChContext.FreqFFTCursorContext.Line;

            // Both limits are filled by GetFFTAxisXRange through ref. The configured axis limits
            // are passed with the data's own largest and smallest X as the alternative value.
            double maxX = 0;
            double minX = 0;
            // X軸の表示範囲を求める
            m_GraphBase.GetFFTAxisXRange(ChContext.Parameter.Axis.FreqFFTRange
                , PointFreq
                , Parameters.LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, PointFreq.Max(x => x.X))
                , Parameters.LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, PointFreq.Min(x => x.X))
                , ref maxX
                , ref minX);

            // Log変換（最終結果の座標はログHzであって、線形Hzではない）
            if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
            {
                // 周波数軸の最小値／最大値
                var lower = Parameters.LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                // Without a configured maximum, the upper frequency defaults to the sampling rate
                // divided by the ratio returned by FrequencyRatio.GetRatio.
                var upper = Parameters.LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / Parameters.FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                double resolution;

                if (ChContext.Parameter.GvAnalysis.IsEnabled == false)
                {
                    // Resolution is the bin width in Hz. For example, 48000 Hz sampling with a
                    // 4096-point frame gives about 11.72 Hz per bin.
                    resolution = (double)ChContext.Parameter.SamplingRate / (double)ChContext.Parameter.Analysis.FrameLength;
                }
                else
                {
                    resolution = (double)ChContext.Parameter.SamplingRate / (double)ChContext.Parameter.GvAnalysis.FrameLength;
                }
               
                // 範囲内にある分解能ごとの線形周波数
                var linearHzHn = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / Parameters.FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                    .Select(i => new { i, linearHz = i * resolution })
                    .Where(a => lower <= a.linearHz && a.linearHz <= upper)
                    .Select(a => a.linearHz);
                            
                // The count of bins between lower and upper plus one becomes the line count for
                // the log mapping. For example, bins at 0, 10, …, 100 within range give 11 bins
                // and a lineCount of 12. Count enumerates the lazy query here.
                int lineCount = linearHzHn.Count() + 1;

                // 周波数（ログHz値）とスペクトル値の組み合わせ
                PointFreq = PointFreq
                    .Select(p => new { p, isIn = lower <= p.X && p.X <= upper })
                    .Select(a => new { a.p, a.isIn, logHz = Parameters.LogConverter.ToLogHz(a.p.X, lower, upper, lineCount, resolution) })
                    .Select(a => new CoreCalc.FPoint(a.logHz, a.isIn ? a.p.Y : double.NaN)).ToArray();

                // min/max
                minX = Parameters.LogConverter.ToLogHz(minX, lower, upper, lineCount, resolution);
                // The range limits are converted with the same arguments as the points, so the
                // filter below compares log coordinates with log coordinates.
                maxX = Parameters.LogConverter.ToLogHz(maxX, lower, upper, lineCount, resolution);
            }

            // 指定された範囲内の周波数
            CoreCalc.FPoint[] enableFreqPoints = PointFreq
                .Where(x => minX <= x.X && x.X <= maxX)
                .Where(x => !double.IsNaN(x.Y))
                .ToArray();

            // PointFreqX and PointFreqY are parallel arrays of equal length. They hold only points
            // inside [minX, maxX] whose Y is not NaN, so in log display they exclude points
            // outside lower..upper.
            PointFreqX = enableFreqPoints.Select(x => x.X).ToArray();
            PointFreqY = enableFreqPoints.Select(x => x.Y).ToArray();
            // The graph receives the full PointFreq, including points whose Y was set to NaN, not
            // the filtered subset stored above.
            DrawFFTGraph(PointOA, PointFreq, maxX, minX);
            
            // カーソルの位置を、リソースから取得した値の場所へ移動する。
            this.CursorPositionFromResourceFFT();
        }

        /// <summary>OCT%結果計算処理,結果出力処理</summary>
        /// <param name="startTick">表示開始時間</param>
        /// <param name="endTick">表示終了時間</param>
        protected override void MakeOCTGraph(long startTick, long endTick)
        {
            // Same order as the FFT path: record the cursor X, then read and draw.
            TimeGraphCursorX = ChContext.Parameter.TimeGraphCursor.X;
            this.ReadAndDrawOCTGraph();
            // Octave results have no frame number, so the box is hidden here. DrawFrameNo also
            // returns early for non-FFT types without changing visibility.
            m_FrameNoBox.Visible = false;
        }

        /// <summary>
        /// 周波数分析結果読み込み
        /// and
        /// 周波数分析グラフ描画
        /// </summary>
        /// <remarks>OCTの場合</remarks>
        protected override void ReadAndDrawOCTGraph()
        {
            // Unlike the FFT path, Bar is not checked for null before use.
            PointOA = ChContext.FreqOctCursorContext.Bar;
            PointFreq = ChContext.FreqOctCursorContext.Line;
            // GetOCTAxisXRange fills all four by ref, and only maxX and minX are read in this
            // method.
            int warkH = 0, warkL = 0;
            double maxX = 0;
            double minX = 0;
            // X軸の表示範囲を求める
            if (ChContext.Parameter.GvAnalysis.IsEnabled == false)
            {
                // The band width passed comes from the same settings block that the rest of the
                // method reads.
                m_GraphBase.GetOCTAxisXRange(ChContext.Parameter.Axis.FreqOCTRange
                  , ChContext.Parameter.Analysis.BandWidth
                  , PointFreq
                  , ref maxX
                  , ref minX
                  , ref warkH
                  , ref warkL);
            }
            else
            {
                m_GraphBase.GetOCTAxisXRange(ChContext.Parameter.Axis.FreqOCTRange
                  , ChContext.Parameter.GvAnalysis.BandWidth
                  , PointFreq
                  , ref maxX
                  , ref minX
                  , ref warkH
                  , ref warkL);
            }

            // 指定された範囲内の周波数
            CoreCalc.FPoint[] enableFreqPoints = PointFreq
                .Where(x => minX <= x.X && x.X <= maxX)
                .ToArray();

            // Unlike the FFT path, points with NaN Y are not removed here. Only the X range limits
            // the arrays.
            PointFreqX = enableFreqPoints.Select(x => x.X).ToArray();
            PointFreqY = enableFreqPoints.Select(x => x.Y).ToArray();

            // DrawOCTGraph gets the unfiltered points and no range.
            DrawOCTGraph(PointOA, PointFreq);
            
            // カーソルの位置を、リソースから取得した値の場所へ移動する。
            this.CursorPositionFromResourceOCT();
        }


        /// <summary>
        /// Shows the current frame as a one-based index over the total frame count of the monitored
        /// selection, for FFT analysis only.
        /// </summary>
        public override void DrawFrameNo(long startTick)
        {
            //フレーム数表示	
            //瞬時値以外の場合は描画しない。
            if (ChContext == null || (!ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.Analysis.FreqAnalysisType != Parameters.FreqAnalysisType.FFT) || (ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.GvAnalysis.FreqAnalysisType != Parameters.FreqAnalysisType.FFT))
            {
                // A null ChContext or any non-FFT type leaves the frame box unchanged.
                return;
            }

            //------------------------------
            // 解析範囲の取得 (秒にまるめる）
            Parameters.SelectRange analyzeRange;

            if (ChContext.Parameter.GvAnalysis.IsEnabled == false)
            {
                // The monitor selection is passed as both range arguments, and the result's Start
                // is the origin for the frame index below.
                analyzeRange = Parameters.Functions.AdjustAnalyzeRange(ChContext.Parameter.SamplingRate, ChContext.Parameter.Analysis.FrameLength, ChContext.Parameter.Analysis.OverlapLength, ChContext.Parameter.Analysis.WindowType, ChContext.Parameter.MonitorSelectRange, ChContext.Parameter.MonitorSelectRange);
            }
            else
            {
                analyzeRange = Parameters.Functions.AdjustAnalyzeRange(ChContext.Parameter.SamplingRate, ChContext.Parameter.GvAnalysis.FrameLength, ChContext.Parameter.GvAnalysis.OverlapLength, ChContext.Parameter.GvAnalysis.WindowType, ChContext.Parameter.MonitorSelectRange, ChContext.Parameter.MonitorSelectRange);
            }

            long frameCount;

            // フレームの最大値を求める
            if (ChContext.Parameter.GvAnalysis.IsEnabled == false)
            {
                // The total frame count depends on frame length, overlap, window type and sampling
                // rate of the selected settings block.
                frameCount = Parameters.Functions.GetFrameNum(ChContext.Parameter.Analysis.FrameLength, ChContext.Parameter.Analysis.OverlapLength, ChContext.Parameter.SamplingRate, ChContext.Parameter.Analysis.WindowType, ChContext.Parameter.MonitorSelectRange, -1L, -1L);
            }
            else
            {
                frameCount = Parameters.Functions.GetFrameNum(ChContext.Parameter.GvAnalysis.FrameLength, ChContext.Parameter.GvAnalysis.OverlapLength, ChContext.Parameter.SamplingRate, ChContext.Parameter.GvAnalysis.WindowType, ChContext.Parameter.MonitorSelectRange, -1L, -1L);
            }
           
            long currentFrame;

            // 現在のフレームを求める
            if (ChContext.Parameter.GvAnalysis.IsEnabled == false)
            {
                // The frame index is computed from the offset of startTick within the adjusted
                // analysis range.
                currentFrame = Parameters.Functions.GetFrameIndex(ChContext.Parameter.SamplingRate, ChContext.Parameter.Analysis.FrameLength, ChContext.Parameter.Analysis.OverlapLength, (startTick - analyzeRange.Start), true, true);
            }
            else
            {
                currentFrame = Parameters.Functions.GetFrameIndex(ChContext.Parameter.SamplingRate, ChContext.Parameter.GvAnalysis.FrameLength, ChContext.Parameter.GvAnalysis.OverlapLength, (startTick - analyzeRange.Start), true, true);
            }
                       
            // 1始まりのフレーム番号にして範囲内に収める
            long current = (currentFrame) + 1;
            // Clamping keeps the number between 1 and frameCount. For example, index -1 gives 0
            // and then 1, and index 120 with 100 frames gives 100. With frameCount 0 the result is
            // 0, shown as 0/0.
            current = Math.Min(frameCount, Math.Max(1, current));

            // フレーム数
            m_FrameNoBox.Message = current.ToString() + "/" + frameCount.ToString();
            // The box is made visible here, after MakeOCTGraph may have hidden it.
            m_FrameNoBox.Visible = true;
        }

       
        /// <summary>
        /// 全周波数総合値の表示を行う。
        /// </summary>
        protected override void CalcPOARange()
        {
            // POA表示エリアが指定されていなければ何もしない
            if ((!ChContext.Parameter.GvAnalysis.IsEnabled && !ChContext.Parameter.Analysis.IsPOA) || (ChContext.Parameter.GvAnalysis.IsEnabled && !ChContext.Parameter.GvAnalysis.IsPOA))
            {
                // The guard uses the same settings block as the rest of the method, so the method
                // returns when that block's IsPOA is false.
                return;
            }
            // Because of the guard above, isDisplay reads true wherever it is used below.
            bool isDisplay = false;
            if (ChContext.Parameter.GvAnalysis.IsEnabled == false)
            {
                isDisplay = ChContext.Parameter.Analysis.IsPOA;
            }
            else
            {
                isDisplay = ChContext.Parameter.GvAnalysis.IsPOA;
            }
            // The analysis type selects which cursor result supplies the overall value.
            Parameters.FreqAnalysisType freqAnalysisType;
            if (ChContext.Parameter.GvAnalysis.IsEnabled == false)
            {
                freqAnalysisType = ChContext.Parameter.Analysis.FreqAnalysisType;
            }
            else
            {
                freqAnalysisType = ChContext.Parameter.GvAnalysis.FreqAnalysisType;
            }
            switch (freqAnalysisType)
            {
                case Parameters.FreqAnalysisType.FFT:
                    // Instantaneous analysis takes the overall value from the FFT cursor result,
                    // and time-constant analysis takes it from the octave cursor result. None
                    // draws nothing and keeps the previous PointOA.
                    PointOA = ChContext.FreqFFTCursorContext.Bar;
                    // The overall bar is drawn from the left axis minimum as its base, using the
                    // FFT cursor result just stored in PointOA.
                    m_GraphBase.DrawOAGraph(tChart
                        , ChContext.FreqFFTCursorContext.Bar
                        , tChart.Axes.Left.Minimum
                        , GRAPH_NAME_AP
                        , GRAPH_NAME_POA
                        , isDisplay);
                    break;
                case Parameters.FreqAnalysisType.OCT:
                    // The octave path stores and draws the octave cursor result the same way as
                    // the FFT case.
                    PointOA = ChContext.FreqOctCursorContext.Bar;
                    m_GraphBase.DrawOAGraph(tChart
                        , ChContext.FreqOctCursorContext.Bar
                        , tChart.Axes.Left.Minimum
                        , GRAPH_NAME_AP
                        , GRAPH_NAME_POA
                        , isDisplay);
                    break;
                case Parameters.FreqAnalysisType.None:
                    break;
            }
        }
                
    }
}
