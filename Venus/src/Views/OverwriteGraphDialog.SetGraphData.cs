/*
 * Fills the overwrite dialog's charts and header panel from its graph infos A, B and difference.
 * SetGraphDataAB and SetGraphDataDiff follow the same sequence. Each resets the chart as a
 * frequency graph, builds the X axis for the analysis type, builds the manual Y axis, draws the
 * overall series, then draws the FFT or octave spectrum. The POA flag they pass to axes and series
 * comes from the graph itself; for the difference graph it comes from GetDiffIsPoaOr over m_GInfoA
 * and m_GInfoB. IsSameConditions and IsSamePoaRange compare two channel parameters setting by
 * setting, and UpdateHeaderData refreshes the date labels, tooltips and lists of each available
 * graph.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Steema.TeeChart;

using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Modules.AxisValues;

namespace Venus.Views
{
    public partial class OverwriteGraphDialog : Form
    {
        #region Graph add processing

        /// <summary>
        /// Set Graph Data.
        /// </summary>
        void SetGraphDataAB(
            TChart graph
            , GraphInfo gInfo
            , FPoint[] pointOA
            , FPoint[] pointFreq
            , double dMinX
            , double dMaxX
            , double dMinY
            , double dMaxY
            , double dMinYAuto
            , double dMaxYAuto
            , string strAPGraphName
            , string strPOAGraphName
            , string strFreqGraphName
            )
        {
            // Graph initialize.
            m_GraphBase.InitFreqGraph(graph, false);

            // Graph axis initialize.
            var parameter = gInfo.ChParameter;

            var isTime = parameter.Axis.IsTimeAxisDBDisplay;

            var temp_freqMaxValue = dMaxY;
            var temp_freqMinValue = dMinY;

            // The guard chain pairs gInfo with whether it is the difference graph's info. In that
            // case GetDiffIsPoaOr supplies the flag from graphs A and B; otherwise the graph's own
            // AnalysisOrGvAnalysis.IsPOA is used.
            var isPoaOr = gInfo.ToGuards()
                               .Where(x => new { isDiff = x == this.m_GInfoDiff, gi = x })
                               .When(a => a.isDiff, a => this.GetDiffIsPoaOr())
                               .Return(a => a.gi.ChParameter.AnalysisOrGvAnalysis.IsPOA);


            // The analysis type selects the X axis. FFT gets a continuous axis from the X limits,
            // and OCT gets an axis built from band positions located in pointFreq.
            switch (parameter.AnalysisOrGvAnalysis.FreqAnalysisType)
            {
                case FreqAnalysisType.FFT:
                    // The last two frequency arguments are the full X extent of gInfo.PointFreq,
                    // not of the pointFreq argument. Max and Min throw InvalidOperationException
                    // on an empty sequence, so an FFT graph needs at least one point there. The
                    // log checkbox state is passed through as it stands.
                    this.m_GraphBase.AxisCreateFFTFreqX(
                        graph,
                        dMaxX,
                        dMinX,
                        isPoaOr,
                        true,
                        this.chkLogDisp.Checked,
                        gInfo.ChParameter,
                        gInfo.PointFreq.Max(x => x.X),
                        gInfo.PointFreq.Min(x => x.X),
                        false);
                    break;
                    
                case FreqAnalysisType.OCT:

                    // The band X values are copied into an array so SearchApproximateValue can
                    // locate dMaxX and dMinX in it. The indices it leaves in maxIndex and
                    // minIndex, both starting at 0, mark the shown span of bands.
                    double[] array = pointFreq.Select(x => x.X).ToArray();

                    int maxIndex = 0;
                    int minIndex = 0;
                    Functions.SearchApproximateValue(array, dMaxX, ref maxIndex);
                    Functions.SearchApproximateValue(array, dMinX, ref minIndex);
                    // The middle band is minIndex plus half the span, with the halving done in
                    // integer division before rounding. For example, minIndex 2 and maxIndex 9
                    // give 7 / 2 = 3, so midIndex is 5. pointFreq must hold that index, or the
                    // next line throws IndexOutOfRangeException.
                    int midIndex = (int)(Math.Round((double)((maxIndex - minIndex) / 2)) + minIndex);
                    double dMidValue = pointFreq[midIndex].X;

                    // The axis receives the span and the middle as offsets from minIndex, which
                    // are 7 and 3 in that example, with 0 as the start offset. It also receives
                    // the frequency values at the top, middle and bottom.
                    this.m_GraphBase.AxisCreateOCTFreqX(
                        graph,
                        maxIndex - minIndex,
                        midIndex - minIndex,
                        0,
                        dMaxX,
                        dMidValue,
                        dMinX,
                        isPoaOr,
                        true
                        );

                    break;
                // None draws no frequency axis and no spectrum. Only the overall graph below is
                // drawn for it.
                case FreqAnalysisType.None:
                    break;
                default:
                    break;
            }


            // Identity converters hand Y values to the axis unchanged, and the FFTLog axis type is
            // used whatever the analysis type is.
            var factoryFacade = new AxisValueFactoryFacade(
                toRealConverter: x => x,
                toViewConverter: x => x,
                axisType: AxisValueFactoryType.FFTLog);

            // The axis limits come from dMaxY and dMinY, while dMaxYAuto and dMinYAuto are passed
            // separately as the value range. The difference graph instead uses its limits for
            // both.
            this.m_GraphBase.AxisCreateFreqYManual(
                graph,
                temp_freqMaxValue,
                temp_freqMinValue,
                dMaxYAuto,
                dMinYAuto,
                gInfo.ChParameter,
                factoryFacade);

            graph.Axes.Left.Title.Font.Brush.Color = Color.Black;

            // Drawing a graph.
            this.m_GraphBase.DrawOAGraph(
                graph,
                pointOA,
                double.MinValue,
                strAPGraphName,
                strPOAGraphName,
                isPoaOr);

            // The spectrum is drawn after the overall graph, using the same type switch as the X
            // axis above, so each spectrum drawn here has its matching X axis built.
            switch (parameter.AnalysisOrGvAnalysis.FreqAnalysisType)
            {
                case FreqAnalysisType.FFT:
                    m_GraphBase.DrawFreqFFTGraph(graph, pointFreq, dMinX, dMaxX, strFreqGraphName);
                    break;

                case FreqAnalysisType.OCT:
                    // double.MinValue is given as the base value for the octave series, just as it
                    // is for the overall series above.
                    m_GraphBase.DrawFreqOCTGraph(graph, pointFreq, 0, dMinX, dMaxX, double.MinValue, strFreqGraphName, gInfo.ChParameter);
                    break;

                case FreqAnalysisType.None:
                    break;

                default:
                    break;
            }

            // Refresh repaints the chart control at once, and Invalidate marks it for another
            // paint, so the new axes and series appear.
            graph.Refresh();
            graph.Invalidate();
        }

        void SetGraphDataDiff(
            TChart graph
            , GraphInfo gInfo
            , FPoint[] pointOA
            , FPoint[] pointFreq
            , double dMinX
            , double dMaxX
            , double dBaseY
            , double dMinY
            , double dMaxY
            , string strAPGraphName
            , string strPOAGraphName
            , string strFreqGraphName
            )
        {
            // Graph initialize.
            this.m_GraphBase.InitFreqGraph(graph, false);

            var parameter = gInfo.ChParameter;

            var isTime = parameter.Axis.IsTimeAxisDBDisplay;

            var temp_freqMaxValue = dMaxY;
            var temp_freqMinValue = dMinY;

            // The difference graph's POA flag is true when either source graph A or B is POA,
            // whatever gInfo itself holds.
            var isPoaOr = this.GetDiffIsPoaOr();

            // The X axis is selected as in SetGraphDataAB. FFT takes the full frequency extent of
            // gInfo.PointFreq, and OCT locates the shown span of bands in pointFreq.
            switch (parameter.AnalysisOrGvAnalysis.FreqAnalysisType)
            {
                case FreqAnalysisType.FFT:
                    m_GraphBase.AxisCreateFFTFreqX(graph, dMaxX, dMinX, isPoaOr, true, this.chkLogDisp.Checked, gInfo.ChParameter, gInfo.PointFreq.Max(x => x.X), gInfo.PointFreq.Min(x => x.X),
                        false);
                    break;
                case FreqAnalysisType.OCT:
                    double[] array = pointFreq.Select(x => x.X).ToArray();

                    int maxIndex = 0;
                    int minIndex = 0;
                    Functions.SearchApproximateValue(array, dMaxX, ref maxIndex);
                    Functions.SearchApproximateValue(array, dMinX, ref minIndex);
                    // The midpoint is halved with integer division as above, so indices 2 and 9
                    // give band 5.
                    int midIndex = (int)(Math.Round((double)((maxIndex - minIndex) / 2)) + minIndex);
                    double dMidValue = pointFreq[midIndex].X;

                    this.m_GraphBase.AxisCreateOCTFreqX(
                        graph,
                        maxIndex - minIndex,
                        midIndex - minIndex,
                        0,
                        dMaxX,
                        dMidValue,
                        dMinX,
                        isPoaOr,
                        true
                        );

                    break;
                case FreqAnalysisType.None:
                    break;
                default:
                    break;
            }


            // FreqY axis Settings.
            var factoryFacade = new AxisValueFactoryFacade(
                toRealConverter: x => x,
                toViewConverter: x => x,
                axisType: AxisValueFactoryType.FFTLog);

            // Both the axis limits and the value range are dMaxY and dMinY, so the difference Y
            // axis has no separate auto range.
            m_GraphBase.AxisCreateFreqYManual(
                graph: graph,
                dYMaxAxis: temp_freqMaxValue,
                dYMinAxis: temp_freqMinValue,
                dYMaxValue: temp_freqMaxValue,
                dYMinValue: temp_freqMinValue,
                parameter: gInfo.ChParameter,
                factory: factoryFacade);


            // Drawing a graph.
            this.m_GraphBase.DrawOAGraph(
                graph,
                pointOA,
                dBaseY,
                strAPGraphName,
                strPOAGraphName,
                isPoaOr);

            // dBaseY is the base for the overall series and the octave series alike; the FFT draw
            // call takes no base value.
            switch (parameter.AnalysisOrGvAnalysis.FreqAnalysisType)
            {
                case FreqAnalysisType.FFT:
                    m_GraphBase.DrawFreqFFTGraph(graph, pointFreq, dMinX, dMaxX, strFreqGraphName);
                    break;

                case FreqAnalysisType.OCT:
                    m_GraphBase.DrawFreqOCTGraph(graph, pointFreq, 0, dMinX, dMaxX, dBaseY, strFreqGraphName, gInfo.ChParameter);
                    break;

                case FreqAnalysisType.None:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Tells whether graph A or graph B is POA. findIsPoaOr walks GraphInfo, then ChParameter,
        /// then AnalysisOrGvAnalysis, and yields IsPOA. A graph whose chain gives no value counts
        /// as false through Return(false). Example: A POA and B without a value gives true, while
        /// both without a value gives false.
        /// </summary>
        bool GetDiffIsPoaOr()
        {
            Func<GraphInfo, Haskellable.Code.Monads.Maybe.IMaybe<bool>> findIsPoaOr =
                Fn.New<GraphInfo, Haskellable.Code.Monads.Maybe.IMaybe<bool>>(gi =>
                    gi.ToMaybe().SelectMany(i => i.ChParameter.ToMaybe(), (i, p) => new { i, p })
                                .SelectMany(a => a.p.AnalysisOrGvAnalysis.ToMaybe(),
                                            (c, a) => a.IsPOA)
                );

            // The || stops after A when A is POA, so B's chain is evaluated only when A gives
            // false.
            return findIsPoaOr(this.m_GInfoA).Return(false) ||
                   findIsPoaOr(this.m_GInfoB).Return(false);
        }

        /// <summary>
        /// Uses the same walk as GetDiffIsPoaOr, but a graph with no value counts as true, so a
        /// single usable graph decides alone. A not POA with B lacking a value gives false, and
        /// both lacking a value gives true.
        /// </summary>
        bool GetDiffIsPoaAnd()
        {
            Func<GraphInfo, Haskellable.Code.Monads.Maybe.IMaybe<bool>> findIsPoaOr =
                Fn.New<GraphInfo, Haskellable.Code.Monads.Maybe.IMaybe<bool>>(gi =>
                    gi.ToMaybe().SelectMany(i => i.ChParameter.ToMaybe(), (i, p) => new { i, p })
                                .SelectMany(a => a.p.AnalysisOrGvAnalysis.ToMaybe(),
                                            (c, a) => a.IsPOA)
                );

            // The && skips B's chain whenever A gives false.
            return findIsPoaOr(this.m_GInfoA).Return(true) &&
                   findIsPoaOr(this.m_GInfoB).Return(true);
        }


        #endregion Graph add processing

        #region public method

        /// <summary>
        /// Checks whether the analysis conditions of two parameters are the same.
        /// </summary>
        /// <param name="pA"></param>
        /// <param name="pB"></param>
        private bool IsSameConditions(VenusCore.Gears.Parameters.Parameter pA, VenusCore.Gears.Parameters.Parameter pB)
        {
            // check starts true, but the final if sets it in both branches, so the result is the
            // conjunction of the six comparisons.
            bool check = true;

            // The settings compared are statistics frequency weighting, HPF and LPF attenuation,
            // display unit, octave frequency weighting and statistics integral or differential
            // mode.
            bool isSameLcap = pA.StatsFrequencyWeighting == pB.StatsFrequencyWeighting;

            bool isSameHpf = pA.AnalysisOrGvAnalysis.HPFAttenuation == pB.AnalysisOrGvAnalysis.HPFAttenuation;

            bool isSameLpf = pA.AnalysisOrGvAnalysis.LPFAttenuation == pB.AnalysisOrGvAnalysis.LPFAttenuation;

            // A channel shown in dB gets the unit text dB whatever its calibrated unit. Two dB
            // channels therefore match even if Calibrator.GetYUnit would give them different
            // units; otherwise their calibrated Y unit strings must be equal.
            var displayUnitA = pA.Axis.IsFreqAxisDBDisplay ? "dB" : VenusCore.Gears.Calibrator.Calibrator.GetYUnit(pA, pA.Axis.IsFreqAxisDBDisplay, false);
            var displayUnitB = pB.Axis.IsFreqAxisDBDisplay ? "dB" : VenusCore.Gears.Calibrator.Calibrator.GetYUnit(pB, pB.Axis.IsFreqAxisDBDisplay, false);

            var isSameUnit = displayUnitA == displayUnitB;

            bool isSameAWeight = true;
            // Frequency weighting is compared only when A is an octave analysis, and B's analysis
            // type is not looked at. For FFT and None this check stays true.
            if (pA.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
            {
                isSameAWeight = pA.AnalysisOrGvAnalysis.FreqFrequencyWeighting == pB.AnalysisOrGvAnalysis.FreqFrequencyWeighting;
            }

            bool isSameIntegral = pA.StatsIntegralDifferential == pB.StatsIntegralDifferential;

            if (isSameLcap && isSameHpf && isSameLpf && isSameUnit && isSameAWeight && isSameIntegral)
            {
                check = true;
            }
            else
            {
                check = false;
            }

            return check;
        }
        /// <summary>
        /// Checks whether the POA ranges of two parameters are the same when the difference graph has custom axes.
        /// </summary>
        private bool IsSamePoaRange(VenusCore.Gears.Parameters.Parameter pA, VenusCore.Gears.Parameters.Parameter pB)
        {
            // A mismatch counts only when the difference chart has custom axes and A or B is POA.
            // In every other case the ranges are reported as the same.
            bool check = true;

            if (tChartDiff.Axes.Custom.Count > 0)
            {
                if (pA.AnalysisOrGvAnalysis.IsPOA || pB.AnalysisOrGvAnalysis.IsPOA)
                {
                    // Only A's analysis type selects the range field to compare. FFT compares
                    // PoaRangeFft, OCT compares one of the octave fields below, and None or any
                    // other type leaves check true.
                    switch (pA.AnalysisOrGvAnalysis.FreqAnalysisType)
                    {
                        case FreqAnalysisType.FFT:
                            if (pA.AnalysisOrGvAnalysis.PoaRangeFft != pB.AnalysisOrGvAnalysis.PoaRangeFft) check = false;
                            break;

                        case FreqAnalysisType.OCT:
                            // Octave band compares the octave POA range. Every other band width
                            // compares the third-octave range.
                            if (pA.AnalysisOrGvAnalysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.OCTAVE_BAND)
                            {
                                if (pA.AnalysisOrGvAnalysis.PoaRangeOct != pB.AnalysisOrGvAnalysis.PoaRangeOct)
                                    check = false;
                            }
                            else
                            {
                                if (pA.AnalysisOrGvAnalysis.PoaRangeOct3rd != pB.AnalysisOrGvAnalysis.PoaRangeOct3rd)
                                    check = false;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return check;
        }
        /// <summary>
        /// Update all items in the list header group display.
        /// </summary>
        public void UpdateHeaderData()
        {
            // Graph A's header shows either the cursor time or the calculation range. The labels
            // that do not apply get the text from GetInvalidTimeValue.
            if (m_GInfoA.IsAvailable)
            {
                if (m_GInfoA.IsGraphCursor)
                {
                    this.lblStartDateA.Text = this.GetInvalidTimeValue();
                    this.lblEndDateA.Text = this.GetInvalidTimeValue();
                    var timeCursorA = m_GInfoA.ChParameter.TimeGraphCursor;

                    // TimeGraphCursor.X is used as a tick count for new DateTime, and a value
                    // outside DateTime's tick range throws ArgumentOutOfRangeException.
                    var currentDateTimeA = new DateTime(timeCursorA.X);
                    // The label gets the short form of the time (IsDetail false) and the tooltip
                    // gets the detailed form of the same time, both formatted with BaseTime.
                    this.lblCurrentXA.Text = this.m_GraphBase.DatetimeToString(
                        m_GInfoA.ChParameter.BaseTime,
                        currentDateTimeA,
                        IsMonitor: false,
                        IsStartEndLabel: false,
                        IsRange: true,
                        IsDetail: false,
                        IsMarker: false);
                    this.m_ToolTipCursorDateA.SetToolTip(
                        this.lblCurrentXA,
                        this.m_GraphBase.DatetimeToString(
                            m_GInfoA.ChParameter.BaseTime,
                            currentDateTimeA,
                            IsMonitor: false,
                            IsStartEndLabel: false,
                            IsRange: true,
                            IsDetail: true,
                            IsMarker: false));
                    // Activating the tooltip lets the detailed cursor time show when the pointer
                    // hovers over the label.
                    this.m_ToolTipCursorDateA.Active = true;
                }
                else
                {
                    this.lblCurrentXA.Text = this.GetInvalidTimeValue();

                    // Start and End of TimeGraphCalcRange are tick counts like the cursor X. They
                    // are formatted in short form for the labels and in detailed form for the
                    // tooltips below.
                    this.lblStartDateA.Text = this.m_GraphBase.DatetimeToString(
                        m_GInfoA.ChParameter.BaseTime,
                        new DateTime(m_GInfoA.ChParameter.TimeGraphCalcRange.Start),
                        IsMonitor: false,
                        IsStartEndLabel: false,
                        IsRange: true,
                        IsDetail: false,
                        IsMarker: false);

                    this.lblEndDateA.Text = this.m_GraphBase.DatetimeToString(
                        m_GInfoA.ChParameter.BaseTime,
                        new DateTime(m_GInfoA.ChParameter.TimeGraphCalcRange.End),
                        IsMonitor: false,
                        IsStartEndLabel: false,
                        IsRange: true,
                        IsDetail: false,
                        IsMarker: false);

                    this.m_ToolTipCalcStartDateA.SetToolTip(
                        this.lblStartDateA,
                        this.m_GraphBase.DatetimeToString(
                            m_GInfoA.ChParameter.BaseTime,
                            new DateTime(m_GInfoA.ChParameter.TimeGraphCalcRange.Start),
                            IsMonitor: false,
                            IsStartEndLabel: false,
                            IsRange: true,
                            IsDetail: true,
                            IsMarker: false));
                    this.m_ToolTipCalcEndDateA.SetToolTip(
                        this.lblEndDateA,
                        this.m_GraphBase.DatetimeToString(
                            m_GInfoA.ChParameter.BaseTime,
                            new DateTime(m_GInfoA.ChParameter.TimeGraphCalcRange.End),
                            IsMonitor: false,
                            IsStartEndLabel: false,
                            IsRange: true,
                            IsDetail: true,
                            IsMarker: false));
                    this.m_ToolTipCalcStartDateA.Active = true;
                    this.m_ToolTipCalcEndDateA.Active = true;

                }

                // A's list is rebuilt only when A is available, after its header labels are set.
                this.ListCreate(this.dgvGraphA, m_GInfoA, false);
            }

            // Graph B repeats A's steps on the B labels, tooltips and list.
            if (m_GInfoB.IsAvailable)
            {
                if (m_GInfoB.IsGraphCursor)
                {
                    this.lblStartDateB.Text = this.GetInvalidTimeValue();
                    this.lblEndDateB.Text = this.GetInvalidTimeValue();


                    var currentDateTimeB = new DateTime(m_GInfoB.ChParameter.TimeGraphCursor.X);
                    this.lblCurrentXB.Text = this.m_GraphBase.DatetimeToString(
                        m_GInfoB.ChParameter.BaseTime,
                        currentDateTimeB,
                        IsMonitor: false,
                        IsStartEndLabel: false,
                        IsRange: true,
                        IsDetail: false,
                        IsMarker: false);
                    this.m_ToolTipCursorDateB.SetToolTip(
                        this.lblCurrentXB,
                        this.m_GraphBase.DatetimeToString(
                            m_GInfoB.ChParameter.BaseTime,
                            currentDateTimeB,
                            IsMonitor: false,
                            IsStartEndLabel: false,
                            IsRange: true,
                            IsDetail: true,
                            IsMarker: false));

                    this.m_ToolTipCursorDateB.Active = true;
                }
                else
                {
                    this.lblCurrentXB.Text = this.GetInvalidTimeValue();

                    this.lblStartDateB.Text = this.m_GraphBase.DatetimeToString(
                        m_GInfoB.ChParameter.BaseTime,
                        new DateTime(m_GInfoB.ChParameter.TimeGraphCalcRange.Start),
                        IsMonitor: false,
                        IsStartEndLabel: false,
                        IsRange: true,
                        IsDetail: false,
                        IsMarker: false);

                    this.lblEndDateB.Text = this.m_GraphBase.DatetimeToString(
                        m_GInfoB.ChParameter.BaseTime,
                        new DateTime(m_GInfoB.ChParameter.TimeGraphCalcRange.End),
                        IsMonitor: false,
                        IsStartEndLabel: false,
                        IsRange: true,
                        IsDetail: false,
                        IsMarker: false);

                    this.m_ToolTipCalcStartDateB.SetToolTip(
                        this.lblStartDateB,
                        this.m_GraphBase.DatetimeToString(
                            m_GInfoB.ChParameter.BaseTime,
                            new DateTime(m_GInfoB.ChParameter.TimeGraphCalcRange.Start),
                            IsMonitor: false,
                            IsStartEndLabel: false,
                            IsRange: true,
                            IsDetail: true,
                            IsMarker: false));
                    this.m_ToolTipCalcEndDateB.SetToolTip(
                        this.lblEndDateB,
                        this.m_GraphBase.DatetimeToString(
                            m_GInfoB.ChParameter.BaseTime,
                            new DateTime(m_GInfoB.ChParameter.TimeGraphCalcRange.End),
                            IsMonitor: false,
                            IsStartEndLabel: false,
                            IsRange: true,
                            IsDetail: true,
                            IsMarker: false));
                    this.m_ToolTipCalcStartDateB.Active = true;
                    this.m_ToolTipCalcEndDateB.Active = true;

                }

                this.ListCreate(this.dgvGraphB, m_GInfoB, false);
            }

            // The difference graph has no date labels, so only its list is rebuilt.
            if (m_GInfoDiff.IsAvailable)
            {
                this.ListCreate(this.dgvGraphDiff, m_GInfoDiff, false);
            }

            // ListChangeRange runs once, after all lists are rebuilt, and only when at least one
            // graph is available.
            if (m_GInfoA.IsAvailable || m_GInfoB.IsAvailable || m_GInfoDiff.IsAvailable)
            {
                this.ListChangeRange();
            }
        }

        #endregion public method
    }
}
