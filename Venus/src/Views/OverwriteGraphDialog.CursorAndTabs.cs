/*
 * Handles the cursor and tab switching in a chart that overlays two frequency graphs, A and B, and
 * their difference. MoveCursor snaps a requested X value onto a data point, or onto the AP/POA
 * centre positions that sit at negative X. The Left/Right key handlers step the cursor through the
 * points and speed up while a key is held. ActiveNonActive and ListSelectedIndexChanged restyle
 * and show or hide series when the tab changes, and the frequency-range handler re-clamps the
 * cursor afterwards. The handlers share the form's cursor state (CursorValue, mCursorIncrement,
 * mCursorAddIncrement) and the three GraphInfo fields.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;  //Debug.WriteLine(str)で使用

using System.Drawing;      //フォント、配置など
using System.Drawing.Drawing2D;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Haskellable.Code.Guards;

using VenusCommon;
using static VenusCommon.Core;
using VenusCommon.Controllers;
using Venus.Views;


using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using static VenusCore.Gears.Extensions;
using VenusCore.Gears.Parameters;
using VenusCore.Gears;

namespace Venus.Views
{
    public partial class OverwriteGraphDialog : Form
    {
        #region 重ね書きカーソル用変数

        #region 折れ線グラフカーソル（データポイントに応じて移動）
        /// <summary>
        /// Snaps xValue onto a valid cursor position for the graph of the selected tab and stores
        /// it in CursorValue. Negative values go to an AP/POA centre. OCT values go to the nearest
        /// point frequency, kept in axis coordinates. FFT values are treated as point indices and
        /// clamped.
        /// </summary>
        private void MoveCursor(double xValue)
        {
            // Nothing is moved unless at least one of the two source graphs is available; the
            // difference graph alone is not enough.
            if (!m_GInfoA.IsAvailable && !m_GInfoB.IsAvailable)
            {
                return;
            }
            //カーソル行の移動
            string strA = string.Empty;
            string strB = string.Empty;
            string strDiff = string.Empty;
            GraphInfo gInfo = null;
            if (tclList.SelectedTab == tpgA)
            {
                gInfo = m_GInfoA;
            }
            else if (tclList.SelectedTab == tpgB)
            {
                gInfo = m_GInfoB;
            }
            else if (tclList.SelectedTab == tpgDiff)
            {
                gInfo = m_GInfoDiff;
            }

            // For the difference graph, the guard chain takes GetDiffIsPoaAnd(). For A or B, it
            // takes that graph's own IsPOA flag. The result decides whether the POA centre is a
            // legal stop.
            bool isDiffPOA =
                gInfo.ToGuards()
                    .Where(x => new dl<bool, GraphInfo>(x == m_GInfoDiff, x))
                    .When(a => a.isDiff, a => GetDiffIsPoaAnd())
                        .Return(a => a.gi.ChParameter.AnalysisOrGvAnalysis.IsPOA);

            // Negative X values are reserved for the AP and POA regions rather than frequencies.
            if (xValue < 0.0d)
            {
                // 空周波数領域、POA領域になった時はその中央に移動させる
                if (isDiffPOA)
                {
                    var tempValue = 0.0d;
                    var targetIdx = 0;
                    // Only the two centres are candidates, so the cursor lands on whichever of
                    // AP_XVALUE_CENTER and POA_XVALUE_CENTER is closer to xValue.
                    Functions.SearchApproximateValue(new double[] { m_GraphBase.AP_XVALUE_CENTER, m_GraphBase.POA_XVALUE_CENTER }, xValue, ref tempValue, ref targetIdx);
                    CursorValue = tempValue;
                }
                else
                {
                    // Without a POA region, every negative request collapses onto the AP centre.
                    CursorValue = m_GraphBase.AP_XVALUE_CENTER;
                }
            }
            else
            {
                // Only points inside the current lower/upper linear frequency bounds are eligible,
                // so the cursor cannot land outside the displayed range.
                double dMinX = GetLowerLinearFreq();
                double dMaxX = GetUpperLinearFreq();// 線形周波数範囲で拡大表示をしている時のみ使用（線形時、最小値は0固定としている）
                Func<double, bool> isIn = (x) => dMinX <= x && x <= dMaxX;

                // 範囲内に絞った後の線形でのX値一覧
                var xLinarValues =
                    gInfo.LinearPointFreq
                        .Where(x => isIn(x.X))
                        .Select(x => x.X).ToArray();

                if (xLinarValues != null)
                {
                    switch (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType)
                    {
                        // For OCT, the cursor value is an axis position. On a log axis that
                        // position is first turned back into a linear frequency, the nearest point
                        // frequency is found, and the result is converted back to a log position
                        // through x2Double. On a linear axis, x2Double is the identity.
                        case FreqAnalysisType.OCT:
                            Func<double, double> x2Double = x => x;
                            if (gInfo.ChParameter.Axis.IsFreqAxisLogDisplay)
                            {
                                var lower = GetLowerLinearFreq();
                                var upper = GetUpperLinearFreq();
                                var lineCount = gInfo.GetLineCount(lower, upper);
                                xValue = gInfo.ToLinAsAxisScale(xValue, lower, upper, lineCount);
                                x2Double = x => gInfo.ToLogAsAxisScale(x, lower, upper, lineCount);
                            }
                            var linClosestValue = 0.0d;
                            Functions.SearchApproximateValue(xLinarValues, xValue, ref linClosestValue);
                            CursorValue = x2Double(linClosestValue);
                            break;
                        // For FFT, the value is an index into the filtered points. It is rounded
                        // half away from zero, so 3.5 becomes 4.
                        case FreqAnalysisType.FFT:
                            int iTarget = (int)Math.Round(xValue, MidpointRounding.AwayFromZero);
                            // The index is clamped to 0..Length-1. With 10 points, a request of 12
                            // becomes 9 and -1 becomes 0.
                            if (iTarget < 0)
                            {
                                iTarget = 0;
                            }
                            else if (xLinarValues.Length <= iTarget)
                            {
                                iTarget = xLinarValues.Length - 1;
                            }
                            CursorValue = iTarget;
                            break;
                    }
                }
            }
            //デバッグ用追加（2018/03/26）
            tChartDiff.Refresh();
        }
        #endregion

        /// <summary>
        /// Left and Right would otherwise be consumed as navigation keys. Marking them as input
        /// keys lets tChartDiff_KeyDown receive them.
        /// </summary>
        private void tChartDiff_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Steps the cursor one or more points left or right. The positions form a ring: AP centre,
        /// POA centre (only when isDiffPOA), point 0 … last point, then back to AP. Only a fresh
        /// press, when mCursorIncrement is 1, crosses between the points and the AP/POA regions;
        /// repeats stop at the ends. The target is passed to MoveCursor for final snapping.
        /// </summary>
        private void tChartDiff_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                if (!m_GInfoA.IsAvailable && !m_GInfoB.IsAvailable)
                {
                    return;
                }

                //カーソル行の移動
                string strA = string.Empty;
                string strB = string.Empty;
                string strDiff = string.Empty;
                var gInfo = GetActiveGraphInfo();

                // Held-key acceleration for OCT: the step is 1 at first, becomes 10 on the 10th
                // consecutive KeyDown and 100 on the 20th. FFT never reaches these counts because
                // the counter is reset to 2 after every move.
                if (mCursorIncrement == 10)
                {
                    mCursorAddIncrement = 10;
                }
                else if (mCursorIncrement == 20)
                {
                    mCursorAddIncrement = 100;
                }

                // The current position is read once, so every branch below decides from the same
                // starting value.
                var cursorValue = CursorValue;

                bool isDiffPOA =
                    gInfo.ToGuards()
                        .Where(x => new dl<bool, GraphInfo>(x == m_GInfoDiff, x))
                        .When(a => a.isDiff, a => GetDiffIsPoaAnd())
                            .Return(a => a.gi.ChParameter.AnalysisOrGvAnalysis.IsPOA);

                // dcValue stays 0 if no branch assigns it, for example a negative cursor that
                // equals neither centre.
                var dcValue = 0.0d;
                double dMinX = GetLowerLinearFreq();
                double dMaxX = GetUpperLinearFreq();// 線形周波数範囲で拡大表示をしている時のみ使用（線形時、最小値は0固定としている）
                Func<double, bool> isIn = (x) => dMinX <= x && x <= dMaxX;

                // 範囲内に絞った後の線形でのX値一覧
                var xValues =
                    gInfo.LinearPointFreq
                        .Where(x => isIn(x.X))
                        .Select(x => x.X).ToArray();

                // freq2Pos and pos2Freq convert between linear frequency and axis position. They
                // are the identity unless the graph uses a log axis. This lets one code path
                // handle both scales.
                var freq2Pos = new Func<double, double>(x => x);
                var pos2Freq = new Func<double, double>(x => x);
                if (gInfo.IsLog())
                {
                    var lower = GetLowerLinearFreq();
                    var upper = GetUpperLinearFreq();
                    var lineCount = gInfo.GetLineCount(lower, upper);
                    freq2Pos = (x) => gInfo.ToLogAsAxisScale(x, lower, upper, lineCount);
                    pos2Freq = (x) => gInfo.ToLinAsAxisScale(x, lower, upper, lineCount);
                }

                // 現在がPOA領域だった場合、存在しないので、AP領域にする
                if (cursorValue < 0)
                {
                    // 空周波数領域にいる場合、AP領域とPOA領域に移動する。
                    if (cursorValue == m_GraphBase.AP_XVALUE_CENTER)
                    {
                        // From the AP centre, Left wraps to the last point. Right goes to the POA
                        // centre if there is one, otherwise to the first point. For FFT the target
                        // is an index; for OCT it is an axis position.
                        if (e.KeyCode == Keys.Left)
                        {
                            // POA領域に移動
                            if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                            {
                                // 左方向、最右值
                                dcValue = xValues.Length - 1;
                            }
                            else if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                            {
                                // 左方向、最右值
                                dcValue = freq2Pos(xValues[xValues.Length - 1]);
                            }
                        }
                        else
                        {
                            // AP領域or左端（次はPOA領域に移動する場合あり）
                            if (isDiffPOA)
                            {
                                // POA領域に移動
                                dcValue = m_GraphBase.POA_XVALUE_CENTER;
                            }
                            else
                            {
                                //左端
                                if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                                {
                                    dcValue = 0;
                                }
                                else if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                                {
                                    dcValue = freq2Pos(xValues[0]);
                                }
                            }
                        }
                    }
                    else if (cursorValue == m_GraphBase.POA_XVALUE_CENTER)
                    {
                        // 同POA領域にいる場合、AP領域に入る。
                        if (e.KeyCode == Keys.Left)
                        {
                            //空周波数領域にいる(次はAP領域）
                            dcValue = m_GraphBase.AP_XVALUE_CENTER;
                        }
                        else
                        {
                            // 左端
                            if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                            {
                                // From the POA centre, Right also lands on the first point, index
                                // 0 for FFT or the first frequency's position for OCT.
                                dcValue = 0;
                            }
                            else if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                            {
                                dcValue = freq2Pos(xValues[0]);
                            }
                        }
                    }
                }
                else//cursorValue >= 0
                {
                    // iTarget is the index of the current point within the filtered xValues.
                    int iTarget = 0;
                    if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        // An FFT cursor value is already an index. For OCT it is a
                        // frequency or log position, so the nearest point's index is looked up.
                        iTarget = (int)cursorValue;
                    }
                    else if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        Functions.SearchApproximateValue(xValues, pos2Freq(cursorValue), ref iTarget);
                    }
                    //移動位置
                    int moveToIndex = mCursorAddIncrement;

                    //移動方向
                    if (e.KeyCode == Keys.Left)
                    {
                        // Left moves toward lower indices, so the step is negated.
                        moveToIndex *= -1;
                    }

                    //移動方向と移動位置から連番indexを取得
                    // 最後の値を超えた場合（空周波数領域に存在）
                    if (xValues.Length <= iTarget + moveToIndex)
                    {
                        // Running past the last point wraps into the AP centre only on a fresh
                        // press. A held key stops at the right end instead. Example: with 50
                        // points, index 45 and a step of 10, the sum 55 ≥ 50 gives index 49 for
                        // FFT.
                        if (mCursorIncrement == 1)
                        {
                            dcValue = m_GraphBase.AP_XVALUE_CENTER;
                        }
                        else if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                        {
                            dcValue = xValues.Length - 1; // 右端FFT
                        }
                        else
                        {
                            dcValue = freq2Pos(xValues[xValues.Length - 1]); // 右端OneOfOne
                        }
                    }
                    //最初の値を下回った場合（負の値（POA）領域に移動）
                    else if (iTarget + moveToIndex < 0)
                    {
                        // Going below index 0 on a fresh press enters the POA centre if it exists,
                        // otherwise the AP centre. A held key stops at the left end.
                        if (mCursorIncrement == 1)
                        {
                            // POAに存在している場合
                            if (isDiffPOA)
                            {
                                // POA領域へ移動
                                dcValue = m_GraphBase.POA_XVALUE_CENTER;
                            }
                            else
                            {
                                dcValue = m_GraphBase.AP_XVALUE_CENTER;
                            }
                        }
                        else if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                        {
                            dcValue = 0; //左端FFT
                        }
                        else
                        {
                            dcValue = freq2Pos(xValues[0]); // 左端OneOfOne
                        }
                    }
                    else // それ以外
                    {
                        // In range, OCT uses the target point's axis position, while FFT replaces
                        // it below with the index itself, because FFT cursor values are indices.
                        dcValue = freq2Pos(xValues[iTarget + moveToIndex]);
                        // でも移動位置FFTでは連番が必要↑正しくなかった↓

                        iTarget += moveToIndex;
                        if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                        {
                            dcValue = iTarget;
                        }
                    } 
                }

                // MoveCursor snaps the computed value again and stores it in CursorValue.
                MoveCursor(dcValue);

                // Counts consecutive KeyDown events while the key is held. FFT is pinned at 2, so
                // after its first move it no longer wraps into AP/POA and never accelerates.
                mCursorIncrement = gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT
                    ? 2
                    : mCursorIncrement + 1;
            }
        }

        private void tChartDiff_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing the key restores single steps, and the next press may again cross into the
            // AP/POA regions.
            mCursorIncrement = 1;
            mCursorAddIncrement = 1;
        }
        #endregion

        #region private method

        #region create Init Graph Message
        /// <summary>
        /// Turns lblCautionAddGraph into a bordered white panel that fills its container and shows
        /// a centred caution text.
        /// </summary>
        private void MakeInitGraphMessage()
        {
            // --- 20161005 四角で囲う追加 ----
            lblCautionAddGraph.AutoSize = false;
            lblCautionAddGraph.Dock = DockStyle.Fill;
            // The text comes from m_xml under the given key, in Japanese or not according to
            // m_IsJapanese.
            lblCautionAddGraph.Text = m_xml.GetXMLString("MESSAGE_TEXT_CAUTION_ADD_GRAPH", m_IsJapanese);
            lblCautionAddGraph.BackColor = Color.White;
            lblCautionAddGraph.TextAlign = ContentAlignment.MiddleCenter;
            lblCautionAddGraph.BorderStyle = BorderStyle.Fixed3D;
            lblCautionAddGraph.Visible = true;
            // Brought to the front so it covers the sibling controls sharing its container.
            lblCautionAddGraph.BringToFront();

        }
        #endregion

        /// <summary>
        /// Highlights graph A or B as current and dims the other. The current label becomes bold
        /// with a 4-pixel line and its series get the normal colour; the other label becomes
        /// regular with a 2-pixel line and its series get the other graph's "Trans" colour. Any
        /// other nCurrent leaves all names empty, so only the label locals are unset and nothing
        /// changes.
        /// </summary>
        private void ActiveNonActive(int nCurrent)
        {
            Label lblcurrent = null;
            Label lblilluminate = null;
            Label lblcrntLine = null;
            Label lblilluminateLine = null;

            String STILLNAME = string.Empty;
            String STILLNAMEALT = string.Empty;
            String SAPNAME = string.Empty;
            String SAPNAMEALT = string.Empty;
            String SPOANAME = string.Empty;
            String SPOANAMEALT = string.Empty;
            Color colordefault = Color.Empty;
            Color colorColorAlt = Color.Empty;

            // The names and colours chosen here are mirrored in the CURRENT_B branch, so one body
            // serves both cases.
            if (nCurrent == CURRENT_A)
            {
                lblcurrent = this.lblCtlNameA;
                lblilluminate = this.lblCtlNameB;
                tChartDiff.Axes.Left.Title.Text = m_GInfoA.AxisYTitle;
                lblcrntLine = this.lblLineA;
                lblilluminateLine = this.lblLineB;

                STILLNAME = GRAPH_NAME_FREQ_A;
                STILLNAMEALT = GRAPH_NAME_FREQ_B;
                SAPNAME = GRAPH_NAME_AP_A;
                SAPNAMEALT = GRAPH_NAME_AP_B;
                SPOANAME = GRAPH_NAME_POA_A;
                SPOANAMEALT = GRAPH_NAME_POA_B;
                colordefault = m_GraphBase.ColorFreqA;
                colorColorAlt = m_GraphBase.ColorFreqTransB;
            }
            else if (nCurrent == CURRENT_B)
            {
                lblcurrent = this.lblCtlNameB;
                lblilluminate = this.lblCtlNameA;
                tChartDiff.Axes.Left.Title.Text = m_GInfoB.AxisYTitle;
                lblcrntLine = this.lblLineB;
                lblilluminateLine = this.lblLineA;

                STILLNAME = GRAPH_NAME_FREQ_B;
                STILLNAMEALT = GRAPH_NAME_FREQ_A;
                SAPNAME = GRAPH_NAME_AP_B;
                SAPNAMEALT = GRAPH_NAME_AP_A;
                SPOANAME = GRAPH_NAME_POA_B;
                SPOANAMEALT = GRAPH_NAME_POA_A;
                colordefault = m_GraphBase.ColorFreqB;
                colorColorAlt = m_GraphBase.ColorFreqTransA;
            }

            // The dimmed graph is handled first and its series are moved to the end of the series
            // list; the current graph's series are then moved to index 0.
            if (STILLNAMEALT.Length > 0)
            {
                // The font is rebuilt because only the style changes; family and size are kept.
                lblilluminate.Font = new System.Drawing.Font(lblilluminate.Font.FontFamily, lblilluminate.Font.Size, System.Drawing.FontStyle.Regular);
                lblilluminateLine.Height = 2;

                Steema.TeeChart.Styles.Shape graphAP =
                    m_GraphBase.GetGraph(tChartDiff, SAPNAMEALT) as Steema.TeeChart.Styles.Shape;
                Steema.TeeChart.Styles.Shape graphPOA =
                    m_GraphBase.GetGraph(tChartDiff, SPOANAMEALT) as Steema.TeeChart.Styles.Shape;

                var graph =
                    m_GraphBase.GetGraph(tChartDiff, STILLNAMEALT);

                if (graphAP != null)
                {
                    graphAP.Color = colorColorAlt;
                    tChartDiff.Series.MoveTo(graphAP, tChartDiff.Series.Count - 1);
                }
                if (graphPOA != null)
                {
                    graphPOA.Color = colorColorAlt;
                    tChartDiff.Series.MoveTo(graphPOA, tChartDiff.Series.Count - 1);
                }
                // When no series has exactly the frequency name, every series whose title starts
                // with it is restyled instead.
                if (graph == null)
                {
                    // Iterating backwards while moving matches to the end means each series is
                    // visited once: the shifted ones have already been passed.
                    for (int i = tChartDiff.Series.Count - 1; i >= 0; i--)
                    {
                        if (tChartDiff.Series[i].Title.StartsWith(STILLNAMEALT))
                        {
                            tChartDiff.Series[i].Color = colorColorAlt;
                            tChartDiff.Series.MoveTo(tChartDiff.Series[i], tChartDiff.Series.Count - 1);
                        }
                    }
                }
                else
                {
                    graph.Color = colorColorAlt;
                    tChartDiff.Series.MoveTo(graph, tChartDiff.Series.Count - 1);

                    var line = graph as Steema.TeeChart.Styles.FastLine;
                    if (line != null)
                    {
                        line.LinePen.Width = 1;
                    }
                }
            }
            if (STILLNAME.Length > 0)
            {
                // Family and size are copied from the other label, so both labels keep the same
                // size and differ only in weight.
                lblcurrent.Font = new System.Drawing.Font(lblilluminate.Font.FontFamily, lblilluminate.Font.Size, System.Drawing.FontStyle.Bold);
                lblcrntLine.Height = 4;

                Steema.TeeChart.Styles.Shape graphAP =
                    m_GraphBase.GetGraph(tChartDiff, SAPNAME) as Steema.TeeChart.Styles.Shape;
                Steema.TeeChart.Styles.Shape graphPOA =
                    m_GraphBase.GetGraph(tChartDiff, SPOANAME) as Steema.TeeChart.Styles.Shape;

                var graph =
                    m_GraphBase.GetGraph(tChartDiff, STILLNAME);
                if (graphAP != null)
                {
                    graphAP.Color = colordefault;
                    tChartDiff.Series.MoveTo(graphAP, 0);
                }
                if (graphPOA != null)
                {
                    graphPOA.Color = colordefault;
                    tChartDiff.Series.MoveTo(graphPOA, 0);
                }
                if (graph == null)
                {
                    // Iterating forwards while moving matches to index 0 means only
                    // already-visited series shift, so none is skipped or seen twice.
                    for (int i = 0; i < tChartDiff.Series.Count; i++)
                    {
                        if (tChartDiff.Series[i].Title.StartsWith(STILLNAME))
                        {
                            tChartDiff.Series[i].Color = colordefault;
                            tChartDiff.Series.MoveTo(tChartDiff.Series[i], 0);
                        }
                    }
                }
                else
                {
                    graph.Color = colordefault;
                    tChartDiff.Series.MoveTo(graph, 0);

                    var line = graph as Steema.TeeChart.Styles.FastLine;
                    if (line != null)
                    {
                        // On a FastLine, the current graph's line is drawn twice as wide as the
                        // dimmed one's (1 pixel).
                        line.LinePen.Width = 2;
                    }
                }
            }
        }

        /// <summary>
        /// Restyles the chart for the new tab, then re-applies the cursor against that tab's list
        /// if its graph is available.
        /// </summary>
        private void tclList_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListSelectedIndexChanged();
            // OverwriteGraphDialogのGridViewの選択行にカーソルを合わせる
            if (tclList.SelectedTab == tpgA)
            {
                // Aを表示している場合は、Aの一覧よりカーソルを合わせる
                if (m_GInfoA.IsAvailable)
                {
                    // Assigning CursorValue to itself runs its setter again, now with the new tab
                    // selected.
                    CursorValue = CursorValue;

                    // The grid's SelectionChanged handler is attached only after the cursor has
                    // been re-applied.
                    dgvGraphA.SelectionChanged += new EventHandler(dgvGraph_SelectionChanged);
                }
            }
            else if (tclList.SelectedTab == tpgB)
            {
                // Bを表示している場合は、Bの一覧よりカーソルを合わせる
                if (m_GInfoB.IsAvailable)
                {
                    CursorValue = CursorValue;

                    dgvGraphB.SelectionChanged += new EventHandler(dgvGraph_SelectionChanged);
                }
            }
            else if (tclList.SelectedTab == tpgDiff)
            {
                // 差分を表示している場合は、差分の一覧よりカーソルを合わせる
                if (m_GInfoDiff.IsAvailable)
                {
                    CursorValue = CursorValue;

                    dgvGraphDiff.SelectionChanged += new EventHandler(dgvGraph_SelectionChanged);
                }
            }
        }

        /// <summary>
        /// Sets the chart for the selected tab. On A or B, that graph is made current and its Y
        /// axis and icons are applied. On the difference tab, the title shows the subtraction order
        /// and turns red when A and B differ in conditions or POA range. In either case, series
        /// visibility is switched between the A/B series and the difference series.
        /// </summary>
        private void ListSelectedIndexChanged()
        {
            try
            {
                bool isDiff = false;
                string chIdA;
                string chIdB;
                string chIdDiff;
                // Highlighting left over from the difference tab is cleared first, so only the
                // checks below can turn it red again.
                tChartDiff.Axes.Left.Title.Font.Bold = false;
                tChartDiff.Axes.Left.Labels.Color = Color.Black;

                if (tclList.SelectedTab == tpgA)
                {
                    //現在poaのグラフを見ていて、別のタブに移動する場合
                    if (m_GInfoA.ChParameter.AnalysisOrGvAnalysis.IsPOA)
                    {
                        // Label item 1 of the first custom axis is reset to normal black when the
                        // graph is POA, undoing the difference tab's mismatch highlight.
                        tChartDiff.Axes.Custom[0].Labels.Items[1].Font.Bold = false;
                        tChartDiff.Axes.Custom[0].Labels.Items[1].Font.Color = Color.Black;
                    }

                    ActiveNonActive(CURRENT_A);

                    if (m_GInfoA.IsAvailable)
                    {
                        this.CopyAxisY(m_GInfoA, this.tChartDiff);
                        IconSetting(m_GInfoA);
                    }
                }
                else if (tclList.SelectedTab == tpgB)
                {
                    //現在poaのグラフを見ていて、別のタブに移動する場合
                    if (m_GInfoB.ChParameter.AnalysisOrGvAnalysis.IsPOA)
                    {
                        tChartDiff.Axes.Custom[0].Labels.Items[1].Font.Bold = false;
                        tChartDiff.Axes.Custom[0].Labels.Items[1].Font.Color = Color.Black;
                    }

                    ActiveNonActive(CURRENT_B);
                    if (m_GInfoB.IsAvailable)
                    {
                        this.CopyAxisY(m_GInfoB, this.tChartDiff);
                        IconSetting(m_GInfoB);
                    }
                }
                else if (tclList.SelectedTab == tpgDiff)
                {
                    cmbABReverse.Visible = true;
                    isDiff = true;
                    // cmbABReverse index 0 means A − B; any other index means B − A.
                    tChartDiff.Axes.Left.Title.Text = (cmbABReverse.SelectedIndex == 0 ? tpgA.Text + " - " + tpgB.Text : tpgB.Text + " - " + tpgA.Text);
                    if (m_GInfoDiff.IsAvailable)
                    {
                        this.CopyAxisY(m_GInfoDiff, this.tChartDiff);
                    }

                    // The title is only coloured when both sources exist; with one missing, it
                    // keeps its current colour.
                    if (m_GInfoA.IsAvailable && m_GInfoB.IsAvailable &&
                      IsSameConditions(m_GInfoA.ChParameter, m_GInfoB.ChParameter))
                    {
                        tChartDiff.Axes.Left.Title.Font.Color = Color.Black;
                    }
                    else if (m_GInfoA.IsAvailable && m_GInfoB.IsAvailable)
                    {
                        tChartDiff.Axes.Left.Title.Font.Bold = true;
                        tChartDiff.Axes.Left.Title.Font.Color = Color.Red;
                    }
                    //POA単独のグラフを表示している場合、Xラベル/目盛り/タイトルを一致させる
                    if(m_GInfoA.IsAvailable && m_GInfoB.IsAvailable && GetDiffIsPoaAnd())
                    {
                        // For two POA graphs, label item 1 of the first custom axis is turned red
                        // and bold when their POA ranges differ.
                        if (IsSamePoaRange(m_GInfoA.ChParameter, m_GInfoB.ChParameter))
                        {
                            tChartDiff.Axes.Custom[0].Labels.Items[1].Font.Bold = false;
                            tChartDiff.Axes.Custom[0].Labels.Items[1].Font.Color = Color.Black;
                        }
                        else if (m_GInfoA.IsAvailable && m_GInfoB.IsAvailable)
                        {
                            tChartDiff.Axes.Custom[0].Labels.Items[1].Font.Bold = true;
                            tChartDiff.Axes.Custom[0].Labels.Items[1].Font.Color = Color.Red;
                        }
                    }

                }
                // The subtraction-order combo is shown only on the difference tab, including after
                // leaving it.
                cmbABReverse.Visible = isDiff;

                // Series name prefixes are filled in only for graphs that are available. The
                // others keep placeholder text.
                chIdA = string.Empty;
                chIdB = "TMP_VALUE";
                chIdDiff = "TMP_VALUE";

                string chIdAap = "TMP_VALUE";
                string chIdBap = "TMP_VALUE";
                string chIdApDiff = "TMP_VALUE";


                string chIdAPoa = "TMP_VALUE";
                string chIdBPoa = "TMP_VALUE";
                string chIdPoaDiff = "TMP_VALUE";

                if (m_GInfoA.IsAvailable)
                {
                    chIdA = GRAPH_NAME_FREQ_A;
                    chIdAap = GRAPH_NAME_AP_A;
                    chIdAPoa = GRAPH_NAME_POA_A;
                }
                if (m_GInfoB.IsAvailable)
                {
                    chIdB = GRAPH_NAME_FREQ_B;
                    chIdBap = GRAPH_NAME_AP_B;
                    chIdBPoa = GRAPH_NAME_POA_B;
                }
                if (m_GInfoDiff.IsAvailable)
                {
                    chIdDiff = GRAPH_NAME_FREQ_DIFF;
                    chIdApDiff = GRAPH_NAME_AP_DIFF;
                    chIdPoaDiff = GRAPH_NAME_POA_DIFF;
                }

                // Each series' title is compared to the prefixes. A/B series are shown only
                // outside the difference tab, and difference series only on it.
                for (int i = 0; i < tChartDiff.Series.Count; i++)
                {
                    //周波数特性線グラフと、AP選択範囲の四角グラフ
                    //周波数特性線グラフと、POA選択範囲の四角グラフ
                    if (
                        tChartDiff.Series[i].Title.StartsWith(chIdA) ||
                        tChartDiff.Series[i].Title.StartsWith(chIdAap) ||
                        tChartDiff.Series[i].Title.StartsWith(chIdAPoa) ||
                        tChartDiff.Series[i].Title.StartsWith(chIdB) ||
                        tChartDiff.Series[i].Title.StartsWith(chIdBap) ||
                        tChartDiff.Series[i].Title.StartsWith(chIdBPoa))
                    {
                        tChartDiff.Series[i].Visible = isDiff == false;
                    }

                    //差分線グラフと、差分AP選択範囲の四角グラフ
                    //差分線グラフと、差分POA選択範囲の四角グラフ
                    if (
                        tChartDiff.Series[i].Title.StartsWith(chIdDiff) ||
                        tChartDiff.Series[i].Title.StartsWith(chIdApDiff) ||
                        tChartDiff.Series[i].Title.StartsWith(chIdPoaDiff))
                    {
                        // This check comes after the A/B one, so a title matching both prefixes
                        // ends up following the difference rule.
                        tChartDiff.Series[i].Visible = isDiff;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and written to the console instead of propagating out of the
                // UI event.
                this.TraceLog(ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Applies a new frequency range. The cursor is adjusted last, after the header, graph and
        /// list have been updated for that range.
        /// </summary>
        private void cboFrequencyRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SettingHeaderCondition();

                FrequencyGraphUpdate();

                ListChangeRange();

                CursorChangesRelatedToFreqRange();
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 周波数範囲の変更に応じたカーソル位置の更新
        /// </summary>
        private void CursorChangesRelatedToFreqRange()
        {
            // AP/POA positions are independent of the frequency range, so they are left untouched.
            if (CursorValue < 0.0d)
            {
                return;
            }

            var gInfo = GetActiveGraphInfo();

            double dMinX = GetLowerLinearFreq();
            double dMaxX = GetUpperLinearFreq();// 線形周波数範囲で拡大表示をしている時のみ使用（線形時、最小値は0固定としている）

            var cursorValue = 0.0d;
            // For FFT, the cursor is an index into the points inside the new bounds, so it must be
            // recomputed.
            if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                Func<double, bool> isIn = (x) => dMinX <= x && x <= dMaxX;

                // 範囲内に絞った後の線形でのX値一覧
                var xLinarValues =
                    gInfo.LinearPointFreq
                        .Where(x => isIn(x.X))
                        .Select(x => x.X).ToArray();

                // An index past the new end is clamped to the last point. For example, a cursor of
                // 250 with 100 points in range becomes 99.
                if (CursorValue >= xLinarValues.Length)// 右端
                {
                    cursorValue = xLinarValues.Length - 1;
                }
                else
                {
                    // 線形データテーブルから現在の周波数に一番近い値を取得する。
                    var dg = GetActiveList();
                    // Otherwise the frequency in column 2 of the active list's selected row is
                    // matched to the nearest point index. With no selected row, the cursor goes to
                    // index 0.
                    if (dg.SelectedRows.Count > 0)
                    {
                        int tgt = 0;
                        // The cell value is unboxed directly, so it must hold a double.
                        var crnt = (double)dg.SelectedRows[0].Cells[2].Value;
                        Functions.SearchApproximateValue(xLinarValues, crnt, ref tgt);
                        cursorValue = tgt;
                    }
                }
                CursorValue = cursorValue;
            }
            else if (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
            {
                // The OCT cursor keeps its value; values below the new lower bound are not changed
                // here.
                cursorValue = CursorValue;
                // For OCT the cursor is a frequency and is clamped only at the upper
                // limit.
                if (CursorValue > dMaxX)
                {
                    cursorValue = dMaxX;
                }
                CursorValue = cursorValue;
            }
        }
        #endregion

        #region "button"
        #region ▼OverwriteGraphDialog_FormClosedボタンクリック
        /// <summary>
        /// Tears down the dialog's effect on the project: it clears the overwrite layer settings,
        /// flags every channel context through IsShowNotTargetLayerChange, clears the stored dialog
        /// instance and tells the synchronizer there is no overwrite graph.
        /// </summary>
        private void OverwriteGraphDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                VenusCommon.Core.Instance.Project.LayerParameter = null;
                //全てのチャンネルコンテキストに現在のレイヤーが反映されていないフラグを設定する。（計測レイヤー取得条件が変更になったく
                VenusCommon.Core.Instance.Project.OverwriteGraphDialogIsFull = false;
                // Runs after the flag and layer parameter are reset, so each context sees the
                // cleared state.
                foreach (var context in VenusCommon.Core.Instance.Project.ChContexts)
                {
                    context.IsShowNotTargetLayerChange();
                }
                // Clearing m_Instance stops later code from reusing this closed form.
                m_Instance = null;
                this.IsActive = false;
                // Passing null and false notifies VenusSynchro that no overwrite graph is active
                // any more.
                VenusSynchro.Instance.ExcuteOverWriteGraph(null,false);
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                Console.WriteLine(ex.Message);
            }
        }
        #endregion
        #region ▼btnClearAボタンクリック
        private void btnClearA_Click(object sender, EventArgs e)
        {
            try
            {
                // Resets graph slot 0 through InitializeGraph; exceptions are logged rather than
                // thrown.
                InitializeGraph(0);
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                Console.WriteLine(ex.Message);
            }
        }
        #endregion
        #endregion
    }
}
