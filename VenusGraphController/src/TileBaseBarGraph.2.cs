/*
 * Plots one channel's frequency data in a TeeChart control, either as an FFT spectrum or as octave
 * bars. Next to the spectrum are summary bars on a custom axis, a dashed cursor line, a draggable
 * translucent POA band and a header row of cursor readouts. MakeGraph binds a ChannelContext,
 * subscribes to its parameter events and calls the virtual MakeFFTGraph or MakeOCTGraph, after
 * which DrawFFTGraph or DrawOCTGraph builds axes and series and RefPOARange restores the band from
 * the stored range. Mouse and arrow-key handlers move the cursor or band, write the result into
 * the channel parameters and raise the sync events; the parameters' PropertyChanged flows back
 * through SyncCursor and ProcSelectionRangeConvert, and SetCursorValue's equality check ends that
 * round trip. IsLoaded (a context plus PointFreq and PointOA) gates most handlers; a negative
 * cursor value means a summary bar, otherwise it is a bottom-axis position for FFT and a band
 * index for octave data.
 */
#define TRACE

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using VenusGraphController.Controllers;
using VenusCore.FileReader;
using System.Diagnostics;
using VenusCore.Gears;
using VenusCore.Gears.Parameters;
using VenusCommon.Project;
using VenusCommon;
using VenusCore.Gears.Contexts;
using System.ComponentModel;
using VenusCommon.Controllers;
using VenusCore.Gears.Calculations.Actions;
using Drameza.CalculationModule.BandFilters;
using VenusCore.Gears.Calibrator;
using Haskellable.Code.Monads.Maybe;

namespace VenusGraphController.UserControllers {
    public partial class TileBaseBarGraph : UserControl {
        #region メンバ変数
        /// <summary>
        /// Title prefix of the frequency bars: OctBandColorChange counts every series whose Title
        /// starts with it as bar n, in series order, and looks each one up again as GRAPH_NAME_FREQ
        /// + "_" + n, so the drawing helper must title the bars in exactly that pattern.
        /// </summary>
        public readonly string GRAPH_NAME_FREQ = "GRAPH_FREQ";
        /// <summary>
        /// Series names handed to DrawOAGraph for the two summary bars drawn left of the spectrum.
        /// </summary>
        public readonly string GRAPH_NAME_AP = "GRAPH_AP";
        public readonly string GRAPH_NAME_POA = "GRAPH_POA";

        /// <summary>
        /// Icon loader for the overlay, weighting, integral-differential and "current" icons; the
        /// overlay icons are fetched anew on every chart draw and disposed after drawing.
        /// </summary>
        protected XMLFileRead m_xml = new XMLFileRead();
        /// <summary>
        /// Chart helper that builds axes, series and the band; its AP_XVALUE_CENTER and
        /// POA_XVALUE_CENTER are the cursor positions of the two summary bars and are compared with
        /// == throughout, so a cursor value meant for a bar must equal one of them exactly.
        /// </summary>
        protected graphBase m_GraphBase = new graphBase();
        /// <summary>
        /// Backing field of IsSmallSize; while true the click, drag, icon and frame-number paths
        /// return early and the header row is hidden.
        /// </summary>
        private bool isSmallSize = false;
        /// <summary>
        /// Counts Left/Right KeyDown events since the last KeyUp, so keyboard auto-repeat raises
        /// it; tChart_KeyDown switches to a 10-point step when it reaches 10 and to 100 at 20, and
        /// only a count of 1 lets the cursor wrap onto a summary bar.
        /// </summary>
        private int mCursorIncrement = 1;
        /// <summary>
        /// Points moved per arrow press, derived from mCursorIncrement and reset to 1 on KeyUp.
        /// </summary>
        private int mCursorAddIncrement = 1;
        /// <summary>
        /// Backing field of CursorValue: a bottom-axis position for FFT, a band index for octave
        /// data, or a negative summary-bar position.
        /// </summary>
        private double m_CursorValue = 0;
        /// <summary>
        /// Pixel of the last MouseDown, Point.Empty while no button is down; IsShouldMove measures
        /// drag distance from it and a newly drawn band is anchored at its X.
        /// </summary>
        private Point ClickedPoint = Point.Empty;

        /// <summary>
        /// Copied from VenusSettingData.IsJapanease once, at construction.
        /// </summary>
        protected bool m_IsJapanese;
        private UserControl MyParennt;
        /// <summary>
        /// State of the frame-number box that PosSetFrameNo draws after each chart draw;
        /// MakeFrameNoBox creates it hidden and ClearFreqGraph hides it again.
        /// </summary>
        protected FrameNoBox m_FrameNoBox;
        /// <summary>
        /// Readout tooltips: the Y one shows the value formatted with CONVERT_TYPE.Tool, the X one
        /// the frequency in Hz; both are disposed in Dispose.
        /// </summary>
        protected ToolTip ToolTipCursorY;
        protected ToolTip ToolTipCursorX;
        /// <summary>
        /// POA selection band. For FFT its Start and End are bottom-axis positions; for octave data
        /// they are fractional band indices while the user drags, and ProcSelectionRangeConvert
        /// then resets the band to 0..0 and shows the selection as bar colors. Start equal to End
        /// means no band.
        /// </summary>
        protected Steema.TeeChart.Tools.ColorBand POARangeColorBand;
        /// <summary>
        /// Snapped axis position under the pointer at the previous MouseMove of a whole-band drag;
        /// each move shifts the band by the difference from it.
        /// </summary>
        private double SelectedMousePosCurrent;
        /// <summary>
        /// Set when a press lands inside the band or an edge line is dragged; while set RefPOARange
        /// leaves the band alone, Line_EndDragLine acts only when it is set, and MouseUp clears it.
        /// </summary>
        private bool m_isColorBandDragging;
        protected double dStartSec;
        protected SelectRange srSelectRange;
        /// <summary>
        /// Backing field of IsActive; DrawLayerIcon draws the blue frame only when it is set.
        /// </summary>
        private bool isActive;
        #endregion
        #region コントロール
        /// <summary>
        /// When disposing is true, base.Dispose raises the Disposed event after this body, so
        /// ChContext is still set here; TileBaseBarGraph_Disposed repeats several removals, and
        /// removing a handler that is not attached has no effect.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            // Detaches from the channel's parameter objects so their PropertyChanged events no
            // longer reach this control.
            if (ChContext != null) {
                ChContext.Parameter.Analysis.PropertyChanged -= Analysis_PropertyChanged;
                ChContext.Parameter.GvAnalysis.PropertyChanged -= GvAnalysis_PropertyChanged;
                ChContext.Parameter.PropertyChanged -= Parameter_PropertyChanged;
            }

            // Chart_AfterDraw was attached in the Load handler and tChart_AfterDraw by
            // InitializeComponent; both are removed before the chart control goes away.
            tChart.AfterDraw -= Chart_AfterDraw;
            tChart.AfterDraw -= tChart_AfterDraw;
            tChart.Series.RemoveAllSeries();
            if (ToolTipCursorX != null) {
                ToolTipCursorX.Dispose();
            }
            if (ToolTipCursorY != null) {
                ToolTipCursorY.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region 初期化
        /// <summary>
        /// Styles the chart and creates the cursor, band and frame-number state; no channel is
        /// bound until MakeGraph, so IsLoaded stays false and the handlers wired here return early
        /// until then.
        /// </summary>
        public TileBaseBarGraph()
        {
            // Must come first: every later line uses tChart, panelGraph or cmbCalcType created by
            // it.
            InitializeComponent();
            m_IsJapanese = VenusSettingData.GetInstance().IsJapanease;

            // Aligns the first and last bottom-axis labels; see Bottom_GetAxisDrawLabel.
            tChart.Axes.Bottom.GetAxisDrawLabel += new Steema.TeeChart.GetAxisDrawLabelEventHandler(Bottom_GetAxisDrawLabel);
            tChart.BackColor = Color.Transparent;
            tChart.Panel.Transparent = true;
            tChart.Panel.Gradient.Visible = false;

            tChart.Walls.Back.Color = Color.White;
            tChart.Walls.Back.Transparent = false;
            tChart.Walls.Back.Gradient.Visible = false;

            tChart.Axes.Top.Visible = false;
            tChart.Axes.Right.Visible = false;

            tChart.Axes.Left.AxisPen.Width = 1;
            tChart.Axes.Bottom.AxisPen.Width = 1;
            tChart.Axes.Left.MinorTickCount = 0;

            // The blue active frame is painted by panelGraph's Paint handler, not by the chart.
            this.panelGraph.Paint += new System.Windows.Forms.PaintEventHandler(DrawLayerIcon);

            // MakeColorBand adds the band to tChart.Tools and hooks its edge lines, so it needs
            // the chart from InitializeComponent; the band exists before any handler can read
            // POARangeColorBand.
            MakeCursorLine();
            MakeColorBand();
            MakeFrameNoBox();

            ToolTipCursorX = new ToolTip();
            ToolTipCursorY = new ToolTip();

            // The Disposed handler finishes unsubscribing and clears ChContext.
            this.Disposed += new EventHandler(TileBaseBarGraph_Disposed);

            //コンボボックスでマウスフォイールを回さないように
            cmbCalcType.MouseWheel += new MouseEventHandler(cmbCalcType_MouseWheel);
        }

        /// <summary>
        /// Marks the wheel event handled so scrolling over the combo box does not change its
        /// selection; WinForms raises MouseWheel with HandledMouseEventArgs, which is what the cast
        /// relies on.
        /// </summary>
        private void cmbCalcType_MouseWheel(object sender, MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Clearing ChContext at the end makes IsLoaded false, so any event that still arrives
        /// afterwards returns early.
        /// </summary>
        void TileBaseBarGraph_Disposed(object sender, EventArgs e)
        {
            // A freshly created delegate removes the earlier one because delegates compare equal
            // by target and method.
            tChart.Axes.Bottom.GetAxisDrawLabel -= new Steema.TeeChart.GetAxisDrawLabelEventHandler(Bottom_GetAxisDrawLabel);
            cmbCalcType.MouseWheel -= new MouseEventHandler(cmbCalcType_MouseWheel);

            this.panelGraph.Paint -= new System.Windows.Forms.PaintEventHandler(DrawLayerIcon);
            // The four edge-line handlers attached in MakeColorBand.
            POARangeColorBand.StartLine.DragLine -= Line_DragLine;
            POARangeColorBand.StartLine.EndDragLine -= Line_EndDragLine;
            POARangeColorBand.EndLine.DragLine -= Line_DragLine;
            POARangeColorBand.EndLine.EndDragLine -= Line_EndDragLine;

            if (ChContext != null)
            {
                ChContext.IsShowNotTargetLayerChanged -= ChContext_IsShowNotTargetLayerChanged;
                ChContext.Parameter.Analysis.PropertyChanged -= Analysis_PropertyChanged;
                ChContext.Parameter.GvAnalysis.PropertyChanged -= GvAnalysis_PropertyChanged;
                ChContext.Parameter.PropertyChanged -= Parameter_PropertyChanged;
                this.ChContext = null;
            }
        }


        /// <summary>
        /// Follows the channel-wide cursor properties, which this graph, other graphs and
        /// lblCursorX_Leave write; the property name comes from a lambda through
        /// Extensions.GetName, so the comparison follows a rename of the property.
        /// </summary>
        void Parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(Extensions.GetName(() => ChContext.Parameter.FreqGraphCursorFft)))
            {
                // SyncCursor snaps the stored frequency to the nearest displayed point and maps it
                // onto a log axis when needed.
                this.SyncCursor(ChContext.Parameter.FreqGraphCursorFft);
            }
            else if (e.PropertyName.Equals(Extensions.GetName(() => ChContext.Parameter.FreqGraphCursorOct)))
            {
                // When FreqOCTRange is anything but Frequency, a stored non-negative frequency
                // that is not exactly one of the displayed band frequencies is ignored instead of
                // snapped; negative summary-bar values always pass.
                if (ChContext.Parameter.Axis.FreqOCTRange != FreqOCTRange.Frequency && 0 <= ChContext.Parameter.FreqGraphCursorOct)
                {
                    if (!this.PointFreqX.Contains(ChContext.Parameter.FreqGraphCursorOct))
                    {
                        return;
                    }
                }

                this.SyncCursor(ChContext.Parameter.FreqGraphCursorOct);
            }
        }

        /// <summary>
        /// Reacts to POA range edits on Analysis, which MakeGraph subscribes only while GvAnalysis
        /// is disabled. Only the range property of the active mode re-places the band: PoaRangeFft
        /// for FFT, PoaRangeOct for Band1 octaves and PoaRangeOct3rd otherwise.
        /// </summary>
        void Analysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Without a context and point arrays there is nothing to place the band on.
            if (!IsLoaded())
            {
                return;
            }

            // Undefined analysis has no graph; MakeGraph clears it in that case.
            if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.Undefined)
            {
                return;
            }

            var isfft = ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT;
            var isocta = ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT && ChContext.Parameter.Analysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.Band1;
            var ispoct3 = ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT && ChContext.Parameter.Analysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.Band3;
            var fft = Extensions.GetName(() => ChContext.Parameter.Analysis.PoaRangeFft);
            var octa = Extensions.GetName(() => ChContext.Parameter.Analysis.PoaRangeOct);
            var poct3 = Extensions.GetName(() => ChContext.Parameter.Analysis.PoaRangeOct3rd);
            // An octave bandwidth other than Band1 falls through to the third-octave property
            // name.
            var enables = isfft ? fft : isocta ? octa : poct3;

            var fftre = ChContext.Parameter.Analysis.PoaRangeFft;
            var octre = ChContext.Parameter.Analysis.PoaRangeOct;
            var poct3re = ChContext.Parameter.Analysis.PoaRangeOct3rd;
            var range = isfft ? fftre : isocta ? octre : poct3re;

