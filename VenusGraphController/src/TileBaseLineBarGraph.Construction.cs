/*
 * Hosts a channel's time-domain line graph together with two bar-graph children, a cursor view and
 * a calculation view, and keeps the control's menus, header icons and range editors consistent
 * with the channel's analysis settings. Most decisions branch on whether the channel's GvAnalysis
 * is enabled, then read either Parameter.GvAnalysis or Parameter.Analysis. The ActiveGraph setter
 * decides which child view is active and which context-menu items can be used, and it always
 * finishes by refreshing the save menus. The start/end time editors, UpdateGraph and the chart's
 * selection all move through ChContext.Parameter ranges, which are held in ticks relative to
 * Parameter.BaseTime. The Load handler wires the child views' sync events and the chart's paint
 * hooks; the color bar and title icons are drawn from those hooks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.Misc;
using VenusGraphController.Controllers;
using VenusCore.Gears.Contexts;
using VenusCore.FileReader;
using VenusCommon;
using Steema.TeeChart.Drawing;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;
using VenusCommon.Controllers;
using VenusCommon.Interface;
using System.Resources;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calibrator;
using Steema.TeeChart;
using Infragistics.Win;
using Steema.TeeChart.Tools;
using System.Drawing.Imaging;
using Steema.TeeChart.Styles;
using Haskellable.Code.Monads;
using Haskellable.Code.Monads.Maybe;

namespace VenusGraphController.UserControllers
{
    public partial class TileBaseLineBarGraph : UserControl, ISyncTimeGraphControl
    {
        
        /// <summary>
        /// Shared loader for icon images and localized strings. Every image it returns here is
        /// disposed by the caller once drawn or handed over to a control.
        /// </summary>
        XMLFileRead m_xml = new XMLFileRead();
        // graph base
        graphBase graphBase = new graphBase();
        // active 1:time 2:frequency
        public int ActiveGraph
        {
            private get
            {
                return m_ActiveGraph;
            }
            set
            {
                m_ActiveGraph = value;
                // Each case sets the same group of controls, so the result does not depend on the
                // previous value. Only one bar child, if any, is active at a time, and the blue
                // panel line marks the time graph as active.
                switch (m_ActiveGraph)
                {
                    case 0:// empty
                        panelLine.BackColor = SystemColors.Control;
                        tileBaseBarGraphCursor.IsActive = false;
                        tileBaseBarGraphCalc.IsActive = false;
                        tsmiAddOverWriteGraph.Enabled = false;
                        tsmiTonalAudibilityCalculation.Enabled = false;

                        break;

                    case 1:// time
                        panelLine.BackColor = Color.RoyalBlue;
                        tileBaseBarGraphCursor.IsActive = false;
                        tileBaseBarGraphCalc.IsActive = false;
                        tsmiAddOverWriteGraph.Enabled = false;
                        tsmiTonalAudibilityCalculation.Enabled = false;

                        // In the time view, frequency weighting and differential/integral
                        // calculations are hidden for Level and BandLevel results and shown for
                        // other time analysis types. The type is read from GvAnalysis or Analysis
                        // depending on the GvAnalysis flag.
                        if (!this.ChContext.Parameter.GvAnalysis.IsEnabled)
                        {
                            if (ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Level || ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
                            {
                                tsmiFreqWeightingCalc.Available = false;
                                tsmiDifferentialAndIntegralCalc.Available = false;
                            }
                            else
                            {
                                tsmiFreqWeightingCalc.Available = true;
                                tsmiDifferentialAndIntegralCalc.Available = true;
                            }
                        }
                        else
                        {
                            if (ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level || ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level
                                || ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
                            {
                                tsmiFreqWeightingCalc.Available = false;
                                tsmiDifferentialAndIntegralCalc.Available = false;
                            }
                            else
                            {
                                tsmiFreqWeightingCalc.Available = true;
                                tsmiDifferentialAndIntegralCalc.Available = true;
                            }
                        }

                        break;

                    case 2:// freq
						panelLine.BackColor = SystemColors.Control;
                        tileBaseBarGraphCursor.IsActive = true;
                        tileBaseBarGraphCalc.IsActive = false;
                        // Overwrite-graph is allowed only when the context is not showing a
                        // non-target layer; tonal audibility stays off in the frequency view.
                        tsmiAddOverWriteGraph.Enabled = !ChContext.IsShowNotTargetLayer;
                        tsmiTonalAudibilityCalculation.Enabled = false;
                        tsmiFreqWeightingCalc.Available = true;
                        tsmiDifferentialAndIntegralCalc.Available = true;
                        break;

                    case 3:// calc

                        panelLine.BackColor = SystemColors.Control;
                        tileBaseBarGraphCursor.IsActive = false;
                        tileBaseBarGraphCalc.IsActive = true;
                        tsmiAddOverWriteGraph.Enabled = !ChContext.IsShowNotTargetLayer;
                        // Only the calculation view can offer tonal audibility, and then only when
                        // the context reports it as enabled.
                        tsmiTonalAudibilityCalculation.Enabled = ChContext.IsEnableTonalAudibility;
                        tsmiFreqWeightingCalc.Available = true;
                        tsmiDifferentialAndIntegralCalc.Available = true;
                        break;
                }

                // Runs after every assignment, including re-assignments of the same value from
                // SelectedIndexChanged_Event.
                EnableChangeSaveMenu();
            }
        }

        /// <summary>
        /// The enable states are computed from the application-wide active panel (x in the lambda),
        /// while the GvAnalysis branch is chosen from this control's own ChContext.
        /// </summary>
        private void EnableChangeSaveMenu()
        {
            VenusSettingData.GetInstance().activePanel.ToMaybe()
                .On(x =>
                    {
                        // Because this is set to true first, the later OR makes tsmSaveFile
                        // enabled whenever this lambda runs, regardless of the waveform result.
                        this.tsmSaveAnalyzedResults.Enabled = true;

                        if (!this.ChContext.Parameter.GvAnalysis.IsEnabled)
                        {
                            // スカラ時刻は通常記録の場合のみ
                            tsmSaveWaveform.Enabled = (x.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Level);
                        }
                        else
                        {
                            // 振動レベル時刻は通常記録の場合のみ
                            tsmSaveWaveform.Enabled = (x.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level);
                        }
                        //時刻ファイルの保存が有効の時のみにする
                        this.tsmSaveFile.Enabled = (tsmSaveWaveform.Enabled || tsmSaveAnalyzedResults.Enabled);
                    });
        }

        /// <summary>
        /// Cursor stepping counters kept with the control's state; their values are not read in
        /// this part of the class.
        /// </summary>
        int mCursorIncrement = 1;
        int mCursorAddCnt = 1;

        /// <summary>
        /// True only when the time graph (upper toggle) is shown alone, without the frequency graph
        /// (lower toggle).
        /// </summary>
        public bool IsNeedGraphSizeChange()
        {
            return (chkUpGraph.Checked && !chkDownGraph.Checked);
        }

        /// <summary>
        /// 解析開始時に周波数グラフを表示する
        /// </summary>
        public void AnalysisStartProc()
        {
            // Only turns the frequency graph on; if it is already visible, nothing is assigned.
            if (!chkDownGraph.Checked)
            {
                chkDownGraph.Checked = true;
            }
        }

        /// <summary>
        /// 計算範囲を調整してグラフを更新する
        /// </summary>
        public void UpdateGraph()
        {
            // The calculation range is realigned only for FFT frequency analysis, using the same
            // steps in both branches. For other analysis types, TimeGraphCalcRange is used as it
            // stands.
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    ICalcParameter calcParameter = ChContext.Parameter.ToCalcParameter(ChContext.Project);
                    new FFTData(calcParameter);
                    // The adjusted range is derived from the current calc range, limited by the
                    // monitor range, and is both stored on the property and pushed through
                    // SetTimeGraphCalcRange.
                    SelectRange adjustedRange = FFTData.AdjustCalcRange(calcParameter, ChContext.Parameter.MonitorSelectRange, ChContext.Parameter.TimeGraphCalcRange);
                    ChContext.Parameter.TimeGraphCalcRange = adjustedRange;
                    ChContext.Parameter.SetTimeGraphCalcRange(adjustedRange);
                }
            }
            else if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                ICalcParameter gvCalcParameter = ChContext.Parameter.ToCalcParameter(ChContext.Project);
                new FFTData(gvCalcParameter);
                SelectRange gvAdjustedRange = FFTData.AdjustCalcRange(gvCalcParameter, ChContext.Parameter.MonitorSelectRange, ChContext.Parameter.TimeGraphCalcRange);
                ChContext.Parameter.TimeGraphCalcRange = gvAdjustedRange;
                ChContext.Parameter.SetTimeGraphCalcRange(gvAdjustedRange);
            }

            // The user's in-progress selection is saved, the calc range is committed as the
            // chart's selected range, and the saved selection is put back. This leaves the chart
            // showing the calc range without losing what the user was dragging.
            SelectRange currentSelecting = tChart1.SelectingRange;
            tChart1.SetSelectiongRange(ChContext.Parameter.TimeGraphCalcRange);
            tChart1.SelectRange();
            tChart1.SetSelectiongRange(currentSelecting);

            // Clearing IsCalc before redrawing marks the graph as needing recalculation;
            // MakeLineWithClearZoom then rebuilds the line and resets the zoom.
            IsCalc = false;
            MakeLineWithClearZoom();
        }

        /// <summary>
        /// タイルヘッダーに同期・フィルタのアイコンを設定する
        /// </summary>
        private void tileHeaderImage(UltraTile tile, bool sync, bool textupdate)
        {
            // The previous header bitmaps are disposed before being replaced, so repeated calls do
            // not accumulate GDI image handles. The image is detached from the tile before it is
            // disposed.
            if (tile.Settings.HeaderAppearance.ImageBackground != null)
            {
                Bitmap oldBackground = (Bitmap)tile.Settings.HeaderAppearance.ImageBackground;
                oldBackground.Dispose();
                oldBackground = null;
                tile.Settings.HeaderAppearance.ImageBackground = null;
            }
            if (tile.Settings.HeaderAppearance.Image is Image)
            {
                var previousImage = (Image)tile.Settings.HeaderAppearance.Image;
                tile.Settings.HeaderAppearance.Image = null;
                previousImage.Dispose();
            }

            ChannelContext tileContext = null;
            // A tile without a ChannelContext tag still gets the sync icon, but never the filter
            // icons.
            if (tile.Tag != null)
            {
                tileContext = (ChannelContext)tile.Tag;
            }

            Image syncIcon;
            // The sync flag only chooses between the two sync icon variants.
            if (sync)
            {
                syncIcon = m_xml.GetIconImage("sync");
            }
            else
            {
                syncIcon = m_xml.GetIconImage("sync2");
            }
            Image hpfIcon = m_xml.GetIconImage("HPF");
            Image lpfIcon = m_xml.GetIconImage("LPF");

            // Layout uses 5-pixel gaps: sync at x=0, HPF at syncW+5, LPF at syncW+hpfW+10, plus 5
            // trailing pixels. With three 16-pixel icons the bitmap is 63 pixels wide, with HPF at
            // 21 and LPF at 42. The height follows the sync icon only.
            int headerHeight = syncIcon.Height;
            int headerWidth = syncIcon.Width + hpfIcon.Width + lpfIcon.Width + 15;
            Bitmap headerImage = new Bitmap(headerWidth, headerHeight);
            using (Graphics gr = Graphics.FromImage(headerImage))
            {
                gr.DrawImage(syncIcon, new Point(0, 0));
                if (tileContext != null)
                {
                    // The branch is chosen by this control's GvAnalysis flag, but the attenuation
                    // values come from the tile's own context. A filter icon is drawn only when
                    // its attenuation is not None, so its slot stays blank otherwise.
                    if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                    {
                        if (tileContext.Parameter.Analysis.HPFAttenuation != Attenuation.None)
                        {
                            gr.DrawImage(hpfIcon, new Point(syncIcon.Width + 5, 0));
                        }
                        if (tileContext.Parameter.Analysis.LPFAttenuation != Attenuation.None)
                        {
                            gr.DrawImage(lpfIcon, new Point(syncIcon.Width + hpfIcon.Width + 10, 0));
                        }
                    }
                    else
                    {
                        if (tileContext.Parameter.GvAnalysis.HPFAttenuation != Attenuation.None)
                        {
                            gr.DrawImage(hpfIcon, new Point(syncIcon.Width + 5, 0));
                        }
                        if (tileContext.Parameter.GvAnalysis.LPFAttenuation != Attenuation.None)
                        {
                            gr.DrawImage(lpfIcon, new Point(syncIcon.Width + hpfIcon.Width + 10, 0));
                        }
                    }
                }
                tile.Settings.HeaderAppearance.ImageHAlign = HAlign.Left;
                tile.Settings.HeaderAppearance.ImageVAlign = VAlign.Middle;
                // The composited bitmap now belongs to the tile header and is disposed by the next
                // call. The three source icons are no longer needed and are released.
                tile.Settings.HeaderAppearance.Image = headerImage;
                syncIcon.Dispose();
                hpfIcon.Dispose();
                lpfIcon.Dispose();
            }
        }

        /// <summary>
        /// マーカーモードの設定
        /// </summary>
        public void SetMakerMode(bool mode, MarkerType type)
        {
            // The menu check mirrors the chart's state rather than the argument, so it stays
            // consistent with whatever the chart accepted.
            tChart1.IsCommentMode = mode;
            tChart1.CommentType = type;
            tsmiMarkerMode.Checked = tChart1.IsCommentMode;
            // SetEnableCalc dereferences ChContext, so it is skipped before a channel is attached.
            if (ChContext != null)
            {
                SetEnableCalc();
            }
        }

        private void SetEnableCalc()
        {
            // With a zero-length time selection, the calc and zoom items keep their current state.
            // Otherwise calculation is offered only outside marker mode, and zoom is always
            // enabled.
            if (!ChContext.Parameter.TimeGraphSelectRange.IsZero)
            {
                tsmiCalc.Enabled = !tChart1.IsCommentMode;
                SelectRange monitorRange = ChContext.Parameter.MonitorSelectRange;
                CommonFunction.GetInstance().IsPointInRange(ChContext, ChContext.Parameter.ToCalcParameter(ChContext.Project), monitorRange.Start, monitorRange.End, false, true, false);
                tsmiZoom.Enabled = true;
            }
        }

        #region マーカードラッグ同期関係
        /// <summary>
        /// Marker names keyed by marker type, used when marker drags are synchronized between
        /// graphs.
        /// </summary>
        private Dictionary<MarkerType, string> m_SettingMarkerList = new Dictionary<MarkerType, string>();
        #endregion マーカードラッグ同期関係

        /// <summary>
        /// Separate context menu for calculation entries and the starting point of a marker sync
        /// drag; Point.Empty means no drag has started.
        /// </summary>
        private ContextMenuStrip m_CalcMenu = new ContextMenuStrip();
        private Point m_MarkerSyncStartPoint = Point.Empty;

        public TileBaseLineBarGraph()
        {
            // Each instance gets a fresh identifier so that synchronized graphs can tell one
            // another apart.
            UniqueID = Guid.NewGuid();
            
            // Must run before any designer control below is touched, because those fields are
            // created here.
            InitializeComponent();

            // init linegraph
            graphBase.InitLineGraph(tChart1, false);

            // graph update flag
            IsCalc = false;
            
            // Starts with only the time graph visible; the frequency graph is turned on later, for
            // example by AnalysisStartProc.
            chkUpGraph.Checked = true;
            chkDownGraph.Checked = false;
            lblCurrentY.Visible = false;
            // tooltip
            
            mdtxtStart.Enabled = false;
            mdtxtEnd.Enabled = false;
            ttCursorX = new ToolTip();
            ttCursorY = new ToolTip();
            ttCursorZ = new ToolTip();
            
            chkUpGraph.Image = m_xml.GetIconImage("graphdisp_time");
            chkDownGraph.Image = m_xml.GetIconImage("graphdisp_freq2");

            // Zoom stays unavailable until a time selection exists (see SetEnableCalc), and zoom
            // undo until a zoom has happened.
            tsmiZoom.Enabled = false;
            tsmiZoomUndo.Enabled = false;

            // A change in the calculation child's selection can change tonal audibility
            // eligibility, so it is routed to SelectedIndexChanged_Event.
            tileBaseBarGraphCalc.SelectedIndexChanged.Event += new Action(SelectedIndexChanged_Event);
            this.mdtxtStart.ValueChanged += new EventHandler<ValueChangedEventArgs>(mdtxtStart_ValueChanged);
            this.mdtxtEnd.ValueChanged += new EventHandler<ValueChangedEventArgs>(mdtxtEnd_ValueChanged);
            // Graphのツールイベント
            this.tChart1.ChangeSelectingRange += new EventHandler<RangeChangeEventArgs<SelectRange>>(this.tChart1_ChangeSelectingRange);
            this.tChart1.AddCommentRange += new EventHandler<RangeChangeEventArgs<SelectRange>>(this.tChart1_AddCommentRange);
            this.tChart1.ChangeCursor += new EventHandler<RangeChangeEventArgs<TPoint>>(this.tChart1_ChangeCursor);
            tChart1.CursorMoving += new EventHandler<GEventArgs<Keys, int>>(this.tChart1_CursorMoving);
            tChart1.SelectComment += new EventHandler<CommentableChart.SelectCommentEventArgs>(this.tChart1_SelectComment);

            this.menuGraph.ItemClicked += new ToolStripItemClickedEventHandler(menuGraph_ItemClicked);

            // Applied last, after the menu items and list control exist, so that the licence state
            // can hide features that the default setup enabled.
            _HaspInfo = HaspInfo.Instance(); // Haspキー情報の取得
            ChangeMode(_HaspInfo.IsHaspKey); // Haspキー情報の反映

        }

        private void SelectedIndexChanged_Event()
        {
            // The tonal audibility conditions are re-evaluated first. The setter is then re-run
            // with the unchanged value so that the menu enable states are recomputed from them.
            ChContext.IsEnableTonalAudibilityConditionsChange();
            ActiveGraph = ActiveGraph;
        }

        /// <summary>
        /// ContextMenuの項目選択による解除も含め、選択イベント後にカーソルを通常に戻す
        /// こうしないと、カーソルが変わったままになる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void menuGraph_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            tChart1.Cursor = Cursors.Default;
        }

        /// <summary>
        /// ファイルの有無によるグラフコンテキストメニューの有効・無効化
        /// </summary>
        /// <param name="isFullVer"></param>
        public void ChangeMode(bool isFullVer)
        {
            // The full version keeps any existing width for column 1 unless the chart is in
            // small-size mode. The limited version always collapses that column and hides the
            // marker, overwrite and tonal audibility items, and the list control is switched to
            // match.
            if (isFullVer)
            {
                // 解析結果なしモードから解析結果ありモードに入った時は
                if (tChart1.IsSmallSize)
                    tableLayoutPanel1.ColumnStyles[1].Width = 0f;
                tsmiMarkerMode.Available = true;
                tsmiAddOverWriteGraph.Available = true;
                tsmiTonalAudibilityCalculation.Available = true;
            }
            else
            {
                tableLayoutPanel1.ColumnStyles[1].Width = 0;
                tsmiMarkerMode.Available = false;
                tsmiAddOverWriteGraph.Available = false;
                tsmiTonalAudibilityCalculation.Available = false;
            }
            listCtrl.ChangeMode(isFullVer);
        }

        #region マーカーイベント

        void tChart1_SelectComment(object sender, CommentableChart.SelectCommentEventArgs e)
        {
            // Selecting a marker on the chart brings the marker tab of the list control forward.
            listCtrl.BringToFrontTab(TABKEY.MARKER);
        }
        #endregion

        /// <summary>
        /// Spec3Dカラーバー
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        void DrawSpecColorBar(Graphics3D g, int x, int y, int width, int height)
        {
            // Draws only for a loaded channel whose active time analysis (GvAnalysis or Analysis,
            // by the enable flag) is a spectrogram.
            if (ChContext != null && ChContext.IsLoaded)
            {
                if ((!ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                    || (ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram))
                {
                    string colorBarAlias = "";
                    // Patterns 0 to 3 map to the four color bar images. Any other value leaves the
                    // alias empty and nothing is drawn.
                    switch (Core.Instance.Project.AppSetting.DialogInfo.ColorBarPattern)
                    {
                        case 0:
                            colorBarAlias = "Colorbar1";
                            break;
                        case 1:
                            colorBarAlias = "Colorbar2";
                            break;
                        case 2:
                            colorBarAlias = "Colorbar3";
                            break;
                        case 3:
                            colorBarAlias = "Colorbar4";
                            break;
                    }
                    if (colorBarAlias.Length > 0)
                    {
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                        foreach (Series ser in tChart1.Series)
                        {
                            // Labels come from the first OriginalSpectrogram series found; the
                            // break after drawing stops the loop, so later spectrogram series are
                            // ignored.
                            OriginalSpectrogram ser_ = ser as OriginalSpectrogram;
                            if (ser_ != null)
                            {
                                // y
                                bool isDBDisplayY = ChContext.Parameter.Axis.IsFreqAxisDBDisplay;
                                string untY = Calibrator.GetYUnit(ChContext.Parameter, isDBDisplayY, false);
                                // When the frequency axis is shown in dB, the unit text is
                                // replaced with "dB" whatever unit the calibrator returned.
                                if (isDBDisplayY) 
                                    untY = "dB";
                                // calibration
                                From from = From.FFT;
                                
                                // The series' raw Z limits are converted through FFT calibration,
                                // so the labels show calibrated values rather than raw data
                                // values.
                                double value = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isDBDisplayY, ser_.ZMinimum);
                                string minLabel = graphBase.MakeValueString(false, isDBDisplayY, CONVERT_TYPE.TYPE_SIMPLE2, value); 

                                value = Calibrator.GetCalibrationValue(ChContext.Parameter, from, isDBDisplayY, ser_.ZMaximum);
                                string maxLabel = graphBase.MakeValueString(false, isDBDisplayY, CONVERT_TYPE.TYPE_SIMPLE2, value);
                                Font fnt = new System.Drawing.Font("MS UI Gothic", (float)tChart1.Axes.Left.Labels.Font.Size);
                                Brush brush = Brushes.Black;
                                // gradMax
                                SizeF sizeMaxLabel =  g.GDIplusCanvas.MeasureString(maxLabel, fnt);
                                // The maximum sits at the top-left corner, and the minimum is
                                // placed so its text ends about 2 pixels below the bottom edge of
                                // the area.
                                g.GDIplusCanvas.DrawString(maxLabel, fnt, brush, x, y);
                                // gradMin
                                
                                SizeF sizeMinLabel = g.GDIplusCanvas.MeasureString(minLabel, fnt);
                                g.GDIplusCanvas.DrawString(minLabel, fnt, brush, x, y + height - sizeMinLabel.Height + 2);
                                // unitY
                                using (StringFormat sFormat = new StringFormat())
                                {
                                    SizeF sizeYTitle = g.GDIplusCanvas.MeasureString(untY, fnt);
                                    sFormat.FormatFlags = StringFormatFlags.DirectionVertical;
                                    // With vertical text, the measured width is the vertical
                                    // extent. Subtracting half of it from y + height/2 centres the
                                    // unit beside the bar at x + width. Example: y=10, height=200,
                                    // text width 20 gives a top of 100.
                                    g.GDIplusCanvas.DrawString(untY, fnt, brush, x + width, y - (sizeYTitle.Width / 2) + (height / 2), sFormat);

                                }
                                fnt.Dispose();
                                // image
                                Image colorBar = m_xml.GetIconImage(colorBarAlias);
                                try
                                {
                                    // The stored image is rotated a quarter turn so its gradient
                                    // runs vertically. It is then stretched into the band between
                                    // the two labels. Example: height 200 and 12-pixel labels give
                                    // a bar starting at y+12 and 176 pixels tall.
                                    colorBar.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                                    g.GDIplusCanvas.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                                    g.GDIplusCanvas.DrawImage(colorBar, x, y + sizeMaxLabel.Height, width, height - sizeMaxLabel.Height - sizeMinLabel.Height);
                                }
                                finally
                                {
                                    if (colorBar != null)
                                    {
                                        colorBar.Dispose();
                                    }
                                }
                                // graph
                                break;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// 時間のタイトルアイコンを描画する
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        void DrawIconFrequencyWeightProcess(Graphics3D g, int x, int y, int width, int height)
        {
            // The weighting icon is drawn only for Wave or Spectrogram time results of a loaded
            // channel, and only when the weighting setting maps to a non-empty icon key.
            if (ChContext != null && ChContext.IsLoaded)
            {
                if ((!ChContext.Parameter.GvAnalysis.IsEnabled && (ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave || ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram))
                    || (ChContext.Parameter.GvAnalysis.IsEnabled && (ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave || ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)))
                {
                    string key = CommonFunction.GetInstance().GetKeyFrequencyWeightProcessIcon(ChContext.Parameter.StatsFrequencyWeighting);
                    if (key.Length > 0)
                    {
                        Font minFont = tChart1.Axes.Left.Labels.Font.DrawingFont;
                        // The icon is pushed down by the height of the left axis's maximum label
                        // text, so it sits below that label.
                        SizeF sizeMinLabel = g.GDIplusCanvas.MeasureString(tChart1.Axes.Left.Maximum.ToString(), minFont);
                        //
                        Image icon = m_xml.GetIconImage(key, 32);
                        try
                        {
                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            g.GDIplusCanvas.DrawImage(icon, x, y + sizeMinLabel.Height, width, height);
                        }
                        finally
                        {
                            if (icon != null)
                            {
                                icon.Dispose();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 時間のタイトルアイコンを描画する
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        void DrawIconIntegralDifferential(Graphics3D g, int x, int y, int width, int height)
        {
            // Same conditions and placement as the weighting icon, but the key comes from the
            // integral/differential setting.
            if (ChContext != null && ChContext.IsLoaded)
            {
                if ((!ChContext.Parameter.GvAnalysis.IsEnabled && (ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave || ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram))
                    || (ChContext.Parameter.GvAnalysis.IsEnabled && (ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave || ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)))
                {
                    string key = CommonFunction.GetInstance().GetKeyIntegralDifferentialIcon(ChContext.Parameter.StatsIntegralDifferential);
                    if (key.Length > 0)
                    {
                        Font minFont = tChart1.Axes.Left.Labels.Font.DrawingFont;
                        SizeF sizeMinLabel = g.GDIplusCanvas.MeasureString(tChart1.Axes.Left.Maximum.ToString(), minFont);
                        //
                        Image icon = m_xml.GetIconImage(key, 32);
                        try
                        {
                            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            g.GDIplusCanvas.DrawImage(icon, x, y + sizeMinLabel.Height, width, height);
                        }
                        finally
                        {
                            if (icon != null)
                            {
                                icon.Dispose();
                            }
                        }
                    }
                }
            }
        }

        #region グラフのU/D詳細値表示イベント
        /// <summary>
        /// from time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mdtxtStart_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (ChContext == null)
                return;

            // A start at or after the current end is rejected: the warning is shown and the edit
            // is cancelled.
            if (!this.IsRange(e.Value.Ticks, this.mdtxtEnd.Value.Ticks))
            {
                e.Cancel = true;
                return;
            }

            // Both ends are converted to ticks relative to BaseTime and clamped to the monitor
            // range, but only the start is written back. Example: a monitor range of 1000 to 5000
            // and an entered start at BaseTime+500 gives a start of BaseTime+1000.
            long sticks = mdtxtStart.Value.Ticks - ChContext.Parameter.BaseTime.Ticks;
            long eticks = mdtxtEnd.Value.Ticks - ChContext.Parameter.BaseTime.Ticks;
            this.AjustColorBand(ref sticks, ref eticks);

            mdtxtStart.Value = new DateTime(sticks + ChContext.Parameter.BaseTime.Ticks);
            long start = mdtxtStart.Value.Ticks - ChContext.Parameter.BaseTime.Ticks;
            long end = mdtxtEnd.Value.Ticks - ChContext.Parameter.BaseTime.Ticks;

            // The recomputed relative ticks are passed on, so the range update sees the clamped
            // start.
            this.TextUpdateRange(start, end);
        }
        /// <summary>
        /// to time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mdtxtEnd_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Mirrors the start handler: rejects an end at or before the start, then clamps and
            // writes back only the end.
            if (!this.IsRange(mdtxtStart.Value.Ticks, e.Value.Ticks))
            {
                e.Cancel = true;
                return;
            }

            long sticks = mdtxtStart.Value.Ticks - ChContext.Parameter.BaseTime.Ticks;
            long eticks = mdtxtEnd.Value.Ticks - ChContext.Parameter.BaseTime.Ticks;
            this.AjustColorBand(ref sticks, ref eticks);

            mdtxtEnd.Value = new DateTime(eticks + ChContext.Parameter.BaseTime.Ticks);
            long start = mdtxtStart.Value.Ticks - ChContext.Parameter.BaseTime.Ticks;
            long end = mdtxtEnd.Value.Ticks - ChContext.Parameter.BaseTime.Ticks;

            this.TextUpdateRange(start, end);
        }
        private bool IsRange(long s, long e)
        {
            // Equal times count as invalid, so a zero-length range cannot be entered.
            if (e <= s)
            {
                MessageBox.Show(this, m_xml.GetXMLString("MESSAGE_TEXT_TIME_SELETCTION_RANGE_CHANGE", true),
                                m_xml.GetXMLString("MESSAGE_TITLE_COMMON", true), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Arguments and MonitorSelectRange are in the same BaseTime-relative ticks. Each bound is
        /// only pulled inward, to the monitor range's start and end.
        /// </summary>
        private void AjustColorBand(ref long start, ref long end)
        {
            if (ChContext.Parameter.MonitorSelectRange.Start > start)
            {
                start = ChContext.Parameter.MonitorSelectRange.Start;
            }
            if (ChContext.Parameter.MonitorSelectRange.End < end)
            {
                end = ChContext.Parameter.MonitorSelectRange.End;
            }
        }
        #endregion

        #region グラフのロード
        private void TileBaseLineBarGraph_Load(object sender, EventArgs e)
        {
            // Display Language Setting
            displayLangageSetting();

            // Both bar children get a back-reference to this control before any of their events
            // are hooked.
            tileBaseBarGraphCalc.MyParentControl = this;
            tileBaseBarGraphCursor.MyParentControl = this;
            // スクロール可能の設定
            tChart1.Panning.Allow = Steema.TeeChart.ScrollModes.None;
            // Left axis labels allow exponent notation; negative values are shown in parentheses,
            // for example -1234.5 becomes (1,234.50).
            tChart1.Axes.Left.Labels.Exponent = true;
            tChart1.Axes.Left.Labels.ValueFormat = "#,##0.00;(#,##0.00)";

            // force resize
            resizeGraph();
            // サイズ固定アイコン
            pbxCurrent.Image = m_xml.GetIconImage("current");
            pbxCurrent.SizeMode = PictureBoxSizeMode.StretchImage;

            pbxRange.Image = m_xml.GetIconImage("range");
            pbxRange.SizeMode = PictureBoxSizeMode.StretchImage;

            // Double-buffered user painting, so redraws are done off-screen.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            //全ての周波数同期の時のフラグ判断

            tileBaseBarGraphCalc.SyncFreqColorBandMoved += new TileBaseBarGraph.FreqColorBandSyncEventHandler(GraphCalc_SyncFreqColorBandMoved);
            tileBaseBarGraphCursor.SyncFreqColorBandMoved += new TileBaseBarGraph.FreqColorBandSyncEventHandler(GraphCursor_SyncFreqColorBandMoved);
            tileBaseBarGraphCalc.SyncFreqColorBandMoving += new TileBaseBarGraph.FreqColorBandSyncEventHandler(GraphCalc_SyncFreqColorBandMoving);
            tileBaseBarGraphCursor.SyncFreqColorBandMoving += new TileBaseBarGraph.FreqColorBandSyncEventHandler(GraphCursor_SyncFreqColorBandMoving);
            tileBaseBarGraphCalc.SyncFreqColorBandClear += new TileBaseBarGraph.FreqColorBandSyncEventHandler(GraphCalc_SyncFreqColorBandClear);
            tileBaseBarGraphCursor.SyncFreqColorBandClear += new TileBaseBarGraph.FreqColorBandSyncEventHandler(GraphCursor_SyncFreqColorBandClear);
            tileBaseBarGraphCalc.FreqCursorSync += new TileBaseBarGraph.FreqCursorSyncEventHandler(GraphCalc_FreqCursorSync);
            tileBaseBarGraphCursor.FreqCursorSync += new TileBaseBarGraph.FreqCursorSyncEventHandler(GraphCursor_FreqCursorSync);
            tileBaseBarGraphCalc.ChangeActiveGraph += new TileBaseBarGraph.ChangeActiveGraphEventHandler(tileBaseBarGraph_ChangeActiveGraph);
            tileBaseBarGraphCursor.ChangeActiveGraph += new TileBaseBarGraph.ChangeActiveGraphEventHandler(tileBaseBarGraph_ChangeActiveGraph);
            tileBaseBarGraphCalc.ChangeCalcType += new TileBaseBarGraph.ChangeCalcTypeEventHandler(tileBaseBarGraphCalc_ChangeCalcType);
            //
            tChart1.Axes.Bottom.GetAxisDrawLabel += new GetAxisDrawLabelEventHandler(Bottom_GetAxisDrawLabel);

            // The color bar and title icon drawing routines are reached through these paint hooks,
            // which run on each chart redraw.
            tChart1.AfterDraw += new Steema.TeeChart.PaintChartEventHandler(tChart1_AfterDraw);
            tChart1.BeforeDrawSeries += new PaintChartEventHandler(tChart1_BeforeDrawSeries);
            // 機能ありメニュー項目のEnableChangedイベント設定
            this.AddMenuItemEnabledChangeEvent();
            // ツールチップ
            ttTime = new ToolTip();
            ttTime.SetToolTip(chkUpGraph, m_xml.GetXMLString("tooltipTime", true));
            ttFreq = new ToolTip();
            ttFreq.SetToolTip(chkDownGraph, m_xml.GetXMLString("tooltipFreq", true));
            // Changes to the current X value are handled once the control has loaded.
            lblCurrentX.ValueChanged += new EventHandler<ValueChangedEventArgs>(lblCurrentX_ValueChanged);
        }
        #endregion
    }
}
