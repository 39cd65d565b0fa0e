/*
 * Keeps one channel's tile graph in step with the other channels and raises the tile's events to
 * its host. Each Sync method receives a range, cursor or marker stated against the sender's base
 * time. It converts that value through VenusSynchro into this channel's ChContext.Parameter, then
 * updates tChart1 and listCtrl to match. Where a time-graph calculation range is active, the sync
 * methods rewrite it and call AjustSelectRange for octave analysis. The GV analysis settings
 * replace the normal analysis settings whenever GvAnalysis.IsEnabled is set. The rest of the class
 * is thin properties and null-checked event raisers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCommon.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusGraphController.Controllers;
using VenusCore.Gears.Calculations.Actions;
using Infragistics.Win.UltraWinTabControl;

namespace VenusGraphController.UserControllers
{
    public partial class TileBaseLineBarGraph : UserControl, ISyncTimeGraphControl, ISyncGraphControl
    {
        /// <summary>
        /// Moves the monitor selection to a range sent by another channel and keeps any active
        /// calculation range on the same span.
        /// </summary>
        public void SyncMonitorSelectRange(long start, long end, DateTime baseTime)
        {
            // The range comes from VenusSynchro, which is given this channel's base time, the
            // sender's base time and the raw start and end.
            SelectRange r = VenusSynchro.Instance.GetAbsorbIRange(ChContext.Parameter.BaseTime, baseTime, start, end);
            ChContext.Parameter.MonitorSelectRange = new SelectRange(r.Start, r.End);
            // ClearTimeGraphCalcRange runs before the IsZero test below, so only a calculation
            // range that is still non-zero after this call gets rewritten.
            ChContext.Parameter.ClearTimeGraphCalcRange(ChContext.Parameter.MonitorSelectRange);
            
            if (!ChContext.Parameter.TimeGraphCalcRange.IsZero)
            {
                ChContext.Parameter.TimeGraphCalcRange = new SelectRange(r.Start, r.End);
                // The octave check reads GvAnalysis when GV analysis is enabled and Analysis
                // otherwise, so the range is realigned only when the active analysis is OCT.
                if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        AjustSelectRange();
                    }
                }
                else
                {
                    if (((VenusCore.Gears.Parameters.Template)ChContext.Parameter).GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        AjustSelectRange();
                    }
                }
            }
            
        }

        /// <summary>
        /// Places the time-graph cursor at a position sent by another channel. X is converted to
        /// this channel's base time. Y is clamped to the visible frequency axis in spectrogram
        /// mode.
        /// </summary>
        public void SyncTimeGraphCursor(long xValue, double yValue, DateTime baseTime)
        {
            SelectRange r = VenusSynchro.Instance.GetAbsorbIRange(ChContext.Parameter.BaseTime, baseTime, xValue, xValue);

            double tchartYValue = yValue;
            if (ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
            {
                // In spectrogram mode the left-axis limits bound the cursor. With a log frequency
                // axis they are first turned back into linear Hz by ToLinHz, so they can be
                // compared with the linear yValue.
                var minY = tChart1.Axes.Left.Minimum;
                var maxY = tChart1.Axes.Left.Maximum;
                if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                {
                    minY = ToLinHz(minY);
                    maxY = ToLinHz(maxY);
                }
                // Clamps Y into the axis range. For example, with an axis of 0 to 20000 a yValue
                // of 25000 becomes 20000, and -5 becomes 0.
                tchartYValue = yValue < minY ? minY : yValue;
                tchartYValue = tchartYValue > maxY ? maxY : tchartYValue;
            }

            var currentY = tchartYValue;

            // On a log frequency axis the chart needs a log-mapped Y, so the clamped linear value
            // is converted below. The linear value is still what gets stored in TimeGraphCursor.
            if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay && ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
            {
                // A NaN axis limit falls back to 0 for the lower bound and to SamplingRate /
                // GetRatio(SamplingRate) for the upper bound.
                var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                // Frequency step per bin. For example, 48000 Hz sampling with a FrameLength of
                // 1024 gives 46.875 Hz.
                var resolution = ChContext.Parameter.SamplingRate / (double)ChContext.Parameter.Analysis.FrameLength;
                // Lists the bin frequencies i * resolution for i below (SamplingRate / ratio) /
                // resolution, keeping those inside [lower, upper]. If that limit came to 24000
                // with the 46.875 Hz step, the range holds 512 bins (0 to 23953.125 Hz), and all
                // of them pass with bounds of 0 to 24000.
                var linFreq = from i in Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                              select new { i = i, h = i * resolution } into a
                              where lower <= a.h && a.h <= upper
                              select a.h;

                // The bin count plus one is passed to ToLogHz along with the bounds and step. In
                // the example above that is 513.
                var sectrogramCount = linFreq.Count() + 1;
                currentY = LogConverter.ToLogHz(currentY, lower, upper, sectrogramCount, resolution);
            }

            tChart1.SetCursorPos(r.Start, currentY, false);

            // The comparison must run before TimeGraphCursor is overwritten, so the cursor tab is
            // raised only when the X position actually moved.
            if (ChContext.Parameter.TimeGraphCursor.X != r.Start)
            {
                listCtrl.BringToFrontTab(TABKEY.CURSOR);
            }
            ChContext.Parameter.TimeGraphCursor = new TPoint() { X = r.Start, Y = tchartYValue };            
        }
        /// <summary>
        /// Same as SyncTimeGraphCursor, except that the spectrogram test and FrameLength come from
        /// GvAnalysis instead of Analysis.
        /// </summary>
        public void SyncTimeGraphCursorGv(long xValue, double yValue, DateTime baseTime)
        {
            SelectRange r = VenusSynchro.Instance.GetAbsorbIRange(ChContext.Parameter.BaseTime, baseTime, xValue, xValue);

            double tchartYValue = yValue;
            if (ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
            {
                var minY = tChart1.Axes.Left.Minimum;
                var maxY = tChart1.Axes.Left.Maximum;
                if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                {
                    minY = ToLinHz(minY);
                    maxY = ToLinHz(maxY);
                }
                tchartYValue = yValue < minY ? minY : yValue;
                tchartYValue = tchartYValue > maxY ? maxY : tchartYValue;
            }

            var currentY = tchartYValue;

            if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay && ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
            {
                var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                var resolution = ChContext.Parameter.SamplingRate / (double)ChContext.Parameter.GvAnalysis.FrameLength;
                var linFreq = from i in Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                              select new { i = i, h = i * resolution } into a
                              where lower <= a.h && a.h <= upper
                              select a.h;

                var sectrogramCount = linFreq.Count() + 1;
                currentY = LogConverter.ToLogHz(currentY, lower, upper, sectrogramCount, resolution);
            }
            
            tChart1.SetCursorPos(r.Start, currentY, false);

            if (ChContext.Parameter.TimeGraphCursor.X != r.Start)
            {
                listCtrl.BringToFrontTab(TABKEY.CURSOR);
            }
            ChContext.Parameter.TimeGraphCursor = new TPoint() { X = r.Start, Y = tchartYValue };
        }

        /// <summary>
        /// Applies a selection sent by another channel to the chart and to TimeGraphSelectRange.
        /// </summary>
        public void SyncSelectionRange(long start, long end, DateTime baseTime)
        {
            SelectRange r = VenusSynchro.Instance.GetAbsorbIRange(ChContext.Parameter.BaseTime, baseTime, start, end);
            tChart1.SetSelectiongRange(new SelectRange(r.Start, r.End));
            ChContext.Parameter.TimeGraphSelectRange = new SelectRange(r.Start, r.End);
            // The range time is set from the chart's SelectingRange after the chart has taken the
            // new range, not from r directly.
            SetRangeTime(tChart1.SelectingRange.Start, tChart1.SelectingRange.End);
        }

        /// <summary>
        /// Recomputes the monitor ranges when the set of synchronized channels changes.
        /// prmStartTicks and prmEndTicks are relative to the sender's baseTime. On a first sync,
        /// only the intersection range is stored.
        /// </summary>
        public void SyncIntersectionRange(long prmStartTicks, long prmEndTicks, DateTime baseTime, bool isFirstSync)
        {
            // Counts every channel in the project with IsSync set, this one included.
            var loadedcount = VenusCommon.Core.Instance.Project.ChContexts.Count(x => x.Parameter.IsSync);
            var r = VenusSynchro.Instance.GetConversionIRange(ChContext.Parameter.BaseTime, baseTime, prmStartTicks, prmEndTicks);
            var start = r.Start;
            var end = r.End;

            // A channel that is not synchronized, or a sync group of fewer than two channels,
            // falls back to its own full MonitorMaximumRange. Subtracting BaseTime.Ticks makes
            // those bounds relative to this channel's base time, matching the converted range.
            if (!ChContext.Parameter.IsSync || loadedcount < 2)
            {
                var range = ChContext.Parameter.MonitorMaximumRange;
                start = range.Start - ChContext.Parameter.BaseTime.Ticks;
                var range2 = ChContext.Parameter.MonitorMaximumRange;
                end = range2.End - ChContext.Parameter.BaseTime.Ticks;
            }

            var ri = VenusSynchro.Instance.GetIRangeFromTicks(
                ChContext.Parameter.BaseTime, 
                start,
                end);
            var range3 = ChContext.Parameter.MonitorSelectRange;
            // Snapshot of the selection before it may change, used for isChanged below.
            var oldrange = new SelectRange(range3.Start, ChContext.Parameter.MonitorSelectRange.End);

            // Only a later sync moves the display and selection ranges and puts the cursor X at
            // the new start. A first sync leaves the user's current view alone.
            if (!isFirstSync)
            {
                ChContext.Parameter.MonitorDisplayRange = new SelectRange(start, end);
                ChContext.Parameter.MonitorSelectRange = new SelectRange(start, end);
                ChContext.Parameter.ClearTimeGraphCalcRange(ChContext.Parameter.MonitorSelectRange);
                
                // The cursor is read, changed and assigned back through the TimeGraphCursor setter
                // instead of being edited in place.
                var curr = ChContext.Parameter.TimeGraphCursor;
                curr.X = start;
                ChContext.Parameter.TimeGraphCursor = curr;
            }
            // The intersection range is stored on every call, first sync or not.
            ChContext.Parameter.MonitorIntersectionRange = ri;
            
            var isChanged = oldrange != ChContext.Parameter.MonitorSelectRange;

            var loadedCount
                = VenusCommon.Core.Instance.Project.ChContexts
                .Where(c => c.IsLoaded).Count();

            // For a synchronized channel on its first sync, the method stops here, so its
            // calculation range is left unchanged.
            if (ChContext.Parameter.IsSync)
            {
                if (isFirstSync)
                {
                    return;
                }
            }

            var isCalc = !ChContext.Parameter.TimeGraphCalcRange.IsZero;

            // A non-zero calculation range follows the new monitor selection and is realigned for
            // octave analysis, using the same GV-or-normal rule as SyncMonitorSelectRange.
            if (isCalc)
            {
                ChContext.Parameter.TimeGraphCalcRange = ChContext.Parameter.MonitorSelectRange;
                if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        AjustSelectRange();
                    }
                }
                else
                {
                    if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        AjustSelectRange();
                    }
                }
            }
        }

        /// <summary>
        /// Copies a marker from another channel into this one, converting its range from the
        /// sender's base time.
        /// </summary>
        public void SyncUserMarker(VenusCore.Gears.Parameters.Marker marker, bool isLeftSide, DateTime basetime)
        {
            // Works on a clone, so the range conversion below does not change the sender's marker
            // object.
            var clone = (Marker)marker.Clone();

            var r = VenusSynchro.Instance.GetConversionIRange(ChContext.Parameter.BaseTime, basetime, clone.SelectRange.Start, clone.SelectRange.End);
            clone.SelectRange = r;

            // The marker is added to Markers and to the marker grid only when the chart accepts
            // the comment. The marker tab is brought forward either way.
            if (tChart1.AddComment(clone, isLeftSide, true))
            {
                ChContext.Parameter.Markers.Add(clone);
                listCtrl.AddMarkerGridData(clone);
            }
            PropertyChangedEventHandler l_propertyChanged = null;
            l_propertyChanged = (o, a) =>
            {
                if (a.PropertyName == "SelectRange")
                {
                }
            };
            marker.PropertyChanged += l_propertyChanged;

            listCtrl.BringToFrontTab(TABKEY.MARKER);
        }

        public ChannelContext ChContext { get; set; }
        public Guid UniqueID { get; set; }
        /// <summary>
        /// Reports false when no channel context is attached; otherwise it reflects the parameter's
        /// IsSync flag.
        /// </summary>
        public bool IsSync
        {
            get
            {
                if (ChContext == null) return false;
                return ChContext.Parameter.IsSync;
            }
        }

        /// <summary>
        /// The cursor X label's value as trimmed text.
        /// </summary>
        public string CurrentCursorX
        {
            get
            {
                return lblCurrentX.Value.ToString().Trim();
            }
        }
        public bool IsVisibleDockManager 
        { 
            get
            {
                return this. ultraDockManager1.Visible;
            }
            set
            {
                this.ultraDockManager1.Visible = value; 
            }
        }

        /// <summary>
        /// Records the small-size flag. In small size, when both the up and down graphs are
        /// checked, only the up graph stays checked.
        /// </summary>
        public void SetGraphSize(bool graphsize)
        {
            m_GraphSizeSmall = graphsize;
            if (m_GraphSizeSmall == true && this.chkDownGraph.Checked == true && this.chkUpGraph.Checked == true)
            {
                this.chkDownGraph.Checked = false;
                this.chkUpGraph.Checked = true;
            }
        }

        /// <summary>
        /// Switches between the large and small layouts. false hides the control panel, marks the
        /// chart and the calc and cursor views as small, and collapses column 1 of the table layout
        /// to zero width.
        /// </summary>
        public void ChangeVisibleLargeGraph(bool value)
        {
            this.panelControl.Visible = value;
            this.tChart1.IsSmallSize = !value;
            this.tileBaseBarGraphCalc.IsSmallSize = !value;
            this.tileBaseBarGraphCursor.IsSmallSize = !value;

            if (value == false)
            {
                this.tableLayoutPanel1.ColumnStyles[1].Width = 0;
            }
            else
            {
                // When made visible, column 1 is restored to width 41 only if _HaspInfo.IsHaspKey
                // is true; otherwise its width is left as it is.
                if (_HaspInfo.IsHaspKey == true)
                {
                    this.tableLayoutPanel1.ColumnStyles[1].Width = 41;
                }
            }
            // The X-axis labels are shown or hidden along with the large layout.
            graphBase.VisibleAxesXLabel(tChart1,value);
        }

        #region Events

        public event EventHandler<ChangeCursorPositionEventArgs> ChangeCursorPosition;

        public event EventHandler<ChangeAnalysisRangeEventArgs> ChangeAnalysisRange;

        /// <summary>
        /// Carries the start and end of a cursor-position change. Both values are set once in the
        /// constructor.
        /// </summary>
        public class ChangeCursorPositionEventArgs : EventArgs
        {
            public long Start { get; private set; }
            public long End { get; private set; }
            public ChangeCursorPositionEventArgs(long start, long end) { Start = start; End = end; }
        }

        /// <summary>
        /// Carries the start and end of an analysis-range change. Both values are set once in the
        /// constructor.
        /// </summary>
        public class ChangeAnalysisRangeEventArgs : EventArgs
        {
            public long Start { get; private set; }
            public long End { get; private set; }
            public ChangeAnalysisRangeEventArgs(long start, long end) { Start = start; End = end; }
        }

        public delegate void ChangeMarkerModeEventHandler(bool mode);
        public event ChangeMarkerModeEventHandler ChangeMarkerMode;
        /// <summary>
        /// Each On... raiser below does nothing when no handler is attached.
        /// </summary>
        public void OnChangeMarkerMode(bool mode)
        {
            if (ChangeMarkerMode != null)
            {
                ChangeMarkerMode(mode);
            }
        }

        public delegate void ChangeActiveGraphEventHandler(VenusCore.Gears.Contexts.ChannelContext chcontext, int index, bool isOnChart);
        public event ChangeActiveGraphEventHandler ChangeActiveGraph;
        public void OnChangeActiveGraph(VenusCore.Gears.Contexts.ChannelContext chcontext, int index, bool isOnChart)
        {
            if (ChangeActiveGraph != null)
            {
                ChangeActiveGraph(chcontext, index, isOnChart);
            }
        }

        public delegate void menuGraphClickEventHandler(object sender, System.Collections.ArrayList param);
        public event menuGraphClickEventHandler menuGraphClick;
        /// <summary>
        /// Passes the caller's sender and ArrayList on to subscribers unchanged.
        /// </summary>
        public void OnmenuGraphClick(object sender, System.Collections.ArrayList param)
        {
            if (menuGraphClick != null)
            {
                menuGraphClick(sender, param);
            }
        }

        public event Action DuplicateGraph;
        /// <summary>
        /// Private, so only this class can raise DuplicateGraph.
        /// </summary>
        private void OnDuplicateGraph()
        {
            if (DuplicateGraph == null) return;
            DuplicateGraph();
        }


        public delegate void menuGraphEnableChangeEventHandler(object sender);
        public event menuGraphEnableChangeEventHandler menuGraphEnableChange;
        public void OnmenuGraphEnableChange(object sender)
        {
            if (menuGraphEnableChange != null)
            {
                menuGraphEnableChange(sender);
            }
        }
        

        public delegate void ChangePoaRangeEventHandler(object sender, double min, double max);

        public event ChangePoaRangeEventHandler ChangePoaRange;
        public void OnChangePoaRangeEventHandler(object sender, double min, double max)
        {
            if (ChangePoaRange == null) return;
            ChangePoaRange(sender, min, max);
        }

        public delegate void ProjectLoadEndEventHandler(object sender);
        public event ProjectLoadEndEventHandler ProjectLoadEnd;
        /// <summary>
        /// Always reports this control as the sender.
        /// </summary>
        public void OnProjectLoadEnd()
        {
            if (ProjectLoadEnd != null)
            {
                ProjectLoadEnd(this);
            }
        }

        #endregion

        public bool IsSpectrogram
        {
            get { return m_isSpectrogram; }
            set { m_isSpectrogram = value; }
        }

        /// <summary>
        /// Selects which list grid and tab match the given mode, then stores the mode. The getter
        /// returns the stored value.
        /// </summary>
        public int ActiveGrid
        {
            get 
            {
                return activeGrid;
            }
            set 
            {
                switch (value)
                {
                    // 0 clears the active grid. 1 picks the time grid for Level or Wave analysis
                    // and the frequency grid for any other type, reading GvAnalysis when GV
                    // analysis is enabled.
                    case 0:
                        this.listCtrl.ChangeActiveGrid(GRIDKEY.NONE);
                        break;
                    case 1:
                        if (ChContext.Parameter.GvAnalysis.IsEnabled == false)
                        {
                            if ((ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Level || ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave))
                            {
                                this.listCtrl.ChangeActiveGrid(GRIDKEY.TIME);
                            }
                            else
                            {
                                this.listCtrl.ChangeActiveGrid(GRIDKEY.FREQ);
                            }
                        }
                        else
                        {
                            if ((ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level || ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave) || ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level)
                            {
                                this.listCtrl.ChangeActiveGrid(GRIDKEY.TIME);
                            }
                            else
                            {
                                this.listCtrl.ChangeActiveGrid(GRIDKEY.FREQ);
                            }
                        }
                        break;
                    // Modes 2 and 3 both use the frequency grid. The second switch then raises the
                    // cursor tab for 2 and the calc tab for 3.
                    case 2:
                        this.listCtrl.ChangeActiveGrid(GRIDKEY.FREQ);
                        break;
                    case 3:
                        this.listCtrl.ChangeActiveGrid(GRIDKEY.FREQ);
                        break;
                }
                switch (value)
                {
                    case 2:
                        this.listCtrl.BringToFrontTab(TABKEY.CURSOR);
                        break;
                    case 3:
                        this.listCtrl.BringToFrontTab(TABKEY.CALC);
                        break;
                }
                // The value is stored even when it matches no case, such as 4, in which case
                // neither the grid nor the tab changes.
                activeGrid = value;
            
            }
        }
        public bool IsCalc { get; set; }
        public bool IsProjectLoading { get; set; }
    }
}
