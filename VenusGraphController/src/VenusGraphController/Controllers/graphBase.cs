/*
 * Configures TeeChart charts for measurement views. It sets axis limits, titles and label items
 * from calibrated values, and builds log-frequency labels whose unlabelled minor ticks are drawn
 * by AfterDraw handlers kept in tempDraw. It also adds AP/OA/POA and octave bars on a custom axis,
 * colour-band markers and cursors, and date or elapsed-time text for axis labels and masked text
 * boxes. Custom axis 0 is created by AxisCreateOAFreqX, which AxisCreateFFTFreqX and
 * AxisCreateOCTFreqX call. DrawOAGraph needs that axis, and SetFont and VisibleAxesXLabel also act
 * on it. The label builders read the current axis limits, so the axis must be scaled before they
 * run. Time formatting reads the display settings through Core.Instance on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using VenusCommon;
using VenusCore.Gears;
using VenusCore.Gears.Calculations.Actions;
using Haskellable;
using Haskellable.Code.Guards;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Modules.AxisValues;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Contexts;
using static Drameza.CalculationModule.BandFilters;
using static Drameza.CalculationModule.IntegralDifferentialFilter;

namespace VenusGraphController.Controllers
{
    /// <summary>
    /// Shared helper for chart axes, series, marker bands, cursors and masked date text. tempDraw
    /// holds one AfterDraw handler per chart so that each rebuild can detach the handler it added
    /// before.
    /// </summary>
    public class graphBase
    {
        #region -  ÉÅÉìÉoïœêî  -

        /// <summary>
        /// This field has no initialiser, and no constructor in the class assigns it, so it holds
        /// 0.0. With POA the custom axis therefore runs from APPOA_XVALUE_MIN (−3.5) to 0. Without
        /// POA it runs to −1.5.
        /// </summary>
        public readonly double APPOA_XVALUE_MAX;

        /// <summary>
        /// This is the midpoint of the AP bar: (−3 + −2) / 2 = −2.5. AxisCreateOAFreqX puts the AP
        /// or OA label here, so it sits under the bar that DrawOAGraph draws between AP_XVALUE_LEFT
        /// and AP_XVALUE_RIGHT.
        /// </summary>
        public readonly double AP_XVALUE_CENTER = -2.5;

        public readonly double AP_XVALUE_LEFT = -3d;

        public readonly double AP_XVALUE_RIGHT = -2d;

        /// <summary>
        /// This is the midpoint of the POA bar: (−1.5 + −0.5) / 2 = −1.0. The POA label is placed
        /// at this value on custom axis 0.
        /// </summary>
        public readonly double POA_XVALUE_CENTER = -1d;

        public readonly double POA_XVALUE_LEFT = -1.5d;

        public readonly double POA_XVALUE_RIGHT = -0.5d;

        /// <summary>
        /// This is half a unit left of the AP bar's left edge at −3, so a margin separates the bar
        /// from the start of the custom axis.
        /// </summary>
        public readonly double APPOA_XVALUE_MIN = -3.5;

        /// <summary>
        /// Keyed by chart. Each rebuild of the spectrogram or FFT axis replaces the entry, and the
        /// old handler is detached from AfterDraw first so ticks are not drawn twice.
        /// </summary>
        private IDictionary<TChart, PaintChartEventHandler> tempDraw = new Dictionary<TChart, PaintChartEventHandler>();
        #endregion

        #region -  äÓμ‡âºëzä÷êî  -

        /// <summary>
        /// é≤ê›íËÅiì˙éûÅj
        /// </summary>
        public void GraphAxesXForTime(TChart graph, long min, long max, string AexsLabel = "")
        {
            //é≤É^ÉCÉgÉãÇÃê›íË
            if (AexsLabel.Length > 0)
            {
                // Lines is given one entry that equals the caption, so Caption and Lines hold the
                // same text after the call.
                graph.Axes.Bottom.Title.Caption = AexsLabel;
                graph.Axes.Bottom.Title.Visible = true;
                graph.Axes.Bottom.Title.Lines = new string[] { graph.Axes.Bottom.Title.Caption };
            }
            else
            {
                // An empty label hides the title and blanks both Caption and Lines, so no text
                // from an earlier call remains.
                graph.Axes.Bottom.Title.Caption = "";
                graph.Axes.Bottom.Title.Visible = false;
                graph.Axes.Bottom.Title.Lines = new string[] { "" };
            }

            //é≤ï`âÊê›íË
            graph.Walls.Back.Pen.Color = Color.DarkGray;

            //ÉOÉäÉbÉhê›íË
            graph.Axes.Bottom.Grid.Style = DashStyle.Solid;

            //ç≈ëÂílÇ™0à»äOÇ»ÇÁé≤çXêV
            if (max != long.MinValue)
            {
                // long.MinValue is the caller's marker for automatic scaling. Any other value,
                // zero included, fixes the end of the axis. For example, max = 0 pins the maximum
                // at 0, but max = long.MinValue leaves it to the chart.
                graph.Axes.Bottom.AutomaticMaximum = false;
                graph.Axes.Bottom.Maximum = max;
                // MaximumOffset adds one pixel past the maximum so the last point is not clipped
                // against the wall.
                graph.Axes.Bottom.MaximumOffset = 1;
            }
            else
            {
                // In automatic mode the chart derives the maximum from the data. MaximumOffset is
                // not touched in this branch.
                graph.Axes.Bottom.AutomaticMaximum = true;
            }

            //ç≈è¨ílÇ™0à»äOÇ»ÇÁé≤çXêV
            if (min != long.MinValue)
            {
                // The minimum uses the same long.MinValue rule as the maximum. No offset is
                // applied at the low end.
                graph.Axes.Bottom.AutomaticMinimum = false;
                graph.Axes.Bottom.Minimum = min;
            }
            else
            {
                graph.Axes.Bottom.AutomaticMinimum = true;
            }
        }

        /// <summary>
        /// é≤ê›íËÅiÉÇÉjÉ^Å[Åj
        /// </summary>
        public void GraphAxesXForMonitor(TChart graph, long min, long max, string AexsLabel)
        {
            //é≤É^ÉCÉgÉãÇÃê›íË
            if (AexsLabel.Length > 0)
            {
                graph.Axes.Bottom.Title.Caption = AexsLabel;
                graph.Axes.Bottom.Title.Visible = true;
                graph.Axes.Bottom.Title.Lines = new string[] { graph.Axes.Bottom.Title.Caption };
            }
            else
            {
                graph.Axes.Bottom.Title.Caption = "";
                graph.Axes.Bottom.Title.Visible = false;
                graph.Axes.Bottom.Title.Lines = new string[] { "" };
            }

            //é≤ï`âÊê›íË
            graph.Walls.Back.Pen.Color = Color.DarkGray;

            //ÉOÉäÉbÉhê›íË
            graph.Axes.Bottom.Grid.Style = DashStyle.Solid;

            //ç≈ëÂílÇ™0à»äOÇ»ÇÁé≤çXêV
            if (max != long.MinValue)
            {
                // This matches GraphAxesXForTime except that MaximumOffset is not set, and
                // AexsLabel has no default. A null label throws at the Length check.
                graph.Axes.Bottom.AutomaticMaximum = false;
                graph.Axes.Bottom.Maximum = max;
            }
            else
            {
                graph.Axes.Bottom.AutomaticMaximum = true;
            }

            //ç≈è¨ílÇ™0à»äOÇ»ÇÁé≤çXêV
            if (min != long.MinValue)
            {
                graph.Axes.Bottom.AutomaticMinimum = false;
                graph.Axes.Bottom.Minimum = min;
            }
            else
            {
                graph.Axes.Bottom.AutomaticMinimum = true;
            }
        }

        /// <summary>
        /// é≤ê›íËÇx
        /// </summary>
        public void GraphAxesY(TChart graph, double min, double max, string AexsLabel, IntegralDifferential? IntegralDifferential, bool isGV)
        {
            // Exponent labelling is turned off, so the left labels print in their normal numeric
            // form.
            graph.Axes.Left.Labels.Exponent = false;
            graph.Axes.Left.Title.Caption = AexsLabel;
            graph.Axes.Left.Title.Lines = new string[] { graph.Axes.Left.Title.Caption };
            graph.Axes.Left.Title.Font.Brush.Color = Color.Black;
            // A blue title marks an integral or differential view, except in GV mode, where the
            // title stays black.
            if (IntegralDifferential != null && !isGV)
            {
                graph.Axes.Left.Title.Font.Brush.Color = Color.Blue;
            }

            //ç≈ëÂílÇ™0à»äOÇ»ÇÁé≤çXêV
            if (max != double.NegativeInfinity)
            {
                // double.NegativeInfinity plays the role that long.MinValue plays in the X
                // setters: it selects automatic scaling. Any finite value, or +∞, fixes the limit.
                graph.Axes.Left.AutomaticMaximum = false;
                graph.Axes.Left.Maximum = max;
            }
            else
            {
                graph.Axes.Left.AutomaticMaximum = true;
            }
            //ç≈è¨ílÇ™0à»äOÇ»ÇÁé≤çXêV
            if (min != double.NegativeInfinity)
            {
                // The minimum follows the same NegativeInfinity rule, independently of the
                // maximum, so one end can be fixed while the other stays automatic.
                graph.Axes.Left.AutomaticMinimum = false;
                graph.Axes.Left.Minimum = min;
            }
            else
            {
                graph.Axes.Left.AutomaticMinimum = true;
            }
        }

        /// <summary>
        /// é≤ê›íËÇxÅiÉXÉyÉNÉgÉçÉOÉâÉÄópÅj
        /// </summary>
        public void AxisCreateSpectrogramY(TChart graph, double dXMinValue, double dXMaxValue, string AexsLabel, IntegralDifferential? IntegralDifferential, Parameter parameter)
        {
            // Exponent is cleared here and then set again below from IsFreqAxisLogDisplay, once
            // the old label items have been removed.
            graph.Axes.Left.Labels.Exponent = false;
            graph.Axes.Left.Title.Caption = AexsLabel;
            graph.Axes.Left.Title.Lines = new string[] { graph.Axes.Left.Title.Caption };
            graph.Axes.Left.Title.Font.Brush.Color = Color.Black;
            // The colour rule matches GraphAxesY. The GV flag is read from parameter.GvAnalysis
            // instead of being passed in.
            if (IntegralDifferential != null && !parameter.GvAnalysis.IsEnabled)
            {
                graph.Axes.Left.Title.Font.Brush.Color = Color.Blue;
            }

            // Labels are rebuilt from scratch on each call; stale custom items would otherwise
            // stay on the axis.
            graph.Axes.Left.Labels.Items.Clear();
            // Exponent labelling is on for the log-frequency path and off for the linear path.
            graph.Axes.Left.Labels.Exponent = parameter.Axis.IsFreqAxisLogDisplay;
            // Detaches the handler added by an earlier call. When the chart has no entry, removing
            // null is a no-op.
            graph.AfterDraw -= tempDraw.ContainsKey(graph) ? tempDraw[graph] : null;
            if (!parameter.Axis.IsFreqAxisLogDisplay)
            {
                // On the linear path dXMinValue and dXMaxValue are Hz and become the axis limits
                // directly. The log path converts them to positions with ToLogHz first.
                graph.Axes.Left.Grid.Visible = true;
                graph.Axes.Left.AutomaticMaximum = false;
                graph.Axes.Left.Maximum = dXMaxValue;
                graph.Axes.Left.AutomaticMinimum = false;
                graph.Axes.Left.Minimum = dXMinValue;

                // Linear spectrogram axis: the real and view values are identical, so both
                // converters in the facade are the identity.
                var range = new AxisRange<IAxisValue>
                {
                    Min = new AxisValue() { RealValue = dXMinValue, ViewValue = dXMinValue },
                    Max = new AxisValue() { RealValue = dXMaxValue, ViewValue = dXMaxValue }
                };

                // Both converters are the identity, so every item the facade makes has equal
                // RealValue and ViewValue. The label position and the printed number are therefore
                // the same value.
                var facade = new AxisValueFactoryFacade(
                    Fn.New<double, double>(v => v),
                    Fn.New<double, double>(v => v),
                    AxisValueFactoryType.FluentFeeling);

                // Make turns the Min–Max range into the label items for the FluentFeeling factory
                // type. The items are added to the left axis in the order the facade returns them.
                var axisItems = facade.Make(range);
                var f = graph.Axes.Left.Labels.Items;
                foreach (var item in axisItems)
                {
                    // MakeValueString with isFreq true always uses the three-decimal format, so
                    // the dB flag and convert type passed here have no effect.
                    f.Add(item.RealValue, this.MakeValueString(true, false, CONVERT_TYPE.TYPE_SIMPLE, item.ViewValue));
                }
            }
            else
            {
                // NaN in the user range falls back to 0 Hz and to SamplingRate / ratio as the
                // upper limit.
                var lower = LogConverter.SafeNanValue(parameter.Axis.FreqAxisXMin, 0D);
                // A NaN upper limit becomes SamplingRate divided by the ratio from FrequencyRatio.
                // For a ratio of 2, a rate of 48000 gives 24000 Hz as the top of the mapped range.
                var upper = LogConverter.SafeNanValue(parameter.Axis.FreqAxisXMax, parameter.SamplingRate / FrequencyRatio.GetRatio(parameter.SamplingRate));
                // Bin width in Hz. For example, 51200 / 8192 gives 6.25 Hz per line. GV mode uses
                // its own frame length.
                double resolution = 0;
                // The resolution is used three times: to enumerate the bins, to drop decade labels
                // finer than one bin, and as the last argument of every ToLogHz call.
                if (!parameter.GvAnalysis.IsEnabled)
                    resolution = (double)parameter.SamplingRate / (double)parameter.Analysis.FrameLength;
                else
                    resolution = (double)parameter.SamplingRate / (double)parameter.GvAnalysis.FrameLength;

                // Counts the FFT bin frequencies that fall inside [lower, upper]. The count feeds
                // ToLogHz, which maps Hz onto the log-scaled axis positions.
                var hzs = Enumerable.Range(0, (int)(parameter.SamplingRate / FrequencyRatio.GetRatio(parameter.SamplingRate) / resolution))
                    .Select(i => new { i, h = i * resolution })
                    .Where(a => lower <= a.h && a.h <= upper)
                    .Select(a => a.h);
                // One more than the number of bins in range, because ToLogHz expects a line count
                // rather than a bin count.
                var lineCount = hzs.Count() + 1;
                // For example, a top of 20000 Hz at 6.25 Hz resolution enumerates 3200 bins, from
                // 0 to 19993.75 Hz. With lower 0 and upper 20000 all of them pass, so lineCount is
                // 3201.
                var axis = graph.Axes.Left;
                axis.AutomaticMaximum = false;
                // The axis limits are log positions, not Hz. Every label and tick below must go
                // through the same ToLogHz call with the same four arguments.
                axis.Maximum = LogConverter.ToLogHz(dXMaxValue, lower, upper, lineCount, resolution);
                axis.AutomaticMinimum = false;
                axis.Minimum = LogConverter.ToLogHz(dXMinValue, lower, upper, lineCount, resolution);

                // 10Å`100Å`1000ÅcÇÃÇ©ÇÒÇ∂
                var hzList = new[] { 0.001, 0.01, 0.1, 1.0, 10.0, 100.0, 1000.0, 10000.0 }
                    .Where(x => x >= resolution)
                    .Where(x => dXMinValue <= x && x <= dXMaxValue)
                    .OrderBy(x => x)
                    .ToArray();
                // Decades below the bin width are dropped, and only decades inside the displayed
                // Hz span are kept. For example, resolution 6.25 Hz and a span of 5–2000 Hz keep
                // 10, 100 and 1000.
                foreach (var add in hzList)
                {
                    var hz = add;
                    var point = LogConverter.ToLogHz(hz, lower, upper, lineCount, resolution);
                    // Each decade label sits at its log position, but its text is the Hz value in
                    // exponent form from ToExponent.
                    axis.Labels.Items.Add(point, (hz).ToExponent());
                }

                // 10Å`100Å`1000ÇÃÉpÉ^Å[Éì
                if (!hzList.Any())
                {
                    // With no decade inside the span, grid lines are turned off. Only the first
                    // and last FFTLog items are shown, as two end labels.
                    axis.Grid.Visible = false;

                    // The FFTLog factory supplies candidate values between the Hz limits. Only the
                    // first and last ViewValue are used, and an empty result makes First() throw.
                    var dayOtherLogLabels = new AxisValueFactoryFacade(x => x, x => x, AxisValueFactoryType.FFTLog).Make(new AxisRange<IAxisValue>()
                    {
                        Min = new AxisValue() { RealValue = dXMinValue, ViewValue = dXMinValue },
                        Max = new AxisValue() { RealValue = dXMaxValue, ViewValue = dXMaxValue }
                    });
                    var range2 = dayOtherLogLabels.Select(x => x.ViewValue).ToArray();
                    axis.Labels.Items.Add(LogConverter.ToLogHz(range2.First(), lower, upper, lineCount, resolution), range2.First().ConvertExponentialForm(CONVERT_TYPE.TYPE_SIMPLE));
                    axis.Labels.Items.Add(LogConverter.ToLogHz(range2.Last(), lower, upper, lineCount, resolution), range2.Last().ConvertExponentialForm(CONVERT_TYPE.TYPE_SIMPLE));

                    // Finds a decade step for the minor ticks. For example, min 23 and max 57 give
                    // a span of 34, so div10 = 10, temp = 0, and minor ticks are drawn around 100.
                    var mHz = dXMaxValue - dXMinValue;
                    // GetTenDivision of the Hz span gives the step for the minor ticks. The span
                    // is in Hz because dXMinValue and dXMaxValue are Hz on this path.
                    var div10 = GetTenDivision(mHz);
                    var temp = dXMinValue - (dXMinValue % (div10 * 10));
                    // A second example: min 230 and max 570 give a span of 340, so div10 = 100,
                    // temp = 230 − (230 % 1000) = 0, and the entry is 1000. MinerTicksDraw then
                    // draws ticks at 100 … 900, and of these only 300, 400 and 500 fall inside the
                    // range.
                    var minerMemoryTemp = new[] { temp + (div10 * 10) };

                    // At each draw the handler checks the analysis type again. If the view is no
                    // longer a spectrogram, the handler removes itself instead of drawing. The GV
                    // branch reads GvAnalysis, and the other branch reads Analysis.
                    if (!parameter.GvAnalysis.IsEnabled)
                        tempDraw[graph] = new PaintChartEventHandler((s, g) =>
                        {
                            // The lambda captures lower, upper, lineCount and resolution from this
                            // call. A rebuild must replace the handler, as the top of this method
                            // does, for new limits to reach the ticks.
                            if (parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                                this.MinerTicksDraw((s as TChart).Chart.Axes.Left, g, minerMemoryTemp, h => LogConverter.ToLogHz(h, lower, upper, lineCount, resolution));
                            else
                                graph.AfterDraw -= tempDraw[graph];
                        });
                    else
                        tempDraw[graph] = new PaintChartEventHandler((s, g) =>
                        {
                            if (parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                                this.MinerTicksDraw((s as TChart).Chart.Axes.Left, g, minerMemoryTemp, h => LogConverter.ToLogHz(h, lower, upper, lineCount, resolution));
                            else
                                graph.AfterDraw -= tempDraw[graph];
                        });
                }
                else
                {
                    axis.Grid.Visible = true;

                    // Appends the next decade so that minor ticks above the last labelled decade
                    // are also drawn. For example, {10, 100} becomes {10, 100, 1000}.
                    hzList = hzList.Concat(new[] { hzList.Last() * 10D }).ToArray();

                    // The lambdas capture the variable hzList after the extra decade has been
                    // appended, so the ticks cover one decade above the last label.
                    if (!parameter.GvAnalysis.IsEnabled)
                        tempDraw[graph] = new PaintChartEventHandler((s, g) =>
                        {
                            if (parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                                this.MinerTicksDraw((s as TChart).Chart.Axes.Left, g, hzList, h => LogConverter.ToLogHz(h, lower, upper, lineCount, resolution));
                            else
                                graph.AfterDraw -= tempDraw[graph];
                        });
                    else
                        tempDraw[graph] = new PaintChartEventHandler((s, g) =>
                        {
                            if (parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                                this.MinerTicksDraw((s as TChart).Chart.Axes.Left, g, hzList, h => LogConverter.ToLogHz(h, lower, upper, lineCount, resolution));
                            else
                                graph.AfterDraw -= tempDraw[graph];
                        });
                }

                // Attached only on the log path. The linear path leaves the handler detached,
                // which is done above.
                graph.AfterDraw += tempDraw[graph];
            }
        }

        /// <summary>
        /// Returns the largest power of ten not above x, starting from 1e-3. For example, 250 gives
        /// 100 and 100 gives 100. Any x below 1e-3 gives 1e-4.
        /// </summary>
        private double GetTenDivision(double x)
        {
            // Starting at 1e-3 sets the lower bound of the result. A NaN input never enters the
            // loop, because the comparison is false, so it also returns 1e-4.
            double y = 1e-3;
            // For example, x = 0.05 moves y through 0.001, 0.01 and 0.1. The loop stops at 0.1, so
            // the result is 0.01.
            while (y <= x)
                y *= 10.0;

            return y /= 10.0;
        }

        /// <summary>
        /// é≤ç≈ëÂíl/ç≈è¨íl ï‘ãpî\óvãÅÅiéÊìæÅj
        /// </summary>
        public double GetYAxes(TChart graph, bool isMax)
        {
            double iRet;
            if (isMax)
            {
                // The limit is returned as the axis currently holds it. Nothing is recalculated,
                // so a value set earlier with Maximum comes back unchanged.
                iRet = graph.Axes.Left.Maximum;
            }
            else
            {
                iRet = graph.Axes.Left.Minimum;
            }
            return iRet;
        }

        /// <summary>
        /// é≤ç≈ëÂíl/ç≈è¨íl ï‘ãpî\óvãÅÅiéÊìæÅj
        /// </summary>
        public long GetXAxes(TChart graph, bool isMax)
        {
            long iRet;
            if (isMax)
            {
                // The axis value is truncated to long, so a fractional maximum loses its fraction.
                iRet = (long)graph.Axes.Bottom.Maximum;
            }
            else
            {
                // The cast to long truncates toward zero, so a minimum of −2.7 comes back as −2
                // and 2.7 comes back as 2.
                iRet = (long)graph.Axes.Bottom.Minimum;
            }
            return iRet;
        }

        /// <summary>
        /// é¸îgêîà íuÇ©ÇÁê¸ÇÃêFÇï‘Ç∑
        /// </summary>
        public Color GetLineColor(double oct)
        {
            // The lookup uses exact double keys. A band centre not listed here, or one differing
            // by rounding, throws KeyNotFoundException.
            var color = new Dictionary<double, Color>()
            {
                {   0.4, Color.FromArgb(  65, 105, 225)},
                {   0.5, Color.FromArgb(247, 150,  70)},
                {  0.63, Color.FromArgb(151,  71,   6)},
                {   0.8, Color.FromArgb(226, 107,  10)},
                {     1, Color.FromArgb( 75, 172, 198)},
                {  1.25, Color.FromArgb( 33,  89, 103)},
                {   1.6, Color.FromArgb( 49, 134, 155)},
                {     2, Color.FromArgb(128, 100, 162)},
                {   2.5, Color.FromArgb( 64,  49,  81)},
                {  3.15, Color.FromArgb( 96,  73, 122)},
                {     4, Color.FromArgb(155, 187,  89)},
                {     5, Color.FromArgb( 79,  98,  40)},
                {   6.3, Color.FromArgb(118, 147,  60)},
                {     8, Color.FromArgb(192,  80,  77)},
                {    10, Color.FromArgb( 99,  37,  35)},
                {  12.5, Color.FromArgb(150,  54,  52)},
                {    16, Color.FromArgb( 79, 129, 189)},
                {    20, Color.FromArgb( 36,  64,  98)},
                {    25, Color.FromArgb( 54,  96, 146)},
                {  31.5, Color.FromArgb( 31,  73, 125)},
                {    40, Color.FromArgb( 15,  36,  62)},
                {    50, Color.FromArgb( 22,  54,  92)},
                {    63, Color.FromArgb(238, 236, 225)},
                {    80, Color.FromArgb( 29,  27,  16)},
                {   100, Color.FromArgb( 73,  69,  41)},
                {   125, Color.FromArgb(250, 191, 143)},
                {   160, Color.FromArgb(252, 213, 180)},
                {   200, Color.FromArgb(253, 233, 217)},
                {   250, Color.FromArgb(146, 205, 220)},
                {   315, Color.FromArgb(183, 222, 232)},
                {   400, Color.FromArgb(218, 238, 243)},
                {   500, Color.FromArgb(177, 160, 199)},
                {   630, Color.FromArgb(204, 192, 218)},
                {   800, Color.FromArgb(228, 223, 236)},
                {  1000, Color.FromArgb(196, 215, 155)},
                {  1250, Color.FromArgb(216, 228, 188)},
                {  1600, Color.FromArgb(235, 241, 222)},
                {  2000, Color.FromArgb(218, 150, 148)},
                {  2500, Color.FromArgb(230, 184, 183)},
                {  3150, Color.FromArgb(242, 220, 219)},
                {  4000, Color.FromArgb(149, 179, 215)},
                {  5000, Color.FromArgb(184, 204, 228)},
                {  6300, Color.FromArgb(220, 230, 241)},
                {  8000, Color.FromArgb( 83, 141, 213)},
                { 10000, Color.FromArgb(141, 180, 226)},
                { 12500, Color.FromArgb(197, 217, 241)},
                { 16000, Color.FromArgb(148, 138,  84)},
                { 20000, Color.FromArgb(196, 189, 151)}
            };

            // The table is rebuilt on each call. Its 48 keys run from 0.4 to 20000, and any other
            // value, such as 31.6, throws.
            return color[oct];
        }

        /// <summary>
        /// ç∂é≤É^ÉCÉgÉãï∂éöóÒçÏê¨ÅiéûÅEé¸îgêîé≤ópÅj
        /// </summary>
        public string MakeLeftAxisTitle(bool IsdB, IntegralDifferential? IntegralDifferential, string Unit, Parameter param, bool isTimeGraph, TimeAnalysisType type = TimeAnalysisType.Wave)
        {
            // The title is built in two parts: an optional prefix symbol, then either dB or the
            // unit text.
            string rtstring = "";

            // The integral or differential prefix symbols apply only outside GV mode.
            if (!param.GvAnalysis.IsEnabled)
            {
                // A null option adds no prefix. An option outside the four listed cases also
                // leaves the prefix empty.
                if (IntegralDifferential != null)
                {
                    switch (IntegralDifferential)
                    {
                        case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Differential1:
                            // Each prefix ends with a space, so the result reads as the symbol, a
                            // space, then dB or Unit.
                            rtstring = "∂ ";
                            break;
                        case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Differential2:
                            rtstring = "∂∂ ";
                            break;
                        case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral1:
                            rtstring = "∫ ";
                            break;
                        case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral2:
                            rtstring = "∫∫ ";
                            break;
                    }
                }
            }
            else if ((isTimeGraph && !IsdB && !param.TimeUnitVisible()) || (!isTimeGraph && !IsdB && !param.FreqUnitVisible()))
            {
                // In GV mode with the unit hidden for this graph kind, a single space is returned
                // instead of an empty string. dB display skips this branch and still shows dB.
                return " ";
            }

            // Spectrogram titles always show the unit, even when dB display is on.
            if (IsdB && type != TimeAnalysisType.Spectrogram)
            {
                // For example, outside GV mode with Integral1 and dB on a wave graph, the title is
                // "∫ dB". With dB off it is "∫ " followed by Unit.
                rtstring += "dB";
            }
            else
            {
                // In GV mode no prefix is ever added, so the title there is the unit or dB alone.
                rtstring += Unit;
            }
            return rtstring;
        }

        /// <summary>
        /// ïîâ∫é≤íËäÓÉâÉCÉìï`âÊóp
        /// </summary>
        public void DrawLogAxisBottomLine(TChart graph)
        {
            //ë§âÒãÊÅiï`âÊè„ÇÃÇ›Åj
            if (graph.Axes.Bottom.Logarithmic == true)
            {
                // A vertical line is drawn at every non-blank bottom label, from the left-axis
                // minimum to the left-axis maximum. It draws through graph.Graphics3D, whose pen
                // colour and style are changed and left changed.
                int x, y1, y2;
                foreach (AxisLabelItem item in graph.Axes.Bottom.Labels.Items)
                {
                    // Blank labels are skipped, so placeholder items get no line. A null Text
                    // throws at Trim.
                    if (!string.IsNullOrEmpty(item.Text.Trim()))
                    {
                        // CalcPosValue turns axis values into pixel positions. x is the label's
                        // column, and y1 and y2 bound the plot vertically.
                        x = graph.Axes.Bottom.CalcPosValue(item.Value);
                        y1 = graph.Axes.Left.CalcPosValue(graph.Axes.Left.Minimum);
                        y2 = graph.Axes.Left.CalcPosValue(graph.Axes.Left.Maximum);
                        graph.Graphics3D.Pen.Color = System.Drawing.Color.DarkGray;
                        // The dash style is copied from the bottom grid pen, so these lines match
                        // the axis's own grid style.
                        graph.Graphics3D.Pen.Style = graph.Axes.Bottom.Grid.DrawingPen.DashStyle;
                        graph.Graphics3D.Line(x, y1, x, y2);
                    }
                }

            }
        }

        /// <summary>
        /// ç∂é≤íËäÓÉâÉCÉìï`âÊóp
        /// </summary>
        public void DrawLogAxisLeftLine(TChart graph)
        {
            //ç¨âÒãÊÅiï`âÊè„ÇÃÇ›Åj
            if ((graph.Axes.Left.Logarithmic == true))
            {
                // This mirrors DrawLogAxisBottomLine: horizontal lines at each non-blank left
                // label, spanning the bottom-axis range, drawn only when the left axis is
                // logarithmic.
                int y, x1, x2;
                foreach (AxisLabelItem item in graph.Axes.Left.Labels.Items)
                {
                    if (!string.IsNullOrEmpty(item.Text.Trim()))
                    {
                        y = graph.Axes.Left.CalcPosValue(item.Value);
                        x1 = graph.Axes.Bottom.CalcPosValue(graph.Axes.Bottom.Minimum);
                        x2 = graph.Axes.Bottom.CalcPosValue(graph.Axes.Bottom.Maximum);
                        graph.Graphics3D.Pen.Color = System.Drawing.Color.DarkGray;
                        graph.Graphics3D.Pen.Style = graph.Axes.Left.Grid.DrawingPen.DashStyle;
                        graph.Graphics3D.Line(x1, y, x2, y);
                    }
                }

            }
        }

        /// <summary>
        /// ÉcÅ[ÉãÇçÌèú
        /// </summary>
        public void RemoveTool(TChart graph, Tool tool)
        {
            graph.Tools.Remove(tool);
        }

        /// <summary>
        /// É∞ÉâÉtÉOÉâÉtèâä˙âªÅiÉÇÉjÉ^Å[ópÅj
        /// </summary>
        public void InitMonitorGraph(TChart graph, bool isXLabel)
        {
            // Monitor margins are percentages, so they scale with the control. The line graph
            // margins below are in pixels.
            graph.Aspect.View3D = false;
            // HighSpeed smoothing turns off antialiasing, so dense monitor traces draw faster with
            // rougher edges.
            graph.Aspect.SmoothingMode = SmoothingMode.HighSpeed;
            graph.Header.Visible = false;

            //è„â∫ççÉ}Å[ÉWÉì
            graph.Panel.MarginUnits = PanelMarginUnits.Percent;
            // With Percent units these margins are percentages of the panel: 2 at the top, 1 on
            // the left, 2 on the right and none at the bottom.
            graph.Panel.MarginTop = 2;
            graph.Panel.MarginLeft = 1;
            graph.Panel.MarginRight = 2;
            graph.Panel.MarginBottom = 0;

            //é≤Å@ÉâÉxÉãÉTÉCÉYåŒíË
            graph.Axes.Left.Labels.CustomSize = 0;
            // CustomSize 0 on both axes. The isXLabel argument does not affect this setup.
            graph.Axes.Bottom.Labels.CustomSize = 0;

            //ÅÅî‘çÜ
            graph.Legend.Visible = false;
        }

        /// <summary>
        /// É∞ÉâÉtÉOÉâÉtèâä˙âªÅiÇh//Ç c//ópÅj
        /// </summary>
        public void InitLineGraph(TChart graph, bool isXLabel)
        {
            // The base setup matches InitMonitorGraph. This one adds pixel margins, a left label
            // area of 60, no minor ticks on the left axis and a grey wall pen.
            graph.Aspect.View3D = false;
            graph.Aspect.SmoothingMode = SmoothingMode.HighSpeed;
            graph.Header.Visible = false;

            //è„â∫ççÉ}Å[ÉWÉì
            graph.Panel.MarginUnits = PanelMarginUnits.Pixels;
            graph.Panel.MarginTop = 8;
            graph.Panel.MarginLeft = 20;
            graph.Panel.MarginRight = 4;
            graph.Panel.MarginBottom = 5;

            //é≤Å@ÉâÉxÉãÉTÉCÉYåŒíË(çío{100)
            graph.Axes.Left.Labels.CustomSize = 60;

            //é≤Å@åªç›èGó™óp^ìôä‘äuï`âÊå¸Ç´
            graph.Axes.Left.MinorTickCount = 0;

            //î†Å@ï`âÊê¸êF
            graph.Walls.Back.Pen.Color = Color.Gray;

            // isXLabel chooses the bottom label size: 25 when labels are shown and 0 when they are
            // not.
            if (isXLabel)
            {
                graph.Axes.Bottom.Labels.CustomSize = 25;
            }
            else
            {
                graph.Axes.Bottom.Labels.CustomSize = 0;    //ìYéöåSëÝÇ™1~2è„Ç™ÇÈÇÃÇ≈ÅA0Ç∆ÇµÇƒÇ¢ÇÈ
            }

            //ÅÅî‘çÜ
            graph.Legend.Visible = false;
        }

        /// <summary>
        /// ÉXÉäÉÄÇ…ÇÊÇ¡ÇƒÉtÉHÉìÉgÇÃëÂÇ´Ç≥Ç™Ç∏ÇÈÇÃÇà¨ê≥Ç∑ÇÈ
        /// </summary>
        public void SetFont(TChart graph)
        {
            // Replacing the Font object drops its colour, so the title colour is saved here and
            // restored after the swap.
            var color = graph.Axes.Left.Title.Font.Color;
            // Every font is rebuilt at the same size with a fixed face. Items added earlier,
            // including custom label items, are refreshed too.
            graph.Axes.Left.Title.Font = new Steema.TeeChart.Drawing.ChartFont(graph.Chart, new Font("MS UI Gothic", (float)graph.Axes.Left.Title.Font.Size));
            graph.Axes.Left.Title.Font.Name = "MS UI Gothic";
            graph.Axes.Left.Title.Font.Color = color;
            // Label fonts keep their current size and only the face changes. Their colour is not
            // saved and restored the way the title colour is.
            graph.Axes.Left.Labels.Font = new Steema.TeeChart.Drawing.ChartFont(graph.Chart, new Font("MS UI Gothic", (float)graph.Axes.Left.Labels.Font.Size));
            graph.Axes.Left.Labels.Font.Name = "MS UI Gothic";
            graph.Axes.Bottom.Title.Font = new Steema.TeeChart.Drawing.ChartFont(graph.Chart, new Font("MS UI Gothic", (float)graph.Axes.Bottom.Title.Font.Size));
            graph.Axes.Bottom.Title.Font.Name = "MS UI Gothic";
            graph.Axes.Bottom.Labels.Font = new Steema.TeeChart.Drawing.ChartFont(graph.Chart, new Font("MS UI Gothic", (float)graph.Axes.Bottom.Labels.Font.Size));
            graph.Axes.Bottom.Labels.Font.Name = "MS UI Gothic";

            for (int i = 0; i < graph.Axes.Left.Labels.Items.Count; i++)
            {
                graph.Axes.Left.Labels.Items[i].Font = new Steema.TeeChart.Drawing.ChartFont(graph.Chart, new Font("MS UI Gothic", (float)graph.Axes.Left.Labels.Items[i].Font.Size));
                graph.Axes.Left.Labels.Items[i].Font.Name = "MS UI Gothic";
            }
            for (int i = 0; i < graph.Axes.Bottom.Labels.Items.Count; i++)
            {
                graph.Axes.Bottom.Labels.Items[i].Font = new Steema.TeeChart.Drawing.ChartFont(graph.Chart, new Font("MS UI Gothic", (float)graph.Axes.Bottom.Labels.Items[i].Font.Size));
                graph.Axes.Bottom.Labels.Items[i].Font.Name = "MS UI Gothic";
            }
            // Only the first custom axis is treated. This is the AP/OA/POA axis created by
            // AxisCreateOAFreqX.
            if (graph.Axes.Custom.Count > 0)
            {
                // Only the labels of custom axis 0 are refreshed. Their fonts are replaced just
                // like those of the bottom and left axes.
                graph.Axes.Custom[0].Labels.Font = new Steema.TeeChart.Drawing.ChartFont(graph.Chart, new Font("MS UI Gothic", (float)graph.Axes.Custom[0].Labels.Font.Size));
                graph.Axes.Custom[0].Labels.Font.Name = "MS UI Gothic";
                for (int i = 0; i < graph.Axes.Custom[0].Labels.Items.Count; i++)
                {
                    graph.Axes.Custom[0].Labels.Items[i].Font = new Steema.TeeChart.Drawing.ChartFont(graph.Chart, new Font("MS UI Gothic", (float)graph.Axes.Custom[0].Labels.Items[i].Font.Size));
                    graph.Axes.Custom[0].Labels.Items[i].Font.Name = "MS UI Gothic";
                }
            }
        }

        /// <summary>
        /// ÉOÉâÉtÇ…É‰ÉCÉìÇí«â¡
        /// </summary>
        public void AddLine(TChart graph, TPoint[] points, Color linecolor)
        {
            // Each call creates and adds a new FastLine, so repeated calls stack series rather
            // than replacing one. This overload uses the caller's colour and MinMax drawing, while
            // the FPoint overload uses fixed RoyalBlue.
            var line1 = new FastLine();
            line1.Clear();
            line1.Color = linecolor;
            line1.ColorEach = false;
            line1.DrawAllPoints = true;
            // MinMax keeps the peaks of dense data visible when several points fall in one pixel.
            line1.DrawAllPointsStyle = DrawAllPointsStyle.MinMax;
            line1.LinePen.Color = linecolor;
            line1.TreatNulls = TreatNullsStyle.Ignore;
            // X and Y are passed as parallel arrays in point order.
            line1.Add(points.Select(x => x.X).ToArray(), points.Select(x => x.Y).ToArray());
            line1.Visible = true;
            graph.Series.Add(line1);
        }

        /// <summary>
        /// ÉOÉâÉtÇ…É‰ÉCÉìÇí«â¡
        /// </summary>
        public void AddLine(TChart graph, FPoint[] vPoint)
        {
            // The colour is fixed at RoyalBlue. DataMember names X and Y tell the series which
            // FPoint members Add(vPoint) reads for each axis.
            var line1 = new FastLine();
            line1.Clear();
            line1.Color = System.Drawing.Color.RoyalBlue;
            line1.ColorEach = false;
            line1.DrawAllPoints = true;
            line1.LinePen.Color = System.Drawing.Color.RoyalBlue;
            line1.TreatNulls = TreatNullsStyle.Ignore;
            line1.XValues.DataMember = "X";
            // Declaring X ascending lets the series assume sorted data when it clips and searches.
            line1.XValues.Order = ValueListOrder.Ascending;
            line1.YValues.DataMember = "Y";
            line1.Add(vPoint);
            line1.Visible = true;
            graph.Series.Add(line1);
        }

        /// <summary>
        /// é≤ê›íËÅiCpuì˙éûópÅj
        /// </summary>
        public void BottomDataTimeLabelCreate(TChart graph, DateTime BaseDate, DateTime StartDate, DateTime EndDate, bool IsMonitor = false)
        {
            // The old labels are cleared even when the axis has zero width, so such an axis ends
            // up with no custom labels.
            graph.Axes.Bottom.Labels.Items.Clear();
            // A zero-width axis would make the label spacing zero, so no labels are added in that
            // case.
            if (graph.Axes.Bottom.Maximum != graph.Axes.Bottom.Minimum)
            {
                var range = EndDate - StartDate;

                // The loop adds labelNum labels and then one end label: four in total for charts
                // and five for the monitor.
                long labelNum = 3;
                if (IsMonitor)
                {
                    labelNum = 4;       //4
                }
                // The axis span and the time span are each cut into labelNum equal steps. For
                // example, an axis from 0 to 30 with 3 labels puts labels at 0, 10 and 20, with
                // the end label at 30.
                double oneLabelSpan = (graph.Axes.Bottom.Maximum - graph.Axes.Bottom.Minimum) / labelNum;
                // Integer division drops the remainder. For example, 10 ticks over 3 steps gives a
                // 3-tick step, so the labels show StartDate plus 0, 3 and 6 ticks, with EndDate at
                // the end.
                long timespan = range.Ticks / labelNum;

                double axisValue = 0;
                string viewValue = "";
                for (int i = 0; i < labelNum; i++)
                {
                    axisValue = graph.Axes.Bottom.Minimum + i * oneLabelSpan;
                    if (i == 0)
                    {
                        // The first label, and the end label below, use the start/end format that
                        // includes the date. The inner labels are time only.
                        viewValue = DatetimeToString(BaseDate, StartDate.AddTicks(i * timespan), IsMonitor, true, false, true, false);
                    }
                    else
                    {
                        // Inner labels pass false for every flag after IsMonitor. In elapsed mode
                        // they fill the {0} slot with nothing, and in date+play-time mode BaseDate
                        // is added to their ticks.
                        viewValue = DatetimeToString(BaseDate, StartDate.AddTicks(i * timespan), IsMonitor, false, false, false, false);
                    }
                    graph.Axes.Bottom.Labels.Items.Add(axisValue, viewValue);
                }
                axisValue = graph.Axes.Bottom.Maximum;
                // The end label uses the same flags as the first label, including IsDetail true.
                // In elapsed mode that makes both end labels start with a whole-day count such as
                // "1d ".
                viewValue = DatetimeToString(BaseDate, EndDate, IsMonitor, true, false, true, false);
                graph.Axes.Bottom.Labels.Items.Add(axisValue, viewValue);
            }

            //ÉtÉHÉìÉgí≤êÆ
            SetFont(graph);
        }

        /// <summary>
        /// é≤ê›íËÇxÅiéûÅEé¸îgêîópÅj
        /// </summary>
        public void LeftLabelCreate(TChart graph, double val, Parameter parameter)
        {
            // The val argument is not read. The labels come only from the current axis limits and
            // the analysis settings.
            graph.Axes.Left.Labels.Items.Clear();
            // Uses the current axis limits, so the axis must be scaled before this is called.
            if (graph.Axes.Left.Maximum != graph.Axes.Left.Minimum)
            {
                // Two equal steps give three labels: minimum, midpoint and maximum. For example,
                // an axis from −1 to 1 gets labels at −1, 0 and 1.
                double num = 2;  //2
                double oneLabelSpan = (graph.Axes.Left.Maximum - graph.Axes.Left.Minimum) / num;

                double axisValue = 0;
                bool isChangeForm = false;
                // isMicPa is set only for spectrograms. It is passed as MakeValueString's isFreq
                // flag, which selects the three-decimal format with trailing dots.
                bool isMicPa = false;
                From from;
                string viewValue = "";

                if (!parameter.GvAnalysis.IsEnabled)
                {
                    if (parameter.Analysis.TimeAnalysisType != TimeAnalysisType.Spectrogram)
                    {
                        isChangeForm = parameter.Axis.IsTimeAxisDBDisplay;
                        // from selects the calibration passed to GetCalibrationValue: Wave for
                        // waveforms, FFT for the other non-spectrogram types, and Level for
                        // spectrograms.
                        from = parameter.Analysis.TimeAnalysisType ==
                                          TimeAnalysisType.Wave ? From.Wave :
                            From.FFT;
                    }
                    else
                    {
                        isMicPa = true;
                        from = From.Level;
                    }

                    //ÉΩÅ[É`Éñ
                    if (parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave)
                    {
                        // A full-scale dB waveform is labelled 0 at both ends and −∞ in the
                        // middle, and the method returns without calibrating any label.
                        if (isChangeForm && parameter.Axis.TimeAxisYScale == AxisScale.Full)
                        {
                            axisValue = graph.Axes.Left.Minimum;
                            viewValue = "0";
                            graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                            axisValue = graph.Axes.Left.Minimum + oneLabelSpan;
                            // double.NegativeInfinity.ToString() uses the current culture's
                            // symbol, so the middle label's text depends on the culture setting.
                            viewValue = double.NegativeInfinity.ToString();
                            graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                            axisValue = graph.Axes.Left.Maximum;
                            viewValue = "0";
                            graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                            return;
                        }
                    }

                    //Å@EValue È´ÅE
                    axisValue = graph.Axes.Left.Minimum;
                    // The three labels show calibrated values for the minimum, the midpoint and
                    // the maximum of the raw axis.
                    viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                        VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, axisValue));
                    graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                    //Å@EValue íÜ
                    axisValue = graph.Axes.Left.Minimum + oneLabelSpan;
                    viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                        VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, axisValue));
                    graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                    //Å@EValue í·
                    axisValue = graph.Axes.Left.Maximum;
                    viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                        VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, axisValue));
                    graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                }
                else
                {
                    // The GV branch applies the same rules with the type read from GvAnalysis. The
                    // dB flag and the scale still come from the shared Axis settings.
                    if (parameter.GvAnalysis.TimeAnalysisType != TimeAnalysisType.Spectrogram)
                    {
                        isChangeForm = parameter.Axis.IsTimeAxisDBDisplay;
                        from = (parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave ||
                                parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave
                            ) ? From.Wave : From.FFT;
                    }
                    else
                    {
                        isMicPa = true;
                        from = From.Level;
                    }
                    if (parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave ||
                        parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave)
                    {
                        if (isChangeForm && parameter.Axis.TimeAxisYScale == AxisScale.Full)
                        {
                            axisValue = graph.Axes.Left.Minimum;
                            viewValue = "0";
                            graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                            axisValue = graph.Axes.Left.Minimum + oneLabelSpan;
                            viewValue = double.NegativeInfinity.ToString();
                            graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                            axisValue = graph.Axes.Left.Maximum;
                            viewValue = "0";
                            graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                            return;
                        }
                    }
                    //Å@EValue È´ÅE
                    axisValue = graph.Axes.Left.Minimum;
                    viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                        VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, axisValue));
                    graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                    //Å@EValue íÜ
                    axisValue = graph.Axes.Left.Minimum + oneLabelSpan;
                    viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                        VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, axisValue));
                    graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                    //Å@EValue í·
                    axisValue = graph.Axes.Left.Maximum;
                    viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                        VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, axisValue));
                    graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                }
            }
        }

        /// <summary>
        /// é≤ê›íËÇxÅiéûÅEé¸îgêîópÅj
        /// </summary>
        public void LeftLabelCreate(TChart graph, double min, double max, Parameter parameter)
        {
            // The labels are cleared before the min/max test, so equal values leave the axis with
            // no labels. SetFont still runs at the end.
            graph.Axes.Left.Labels.Items.Clear();
            // Label values come from the min and max arguments, while label positions come from
            // the current axis limits. The two ranges must describe the same span.
            if (min != max)
            {
                double num = 2;         //2
                double oneLabelSpan = (graph.Axes.Left.Maximum - graph.Axes.Left.Minimum) / num;
                // minRange is half the value span. For example, min 10 and max 30 give minRange 10
                // and a middle value of 20.
                double minRange = (max - min) / num;

                double axisValue = 0;
                double eachAxisValue = 0;
                bool isChangeForm = false;
                bool isMicPa = false;
                From from;
                string viewValue = "";

                if (!parameter.GvAnalysis.IsEnabled)
                {
                    if (parameter.Analysis.TimeAnalysisType != TimeAnalysisType.Spectrogram)
                    {
                        isChangeForm = parameter.Axis.IsTimeAxisDBDisplay;
                        from = parameter.Analysis.TimeAnalysisType ==
                                          TimeAnalysisType.Wave ? From.Wave :
                            From.FFT;
                    }
                    else
                    {
                        isMicPa = true;
                        from = From.Level;
                    }
                    //ÉΩÅ[É`Éñ
                    if (parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave &&
                        isChangeForm && parameter.Axis.TimeAxisYScale == AxisScale.Full)
                    {
                        axisValue = graph.Axes.Left.Minimum;
                        viewValue = "0";
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                        axisValue = graph.Axes.Left.Minimum + oneLabelSpan;
                        eachAxisValue = minRange;
                        viewValue = double.NegativeInfinity.ToString();
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                        axisValue = graph.Axes.Left.Maximum;
                        viewValue = "0";
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                    }
                    //micpa
                    else if (parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                    {
                        // Spectrogram labels show the raw axis value with no calibration.
                        axisValue = graph.Axes.Left.Minimum;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE, axisValue);
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                        axisValue = graph.Axes.Left.Minimum + oneLabelSpan;
                        eachAxisValue = minRange;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE, axisValue);
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                        axisValue = graph.Axes.Left.Maximum;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE, axisValue);
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                    }
                    else
                    {
                        //Å@EValue È´ÅE
                        axisValue = graph.Axes.Left.Minimum;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                            VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, min));
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                        //Å@EValue íÜ
                        axisValue = graph.Axes.Left.Minimum + oneLabelSpan;
                        // For example, an axis of 0 to 100 with min 10 and max 30 puts labels at
                        // 0, 50 and 100, showing the calibrated forms of 10, 20 and 30.
                        eachAxisValue = min + minRange;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                            VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, eachAxisValue));
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                        //Å@EValue í·
                        axisValue = graph.Axes.Left.Maximum;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                            VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, max));
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                    }
                }
                else
                {
                    if (parameter.GvAnalysis.TimeAnalysisType != TimeAnalysisType.Spectrogram)
                    {
                        // The GV branch mirrors the branch above. The source kind comes from
                        // GvAnalysis, and the dB and scale flags come from Axis.
                        isChangeForm = parameter.Axis.IsTimeAxisDBDisplay;
                        from = (parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave ||
                                parameter.GvAnalysis.TimeAnalysisType ==
                                TimeAnalysisType.Wave) ? From.Wave : From.FFT;
                    }
                    else
                    {
                        isMicPa = true;
                        from = From.Level;
                    }
                    //ÉΩÅ[É`Éñ
                    if ((parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave ||
                        parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave) &&
                        isChangeForm && parameter.Axis.TimeAxisYScale == AxisScale.Full)
                    {
                        axisValue = graph.Axes.Left.Minimum;
                        viewValue = "0";
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                        axisValue = graph.Axes.Left.Minimum + oneLabelSpan;
                        eachAxisValue = minRange;
                        viewValue = double.NegativeInfinity.ToString();
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                        axisValue = graph.Axes.Left.Maximum;
                        viewValue = "0";
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                    }
                    //micpa
                    else if (parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                    {
                        axisValue = graph.Axes.Left.Minimum;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE, axisValue);
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                        axisValue = graph.Axes.Left.Minimum + oneLabelSpan;
                        eachAxisValue = minRange;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE, axisValue);
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                        axisValue = graph.Axes.Left.Maximum;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE, axisValue);
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                    }
                    else
                    {
                        //Å@EValue È´ÅE
                        axisValue = graph.Axes.Left.Minimum;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                            VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, min));
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                        //Å@EValue íÜ
                        axisValue = graph.Axes.Left.Minimum + oneLabelSpan;
                        eachAxisValue = min + minRange;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                            VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, eachAxisValue));
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);

                        //Å@EValue í·
                        axisValue = graph.Axes.Left.Maximum;
                        viewValue = MakeValueString(isMicPa, isChangeForm, CONVERT_TYPE.TYPE_SIMPLE,
                            VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isChangeForm, max));
                        graph.Axes.Left.Labels.Items.Add(axisValue, viewValue);
                    }
                }
            }

            //ÉtÉHÉìÉgí≤êÆ
            this.SetFont(graph);
        }

        /// <summary>
        /// ÉâÉxÉãï∂éöóÒÅiédólí≤êÆópÅj
        /// </summary>
        public string MakeValueString(bool isFreq, bool isdB, CONVERT_TYPE type, double val)
        {
            // There are three formats, taken in order: isFreq first, then isdB, then exponential
            // form. For example, 12.345 with isdB and TYPE_SIMPLE gives "12.3...". ToString uses
            // the current culture's decimal separator.
            string str = "";

            if (isFreq)
            {
                // The escaped dots are printed literally, so for example 12.5 becomes "12.500...".
                str = val.ToString("0.000\\.\\.\\.");
            }
            else if (isdB)
            {
                if (type == CONVERT_TYPE.TYPE_SIMPLE)
                {
                    str = val.ToString("0.0") + "...";
                }
                else
                {
                    // Any type other than TYPE_SIMPLE gives two decimals and no dots, for example
                    // "12.35" from 12.345.
                    str = val.ToString("0.00");
                }
            }
            else
            {
                // The returned instance is not used. ConvertExponentialForm is called as an
                // extension method on the value.
                CommonFunction.GetInstance();
                str = val.ConvertExponentialForm(type);
            }
            return str;
        }

        /// <summary>
        /// é≤ï`âÊópì˙éûÇí≤êÆÅiì˙ït/é˚:ï™:ïbÅj
        /// </summary>
        public string DatetimeToString(
            DateTime StartDate,
            DateTime DispDate,
            bool IsMonitor,
            bool IsStartEndLabel,
            bool IsRange,
            bool IsDetail,
            bool IsMarker
            )
        {
            // Five flags and two global settings pick the format. DispFormatTime selects
            // date+play-time or elapsed mode, and DispFormatDecimal selects a period or a comma
            // before the fractional seconds.
            string strRtn = "";
            CommonFunction.GetInstance();

            // In date+play-time mode, DispDate holds an elapsed tick count and is added onto
            // StartDate to get a wall-clock time.
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == (int)DISP_FORMAT_TIME.DATE_PLAYTIME)
            {
                // For example, a StartDate of 10:00:00 and a DispDate holding 90 seconds of ticks
                // give the wall-clock time 10:01:30.
                DispDate = StartDate.AddTicks(DispDate.Ticks);
                if (IsMonitor)
                {
                    if (IsRange == false)
                    {
                        if (IsStartEndLabel == true)
                        {
                            // The date part uses the user's chosen date format through
                            // ConvertDispFormatDate, followed by a space and the time in whole
                            // seconds.
                            strRtn = DispDate.ConvertDispFormatDate(Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + DispDate.ToString(" HH:mm:ss");
                        }
                        else
                        {
                            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                (int)DISP_FORMAT_DECIMAL.P)
                            {
                                // Inner monitor labels show tenths of a second, for example
                                // 10:01:30.5 with the period setting and 10:01:30,5 with the comma
                                // setting.
                                strRtn = DispDate.ToString("HH:mm:ss.f");
                            }
                            else
                            {
                                strRtn = DispDate.ToString("HH:mm:ss,f");
                            }
                        }
                    }
                    else
                    {
                        if (IsDetail == false)
                        {
                            // Range text without detail shows whole seconds followed by three
                            // literal dots, which the date format copies unchanged.
                            strRtn = DispDate.ConvertDispFormatDate(Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + DispDate.ToString(" HH:mm:ss...");
                        }
                        else
                        {
                            strRtn = DispDate.ConvertDispFormatDate(Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate)
                                          + (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == (int)DISP_FORMAT_DECIMAL.P ? DispDate.ToString(" HH:mm:ss.fff") : DispDate.ToString(" HH:mm:ss,fff"));
                        }
                    }
                }
                else
                {
                    // Marker text without detail shows only the time to tenths, followed by dots.
                    // With detail it gains the date and milliseconds.
                    if (IsMarker)
                    {
                        if (IsDetail == false)
                        {
                            strRtn = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                          (int)DISP_FORMAT_DECIMAL.P
                                          ? DispDate.ToString("HH:mm:ss.f...")
                                          : DispDate.ToString("HH:mm:ss,f...");
                        }
                        else
                        {
                            strRtn =
                                DispDate.ConvertDispFormatDate(
                                    Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate)
                                + (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                   (int)DISP_FORMAT_DECIMAL.P
                                       ? DispDate.ToString(" HH:mm:ss.fff")
                                       : DispDate.ToString(" HH:mm:ss,fff"));
                        }
                    }
                    else
                    {
                        if (IsRange == false)
                        {
                            if (IsStartEndLabel == true)
                            {
                                strRtn =
                                    DispDate.ConvertDispFormatDate(
                                        Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) +
                                    (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                     (int)DISP_FORMAT_DECIMAL.P
                                         ? DispDate.ToString(" HH:mm:ss.f")
                                         : DispDate.ToString(" HH:mm:ss,f"));
                            }
                            else
                            {
                                // Inner labels on non-monitor charts show hundredths and begin
                                // with a space, unlike the monitor form, which has no leading
                                // space.
                                strRtn = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal
                                    == (int)DISP_FORMAT_DECIMAL.P
                                    ? DispDate.ToString(" HH:mm:ss.ff")
                                    : DispDate.ToString(" HH:mm:ss,ff");
                            }
                        }
                        else
                        {
                            if (IsDetail == false)
                            {
                                strRtn = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                         (int)DISP_FORMAT_DECIMAL.P
                                             ? DispDate.ToString("HH:mm:ss.f...")
                                             : DispDate.ToString("HH:mm:ss,f...");
                            }
                            else
                            {
                                strRtn =
                                    DispDate.ConvertDispFormatDate(
                                        Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate)
                                    + (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                       (int)DISP_FORMAT_DECIMAL.P
                                           ? DispDate.ToString(" HH:mm:ss.fff")
                                           : DispDate.ToString(" HH:mm:ss,fff"));
                            }
                        }
                    }
                }
            }
            else
            {
                // In elapsed mode the DateTime is only a tick counter. The literal "{0}" survives
                // date formatting and is filled with a day count, or with nothing, further down.
                DateTime day = DispDate;    //TimeSpanÇÃó˚êœíl >> DateTimeÇ÷ÉLÉÉÉXÉg

                // Elapsed mode treats the DateTime as a tick count, so HH is the hour within the
                // day. The day count can appear only through the {0} slot.
                if (IsMonitor)
                {
                    if (IsRange == false)
                    {
                        if (IsStartEndLabel == true)
                        {
                            // For example, 26 hours of ticks formats as "{0}02:00:00". Without
                            // detail the result is "02:00:00", and with detail it is "1d
                            // 02:00:00".
                            strRtn = day.ToString("{0}HH:mm:ss");
                        }
                        else
                        {
                            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                (int)DISP_FORMAT_DECIMAL.P)
                            {
                                strRtn = day.ToString("{0}HH:mm:ss.ff");
                            }
                            else
                            {
                                strRtn = day.ToString("{0}HH:mm:ss,ff");
                            }
                        }
                    }
                    else
                    {
                        if (IsDetail == false)
                        {
                            // Range text without detail keeps the {0} slot and ends with literal
                            // dots after whole seconds.
                            strRtn = day.ToString("{0}HH:mm:ss...");
                        }
                        else
                        {
                            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                (int)DISP_FORMAT_DECIMAL.P)
                            {
                                strRtn = day.ToString("{0}HH:mm:ss.fff");
                            }
                            else
                            {
                                strRtn = day.ToString("{0}HH:mm:ss,fff");
                            }
                        }
                    }
                }
                else
                {
                    if (IsMarker)
                    {
                        if (IsDetail == false)
                        {
                            // This branch formats without the "{0}" placeholder, so String.Format
                            // below leaves it unchanged.
                            strRtn = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                          (int)DISP_FORMAT_DECIMAL.P
                                          ? DispDate.ToString("HH:mm:ss.f...")
                                          : DispDate.ToString("HH:mm:ss,f...");
                        }
                        else
                        {
                            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                (int)DISP_FORMAT_DECIMAL.P)
                            {
                                strRtn = day.ToString("{0}HH:mm:ss.fff");
                            }
                            else
                            {
                                strRtn = day.ToString("{0}HH:mm:ss,fff");
                            }
                        }
                    }
                    else
                    {
                        if (IsRange == false)
                        {
                            if (IsStartEndLabel == true)
                            {
                                if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                    (int)DISP_FORMAT_DECIMAL.P)
                                {
                                    strRtn = day.ToString("{0}HH:mm:ss.f");
                                }
                                else
                                {
                                    strRtn = day.ToString("{0}HH:mm:ss,f");
                                }
                            }
                            else
                            {
                                if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                    (int)DISP_FORMAT_DECIMAL.P)
                                {
                                    strRtn = day.ToString("{0}HH:mm:ss.ff");
                                }
                                else
                                {
                                    strRtn = day.ToString("{0}HH:mm:ss,ff");
                                }
                            }
                        }
                        else
                        {
                            if (IsDetail == false)
                            {
                                // This format has no {0} slot, so the day count never appears in
                                // range text without detail, whatever IsDetail is.
                                strRtn = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                              (int)DISP_FORMAT_DECIMAL.P
                                              ? day.ToString("HH:mm:ss.f...")
                                              : day.ToString("HH:mm:ss,f...");
                            }
                            else
                            {
                                if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal ==
                                    (int)DISP_FORMAT_DECIMAL.P)
                                {
                                    strRtn = day.ToString("{0}HH:mm:ss.fff");
                                }
                                else
                                {
                                    strRtn = day.ToString("{0}HH:mm:ss,fff");
                                }
                            }
                        }
                    }
                }

                // IsDetail decides how {0} is filled for every elapsed branch. Branches without
                // the slot pass through String.Format unchanged.
                if (IsDetail == true)
                {
                    int iDay;
                    // Whole days are taken from the raw ticks. For example, 36 hours of ticks
                    // gives "1d ".
                    TimeSpan tsTimeSpan = new TimeSpan(DispDate.Ticks);
                    // The cast truncates, so 47 hours, which is 1.96 days, gives "1d ".
                    iDay = (int)tsTimeSpan.TotalDays;

                    strRtn = String.Format(strRtn, iDay.ToString() + "d ");
                }
                else
                {
                    // Without detail the slot becomes empty, so "{0}02:03:04" turns into
                    // "02:03:04".
                    strRtn = String.Format(strRtn, "");
                }
            }
            return strRtn;
        }

        /// <summary>
        /// ì˙ÉtÉHÅ[É}ÉbÉg(Onepicå^)
        /// </summary>
        public string DatetimeToString(long val)
        {
            // val is absolute DateTime ticks.
            DateTime tim = new DateTime(val);

            // A newline separates the date from the time, so the label spans two lines. The time
            // ends in tenths after the chosen separator.
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == (int)DISP_FORMAT_DECIMAL.P)
            {
                return tim.ToString("yyyy/MM/dd\n" + "HH:mm:ss.f");
            }
            else
            {
                return tim.ToString("yyyy/MM/dd\n" + "HH:mm:ss,f");
            }
        }

        /// <summary>
        /// ì˙ÉtÉHÅ[É}ÉbÉg(Onepicå^)
        /// </summary>
        public string DatetimeToString(long val, long befVal)
        {
            DateTime tim;
            DateTime befTim;

            string format = "";
            int flg = 0;

            // Only the calendar date of befVal is used. It is compared with val to decide whether
            // the date line is needed.
            tim = new DateTime(val);
            befTim = new DateTime(befVal);

            // When both values fall on the same calendar day, only the time is shown. Otherwise
            // the date is shown on its own line with whole seconds.
            if (tim.Year == befTim.Year && tim.Month == befTim.Month && tim.Day == befTim.Day)
            {
                // For example, 23:59:59 and 00:00:01 on the next day differ in Day, so flg is 1
                // and the label shows the date line with whole seconds.
                flg = 2;
            }
            else
            {
                flg = 1;
            }

            switch (flg)
            {
                case 1:
                    format = "yyyy/MM/dd\n" + "HH:mm:ss";
                    break;
                case 2:
                    format = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == (int)DISP_FORMAT_DECIMAL.P
                                 ? "HH:mm:ss.f"
                                 : "HH:mm:ss,f";
                    break;
                // Not reachable, because flg is always 1 or 2.
                default:
                    format = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == (int)DISP_FORMAT_DECIMAL.P
                                 ? "yyyy/MM/dd\n" + "HH:mm:ss.f"
                                 : "yyyy/MM/dd\n" + "HH:mm:ss,f";
                    break;
            }

            return tim.ToString(format);
        }

        /// <summary>
        /// åªç›é≤Çëùå∏Ç≥ÇπÇÈ
        /// </summary>
        public void VisibleAxesXLabel(TChart graph, bool visible)
        {
            // Only Visible is changed, item by item. The items themselves and the axis settings
            // stay as they are.
            for (int i = 0; i < graph.Axes.Bottom.Labels.Items.Count; i++)
            {
                graph.Axes.Bottom.Labels.Items[i].Visible = visible;
            }

            if (graph.Axes.Custom.Count > 0)
            {
                // The AP/OA/POA custom axis follows the same visibility as the bottom labels.
                for (int i = 0; i < graph.Axes.Custom[0].Labels.Items.Count; i++)
                {
                    graph.Axes.Custom[0].Labels.Items[i].Visible = visible;
                }
            }
        }

        /// <summary>
        /// ÉÅÉNÉçóp ColorBandé≤æ›íË
        /// </summary>
        public ColorBand ColorBandAdd(TChart graph, Color BrushColor)
        {

            // The band is not added to graph.Tools here, unlike CursorToolAdd, so it appears only
            // after the caller adds it.
            ColorBand myColorBand = new ColorBand();

            // Bands lie on the bottom axis. They start with zero width at the axis minimum, and
            // the caller is expected to set the real span.
            myColorBand.Axis = graph.Axes.Bottom;               //ÉcÅ[ÉãÇÃé≤ÇÃê›íË
            myColorBand.DrawBehind = false;
            myColorBand.Brush.Color = BrushColor;               //ÅsBrushÉJÉâÅ[ê›íË
            // Half transparency keeps the series behind the band visible, because the band is
            // drawn in front of it.
            myColorBand.Transparency = 50;
            myColorBand.Pen.Width = 1;
            myColorBand.Pen.Color = Color.Gray;                 //ÅssPenÉJÉâÅ[
            myColorBand.Pen.Transparency = 50;
            myColorBand.Pen.Visible = true;                        //ï`âÊóLÇË
            // Both edges are resizable. AjustMarker accepts a band whose Start is past its End and
            // swaps the two.
            myColorBand.ResizeEnd = true;                       //Resize
            myColorBand.ResizeStart = true;                     //Resize
            myColorBand.Start = graph.Axes.Bottom.Minimum;
            myColorBand.End = graph.Axes.Bottom.Minimum;

            return myColorBand;
        }

        /// <summary>
        /// ColorBandçÌèú
        /// </summary>
        public void ColorBandDelete(TChart graph)
        {

            for (int f = 0; f < graph.Tools.Count; f++)
            {
                // Matches the exact ColorBand type, so subclasses are not removed.
                if (graph.Tools[f].GetType().Equals(typeof(ColorBand)))     //É^ÉCÉv==ColorBandÅ@ÇÃèÍçáÇÖ
                {
                    ColorBand colorband = (ColorBand)graph.Tools[f];            //åªç›ÇÃÉcÅ[ÉãÇîΩâf
                    // Only exact ColorBand tools are removed. Cursors and other tools stay on the
                    // chart.
                    graph.Tools.Remove(colorband);                                 // åªç›ÇÃÉcÅ[ÉãÇÇçÌèú
                    // Steps back after removal so the element that moved into slot f is not
                    // skipped.
                    f--;
                }
            }
        }

        /// <summary>
        /// ColorBand
        /// </summary>
        public void FitColorBand(TChart graph, MouseEventArgs clickPos, ColorBand CalibBand, ColorBand NomalBand)
        {
            // CalcPosPoint turns the click's pixel X into a bottom-axis value. For example, a
            // click at value 5 inside a calibration band of 2–8 copies 2–8 into NomalBand, while a
            // click at 9 changes nothing.
            double pointX = graph.Axes.Bottom.CalcPosPoint(clickPos.X);

            // Copies the span of the calibration band only when the click falls inside it, ends
            // included.
            if (CalibBand.Start <= pointX && CalibBand.End >= pointX)
            {
                NomalBand.Start = CalibBand.Start;
                NomalBand.End = CalibBand.End;
            }

        }

        /// <summary>
        /// ÉLÅ[îªíË
        /// </summary>
        public void EnterColorBand(ColorBand forcusband)
        {
            forcusband.Pen.Width = 1;                                     //ê¸
        }

        /// <summary>
        /// ÉJÅ[É\ÉãÇóvëfÇ©ÇÁæi1åŬÉÇÅ[ÉhópÅj
        /// </summary>
        public void LeaveColorBand(ColorBand formatband1, ColorBand formatband2, Dictionary<Marker, ColorBand> formatband3)
        {
            // The pen width is reset on the two named bands and on every band in the dictionary.
            // The Marker keys are not read.
            formatband1.Pen.Width = 1;                                  //ê¸
            formatband2.Pen.Width = 1;                                  //ê¸

            foreach (ColorBand band1 in formatband3.Values)
            {
                band1.Pen.Width = 1;                                    //ê¸
            }
        }

        /// <summary>
        /// MarkerÇì¸ÇÍÇÈÇ∆Ç´ÇÃí≤êÆ
        /// </summary>
        public bool AjustMarker(TChart graph, Dictionary<Marker, ColorBand> markers, ColorBand AddMarker, int nOldPointX, int nNewPointX)
        {

            // The result is false only when the band lies strictly inside another band. Every
            // other path returns true after any trimming.
            double val;
            // Normalises the band so that Start ≤ End before the overlap tests, then clamps it to
            // the visible axis.
            if (AddMarker.Start > AddMarker.End)
            {
                val = AddMarker.Start;
                AddMarker.Start = AddMarker.End;
                AddMarker.End = val;
            }
            // For example, a band dragged to −3–12 on a 0–10 axis is clamped to 0–10 before any
            // overlap test.
            if (AddMarker.Start < graph.Axes.Bottom.Minimum)
            {
                AddMarker.Start = graph.Axes.Bottom.Minimum;
            }
            if (AddMarker.End > graph.Axes.Bottom.Maximum)
            {
                AddMarker.End = graph.Axes.Bottom.Maximum;
            }

            // Every test uses strict comparisons, so bands that only touch, such as 2–4 and 4–6,
            // are left alone. The bands are visited in dictionary order, and each test sees the
            // trims made by the earlier ones.
            foreach (ColorBand item in markers.Values)
            {                                                   //É}Å[ÉJÅ[ÉäÉXÉgíTçı
                // The comparison is by reference, so the band being placed is skipped when it is
                // already stored in the dictionary.
                if (AddMarker != item)
                {
                    // If the new band fully covers another band, it is trimmed on the side it is
                    // being dragged toward. A rightward drag (old X < new X) pulls End back to the
                    // other band's Start.
                    if (AddMarker.Start < item.Start && AddMarker.End > item.Start && AddMarker.Start < item.End && AddMarker.End > item.End)
                    {    //É}Å[ÉJÅ[Ç¬Ç“Ç∑
                        // For example, moving right from pixel 100 to 150 with a new band of 2–9
                        // over another band at 4–6 trims it to 2–4. The same band moved left
                        // becomes 6–9.
                        if (nOldPointX < nNewPointX)
                        {
                            AddMarker.End = item.Start;         //Endí≤êÆ
                        }
                        else
                        {
                            AddMarker.Start = item.End;         //Startí≤êÆ
                        }
                    }
                    else
                    {
                        // If the new band lies strictly inside another band, it collapses to 0–0
                        // and false is returned. The caller must treat it as rejected.
                        if (item.Start < AddMarker.Start && item.End > AddMarker.Start && item.Start < AddMarker.End && item.End > AddMarker.End)
                        {       //é˚Ç‹ÇËèÍèäîªíË
                            
                            AddMarker.Start = 0;
                            AddMarker.End = 0;
                            
                            return false;
                        }
                        else if (item.Start < AddMarker.Start && item.End > AddMarker.Start)
                        {   //StartÇæÇØîªíË
                            // The start overlaps another band, so it moves to that band's end. For
                            // example, a new band of 5–9 against 3–7 becomes 7–9.
                            AddMarker.Start = item.End;         //Startí≤êÆ
                        }

                        // This end test runs after the start test against the same band. For
                        // example, 2–6 against 4–8 is trimmed to 2–4.
                        if (item.Start < AddMarker.End && item.End > AddMarker.End)
                        {   //EndÇæÇØîªíË
                            AddMarker.End = item.Start;         //Endí≤êÆ
                        }
                    }
                }
            }

            return true;
        }

        ///<summary>
        /// ÉJÅ[É\ÉãÇí«â¡ÇµÇ‹Ç∑
        /// </summary>
        public CursorTool CursorToolAdd(TChart graph)
        {
            CursorTool mycursor = null;             //í«â¡å≥ÉJÅ[É\Éã

            mycursor = new CursorTool();
            mycursor.Pen.Style = DashStyle.Dash;   //É}Å[ÉJÅ[ÇÃåä
            mycursor.Pen.Width = 2;                 //É}Å[ÉJÅ[ÇÃï˝
            // Snapping needs a series. With no series, the cursor is added without one.
            if (graph.Series.Count > 0)
            {
                // Only series 0 is tracked, so on a chart with several series the cursor snaps to
                // the first one.
                mycursor.Series = graph.Series[0];                  //É}Å[ÉJÅ[ê›íËÅ@Ç∆ÅEïKê{ÅI
            }
            mycursor.Style = CursorToolStyles.Vertical;             //ècÇ…ï`âÊÅB
            mycursor.Snap = true;                                   //É}Å[ÉJÅ[ÇÃë£ãzãìçsÅiàÍî‘ãﬂÇ¢ì_Ç…ÅjåàíËóp
            mycursor.SnapStyle = SnapStyle.Vertical;                //è„ãLä÷òAÅE..ÇÃì_Ç™å≥
            

            // This constructor is given no chart, so the tool must be added to the chart's tool
            // list explicitly before it is shown.
            graph.Tools.Add(mycursor);          //É}Å[ÉJÅ[Çí«â¡

            return mycursor;
        }

        ///<summary>
        /// ãóó£åvë™óp ÅT00
        /// </summary>
        public CursorTool AddUnmovableCursor(TChart graph,Color color)
        {
            CursorTool mycursor = null;             //í«â¡å≥ÉJÅ[É\Éã

            // Created with the chart passed in, so it is attached without an explicit Tools.Add.
            mycursor = new CursorTool(graph.Chart);

            mycursor.Style = CursorToolStyles.Vertical;             //ècÇ…ï`âÊÅB
            mycursor.Pen.Style = DashStyle.Solid;                   //É}Å[ÉJÅ[ÇÃåä
            mycursor.Pen.Width = 2;                                 //É}Å[ÉJÅ[ÇÃï˝
            mycursor.Pen.Color = color;                             //É}Å[ÉJÅ[ÇÃêF
            // The series link and the snap settings match CursorToolAdd. The differences are the
            // solid pen, the caller's colour and the click tolerance.
            if (graph.Series.Count > 0)
            {
                mycursor.Series = graph.Series[0];                  //É}Å[ÉJÅ[ê›íËÅ@Ç∆ÅEïKê{ÅI
            }
            mycursor.Snap = true;                                   //É}Å[ÉJÅ[ÇÃë£ãzãìçsÅiàÍî‘ãﬂÇ¢ì_Ç…ÅjåàíËóp
            mycursor.SnapStyle = SnapStyle.Vertical;                //è„ãLä÷òAÅE..ÇÃì_Ç™å≥
            // A negative tolerance keeps mouse clicks from grabbing this cursor, so it can only be
            // moved from code.
            mycursor.CursorClickTolerance = -mycursor.Pen.Width;    //É}ÉEÉXÉNÉäÉbÉNécï˝Çêﬂíf
            // Starts at −1, to the left of the data, until a position is set.
            mycursor.XValue = -1;

            return mycursor;
        }

        /// <summary>
        /// MaskedTextboxópÉÅÉ\ÉbÉg
        /// </summary>
        /// <returns> False:ïœä∑é∏îsÅ@True:ïœä∑ê¨å˜ </returns>
        public bool ConvertStringToDatetime(string val, DateTime basetime, out DateTime outtime)
        {
            // On failure outtime stays at default(DateTime). Callers must check the return value.
            outtime = default(DateTime);  //ÉfÉtÉHÉãÉgílèâä˙âª

            // Every failure in either layout lands in the catch and returns false. That covers a
            // string too short for Substring, non-digit text and an invalid date or time.
            try
            {
                if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == (int)DISP_FORMAT_TIME.DATE_PLAYTIME)
                {
                    // Fixed mask layout: yyyy at 0, MM at 5, dd at 8, HH at 11, mm at 14, ss at
                    // 17, and milliseconds from 20 to the end.
                    int year = Convert.ToInt32(val.Substring(0, 4));                //îN
                    int month = Convert.ToInt32(val.Substring(5, 2));               //åé
                    int day = Convert.ToInt32(val.Substring(8, 2));                 //ì˙
                    int hour = Convert.ToInt32(val.Substring(11, 2));               //éûä‘
                    int minute = Convert.ToInt32(val.Substring(14, 2));             //ï™
                    int second = Convert.ToInt32(val.Substring(17, 2));             //ïb
                    // All digits from position 20 onward are read as one number. A value of 1000
                    // or more is out of range for the DateTime constructor and ends in the catch.
                    int milisec = Convert.ToInt32(val.Substring(20));

                    // The trailing digits become milliseconds as written. For example, "5" is 5
                    // ms, not 500 ms.
                    outtime = new DateTime(year, month, day, hour, minute, second, milisec);
                }
                else
                {
                    // Elapsed layout: ddd at 0, HH at 5, mm at 8, ss at 11, and milliseconds from
                    // 14. The parts are added onto basetime, so out-of-range parts roll over
                    // instead of failing.
                    int day = Convert.ToInt32(val.Substring(0, 3));                 //ì˙
                    int hour = Convert.ToInt32(val.Substring(5, 2));                //éûä‘
                    int minute = Convert.ToInt32(val.Substring(8, 2));              //ï™
                    int second = Convert.ToInt32(val.Substring(11, 2));             //ïb
                    int milisec = Convert.ToInt32(val.Substring(14));

                    // For example, the fields 001, 02, 03, 04 and 250 give basetime plus 1 day, 2
                    // hours, 3 minutes, 4 seconds and 250 milliseconds.
                    outtime = basetime.AddDays(day);
                    outtime = outtime.AddHours(hour);
                    outtime = outtime.AddMinutes(minute);
                    outtime = outtime.AddSeconds(second);
                    outtime = outtime.AddMilliseconds(milisec);
                }

                return true;
            }
            catch (Exception ex)
            {
                // In the elapsed layout outtime can already hold a partial sum here, for example
                // when a later Add call overflows. Only the return value tells success.
                this.TraceLog(ex);
                return false;
            }
        }

        /// <summary>
        /// åªç›ÇÃMaskì˙lÇupÇÈÇ©ÅAdownÇÃÇ±Ç§Ç∑
        /// </summary>
        public bool GetChangeSectionDatetime(MaskedTextBox textbox, DateTime basetime, Keys key, out DateTime outdate)
        {
            outdate = default(DateTime);  //ÉfÉtÉHÉãÉgílèâä˙âª
            // Any key other than Up steps down, so Down and every other key give −1.
            int val = 0;

            //ÉLÅ[î˜ífÅ®â¡ê‚(+1)
            if (key == Keys.Up)
            {
                val = 1;
            }
            //(-1)
            else
            {
                val = -1;
            }

            // If the text does not parse, false is returned and no step is applied.
            if (!ConvertStringToDatetime(textbox.Text, basetime, out outdate))
            {
                return false;
            }

            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == (int)DISP_FORMAT_TIME.DATE_PLAYTIME)
            {
                // The caret position picks the field to step. A caret on a separator counts toward
                // the field to its left.
                if (textbox.SelectionStart >= 0 && textbox.SelectionStart <= 4)
                {
                    // In date mode a caret at 6 adds one month. AddMonths clamps the day to the
                    // length of the target month.
                    outdate = outdate.AddYears(val);
                }
                else if (textbox.SelectionStart >= 5 && textbox.SelectionStart <= 7)
                {
                    outdate = outdate.AddMonths(val);
                }
                else if (textbox.SelectionStart >= 8 && textbox.SelectionStart <= 10)
                {
                    outdate = outdate.AddDays(val);
                }
                else if (textbox.SelectionStart >= 11 && textbox.SelectionStart <= 13)
                {
                    outdate = outdate.AddHours(val);
                }
                else if (textbox.SelectionStart >= 14 && textbox.SelectionStart <= 16)
                {
                    outdate = outdate.AddMinutes(val);
                }
                else if (textbox.SelectionStart >= 17 && textbox.SelectionStart <= 19)
                {
                    outdate = outdate.AddSeconds(val);
                }
                else if (textbox.SelectionStart >= 20)
                {
                    outdate = outdate.AddMilliseconds(val);
                }
            }
            else
            {
                // In elapsed mode position 4 is in no range, so a caret there changes nothing and
                // still returns true. The millisecond field steps by 1 ms.
                if (textbox.SelectionStart >= 0 && textbox.SelectionStart <= 3)
                {
                    outdate = outdate.AddDays(val);
                }
                else if (textbox.SelectionStart >= 5 && textbox.SelectionStart <= 7)
                {
                    outdate = outdate.AddHours(val);
                }
                else if (textbox.SelectionStart >= 8 && textbox.SelectionStart <= 10)
                {
                    outdate = outdate.AddMinutes(val);
                }
                else if (textbox.SelectionStart >= 11 && textbox.SelectionStart <= 13)
                {
                    outdate = outdate.AddSeconds(val);
                }
                else if (textbox.SelectionStart >= 14)
                {
                    outdate = outdate.AddMilliseconds(val);
                }
            }

            return true;
        }
        //ííâ∫ê¸ÇÃêF
        public Color ColorAPTrans
        {
            // Each get builds the colour from a packed 32-bit ARGB integer with
            // Color.FromArgb(int), so the value is recreated on every read.
            get { return Color.FromArgb(2134993377); }
        }
        public Color ColorPOATrans
        {
            get { return Color.FromArgb(2147123314); }
        }
        public Color ColorAP
        {
            // ColorAP and ColorPOA fill the AP or OA bar and the POA bar that DrawOAGraph draws.
            get { return Color.RoyalBlue; }
        }
        public Color ColorPOA
        {
            get { return Color.Salmon; }
        }
        //é¸îgêîâêÕÇÃñÛâe
        public Color ColorFreqTransA
        {
            get { return Color.FromArgb(1291780096); }
        }

        public Color ColorFreqTransB
        {
            get { return Color.FromArgb(1279355361); }
        }

        public Color ColorFreqA
        {
            get { return Color.Red; }
        }

        public Color ColorFreqB
        {
            get { return Color.RoyalBlue; }
        }

        /// <summary>
        /// é¸îgêîâêÕÉOÉâÉtèâä˙âª
        /// </summary>
        public void InitFreqGraph(TChart graph, bool isXLabel)
        {
            // Unlike InitLineGraph, no smoothing mode, minor tick count or wall pen colour is set
            // here. The margins are 10 px on three sides and 5 px at the bottom.
            graph.Aspect.View3D = false;
            graph.Header.Visible = false;

            //è„â∫ççÉ}Å[ÉWÉì
            graph.Panel.MarginUnits = PanelMarginUnits.Pixels;
            graph.Panel.MarginTop = 10;
            graph.Panel.MarginLeft = 10;
            graph.Panel.MarginRight = 10;
            graph.Panel.MarginBottom = 5;

            //é≤Å@ÉâÉxÉãÉTÉCÉYåŒíË(çío{100)
            graph.Axes.Left.Labels.CustomSize = 60;

            if (isXLabel)
            {
                graph.Axes.Bottom.Labels.CustomSize = 25;
            }
            else
            {
                graph.Axes.Bottom.Labels.CustomSize = 0;    //ìYéöåSëÝÇ™1~2è„Ç™ÇÈÇÃÇ≈ÅA0Ç∆ÇµÇƒÇ¢ÇÈ
            }

            //ÅÅî‘çÜ
            graph.Legend.Visible = false;
        }

        /// <summary>
        /// é¸îgêîâêÕÉOÉâÉtÉOÉâÉtÇÉOÉâÉtÇ…í«â¡
        /// </summary>
        public void DrawOAGraph(TChart graph, FPoint[] pointOA, double dFreqMinValue, string sGraphNameAP, string sGraphNamePOA, bool isPOA)
        {
            // The previous AP series is removed by title before new bars are added, so a redraw
            // replaces the earlier bar. GetGraph returns the last series with that title.
            Series sr = GetGraph(graph, sGraphNameAP);
            if (sr != null)
            {
                graph.Series.Remove(sr);
                // Active false and a null Chart detach the removed series from this chart before
                // the reference is dropped.
                sr.Active = false;
                sr.Chart = null;
                sr = null;
            }

            Series spoa = GetGraph(graph, sGraphNamePOA);
            if (spoa != null)
            {
                graph.Series.Remove(spoa);
                spoa.Active = false;
                spoa.Chart = null;
                spoa = null;
            }

            // Requires graph.Axes.Custom[0], which AxisCreateOAFreqX creates. pointOA[0] is the
            // AP/OA level, and pointOA[1] is read only when isPOA.
            var shape1 = (Shape)graph.Series.Add(new Shape());
            // The title is the key that GetGraph uses on the next call to find and remove this
            // bar.
            shape1.Title = sGraphNameAP;
            shape1.Style = ShapeStyles.Rectangle;
            shape1.Color = this.ColorAP;
            shape1.XYStyle = ShapeXYStyles.Axis;
            // Each bar is one unit wide on the custom axis: AP spans −3 to −2 and POA spans −1.5
            // to −0.5.
            shape1.X0 = AP_XVALUE_LEFT;
            shape1.X1 = AP_XVALUE_RIGHT;
            // The bar rises from dFreqMinValue to the level in pointOA[0].Y, so its height is that
            // level minus the axis floor.
            shape1.Y0 = dFreqMinValue;
            shape1.Y1 = pointOA[0].Y;
            shape1.Marks.Visible = false;
            // CustomHorizAxis puts X0 and X1 on custom axis 0, which runs from −3.5, instead of on
            // the bottom axis.
            shape1.CustomHorizAxis = graph.Axes.Custom[0];

            if (isPOA)
            {
                // The POA bar follows the same pattern. It is titled sGraphNamePOA so the removal
                // above finds it next time.
                var shape2 = (Shape)graph.Series.Add(new Shape());
                shape2.Title = sGraphNamePOA;
                shape2.Style = ShapeStyles.Rectangle;
                shape2.Color = this.ColorPOA;
                shape2.XYStyle = ShapeXYStyles.Axis;
                shape2.X0 = POA_XVALUE_LEFT;
                shape2.X1 = POA_XVALUE_RIGHT;
                shape2.Y0 = dFreqMinValue;
                shape2.Y1 = pointOA[1].Y;
                shape2.Marks.Visible = false;
                shape2.CustomHorizAxis = graph.Axes.Custom[0];
            }
        }


        /// <summary>
        /// é¸îgêîâêÕFFTÉOÉâÉtÉOÉâÉtÇÉOÉâÉtÇ…í«â¡
        /// </summary>
        public void DrawFreqFFTGraph(TChart graph, FPoint[] point, double dMinX, double dMaxX, string sGraphNameFreq)
        {
            //äYìñÇµÇƒÇ¢ÇÈÉOÉâÉtÇçÌèúÇ∑ÇÈ
            for (int j = 0; j < graph.Series.Count; )
            {
                // j advances only when nothing was removed, because a removal shifts the next
                // series into slot j. The prefix match also removes octave bars titled with an
                // "_N" suffix.
                if (graph.Series[j].Title.StartsWith(sGraphNameFreq))
                {
                    graph.Series.Remove(graph.Series[j]);

                }
                else
                {
                    j++;
                }
            }

            // The bottom axis takes 20–100 % of the width, leaving 0–20 % for the AP/OA custom
            // axis.
            graph.Axes.Bottom.StartPosition = 20;   //20
            graph.Axes.Bottom.EndPosition = 100;    //100

            // The line is added to the chart first and configured afterward. If no point falls in
            // range, an empty series still stays on the chart.
            var draw = (FastLine)graph.Series.Add(new FastLine());
            draw.Title = sGraphNameFreq;
            draw.Color = Color.RoyalBlue;
            draw.ColorEach = false;
            draw.LinePen.Color = Color.RoyalBlue;
            draw.TreatNulls = TreatNullsStyle.Ignore;
            draw.TreatNaNAsNull = true;
            draw.DrawAllPoints = true;
            draw.ShowInLegend = false;
            // Only points inside [dMinX, dMaxX] are plotted. NaN Y values become gaps.
            var arrTemp = point.Where(x => dMinX <= x.X && x.X <= dMaxX).ToArray();
            // X and Y are passed as parallel arrays in the filtered order, so any order of points
            // in the input is kept.
            draw.Add(arrTemp.Select(x => x.X).ToArray(), arrTemp.Select(x => x.Y).ToArray());
        }
        /// <summary>
        /// é¸îgêîâêÕOCTÉOÉâÉtÉOÉâÉtÇÉOÉâÉtÇ…í«â¡
        /// </summary>
        public void DrawFreqOCTGraph(TChart graph, FPoint[] point, int nMinAxisX, double dMinX, double dMaxX, double dFreqMinValue, string sGraphNameFreq, Parameter prm)
        {
            //äYìñÇµÇƒÇ¢ÇÈÉOÉâÉtÇçÌèúÇ∑ÇÈ
            for (int j = 0; j < graph.Series.Count; )
            {
                if (graph.Series[j].Title.StartsWith(sGraphNameFreq))
                {
                    graph.Series.Remove(graph.Series[j]);
                }
                else
                {
                    j++;
                }
            }
            graph.Axes.Bottom.StartPosition = 20;   //20
            graph.Axes.Bottom.EndPosition = 100;    //100

            // Bars are one unit wide and centred on consecutive integers from nMinAxisX, so the
            // axis shows band indices, not Hz. The Tag keeps the real band frequency.
            var arrOCT = point.Where(x => dMinX <= x.X && x.X <= dMaxX).ToArray();
            double dStart = 0;
            double dEnd = 0;
            int nCnt = arrOCT.Count();
            int nTikLabel = nMinAxisX;
            // For example, nMinAxisX = 3 and three bands in range give bars at 2.5–3.5, 3.5–4.5
            // and 4.5–5.5.
            for (int j = 0; j < nCnt; j++)
            {
                dStart = nTikLabel - 0.5;
                dEnd = nTikLabel + 0.5;

                var shape1 = (Shape)graph.Series.Add(new Shape());
                // The title suffix keeps every bar unique while still matching the StartsWith
                // removal above.
                shape1.Title = sGraphNameFreq + "_" + nTikLabel.ToString();
                shape1.Style = ShapeStyles.Rectangle;
                // Each bar's colour comes from GetOCTColor with the real band frequency, not the
                // index.
                shape1.Color = Functions.GetOCTColor(prm, arrOCT[j].X, false);
                shape1.XYStyle = ShapeXYStyles.Axis;
                shape1.X0 = dStart;
                shape1.X1 = dEnd;
                shape1.Y0 = dFreqMinValue;
                shape1.Y1 = arrOCT[j].Y;
                shape1.Marks.Visible = false;
                shape1.Tag = arrOCT[j].X;

                nTikLabel++;
            }
        }

        /// <summary>
        /// é¸îgêîâêÕFFTÉZÉìÉ^Å[é≤ê›íËÅ@
        /// </summary>
        public void AxisCreateFFTFreqX(TChart graph, double dXMaxValue, double dXMinValue, bool isPOA, bool isVisible,
            bool isLogarithmic, Parameter parameter, double maxFreq, double minFreq, bool isOptionNotFftFreqRange = false)
        {
            // The AP/OA custom axis is built or updated first. isFFT true labels its slot "OA".
            this.AxisCreateOAFreqX(graph, true, isPOA);
            graph.Axes.Bottom.AutomaticMaximum = false;							//åløÕ			
            graph.Axes.Bottom.Grid.Style = DashStyle.Solid;						//ÉOÉäÉbÉhê›íË
            graph.Walls.Back.Pen.Color = Color.DarkGray;							//é≤ï`âÊê›íË
            graph.Axes.Bottom.MaximumOffset = 1;
            graph.Axes.Bottom.AutomaticMinimum = false;							//åløÕ	
            graph.Axes.Bottom.Grid.Visible = true;
            // These limits are set in axis units: Hz on the linear path and log positions on the
            // log path. That is why the log path converts them back to Hz with ToLinHz.
            graph.Axes.Bottom.Maximum = dXMaxValue;
            graph.Axes.Bottom.Minimum = dXMinValue;

            // This half span sets the three linear labels. For example, 0–1000 gives "0.000",
            // "500.000" and "1000.000" in the current culture.
            double range = (dXMaxValue - dXMinValue) / 2;
            double pos = 0;

            graph.Axes.Bottom.Labels.Items.Clear();
            // Minor ticks are the chart's own on the linear path. On the log path they are turned
            // off here and drawn by MinerTicksDraw.
            graph.Axes.Bottom.MinorTicks.Visible = !isLogarithmic;


            // Removes the handler added by the previous call. On the linear path it stays
            // detached.
            graph.AfterDraw -= tempDraw.ContainsKey(graph) ? tempDraw[graph] : null;
            graph.Axes.Bottom.Labels.Exponent = isLogarithmic;
            if (!isLogarithmic)
            {
                pos = dXMinValue;
                graph.Axes.Bottom.Labels.Items.Add(pos, pos.ToString("0.000"));

                pos += range;
                graph.Axes.Bottom.Labels.Items.Add(pos, pos.ToString("0.000"));

                pos = dXMaxValue;
                graph.Axes.Bottom.Labels.Items.Add(pos, pos.ToString("0.000"));
            }
            else
            {
                {
                    var axis = graph.Axes.Bottom;
                    axis.AutomaticMaximum = false;
                    axis.Maximum = dXMaxValue;
                    axis.AutomaticMinimum = false;
                    axis.Minimum = dXMinValue;

                    var freqAxisXMin = parameter.Axis.FreqAxisXMin;
                    var freqAxisXMax = parameter.Axis.FreqAxisXMax;
                    // This option ignores the user frequency range and maps over the full 0 to
                    // SamplingRate / ratio span.
                    if (isOptionNotFftFreqRange)
                    {
                        freqAxisXMin = double.NaN;
                        freqAxisXMax = double.NaN;
                    }
                    var lower =
                        LogConverter.SafeNanValue(freqAxisXMin, 0D);
                    var upper =
                        LogConverter.SafeNanValue(freqAxisXMax, parameter.SamplingRate / FrequencyRatio.GetRatio(parameter.SamplingRate));
                    double resolution = 0;
                    if (!parameter.GvAnalysis.IsEnabled)
                        resolution = (double)parameter.SamplingRate / (double)parameter.Analysis.FrameLength;
                    else
                        resolution = (double)parameter.SamplingRate / (double)parameter.GvAnalysis.FrameLength;

                    var hzs = Enumerable.Range(0, (int)(parameter.SamplingRate / FrequencyRatio.GetRatio(parameter.SamplingRate) / resolution))
                        .Select(i => new { i, h = i * resolution })
                        .Where(a => lower <= a.h && a.h <= upper)
                        .Select(a => a.h);
                    var lineCount = hzs.Count() + 1;

                    // [minHz, maxHz]
                    var minF = LogConverter.ToLinHz(dXMinValue, lower, upper, lineCount, resolution);
                    // minF and maxF are the visible span in Hz. They pick the decade labels and
                    // the minor-tick step, where the spectrogram method uses its Hz inputs
                    // directly.
                    var maxF = LogConverter.ToLinHz(dXMaxValue, lower, upper, lineCount, resolution);

                    // 10Å`100Å`1000ÅcÇÃÇ©ÇÒÇ∂
                    var hzList = new[] { 0.001, 0.01, 0.1, 1.0, 10.0, 100.0, 1000.0, 10000.0 }
                        .Where(x => x >= resolution)
                        .Where(x => minF <= x && x <= maxF)
                        .OrderBy(x => x)
                        .ToArray();
                    foreach (var add in hzList)
                    {
                        var hz = add;
                        var point = LogConverter.ToLogHz(hz, lower, upper, lineCount, resolution);
                        axis.Labels.Items.Add(point, hz.ToExponent());
                    }

                    // 10Å`100Å`1000ÇÃÉpÉ^Å[Éì
                    if (!hzList.Any())
                    {
                        axis.Grid.Visible = false;
                        var dayOtherLogLabels = new AxisValueFactoryFacade(
                            x => x, x => x,
                            AxisValueFactoryType.FFTLog)
                            .Make(new AxisRange<IAxisValue>()
                            {
                                Min = new AxisValue() { RealValue = minF, ViewValue = minF },
                                Max = new AxisValue() { RealValue = maxF, ViewValue = maxF }
                            });
                        var range2 = dayOtherLogLabels.Select(x => x.ViewValue).ToArray();
                        axis.Labels.Items.Add(LogConverter.ToLogHz(range2.First(), lower, upper, lineCount, resolution), range2.First().ConvertExponentialForm(CONVERT_TYPE.TYPE_SIMPLE));
                        axis.Labels.Items.Add(LogConverter.ToLogHz(range2.Last(), lower, upper, lineCount, resolution), range2.Last().ConvertExponentialForm(CONVERT_TYPE.TYPE_SIMPLE));

                        var mHz = maxF - minF;
                        var div10 = this.GetTenDivision(mHz);
                        var temp = minF - (minF % (div10 * 10));
                        var minerMemoryTemp = new[] { temp + (div10 * 10) };

                        // Unlike the spectrogram handlers, these never check the analysis type.
                        // They stay attached until the next call to this method or to
                        // AxisCreateSpectrogramY removes them for the same chart.
                        tempDraw[graph] = new PaintChartEventHandler((s, g) =>
                        {
                            MinerTicksDraw((s as TChart).Chart.Axes.Bottom, g, minerMemoryTemp, h => LogConverter.ToLogHz(h, lower, upper, lineCount, resolution));
                        });
                    }
                    else
                    {
                        axis.Grid.Visible = true;

                        hzList = hzList.Concat(new[] { hzList.Last() * 10.0 }).ToArray();
                        tempDraw[graph] =
                         new PaintChartEventHandler((s, g) =>
                         {
                             MinerTicksDraw((s as TChart).Chart.Axes.Bottom, g, hzList, h => LogConverter.ToLogHz(h, lower, upper, lineCount, resolution));
                         });
                    }
                }
                // The handler is attached once per log-path call, after the previous one was
                // removed, so one handler per chart is active.
                graph.AfterDraw += tempDraw[graph];

                graph.Axes.Bottom.Labels.CustomSize = 0;
                // On the log path the labels are drawn on the opposite side with automatic size.
                graph.Axes.Bottom.Labels.Align = AxisLabelAlign.Opposite;
            }

            //ÉtÉHÉìÉgí≤êÆ
            this.SetFont(graph);
            // This runs after SetFont and applies to both the bottom items added here and the
            // AP/OA/POA labels on custom axis 0.
            this.VisibleAxesXLabel(graph, isVisible);
        }

        /// <summary>
        /// This is called from the AfterDraw handlers to draw unlabelled minor ticks on a
        /// log-frequency axis. It expands each entry of hzList into nine Hz values, maps each
        /// through toLog, and draws a short line at each position inside the axis range.
        /// </summary>
        private void MinerTicksDraw(Steema.TeeChart.Axis axis, Steema.TeeChart.Drawing.Graphics3D g, double[] hzList, Func<double, double> toLog)
        {
            g.Pen.Color = Color.Gray;
            g.Pen.Style = DashStyle.Solid;

            // If every entry is an exact power of ten, each entry gets its own decade step.
            // Otherwise all entries use the step of the first entry.
            var isDiv10Numbers = hzList.All(x => x == this.GetTenDivision(x));
            // For example, min 12300 and max 15700 in the spectrogram give the single entry 20000,
            // which is not a power of ten. Its step is 10000, temp is 10000, and the ticks fall at
            // 11000 … 19000, of which 13000, 14000 and 15000 are drawn.
            var div10Number = this.GetTenDivision(hzList.First());

            // Draws nine ticks per entry, spaced a tenth of the step below hz. For example, hz =
            // 100 gives ticks at 10, 20, … 90.
            var minerHz =
                hzList
                    .Select(hz => new { hz, div10 = isDiv10Numbers ? this.GetTenDivision(hz) : div10Number })
                    .Select(a => new { a, temp = (a.hz / a.div10 - 1) * a.div10 })
                    .SelectMany(a => Enumerable.Range(1, 9).Select(x => a.temp + x * (a.a.div10 / 10.0)), (a, mHz) => mHz);

            // The visible limits are in the axis units, which are log positions here, so they are
            // compared directly with the output of toLog.
            var min = axis.Horizontal ? axis.MinXValue : axis.MinYValue;
            var max = axis.Horizontal ? axis.MaxXValue : axis.MaxYValue;
            double hzValue;
            int y;
            foreach (var item in minerHz)
            {
                hzValue = item;
                var logX = toLog(hzValue);
                // Ticks outside the visible range are skipped, so entries appended past the range
                // cost nothing.
                if (logX < min || logX > max)
                    continue;

                // CalcXPosValue or CalcYPosValue turns the log position into a pixel along the
                // axis. That pixel is the tick's position.
                y = axis.Horizontal ? axis.CalcXPosValue(logX) : axis.CalcYPosValue(logX);
                // Ticks are 3 px long, drawn outward from the axis line.
                if (axis.Horizontal)
                    g.Line(y, axis.Position, y, axis.Position + 3);
                else
                    g.Line(axis.Position - 3, y, axis.Position, y);
            }
        }

        /// <summary>
        /// é≤ê›íËÅiLOGópÅj(ç≈ëÂçÈÇÃç¿ïW)
        /// </summary>
        public void GetLogAxisValue(TChart graph, double dXMax, double dXMin, Parameter parameter, ref double dXMaxValue, ref double dXMinValue, ref int maxfactor, ref int minfactor)
        {
            var iSamplingRate = parameter.SamplingRate;

            dXMinValue = 0;
            dXMaxValue = 0;
            // Starts at 10^5 and steps down. For example, a resolution of 6.25 Hz stops at factor
            // 0, which gives a 1 Hz minimum.
            minfactor = 5;

            // A non-zero dXMin is kept, and minfactor drops while dXMin ≤ 10^minfactor. For
            // example, 50 stops at minfactor 1. An exact 100 also gives 1, because this test is ≤
            // and not <.
            if (dXMin != 0)
            {
                dXMinValue = dXMin;
                while (dXMin <= Math.Pow(10, minfactor))
                {
                    minfactor = minfactor - 1;
                }
            }
            else
            {
                double temp;
                // The zero path uses <, so a resolution of exactly 100 stops at minfactor 2 and
                // gives a 100 Hz minimum.
                if (!parameter.GvAnalysis.IsEnabled)
                    temp = (double)parameter.SamplingRate / (double)parameter.Analysis.FrameLength;
                else
                    temp = (double)parameter.SamplingRate / (double)parameter.GvAnalysis.FrameLength;
                while (temp < Math.Pow(10, minfactor))
                {
                    minfactor = minfactor - 1;
                }
                dXMinValue = Math.Pow(10, minfactor);
            }

            // For example, a rate of 48000 with a ratio of 2 gives 24000. A rate above 51200 keeps
            // 20000.
            var dRatio = FrequencyRatio.GetRatio(iSamplingRate);

            // Fixed at 20 kHz unless the rate is 51200 or less. In NormalFreqRange the caller's
            // maximum overrides both.
            dXMaxValue = 20000;
            if (iSamplingRate <= 51200)
            {
                dXMaxValue = (int)(iSamplingRate / dRatio);
            }

            // The All range takes the caller's dXMax over both of the values above.
            if (parameter.Axis.FreqFFTRange == FreqFFTRange.All)
            {
                dXMaxValue = dXMax;
            }

            // maxfactor starts from minfactor, so it never falls below it, even when the maximum
            // is under 10^minfactor.
            maxfactor = minfactor;
            // The smallest power of ten at or above the maximum. For example, 20000 gives factor
            // 5.
            while (dXMaxValue > Math.Pow(10, maxfactor))
            {
                maxfactor = maxfactor + 1;
            }
        }

        /// <summary>
        /// é¸îgêîâêÕOCTÉZÉìÉ^Å[é≤ê›íËÅ@
        /// </summary>
        public void AxisCreateOCTFreqX(TChart graph, double dMaxAxis, double dMidAxis, double dMinAxis,
                                       double dXMaxValue, double dXMidValue, double dXMinValue,
                                       bool isPOA, bool isVisible)
        {
            // isFFT false names the custom-axis slot "AP".
            this.AxisCreateOAFreqX(graph, false, isPOA);
            graph.Axes.Bottom.AutomaticMaximum = false;             //åløÕ
            // One extra index on each side leaves room around the outer bars, which are ±0.5 wide.
            // For example, indices 3–12 give an axis of 2–13.
            graph.Axes.Bottom.Maximum = dMaxAxis + 1;
            graph.Axes.Bottom.AutomaticMinimum = false;             //åløÕ
            graph.Axes.Bottom.Minimum = dMinAxis - 1;

            graph.Axes.Bottom.Labels.Items.Clear();
            // Only three labels are shown: the band values at the first, middle and last indices,
            // formatted with the current culture.
            graph.Axes.Bottom.Labels.Items.Add(dMinAxis, dXMinValue.ToString());
            graph.Axes.Bottom.Labels.Items.Add(dMidAxis, dXMidValue.ToString());
            graph.Axes.Bottom.Labels.Items.Add(dMaxAxis, dXMaxValue.ToString());

            //ÉtÉHÉìÉgí≤êÆ
            this.SetFont(graph);
            this.VisibleAxesXLabel(graph, isVisible);
        }

        /// <summary>
        /// é¸îgêîâêÕé≤ê›íËÅ^APóp
        /// </summary>
        private void AxisCreateOAFreqX(TChart graph, bool isFFT, bool isPOA)
        {
            // First call: creates a horizontal custom axis in the left 20 %. Later calls only
            // toggle the POA slot and rename the AP/OA label.
            if (graph.Axes.Custom.Count < 1)
            {
                // The axis is added to the chart's custom axes. From now on it is Custom[0], which
                // DrawOAGraph, SetFont and VisibleAxesXLabel all use.
                var axis = graph.Axes.Custom.Add(new Steema.TeeChart.Axis(true, false, graph.Chart));
                axis.StartPosition = 0;
                axis.EndPosition = 20;
                // Automatic scaling is off, so the minimum and maximum set here hold no matter
                // what data the bars carry.
                axis.Automatic = false;
                axis.Minimum = this.APPOA_XVALUE_MIN;
                axis.AxisPen.Width = 1;
                // The AP or OA label sits at −2.5, under the centre of the bar that DrawOAGraph
                // draws from −3 to −2.
                axis.Labels.Items.Add(this.AP_XVALUE_CENTER, isFFT ? "OA" : "AP");
                axis.Grid.Style = DashStyle.Solid;
                if (isPOA)
                {
                    axis.Maximum = this.APPOA_XVALUE_MAX;
                    axis.Labels.Items.Add(this.POA_XVALUE_CENTER, "POA");
                }
                else
                {
                    // Without POA the axis is shortened by the width of the POA slot.
                    axis.Maximum = this.APPOA_XVALUE_MAX - 1.5;
                }
            }
            else
            {
                // Any label whose text is not "POA", compared ignoring case, is taken as the AP/OA
                // label. If there are several, the last one is used.
                AxisLabelItem label = null;			//É|ÉCÉìÉ^
                AxisLabelItem poaLabel = null;		//É|ÉCÉìÉ^
                foreach (AxisLabelItem item in graph.Axes.Custom[0].Labels.Items)
                {
                    if (item.Text.Equals("POA", StringComparison.OrdinalIgnoreCase))
                    {
                        poaLabel = item;
                    }
                    else
                    {
                        label = item;
                    }
                }
                if (poaLabel == null)
                {
                    // A POA label is added only when none exists. If isPOA is false and there is
                    // none, the maximum is left as it was.
                    if (isPOA)
                    {
                        graph.Axes.Custom[0].Maximum = this.APPOA_XVALUE_MAX;
                        graph.Axes.Custom[0].Labels.Items.Add(this.POA_XVALUE_CENTER, "POA");
                    }
                }
                else
                {
                    if (isPOA)
                    {
                        graph.Axes.Custom[0].Maximum = this.APPOA_XVALUE_MAX;
                        // An existing POA label is shown or hidden rather than removed, so
                        // repeated calls do not grow the label list.
                        poaLabel.Visible = true;
                    }
                    else
                    {
                        graph.Axes.Custom[0].Maximum = this.APPOA_XVALUE_MAX - 1.5;
                        poaLabel.Visible = false;
                    }
                }
                // Assumes a non-POA label already exists on the custom axis.
                if (isFFT)
                {
                    label.Text = "OA";
                }
                else
                {
                    label.Text = "AP";
                }
            }
        }

        /// <summary>
        /// é≤ê›íËÅiéûópèàóùï™äÚÅj
        /// </summary>
        public void AxisCreateTimeYManual(TChart graph, IAxisRange<IAxisValue> range, Parameter parameter)
        {
            // The axis limits are the raw RealValue ends of the range. The label items below also
            // sit at RealValue positions and show ViewValue text.
            graph.Axes.Left.AutomaticMaximum = false;
            graph.Axes.Left.Maximum = range.Max.RealValue;
            graph.Axes.Left.AutomaticMinimum = false;
            graph.Axes.Left.Minimum = range.Min.RealValue;
            graph.Axes.Left.Labels.Items.Clear();

            if (!parameter.GvAnalysis.IsEnabled)
            {
                // The nested conditionals map Wave to Wave, Spectrogram to Level and every other
                // type to FFT.
                var from = parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave ? From.Wave
                    : parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram ? From.Level
                    : From.FFT;

                // Wave and spectrogram use the time dB flag, and every other type uses the
                // frequency dB flag.
                var isdB = parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave ? parameter.Axis.IsTimeAxisDBDisplay
                    : parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram ? parameter.Axis.IsTimeAxisDBDisplay
                    : parameter.Axis.IsFreqAxisDBDisplay;

                // reverse and calibration are the two directions of the calibrator for this source
                // and dB setting. The facade receives both.
                Func<double, double> reverse = v => VenusCore.Gears.Calibrator.Calibrator.ReverseCalibrationValue(parameter, from, isdB, v);
                Func<double, double> calibration = v => VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isdB, v);

                var dB = parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave && parameter.Axis.IsTimeAxisDBDisplay;
                // dBWave is chosen only for a dB waveform. Every other case, a dB spectrogram
                // included, uses FluentFeeling.
                var items = new AxisValueFactoryFacade(reverse, calibration, dB ? AxisValueFactoryType.dBWave : AxisValueFactoryType.FluentFeeling).Make(range);
                var labels = graph.Axes.Left.Labels.Items;
                foreach (var item in items)
                {
                    // Infinite values (the −∞ of dB scales) are printed as-is rather than through
                    // unit formatting.
                    var label = double.IsInfinity(item.ViewValue) ? item.ViewValue.ToString() :
                        this.GetAxisYUnitString(item.ViewValue, false, parameter.Axis.IsTimeAxisDBDisplay, parameter.Axis.TimeAxisYUnit, CONVERT_TYPE.TYPE_SIMPLE);
                    labels.Add(item.RealValue, label);
                }

                // The title always uses the time-axis unit with isTimeGraph true, whatever the
                // analysis type.
                graph.Axes.Left.Title.Text = MakeLeftAxisTitle(isdB, parameter.Analysis.IntegralDifferential, parameter.Axis.TimeAxisYUnit, parameter, true);
                graph.Axes.Left.Title.Font.Brush.Color = System.Drawing.Color.Black;
                if (parameter.Analysis.IntegralDifferential != null)
                {
                    graph.Axes.Left.Title.Font.Brush.Color = System.Drawing.Color.Blue;
                }
            }
            else
            {
                // The GV branch reads GvAnalysis but makes the same choices as above, so each type
                // maps to the same source kind.
                var from = parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave ? From.Wave
                    : parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave ? From.Wave
                    : parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram ? From.Level
                    : From.FFT;

                var isdB = parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave ? parameter.Axis.IsTimeAxisDBDisplay
                    : parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave ? parameter.Axis.IsTimeAxisDBDisplay
                    : parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram ? parameter.Axis.IsTimeAxisDBDisplay
                    : parameter.Axis.IsFreqAxisDBDisplay;

                Func<double, double> reverse = v => VenusCore.Gears.Calibrator.Calibrator.ReverseCalibrationValue(parameter, from, isdB, v);
                Func<double, double> calibration = v => VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isdB, v);

                var dB = (parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave || parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave) && parameter.Axis.IsTimeAxisDBDisplay;
                var items = new AxisValueFactoryFacade(reverse, calibration, dB ? AxisValueFactoryType.dBWave : AxisValueFactoryType.FluentFeeling).Make(range);
                var labels = graph.Axes.Left.Labels.Items;
                foreach (var item in items)
                {
                    var label = double.IsInfinity(item.ViewValue) ? item.ViewValue.ToString() :
                        this.GetAxisYUnitString(item.ViewValue, false, parameter.Axis.IsTimeAxisDBDisplay, parameter.Axis.TimeAxisYUnit, CONVERT_TYPE.TYPE_SIMPLE);
                    labels.Add(item.RealValue, label);
                }

                // Nouse is mapped to null so that the title gets no prefix symbol.
                var gvOption = parameter.GvAnalysis.IntegralDifferential != IntegralDifferential.None ? parameter.GvAnalysis.IntegralDifferential : null;
                // The title stays black in GV mode even when an integral or differential option is
                // active.
                graph.Axes.Left.Title.Text = MakeLeftAxisTitle(isdB, gvOption, parameter.Axis.TimeAxisYUnit, parameter, true);
                graph.Axes.Left.Title.Font.Brush.Color = System.Drawing.Color.Black;
            }

            //ÉtÉHÉìÉgí≤êÆ
            this.SetFont(graph);
        }

        /// <summary>
        /// é≤ê›íËÇxÅiéûópèàóùï™äÚÅj
        /// </summary>
        public IAxisRange<IAxisValue> GetAxisYRange(ChannelContext chContext, double dMaxYValue, double dMinYValue)
        {
            // The analysis type selects the scale setting: the time scale for Wave and Spectrogram
            // and the frequency scale otherwise. The scale then selects the converter.
            IConvertRange converter;
            if (!chContext.Parameter.GvAnalysis.IsEnabled)
            {
                var mode = chContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave
                    ? chContext.Parameter.Axis.TimeAxisYScale : chContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram
                    ? chContext.Parameter.Axis.TimeAxisYScale : chContext.Parameter.Axis.FreqAxisYScale;
                // Auto and Manual map to their own converters. Any other scale falls through to
                // Full.
                converter = mode.ToGuards()
                    // Case:
                    .When<IConvertRange>(s => s == AxisScale.Auto,
                        _ => new ConvertRangeToAuto(chContext.Parameter))
                    .When(s => s == AxisScale.Manual,
                        _ => new ConvertRangeToManual(chContext.Parameter))
                    .Return( // Case: else
                        _ => new ConvertRangeToFull(chContext.Parameter));
            }
            else
            {
                var mode = chContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave
                    ? chContext.Parameter.Axis.TimeAxisYScale : chContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave
                    ? chContext.Parameter.Axis.TimeAxisYScale : chContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram
                    ? chContext.Parameter.Axis.TimeAxisYScale : chContext.Parameter.Axis.FreqAxisYScale;
                converter = mode.ToGuards()
                    // Case:
                    .When<IConvertRange>(s => s == AxisScale.Auto,
                        _ => new ConvertGvRangeToAuto(chContext.Parameter))
                    .When(s => s == AxisScale.Manual,
                        _ => new ConvertGvRangeToManual(chContext.Parameter))
                    .Return( // Case: else
                        _ => new ConvertGvRangeToFull(chContext.Parameter));
            }
            // The converter receives the raw min and max. Its result pairs real and view values in
            // the range form that AxisCreateTimeYManual takes.
            return converter.Convert(new AxisRange<double>()
            {
                Min = dMinYValue,
                Max = dMaxYValue
            });
        }

        /// <summary>
        /// é≤ê›íËÇxÅiéûópèàóùï™äÚÅj
        /// </summary>
        public void AxisCreateFreqYManual(TChart graph, double dYMaxAxis, double dYMinAxis, double dYMaxValue, double dYMinValue, Parameter parameter)
        {
            // FFT frequency analysis is calibrated as FFT, and every other frequency type as
            // Level.
            var from = !parameter.GvAnalysis.IsEnabled
                ? parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT ? From.FFT : From.Level
                : parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT ? From.FFT : From.Level;
            var isdB = parameter.Axis.IsFreqAxisDBDisplay;

            Func<double, double> reverse = v => VenusCore.Gears.Calibrator.Calibrator.ReverseCalibrationValue(parameter, from, isdB, v);
            Func<double, double> calibration = v => VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(parameter, from, isdB, v);

            var range = new AxisRange<IAxisValue>()
            {
                Min = new AxisValue() { RealValue = dYMinValue, ViewValue = dYMinAxis },
                Max = new AxisValue() { RealValue = dYMaxValue, ViewValue = dYMaxAxis }
            };
            // The factory pairs FluentFeeling with this source's calibrator directions and is
            // handed to the overload below.
            var facade = new AxisValueFactoryFacade(reverse, calibration, AxisValueFactoryType.FluentFeeling);

            // The local range is unused here. The overload rebuilds the same range from the same
            // numbers.
            this.AxisCreateFreqYManual(graph, dYMaxAxis, dYMinAxis, dYMaxValue, dYMinValue, parameter, facade);
        }

        /// <summary>
        /// é≤ê›íËÇxÅiéûópèàóùï™äÚÅj
        /// </summary>
        public void AxisCreateFreqYManual(TChart graph, double dYMaxAxis, double dYMinAxis, double dYMaxValue, double dYMinValue, Parameter parameter, IAxisValueFactory factory)
        {
            // ViewValue holds the calibrated limits and RealValue the raw limits. factory.Make
            // turns this range into the label items.
            var range = new AxisRange<IAxisValue>()
            {
                Min = new AxisValue() { RealValue = dYMinValue, ViewValue = dYMinAxis },
                Max = new AxisValue() { RealValue = dYMaxValue, ViewValue = dYMaxAxis }
            };

            graph.Axes.Left.AutomaticMaximum = false;
            // The axis is set in raw values, while the labels show calibrated values from the
            // factory.
            graph.Axes.Left.Maximum = dYMaxValue;
            graph.Axes.Left.AutomaticMinimum = false;
            graph.Axes.Left.Minimum = dYMinValue;
            var dB = parameter.Axis.IsFreqAxisDBDisplay;

            graph.Axes.Left.Labels.Items.Clear();

            // The items come only from the factory, so a caller can pass its own factory to change
            // which labels appear.
            var items = factory.Make(range);
            var labels = graph.Axes.Left.Labels.Items;
            foreach (var item in items)
            {
                var label = double.IsInfinity(item.ViewValue) ? item.ViewValue.ToString() :
                    this.GetAxisYUnitString(item.ViewValue, false,
                        parameter.Axis.IsFreqAxisDBDisplay, VenusCore.Gears.Calibrator.Calibrator.GetYUnit(parameter, parameter.Axis.IsFreqAxisDBDisplay, false), CONVERT_TYPE.TYPE_SIMPLE);
                // Each label is placed at its RealValue, so label positions line up with the raw
                // limits set on the axis above.
                labels.Add(item.RealValue, label);
            }

            if (!parameter.GvAnalysis.IsEnabled)
            {
                // Outside GV mode the title turns blue whenever an integral or differential option
                // is set.
                graph.Axes.Left.Title.Text = MakeLeftAxisTitle(parameter.Axis.IsFreqAxisDBDisplay, parameter.Analysis.IntegralDifferential, VenusCore.Gears.Calibrator.Calibrator.GetYUnit(parameter, parameter.Axis.IsFreqAxisDBDisplay, false), parameter, false);
                graph.Axes.Left.Title.Font.Brush.Color = System.Drawing.Color.Black;
                if (parameter.Analysis.IntegralDifferential != null)
                {
                    graph.Axes.Left.Title.Font.Brush.Color = System.Drawing.Color.Blue;
                }
            }
            else
            {
                var gvOption = parameter.GvAnalysis.IntegralDifferential != IntegralDifferential.None ? parameter.GvAnalysis.IntegralDifferential : null;
                // In GV mode isTimeGraph false makes MakeLeftAxisTitle check FreqUnitVisible, and
                // the title stays black.
                graph.Axes.Left.Title.Text = MakeLeftAxisTitle(parameter.Axis.IsFreqAxisDBDisplay, gvOption, VenusCore.Gears.Calibrator.Calibrator.GetYUnit(parameter, parameter.Axis.IsFreqAxisDBDisplay, false), parameter, false);
                graph.Axes.Left.Title.Font.Brush.Color = System.Drawing.Color.Black;
            }

            //ÉtÉHÉìÉgí≤êÆ
            this.SetFont(graph);
        }

        /// <summary>
        /// é≤ê›íËÇxÅiéûópì¡é®ÇO/ÇnópèàóùÅj
        /// </summary>
        public void GetAxisYRange(
            Parameter prm, FPoint[] pointOA, FPoint[] pointFreq,
            ref double dMaxYAxis, ref double dMinYAxis,
            ref double dMaxYValue, ref double dMinYValue,
            bool isLimitRange = true)
        {
            // An empty input, or input with only NaN values, makes Min/Max throw. NaN is filtered
            // only from pointFreq.
            double OATempMin = pointFreq.Where(x => !double.IsNaN(x.Y)).AsParallel().Min(x => x.Y);
            // The OATemp pair is read from pointFreq and the FreqTemp pair from pointOA. Only
            // their combined extremes are used below.
            double OATempMax = pointFreq.Where(x => !double.IsNaN(x.Y)).AsParallel().Max(x => x.Y);
            double FreqTempMin = pointOA.AsParallel().Min(X => X.Y);
            double FreqTempMax = pointOA.AsParallel().Max(X => X.Y);

            // The range covers both arrays. For example, pointFreq from −40 to −10 and a pointOA
            // of −5 give −40 to −5.
            dMinYValue = OATempMin < FreqTempMin ? OATempMin : FreqTempMin;
            dMaxYValue = OATempMax > FreqTempMax ? OATempMax : FreqTempMax;

            var from = !prm.GvAnalysis.IsEnabled
                ? prm.Analysis.FreqAnalysisType == FreqAnalysisType.FFT ? From.FFT : From.Level
                : prm.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT ? From.FFT : From.Level;
            var isdB = prm.Axis.IsFreqAxisDBDisplay;
            // Any scale other than these three leaves dMinYAxis and dMaxYAxis as passed, and the
            // values as the raw data extremes.
            switch (prm.Axis.FreqAxisYScale)
            {
                case AxisScale.Auto:
                    // Values within float.Epsilon of zero are pushed to ±Epsilon, keeping the
                    // sign, so later log or dB calibration never gets an exact zero from a tiny
                    // value.
                    if (dMaxYValue < 0 && -float.Epsilon <= dMaxYValue)
                        dMaxYValue = -float.Epsilon;
                    else if (dMaxYValue > 0 && dMaxYValue <= float.Epsilon)
                        dMaxYValue = float.Epsilon;

                    if (dMinYValue < 0 && -float.Epsilon <= dMinYValue)
                        dMinYValue = -float.Epsilon;
                    else if (dMinYValue > 0 && dMinYValue <= float.Epsilon)
                        dMinYValue = float.Epsilon;

                    // In dB with range limiting on, the span is cut to the dynamic range below the
                    // peak.
                    if (isdB && dMaxYValue - dMinYValue > prm.CalibrationValue.DynamicRange)
                    {
                        if (isLimitRange)
                        {
                            // For example, a peak of 0, a minimum of −150 and a dynamic range of
                            // 100 give −100 to 0 before padding.
                            dMinYValue = dMaxYValue - prm.CalibrationValue.DynamicRange;
                        }
                    }
                    double dYAxisInterval = dMaxYValue - dMinYValue;
                    // A zero span falls back to the maximum itself, and then to 10, so the padding
                    // is never zero.
                    dYAxisInterval = dYAxisInterval == 0d ? dMaxYValue : dYAxisInterval;
                    dYAxisInterval = dYAxisInterval == 0d ? 10d : dYAxisInterval;
                    // Pads 10 % of the span on each side. For example, 20–80 becomes 14–86.
                    var temp = Math.Abs(dYAxisInterval / 10.0);
                    dMinYValue = dMinYValue - temp;
                    dMaxYValue = dMaxYValue + temp;

                    // The axis outputs are the calibrated forms of the padded raw values.
                    dMinYAxis = VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(prm, from, isdB, dMinYValue);
                    dMaxYAxis = VenusCore.Gears.Calibrator.Calibrator.GetCalibrationValue(prm, from, isdB, dMaxYValue);

                    break;
                case AxisScale.Full:
                    // Full scale ignores the data and takes both pairs of limits from the
                    // calibrator.
                    dMinYAxis = VenusCore.Gears.Calibrator.Calibrator.GetLowerAxisLavel(prm, from, isdB);
                    dMaxYAxis = VenusCore.Gears.Calibrator.Calibrator.GetUpperAxisLavel(prm, from, isdB);

                    dMinYValue = VenusCore.Gears.Calibrator.Calibrator.GetLowerAxisValue(prm, from, isdB);
                    dMaxYValue = VenusCore.Gears.Calibrator.Calibrator.GetUpperAxisValue(prm, from, isdB);

                    break;
                case AxisScale.Manual:
                    // The user's limits become the axis outputs unchanged.
                    dMinYAxis = prm.Axis.FreqAxisYMin;
                    dMaxYAxis = prm.Axis.FreqAxisYMax;

                    // Manual limits are entered in calibrated units and converted back to raw
                    // values for the axis.
                    dMinYValue = VenusCore.Gears.Calibrator.Calibrator.ReverseCalibrationValue(prm, from, isdB, dMinYAxis);
                    dMaxYValue = VenusCore.Gears.Calibrator.Calibrator.ReverseCalibrationValue(prm, from, isdB, dMaxYAxis);

                    break;
            }
        }

        /// <summary>
        /// é≤ê›íËÇw áy ê‡ìô ÉGÉëÉÇÅ[Éhópîwåiç≈ëÂçÈÇÃç¿ïWÇéÊìæ
        /// </summary>
        public void GetOCTAxisXRange(
            FreqOCTRange freqOCTRange,
            BandWidth bandWidth,
            FPoint[] pointFreq,
            ref double dMaxXValue, ref double dMinXValue,
            ref int nMaxXAxis, ref int nMinXAxis)
        {
            // Max and Min throw on an empty pointFreq, before any case is chosen.
            double[] xarr = pointFreq.Select(x => x.X).ToArray();
            double freqXMax = xarr.AsParallel().Max();
            double freqXMin = xarr.AsParallel().Min();

            // Any range other than All, Low and Middle leaves all four ref values unchanged.
            switch (freqOCTRange)
            {
                case FreqOCTRange.All:
                    double[] arr = xarr;
                    // Takes the first and last X as the range, so pointFreq must be in ascending
                    // frequency order.
                    dMaxXValue = arr[arr.Length - 1];
                    dMinXValue = arr[0];
                    // The index range covers every band, from 0 to Length − 1.
                    nMinXAxis = 0;
                    nMaxXAxis = pointFreq.Length - 1;
                    break;
                case FreqOCTRange.Low:
                    //ÉIÉNÉ^Å[Éuîgwính : 500 Å` 0.5 Å@(Hz)
                    if (bandWidth == BandWidth.OCTAVE_BAND)
                    {
                        // Preset limits are used only for octave and one-third bands. Any other
                        // bandwidth keeps the incoming values before clipping.
                        dMaxXValue = 500;
                        dMinXValue = 0.5;
                    }
                    //ã‚ãåîgwính : 630 Å` 0.4
                    else if (bandWidth == BandWidth.ONE_THIRD)
                    {
                        dMaxXValue = 630;
                        dMinXValue = 0.4;
                    }
                    // Preset band limits are clipped to the data, then snapped to the nearest
                    // available band index.
                    if (dMaxXValue > freqXMax)
                    {
                        // For example, a 630 Hz preset with data ending at 400 Hz becomes 400.
                        dMaxXValue = freqXMax;
                    }
                    if (dMinXValue < freqXMin)
                    {
                        dMinXValue = freqXMin;
                    }
                    Functions.SearchApproximateValue(xarr, dMaxXValue, ref nMaxXAxis);
                    Functions.SearchApproximateValue(xarr, dMinXValue, ref nMinXAxis);
                    break;
                case FreqOCTRange.Middle:
                    //ÉIÉNÉ^Å[Éuîgwính : 16000 Å` 16 Å@(Hz)
                    if (bandWidth == BandWidth.OCTAVE_BAND)
                    {
                        dMaxXValue = 16000;
                        dMinXValue = 16;
                    }
                    //ã‚ãåîgwính : 20000 Å` 12.5
                    else if (bandWidth == BandWidth.ONE_THIRD)
                    {
                        dMaxXValue = 20000;
                        dMinXValue = 12.5;
                    }
                    if (dMaxXValue > freqXMax)
                    {
                        dMaxXValue = freqXMax;
                    }
                    if (dMinXValue < freqXMin)
                    {
                        dMinXValue = freqXMin;
                    }
                    Functions.SearchApproximateValue(xarr, dMaxXValue, ref nMaxXAxis);
                    Functions.SearchApproximateValue(xarr, dMinXValue, ref nMinXAxis);
                    break;
            }
        }

        /// <summary>
        /// é≤ê›íËÇw áy ÇeÅpÇsópèàóù
        /// </summary>
        public void GetFFTAxisXRange(
            FreqFFTRange freqFFTRange,
            FPoint[] pointFreq,
            double dFreqAxisXMax,
            double dFreqAxisXMin,
            ref double dMaxX,
            ref double dMinX)
        {
            // Any range other than All and Manual leaves dMaxX and dMinX unchanged.
            switch (freqFFTRange)
            {
                case VenusCore.Gears.Parameters.FreqFFTRange.All:
                    // The Nyquist range uses the full data X span.
                    dMinX = pointFreq.AsParallel().Min(x => x.X);
                    dMaxX = pointFreq.AsParallel().Max(x => x.X);
                    break;
                case VenusCore.Gears.Parameters.FreqFFTRange.Manual:
                    // The user limits are matched against the data X values, one lookup for each
                    // limit.
                    Functions.SearchApproximateValue(pointFreq.Select(x => x.X).ToArray(), dFreqAxisXMin, ref dMinX);
                    Functions.SearchApproximateValue(pointFreq.Select(x => x.X).ToArray(), dFreqAxisXMax, ref dMaxX);
                    break;
            }
        }

        /// <summary>
        /// é≤ÇxíPà ï∂éöóÒ
        /// </summary>
        public string GetAxisYUnitString(double dValue, bool isWithUnit, bool isFreqAxisDBDisplay, string sFreqAxisYUnit, CONVERT_TYPE convertType = CONVERT_TYPE.TYPE_SIMPLE)
        {
            // The dB formatting matches MakeValueString, with an optional " dB" suffix. For
            // example, −12.34 with isWithUnit and TYPE_SIMPLE gives "-12.3... dB".
            string retStr = string.Empty;
            if (isFreqAxisDBDisplay)
            {
                if (convertType == CONVERT_TYPE.TYPE_SIMPLE)
                {
                    retStr = dValue.ToString("0.0") + "...";
                    if (isWithUnit)
                    {
                        retStr += " dB";
                    }
                }
                else
                {
                    retStr = dValue.ToString("0.00");
                    if (isWithUnit)
                    {
                        retStr += " dB";
                    }
                }
            }
            else
            {
                retStr = dValue.ConvertExponentialForm(convertType);
                if (isWithUnit)
                {
                    // The non-dB unit is appended with no space, unlike the dB suffix.
                    retStr += sFreqAxisYUnit;
                }
            }
            return retStr;
        }

        /// <summary>
        /// é¸îgêîâêÕäYìñÉOÉâÉtÇï‘Ç∑
        /// </summary>
        public Series GetGraph(TChart graph, string strTitle)
        {
            // null is returned when no title matches. DrawOAGraph and the value getters below
            // check for it.
            Series retSeries = null;
            // Searches from the end, so when titles repeat, the most recently added series wins.
            for (int i = graph.Series.Count - 1; i >= 0; i--)
            {
                if (graph.Series[i].Title == strTitle)
                {
                    retSeries = graph.Series[i];
                    break;
                }
            }
            return retSeries;
        }

        /// <summary>
        /// Ç™ÇÃÇ™ÇÃ
        /// </summary>
        public double[] GetFreqXValue(TChart graph, string graphName)
        {
            // An empty array, not null, is returned when no series has the title.
            var calcedPoint = new double[0];
            var gr = this.GetGraph(graph, graphName);
            if (gr != null)
            {
                // The backing array can be longer than Count, so only the first Count values are
                // copied.
                calcedPoint = gr.XValues.Value.Take(gr.XValues.Count).ToArray();
            }

            return calcedPoint;
        }

        /// <summary>
        /// Ç™ÇÃÇ™ÇÃ
        /// </summary>
        public double[] GetFreqYValue(TChart graph, string graphName)
        {
            var calcedPoint = new double[0];
            var gr = this.GetGraph(graph, graphName);
            if (gr != null)
            {
                // The Y values are copied in the same way, so with the same title both arrays have
                // the same length and order.
                calcedPoint = gr.YValues.Value.Take(gr.YValues.Count).ToArray();
            }

            return calcedPoint;
        }
        #endregion
    }
}