            // String.Contains on the chosen name: the event passes when its property name occurs
            // anywhere inside that name, not only when the two are equal.
            if (enables.Contains(e.PropertyName))
            {
                // Octave ranges are stored in Hz but the band works in index space, so each bound
                // becomes the index of its nearest PointFreqX entry; with PointFreqX {31.5, 63,
                // 125, 250, 500} a stored 60..260 becomes 1..3.
                if (isocta || ispoct3)
                {
                    var list = this.PointFreqX;
                    var lowerIndex = 0;
                    var upperIndex = 0;
                    Functions.SearchApproximateValue(list, range.Min, ref lowerIndex);
                    Functions.SearchApproximateValue(list, range.Max, ref upperIndex);
                    // From here on the range carries band indices, not Hz.
                    range = new PoaRange(lowerIndex, upperIndex);
                }


                double start = range.Min;
                double end = range.Max;

                // Always true for FFT; for octave data it rejects index ranges lying wholly
                // outside PointFreqX.
                if (this.IsCalcPOARange(start, end))
                {
                    // Stored FFT bounds are linear Hz while a log bottom axis is laid out in
                    // ToLogHz coordinates, so the bounds are mapped before the band is placed.
                    if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                    {
                        if (isfft)
                        {
                            var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                            // Axis limits default to 0 and SamplingRate / GetRatio(SamplingRate)
                            // when FreqAxisXMin or FreqAxisXMax is NaN; every log conversion in
                            // this class derives its limits this way.
                            var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                            // Spacing of the FFT lines in Hz: SamplingRate / FrameLength, e.g.
                            // 48000 / 4096 ≈ 11.72 Hz.
                            var resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.Analysis.FrameLength;
                            var xs = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / (double)FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                               .Select(i => new { i = i, h = i * resolution })
                                               .Where(a => lower <= a.h && a.h <= upper)
                                               .Select(a => a.h);

                            // ToLogHz needs the passing count plus one, 42 in that example, along
                            // with the limits and resolution.
                            var lineCount = xs.Count() + 1;
                            start = LogConverter.ToLogHz(start, lower, upper, lineCount, resolution);
                            end = LogConverter.ToLogHz(end, lower, upper, lineCount, resolution);
                        }
                    }

                    // ProcSelectionRangeConvert places and snaps the band and hands back the
                    // snapped bounds; CalcPOARange then runs with the band in place, and
                    // WillUpdateLabel refreshes the readouts.
                    this.ProcSelectionRangeConvert(ref start, ref end);
                    this.CalcPOARange();
                    this.WillUpdateLabel();
                }
            }
        }

        /// <summary>
        /// Same handling as Analysis_PropertyChanged for GvAnalysis, which MakeGraph subscribes
        /// while GvAnalysis is enabled; resolution comes from GvAnalysis.FrameLength.
        /// </summary>
        void GvAnalysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!IsLoaded())
            {
                return;
            }

            if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.Undefined)
            {
                return;
            }

            // Mode flags choose which of the three GvAnalysis range properties the event has to
            // name.
            var isfft = ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT;
            var isocta = ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT && ChContext.Parameter.GvAnalysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.Band1;
            var ispoct3 = ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT && ChContext.Parameter.GvAnalysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.Band3;
            var fft = Extensions.GetName(() => ChContext.Parameter.GvAnalysis.PoaRangeFft);
            var octa = Extensions.GetName(() => ChContext.Parameter.GvAnalysis.PoaRangeOct);
            var poct3 = Extensions.GetName(() => ChContext.Parameter.GvAnalysis.PoaRangeOct3rd);
            var enables = isfft ? fft : isocta ? octa : poct3;

            var fftre = ChContext.Parameter.GvAnalysis.PoaRangeFft;
            var octre = ChContext.Parameter.GvAnalysis.PoaRangeOct;
            var poct3re = ChContext.Parameter.GvAnalysis.PoaRangeOct3rd;
            var range = isfft ? fftre : isocta ? octre : poct3re;

            // Substring match, as in the Analysis handler.
            if (enables.Contains(e.PropertyName))
            {
                // Octave bounds are turned from Hz into PointFreqX indices before the band uses
                // them.
                if (isocta || ispoct3)
                {
                    var list = this.PointFreqX;
                    var lowerIndex = 0;
                    var upperIndex = 0;
                    Functions.SearchApproximateValue(list, range.Min, ref lowerIndex);
                    Functions.SearchApproximateValue(list, range.Max, ref upperIndex);
                    range = new PoaRange(lowerIndex, upperIndex);
                }

                double start = range.Min;
                double end = range.Max;

                // The range check only rejects octave ranges.
                if (this.IsCalcPOARange(start, end))
                {
                    if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                    {
                        if (isfft)
                        {
                            // Only FFT bounds need the log mapping; octave bands stay in index
                            // coordinates.
                            var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                            var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                            var resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.GvAnalysis.FrameLength;
                            var xs = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / (double)FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                               .Select(i => new { i = i, h = i * resolution })
                                               .Where(a => lower <= a.h && a.h <= upper)
                                               .Select(a => a.h);

                            var lineCount = xs.Count() + 1;
                            start = LogConverter.ToLogHz(start, lower, upper, lineCount, resolution);
                            end = LogConverter.ToLogHz(end, lower, upper, lineCount, resolution);
                        }
                    }

                    // Places and snaps the band, reruns the POA calculation hook and refreshes the
                    // readouts.
                    this.ProcSelectionRangeConvert(ref start, ref end);
                    this.CalcPOARange();
                    this.WillUpdateLabel();
                }
            }
        }

        /// <summary>
        /// Draws the frame-number box after each chart draw, anchored to the bottom-axis maximum
        /// and the left axis IEndPos. With text 60×12 px, IEndPos 170 and the axis maximum at x
        /// 400, the box is placed at (335, 153), is 62×14 px, and the text starts 3 px inside it.
        /// </summary>
        private void PosSetFrameNo(Steema.TeeChart.Drawing.Graphics3D g)
        {
            //非表示状態か空文字の場合は表示しない
            if (!m_FrameNoBox.Visible) return;
            // An empty message draws nothing even when Visible is set.
            if (m_FrameNoBox.Message.Length <= 0) return;
            // Small tiles never show the box.
            if (IsSmallSize) { return; }

            // The font copies the chart's current family and size and is disposed when the block
            // ends.
            using (var font = new Font(g.Font.DrawingFont.FontFamily, g.Font.SizeFloat))
            {
                //文字をはっきり書けるようにAntialias設定
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                //テキストの縦横サイズを概算
                var textsize = g.GDIplusCanvas.MeasureString(m_FrameNoBox.Message, font);

                // Outer margin: subtracted once from each anchor and used as the text offset
                // inside the box.
                const float marginBoxWidth = 3.0F;
                // Inner margin: added to the box size and also subtracted from each anchor.
                const float marginTextWidth = 2.0F;

                float posy;
                float posx = 0;

                //基準線の場所
                posy = tChart.Axes.Left.IEndPos;

                //マージンを引く
                posy = posy - textsize.Height - marginBoxWidth - marginTextWidth;

                // Pixel of the bottom-axis maximum, the right end of the plotted range.
                posx = tChart.Axes.Bottom.CalcXPosValue(tChart.Axes.Bottom.Maximum);

                posx = posx - textsize.Width - marginBoxWidth - marginTextWidth;

                //白バック
                var brush = new SolidBrush(Color.FromArgb(127, Color.White));
                // Border first, then a half-transparent white fill, then the text, so the text
                // ends up on top.
                g.GDIplusCanvas.DrawRectangle(Pens.Black, posx, posy, textsize.Width + marginTextWidth, textsize.Height + marginTextWidth);
                g.GDIplusCanvas.FillRectangle(brush, posx, posy, textsize.Width + marginTextWidth, textsize.Height + marginTextWidth);
                g.GDIplusCanvas.DrawString(m_FrameNoBox.Message, font, Brushes.Black, posx + marginBoxWidth, posy + marginBoxWidth);
            }
        }

        /// <summary>
        /// Repaints the panel when the channel's IsShowNotTargetLayer changes.
        /// </summary>
        void ChContext_IsShowNotTargetLayerChanged(object sender, EventArgs e)
        {
            this.panelGraph.Invalidate();
        }

        /// <summary>
        /// Paints a 2 px RoyalBlue frame, inset by the pen width, around the area being repainted
        /// while this graph is active; small tiles get none.
        /// </summary>
        private void DrawLayerIcon(object sender, PaintEventArgs e)
        {
            if (IsSmallSize) { return; }

            if (this.isActive)
            {
                float penWidth = 2;
                using (Pen pen = new Pen(Color.RoyalBlue, penWidth))
                {
                    e.Graphics.DrawRectangle(pen, e.ClipRectangle.Left + penWidth, e.ClipRectangle.Top + penWidth, e.ClipRectangle.Width - penWidth * 2, e.ClipRectangle.Height - penWidth * 2);
                }
            }
        }
        /// <summary>
        /// Puts the overlay icon at the bottom-left (left 5, top = chart height − 25) and the
        /// weighting and integral-differential icons at the top-left at x 3 and x 25, all 20 px
        /// square; the variable named bottomMargin is passed as the top coordinate of the last two.
        /// </summary>
        private void DrawIcons(Steema.TeeChart.Drawing.Graphics3D g)
        {
            if (IsSmallSize) { return; }

            int iconSize = 20;
            int x = 5;
            int bottomMargin = 5;
            this.drawLayerIconOverWrite(g, tChart.Height - iconSize - bottomMargin, x, iconSize);
            x = 3;
            bottomMargin = 3;
            this.drawLayerIconFrequencyWeightProcess(g, bottomMargin, x, iconSize);
            this.drawLayerIconIntegralDifferential(g, bottomMargin, x + iconSize + 2, iconSize);
        }

        /// <summary>
        /// Drawn only while both this graph and the channel are loaded and IsShowNotTargetLayer is
        /// false.
        /// </summary>
        private void drawLayerIconOverWrite(Steema.TeeChart.Drawing.Graphics3D g, int top, int left, int size)
        {
            if (this.IsLoaded() &&
                ChContext.IsLoaded &&
                !ChContext.IsShowNotTargetLayer)
            {
                // A 32 px image is fetched per draw, scaled into the 20 px square and disposed
                // afterwards.
                using (var image = (Image)this.m_xml.GetIconImage("overlay_plot", 32))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.Draw(new Rectangle(left, top, size, size), image, false);
                }
            }
        }

        private void drawLayerIconFrequencyWeightProcess(Steema.TeeChart.Drawing.Graphics3D g, int top, int left, int size)
        {
            if (this.IsLoaded() &&
                ChContext.IsLoaded)
            {
                // An empty key means no icon for the current weighting, and nothing is drawn.
                string key = CommonFunction.GetInstance().GetKeyFrequencyWeightProcessIcon(this.ChContext.Parameter.StatsFrequencyWeighting);
                if (key.Length > 0)
                {
                    using (var image = (Image)this.m_xml.GetIconImage(key, 32))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.Draw(new Rectangle(left, top, size, size), image, false);
                    }

                }
            }
        }

        private void drawLayerIconIntegralDifferential(Steema.TeeChart.Drawing.Graphics3D g, int top, int left, int size)
        {
            if (this.IsLoaded() &&
                ChContext.IsLoaded)
            {
                // An empty key means no icon for the current integral-differential setting.
                string key = CommonFunction.GetInstance().GetKeyIntegralDifferentialIcon(this.ChContext.Parameter.StatsIntegralDifferential);
                if (key.Length > 0)
                {
                    using (var image = (Image)this.m_xml.GetIconImage(key, 32))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.Draw(new Rectangle(left, top, size, size), image, false);
                    }
                }
            }
        }

        /// <summary>
        /// Aligns the label at the axis minimum to the near side and the one at the maximum to the
        /// far side, so both end labels extend into the plot instead of past its edges; matching
        /// uses exact pixel equality.
        /// </summary>
        private void Bottom_GetAxisDrawLabel(object sender, Steema.TeeChart.GetAxisDrawLabelEventArgs e)
        {
            var axis = sender as Steema.TeeChart.Axis;
            if (e.X == axis.CalcPosValue(axis.Minimum))
            {
                axis.Chart.Graphics3D.TextAlign = StringAlignment.Near;
            }
            else if (e.X == axis.CalcPosValue(axis.Maximum))
            {
                axis.Chart.Graphics3D.TextAlign = StringAlignment.Far;
            }
        }

        /// <summary>
        /// Attaching Chart_AfterDraw and drawing once makes the cursor, frame box and icons appear
        /// on first show; panning is off so the axis range stays as built.
        /// </summary>
        private void TileBaseBarGraph_Load(object sender, EventArgs e)
        {
            tChart.Panning.Allow = Steema.TeeChart.ScrollModes.None;
            tChart.AfterDraw += new Steema.TeeChart.PaintChartEventHandler(Chart_AfterDraw);
            tChart.Draw();
        }

        /// <summary>
        /// Overlays go on top of the series in this order: cursor line, frame box, icons.
        /// </summary>
        private void Chart_AfterDraw(object sender, Steema.TeeChart.Drawing.Graphics3D g)
        {
            try
            {
                this.DrawCursorLine();
                this.PosSetFrameNo(g);
                this.DrawIcons(g);
            }
            catch (Exception e)
            {
                // Overlay errors are only traced, so one failing overlay does not break painting;
                // the #define TRACE at the top keeps Trace.WriteLine compiled in.
                Trace.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Converts CursorValue to a pixel: negative values use custom axis 0, where the summary
        /// bars are, others the bottom axis; without a custom axis x stays 0. The dashed black line
        /// spans the left axis from IStartPos to IEndPos.
        /// </summary>
        private void DrawCursorLine()
        {
            if (this.IsCursorLineActive)
            {
                double x = 0;
                if (CursorValue < 0)
                {
                    if (tChart.Axes.Custom.Count > 0)
                    {
                        x = tChart.Axes.Custom[0].CalcPosValue(this.CursorValue);
                    }
                }
                else
                {
                    x = tChart.Axes.Bottom.CalcPosValue(this.CursorValue);
                }

                tChart.Graphics3D.Pen.Color = Color.Black;
                tChart.Graphics3D.Pen.Style = DashStyle.Dash;
                tChart.Graphics3D.Line(x, tChart.Axes.Left.IStartPos, x, tChart.Axes.Left.IEndPos);
            }
        }

        /// <summary>
        /// Created hidden; nothing shows until Visible is set and Message is non-empty.
        /// </summary>
        protected void MakeFrameNoBox()
        {
            this.m_FrameNoBox = new FrameNoBox();
            this.m_FrameNoBox.Visible = false;
        }

        /// <summary>
        /// フレーム番号テキスト表示を設定
        /// </summary>
        /// <param name="startTick">指定範囲あり：開始位置</param>
        /// <param name="endTick">指定範囲あり：終了位置</param>
        public virtual void DrawFrameNo(long startTick, long endTick)
        {
        }

        /// <summary>
        /// フレーム番号テキスト表示を設定
        /// </summary>
        /// <param name="startTick">指定範囲なし：カーソル位置（この関数を設定不要）</param>
        public virtual void DrawFrameNo(long startTick)
        {
        }

        /// <summary>
        /// カーソルラインの設定
        /// </summary>
        protected void MakeCursorLine()
        {
            //カーソル表示
            this.IsCursorLineActive = false;
        }

        /// <summary>
        /// 縦カーソルライン変更
        /// </summary>
        protected void cursorLine_Change()
        {
            //初期化済みでない場合は終了
            if (!IsLoaded())
            {
                // No readouts before a context and point data exist.
                return;
            }

            // Refreshes the readouts and writes the cursor back into the parameters.
            WillUpdateLabel();
        }

        /// <summary>
        /// Turns CursorValue into the value readouts and parameters use: with FFT on a log axis the
        /// position returns to linear Hz, with octave data the band index becomes its frequency,
        /// and a negative value snaps to the nearer summary-bar constant. UpdateLabels then fills
        /// the readouts and SetResource stores the value.
        /// </summary>
        private void WillUpdateLabel()
        {
            // Infinite cursor values are skipped entirely.
            if (ChContext != null && !double.IsInfinity(this.CursorValue))
            {
                var xvalue = this.CursorValue;

                var ctx = ChContext.Parameter.AnalysisOrGvAnalysis;
                // 0 <= xvalue keeps summary-bar values out of the log conversion.
                if (ctx.FreqAnalysisType == FreqAnalysisType.FFT && ChContext.Parameter.Axis.IsFreqAxisLogDisplay && 0 <= xvalue)
                {
                    var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                    var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                    var resolution = (double)ChContext.Parameter.SamplingRate / ctx.FrameLength;
                    var xs = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / (double)FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                       .Select(i => new { i = i, h = i * resolution })
                                       .Where(a => lower <= a.h && a.h <= upper)
                                       .Select(a => a.h);

                    var lineCount = xs.Count() + 1;
                    xvalue = LogConverter.ToLinHz(xvalue, lower, upper, lineCount, resolution);
                }

                if (ctx.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    if (xvalue < 0)
                    {
                        // xvalue is both search target and output, so it is overwritten by the
                        // nearer of the two constants.
                        Functions.SearchApproximateValue(new double[] { m_GraphBase.AP_XVALUE_CENTER, m_GraphBase.POA_XVALUE_CENTER }, xvalue, ref xvalue);
                    }
                    else
                    {
                        var points = this.PointFreqX;
                        // Band index to frequency with the fraction truncated: index 3 of {31.5,
                        // 63, 125, 250, 500} gives 250.
                        xvalue = points[(int)xvalue];
                    }
                }

                // SetResource writes a cursor property, which raises Parameter_PropertyChanged and
                // SyncCursor; that path ends in SetCursorValue, which does nothing for an
                // unchanged value, so the loop stops there.
                this.UpdateLabels(xvalue);
                this.SetResource(xvalue);
            }
        }

        /// <summary>
        /// Stores the cursor in FreqGraphCursorFft or FreqGraphCursorOct according to the active
        /// analysis, GvAnalysis when enabled and Analysis otherwise; Undefined stores nothing.
        /// </summary>
        private void SetResource(double xvalue)
        {
            var parameter = ChContext.Parameter;
            double newvalue = double.NaN;

            FreqAnalysisType analysisType;

            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                analysisType = parameter.Analysis.FreqAnalysisType;
            }
            else
            {
                analysisType = parameter.GvAnalysis.FreqAnalysisType;
            }



            // Summary-bar constants are stored unchanged, and readers compare them with ==.
            if (xvalue == m_GraphBase.AP_XVALUE_CENTER)
            {
                newvalue = m_GraphBase.AP_XVALUE_CENTER;
            }
            else if (xvalue == m_GraphBase.POA_XVALUE_CENTER)
            {
                newvalue = m_GraphBase.POA_XVALUE_CENTER;
            }
            else
            {
                switch (analysisType)
                {
                    case FreqAnalysisType.FFT:
                        newvalue = xvalue;
                        break;
                    case FreqAnalysisType.OCT:
                        newvalue = xvalue;
                        break;
                }
            }

            if (newvalue != double.NaN)
            {
                switch (analysisType)
                {
                    case FreqAnalysisType.FFT:
                        parameter.FreqGraphCursorFft = newvalue;
                        break;
                    case FreqAnalysisType.OCT:
                        parameter.FreqGraphCursorOct = newvalue;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the readouts for a value in Hz or a summary-bar constant: the X box gets the
        /// frequency or a bar name, the Y box the calibrated value at that point with its unit, and
        /// both get tooltips.
        /// </summary>
        private void UpdateLabels(double xvalue)
        {
            var parameter = ChContext.Parameter;
            var isdB = ChContext.Parameter.Axis.IsFreqAxisDBDisplay;
            // Calibration source follows the active analysis, FreqFFT for FFT and FreqOctA
            // otherwise, with GvAnalysis taking precedence when enabled.
            var from = ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT ? From.FreqFFT : From.FreqOctA;
            if (ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                from = ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT ? From.FreqFFT : From.FreqOctA;
            }
            // Applies the channel calibration to a raw Y value with the dB setting captured here.
            Func<double, double> calibrator = v => Calibrator.GetCalibrationValue(this.ChContext.Parameter, from, isdB, v);

            var points_x = this.PointFreqX;
            var points_y = this.PointFreqY;

            //カーソルセット
            lblCursorX.ReadOnly = false;
            var yunit = Calibrator.GetYUnit(
                this.ChContext.Parameter,
                this.ChContext.Parameter.Axis.IsFreqAxisDBDisplay,
                false
            );
            // The unit text is dropped when the parameters hide the frequency unit.
            if (!parameter.FreqUnitVisible())
            {
                yunit = string.Empty;
            }

            // Negative values are summary bars: PointOA[0] holds the first bar's value and
            // PointOA[1] the POA value.
            if (xvalue < 0)
            {
                if (xvalue == m_GraphBase.AP_XVALUE_CENTER)
                {
                    // The first bar is labelled "OA" under FFT and "AP" under octave analysis.
                    lblCursorX.Text = this.ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT ? "OA" : "AP";
                    if (ChContext.Parameter.GvAnalysis.IsEnabled)
                    {
                        lblCursorX.Text = this.ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT ? "OA" : "AP";
                    }
                    lblCursorY.Text = m_GraphBase.GetAxisYUnitString(calibrator(PointOA[0].Y), true, this.ChContext.Parameter.Axis.IsFreqAxisDBDisplay, yunit);
                    this.ToolTipCursorY.SetToolTip(lblCursorY, m_GraphBase.GetAxisYUnitString(calibrator(this.PointOA[0].Y), true, this.ChContext.Parameter.Axis.IsFreqAxisDBDisplay, yunit, CONVERT_TYPE.Tool));
                }
                else if (xvalue == m_GraphBase.POA_XVALUE_CENTER)
                {
                    lblCursorX.Text = "POA";
                    lblCursorY.Text = m_GraphBase.GetAxisYUnitString(calibrator(this.PointOA[1].Y), true, this.ChContext.Parameter.Axis.IsFreqAxisDBDisplay, yunit);
                    this.ToolTipCursorY.SetToolTip(lblCursorY, m_GraphBase.GetAxisYUnitString(calibrator(this.PointOA[1].Y), true, this.ChContext.Parameter.Axis.IsFreqAxisDBDisplay, yunit, CONVERT_TYPE.Tool));
                }

                if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    // For the bars Validate gets NaN instead of a frequency; the tooltip then
                    // copies whatever text the box shows.
                    lblCursorX.Validate(ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT, ChContext.Parameter.Analysis.IsPOA, ChContext.Parameter.Axis.FreqAxisXMin, ChContext.Parameter.Axis.FreqAxisXMax, double.NaN);
                }
                else
                {
                    lblCursorX.Validate(ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT, ChContext.Parameter.GvAnalysis.IsPOA, ChContext.Parameter.Axis.FreqAxisXMin, ChContext.Parameter.Axis.FreqAxisXMax, double.NaN);
                }
                this.ToolTipCursorX.SetToolTip(lblCursorX, lblCursorX.Text);
            }
            else
            {
                // For a real frequency the digits, the point index and, on a log axis, the
                // resolution depend on the active analysis.
                var cursorIndex = 0;
                var isPOA = false;
                var fftOct = FreqAnalysisType.Undefined;
                double resolution;

                if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    isPOA = ChContext.Parameter.Analysis.IsPOA;
                    fftOct = parameter.Analysis.FreqAnalysisType;
                    resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.Analysis.FrameLength;
                }
                else
                {
                    isPOA = ChContext.Parameter.GvAnalysis.IsPOA;
                    fftOct = parameter.GvAnalysis.FreqAnalysisType;
                    resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.GvAnalysis.FrameLength;
                }

                switch (fftOct)
                {
                    case FreqAnalysisType.FFT:
                        // FFT readouts show 6 decimals while edited and 3 otherwise; the tooltip
                        // always shows 6.
                        lblCursorX.NumberOfAfterDigitsWhenGotFocus = 6;
                        lblCursorX.NumberOfAfterDigitsWhenLostFocus = 3;
                        lblCursorX.Validate(false, isPOA, ChContext.Parameter.Axis.FreqAxisXMin, ChContext.Parameter.Axis.FreqAxisXMax, xvalue);
                        this.ToolTipCursorX.SetToolTip(lblCursorX, string.Concat(xvalue.ToString("0.000000"), " Hz"));

                        // The search needs Hz on both sides: xvalue is already linear Hz, so on a
                        // log axis PointFreqX is mapped back through ToLinHz first.
                        var xs = points_x;
                        if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                        {
                            var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                            var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                            var xvs = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / (double)FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                               .Select(i => new { i = i, h = i * resolution })
                                               .Where(a => lower <= a.h && a.h <= upper)
                                               .Select(a => a.h);

                            var lineCount = xvs.Count() + 1;
                            xs = points_x.Select(x => LogConverter.ToLinHz(x, lower, upper, lineCount, resolution)).ToArray();
                        }

                        // cursorIndex selects the PointFreqY entry read below.
                        Functions.SearchApproximateValue(xs, xvalue, ref cursorIndex);
                        break;

                    case FreqAnalysisType.OCT:
                        // Octave frequencies are shown without decimals.
                        lblCursorX.NumberOfAfterDigitsWhenGotFocus = 0;
                        lblCursorX.NumberOfAfterDigitsWhenLostFocus = 0;
                        lblCursorX.Validate(true, isPOA, ChContext.Parameter.Axis.FreqAxisXMin, ChContext.Parameter.Axis.FreqAxisXMax, xvalue);


                        this.ToolTipCursorX.SetToolTip(lblCursorX, string.Concat(xvalue.ToString(), " Hz"));
                        // xvalue is a band frequency here, so it matches PointFreqX directly.
                        Functions.SearchApproximateValue(points_x, xvalue, ref cursorIndex);
                        break;
                }

                //カーソルの場所にある数値を算出
                lblCursorY.Text = m_GraphBase.GetAxisYUnitString(calibrator(points_y[cursorIndex]), true, this.ChContext.Parameter.Axis.IsFreqAxisDBDisplay, yunit);
                // PointFreqY has to run parallel to PointFreqX, since both are read with the same
                // index.
                this.ToolTipCursorY.SetToolTip(lblCursorY, m_GraphBase.GetAxisYUnitString(calibrator(points_y[cursorIndex]), true, this.ChContext.Parameter.Axis.IsFreqAxisDBDisplay, yunit, CONVERT_TYPE.Tool));
            }
            // Refresh repaints at once so the cursor line and readouts change together.
            this.Refresh();
        }

        /// <summary>
        /// Returns X of the resultIndex-th point, within the axis limits, of the FFT line from the
        /// calc context for TileBaseBarGraphCalc and from the cursor context otherwise.
        /// </summary>
        private double ToDispHz(double xvalue, int resultIndex)
        {
            var ps = ((this is TileBaseBarGraphCalc) ? ChContext.FreqFFTCalcContext.Line : ChContext.FreqFFTCursorContext.Line).Where(AxisRangeFilter);
            return ps.ElementAt(resultIndex).X;
        }

        /// <summary>
        /// True when p.X lies within [FreqAxisXMin, FreqAxisXMax]; if either limit is NaN the Maybe
        /// chain ends empty and Return(true) lets every point through. With limits 20 and 200 a
        /// point at 10 is rejected.
        /// </summary>
        private bool AxisRangeFilter(FPoint p)
        {
            return (from max in ChContext.Parameter.Axis.FreqAxisXMax.ToMaybe()
                    from min in ChContext.Parameter.Axis.FreqAxisXMin.ToMaybe()
                    select new { max = max, min = min })
                   .Where(a => !double.IsNaN(a.max))
                   .Where(a => !double.IsNaN(a.min))
                   .Select(a => a.min <= p.X && p.X <= a.max)
                   .Return(true);
        }

        #endregion
        #region カーソル

        /// <summary>
        /// カーソルセット
        /// ダブルクリックで選択してクリックされたら
        /// </summary>
        /// <param name="dXValue"></param>
        public void SyncCursor(double dXValue)
        {
            //初期化済みでない場合は終了
            if (!IsLoaded())
            {
                // Nothing to sync without loaded data.
                return;
            }

            // Negative values are summary bars; MoveCursor snaps them without a frequency lookup.
            if (dXValue < 0)
            {
                MoveCursor(dXValue);
                return;
            }

            var xaxis = PointFreqX;
            if (xaxis != null)
            {
                double movevalue = 0;
                int index = 0;

                // Linear snap; this is already the answer for octave data and for FFT on a linear
                // axis.
                Functions.SearchApproximateValue(xaxis, dXValue, ref movevalue, ref index);

                double resolution;
                FreqAnalysisType fftOct;
                if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    fftOct = ChContext.Parameter.Analysis.FreqAnalysisType;
                    resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.Analysis.FrameLength;
                }
                else
                {
                    fftOct = ChContext.Parameter.GvAnalysis.FreqAnalysisType;
                    resolution = (double)ChContext.Parameter.SamplingRate / (double)ChContext.Parameter.GvAnalysis.FrameLength;
                }

                // Undefined analysis leaves the cursor where it is.
                switch (fftOct)
                {
                    case FreqAnalysisType.Undefined:
                        return;
                    case FreqAnalysisType.FFT:
                        // On a log axis PointFreqX holds log positions while dXValue is Hz, so the
                        // points are mapped to Hz, searched, and the hit is mapped back with
                        // ToLogHz for MoveCursor.
                        if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                        {
                            var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                            var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                            var xvs = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / (double)FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                               .Select(i => new { i = i, h = i * resolution })
                                               .Where(a => lower <= a.h && a.h <= upper)
                                               .Select(a => a.h);

                            var lineCount = xvs.Count() + 1;
                            xvs = xaxis.Select(x => LogConverter.ToLinHz(x, lower, upper, lineCount, resolution));
                            Functions.SearchApproximateValue(xvs.ToArray(), dXValue, ref movevalue, ref index);
                            movevalue = LogConverter.ToLogHz(movevalue, lower, upper, lineCount, resolution);
                        }
                        MoveCursor(movevalue);
                        break;
                    // movevalue is a band frequency; MoveCursor turns it into the band index.
                    case FreqAnalysisType.OCT:
                        MoveCursor(movevalue);
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the band when another graph reports a cleared selection.
        /// </summary>
        public void SyncColorBandClear()
        {
            if (!IsLoaded())
            {
                return;
            }

            SetPOARange(0, 0);
        }
        /// <summary>
        /// Mirrors another graph's band during its drag; positions are used as received, in the
        /// sender's axis coordinates.
        /// </summary>
        public void SyncColorBandMoving(double dStart, double dEnd)
        {
            if (!IsLoaded())
            {
                return;
            }

            var start = (double)dStart;
            var end = (double)dEnd;

            SetPOARange(start, end);
        }
        /// <summary>
        /// Applies another graph's final selection, which arrives in Hz. Octave data turns it into
        /// band indices and recolors the bars, leaving the band at 0..0; FFT data maps it onto a
        /// log axis when needed and sets the band; CalcPOARange runs in every loaded case.
        /// </summary>
        public void SyncColorBandMoved(double dStart, double dEnd)
        {
            if (!IsLoaded())
            {
                return;
            }

            FreqAnalysisType fftOct;
            double resolution;
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                fftOct = ChContext.Parameter.Analysis.FreqAnalysisType;
                resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.Analysis.FrameLength;
            }
            else
            {
                fftOct = ChContext.Parameter.GvAnalysis.FreqAnalysisType;
                resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.GvAnalysis.FrameLength;
            }

            if (fftOct == FreqAnalysisType.OCT)
            {
                var list = this.PointFreqX;
                var lowerIndex = 0;
                var upperIndex = 0;
                Functions.SearchApproximateValue(list, dStart, ref lowerIndex);
                Functions.SearchApproximateValue(list, dEnd, ref upperIndex);
                // Octave selections are shown by bar color, so the band itself is emptied.
                this.OctBandColorChange(lowerIndex, upperIndex);
                this.SetPOARange(0, 0);
            }
            else
            {
                if (fftOct == FreqAnalysisType.FFT)
                {
                    if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                    {
                        var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                        var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                        var xs = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / (double)FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                           .Select(i => new { i = i, h = i * resolution })
                                           .Where(a => lower <= a.h && a.h <= upper)
                                           .Select(a => a.h);

                        var lineCount = xs.Count() + 1;
                        dStart = LogConverter.ToLogHz(dStart, lower, upper, lineCount, resolution);
                        dEnd = LogConverter.ToLogHz(dEnd, lower, upper, lineCount, resolution);
                    }
                    this.SetPOARange(dStart, dEnd);
                }
            }

            // The POA hook runs once the new selection is in place.
            this.CalcPOARange();
        }

        /// <summary>
        /// Creates the band inactive, in front of the series at 90 transparency, registers it with
        /// the chart, starts it at 0..0 and hooks both edge lines; MakeGraph activates it when POA
        /// is on.
        /// </summary>
        protected void MakeColorBand()
        {
            this.POARangeColorBand = m_GraphBase.ColorBandAdd(tChart, Color.Blue);
            this.POARangeColorBand.DrawBehind = false;
            this.POARangeColorBand.Transparency = 90;
            this.POARangeColorBand.Active = false;
            tChart.Tools.Add(this.POARangeColorBand);

            SetPOARange(0, 0);

            POARangeColorBand.StartLine.DragLine += Line_DragLine;
            POARangeColorBand.StartLine.EndDragLine += Line_EndDragLine;
            POARangeColorBand.EndLine.DragLine += Line_DragLine;
            POARangeColorBand.EndLine.EndDragLine += Line_EndDragLine;
        }

        /// <summary>
        /// Fires while an edge line is dragged: flags the drag, repaints and sends the live bounds
        /// to other graphs.
        /// </summary>
        protected void Line_DragLine(object sender, EventArgs e)
        {
            m_isColorBandDragging = true;
            tChart.Refresh();
            tChart.Invalidate();

            if (SyncFreqColorBandMoving != null)
            {
                SyncFreqColorBandMoving(this, new FreqColorBandSyncEventArgs()
                {
                    Start = this.POARangeColorBand.Start,
                    End = this.POARangeColorBand.End,
                });
            }
        }

        /// <summary>
        /// Acts only after a flagged drag. A valid range is snapped and stored in the parameters;
        /// an octave range lying wholly outside the bands clears the band.
        /// </summary>
        protected void Line_EndDragLine(object sender)
        {
            //ドラッグモードを解除
            if (!m_isColorBandDragging)
            {
                return;
            }

            var start = this.POARangeColorBand.Start;
            var end = this.POARangeColorBand.End;
            if (this.IsCalcPOARange(start, end))
            {
                this.ProcSelectionRangeConvert(ref start, ref end);

                this.UpdatePoaRange(start, end);
            }
            else
            {
                this.SetPOARange(0, 0);
            }
        }
        #endregion
        #region グラフセット
        /// <summary>
        /// Binds this graph to a channel and draws it. Handlers are removed before being added, so
        /// repeated calls never subscribe twice; only one of the Analysis and GvAnalysis handlers
        /// is attached, chosen by GvAnalysis.IsEnabled at call time.
        /// </summary>
        public void MakeGraph(ChannelContext chContext, long startTick, long endTick)
        {
            ChContext = chContext;
            // Creates the combined parameter view when the channel has none yet.
            if (ChContext.Parameter.AnalysisOrGvAnalysis == null)
            {
                ChContext.Parameter.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(ChContext);
            }

            if (ChContext.Parameter.GvAnalysis.IsEnabled == false)
            {
                ChContext.Parameter.Analysis.PropertyChanged -= Analysis_PropertyChanged;
                ChContext.Parameter.Analysis.PropertyChanged += Analysis_PropertyChanged;
            }
            else
            {
                ChContext.Parameter.GvAnalysis.PropertyChanged -= GvAnalysis_PropertyChanged;
                ChContext.Parameter.GvAnalysis.PropertyChanged += GvAnalysis_PropertyChanged;
            }

            // Cursor positions written to the channel reach this graph through
            // Parameter_PropertyChanged.
            ChContext.Parameter.PropertyChanged -= Parameter_PropertyChanged;
            ChContext.Parameter.PropertyChanged += Parameter_PropertyChanged;


            this.ChContext.IsShowNotTargetLayerChanged -= ChContext_IsShowNotTargetLayerChanged;
            this.ChContext.IsShowNotTargetLayerChanged += ChContext_IsShowNotTargetLayerChanged;

            // Mode and POA flag come from the combined parameter view.
            var fftOct = ChContext.Parameter.AnalysisOrGvAnalysis.FreqAnalysisType;
            var frameLength = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.AnalysisOrGvAnalysis.FrameLength;
            var isPOA = ChContext.Parameter.AnalysisOrGvAnalysis.IsPOA;
            switch (fftOct)
            {
                // Undefined analysis leaves an empty graph.
                case FreqAnalysisType.Undefined:
                    this.ClearFreqGraph();
                    break;
                case FreqAnalysisType.FFT:
                    this.IsCursorLineActive = true;
                    // The band shows only in POA mode; for FFT both edges can be dragged.
                    this.POARangeColorBand.Active = isPOA;
                    this.POARangeColorBand.StartLine.AllowDrag = true;
                    this.POARangeColorBand.EndLine.AllowDrag = true;

                    // The virtual MakeFFTGraph builds the graph; LoadResource then sets the type
                    // label and icon.
                    this.MakeFFTGraph(startTick, endTick);
                    this.LoadResource(ChContext.Parameter);

                    //他のchもカーソル再描画が必要
                    foreach (ChannelContext ctx in VenusCommon.Core.Instance.Project.ChContexts)
                    {
                        //他のchもしてしないレイヤを反映
                        ctx.IsShowNotTargetLayerChange();
                        // Every channel of the project re-raises its layer and tonal-audibility
                        // notifications.
                        ctx.IsEnableTonalAudibilityConditionsChange();
                    }
                    break;
                case FreqAnalysisType.OCT:
                    this.IsCursorLineActive = true;
                    this.POARangeColorBand.Active = isPOA;
                    // For octave data the start line is fixed and only the end line can be
                    // dragged.
                    this.POARangeColorBand.StartLine.AllowDrag = false;
                    this.POARangeColorBand.EndLine.AllowDrag = true;

                    this.MakeOCTGraph(startTick, endTick);
                    this.LoadResource(ChContext.Parameter);

                    //他のchもカーソル再描画が必要
                    foreach (ChannelContext ctx in VenusCommon.Core.Instance.Project.ChContexts)
                    {
                        //他のchもしてしないレイヤを反映
                        ctx.IsShowNotTargetLayerChange();
                        ctx.IsEnableTonalAudibilityConditionsChange();
                    }
                    break;
            }
        }

        /// <summary>
        /// Restores the cursor from FreqGraphCursorFft after an FFT graph is built. A stored POA
        /// position with POA off becomes the first summary bar; a positive frequency snaps to the
        /// nearest line in Hz and, on a log axis, becomes its log position; zero and other
        /// negatives pass unchanged. MoveCursor gets the axis position and UpdateLabels the Hz
        /// value.
        /// </summary>
        protected void CursorPositionFromResourceFFT()
        {
            var value = ChContext.Parameter.FreqGraphCursorFft;
            var movevalue = value;

            FreqAnalysisType fftOct;
            double resolution;
            bool isPOA;
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                fftOct = ChContext.Parameter.Analysis.FreqAnalysisType;
                resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.Analysis.FrameLength;
                isPOA = ChContext.Parameter.Analysis.IsPOA;
            }
            else
            {
                fftOct = ChContext.Parameter.GvAnalysis.FreqAnalysisType;
                resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.GvAnalysis.FrameLength;
                isPOA = ChContext.Parameter.GvAnalysis.IsPOA;
            }


            // POAではない時に、AP/POAの設定を行う場合がある
            if (value == m_GraphBase.POA_XVALUE_CENTER && isPOA == false)
            {
                // Without POA there is no POA bar to sit on.
                value = m_GraphBase.AP_XVALUE_CENTER;
                movevalue = value;
            }
            else if (value > 0)
            {
                // PointFreqX is in axis coordinates.
                var xvs = PointFreqX;

                if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                {
                    var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                    var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                    var axis = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / (double)FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                       .Select(i => new { i = i, h = i * resolution })
                                       .Where(a => lower <= a.h && a.h <= upper)
                                       .Select(a => a.h);

                    var lineCount = axis.Count() + 1;
                    // The points are mapped to Hz so the stored Hz value can be matched.
                    xvs = PointFreqX.Select(x => LogConverter.ToLinHz(x, lower, upper, lineCount, resolution)).ToArray();

                    double movevalue_original = 0;

                    Functions.SearchApproximateValue(xvs, ChContext.Parameter.FreqGraphCursorFft, ref movevalue_original);
                    movevalue = movevalue_original;
                    // The match in Hz becomes the log-axis position MoveCursor expects.
                    value = LogConverter.ToLogHz(movevalue, lower, upper, lineCount, resolution);
                }
                else
                {
                    double movevalue_original = 0;

                    Functions.SearchApproximateValue(xvs, ChContext.Parameter.FreqGraphCursorFft, ref movevalue_original);
                    movevalue = movevalue_original;
                    value = movevalue;
                }
            }

            // MoveCursor refreshes the labels only when CursorValue actually changes; UpdateLabels
            // here fills them even when it does not.
            MoveCursor(value);
            UpdateLabels(movevalue);
        }

        /// <summary>
        /// Restores the cursor from FreqGraphCursorOct after an octave graph is built; a stored POA
        /// position with POA off falls back to the first bar, and a frequency of 0 or more snaps to
        /// the nearest band frequency, which MoveCursor turns into a band index.
        /// </summary>
        protected void CursorPositionFromResourceOCT()
        {
            FreqAnalysisType fftOct;
            double resolution;
            bool isPOA;
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                fftOct = ChContext.Parameter.Analysis.FreqAnalysisType;
                resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.Analysis.FrameLength;
                isPOA = ChContext.Parameter.Analysis.IsPOA;
            }
            else
            {
                fftOct = ChContext.Parameter.GvAnalysis.FreqAnalysisType;
                resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.GvAnalysis.FrameLength;
                isPOA = ChContext.Parameter.GvAnalysis.IsPOA;
            }

            double value = ChContext.Parameter.FreqGraphCursorOct;
            //直前の設定値がPOAで、現在の設定値がPOAでない場合はAPの値をセットする
            if (value == m_GraphBase.POA_XVALUE_CENTER && isPOA == false)
            {
                value = m_GraphBase.AP_XVALUE_CENTER;
            }
            else if (value >= 0)
            {
                //存在しない場合は、一番近い場所にカーソルを配置します
                double movevalue = 0;
                int index = 0;
                Functions.SearchApproximateValue(this.PointFreqX, ChContext.Parameter.FreqGraphCursorOct, ref movevalue, ref index);
                value = movevalue;
            }

            // UpdateLabels gets the frequency, as WillUpdateLabel passes for octave data.
            MoveCursor(value);
            UpdateLabels(value);
        }

        /// <summary>
        /// Overridable step that builds and draws the FFT graph; empty here.
        /// </summary>
        protected virtual void MakeFFTGraph(long startTick, long endTick)
        {
        }

        /// <summary>
        /// Overridable step that builds and draws the octave graph; empty here.
        /// </summary>
        protected virtual void MakeOCTGraph(long startTick, long endTick)
        {
        }
        protected virtual void ReadAndDrawFFTGraph()
        {
        }

        protected virtual void ReadAndDrawOCTGraph()
        {
        }

        /// <summary>
        /// Returns the control to its empty state. Nulling PointFreq and PointOA makes IsLoaded
        /// false, which silences the mouse, key and parameter handlers until the next graph.
        /// </summary>
        public void ClearFreqGraph()
        {
            PointFreq = null;
            PointOA = null;

            PointFreqX = null;
            PointFreqY = null;

            this.tChart.Series.Clear();
            this.tChart.Axes.Custom.Clear();
            tChart.Axes.Bottom.Labels.Items.Clear();
            tChart.Axes.Bottom.StartPosition = 0;

            tChart.Axes.Left.Labels.Items.Clear();
            tChart.Axes.Left.Title.Text = string.Empty;

            // Panel margins and the left-label size go back to their starting values.
            ClearMargin();

            this.m_FrameNoBox.Visible = false;

            this.IsCursorLineActive = false;
            this.POARangeColorBand.Active = false;

            lblAnalysisCharacteristic.Text = string.Empty;
            lblAnalysisType.Text = string.Empty;
            lblCursorX.Text = string.Empty;
            // The X readout stays read-only until UpdateLabels runs for a new cursor.
            lblCursorX.ReadOnly = true;
            lblCursorY.Text = string.Empty;
            pbxCurrent.Image = null;

            // WinForms forbids changing Items while a DataSource is bound, so the DataSource is
            // detached first; the add and clear then leave an empty list.
            cmbCalcType.DataSource = null;
            cmbCalcType.Items.Add(new object());
            cmbCalcType.Items.Clear();
        }
        /// <summary>
        /// Restores margins of 4 at top and bottom and 3 at left and right, and a left-label size
        /// of 0.
        /// </summary>
        private void ClearMargin()
        {
            tChart.Panel.MarginBottom = 4;
            tChart.Panel.MarginTop = 4;
            tChart.Panel.MarginLeft = 3;
            tChart.Panel.MarginRight = 3;

            tChart.Axes.Left.Labels.CustomSize = 0;
        }

        /// <summary>
        /// Draws an FFT graph: the Y range over both summary and spectrum points, a chart reset,
        /// the X axis from maxfreq/minfreq plus the extent of PointFreq, the Y axis, the summary
        /// bars, the spectrum series, and finally RefPOARange to re-place the band on the new axes.
        /// Null input returns early and leaves the previous drawing.
        /// </summary>
        public void DrawFFTGraph(FPoint[] pointOA, FPoint[] pointFreq, double maxfreq, double minfreq)
        {
            if (pointOA == null || pointFreq == null)
            {
                return;
            }

            var isPOA = false;
            FreqAnalysisType fftOct;
            double frameLength;
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                fftOct = ChContext.Parameter.Analysis.FreqAnalysisType;
                frameLength = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.Analysis.FrameLength;
                isPOA = ChContext.Parameter.Analysis.IsPOA;
            }
            else
            {
                fftOct = ChContext.Parameter.GvAnalysis.FreqAnalysisType;
                frameLength = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.GvAnalysis.FrameLength;
                isPOA = ChContext.Parameter.GvAnalysis.IsPOA;
            }

            var minOrig = minfreq; //平均化周波数軸で利用
            var maxOrig = maxfreq; //平均化周波数軸で利用

            double valueAxisYMax = 0;
            double valueAxisYMin = 0;
            double valueAxisYCenter = 0;
            double valueAxisYDistance = 0;

            //Y軸のMax、Min、Center、Distanceを求める
            m_GraphBase.GetAxisYRange(this.ChContext.Parameter, pointOA, pointFreq, ref valueAxisYMin, ref valueAxisYMax, ref valueAxisYDistance, ref valueAxisYCenter, true);

            //グラフ初期化
            m_GraphBase.InitFreqGraph(tChart, false);

            // The X axis reads the PointFreq property, not the pointFreq argument, for its display
            // extent, so PointFreq must be set and non-empty before this call; Max and Min throw
            // on an empty array.
            var isdB = ChContext.Parameter.Axis.IsFreqAxisDBDisplay;
            //軸サイズ
            m_GraphBase.AxisCreateFFTFreqX(
                                    tChart,
                                    maxfreq,            //表示は最大値を基準に表示する
                                    minfreq,            //最小値も残しておく。カーソル処理や周波数重み付け処理用
                                    isPOA,
                                    this.IsSmallSize ? false : true,
                                    ChContext.Parameter.Axis.IsFreqAxisLogDisplay,
                                    ChContext.Parameter,
                                    PointFreq.Max(x => x.X), //表示用の最大値
                                    PointFreq.Min(x => x.X), //表示用の最小値
                                    false
           );

            //Y軸を設定
            m_GraphBase.AxisCreateFreqYManual(tChart, valueAxisYMin, valueAxisYMax, valueAxisYDistance, valueAxisYCenter, this.ChContext.Parameter);

            //グラフセット用ワーク作成　パレート図作成用に追加
            m_GraphBase.DrawOAGraph(tChart, pointOA, valueAxisYCenter, GRAPH_NAME_AP, GRAPH_NAME_POA, isPOA);

            //FFTグラフ描画
            m_GraphBase.DrawFreqFFTGraph(tChart, pointFreq, (double)minfreq, (double)maxfreq, GRAPH_NAME_FREQ);

            //色帯
            this.RefPOARange();
        }
        /// <summary>
        /// Rebuilds the Y axis with every range value at 0.
        /// </summary>
        public void DrawGraphAxisY(Parameter parameter)
        {
            double valueAxisYMax = 0;
            double valueAxisYMin = 0;
            double valueAxisYCenter = 0;
            double valueAxisYDistance = 0;

            var isdB = parameter.Axis.IsFreqAxisDBDisplay;
            //Y軸を設定
            m_GraphBase.AxisCreateFreqYManual(tChart, valueAxisYMin, valueAxisYMax, valueAxisYCenter, valueAxisYDistance, parameter);
        }

        /// <summary>
        /// Draws an octave graph: the Y range as for FFT, the band window selectStart..selectEnd
        /// and X limits from GetOCTAxisXRange, an index-based X axis around the middle band, the
        /// summary bars, the bars themselves and the restored band colors.
        /// </summary>
        public void DrawOCTGraph(FPoint[] pointOA, FPoint[] pointFreq)
        {
            if (pointOA == null || pointFreq == null)
            {
                return;
            }

            var ctx = ChContext.Parameter.AnalysisOrGvAnalysis;

            //最小値のインデックス
            var selectStart = 0;

            //最大値のインデックス
            var selectEnd = 0;

            double valueAxisXMin = 0;
            double valueAxisXMax = 0;

            double valueAxisYMax = 0;
            double valueAxisYMin = 0;
            double valueAxisYCenter = 0;
            double valueAxisYDistance = 0;

            //Y軸のMax、Min、Center、Distanceを求める
            m_GraphBase.GetAxisYRange(this.ChContext.Parameter, pointOA, pointFreq, ref valueAxisYMin, ref valueAxisYMax, ref valueAxisYDistance, ref valueAxisYCenter, true);

            //X軸のMax、Min、Center、Distanceを求める
            m_GraphBase.GetOCTAxisXRange(ChContext.Parameter.Axis.FreqOCTRange, ctx.BandWidth, pointFreq, ref valueAxisXMax, ref valueAxisXMin, ref selectEnd, ref selectStart);

            var isPOA = ctx.IsPOA;

            // Octave bars use a linear, index-based bottom axis.
            tChart.Axes.Bottom.Logarithmic = false;
            //グラフ初期化
            m_GraphBase.InitFreqGraph(tChart, false);
            var isdB = ChContext.Parameter.Axis.IsFreqAxisDBDisplay;
            //OCTグラフの場合は、タグに値を設定し直す
            var mid = (int)(Math.Round((double)((selectEnd - selectStart) / 2))) + selectStart;
            // mid is the window's middle index; the halving is integer division before Math.Round,
            // so selectStart 2 and selectEnd 9 give 7 / 2 = 3 and mid 5, and poac is that band's
            // frequency.
            var poac = pointFreq[mid].X;
            // Rebases the window to start at 0 after poac is read; 2, 9 and 5 become 0, 7 and 3.
            if (selectStart > 0)
            {
                selectEnd -= selectStart;
                mid -= selectStart;
                selectStart -= selectStart;
            }
            m_GraphBase.AxisCreateOCTFreqX(
                                    tChart,
                                    selectEnd,
                                    mid,
                                    selectStart,
                                    valueAxisXMax,
                                    poac,
                                    valueAxisXMin,
                                    isPOA,
                                    this.IsSmallSize ? false : true
           );
            //Y軸を設定
            m_GraphBase.AxisCreateFreqYManual(tChart, valueAxisYMin, valueAxisYMax, valueAxisYDistance, valueAxisYCenter, this.ChContext.Parameter);

            //グラフセット用ワーク作成　パレート図作成用に追加
            m_GraphBase.DrawOAGraph(tChart, pointOA, valueAxisYCenter, GRAPH_NAME_AP, GRAPH_NAME_POA, isPOA);

            //FFTグラフ描画
            m_GraphBase.DrawFreqOCTGraph(tChart, pointFreq, selectStart, valueAxisXMin, valueAxisXMax, valueAxisYCenter, GRAPH_NAME_FREQ, ChContext.Parameter);

            //色帯
            this.RefPOARange();
        }

        /// <summary>
        /// Restores the band or the highlighted bars from the stored POA range; a drag in progress
        /// wins. FFT ranges in Hz are mapped to log positions when needed; octave ranges clear the
        /// band, convert their stored frequencies to nearest band indices and color those bars;
        /// with POA off the band is cleared.
        /// </summary>
        private void RefPOARange()
        {
            if (this.m_isColorBandDragging)
            {
                return;
            }

            var parameter = ChContext.Parameter.AnalysisOrGvAnalysis;

            if (parameter.IsPOA)
            {
                if (parameter.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    var start = parameter.PoaRangeFft.Min;
                    var end = parameter.PoaRangeFft.Max;

                    if (parameter.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                        {
                            var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                            var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                            // The resolution comes from the parameter's Rresolution rather than
                            // SamplingRate / FrameLength.
                            var resolution = parameter.Rresolution;
                            var xs = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / (double)FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                               .Select(i => new { i = i, h = i * resolution })
                                               .Where(a => lower <= a.h && a.h <= upper)
                                               .Select(a => a.h);

                            var lineCount = xs.Count() + 1;
                            start = LogConverter.ToLogHz(start, lower, upper, lineCount, resolution);
                            end = LogConverter.ToLogHz(end, lower, upper, lineCount, resolution);
                        }
                    }

                    SetPOARange(start, end);
                }
                else if (parameter.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    // Octave selections are shown by bar color only.
                    SetPOARange(0, 0);

                    int start = 0;
                    int end = 0;
                    double startRange = 0;
                    double endRange = 0;

                    // A bandwidth other than Band1 and Band3 searches with 0 and 0.
                    if (parameter.BandWidth == BandWidth.Band1)
                    {
                        startRange = parameter.PoaRangeOct.Min;
                        endRange = parameter.PoaRangeOct.Max;
                    }
                    else if (parameter.BandWidth == BandWidth.Band3)
                    {
                        startRange = parameter.PoaRangeOct3rd.Min;
                        endRange = parameter.PoaRangeOct3rd.Max;
                    }

                    Functions.SearchApproximateValue(this.PointFreqX, startRange, ref start);
                    Functions.SearchApproximateValue(this.PointFreqX, endRange, ref end);

                    OctBandColorChange(start, end);
                }
            }
            else
            {
                SetPOARange(0, 0);
            }
        }

        /// <summary>
        /// Shows the analysis type name and the current icon; a null parameter falls back to a
        /// default AnalysisOrGvAnalyisParameter through the Maybe chain, and the name is read from
        /// a resource table by the enum's integer value.
        /// </summary>
        public virtual void LoadResource(Parameter parameter)
        {
            var parameters = from p in parameter.ToMaybe() select p.AnalysisOrGvAnalysis;
            var cond = parameters.Return(new AnalysisOrGvAnalyisParameter());
            lblAnalysisType.Text = ResourceControl.Instance.GetValue(typeof(ResourceControl.RESOURCE_0305.PARAMETER), (int)cond.FreqAnalysisType);
            pbxCurrent.Image = (Image)m_xml.GetIconImage("current");
            pbxCurrent.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        /// <summary>
        /// A left click first reports activation, 3 for TileBaseBarGraphCalc and 2 for
        /// TileBaseBarGraphCursor; on a full-size tile a click inside the plot then moves the
        /// cursor and sends the position to other graphs. Exceptions are logged, not rethrown.
        /// </summary>
        private void tChart_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsLoaded())
                {
                    return;
                }

                var ctx = ChContext.Parameter.AnalysisOrGvAnalysis;

                var soSmall = IsSmallSize;
                var evt = (MouseEventArgs)e;

                if (evt.Button == MouseButtons.Left)
                {
                    if (this is TileBaseBarGraphCalc)
                    {
                        this.OnChangeActiveGraph(3);
                    }
                    else if (this is TileBaseBarGraphCursor)
                    {
                        this.OnChangeActiveGraph(2);
                    }
                }

                if (soSmall)
                {
                    return;
                }

                // Click position in bottom-axis coordinates.
                var xaxis = tChart.Axes.Bottom.CalcPosPoint(evt.X);
                this.POARangeColorBand.Pen.Width = 1;

                // True when a band of nonzero width exists.
                var rufelange = false;
                if (this.POARangeColorBand.Start != this.POARangeColorBand.End)
                {
                    rufelange = true;
                }

                double calcPosXValue = xaxis;

                // On a log axis the position is read again with log scaling briefly off; the range
                // checks below use that value.
                if (tChart.Axes.Bottom.Logarithmic)
                {
                    tChart.Axes.Bottom.Logarithmic = false;
                    calcPosXValue = tChart.Axes.Bottom.CalcPosPoint(evt.X);
                    tChart.Axes.Bottom.Logarithmic = true;
                }

                // The clickable area runs from the left end of custom axis 0 to the bottom-axis
                // maximum and between the left axis ends; without a custom axis the indexer throws
                // and the catch logs it.
                int pos_x_start = tChart.Axes.Custom[0].CalcXPosValue(tChart.Axes.Custom[0].Minimum);
                int pos_x_end = tChart.Axes.Bottom.CalcXPosValue(tChart.Axes.Bottom.Maximum);
                int pos_y_end = tChart.Axes.Left.IStartPos;
                int pos_y_start = tChart.Axes.Left.IEndPos;
                if (pos_x_start <= evt.X && evt.X <= pos_x_end && pos_y_start <= evt.Y && evt.Y <= pos_y_end)
                {
                    double movevalue = xaxis;

                    if (ctx.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        // Octave positions are band indices; adding 0.5 and truncating picks the
                        // nearest band, so a click at 2.7 gives 3.2 and band 3.
                        double newx = xaxis + 0.5;
                        var points = this.PointFreqX;
                        // Past the last band the value becomes Length − 1.
                        if (points.Length < xaxis)
                        {
                            movevalue = points.Length - 1;
                        }
                        else if (xaxis < -0.5 && !rufelange)
                        {
                            // Left of band 0 with no band selected, the click is read from custom
                            // axis 0 as a summary bar.
                            movevalue = tChart.Axes.Custom[0].CalcPosPoint(evt.X);
                        }
                        else
                        {
                            // With a band selected, positions left of band 0 clamp to band 0.
                            if (rufelange)
                            {
                                if (newx < 0)
                                {
                                    newx = 0;
                                }
                            }
                            newx = (int)newx;
                            // Clamps to the last band before indexing.
                            newx = (newx > points.Length - 1) ? points.Length - 1 : newx;
                            movevalue = points[(int)newx];
                        }
                    }
                    else if (ChContext.Parameter.Axis.FreqFFTRange == FreqFFTRange.FFT)
                    {
                        // In FreqFFTRange.FFT mode any negative position is read from custom axis
                        // 0 as a summary bar.
                        if (calcPosXValue < 0)
                        {
                            movevalue = tChart.Axes.Custom[0].CalcPosPoint(evt.X);
                        }
                    }
                    else
                    {
                        // Otherwise positions below FreqAxisXMin, mapped to log coordinates on a
                        // log axis, are read as summary bars.
                        var isLogDisplay = ChContext.Parameter.Axis.IsFreqAxisLogDisplay;
                        var xMax = ChContext.Parameter.Axis.FreqAxisXMax;
                        var xMin = ChContext.Parameter.Axis.FreqAxisXMin;

                        if (isLogDisplay)
                        {
                            var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                            var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                            var resolution = (double)ChContext.Parameter.SamplingRate / ctx.FrameLength;
                            var xs = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / (double)FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                               .Select(i => new { i = i, h = i * resolution })
                                               .Where(a => xMin <= a.h && a.h <= xMax)
                                               .Select(a => a.h);

                            var lineCount = xs.Count() + 1;
                            xMax = LogConverter.ToLogHz(xMax, lower, upper, lineCount, resolution);
                            xMin = LogConverter.ToLogHz(xMin, lower, upper, lineCount, resolution);
                        }

                        if (calcPosXValue < xMin)
                        {
                            movevalue = tChart.Axes.Custom[0].CalcPosPoint(evt.X);
                        }
                        else if (ChContext.Parameter.Axis.FreqAxisXMin == ChContext.Parameter.Axis.FreqAxisXMax)
                        {
                            // Equal limits leave no spectrum width, so the click is read from
                            // custom axis 0.
                            movevalue = tChart.Axes.Custom[0].CalcPosPoint(evt.X);
                        }
                    }

                    // MoveCursor snaps the value; other graphs get the unsnapped value and snap it
                    // themselves.
                    this.MoveCursor(movevalue);

                    //他のチャートのカーソルをセット
                    if (this.FreqCursorSync != null)
                    {
                        FreqCursorSyncEventArgs ea = new FreqCursorSyncEventArgs();
                        ea.XValue = movevalue;
                        this.FreqCursorSync(this, ea);
                    }
                }
            }
            catch (Exception ea)
            {
                this.TraceLog(ea);
                Console.WriteLine(ea.Message);
            }
        }

        /// <summary>
        /// Lets the helper draw its bottom line for log axes after every chart draw.
        /// </summary>
        private void tChart_AfterDraw(object sender, Steema.TeeChart.Drawing.Graphics3D g)
        {
            m_GraphBase.DrawLogAxisBottomLine(tChart);
        }

        /// <summary>
        /// Assigns only on change; the CursorValue setter rewrites labels and parameters, so this
        /// check is what ends the parameter round trip.
        /// </summary>
        private void SetCursorValue(double x)
        {
            if (this.CursorValue != x)
            {
                this.CursorValue = x;
            }
        }
        /// <summary>
        /// Snaps a requested position and stores it. Negative values go to the nearer summary bar
        /// when POA is on and to the first bar otherwise; other values snap to the nearest
        /// PointFreqX entry, stored as that value for FFT and as its index for octave data.
        /// Invalidate redraws the cursor line.
        /// </summary>
        private void MoveCursor(double prmValue)
        {
            var xvalue = prmValue;
            var ctx = ChContext.Parameter.AnalysisOrGvAnalysis;
            if (xvalue < 0)
            {
                if (ctx.IsPOA)
                {
                    double movevalue = 0;
                    int index = 0;

                    Functions.SearchApproximateValue(new double[] { m_GraphBase.AP_XVALUE_CENTER, m_GraphBase.POA_XVALUE_CENTER }, xvalue, ref movevalue, ref index);
                    if (index == 0)
                    {
                        this.SetCursorValue(movevalue);
                    }
                    else
                    {
                        this.SetCursorValue(movevalue);
                    }
                }
                else
                {
                    this.SetCursorValue(m_GraphBase.AP_XVALUE_CENTER);
                }
            }
            else
            {
                var xaxis = this.PointFreqX;
                // Without PointFreqX the cursor stays put.
                if (xaxis != null)
                {
                    double movevalue = 0;
                    int index = 0;

                    Functions.SearchApproximateValue(xaxis, xvalue, ref movevalue, ref index);

                    switch (ctx.FreqAnalysisType)
                    {
                        case FreqAnalysisType.FFT: this.SetCursorValue(movevalue); break;
                        case FreqAnalysisType.OCT: this.SetCursorValue(index); break;
                    }
                }
            }

            this.tChart.Invalidate();
        }

        /// <summary>
        /// 重み付けメニューの値を表示ラベルに認識させるために必要
        /// 他のレイヤ上でレイヤ上でプロパティ表示させるときに必要
        /// </summary>
        public void tsmiWeighting_Paint()
        {
            // Repaints so the weighting icon follows a new menu choice.
            tChart.Invalidate();
        }

        /// <summary>
        /// 積分微分メニューの値を表示ラベルに認識させるために必要
        /// 他のレイヤ上でレイヤ上でプロパティ表示させるときに必要
        /// </summary>
        public void tsmiIntegral_Paint()
        {
            // Repaints so the integral-differential icon follows a new menu choice.
            tChart.Invalidate();
        }

        /// <summary>
        /// キー入力をさせるために必要
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tChart_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (!IsLoaded())
            {
                return;
            }

            // Marks the arrow keys as input keys so they reach KeyDown instead of moving focus.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Steps the cursor with Left/Right. From the first summary bar, Left jumps to the last
        /// point and Right to the POA bar when POA is on, else to the first point; from the POA
        /// bar, Left goes to the first bar and Right to the first point. Inside the spectrum the
        /// cursor moves by the current step; a fresh press wraps onto a bar at either end, a held
        /// key clamps.
        /// </summary>
        private void tChart_KeyDown(object sender, KeyEventArgs e)
        {
            if (!IsLoaded())
            {
                return;
            }


            var ctx = ChContext.Parameter.AnalysisOrGvAnalysis;
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                // Holding a key on FFT data: presses 1–9 move 1 point, from the 10th press 10
                // points and from the 20th 100 points; octave data resets the counter to 2 after
                // every press, so its step stays 1.
                if (mCursorIncrement == 10)
                {
                    mCursorAddIncrement = 10;
                }
                else if (mCursorIncrement == 20)
                {
                    mCursorAddIncrement = 100;
                }

                var xvalue = CursorValue;
                var xaxis = PointFreqX;

                var index = 0;
                var add = mCursorAddIncrement;
                double move_pos = 0;

                if (xvalue < 0)
                {
                    if (xvalue == m_GraphBase.AP_XVALUE_CENTER)
                    {
                        if (e.KeyCode == Keys.Left)
                        {
                            move_pos = xaxis[xaxis.Length - 1];
                        }
                        else if (ctx.IsPOA)
                        {
                            move_pos = m_GraphBase.POA_XVALUE_CENTER;
                        }
                        else
                        {
                            move_pos = xaxis[0];
                        }
                    }
                    else if (xvalue == m_GraphBase.POA_XVALUE_CENTER)
                    {
                        if (e.KeyCode == Keys.Left)
                        {
                            move_pos = m_GraphBase.AP_XVALUE_CENTER;
                        }
                        else
                        {
                            move_pos = xaxis[0];
                        }
                    }
                }
                else
                {
                    var is_right = e.KeyCode == Keys.Right ? true : false;
                    if (!is_right)
                    {
                        add = -add;
                    }

                    if (ctx.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        // Octave cursors already hold the band index.
                        index = (int)xvalue;
                    }
                    else if (ctx.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        // FFT cursors hold an axis position, and its nearest point gives the
                        // index.
                        Functions.SearchApproximateValue(xaxis, xvalue, ref index);
                    }

                    // Past the right end a fresh press wraps to the first bar, a held key stops on
                    // the last point.
                    if (xaxis.Length <= (index + add))
                    {
                        if (mCursorIncrement == 1)
                        {
                            move_pos = m_GraphBase.AP_XVALUE_CENTER;
                        }
                        else
                        {
                            move_pos = xaxis[xaxis.Length - 1];
                        }
                    }
                    else if ((index + add) < 0)
                    {
                        // Past the left end a fresh press goes to the POA bar when POA is on,
                        // otherwise to the first bar.
                        if (mCursorIncrement == 1)
                        {
                            if (ctx.IsPOA)
                            {
                                move_pos = m_GraphBase.POA_XVALUE_CENTER;
                            }
                            else
                            {
                                move_pos = m_GraphBase.AP_XVALUE_CENTER;
                            }
                        }
                        else
                        {
                            //OCTの場合は０になる
                            if (ctx.FreqAnalysisType == FreqAnalysisType.OCT)
                            {
                                // A held key stops octave cursors on the first band; for FFT
                                // move_pos keeps its initial 0.
                                move_pos = xaxis[0];
                            }
                        }
                    }
                    else
                    {
                        // The target point goes through the search again before the move.
                        var pos = xaxis[index + add];
                        Functions.SearchApproximateValue(xaxis, pos, ref move_pos);
                    }
                }

                FreqCursorSyncEventArgs ea = new FreqCursorSyncEventArgs();
                // MoveCursor snaps and stores; other graphs get the same target.
                this.MoveCursor(move_pos);
                ea.XValue = move_pos;
                if (FreqCursorSync != null)
                {
                    FreqCursorSync(this, ea);
                }

                //カーソルが合った後にインクリメントを増やす
                mCursorIncrement = ctx.FreqAnalysisType == FreqAnalysisType.OCT ? 2 : mCursorIncrement + 1;
            }
        }

        /// <summary>
        /// KeyUp restores single steps and re-enables wrapping onto the bars.
        /// </summary>
        private void tChart_KeyUp(object sender, KeyEventArgs e)
        {
            mCursorIncrement = 1;
            mCursorAddIncrement = 1;
        }

        /// <summary>
        /// Starts a whole-band drag when the press lands inside the band and records the press
        /// point for MouseMove; small tiles and presses while the chart shows the VSplit cursor are
        /// ignored.
        /// </summary>
        private void tChart_MouseDown(object sender, MouseEventArgs e)
        {
            if (!IsLoaded() || IsSmallSize)
            {
                return;
            }

            if (tChart.Cursor == Cursors.VSplit)
            {
                return;
            }

            var xpoints = PointFreqX;
            double point = 0;
            int index = 0;
            var valuePOAStart = this.POARangeColorBand.Start;
            var valuePOAEnd = this.POARangeColorBand.End;

            var value = tChart.Axes.Bottom.CalcPosPoint(e.X);
            // The press is snapped to the nearest point before being compared with the band
            // bounds.
            Functions.SearchApproximateValue(xpoints, value, ref point, ref index);

            //Poa掴むとき用
            if (point >= valuePOAStart && point <= valuePOAEnd)
            {
                SelectedMousePosCurrent = point;
                this.m_isColorBandDragging = true;
            }

            ClickedPoint = new Point(e.X, e.Y);
        }

        /// <summary>
        /// Changes only the bounds that differ, then repaints; 0 and 0 is the cleared state.
        /// </summary>
        private void SetPOARange(double start, double end)
        {
            if (POARangeColorBand.Start != start)
            {
                POARangeColorBand.Start = start;
            }
            if (POARangeColorBand.End != end)
            {
                POARangeColorBand.End = end;
            }
            tChart.Refresh();
            tChart.Invalidate();
        }

        /// <summary>
        /// Left-button drags in POA mode, once the pointer has left the drag rectangle around the
        /// press, either move the whole band or draw a new one from the press point to the pointer;
        /// the band is then kept inside the bottom axis and sent to other graphs.
        /// </summary>
        private void tChart_MouseMove(object sender, MouseEventArgs e)
        {
            if (!IsLoaded() || IsSmallSize)
            {
                return;
            }

            // The combined parameter view; IsLoaded above guarantees a context.
            var ctx = ChContext.ToMaybe().Select(p => p.Parameter.AnalysisOrGvAnalysis).Return(null);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }


            if (IsShouldMove(ClickedPoint, e) && ctx.IsPOA)
            {
                var xpoints = this.PointFreqX;

                var xaxis = tChart.Axes.Bottom.CalcPosPoint(e.X);
                double selectPosCurrent = 0;
                double poaRangeNewCoordinateStart = 0;
                double poaRangeNewCoordinateEnd = 0;

                // Octave positions stay fractional band indices; FFT positions snap to a line.
                if (ctx.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    selectPosCurrent = xaxis;
                }
                else
                {
                    Functions.SearchApproximateValue(xpoints, xaxis, ref selectPosCurrent);
                }

                if (this.m_isColorBandDragging)
                {
                    //ドラッグ量が多すぎるで座標が変になる問題を回避
                    double moveRange = selectPosCurrent - SelectedMousePosCurrent;
                    // Shifts by the pointer's movement: band 100..200 with the previous position
                    // 150 and the current one 170 becomes 120..220.
                    double poaRangeStart = this.POARangeColorBand.Start + moveRange;
                    double poaRangeEnd = this.POARangeColorBand.End + moveRange;

                    //最大値より大きくなったら
                    var maxValue = xpoints.Max();
                    var minValue = xpoints.Min();
                    // Keeps the width at either end: with points reaching only 210, 120..220
                    // becomes 110..210.
                    if (poaRangeStart <= minValue)
                    {
                        poaRangeEnd -= (poaRangeStart - minValue);
                        poaRangeStart = minValue;
                    }
                    else if (poaRangeEnd >= maxValue)
                    {
                        poaRangeStart -= (poaRangeEnd - maxValue);
                        poaRangeEnd = maxValue;
                    }

                    // Both edges snap to points.
                    Functions.SearchApproximateValue(xpoints, poaRangeStart, ref poaRangeNewCoordinateStart);
                    Functions.SearchApproximateValue(xpoints, poaRangeEnd, ref poaRangeNewCoordinateEnd);

                    SetPOARange(poaRangeNewCoordinateStart, poaRangeNewCoordinateEnd);
                    // The next move is measured from here.
                    SelectedMousePosCurrent = selectPosCurrent;
                }
                else
                {
                    // A new band starts at the press position.
                    xaxis = tChart.Axes.Bottom.CalcPosPoint(ClickedPoint.X);

                    if (ctx.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        // Octave: a zero-width band at the press index, before the end follows the
                        // pointer.
                        SetPOARange(xaxis, xaxis);
                    }
                    else
                    {
                        double poaStart = 0;
                        Functions.SearchApproximateValue(xpoints, xaxis, ref poaStart);
                        SetPOARange(poaStart, this.POARangeColorBand.End);
                    }

                    // The end follows the pointer when it differs from the start.
                    if (selectPosCurrent != this.POARangeColorBand.Start)
                    {
                        SetPOARange(this.POARangeColorBand.Start, selectPosCurrent);
                    }
                }

                //ドラッグして左にぶつかった場合
                if (this.tChart.Axes.Bottom.Minimum > this.POARangeColorBand.Start)
                {
                    // Start left of the axis: a drag moves the end right by the same amount to
                    // keep the width, a drawn band only pins the start.
                    double poaRangeEnd = this.POARangeColorBand.End;

                    //ドラッグモードの場合はずらす
                    if (m_isColorBandDragging)
                    {
                        double range = this.tChart.Axes.Bottom.Minimum - this.POARangeColorBand.Start;
                        poaRangeEnd += range;
                    }

                    SetPOARange(this.tChart.Axes.Bottom.Minimum, poaRangeEnd);
                }
                else if (this.tChart.Axes.Bottom.Maximum < this.POARangeColorBand.Start)
                {
                    // A start beyond the axis maximum is pinned to it.
                    SetPOARange(this.tChart.Axes.Bottom.Maximum, this.POARangeColorBand.End);
                }

                //ドラッグして右にぶつかった場合
                if (this.tChart.Axes.Bottom.Maximum < this.POARangeColorBand.End)
                {
                    // End beyond the axis maximum: a drag pulls the start back by the overshoot, a
                    // drawn band is only pinned.
                    double poaRangeStart = this.POARangeColorBand.Start;

                    if (m_isColorBandDragging)
                    {
                        double range = this.POARangeColorBand.End - this.tChart.Axes.Bottom.Maximum;
                        poaRangeStart -= range;
                    }
                    SetPOARange(poaRangeStart, this.tChart.Axes.Bottom.Maximum);
                }
                else if (this.tChart.Axes.Bottom.Minimum > this.POARangeColorBand.End)
                {
                    // An end below the axis minimum is pinned to it.
                    SetPOARange(this.POARangeColorBand.Start, this.tChart.Axes.Bottom.Minimum);
                }
                //他のチャートのカーソルをセット
                if (this.SyncFreqColorBandMoving != null)
                {
                    // Live bounds for the other graphs' SyncColorBandMoving.
                    FreqColorBandSyncEventArgs ea = new FreqColorBandSyncEventArgs();
                    ea.Start = this.POARangeColorBand.Start;
                    ea.End = this.POARangeColorBand.End;
                    this.SyncFreqColorBandMoving(this, ea);
                }
            }
        }

        /// <summary>
        /// On left release with a nonzero band, a valid range is snapped and stored; an octave
        /// range wholly outside the bands clears the band and tells other graphs to clear theirs.
        /// Drag state resets on every release.
        /// </summary>
        private void tChart_MouseUp(object sender, MouseEventArgs e)
        {
            if (!IsLoaded() || IsSmallSize)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                if (POARangeColorBand.Start != POARangeColorBand.End)
                {
                    var start = this.POARangeColorBand.Start;
                    var end = this.POARangeColorBand.End;
                    if (this.IsCalcPOARange(start, end))
                    {
                        this.ProcSelectionRangeConvert(ref start, ref end);
                        this.UpdatePoaRange(start, end);
                    }
                    else
                    {
                        this.SetPOARange(0, 0);

                        if (SyncFreqColorBandClear != null)
                        {
                            SyncFreqColorBandClear(this, new FreqColorBandSyncEventArgs()
                            {
                                Start = 0.0,
                                End = 0.0,
                            });
                        }
                    }
                }
            }
            ClickedPoint = Point.Empty;
            m_isColorBandDragging = false;
            SelectedMousePosCurrent = 0;
            this.Refresh();
        }

        /// <summary>
        /// Writes the snapped range into the active parameter view and into GvAnalysis or Analysis,
        /// whichever is active; those assignments raise the PropertyChanged handlers, which
        /// re-place the band. Other graphs get SyncFreqColorBandMoved only when a bound changed; an
        /// unchanged octave range makes them clear instead.
        /// </summary>
        private void UpdatePoaRange(double start, double end)
        {
            //ドラッグ終了
            var change = false;
            var ctx = ChContext.Parameter.AnalysisOrGvAnalysis;

            switch (ctx.FreqAnalysisType)
            {
                case FreqAnalysisType.FFT:
                    var rangeFft = ctx.PoaRangeFft;
                    if (rangeFft.Min != start)
                    {
                        rangeFft.Min = start;
                        change = true;
                    }
                    if (rangeFft.Max != end)
                    {
                        rangeFft.Max = end;
                        change = true;
                    }
                    if (rangeFft != ctx.PoaRangeFft)
                    {
                        ctx.PoaRangeFft = rangeFft;
                        if (ChContext.Parameter.GvAnalysis.IsEnabled)
                        {
                            ChContext.Parameter.GvAnalysis.PoaRangeFft = rangeFft;
                        }
                        else
                        {
                            ChContext.Parameter.Analysis.PoaRangeFft = rangeFft;
                        }
                    }
                    break;
                case FreqAnalysisType.OCT:
                    // Band1 selects the octave range, any other bandwidth the third-octave range.
                    var bandWidth = ctx.BandWidth;
                    //帯域このぽどっちか取ってきて、
                    //で値に設定

                    var range = bandWidth == BandWidth.Band1 ? ctx.PoaRangeOct : ctx.PoaRangeOct3rd;
                    if (range.Min != start)
                    {
                        range.Min = start;
                        change = true;
                    }

                    if (range.Max != end)
                    {
                        range.Max = end;
                        change = true;
                    }

                    // Written back only when a bound changed.
                    if (change)
                    {
                        if (bandWidth == BandWidth.Band1)
                        {
                            ctx.PoaRangeOct = range;
                            if (ChContext.Parameter.GvAnalysis.IsEnabled)
                            {
                                ChContext.Parameter.GvAnalysis.PoaRangeOct = range;
                            }
                            else
                            {
                                ChContext.Parameter.Analysis.PoaRangeOct = range;
                            }
                        }
                        else
                        {
                            ctx.PoaRangeOct3rd = range;
                            if (ChContext.Parameter.GvAnalysis.IsEnabled)
                            {
                                ChContext.Parameter.GvAnalysis.PoaRangeOct3rd = range;
                            }
                            else
                            {
                                ChContext.Parameter.Analysis.PoaRangeOct3rd = range;
                            }
                        }
                    }
                    else
                    {
                        // An unchanged octave range clears the other graphs' bands.
                        if (SyncFreqColorBandClear != null)
                        {
                            SyncFreqColorBandClear(this, new FreqColorBandSyncEventArgs()
                            {
                                Start = 0.0,
                                End = 0.0,
                            });

                        }
                    }
                    break;
            }

            //ドラッグにより座標が変更されているかチェック
            if (SyncFreqColorBandMoved != null)
            {
                // Moved carries Hz values, which receivers apply through SyncColorBandMoved.
                if (change)
                {
                    this.SyncFreqColorBandMoved(this, new FreqColorBandSyncEventArgs()
                    {
                        Start = start,
                        End = end,
                    });
                }
            }
        }

        /// <summary>
        /// Accepts every FFT range. For octave data the bounds are ordered and rounded to indices,
        /// and the range fails when its start is past the last band or its end is before band 0:
        /// with 10 bands, 10.4..12 fails, −3..−0.6 fails, and −3..2 passes and is clamped later by
        /// ProcSelectionRangeConvert.
        /// </summary>
        private bool IsCalcPOARange(double start, double end)
        {
            var result = true;
            var ctx = ChContext.Parameter.AnalysisOrGvAnalysis;

            //OCTの場合は、最小値の方が大きい場合入れ替える
            if (ctx.FreqAnalysisType == FreqAnalysisType.OCT)
            {
                // The swap is local; the caller's values keep their order.
                if (start > end)
                {
                    //入れ替え
                    double temp;
                    temp = start;
                    start = end;
                    end = temp;
                }

                //配列を超えている場合、False
                int setStrat = (int)Math.Round(start);
                // Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
                int setEnd = (int)Math.Round(end);
                if (setStrat >= this.PointFreqX.Length)
                {
                    result = false;
                }

                if (setEnd < 0)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Hook run after the band changes; empty here.
        /// </summary>
        protected virtual void CalcPOARange() { }

        /// <summary>
        /// Normalises the band and returns its bounds in Hz through start and end. FFT edges snap
        /// to PointFreqX and the band is set to those points, with log positions mapped back to
        /// linear Hz; octave edges round to band indices, clamp to the bar range, color those bars,
        /// clear the band and return the bands' frequencies.
        /// </summary>
        private void ProcSelectionRangeConvert(ref double start, ref double end)
        {
            var ctx = ChContext.Parameter.AnalysisOrGvAnalysis;
            SetPOARange(start, end);

            if (POARangeColorBand.Start > POARangeColorBand.End)
            {
                // Reversed bounds are swapped so Start never exceeds End.
                SetPOARange(POARangeColorBand.End, POARangeColorBand.Start);
            }

            FreqColorBandSyncEventArgs ea = new FreqColorBandSyncEventArgs();

            double value1 = 0;
            double value2 = 0;

            if (ctx.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                var xvs = PointFreqX;
                var xvsStart = POARangeColorBand.Start;
                var xvsEnd = POARangeColorBand.End;

                Functions.SearchApproximateValue(xvs, xvsStart, ref value1);
                Functions.SearchApproximateValue(xvs, xvsEnd, ref value2);
                // The band now sits exactly on points.
                SetPOARange(value1, value2);

                // The returned values must be Hz, so on a log axis both the points and the band
                // edges go through ToLinHz and are matched again.
                if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                {
                    var lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                    var upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                    var resolution = (double)ChContext.Parameter.SamplingRate / ctx.FrameLength;
                    var xs = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / (double)FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                       .Select(i => new { i = i, h = i * resolution })
                                       .Where(a => lower <= a.h && a.h <= upper)
                                       .Select(a => a.h);

                    var lineCount = xs.Count() + 1;
                    var a1 = xvs.Select(x => LogConverter.ToLinHz(x, lower, upper, lineCount, resolution)).ToArray();
                    xvsStart = LogConverter.ToLinHz(xvsStart, lower, upper, lineCount, resolution);
                    xvsEnd = LogConverter.ToLinHz(xvsEnd, lower, upper, lineCount, resolution);

                    Functions.SearchApproximateValue(a1, xvsStart, ref value1);
                    Functions.SearchApproximateValue(a1, xvsEnd, ref value2);
                }

                ea.Start = value1;
                ea.End = value2;
            }
            else if (ctx.FreqAnalysisType == FreqAnalysisType.OCT)
            {
                var xvs = PointFreqX;
                // Rounds as IsCalcPOARange does: with PointFreqX {31.5, 63, 125, 250, 500, 1000},
                // a band 1.6..4.4 highlights bands 2..4 and returns 125 and 500.
                int index1 = (int)Math.Round(POARangeColorBand.Start);
                int index2 = (int)Math.Round(POARangeColorBand.End);
                if (index1 < 0)
                {
                    index1 = 0;
                }
                if (index2 >= xvs.Length)
                {
                    index2 = xvs.Length - 1;
                }
                value1 = xvs[index1];
                value2 = xvs[index2];
                this.OctBandColorChange(index1, index2);
                // Octave selections show as bar colors, so the band is emptied.
                SetPOARange(0, 0);
                ea.Start = value1;
                ea.End = value2;
            }

            start = ea.Start;
            end = ea.End;
        }

        /// <summary>
        /// Colors the frequency bars: the n-th series titled with GRAPH_NAME_FREQ is bar n, bars
        /// within [nStartIndex, nEndIndex] get the highlighted OCT color and the rest the normal
        /// one, both chosen by the double stored in the series Tag; highlighted bars are looked up
        /// again by name.
        /// </summary>
        private void OctBandColorChange(int nStartIndex, int nEndIndex)
        {
            int i = 0;
            int cnt = 0;
            for (i = 0; i < tChart.Series.Count; i++)
            {
                if (tChart.Series[i].Title.StartsWith(GRAPH_NAME_FREQ))
                {
                    if (nStartIndex <= cnt && cnt <= nEndIndex)
                    {
                        m_GraphBase.GetGraph(tChart, GRAPH_NAME_FREQ + "_" + cnt).Color = Functions.GetOCTColor(ChContext.Parameter, (double)tChart.Series[i].Tag, true);
                    }
                    else
                    {
                        tChart.Series[i].Color = Functions.GetOCTColor(ChContext.Parameter, (double)tChart.Series[i].Tag, false);
                    }
                    cnt++;
                }
            }
        }


        /// <summary>
        /// Tells whether the pointer has left a SystemInformation.DragSize rectangle centred on the
        /// press: with a 4×4 size and a press at (100, 50) the rectangle covers x 98–101 and y
        /// 48–51, so (103, 50) counts as a move; Point.Empty never does.
        /// </summary>
        private bool IsShouldMove(Point pSelectedPoint, MouseEventArgs e)
        {
            if (pSelectedPoint == Point.Empty)
            {
                return false;
            }

            Rectangle r = new Rectangle(
                pSelectedPoint.X - SystemInformation.DragSize.Width / 2,
                pSelectedPoint.Y - SystemInformation.DragSize.Height / 2,
                SystemInformation.DragSize.Width,
                SystemInformation.DragSize.Height);
            return r.Contains(e.X, e.Y) == false;
        }

        /// <summary>
        /// Loaded means a bound context plus PointFreq and PointOA; PointFreqX is not checked.
        /// </summary>
        private bool IsLoaded()
        {
            return ChContext != null && PointFreq != null && PointOA != null;
        }

        /// <summary>
        /// Up/Down in the X readout step to the next higher or lower entry of the rate table (FFT:
        /// sampling rate, frame length, window and overlap; octave: sampling rate) and show it;
        /// nothing is stored until the box loses focus, and read-only boxes ignore the keys.
        /// </summary>
        private void lblCursorX_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode != Keys.Up && e.KeyCode != Keys.Down) || lblCursorX.ReadOnly)
            {
                return;
            }

            double value = 0;
            double[] rates = new double[1];
            var ctx = ChContext.Parameter.AnalysisOrGvAnalysis;
            if (ctx.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                rates = Functions.GetPoaRateFFT(ChContext.Parameter.SamplingRate, ctx.FrameLength, ctx.WindowType, ctx.OverlapLength);
                lblCursorX.NumberOfAfterDigitsWhenGotFocus = 6;
                lblCursorX.NumberOfAfterDigitsWhenLostFocus = 3;
            }
            else if (ctx.FreqAnalysisType == FreqAnalysisType.OCT)
            {
                rates = Functions.GetPoaRateOct(ChContext.Parameter.SamplingRate);
                lblCursorX.NumberOfAfterDigitsWhenGotFocus = 0;
                lblCursorX.NumberOfAfterDigitsWhenLostFocus = 0;
            }

            if (e.KeyCode == Keys.Up)
            {
                value = CommonFunction.GetInstance().GetNextUpperVal(lblCursorX.Value, rates);
            }
            else
            {
                value = CommonFunction.GetInstance().GetNextLowerVal(lblCursorX.Value, rates);
            }

            lblCursorX.Validate(ctx.FreqAnalysisType == FreqAnalysisType.OCT, ctx.IsPOA, ChContext.Parameter.Axis.FreqAxisXMin, ChContext.Parameter.Axis.FreqAxisXMax, value);
        }

        /// <summary>
        /// Commits the typed value: validates the text and stores it in FreqGraphCursorFft or
        /// FreqGraphCursorOct, which moves the cursor through Parameter_PropertyChanged, then
        /// refreshes the readouts.
        /// </summary>
        private void lblCursorX_Leave(object sender, EventArgs e)
        {
            if (ChContext == null)
            {
                return;
            }

            var ctx = ChContext.Parameter.AnalysisOrGvAnalysis;
            if (ctx.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                lblCursorX.Validate(false, ChContext.Parameter.Analysis.IsPOA, ChContext.Parameter.Axis.FreqAxisXMin, ChContext.Parameter.Axis.FreqAxisXMax, double.NaN);
                ChContext.Parameter.FreqGraphCursorFft = lblCursorX.Value;
            }
            else if (ctx.FreqAnalysisType == FreqAnalysisType.OCT)
            {
                lblCursorX.Validate(true, ctx.IsPOA, ChContext.Parameter.Axis.FreqAxisXMin, ChContext.Parameter.Axis.FreqAxisXMax, double.NaN);
                ChContext.Parameter.FreqGraphCursorOct = lblCursorX.Value;
            }

            cursorLine_Change();
        }
        #endregion

        /// <summary>
        /// Raises ChangeActiveGraph when a handler is attached.
        /// </summary>
        public void OnChangeActiveGraph(int index)
        {
            if (this.ChangeActiveGraph != null)
            {
                this.ChangeActiveGraph(index);
            }
        }

        /// <summary>
        /// Raises ChangeCalcType when a handler is attached.
        /// </summary>
        public void OnChangeCalcType(string type)
        {
            if (this.ChangeCalcType != null)
            {
                this.ChangeCalcType(type);
            }
        }

        public Bitmap GetChartBitmap()
        {
            return tChart.Bitmap;
        }

        /// <summary>
        /// Screen position of the chart's left edge, raised by the header row's height so it
        /// includes the readouts.
        /// </summary>
        public Point GetChartPointToScreen()
        {
            return this.tChart.PointToScreen(new Point(this.tChart.Left, this.tChart.Top - panel1.Height));
        }

        #region プロパティ

        /// <summary>
        /// Holds whatever parent control the caller assigns.
        /// </summary>
        public UserControl MyParentControl
        {
            get { return MyParennt; }
            set { MyParennt = value; }
        }

        public Steema.TeeChart.TChart MyChart
        {
            get { return tChart; }
        }

        public string AnalysisType
        {
            get
            {
                return this.lblAnalysisType.Text;
            }
        }

        public string AnalysisCharacteristic
        {
            get
            {
                return this.lblAnalysisCharacteristic.Text;
            }
        }

        /// <summary>
        /// Summary values; index 0 is the first bar and index 1 the POA bar, as the readouts read
        /// them.
        /// </summary>
        public FPoint[] PointOA
        {
            get;
            protected set;
        }

        /// <summary>
        /// Spectrum points; DrawFFTGraph reads their X extent.
        /// </summary>
        public FPoint[] PointFreq
        {
            get;
            protected set;
        }

        /// <summary>
        /// X positions used to snap the cursor and band; octave cursors hold indices into this
        /// array.
        /// </summary>
        public double[] PointFreqX
        {
            get;
            protected set;
        }
        /// <summary>
        /// Y values parallel to PointFreqX, read at the cursor index.
        /// </summary>
        public double[] PointFreqY
        {
            get;
            protected set;
        }

        /// <summary>
        /// Set by MakeGraph and cleared in the Disposed handler.
        /// </summary>
        public ChannelContext ChContext { get; protected set; }

        /// <summary>
        /// Small-tile mode: with a graph loaded it hides the band's edge lines, the cursor line and
        /// the bottom-axis labels; the header row follows the flag in every case.
        /// </summary>
        public bool IsSmallSize
        {
            get
            {
                return this.isSmallSize;
            }
            set
            {
                this.isSmallSize = value;
                if (IsLoaded())
                {
                    if (POARangeColorBand != null)
                    {
                        this.POARangeColorBand.StartLine.Active = !value;
                        this.POARangeColorBand.EndLine.Active = !value;
                    }
                    this.IsCursorLineActive = !value;
                    //Ｘ軸文字　通常１行
                    m_GraphBase.VisibleAxesXLabel(tChart, !value);
                }
                panel1.Visible = !value;
            }
        }

        /// <summary>
        /// Every assignment refreshes the readouts and writes the parameters back; SetCursorValue
        /// skips unchanged values.
        /// </summary>
        private double CursorValue
        {
            get { return m_CursorValue; }
            set
            {
                m_CursorValue = value;
                this.cursorLine_Change();
            }
        }

        /// <summary>
        /// Read by DrawCursorLine; MakeGraph turns it on, ClearFreqGraph and small tiles turn it
        /// off.
        /// </summary>
        public bool IsCursorLineActive { get; set; }

        /// <summary>
        /// Setting it repaints the panel so the blue frame appears or disappears.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                isActive = value;
                panelGraph.Invalidate();
            }
        }
        #endregion

        #region カスタムイベント
        #region 周波数カーソル
        /// <summary>
        /// Carries a clicked or stepped cursor position to other graphs.
        /// </summary>
        public class FreqCursorSyncEventArgs : EventArgs
        {
            public double XValue
            {
                get;
                set;
            }
        }

        public event FreqCursorSyncEventHandler FreqCursorSync;
        public delegate void FreqCursorSyncEventHandler(object sender, FreqCursorSyncEventArgs e);
        #endregion

        #region 色帯
        /// <summary>
        /// Band bounds exchanged between graphs.
        /// </summary>
        public class FreqColorBandSyncEventArgs : EventArgs
        {
            public double Start
            {
                get;
                set;
            }

            public double End
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Moved carries the final bounds in Hz, Moving the live bounds in axis coordinates, Clear
        /// 0 and 0.
        /// </summary>
        public event FreqColorBandSyncEventHandler SyncFreqColorBandMoved;
        public event FreqColorBandSyncEventHandler SyncFreqColorBandMoving;
        public event FreqColorBandSyncEventHandler SyncFreqColorBandClear;
        public delegate void FreqColorBandSyncEventHandler(object sender, FreqColorBandSyncEventArgs e);
        #endregion

        #region タブ選択
        /// <summary>
        /// Raised on left click with 3 for TileBaseBarGraphCalc and 2 for TileBaseBarGraphCursor.
        /// </summary>
        public event ChangeActiveGraphEventHandler ChangeActiveGraph;
        public delegate void ChangeActiveGraphEventHandler(int index);
        #endregion

        #region 解析方式切換
        /// <summary>
        /// Raised through OnChangeCalcType with a type string.
        /// </summary>
        public event ChangeCalcTypeEventHandler ChangeCalcType;
        public delegate void ChangeCalcTypeEventHandler(string type);
        #endregion
        #endregion

        #region フレーム番号
        /// <summary>
        /// Text and visibility of the box PosSetFrameNo draws.
        /// </summary>
        protected class FrameNoBox
        {
            public string Message
            {
                get;
                set;
            }

            public bool Visible
            {
                get;
                set;
            }
        }
        #endregion
    }

}
