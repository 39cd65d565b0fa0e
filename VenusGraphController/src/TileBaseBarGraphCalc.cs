/*
 * A bar-graph tile whose combo box picks the statistic type shown for a channel's FFT or octave
 * analysis. LoadResource fills the combo from resource lists with its change handler detached,
 * then attaches the handler. When the user changes the selection, the handler writes the new type
 * into the channel parameter and asks DataContextController.ReadAndCalc to recalculate. Its
 * callback then either redraws the graph or restores the previous type and selection. The
 * read-and-draw methods take bar and line points from the channel's FFT or octave calc context,
 * clip them to the X-axis range, and keep the visible X and Y values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VenusCommon;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using System.ComponentModel;
using VenusCommon.Project;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Modules.EventAggregator;

namespace VenusGraphController.UserControllers
{
    public class TileBaseBarGraphCalc : TileBaseBarGraph
    {
        private IContainer components;

        /// <summary>
        /// Fired at the end of every combo change that gets past the DataSource check, including
        /// analysis types that are neither FFT nor OCT.
        /// </summary>
        public IEventItem SelectedIndexChanged { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(TileBaseBarGraphCalc));
            ((ISupportInitialize)(this.pbxCurrent)).BeginInit();
            this.SuspendLayout();
            // 
            // TileBaseBarGraphCalc
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "TileBaseBarGraphCalc";
            ((ISupportInitialize)(this.pbxCurrent)).EndInit();
            this.ResumeLayout(false);
        }

        public TileBaseBarGraphCalc()
        {
            // The combo handler is attached only in LoadResource, so selection changes before that
            // do not trigger a recalculation.
            InitializeComponent();
            cmbCalcType.Visible = true;
            lblAnalysisCharacteristic.Visible = false;
            SelectedIndexChanged = new EventItem();
        }

        private void cmbCalcType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null DataSource means the combo has not been filled yet, so nothing is
            // recalculated.
            if (cmbCalcType.DataSource == null)
                return;

            var type = (ChContext.Parameter).AnalysisOrGvAnalysis.FreqAnalysisType;
            if (type == FreqAnalysisType.FFT)
            {
                // Kept so the cancel path can put back the previous FFT type.
                var statsTypeFFTBk = ChContext.Parameter.StatsTypeFft;
                // SelectedValue is the item's Key, because LoadResource sets ValueMember to "Key";
                // its text is parsed as a CalcTypeFft.
                ChContext.Parameter.StatsTypeFft = cmbCalcType.SelectedValue.ToString()
                    .EnumParse<CalcTypeFft>();

                var func = new Action<bool>((bool isCancel) =>
                                                {
                                                    if (isCancel)
                                                    {
                                                        // The handler is detached while the combo is
                                                        // restored, so setting SelectedValue does not start
                                                        // another recalculation.
                                                        cmbCalcType.SelectedIndexChanged -=
                                                          cmbCalcType_SelectedIndexChanged;
                                                        ChContext.Parameter.StatsTypeFft = statsTypeFFTBk;
                                                        // Selects the item by matching its key, as LoadResource
                                                        // does.
                                                        cmbCalcType.SelectedValue = (int) statsTypeFFTBk;
                                                        cmbCalcType.SelectedIndexChanged
                                                          += cmbCalcType_SelectedIndexChanged;
                                                        return;
                                                    }

                                                    ReadAndDrawFFTGraph();

                                                    // Passes the selected key as text; the OCT branch
                                                    // passes the enum name instead.
                                                    OnChangeCalcType(cmbCalcType.SelectedValue.ToString());               
                                                });

                // Recalculates only this channel with the Calc read mask; func receives whether
                // the run was cancelled.
                DataContextController.ReadAndCalc(new ChannelContext[] { ChContext }, func, ReadMask.Calc, true);
            }
            else if (type == FreqAnalysisType.OCT)
            {
                var statsTypeOct = ChContext.Parameter.StatsTypeOct;
                // Combo positions map one-based onto CalcTypeOct: index 2 gives value 3. In GV
                // mode this is overwritten by the parameter's own conversion.
                ChContext.Parameter.StatsTypeOct = (CalcTypeOct) cmbCalcType.SelectedIndex + 1;
                if (ChContext.Parameter.GvAnalysis.IsEnabled)
                    ChContext.Parameter.StatsTypeOct = ChContext.Parameter
                        .ConvertCalcTypeOctFromGvValue(cmbCalcType.SelectedIndex);

                var func = new Action<bool>((bool isCancel) =>
                {
                    if (isCancel)
                    {
                        // As in the FFT branch, the handler is detached so restoring SelectedIndex
                        // does not re-enter.
                        cmbCalcType.SelectedIndexChanged -=
                          cmbCalcType_SelectedIndexChanged;
                        ChContext.Parameter.StatsTypeOct = statsTypeOct;
                        // Inverse of the one-based mapping, or of the GV mapping in GV mode, as
                        // LoadResource does.
                        cmbCalcType.SelectedIndex = ChContext.Parameter.GvAnalysis.IsEnabled
                            ? ChContext.Parameter.ConvertCalcTypeOctToComboValue(statsTypeOct)
                            : (int)statsTypeOct - 1;
                        cmbCalcType.SelectedIndexChanged
                          += cmbCalcType_SelectedIndexChanged;
                        return;
                    }

                    ReadAndDrawOCTGraph();

                    OnChangeCalcType(ChContext.Parameter.StatsTypeOct.ToString());
                });

                DataContextController.ReadAndCalc(new ChannelContext[] { ChContext }, func, ReadMask.Calc, true);
            }
            SelectedIndexChanged.Fire();
        }

        public override void LoadResource(Parameter parameter)
        {
            base.LoadResource(parameter);

            // Detached while DataSource and SelectedIndex are set, so filling the combo does not
            // trigger a recalculation; it is reattached at the end.
            cmbCalcType.SelectedIndexChanged -= cmbCalcType_SelectedIndexChanged;
            cmbCalcType.ValueMember = "Key";
            cmbCalcType.DisplayMember = "Value";
            var type = ((Template)parameter).AnalysisOrGvAnalysis.FreqAnalysisType;
            switch (type)
            {
                case FreqAnalysisType.OCT:
                    if (!parameter.GvAnalysis.IsEnabled)
                    {
                        // A time rate is passed to the resource list only for a one-minute calc
                        // range; otherwise null is passed.
                        var factor = CommonFunction.GetInstance().IsOneMinuteCalcRange(ChContext) ? Core.Instance.Project.AppSetting.DialogInfo.GetTimeRate() : null;
                        var octRes = ResourceControl.RESOURCE_0612.GetValueList(factor).ToArray();
                        // Entries with blank display text are dropped before binding.
                        octRes = octRes.Where(l => !string.IsNullOrWhiteSpace(l.Value)).ToArray();
                        cmbCalcType.DataSource = octRes;
                        // Inverse of the one-based mapping in the handler: StatsTypeOct 3 selects
                        // index 2.
                        cmbCalcType.SelectedIndex = (int) parameter.StatsTypeOct - 1;
                    }
                    else
                    {
                        var octRes = ResourceControl.RESOURCE_0612_GV.GetValueList(null).ToArray();
                        octRes = octRes.Where(l => !string.IsNullOrWhiteSpace(l.Value)).ToArray();
                        cmbCalcType.DataSource = octRes;
                        cmbCalcType.SelectedIndex = parameter.ConvertCalcTypeOctToComboValue(parameter.StatsTypeOct);
                    }
                    break;
                case FreqAnalysisType.FFT:
                    var fftRes = ResourceControl.Instance.GetValueList(typeof(ResourceControl.RESOURCE_0613.PARAMETER));

                    // Only the first entry with blank text is removed, because the loop breaks
                    // after one removal.
                    for (int i = 0; i < fftRes.Count; i++)
                    {
                        var filter = fftRes[i];
                        if (string.IsNullOrWhiteSpace(filter.Value))
                        {
                            fftRes.Remove(fftRes[i]);
                            break;
                        }
                    }

                    cmbCalcType.DataSource = fftRes.ToArray();
                    // The item is selected by matching its Key against the stored type; if no key
                    // matches, SelectedIndex is left as binding set it.
                    for(int i = 0;i <fftRes.Count;i++)
                    {
                        if (fftRes[i].Key == (int)parameter.StatsTypeFft)
                        {
                            cmbCalcType.SelectedIndex = i;
                            break;
                        }
                    }
                    break;
            }
            // An empty list forces no selection.
            if (cmbCalcType.Items.Count < 1)
                cmbCalcType.SelectedIndex = -1;

            cmbCalcType.SelectedIndexChanged += cmbCalcType_SelectedIndexChanged;
        }

        protected override void MakeFFTGraph(long startTick, long endTick)
        {
            // The range is stored before redrawing, because the redraw reads from the channel
            // context.
            ChContext.Parameter.TimeGraphCalcRange = new SelectRange(startTick, endTick);

            ReadAndDrawFFTGraph();

            DrawFrameNo(startTick, endTick);
        }

        protected override void ReadAndDrawFFTGraph()
        {
            // The bar points feed the overall bar; the line points are the spectrum.
            PointOA = ChContext.FreqFFTCalcContext.Bar;
            PointFreq = ChContext.FreqFFTCalcContext.Line;

            double maxX = 0f;
            double minX = 0f;
            // Max and Min throw InvalidOperationException when the line has no points.
            m_GraphBase.GetFFTAxisXRange(ChContext.Parameter.Axis.FreqFFTRange,
                                            PointFreq,
                                            ChContext.Parameter.Axis.FreqAxisXMax.SafeNanValue(PointFreq.Max(x => x.X)),
                                            ChContext.Parameter.Axis.FreqAxisXMin.SafeNanValue(PointFreq.Min(x => x.X)), ref maxX, ref minX);
            // With log display, the X values are remapped: linear bin frequencies i × resolution
            // are listed, and those inside [lower, upper] are counted. For example, sampling 48000
            // with frame length 4096 gives a resolution of about 11.72 Hz.
            if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
            {
                double lower = ChContext.Parameter.Axis.FreqAxisXMin.SafeNanValue(0f);
                double upper = ChContext.Parameter.Axis.FreqAxisXMax.SafeNanValue(ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                double resolution = ((double)ChContext.Parameter.SamplingRate / (double)ChContext.Parameter.AnalysisOrGvAnalysis.FrameLength);
                var monoFreq = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                    .Select(i => new { p = i, h = i * resolution })
                    .Where(a => lower <= a.h && a.h <= upper).Select(a => a.h);
                // The count of bins in range plus one is passed to LogConverter as the line count.
                var lineCount=monoFreq.Count()+1;
                // Points outside [lower, upper] keep their log X but get a NaN Y, so they drop out
                // of the visible arrays below.
                PointFreq = PointFreq.Select(p => new { p = p, isIn = (lower <= p.X && p.X <= upper) }).Select(a => new { a, x = LogConverter.ToLogHz(a.p.X, lower, upper, lineCount, resolution) })
                    .Select(a => new  VenusCore.Gears.Calculations.Actions.FPoint(a.x, a.a.isIn ? a.a.p.Y : Double.NaN)).ToArray();
                // The axis limits go through the same mapping, so the filter below compares log
                // positions with log positions.
                minX = LogConverter.ToLogHz(minX, lower, upper, lineCount, resolution);
                maxX = LogConverter.ToLogHz(maxX, lower, upper, lineCount, resolution);
            }
            // Only points inside the axis range with a real Y go into PointFreqX and PointFreqY,
            // but DrawFFTGraph receives the full line.
            FPoint[] p1 = PointFreq.Where(x => minX <= x.X && x.X <= maxX).Where(x => !double.IsNaN(x.Y)).ToArray();

            PointFreqX = p1.Select(x => x.X).ToArray();
            PointFreqY = p1.Select(x => x.Y).ToArray();
            DrawFFTGraph(PointOA, PointFreq, maxX, minX);
            CursorPositionFromResourceFFT();
        }

        protected override void MakeOCTGraph(long startTick, long endTick)
        {
            // The range is clamped to [0, TotalTicks]: -50 to TotalTicks+10 becomes 0 to
            // TotalTicks.
            var start = startTick < 0 ? 0 : startTick;
            var end = endTick > ChContext.Parameter.TotalTicks ? ChContext.Parameter.TotalTicks : endTick;
            ChContext.Parameter.TimeGraphCalcRange = new SelectRange(start, end);

            ReadAndDrawOCTGraph();

            // Frame numbers are only shown for FFT analysis.
            m_FrameNoBox.Visible = false;
        }

        protected override void ReadAndDrawOCTGraph()
        {
            PointOA = ChContext.FreqOctCalcContext.Bar;
            PointFreq = ChContext.FreqOctCalcContext.Line;
            int rltLowerByte = 0;
            int rltUpperByte = 0;
            double maxX = 0f;
            double minX = 0f;

            // This sets maxX and minX; the two band byte outputs are not used afterwards.
            m_GraphBase.GetOCTAxisXRange(ChContext.Parameter.Axis.FreqOCTRange,
                ChContext.Parameter.AnalysisOrGvAnalysis.BandWidth,
                PointFreq,
                ref maxX,
                ref minX,
                ref rltLowerByte,
                ref rltUpperByte);
            var p1 = PointFreq.Where(x => minX <= x.X && x.X <= maxX).ToArray();
            PointFreqX = p1.Select(x => x.X).ToArray();
            PointFreqY = p1.Select(x => x.Y).ToArray();

            // A zero calc range clears the graph instead of drawing it.
            var isCalcRangeExist = !ChContext.Parameter.TimeGraphCalcRange.IsZero;
            if (isCalcRangeExist)
            {
                DrawOCTGraph(PointOA, PointFreq);
                CursorPositionFromResourceOCT();
            }
            else
            {
                ClearFreqGraph();
            }
        }

        public override void DrawFrameNo(long startTick, long endTick)
        {
            // Only FFT analysis has frames to report.
            if (ChContext == null || ChContext.Parameter.AnalysisOrGvAnalysis.FreqAnalysisType != FreqAnalysisType.FFT)
                return;

            SelectRange monitorRangeWithoutOverLap = Functions.AdjustAnalyzeRange(
                ChContext.Parameter.SamplingRate,
                ChContext.Parameter.AnalysisOrGvAnalysis.FrameLength,
                ChContext.Parameter.AnalysisOrGvAnalysis.OverlapLength,
                ChContext.Parameter.AnalysisOrGvAnalysis.WindowType,
                ChContext.Parameter.MonitorSelectRange, ChContext.Parameter.MonitorSelectRange);
            long maxFrameNum = Functions.GetFrameNum(
                ChContext.Parameter.AnalysisOrGvAnalysis.FrameLength,
                ChContext.Parameter.AnalysisOrGvAnalysis.OverlapLength,
                ChContext.Parameter.SamplingRate,
                ChContext.Parameter.AnalysisOrGvAnalysis.WindowType,
                ChContext.Parameter.MonitorSelectRange, -1, -1);

            // The start frame index is measured from the start of the analysis range, and the end
            // index is measured back from the range's end.
            long startFrameNo = Functions.GetFrameIndex(ChContext.Parameter.SamplingRate,
                ChContext.Parameter.AnalysisOrGvAnalysis.FrameLength,
                ChContext.Parameter.AnalysisOrGvAnalysis.OverlapLength,
                startTick - monitorRangeWithoutOverLap.Start, true);
            long endFrameNo = Functions.GetFrameIndex(ChContext.Parameter.SamplingRate,
                ChContext.Parameter.AnalysisOrGvAnalysis.FrameLength,
                ChContext.Parameter.AnalysisOrGvAnalysis.OverlapLength,
                monitorRangeWithoutOverLap.End - endTick, true);

            endFrameNo = endFrameNo > maxFrameNum ? maxFrameNum : endFrameNo;

            // Converts the zero-based start index to a one-based number and clamps it to [1,
            // maxFrameNum].
            startFrameNo = startFrameNo + 1;
            startFrameNo = Math.Min(maxFrameNum, Math.Max(1, startFrameNo));

            // Turns the count from the end into a frame number from the start: with 100 frames and
            // an end index of 10, this gives 90, clamped to [1, 100].
            endFrameNo = maxFrameNum - endFrameNo;
            endFrameNo = Math.Min(maxFrameNum, Math.Max(1, endFrameNo));

            // Shown as "start/total - end/total", for example "3/100 - 90/100".
            m_FrameNoBox.Message = startFrameNo.ToString() + "/" + maxFrameNum.ToString()
                + " - " + endFrameNo.ToString() + "/" + maxFrameNum.ToString();
            m_FrameNoBox.Visible = true;
        }

        protected override void CalcPOARange()
        {
            // The overall bar is only redrawn when POA is enabled.
            if (!ChContext.Parameter.AnalysisOrGvAnalysis.IsPOA)
                return;

            switch (ChContext.Parameter.AnalysisOrGvAnalysis.FreqAnalysisType)
            {
                case FreqAnalysisType.FFT:

                    PointOA = ChContext.FreqFFTCalcContext.Bar;
                    // The bar is drawn from the current left-axis minimum, so it lines up with the
                    // scale already shown.
                    m_GraphBase.DrawOAGraph(tChart,
                        ChContext.FreqFFTCalcContext.Bar,
                        this.tChart.Axes.Left.Minimum,
                        GRAPH_NAME_AP,
                        GRAPH_NAME_POA,
                        ChContext.Parameter.AnalysisOrGvAnalysis.IsPOA);
                    break;

                case FreqAnalysisType.OCT:

                    PointOA = ChContext.FreqOctCalcContext.Bar;
                    m_GraphBase.DrawOAGraph(tChart,
                        ChContext.FreqOctCalcContext.Bar,
                        tChart.Axes.Left.Minimum,
                        GRAPH_NAME_AP,
                        GRAPH_NAME_POA,
                        ChContext.Parameter.AnalysisOrGvAnalysis.IsPOA);
                    break;
            }
        }
    }
}
