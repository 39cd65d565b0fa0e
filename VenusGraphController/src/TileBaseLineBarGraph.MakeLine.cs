/*
 * Rebuilds a time-based graph control from the settings in ChContext.Parameter and brings its
 * labels, menus, markers, calculation grid and cursor into line with those settings. MakeLine is
 * the entry point: it records the selected X range in m_GraphX_Min and m_GraphX_Max, then calls
 * MakeLineData, which clears the chart and picks a series builder by analysis type. When
 * GvAnalysis.IsEnabled is true, GvAnalysis settings are used in place of Analysis settings. After
 * calculations run, MakeLine restores the cursor through a delegate run on the UI thread. The
 * spectrogram builder sets up axes at once but fills its data later through a background task that
 * posts back to the UI thread.
 */
#region 名前空間定義
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using VenusCore.Gears;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

using VenusCommon;
using VenusCommon.Project;
using VenusCommon.Interface;
using VenusCommon.Controllers;

using VenusGraphController.Controllers;

#region TeeChart
using Steema.TeeChart;
#endregion


using Infragistics.Win.UltraWinTabControl;
using System.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Tools;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win;
using static VenusCommon.Project.ResourceControl;
#endregion

namespace VenusGraphController.UserControllers {
    /// <summary>
    /// TileBaseLineBarGraph
    /// </summary>
    public partial class TileBaseLineBarGraph : UserControl, 
                                                ISyncTimeGraphControl,
                                                ISyncGraphControl {

        #region 公開メソッド
        /// <summary>
        /// グラフを描画します。
        /// </summary>
        public void MakeLine() {

            // The RemoveCommentRange handler is detached while the chart is rebuilt and attached
            // again near the end of this method. The attach runs whether or not the context is
            // loaded, so each call leaves exactly one subscription from this pair.
            tChart1.RemoveCommentRange -= tChart1_RemoveCommentRange;

            // These bounds are offsets relative to BaseTime. They are added to BaseTime.Ticks
            // below and later passed to OnChangeCursorPosition. For example, with BaseTime.Ticks
            // 1000, Start 0 and End 500, the maximum range becomes 1000..1500.
            this.m_GraphX_Min = this.ChContext.Parameter.MonitorSelectRange.Start;
            this.m_GraphX_Max = this.ChContext.Parameter.MonitorSelectRange.End;

            //一度全グラフを消去
            tChart1.Series.Clear();

            // When the context is not loaded, the method only clears the series, reattaches the
            // handler and sets axis label visibility. Labels, menus, markers and the cursor keep
            // their previous state.
            if (this.ChContext.IsLoaded) {

                // The graph draws cursor lines on both axes only for a spectrogram. The analysis
                // type comes from GvAnalysis when it is enabled and from Analysis otherwise, and
                // the same choice repeats through the rest of the method.
                if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                    this.tChart1.IsCursorBoth = (this.ChContext.Parameter.Analysis.TimeAnalysisType
                        == TimeAnalysisType.Spectrogram);
                } else {
                    this.tChart1.IsCursorBoth = (this.ChContext.Parameter.GvAnalysis.TimeAnalysisType
                        == TimeAnalysisType.Spectrogram);
                }

                // The left axis is reset to linear, base 10, before the builders run. Each builder
                // therefore starts from a linear axis and must set logarithmic mode itself if it
                // needs it.
                tChart1.Axes.Left.Logarithmic = false;
                tChart1.Axes.Left.LogarithmicBase = 10;

                //グラフの生成
                MakeLineData();

                // A zero maximum range marks a first draw. It is filled with absolute ticks from
                // BaseTime plus the offsets above, and the intersection range is derived from the
                // display range. A non-zero range is left as it is.
                SelectRange maximumRange = this.ChContext.Parameter.MonitorMaximumRange;
                if (maximumRange.IsZero) {
                    long orgTicks = this.ChContext.Parameter.BaseTime.Ticks;
                    this.ChContext.Parameter.MonitorMaximumRange = new SelectRange(orgTicks + this.m_GraphX_Min,
                                                                                   orgTicks + this.m_GraphX_Max);

                    this.ChContext.Parameter.MonitorIntersectionRange = VenusSynchro.Instance.GetIRangeFromTicks(
                                                                             this.ChContext.Parameter.BaseTime,
                                                                             this.ChContext.Parameter.MonitorDisplayRange.Start,
                                                                             this.ChContext.Parameter.MonitorDisplayRange.End);
                }

                // The current-Y label is shown only for BandLevel and Spectrogram. It is hidden
                // for Wave, Level and any other type, including AccRms when GvAnalysis is enabled.
                if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                    if (this.ChContext.Parameter.Analysis.TimeAnalysisType != TimeAnalysisType.Spectrogram) {
                        if (this.ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel) {
                            lblCurrentY.Visible = true;
                        } else {
                            lblCurrentY.Visible = false;
                        }
                    } else {
                        lblCurrentY.Visible = true;
                    }
                } else {
                    if (this.ChContext.Parameter.GvAnalysis.TimeAnalysisType != TimeAnalysisType.Spectrogram) {
                        if (this.ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel) {
                            lblCurrentY.Visible = true;
                        } else {
                            lblCurrentY.Visible = false;
                        }
                    } else {
                        lblCurrentY.Visible = true;
                    }
                }



                // Chart comments and the marker grid are cleared and reloaded only when markers
                // exist. With no markers, existing comments are not cleared here.
                if (this.ChContext.Parameter.Markers.Count > 0) {
                    tChart1.ClearComment();
                    listCtrl.ClearMarkerGrid();
                    ReadMarkerData();
                }

                // The marker sort order is restored on every loaded draw, whether or not markers
                // were just reloaded.
                listCtrl.RestoreMarkerSort();

                // The chart selection is restored from the stored calculation range and then the
                // in-progress selecting state is cleared. Later, when IsCalc is false, the chart's
                // SelectedRange is written back into TimeGraphCalcRange.
                tChart1.SetSelectRange(this.ChContext.Parameter.TimeGraphCalcRange);
                tChart1.ClearSelecting();

                UpdateTimeFormat();

				// Alias for the same context object, used by the label code that follows.
				var context = this.ChContext;

                {
                    // The analysis-type label is looked up in the resource table by the integer
                    // value of the TimeAnalysisType enum.
                    if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                        lblCalcType.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                typeof(RESOURCE_0301.PARAMETER), (int)context.Parameter.Analysis.TimeAnalysisType);
                    } else {
                        lblCalcType.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                typeof(RESOURCE_0301.PARAMETER), (int)context.Parameter.GvAnalysis.TimeAnalysisType);
                    }


                    

                    // Frequency and time weighting labels depend on the analysis type. Wave shows
                    // only the frequency weighting. Level shows both. The frequency types show "-"
                    // for both when no frequency analysis is set, and show a time weighting only
                    // for FFT. Types not listed leave the labels unchanged.
                    if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                        switch (context.Parameter.Analysis.TimeAnalysisType) {

                            //瞬間値
                            case TimeAnalysisType.Wave:
                                // Wave has no time weighting, so the time label is set to "-".
                                lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                    typeof(RESOURCE_0302.PARAMETER), (int)context.Parameter.Analysis.TimeFrequencyWeighting);
                                lblTimeW.Text = "-";
                                break;

                            //時間レベル
                            case TimeAnalysisType.Level:
                                lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                    typeof(RESOURCE_0302.PARAMETER), (int)context.Parameter.Analysis.TimeFrequencyWeighting);
                                // The time weighting resource is indexed by the enum's position
                                // from GetEnumIndexOf, not by its raw value as the frequency
                                // weighting is.
                                lblTimeW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                    typeof(RESOURCE_0303.PARAMETER), VenusCommon.CommonFunction.GetInstance().GetEnumIndexOf(context.Parameter.Analysis.TimeWeighting));
                                break;

                            //周波数分析
                            case TimeAnalysisType.BandLevel:
                            // BandLevel and Spectrogram share this branch and read the
                            // frequency-analysis weightings from their own resource tables.
                            case TimeAnalysisType.Spectrogram:

                                // Without frequency analysis, both weighting labels show "-".
                                if (context.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.None) {

                                    lblFrequencyW.Text = "-";
                                    lblTimeW.Text = "-";
                                } else {

                                    lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                        typeof(RESOURCE_0306.PARAMETER), (int)context.Parameter.Analysis.FreqFrequencyWeighting);

                                    // Only FFT analysis shows a frequency time weighting. Other
                                    // frequency analysis types show "-".
                                    if (context.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT) {
                                        lblTimeW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                            typeof(RESOURCE_0307.PARAMETER), VenusCommon.CommonFunction.GetInstance().GetEnumIndexOf(context.Parameter.Analysis.FreqTimeWeighting));
                                    } else {
                                        lblTimeW.Text = "-";
                                    }
                                }

                                break;
                        }
                    } else {

                        // In the GvAnalysis branch, a display weighting of zero is looked up as
                        // resource index 256 rather than 0. Any other value is used as its integer
                        // value.
                        int timeFrequencyWeighting = context.Parameter.GvAnalysis.DispTimeFrequencyWeighting == 0
                            ? 256 : (int)context.Parameter.GvAnalysis.DispTimeFrequencyWeighting;
                        int freqFrequencyWeighting = context.Parameter.GvAnalysis.DispFreqFrequencyWeighting == 0
                            ? 256 : (int)context.Parameter.GvAnalysis.DispFreqFrequencyWeighting;
                        
                        switch (context.Parameter.GvAnalysis.TimeAnalysisType) {

                            //瞬間値
                            case TimeAnalysisType.Wave:
                            // AccRms is labelled like Wave in this branch only. Without
                            // GvAnalysis, AccRms matches no case and the weighting labels keep
                            // their earlier text.
                            case TimeAnalysisType.AccRms:
                                lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                    typeof(RESOURCE_0302.PARAMETER), timeFrequencyWeighting);
                                lblTimeW.Text = "-";
                                break;

                            //時間レベル
                            case TimeAnalysisType.Level:
                                lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                    typeof(RESOURCE_0302.PARAMETER), timeFrequencyWeighting);
                                lblTimeW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                    typeof(RESOURCE_0303.PARAMETER), VenusCommon.CommonFunction.GetInstance().GetEnumIndexOf(context.Parameter.GvAnalysis.TimeWeighting));
                                break;

                            //周波数分析
                            case TimeAnalysisType.BandLevel:
                            case TimeAnalysisType.Spectrogram:

                                if (context.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.None) {

                                    lblFrequencyW.Text = "-";
                                    lblTimeW.Text = "-";
                                } else {

                                    lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                        typeof(RESOURCE_0306.PARAMETER), freqFrequencyWeighting);

                                    if (context.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT) {
                                        lblTimeW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(
                                            typeof(RESOURCE_0307.PARAMETER), VenusCommon.CommonFunction.GetInstance().GetEnumIndexOf(context.Parameter.GvAnalysis.FreqTimeWeighting));
                                    } else {
                                        lblTimeW.Text = "-";
                                    }
                                }
                                break;
                        }
                    }
                }

                // Spectrogramから戻した場合はUpdateTimeFormatを呼ばないと正常表示にならないので事前にしておく
                SetDisplayType(this.ChContext.Parameter.DisplayType);

                // Gives the cursor subgraph a reference back to this control before the cursor
                // task below calls DrawFrameNo and MakeGraph on it.
                this.tileBaseBarGraphCursor.MyParentControl = this;

                // 差分・積分フィルタ処理
                {

                    // A null setting checks the None item directly. A non-null value is mapped to
                    // a menu position through the switch below.
                    var settingIntegralDifferential = this.ChContext.Parameter.StatsIntegralDifferential;

                    if (settingIntegralDifferential == null) {
                        SelectCheckedContextMenuItem(this.tsmiNoneIntegral, this.tsmiDifferentialAndIntegralCalc);
                    } else {
                        // Menu positions differ from enum order: Integral is item 0, None 1,
                        // Differential 3, Differential2 4; any other value falls to item 2.
                        int integralDifferentialMenuItemIndex = 2;

                        switch (settingIntegralDifferential.Value) {
                            case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.None:
                                integralDifferentialMenuItemIndex = 1;
                                break;
                            case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Differential1:
                                integralDifferentialMenuItemIndex = 3;
                                break;
                            case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral1:
                                integralDifferentialMenuItemIndex = 0;
                                break;
                            case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Differential2:
                                integralDifferentialMenuItemIndex = 4;
                                break;
                            default:
                                break;
                        }


                        // The cast requires the item at that drop-down position to be a
                        // ToolStripMenuItem. An index beyond the drop-down's item count throws.
                        var targetMenuItem = (ToolStripMenuItem)this.tsmiDifferentialAndIntegralCalc.DropDownItems[integralDifferentialMenuItemIndex];
                        SelectCheckedContextMenuItem(targetMenuItem, this.tsmiDifferentialAndIntegralCalc);


                    }
                }

                // FrequencyWeightingのメニュー項目のOn/Off
                {
                    // The A, C and CA weighting items are disabled below a 12000 Hz sampling rate.
                    // Nothing here re-enables them for higher rates, so they keep whatever state
                    // they already had.
                    if (this.ChContext.Parameter.SamplingRate < 12000) {

                        this.tsmiAWeighting.Enabled = false;
                        this.tsmiCWeighting.Enabled = false;
                        this.tsmiCAWeighting.Enabled = false;
                    }
                }
            

                // Frequency Weightingのメニュー項目の選択処理    
                {

                    // Maps the weighting enum value to a menu position. Values 0 to 2 are used as
                    // they are. 3 doubles to 6, 4 becomes 3, 6 becomes 4, and 5 or higher values
                    // other than 6 pass through unchanged.
                    int freqWeightingIndex = (int)this.ChContext.Parameter.StatsFrequencyWeighting;

                    if (freqWeightingIndex > 2) {

                        if (freqWeightingIndex == 3) {
                            freqWeightingIndex += freqWeightingIndex;
                        } else if (freqWeightingIndex == 4) {
                            freqWeightingIndex--;
                        } else if (freqWeightingIndex == 6) {
                            freqWeightingIndex -= 2;
                        }
                    }

                    // The mapped position must exist in the weighting drop-down. The cast also
                    // requires that item to be a ToolStripMenuItem.
                    var targetMenuItem = (ToolStripMenuItem)this.tsmiFreqWeightingCalc.DropDownItems[freqWeightingIndex];
                    SelectCheckedContextMenuItem(targetMenuItem, this.tsmiFreqWeightingCalc);
                }



				// IsProjectLoading is read now so the cursor task sees its value at this point in
				// the rebuild, not whatever it holds when the delegate runs.
				var isProjectLoading = IsProjectLoading;
                {
                    // The cursor grid is built before the cursor task, which later calls
                    // UpdateCursorValues on it.
                    this.listCtrl.BuildCursorGrid();
                }

                // The cursor restore returns early if the window handle is gone or the context is
                // null. Otherwise it draws the frame number and then sets the chart cursor from
                // TimeGraphCursor on the UI thread. All exceptions are logged rather than thrown.
                var task = new System.Action(() =>
                {
                    try {
                        if (IsHandleCreated == false || this.ChContext == null) {
                            return;
                        }

                        {
                            tileBaseBarGraphCursor.DrawFrameNo(this.ChContext.Parameter.TimeGraphCursor.X);

                            // During project load, the cursor is always re-applied. Cursor values
                            // and the cursor subgraph are then recomputed directly, and
                            // OnProjectLoadEnd runs once the restore finishes.
                            if (isProjectLoading) {
                                //frame
                                this.Invoke(new Action(() => {
                                    try {
                                        tChart1.SetCursorPos(
                                            this.ChContext.Parameter.TimeGraphCursor.X,
                                            this.ChContext.Parameter.TimeGraphCursor.Y, true);
                                        OnChangeCursorPosition(this.m_GraphX_Min, this.m_GraphX_Max);
                                        listCtrl.UpdateCursorValues();
                                        tileBaseBarGraphCursor.MakeGraph(this.ChContext,
                                                                         this.ChContext.Parameter.TimeGraphCursor.X,
                                                                         this.ChContext.Parameter.MonitorSelectRange.End);
                                    } catch (Exception ex) {
                                        this.TraceLog(ex);
                                    }

                                }));
                            } else {
                                //frame
                                if (tChart1.CursorX != this.ChContext.Parameter.TimeGraphCursor.X
                                    || tChart1.CursorY != this.ChContext.Parameter.TimeGraphCursor.Y) {

                                    // When the chart cursor differs from the stored one, the
                                    // cursor is moved and ChangedCursor(true) is raised. In this
                                    // branch UpdateCursorValues and MakeGraph are not called
                                    // directly.
                                    this.Invoke(new Action(() => {
                                        try {
                                            this.tChart1.SetCursorPos(
                                                this.ChContext.Parameter.TimeGraphCursor.X,
                                                this.ChContext.Parameter.TimeGraphCursor.Y, true);
                                            OnChangeCursorPosition(this.m_GraphX_Min, this.m_GraphX_Max);
                                            ChangedCursor(true);
                                        } catch (Exception ex) {
                                            this.TraceLog(ex);
                                        }

                                    }));

                                } else {


                                    //skip
                                    this.Invoke(new Action(() => {

                                        try {
                                            this.tChart1.SetCursorPos(
                                                this.ChContext.Parameter.TimeGraphCursor.X,
                                                this.ChContext.Parameter.TimeGraphCursor.Y, true);
                                            OnChangeCursorPosition(this.m_GraphX_Min, this.m_GraphX_Max);

                                            listCtrl.UpdateCursorValues();
                                            this.tileBaseBarGraphCursor.MakeGraph(this.ChContext,
                                                                                  this.ChContext.Parameter.TimeGraphCursor.X, this.ChContext.Parameter.MonitorSelectRange.End);
                                        } catch (Exception ex) {
                                            this.TraceLog(ex);
                                        }


                                    }));
                                }
                            }
                        }
                         

                        // Project-load completion is signalled only after the cursor has been
                        // restored.
                        if (isProjectLoading) {
                            OnProjectLoadEnd();
                        }
                    } catch (Exception ex) {
                        this.TraceLog(ex);
                    }
                });


                // The calculation grid is built before ProcCalc, which fills or uses it.
                listCtrl.BuildCalcGrid();

                //IsEnable
                if (this.ChContext.Parameter.TimeGraphSelectRange.IsZero) {
                    // Calculation from the menu is available only while a non-zero time selection
                    // range exists.
                    this.tsmiCalc.Enabled = false;
                } else {
                    this.tsmiCalc.Enabled = true;
                }

                ProcCalc();

                // When no calculation is active, the chart's current selection is stored back as
                // the calculation range and the color bands are sorted. ActiveGraph is set to 1
                // only if this control's context is the active panel.
                if (!IsCalc) {
                    this.ChContext.Parameter.TimeGraphCalcRange = tChart1.SelectedRange;
                    tChart1.SortColorBand();

                    var selectedContext = VenusSettingData.GetInstance().activePanel;
                    if (selectedContext == this.ChContext) {
                        ActiveGraph = 1;
                    }
                } else {
                    // With a calculation active, only the calculation values are refreshed.
                    listCtrl.UpdateCalcValues();
                }

                // For BandLevel, the active octave line, if any, is selected again after the
                // rebuild. The cast requires the returned series to be a FastLine.
                if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                    if (context.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel) {
                        var fl = (FastLine)listCtrl.GetActiveOctaveLine();
                        if (fl != null) {
                            OctaveLineSelect(fl);
                        }
                    }
                } else {
                    if (context.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel) {
                        var fl = (FastLine)listCtrl.GetActiveOctaveLine();
                        if (fl != null) {
                            OctaveLineSelect(fl);
                        }
                    }
                }

                this.ChContext.IsEnableTonalAudibilityConditionsChange();
                ActiveGraph = ActiveGraph;

                // The cursor task runs last, after the calculation state is settled.
                // Control.Invoke runs it on the UI thread and waits for it to finish.
                this.Invoke(task);

            }

            tChart1.RemoveCommentRange += tChart1_RemoveCommentRange;

            // OnBackColorChange イベントで、Axis ラベルの可視をAxis密度でコントロールされないため(Back表示がOffの時この関数が使用されるため、チャートが小さくなると表示される)
            graphBase.VisibleAxesXLabel(this.tChart1, !this.tChart1.IsSmallSize);
        }
        #endregion

        #region メソッド
        /// <summary>
        /// グラフを生成します。
        /// </summary>
        private void MakeLineData() {

            // Nothing is built without a loaded context. In that case the series cleared by the
            // caller stay empty and the save menu state is not updated.
            if (ChContext == null) {
                return;
            }

            if (ChContext.IsLoaded == false) {
                return;
            }

            // Clears chart series and octave series before building. The right margin is reset to
            // 4, and only the spectrogram widens it.
            tChart1.Series.Clear();
            listCtrl.OctSeries.Clear();
            tChart1.Panel.MarginRight = 4;

            // Dispatches to one builder by analysis type. Types with no case, such as AccRms
            // without GvAnalysis, leave the chart empty but still update the save menu.
            if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                switch (ChContext.Parameter.Analysis.TimeAnalysisType) {

                    //瞬間値
                    case TimeAnalysisType.Wave:
                        MakeLinearLine();
                        break;

                    //時間レベル
                    case TimeAnalysisType.Level:
                        MakeLevelLine();
                        break;

                    //周波数分析(1/3Octahve)
                    case TimeAnalysisType.BandLevel:
                        MakeBandLevel();
                        break;

                    //周波数分析(Spectrogram)
                    case TimeAnalysisType.Spectrogram:
                        MakeSpectrogram();
                        // The wider right margin is set after MakeSpectrogram, replacing the reset
                        // value of 4.
                        tChart1.Panel.MarginRight = 65;
                        break;
                }
            } else {
                switch (ChContext.Parameter.GvAnalysis.TimeAnalysisType) {

                    //瞬間値
                    case TimeAnalysisType.Wave:
                    case TimeAnalysisType.AccRms:
                        MakeLinearLine();
                        break;

                    //時間レベル
                    case TimeAnalysisType.Level:
                        MakeLevelLine();
                        break;

                    //周波数分析(1/3Octahve)
                    case TimeAnalysisType.BandLevel:
                        MakeBandLevel();
                        break;

                    //周波数分析(Spectrogram)
                    case TimeAnalysisType.Spectrogram:
                        MakeSpectrogram();
                        tChart1.Panel.MarginRight = 65;
                        break;
                }
            }
            // Runs after whichever builder was chosen, so the save menu reflects the newly built
            // chart.
            EnableChangeSaveMenu();
        }



        /// <summary>
        /// 周波数分析(SpectroGram)を生成します。
        /// </summary>
        private void MakeSpectrogram() {
            // Replaces the stored cursor with a new TPoint holding the same X and Y.
            ChContext.Parameter.TimeGraphCursor = new TPoint(
                ChContext.Parameter.TimeGraphCursor.X,
                ChContext.Parameter.TimeGraphCursor.Y);

			// The calculation list header and the weighting and integral/differential menus are
			// set up for spectrogram mode.
			listCtrl.SetCalcListHeaderText();
			tsmiFreqWeightingCalc.Available = true;
			tsmiDifferentialAndIntegralCalc.Available = true;

            tChart1.Series.Clear();

            // The Y range defaults to the lowest and highest frequency in the spectrogram context.
            // Enumerable.Min and Max throw if that sequence is empty.
            var spectrogramAxisTicks = ChContext.SpectrogramContext.Freq;
            var left = spectrogramAxisTicks.Min();
            var right = spectrogramAxisTicks.Max();

            // The X axis spans the selected monitor range, using the same start and end as the
            // bottom time labels set further down.
            graphBase.GraphAxesXForTime(this.tChart1, 
                this.ChContext.Parameter.MonitorSelectRange.Start,
                this.ChContext.Parameter.MonitorSelectRange.End, "");

            string text;

            // The left axis title is built with "Hz" as its unit and the integral/differential
            // setting of the active analysis.
            if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                text = graphBase.MakeLeftAxisTitle(
                    this.ChContext.Parameter.Axis.IsFreqAxisDBDisplay,
                    this.ChContext.Parameter.Analysis.IntegralDifferential, "Hz", this.ChContext.Parameter,
                    true,
                    VenusCore.Gears.Parameters.TimeAnalysisType.Spectrogram);
            } else {
                text = graphBase.MakeLeftAxisTitle(
                    this.ChContext.Parameter.Axis.IsFreqAxisDBDisplay,
                    this.ChContext.Parameter.GvAnalysis.IntegralDifferential, "Hz", this.ChContext.Parameter,
                    true,
                    VenusCore.Gears.Parameters.TimeAnalysisType.Spectrogram);
            }



            // 周波数レンジ
            switch (this.ChContext.Parameter.Axis.FreqFFTRange) {
                //off   
                case FreqFFTRange.All:
                    {
                        if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                            graphBase.AxisCreateSpectrogramY(tChart1, left, right,
                                text, this.ChContext.Parameter.Analysis.IntegralDifferential, this.ChContext.Parameter);
                        } else {
                            graphBase.AxisCreateSpectrogramY(tChart1, left, right,
                                text, this.ChContext.Parameter.GvAnalysis.IntegralDifferential, this.ChContext.Parameter);
                        }

                    }
                    break;
                //on   
                case FreqFFTRange.Manual:
                    {
                        // In Manual mode, the user's frequency axis limits replace the data's min
                        // and max. Any FreqFFTRange other than All or Manual creates no Y axis
                        // here.
                        left = this.ChContext.Parameter.Axis.FreqAxisXMin;
                        right = this.ChContext.Parameter.Axis.FreqAxisXMax;

                        if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                            graphBase.AxisCreateSpectrogramY(tChart1, left, right,
                                text, this.ChContext.Parameter.Analysis.IntegralDifferential, this.ChContext.Parameter);
                        } else {
                            graphBase.AxisCreateSpectrogramY(tChart1, left, right,
                                text, this.ChContext.Parameter.GvAnalysis.IntegralDifferential, this.ChContext.Parameter);
                        }
                    }
                    break;
            }
            // The spectrogram series is added after both axes are set up. It is drawn as
            // borderless rectangles.
            var line = (OriginalSpectrogram)tChart1.Series.Add(new OriginalSpectrogram());

            line.Pen.Visible = false;
            line.XYStyle = ShapeXYStyles.Rectangle;

            line.X0 = this.ChContext.SpectrogramContext.XMin;

            if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                // The right edge is XMax plus the ToFFTSecond result for a count of one, computed
                // from the active analysis's frame length, window and overlap.
                line.X1 = this.ChContext.SpectrogramContext.XMax + Functions.ToFFTSecond(this.ChContext.Parameter.SamplingRate,
                    this.ChContext.Parameter.Analysis.FrameLength, this.ChContext.Parameter.Analysis.WindowType, this.ChContext.Parameter.Analysis.OverlapLength,
                    1,
                    false, false);
            } else {
                line.X1 = this.ChContext.SpectrogramContext.XMax + Functions.ToFFTSecond(this.ChContext.Parameter.SamplingRate,
                    this.ChContext.Parameter.GvAnalysis.FrameLength, this.ChContext.Parameter.GvAnalysis.WindowType, this.ChContext.Parameter.GvAnalysis.OverlapLength,
                    1,
                    false, false);
            }
            // With a log frequency axis, the Y bounds are converted into the series' log
            // coordinate. A linear axis uses the frequency bounds directly.
            if (this.ChContext.Parameter.Axis.IsFreqAxisLogDisplay) {

                // SafeNanValue substitutes 0 for the lower limit and SamplingRate divided by the
                // frequency ratio for the upper limit when the stored limits call for it.
                double lower = VenusCore.Gears.Parameters.LogConverter.SafeNanValue(this.ChContext.Parameter.Axis.FreqAxisXMin,
                                     0);
                double upper = VenusCore.Gears.Parameters.LogConverter.SafeNanValue(this.ChContext.Parameter.Axis.FreqAxisXMax,
                                     this.ChContext.Parameter.SamplingRate / VenusCore.Gears.Parameters.FrequencyRatio.GetRatio(
                                         this.ChContext.Parameter.SamplingRate));
                double resolution = 0;

                if (!this.ChContext.Parameter.GvAnalysis.IsEnabled) {
                    // Bin width in Hz is sampling rate divided by frame length. For example, 48000
                    // / 4096 = 11.71875 Hz.
                    resolution = (double)this.ChContext.Parameter.SamplingRate/(double)this.ChContext.Parameter.Analysis.FrameLength;
                } else {
                    resolution = (double)this.ChContext.Parameter.SamplingRate/(double)this.ChContext.Parameter.GvAnalysis.FrameLength;
                }

                // Lists every bin frequency inside [lower, upper]. The bin count is the usable
                // band divided by the bin width. For example, with a ratio of 2 and the figures
                // above, 24000 / 11.71875 gives bins 0..2047, each at index times 11.71875 Hz.
                var frequencyhzValues = (from r in Enumerable.Range(0,
                                                                    (int)
                                                                    (this.ChContext.Parameter.SamplingRate/
                                                                     FrequencyRatio.GetRatio(
                                                                         this.ChContext.Parameter.SamplingRate)/
                                                                     resolution))
                                            let current = r
                                            let currentHz = current * resolution
                                            where lower <= currentHz && currentHz <= upper
                                            select currentHz).ToArray();


                // The data length passed to ToLogHz is the number of in-range bins plus one.
                var spectrogramDataLength = frequencyhzValues.Count()+1;

                // Both edges go through the same log mapping with identical bounds, length and
                // resolution, so they share one scale.
                line.Y0 = VenusCore.Gears.Parameters.LogConverter.ToLogHz(left, lower, upper, spectrogramDataLength, resolution);
                line.Y1 = VenusCore.Gears.Parameters.LogConverter.ToLogHz(right, lower, upper, spectrogramDataLength, resolution);
            } else {
                line.Y0 = left;
                line.Y1 = right;
            }

            // Bottom time labels are built from BaseTime and the selected range's start and end
            // ticks.
            graphBase.BottomDataTimeLabelCreate(tChart1, ChContext.Parameter.BaseTime,
                new DateTime(this.ChContext.Parameter.MonitorSelectRange.Start),
                new DateTime(this.ChContext.Parameter.MonitorSelectRange.End),
                false);

            // スペクトログラムデータ生成を非同期で実施します。            
            var task = new System.Action(() => {
                // The background task only posts the fill back to the UI thread with BeginInvoke
                // and does not wait. The spectrogram data is therefore computed on the UI thread
                // after this method, and the MakeLine call around it, have already returned.
                this.BeginInvoke(new Action(() => {
                                              line.MakeSpectrogram(
                                                  this.ChContext.Parameter.Axis.IsFreqAxisLogDisplay,
                                                  this.ChContext);
                                          }));
            });

            System.Threading.Tasks.Task.Factory.StartNew(task);

            // ボタンを周波数分析に切り替える
            this.listCtrl.ChangeActiveGrid(GRIDKEY.FREQ);

        }
        #endregion
    }
}
