/*
 * Draws the time-graph lines for band-level, level and linear data, and handles zooming the time
 * axis to a selected range across synchronized controls. Each Make method puts the X axis on
 * MonitorSelectRange and sizes the Y axis from the data's own minimum and maximum. When GvAnalysis
 * is enabled, that Y range can be replaced by the range GetAutoScaleRange returns. ProcZoom backs
 * up the project and runs SyncProcZoomPre on this control and its peers, then re-reads data and
 * finishes with either SyncProcZoom or, on cancel, Restore plus SyncProcZoomCancel. The m_GraphX_*
 * fields carry the current, first-zoom ("Back") and undo X ranges between those steps, and
 * AjustSelectRange snaps the calculation range to FFT frames.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCommon.Interface;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.Modules.AxisValues;
using VenusCore.Gears.Parameters;
using VenusGraphController.Controllers;

namespace VenusGraphController.UserControllers
{
    public partial class TileBaseLineBarGraph : UserControl, ISyncTimeGraphControl
    {
        /// <summary>
        /// Adds one series per entry in OctContext.BandData. Series[i] is treated as the series
        /// just added, which holds only while the chart has exactly i series before each AddLine.
        /// Because every new series is then moved to the front, the last band ends up first in the
        /// chart's series list.
        /// </summary>
        private void MakeBandLevel()
        {
            listCtrl.SetCalcListHeaderText();
            this.tsmiFreqWeightingCalc.Available = true;
            this.tsmiDifferentialAndIntegralCalc.Available = true;

            // Band colours are looked up in this array with an offset of two, so it must hold at
            // least BandData.Length - 2 entries.
            double[] freq = ChContext.OctContext.Freq.ToArray();
            graphBase.GraphAxesXForTime(tChart1, ChContext.Parameter.MonitorSelectRange.Start, ChContext.Parameter.MonitorSelectRange.End, "");

            // Starting Y range is taken over every point of every band. The parallel queries only
            // spread the work; the result equals a plain Min/Max.
            double minYValue = ChContext.OctContext.BandData.AsParallel().Min(x => x.AsParallel().Min(y => y.Y));
            double maxYValue = ChContext.OctContext.BandData.AsParallel().Max(x => x.AsParallel().Max(y => y.Y));

            // With GvAnalysis enabled, a band-by-band range is tried instead. It replaces the
            // data-wide range only if every band yields one. A single band that returns false
            // leaves the range from the lines above in place.
            if (ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                double minValue = double.MaxValue;
                double maxValue = double.MinValue;
                bool iscal = true;
                foreach (TPoint[] n in ChContext.OctContext.BandData)
                {
                    double minYValuet = double.MaxValue;
                    double maxYValuet = double.MinValue;

                    // The out values are used only when this returns true, so the initial
                    // MaxValue/MinValue seeds cannot leak into the union.
                    if (GetAutoScaleRange(n, out minYValuet, out maxYValuet))
                    {
                        if (minYValuet < minValue) minValue = minYValuet;
                        if (maxValue < maxYValuet) maxValue = maxYValuet;
                    }
                    else
                    {
                        iscal = false;
                    }
                }
                if (iscal)
                {
                    minYValue = minValue;
                    maxYValue = maxValue;
                }
            }

            // The Y range is computed before the series are added, and AxisCreateTimeYManual
            // applies it to the chart.
            IAxisRange<IAxisValue> axisRange = graphBase.GetAxisYRange(ChContext, maxYValue, minYValue);
            graphBase.AxisCreateTimeYManual(tChart1, axisRange, ChContext.Parameter);



            for (int i = 0; i < ChContext.OctContext.BandData.Length; i++)
            {
                TPoint[] data = ChContext.OctContext.BandData[i];
                graphBase.AddLine(tChart1, data, Color.RoyalBlue);

                // Bands from index 2 onward take a frequency-based colour shifted by two. For
                // example, band 2 is coloured from freq[0] and band 5 from freq[3]. Bands 0 and 1
                // keep their fixed colours.
                if (i > 1)
                    tChart1.Series[i].Color = graphBase.GetLineColor(freq[i - 2]);

                // Band 1 is the POA line, drawn in salmon. Its visibility follows the IsPOA flag
                // of whichever analysis is active: GvAnalysis when it is enabled, otherwise
                // Analysis.
                if (i == 1)
                {
                    tChart1.Series[i].Color = Color.Salmon;
                    if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                        tChart1.Series[i].Visible = ChContext.Parameter.Analysis.IsPOA;
                    else
                        tChart1.Series[i].Visible = ChContext.Parameter.GvAnalysis.IsPOA;
                }

                // The title is one-based, so band 1 becomes "Series2". MakeBandLevelPOA finds the
                // POA line by that exact title.
                tChart1.Series[i].Title = "Series" + (i + 1).ToString();
                // The Contains check keeps repeated redraws from adding the same series object to
                // OctSeries twice.
                if (!listCtrl.OctSeries.Contains(tChart1.Series[i]))
                    listCtrl.OctSeries.Add(tChart1.Series[i]);
                tChart1.Series.MoveTo(tChart1.Series[i], 0);
            }
            // Bottom labels are built last, from BaseTime and the monitor range, after all series
            // exist.
            graphBase.BottomDataTimeLabelCreate(tChart1, ChContext.Parameter.BaseTime, new DateTime(ChContext.Parameter.MonitorSelectRange.Start), new DateTime(ChContext.Parameter.MonitorSelectRange.End));
            listCtrl.ChangeActiveGrid(GRIDKEY.FREQ);
        }

        /// <summary>
        /// Refreshes the POA line (band 1) in place, without rebuilding the chart. It overwrites
        /// the Y values of the series titled "Series2" and then redraws that series. If no series
        /// has that title, the chart is left as it is, but the active grid is still switched.
        /// </summary>
        private void MakeBandLevelPOA(bool isReload)
        {
            double[] freq = ChContext.OctContext.Freq.ToArray();
            var data = ChContext.OctContext.BandData[1];

            for (int i = 0; i < tChart1.Series.Count; i++)
            {
                if (tChart1.Series[i].Title == "Series2")
                {
                    // The cast throws InvalidCastException if the "Series2" series is not a
                    // FastLine.
                    Steema.TeeChart.Styles.FastLine fastLine = (Steema.TeeChart.Styles.FastLine)tChart1.Series[i];
                    double[] array = data.Select(x => x.Y).ToArray();
                    // The copy length comes from the existing series, not the new data. For
                    // example, 100 stored points copy 100 doubles, that is 800 bytes. The new band
                    // must therefore have at least as many points, or Buffer.BlockCopy throws; any
                    // extra points are ignored.
                    int arrayCount = fastLine.mandatory.Value.Length;
                    System.Buffer.BlockCopy(array, 0, fastLine.mandatory.Value, 0, arrayCount * 8);
                    // RefreshSeries is needed because writing straight into the value buffer does
                    // not redraw the line by itself.
                    fastLine.RefreshSeries();
                    break;
                }
            }
            listCtrl.ChangeActiveGrid(GRIDKEY.FREQ);
            
        }

        /// <summary>
        /// Returns true, with the min and max Y of the points passing the X filter, only when the
        /// relevant Y axis scale is Manual. The monitor range must also start before whole second 1
        /// and end at or after it. In every other case it returns false, and callers keep their own
        /// range.
        /// </summary>
        private bool GetAutoScaleRange(TPoint[] data, out double minYValue, out double maxYValue)
        {
            
            // These placeholder values are meaningful only when the method returns false, and
            // callers ignore them then.
            minYValue = double.MinValue; maxYValue = double.MaxValue;
            AxisScale yScale;
            
            if (this.ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level)
                yScale = this.ChContext.Parameter.Axis.TimeAxisYScale;
            else if (this.ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level)
                yScale = this.ChContext.Parameter.Axis.TimeAxisYScale;
            else if (this.ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level)
                yScale = this.ChContext.Parameter.Axis.TimeAxisYScale;
            else
                yScale = this.ChContext.Parameter.Axis.FreqAxisYScale;
            // Only a Manual Y scale gets a data-derived range here. Any other scale setting makes
            // the method return false.
            if (yScale != AxisScale.Manual) return false;

            // Converts ticks (10,000,000 per second) to whole seconds, truncating. For example, a
            // start of 5,000,000 ticks (0.5 s) becomes 0.
            Int64 startSecond = this.ChContext.Parameter.MonitorSelectRange.Start / 10000000;
            Int64 endSecond = this.ChContext.Parameter.MonitorSelectRange.End / 10000000;

            
            // For example, a range from 0.5 s to 3 s gives startSecond 0 and endSecond 3, so this
            // branch runs. A range starting at 1 s gives startSecond 1 and returns false.
            if(startSecond < 1 && 0 < endSecond) // 1초 미만 걸치는 구획에 대해
            {
                // Keeps only the points for which X / 10000000 is above zero, and takes the Y
                // range from those alone.
                var dataSUb = data.Where(item => 0 < item.X / 10000000);
                // If no point passes the filter, the method returns false rather than calling
                // Min/Max on an empty sequence, which would throw.
                if (dataSUb.Count() == 0) 
                    return false;
                minYValue = dataSUb.Min(X => X.Y);
                maxYValue = dataSUb.Max(X => X.Y);
            }
            else
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Draws the single level line from LevelContext.Data, scaling Y the same way as
        /// MakeBandLevel. The two calculation menus are hidden only when ActiveGraph is 0.
        /// </summary>
        private void MakeLevelLine()
        {
            if (ActiveGraph == 0)
            {
                this.tsmiFreqWeightingCalc.Available = false;
                this.tsmiDifferentialAndIntegralCalc.Available = false;
            }
            TPoint[] data;
            data = ChContext.LevelContext.Data;

            double minYValue = data.Min(X => X.Y);
            double maxYValue = data.Max(X => X.Y);

            // A range from GetAutoScaleRange replaces the data's min/max only when that method
            // returns true.
            if (ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                double minValue = double.MaxValue;
                double maxValue = double.MinValue;

                if (GetAutoScaleRange(data, out minValue, out maxValue))
                {
                    minYValue = minValue;
                    maxYValue = maxValue;
                }
            }
            // Order matters: the X axis and Y range come first, then the line is added, and only
            // then is the Y axis applied to the chart.
            graphBase.GraphAxesXForTime(tChart1, ChContext.Parameter.MonitorSelectRange.Start, ChContext.Parameter.MonitorSelectRange.End, "");
            IAxisRange<IAxisValue> axisRange = graphBase.GetAxisYRange(ChContext, maxYValue, minYValue);
            graphBase.AddLine(tChart1, data, Color.RoyalBlue);
            graphBase.AxisCreateTimeYManual(tChart1, axisRange, ChContext.Parameter);

            graphBase.BottomDataTimeLabelCreate(tChart1, ChContext.Parameter.BaseTime, new DateTime(ChContext.Parameter.MonitorSelectRange.Start), new DateTime(ChContext.Parameter.MonitorSelectRange.End));
        }

        /// <summary>
        /// Same as MakeLevelLine but for LinearContext.Data. A null or empty array returns before
        /// anything is drawn, so the chart keeps whatever it showed before.
        /// </summary>
        private void MakeLinearLine()
        {
            if (ActiveGraph == 0)
            {
                this.tsmiFreqWeightingCalc.Available = false;
                this.tsmiDifferentialAndIntegralCalc.Available = false;
            }
            TPoint[] data = ChContext.LinearContext.Data;
            if (data == null || data.Length == 0) return;

            double minYValue = data.Min(X => X.Y);
            double maxYValue = data.Max(X => X.Y) ;

            if (ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                double minValue = double.MaxValue;
                double maxValue = double.MinValue;

                if (GetAutoScaleRange(data, out minValue, out maxValue))
                {
                    minYValue = minValue;
                    maxYValue = maxValue;
                }
            }
            graphBase.GraphAxesXForTime(tChart1, ChContext.Parameter.MonitorSelectRange.Start, ChContext.Parameter.MonitorSelectRange.End, "");
            IAxisRange<IAxisValue> axisRange = graphBase.GetAxisYRange(ChContext, maxYValue, minYValue);
            graphBase.AddLine(tChart1, data, Color.RoyalBlue);
            graphBase.AxisCreateTimeYManual(tChart1, axisRange, ChContext.Parameter);

            graphBase.BottomDataTimeLabelCreate(tChart1, ChContext.Parameter.BaseTime, new DateTime(ChContext.Parameter.MonitorSelectRange.Start), new DateTime(ChContext.Parameter.MonitorSelectRange.End));
        }

        /// <summary>
        /// 확대 함수. FFT 시간 확대
        /// </summary>
        private void ProcZoom()
        {
            // The synchronized peers' contexts plus this control's own, placed last, are read
            // together so that all zoomed graphs load the same new range.
            ChannelContext[] chArray = VenusSynchro.Instance.GetSyncContext(this).Concat(new ChannelContext[] { ChContext }).ToArray();

            // ReadAndCalc invokes this callback after reading. On cancel, the project is restored
            // from the backup and every control rolls back its ranges. Otherwise every control
            // redraws from the newly read data.
            Action<bool> action = (isCancel) =>
            {
                if (isCancel)
                {
                    Core.Instance.Project.Restore();
                    SyncProcZoomCancel();
                    VenusSynchro.Instance.SyncControlRun(this, (c) => c.SyncProcZoomCancel(true));
                }
                else
                {
                    SyncProcZoom();
                    VenusSynchro.Instance.SyncControlRun(this, (c) => c.SyncProcZoom());
                }
            };
            // The backup must come before SyncProcZoomPre changes the ranges, so that Restore on
            // cancel returns to the pre-zoom state.
            Core.Instance.Project.BackUp();
            // This control runs with sync false so that only it raises OnChangeAnalysisRange. The
            // peers run with sync true and skip that event.
            SyncProcZoomPre();
            VenusSynchro.Instance.SyncControlRun(this, (c) => c.SyncProcZoomPre(true));
            DataContextController.ReadAndCalc(chArray, action
                , ReadMask.Analyze | ReadMask.Analyze | ReadMask.Analyze
                , true, false, false);
        }

        /// <summary>
        /// Makes TimeGraphSelectRange the new monitor range, after saving undo state. It returns at
        /// once if the selection already equals the current axis range (m_GraphX_Min/Max).
        /// </summary>
        public void SyncProcZoomPre(bool sync = false)
        {
            if (ChContext.Parameter.TimeGraphSelectRange.Start == m_GraphX_Min && ChContext.Parameter.TimeGraphSelectRange.End == m_GraphX_Max) return;
            if (ChContext.Parameter.TimeGraphSelectRange != null)
                graphBase.GraphAxesXForTime(tChart1, ChContext.Parameter.TimeGraphSelectRange.Start, ChContext.Parameter.TimeGraphSelectRange.End, "");

            // The undo copies are what SyncProcZoomCancel restores if the read is cancelled.
            m_GraphX_MinBackUndo = m_GraphX_MinBack;
            m_GraphX_MaxBackUndo = m_GraphX_MaxBack;

            m_GraphX_MinUndo = m_GraphX_Min;
            m_GraphX_MaxUndo = m_GraphX_Max;

            // Both Back values being zero means no zoom has been recorded yet. Only the first zoom
            // saves the un-zoomed range, so later zooms keep that original range.
            if (m_GraphX_MinBack == 0 && m_GraphX_MaxBack == 0)
            {
                m_GraphX_MinBack = m_GraphX_Min;
                m_GraphX_MaxBack = m_GraphX_Max;
            }

            DateTime dtStart = new DateTime(ChContext.Parameter.TimeGraphSelectRange.Start);
            DateTime dtEnd = new DateTime(ChContext.Parameter.TimeGraphSelectRange.End);
            TimeSpan ts = dtEnd - dtStart;

            // The value returned for one point is used as a minimum span in seconds; it is
            // converted to ticks below.
            double minutes = CommonFunction.GetInstance().PointsToSecondsRange(1, ChContext.Parameter.ToCalcParameter(ChContext.Project), false);
            if (ts.TotalSeconds <= minutes)
            {
                // Widens short selections to the minimum span. For example, with a span of 0.5 s,
                // a 0.2 s selection starting at 10 s ends at 10.5 s.
                dtEnd = dtStart.AddTicks((long)(minutes * 10000000));
            }

            // Clamps to the end of the data and shifts the start back to keep the span. For
            // example, with TotalTicks at 100 s and a span of 0.5 s, a start of 99.8 s becomes
            // 99.5–100 s.
            if (dtEnd.Ticks > ChContext.Parameter.TotalTicks)
            {
                dtEnd = new DateTime(ChContext.Parameter.TotalTicks);
                if (minutes * 10000000 <= ChContext.Parameter.TotalTicks)
                {
                    dtStart = dtEnd.AddSeconds(minutes * -1);
                }
                else
                {
                    // If the whole recording is shorter than the minimum span, the range starts at
                    // tick 0.
                    dtStart = new DateTime();
                }
            }

            if (!sync)
                OnChangeAnalysisRange(dtStart.Ticks, dtEnd.Ticks);

            // The calc range is cleared against the new monitor range, and the cursor is moved to
            // the new start.
            ChContext.Parameter.MonitorSelectRange = new SelectRange(dtStart.Ticks, dtEnd.Ticks);
            ChContext.Parameter.ClearTimeGraphCalcRange(ChContext.Parameter.MonitorSelectRange);
            TPoint cursor = ChContext.Parameter.TimeGraphCursor;
            cursor.X = dtStart.Ticks;
            ChContext.Parameter.TimeGraphCursor = cursor;
            // An existing calc range is replaced by the whole new monitor range and, under FFT
            // analysis, realigned to frame boundaries.
            if (ChContext.Parameter.TimeGraphCalcRange.IsZero == false)
            {
                IsCalc = false;
                this.ChContext.Parameter.TimeGraphCalcRange = this.ChContext.Parameter.MonitorSelectRange;

                if (!this.ChContext.Parameter.GvAnalysis.IsEnabled && this.ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    this.AjustSelectRange();
                else if (this.ChContext.Parameter.GvAnalysis.IsEnabled && this.ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    this.AjustSelectRange();
            }
        }

        /// <summary>
        /// Rolls back SyncProcZoomPre. It restores the Back values and the axis from the undo
        /// fields, then applies the same minimum-span and end-of-data rules. The zoom menu is
        /// disabled when the restored range is no longer than the minimum span.
        /// </summary>
        public void SyncProcZoomCancel(bool sync = false)
        {
            m_GraphX_MinBack = m_GraphX_MinBackUndo;
            m_GraphX_MaxBack = m_GraphX_MaxBackUndo;

            graphBase.GraphAxesXForTime(tChart1, m_GraphX_MinUndo, m_GraphX_MaxUndo, "");

            DateTime dtStart = new DateTime(m_GraphX_MinUndo);
            DateTime dtEnd = new DateTime(m_GraphX_MaxUndo);
            TimeSpan ts = dtEnd - dtStart;

            double minutes = CommonFunction.GetInstance().PointsToSecondsRange(1, ChContext.Parameter.ToCalcParameter(ChContext.Project), false);
            if (ts.TotalSeconds <= minutes)
            {
                tsmiZoom.Enabled = false;
                dtEnd = dtStart.AddSeconds(minutes);
            }
            if (dtEnd.Ticks > ChContext.Parameter.TotalTicks)
            {
                dtEnd = new DateTime(ChContext.Parameter.TotalTicks);
                if (minutes * 10000000 <= ChContext.Parameter.TotalTicks)
                {
                    dtStart = dtEnd.AddSeconds(minutes * -1);
                }
                else
                {
                    dtStart = new DateTime();
                }
            }
            ChContext.Parameter.MonitorSelectRange = new SelectRange(dtStart.Ticks, dtEnd.Ticks);
            TPoint cursor = ChContext.Parameter.TimeGraphCursor;
            cursor.X = dtStart.Ticks;
            ChContext.Parameter.TimeGraphCursor = cursor;

            if (ChContext.Parameter.TimeGraphCalcRange.IsZero == false)
            {
                IsCalc = false;
                this.ChContext.Parameter.TimeGraphCalcRange = this.ChContext.Parameter.MonitorSelectRange;

                if (!this.ChContext.Parameter.GvAnalysis.IsEnabled && this.ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    this.AjustSelectRange();
                else if (this.ChContext.Parameter.GvAnalysis.IsEnabled && this.ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    this.AjustSelectRange();
            }
            // The range-change event is raised after the parameters are updated, and only by the
            // control that started the zoom.
            if (!sync)
                OnChangeAnalysisRange(dtStart.Ticks, dtEnd.Ticks);
        }

        /// <summary>
        /// Runs after a successful read: it redraws, reapplies the selection, and updates menu
        /// states.
        /// </summary>
        public void SyncProcZoom()
        {
            MakeLine();
            tChart1.SetSelectiongRange(ChContext.Parameter.TimeGraphSelectRange);
            // Zoom undo is offered once any first-zoom range has been recorded, meaning at least
            // one Back value is non-zero.
            tsmiZoomUndo.Enabled = m_GraphX_MaxBack == 0
                && m_GraphX_MinBack == 0 ? false : true;

            // Zoom and Calc are both enabled only while a non-zero selection exists.
            tsmiZoom.Enabled = tsmiCalc.Enabled = !ChContext.Parameter.TimeGraphSelectRange.IsZero;
        }

        /// <summary>
        /// Moves the time cursor horizontally while keeping its current Y value. It mirrors the
        /// move to synchronized graphs and stores the position in the parameters.
        /// </summary>
        public void MoveCursorPosition(long pos)
        {
            long nextMovePoint = pos;
            double valueY = tChart1.CursorY;
            tChart1.SetCursorPos(nextMovePoint, valueY, false);
            VenusSynchro.Instance.SyncTimeGraphCursor(this, nextMovePoint, valueY);
            ChContext.Parameter.TimeGraphCursor = new TPoint { X = nextMovePoint, Y = valueY };
        }

        /// <summary>
        /// Applies only under FFT analysis, of either GvAnalysis or Analysis depending on which is
        /// enabled. It runs only when the calc range lies wholly inside the monitor range;
        /// otherwise it returns without changes.
        /// </summary>
        public void AjustSelectRange()
        {
            if ((!this.ChContext.Parameter.GvAnalysis.IsEnabled && this.ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
            || (this.ChContext.Parameter.GvAnalysis.IsEnabled && this.ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT))
            {
                if (this.ChContext.Parameter.TimeGraphCalcRange.Start >= this.ChContext.Parameter.MonitorSelectRange.Start && this.ChContext.Parameter.TimeGraphCalcRange.End <= this.ChContext.Parameter.MonitorSelectRange.End)
                {

                }
                else
                {
                    return;
                }
                
                var calcparam = ChContext.Parameter.ToCalcParameter(ChContext.Project);
                var fftdata = new FFTData(calcparam);
                {
                    // FFTData.AdjustCalcRange returns the frame-aligned calc range. It is stored
                    // in the property and also passed to SetTimeGraphCalcRange.
                    SelectRange selectrange = FFTData.AdjustCalcRange(calcparam, this.ChContext.Parameter.MonitorSelectRange, this.ChContext.Parameter.TimeGraphCalcRange);
                    ChContext.Parameter.TimeGraphCalcRange = selectrange;
                    ChContext.Parameter.SetTimeGraphCalcRange(selectrange);

                    // The chart's selection is temporarily set to the adjusted calc range so that
                    // SelectRange applies it. The user's original selecting range is then put
                    // back.
                    var originalSelectRange = tChart1.SelectingRange;
                    tChart1.SetSelectiongRange(ChContext.Parameter.TimeGraphCalcRange);
                    tChart1.SelectRange();
                    tChart1.SetSelectiongRange(originalSelectRange);
                }
                
            }
        }

        /// <summary>
        /// FFT Analysis에서 확대시 오차가 발생할 수 있으므로 조회된 데이터영역과 일치 시킴.
        /// </summary>
        
        private long GetAjustSelectRangeStart(long ticks)
        {
            // Offset of the given ticks from the monitor start, in seconds. For example,
            // 25,000,000 ticks after the start gives 2.5. A zero offset returns the ticks
            // unchanged.
            double diffSeconds = ((double)(ticks - this.ChContext.Parameter.MonitorSelectRange.Start) / 10000000);
            if (diffSeconds == 0)
            {
                return ticks;
            }
            long diff = 0;
            long frame, frame2;

            // Frame settings come from Analysis unless GvAnalysis is enabled.
            if (!this.ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                // The offset is converted to a frame index with flag true. The position of the
                // frame after it (frame + 1) is then taken, and that result is added directly to
                // the monitor start ticks.
                frame = Functions.ToFFTFrame(
                        this.ChContext.Parameter.SamplingRate
                        , this.ChContext.Parameter.Analysis.FrameLength
                        , this.ChContext.Parameter.Analysis.WindowType
                        , this.ChContext.Parameter.Analysis.OverlapLength
                        , diffSeconds
                        , true);
                diff = Functions.ToFFTSecond(
                        this.ChContext.Parameter.SamplingRate
                        , this.ChContext.Parameter.Analysis.FrameLength
                        , this.ChContext.Parameter.Analysis.WindowType
                        , this.ChContext.Parameter.Analysis.OverlapLength
                        , frame + 1
                        , true,
                        false);
            }
            else
            {
                // Same two-step conversion using the GvAnalysis frame length, window and overlap.
                frame2 = Functions.ToFFTFrame(
                        this.ChContext.Parameter.SamplingRate
                        , this.ChContext.Parameter.GvAnalysis.FrameLength
                        , this.ChContext.Parameter.GvAnalysis.WindowType
                        , this.ChContext.Parameter.GvAnalysis.OverlapLength
                        , diffSeconds
                        , true);
                diff = Functions.ToFFTSecond(
                        this.ChContext.Parameter.SamplingRate
                        , this.ChContext.Parameter.GvAnalysis.FrameLength
                        , this.ChContext.Parameter.GvAnalysis.WindowType
                        , this.ChContext.Parameter.GvAnalysis.OverlapLength
                        , frame2 + 1,
                        true,
                        false);
            }

            return this.ChContext.Parameter.MonitorSelectRange.Start + diff;
        }
        /// <summary>
        /// End counterpart of GetAjustSelectRangeStart. It calls both conversions with flag false
        /// and uses the frame index itself rather than frame + 1. The result is again added to the
        /// monitor start.
        /// </summary>
        private long GetAjustSelectRangeEnd(long ticks)
        {
            double diffSeconds = ((double)(ticks - this.ChContext.Parameter.MonitorSelectRange.Start) / 10000000);
            if (diffSeconds == 0)
            {
                return ticks;
            }

            long diff = 0;
            long frame, frame2;

            if (!this.ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                frame = Functions.ToFFTFrame(
                        this.ChContext.Parameter.SamplingRate
                        , this.ChContext.Parameter.Analysis.FrameLength
                        , this.ChContext.Parameter.Analysis.WindowType
                        , this.ChContext.Parameter.Analysis.OverlapLength
                        , diffSeconds
                        , false);
                diff = Functions.ToFFTSecond(
                        this.ChContext.Parameter.SamplingRate
                        , this.ChContext.Parameter.Analysis.FrameLength
                        , this.ChContext.Parameter.Analysis.WindowType
                        , this.ChContext.Parameter.Analysis.OverlapLength
                        , frame
                        , false,
                        false);
            }
            else
            {
                // Same as the Analysis branch above, but with the GvAnalysis frame settings.
                frame2 = Functions.ToFFTFrame(
                        this.ChContext.Parameter.SamplingRate
                        , this.ChContext.Parameter.GvAnalysis.FrameLength
                        , this.ChContext.Parameter.GvAnalysis.WindowType
                        , this.ChContext.Parameter.GvAnalysis.OverlapLength
                        , diffSeconds
                        , false);
                diff = Functions.ToFFTSecond(
                        this.ChContext.Parameter.SamplingRate
                        , this.ChContext.Parameter.GvAnalysis.FrameLength
                        , this.ChContext.Parameter.GvAnalysis.WindowType
                        , this.ChContext.Parameter.GvAnalysis.OverlapLength
                        , frame2,
                        false,
                        false);
            }

            return this.ChContext.Parameter.MonitorSelectRange.Start + diff;
        }
    
    }
}
