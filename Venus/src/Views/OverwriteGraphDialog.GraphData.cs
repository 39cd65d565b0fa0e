/*
 * Builds the plotted data for the A, B and difference results and keeps the three result grids,
 * the chart cursor and the grid selections in step. Each Make*GraphData method reads the shared
 * linear frequency bounds and writes them into its channel's axis parameters. It calibrates or
 * rescales the points for a log axis, draws them on tChartDiff, and then saves the chart's
 * left-axis state into that GraphInfo through CopyAxisY. Cursor and grid linking run in both
 * directions and end in SyncDgvList, which selects the matching row in every grid. SyncDgvList
 * detaches the grids' SelectionChanged handler while it selects, so its own selections do not set
 * off another sync.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Modules.AxisValues;
using Steema.TeeChart.Tools;
using Steema.TeeChart;
using Venus.Controllers;
using VenusCore.Gears;

namespace Venus.Views
{
    public partial class OverwriteGraphDialog : Form
    {
        /// <summary>
        /// Renumbers the COL_HIDE_INDEX column of each grid's DataTable so that rows inside the
        /// current frequency range get consecutive indexes from 0. Only rows whose COL_HIDE_ITEM is
        /// at least m_GraphBase.APPOA_XVALUE_MAX are touched; other rows keep their old index.
        /// </summary>
        private void ListChangeRange()

        {
            // Both bounds are inclusive in the range checks below.
            double min = GetLowerFreq();
            double max = GetUpperFreq();

            // This starting value is unused: each table resets nameIndex to -1, so every grid
            // numbers its rows on its own.
            int nameIndex = 0;
            DataTable aTable = dgvGraphA.DataSource as DataTable;
            if (aTable != null)
            {
                nameIndex = -1;

                for (int ii = 0; ii < aTable.Rows.Count; ii++)
                {
                    // The index rises only on in-range rows, and every qualifying row takes the
                    // current count. For item values 10, 20, 30, 40 and range 15..35, the indexes
                    // are -1, 0, 1, 1. Rows after the range repeat the last in-range index.
                    if ((double)aTable.Rows[ii][COL_HIDE_ITEM] >= m_GraphBase.APPOA_XVALUE_MAX)
                    {
                        if (min <= (double)(aTable.Rows[ii][COL_HIDE_ITEM]) && (double)(aTable.Rows[ii][COL_HIDE_ITEM]) <= max)
                        {
                            nameIndex++;
                        }
                        aTable.Rows[ii][COL_HIDE_INDEX] = nameIndex;
                    }
                }
                // A second pass clamps the -1 given to qualifying rows before the first in-range
                // row, so 10, 20, 30, 40 end as 0, 0, 1, 1.
                for (int ii = 0; ii < aTable.Rows.Count; ii++)
                {
                    if ((double)aTable.Rows[ii][COL_HIDE_ITEM] >= m_GraphBase.APPOA_XVALUE_MAX)
                    {
                        if ((double)aTable.Rows[ii][COL_HIDE_INDEX] < 0)
                        {
                            aTable.Rows[ii][COL_HIDE_INDEX] = 0;
                        }
                    }
                }

            }


            // Applies the same two-pass numbering to the B grid. Its count is independent of the A
            // grid's.
            DataTable bTable = dgvGraphB.DataSource as DataTable;
            if (bTable != null)
            {
                nameIndex = -1;

                for (int ii = 0; ii < bTable.Rows.Count; ii++)
                {
                    if ((double)bTable.Rows[ii][COL_HIDE_ITEM] >= m_GraphBase.APPOA_XVALUE_MAX)
                    {
                        if (min <= (double)(bTable.Rows[ii][COL_HIDE_ITEM]) && (double)(bTable.Rows[ii][COL_HIDE_ITEM]) <= max)
                        {
                            nameIndex++;
                        }
                        bTable.Rows[ii][COL_HIDE_INDEX] = nameIndex;
                    }
                }
                for (int ii = 0; ii < bTable.Rows.Count; ii++)
                {
                    if ((double)bTable.Rows[ii][COL_HIDE_ITEM] >= m_GraphBase.APPOA_XVALUE_MAX)
                    {
                        if ((double)bTable.Rows[ii][COL_HIDE_INDEX] < 0)
                        {
                            bTable.Rows[ii][COL_HIDE_INDEX] = 0;
                        }
                    }

                }
            }



            // Applies the same two-pass numbering to the difference grid.
            DataTable dTable = dgvGraphDiff.DataSource as DataTable;
            if (dTable != null)
            {
                nameIndex = -1;

                for (int ii = 0; ii < dTable.Rows.Count; ii++)
                {
                    if ((double)dTable.Rows[ii][COL_HIDE_ITEM] >= m_GraphBase.APPOA_XVALUE_MAX)
                    {
                        if (min <= (double)(dTable.Rows[ii][COL_HIDE_ITEM]) && (double)(dTable.Rows[ii][COL_HIDE_ITEM]) <= max)
                        {
                            nameIndex++;
                        }
                        dTable.Rows[ii][COL_HIDE_INDEX] = nameIndex;
                    }
                }
                for (int ii = 0; ii < dTable.Rows.Count; ii++)
                {
                    if ((double)dTable.Rows[ii][COL_HIDE_ITEM] >= m_GraphBase.APPOA_XVALUE_MAX)
                    {
                        if ((double)dTable.Rows[ii][COL_HIDE_INDEX] < 0)
                        {
                            dTable.Rows[ii][COL_HIDE_INDEX] = 0;
                        }
                    }

                }
            }


        }

        /// <summary>
        /// Moves the chart cursor to the first selected row of the active grid. It then selects the
        /// row with the same column-2 value in all three grids. It does nothing when there is no
        /// active grid, no graph info or no selected row.
        /// </summary>
        private void LinkFromGridDataToCursor()
        {
            DataGridView dgv = GetActiveList();
            GraphInfo gInfo = GetActiveGraphInfo();

            if (dgv == null || gInfo == null) return;
            if (dgv.SelectedRows.Count < 1) return;

            DataGridViewRow row = dgv.SelectedRows[0];

            double tmpD = 0.0;
            int index = 0;
            // OCT rows hold the cursor position in column 2 and FFT rows in column 4. Any other
            // analysis type logs an error and leaves both the cursor and the grids unchanged.
            switch (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType)
            {
                case FreqAnalysisType.OCT:
                    index = 2;
                    break;

                case FreqAnalysisType.FFT: 
                    index = 4;
                    break;

                default :
                    MyLog.Error("case error.");
                    return;
            }
            if (Extends.TryParseDouble(row.Cells[index].Value, ref tmpD))
            {
                // The flag is cleared around MoveCursor so that code checking
                // IsEnableCursorChangeEvent ignores this programmatic move and does not sync back
                // from the cursor.
                IsEnableCursorChangeEvent = false;
                // Negative values are not rescaled. On a log axis, a non-negative grid value is
                // converted to linear and then to log axis-scale units for the current range and
                // line count.
                if (tmpD >= 0 && gInfo.IsLog())
                {
                    tmpD = gInfo.ToLogAsAxisScale(gInfo.ToLin(tmpD), GetLowerLinearFreq(), GetUpperLinearFreq(), gInfo.GetLineCount(GetLowerLinearFreq(), GetUpperLinearFreq()));
                }
                MoveCursor(tmpD);
                IsEnableCursorChangeEvent = true;
            }
            // Grid-to-grid sync always matches on column 2 and keeps the active grid's scroll
            // position (isFromCursor false).
            if (Extends.TryParseDouble(row.Cells[2].Value, ref tmpD))
            {
                SyncDgvList(tmpD, 2, false);
            }

        }
        /// <summary>
        /// Turns the current cursor position into a column-2 value and selects the matching row in
        /// each grid, scrolling to it. For any analysis type other than OCT or FFT, tmpD and index
        /// stay 0.
        /// </summary>
        private void LinkFromCursorToGridData()
        {
            GraphInfo gInfo = GetActiveGraphInfo();
            if (gInfo == null) return;

            int index = 0;
            double tmpD = 0.0;
            switch (gInfo.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType)
            {
                case FreqAnalysisType.OCT:
                    index = 2;
                    tmpD = CursorValue;
                    break;

                case FreqAnalysisType.FFT:
                    index = 2;
                    // A negative FFT cursor is matched only against the AP and POA centre
                    // positions. Any other negative value leaves tmpD at 0.
                    if (CursorValue < 0)
                    {
                        if (CursorValue == m_GraphBase.AP_XVALUE_CENTER)
                        {
                            tmpD = m_GraphBase.AP_XVALUE_CENTER;
                        }
                        else if (CursorValue == m_GraphBase.POA_XVALUE_CENTER)
                        {
                            tmpD = m_GraphBase.POA_XVALUE_CENTER;
                        }
                    }
                    else 
                    {
                        // A non-negative FFT cursor is an index into the in-range linear
                        // frequencies. With range 100..200 and LinearPointFreq X values 50, 100,
                        // 150, 200 and 250, the array holds 100, 150, 200, and a cursor of 1 gives
                        // 150.
                        double dMinX = GetLowerLinearFreq();
                        double dMaxX = GetUpperLinearFreq();

                        Func<double, bool> isIn = Fn.New<double, bool>(x => dMinX <= x && x <= dMaxX);
                        double[] values = gInfo.LinearPointFreq.Where(x => isIn(x.X)).Select(x=>x.X).ToArray();
                        // The cast truncates, so a cursor of 1.7 also picks index 1. A cursor at
                        // or past the in-range count throws IndexOutOfRangeException.
                        tmpD =  values[(int)CursorValue];
                    }

                    break;
            }
            // On a log axis, the value is taken from axis-scale units to linear and then to log,
            // which is how log-axis grids store their column-2 values.
            if (tmpD >= 0 && gInfo.IsLog())
            {
                double min = GetLowerLinearFreq();
                double max = GetUpperLinearFreq();
                int lineCount = gInfo.GetLineCount(min, max);
                tmpD = gInfo.ToLog(gInfo.ToLinAsAxisScale(tmpD, min, max, lineCount));
            }
            SyncDgvList(tmpD, index, true);

        }
        /// <summary>
        /// Selects, in each grid, the first row whose colIndex cell parses to exactly value.
        /// Matching uses double equality, so value must be identical to the stored number. When
        /// isFromCursor is false, dgvActive must be non-null, because its scroll position is read.
        /// </summary>
        private void SyncDgvList(double value, int colIndex, bool isFromCursor)
        {
            DataGridView dgvActive = GetActiveList();

            DataGridView[] dgvArray = new DataGridView[] { dgvGraphA, dgvGraphB, dgvGraphDiff };
            for (int ii = 0; ii < dgvArray.Length; ii++)
            {
                DataGridView dgv = dgvArray[ii];
                if (dgv == null) continue;
                // Detaching dgvGraph_SelectionChanged keeps the selections made below from
                // triggering another grid-to-cursor sync.
                dgv.SelectionChanged -= this.dgvGraph_SelectionChanged;
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    double tmpD = 0.0;
                    if (Extends.TryParseDouble(row.Cells[colIndex].Value, ref tmpD))
                    {
                        if (tmpD == value)
                        {
                            row.Selected = true;

                            if (isFromCursor)
                            {
                                // Cursor-driven syncs scroll each grid so that the matched row is
                                // the first visible row.
                                if (row.Index < dgv.RowCount)
                                {
                                    dgv.FirstDisplayedScrollingRowIndex = row.Index;
                                }
                            }
                            else
                            {
                                // Grid-driven syncs copy the active grid's first visible row, so
                                // all grids stay aligned. The check keeps that index below the row
                                // count of this grid.
                                if (dgvActive.FirstDisplayedScrollingRowIndex < dgv.RowCount)
                                {
                                    dgv.FirstDisplayedScrollingRowIndex = dgvActive.FirstDisplayedScrollingRowIndex;
                                }
                                
                            }
                            // Only the first matching row in each grid is selected.
                            break;
                        }
                    }
                }
                // The handler is reattached once the grid has been scanned, whether or not a match
                // was found.
                dgv.SelectionChanged += this.dgvGraph_SelectionChanged;
            }
        }
  
        /// <summary>
        /// Supplies tooltips for the first two grid columns. Column 0 shows the frequency stored in
        /// data column 2, and column 1 shows the amplitude in data column 3, using the settings of
        /// whichever graph the grid belongs to.
        /// </summary>
        private void dgvGraph_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv == null) return;
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            // The first two rows of column 0 get no tooltip.
            if (e.RowIndex < 2 && e.ColumnIndex == 0) return;

            //ToolTip
            bool isDB = false;
            bool isLog = false;
            string yUnit = string.Empty;
            GraphInfo gInfo = null;
            FreqAnalysisType fftSs = FreqAnalysisType.FFT;

            // The sending grid is identified by control name. If no name matches, gInfo stays null
            // and the defaults (FFT, linear, no dB, empty unit) apply.
            if (dgv.Name == dgvGraphA.Name)
            {
                isDB = m_GInfoA.ChParameter.Axis.IsFreqAxisDBDisplay;
                yUnit = m_GInfoA.ChParameter.FreqUnitVisible() ? VenusCore.Gears.Calibrator.Calibrator.GetYUnit(m_GInfoA.ChParameter, isDB, false) : string.Empty;
                fftSs = m_GInfoA.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType;
                isLog = m_GInfoA.ChParameter.Axis.IsFreqAxisLogDisplay;
                gInfo = m_GInfoA;
            }
            else if (dgv.Name == dgvGraphB.Name)
            {
                isDB = m_GInfoB.ChParameter.Axis.IsFreqAxisDBDisplay;
                yUnit = m_GInfoB.ChParameter.FreqUnitVisible() ? VenusCore.Gears.Calibrator.Calibrator.GetYUnit(m_GInfoB.ChParameter, isDB, false) : string.Empty;
                fftSs = m_GInfoB.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType;
                isLog = m_GInfoB.ChParameter.Axis.IsFreqAxisLogDisplay;
                gInfo = m_GInfoB;
            }
            else if(dgv.Name == dgvGraphDiff.Name)
            {
                isDB = m_GInfoDiff.ChParameter.Axis.IsFreqAxisDBDisplay;
                yUnit = m_GInfoDiff.ChParameter.FreqUnitVisible() ? VenusCore.Gears.Calibrator.Calibrator.GetYUnit(m_GInfoDiff.ChParameter, isDB, false) : string.Empty;
                fftSs = m_GInfoDiff.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType;
                isLog = m_GInfoDiff.ChParameter.Axis.IsFreqAxisLogDisplay;
                gInfo = m_GInfoDiff;
            }

            // Any column other than 0 or 1 keeps col at -1, and no tooltip is set.
            int col = -1;
            if (e.ColumnIndex == 0)
            {
                col = 2;
            }
            else if(e.ColumnIndex == 1)
            {
                col = 3;
            }

            double val = 0.0;
            if(col == 2 && Extends.TryParseDouble(dgv.Rows[e.RowIndex].Cells[col].Value, ref val))
            {
                if(fftSs == FreqAnalysisType.OCT)
                {
                    if (isLog)
                    {
                        // OCT log rows store a log value, so it is converted back to linear Hz
                        // before formatting with six decimals.
                        e.ToolTipText = gInfo.ToLin(val).ToString("0.000000Hz");
                    }
                    else
                    {
                        e.ToolTipText = val.ToString("0.000000Hz");
                    }
                }
                else if (fftSs == FreqAnalysisType.FFT)
                {
                    // FFT frequencies use default double formatting with no fixed decimal count.
                    e.ToolTipText = val.ToString() + "Hz";
                }
            }
            else if (col == 3 && Extends.TryParseDouble(dgv.Rows[e.RowIndex].Cells[col].Value, ref val))
            {
                // The amplitude text uses the graph's dB setting and unit in detailed form. The
                // unit is empty when the channel hides frequency units.
                e.ToolTipText = m_GraphBase.GetAxisYUnitString(val, true, isDB, yUnit, VenusCore.Gears.Parameters.CONVERT_TYPE.TYPE_DETAIL);
            }
        }

        /// <summary>
        /// Saves the chart's left-axis auto flags, limits and custom label items into gInfo. The
        /// other overload writes them back to a chart, so a graph's Y axis can be restored later.
        /// </summary>
        private void CopyAxisY(Axis baseY, GraphInfo gInfo)
        {
            gInfo.AxisYAutomaticMaximum = baseY.AutomaticMaximum;
            gInfo.AxisYMaximum = baseY.Maximum;
            gInfo.AxisYAutomaticMinimum = baseY.AutomaticMinimum;
            gInfo.AxisYMinimum = baseY.Minimum;
            // Old labels are cleared first, so the saved list mirrors the axis exactly and holds
            // no duplicates from earlier saves.
            if (gInfo.AxisYLabels.Count > 0)
            {
                gInfo.AxisYLabels.Clear();
            }
            for (int ii = 0; ii < baseY.Labels.Items.Count; ii++ )
            {
                gInfo.AxisYLabels.Add(new KeyValuePair<double, string>(baseY.Labels.Items[ii].Value, baseY.Labels.Items[ii].Text));
            }

        }

        /// <summary>
        /// Restores a left axis saved by the other overload, replacing the chart's custom labels,
        /// and then reapplies the standard fonts.
        /// </summary>
        private void CopyAxisY(GraphInfo gInfo, Steema.TeeChart.TChart chart)
        {
            chart.Axes.Left.AutomaticMaximum = gInfo.AxisYAutomaticMaximum;
            chart.Axes.Left.Maximum = gInfo.AxisYMaximum;
            chart.Axes.Left.AutomaticMinimum = gInfo.AxisYAutomaticMinimum;
            chart.Axes.Left.Minimum = gInfo.AxisYMinimum;
            if (chart.Axes.Left.Labels.Items.Count > 0)
            {
                chart.Axes.Left.Labels.Items.Clear();
            }
            foreach (KeyValuePair<double, string> kvp in gInfo.AxisYLabels)
            {
                chart.Axes.Left.Labels.Items.Add(kvp.Key, kvp.Value);
            }


            m_GraphBase.SetFont(chart);
             




            // The axis title is drawn in blue only when an integral/differential setting is
            // present and GV analysis is disabled. In every other case it is black.
            if (gInfo.ChParameter.AnalysisOrGvAnalysis.IntegralDifferential.HasValue
                && !gInfo.ChParameter.GvAnalysis.IsEnabled)
            {
                chart.Axes.Left.Title.Font.Brush.Color = Color.Blue;
            }
            else
            {
                chart.Axes.Left.Title.Font.Brush.Color = Color.Black;
            }
        }

        /// <summary>
        /// Draws the A result on tChartDiff. The points are calibrated first, and on a log axis
        /// they are rescaled. The Y auto range comes only from frequency points inside the current
        /// bounds. Nothing is drawn when A is unavailable.
        /// </summary>
        private void MakeAGraphData()
        {
            if (!m_GInfoA.IsAvailable) return;

            double lower = GetLowerLinearFreq();
            double upper = GetUpperLinearFreq();
            // The current linear bounds are written into A's axis parameters, so this channel's
            // stored range follows the dialog.
            m_GInfoA.ChParameter.Axis.FreqAxisXMax = upper;
            m_GInfoA.ChParameter.Axis.FreqAxisXMin = lower;

            int lineCount = m_GInfoA.GetLineCount(lower, upper);
            // On a log axis, the X limits are the bounds converted to axis-scale units with the
            // same line count used for the points.
            double dMinX = m_GInfoA.IsLog() ? m_GInfoA.ToLogAsAxisScale(lower, lower, upper, lineCount) : lower;
            double dMaxX = m_GInfoA.IsLog() ? m_GInfoA.ToLogAsAxisScale(upper, lower, upper, lineCount) : upper;
            // These sentinels are filled through ref by GetAxisYRange, using only the frequency
            // points inside lower..upper.
            double minFreq = double.MaxValue; 
            double maxFreq = double.MinValue;
            double minOA = double.MaxValue;
            double maxOA = double.MinValue;
            double minAutoY = double.MaxValue;
            double maxAutoY = double.MinValue;
            m_GraphBase.GetAxisYRange(m_GInfoA.ChParameter, m_GInfoA.LinearPointOA, ToInRange(m_GInfoA.LinearPointFreq, lower, upper),
                ref maxFreq, ref minFreq, ref maxOA, ref minOA, true);

            // minAutoY and maxAutoY remain at their sentinels, so these comparisons select minFreq
            // and maxFreq whenever GetAxisYRange returned finite values.
            double minAutoAmp = (minFreq < minAutoY) ? minFreq : minAutoY;
            double maxAutoAmp = (maxFreq > maxAutoY) ? maxFreq : maxAutoY;
            // The OA and frequency points are both passed through the channel's calibration. X
            // values are kept unchanged.
            FPoint[] resultOA = m_GInfoA.LinearPointOA.Select(x => new FPoint(x.X, m_GInfoA.GetCalibrationValue(m_GInfoA.ChParameter, x.Y))).ToArray();
            FPoint[] points = m_GInfoA.LinearPointFreq.Select(x => new FPoint(x.X, m_GInfoA.GetCalibrationValue(m_GInfoA.ChParameter, x.Y))).ToArray();

            Func<double, bool> isIn = Fn.New<double, bool>(x => lower <= x && x <= upper);
            FPoint[] resultFreq = points;
            if (m_GInfoA.IsLog())
            {
                // On a log axis, every point is mapped to axis scale. Points outside lower..upper
                // keep their position in the array but have Y set to NaN, so the series stays the
                // same length as LinearPointFreq.
                resultFreq = resultFreq.Select(p => new FPoint(m_GInfoA.ToLogAsAxisScale(p.X, lower, upper, lineCount), isIn(p.X) ? p.Y : double.NaN)).ToArray();
            }

            // The A data is drawn on tChartDiff, the same chart used for B and the difference. The
            // auto-range pair is passed twice.
            SetGraphDataAB(tChartDiff, m_GInfoA, resultOA, resultFreq, dMinX, dMaxX,
                minAutoAmp, maxAutoAmp, minAutoAmp, maxAutoAmp, GRAPH_NAME_AP_A, GRAPH_NAME_POA_A, GRAPH_NAME_FREQ_A);
            // The resulting left-axis state is saved into A's GraphInfo.
            CopyAxisY(tChartDiff.Axes.Left, m_GInfoA);
        }
        /// <summary>
        /// Returns the points whose X lies within lower..upper, both inclusive, in their original
        /// order. The result is an empty array when none qualify.
        /// </summary>
        private FPoint[] ToInRange(FPoint[] linearPointFreq, double lower, double upper)
        {
            IEnumerable<FPoint> inRangeFPoints = linearPointFreq.Where(p => lower <= p.X && p.X <= upper);
            return inRangeFPoints.ToArray();
        }

        /// <summary>
        /// Does the same as MakeAGraphData for the B result, with one difference: the frequency Y
        /// range starts from the min and max of PointFreq.
        /// </summary>
        private void MakeBGraphData()
        {
            if (!m_GInfoB.IsAvailable) return;

            double lower = GetLowerLinearFreq();
            double upper = GetUpperLinearFreq();
            m_GInfoB.ChParameter.Axis.FreqAxisXMax = upper;
            m_GInfoB.ChParameter.Axis.FreqAxisXMin = lower;

            int lineCount = m_GInfoB.GetLineCount(lower, upper);
            double dMinX = m_GInfoB.IsLog() ? m_GInfoB.ToLogAsAxisScale(lower, lower, upper, lineCount) : lower;
            double dMaxX = m_GInfoB.IsLog() ? m_GInfoB.ToLogAsAxisScale(upper, lower, upper, lineCount) : upper;
            // PointFreq must contain at least one point, because LINQ Min and Max throw on an
            // empty sequence. These seeds go to GetAxisYRange by ref.
            double minFreq = m_GInfoB.PointFreq.Min(x => x.Y); double maxFreq = m_GInfoB.PointFreq.Max(x => x.Y);

            double minAutoY = double.MaxValue; double maxAutoY = double.MinValue;
            double minOA = double.MaxValue; double maxOA = double.MinValue;
            m_GraphBase.GetAxisYRange(m_GInfoB.ChParameter, m_GInfoB.LinearPointOA, ToInRange(m_GInfoB.LinearPointFreq, lower, upper),
                ref maxFreq, ref minFreq, ref maxOA, ref minOA, true);

            double minAutoAmp = (minFreq < minAutoY) ? minFreq : minAutoY;
            double maxAutoAmp = (maxFreq > maxAutoY) ? maxFreq : maxAutoY;

            FPoint[] resultOA = m_GInfoB.LinearPointOA.Select(x => new FPoint(x.X, m_GInfoB.GetCalibrationValue(m_GInfoB.ChParameter, x.Y))).ToArray();
            FPoint[] points = m_GInfoB.LinearPointFreq.Select(x => new FPoint(x.X, m_GInfoB.GetCalibrationValue(m_GInfoB.ChParameter, x.Y))).ToArray();

            Func<double, bool> isIn = Fn.New<double, bool>(x=>lower <= x && x <= upper);
            FPoint[] resultFreq = points;
            if (m_GInfoB.IsLog())
            {
                resultFreq = resultFreq.Select(p => new FPoint(m_GInfoB.ToLogAsAxisScale(p.X, lower, upper, lineCount), isIn(p.X) ? p.Y : double.NaN)).ToArray();
            }

            SetGraphDataAB(tChartDiff, m_GInfoB, resultOA, resultFreq, dMinX, dMaxX,
                minAutoAmp, maxAutoAmp, minAutoAmp, maxAutoAmp, GRAPH_NAME_AP_B, GRAPH_NAME_POA_B, GRAPH_NAME_FREQ_B);
            CopyAxisY(tChartDiff.Axes.Left, m_GInfoB);

        }

        /// <summary>
        /// Draws the difference result on tChartDiff with a Y range centred on zero. When isReverse
        /// is true, the reversed OA and frequency arrays are drawn.
        /// </summary>
        private void MakeDiffGraphData(bool isReverse)
        {
            if (!m_GInfoDiff.IsAvailable) return;

            double lower = GetLowerLinearFreq();
            double upper = GetUpperLinearFreq();
            m_GInfoDiff.ChParameter.Axis.FreqAxisXMin = lower;
            m_GInfoDiff.ChParameter.Axis.FreqAxisXMax = upper;

            int lineCount = m_GInfoDiff.GetLineCount(lower, upper);
            double dMinX = m_GInfoDiff.IsLog() ? m_GInfoDiff.ToLogAsAxisScale(lower, lower, upper, lineCount) : lower;
            double dMaxX = m_GInfoDiff.IsLog() ? m_GInfoDiff.ToLogAsAxisScale(upper, lower, upper, lineCount) : upper;
            bool isDb = m_GInfoDiff.ChParameter.Axis.IsFreqAxisDBDisplay;

            // The Y range is built from the forward OA and frequency points after dropping NaN
            // values, even when isReverse is set. Min throws if no non-NaN point remains.
            FPoint[] points = m_GInfoDiff.LinearPointOA.Concat(m_GInfoDiff.LinearPointFreq).Where(x => !double.IsNaN(x.Y)).ToArray();
            double minAutoY = points.Min(x => x.Y);
            double maxAutoY = points.Max(x => x.Y);
            ConvertRangeToAuto ratoAuto = new ConvertRangeToAuto(m_GInfoDiff.ChParameter);
            // The margin is added according to whether the axis shows dB.
            ratoAuto.ToAddedMargin(ref minAutoY, ref maxAutoY, isDb, VenusCore.Gears.Calibrator.From.Wave);

            // Taking the larger magnitude makes the range symmetric. For a margined range of
            // -3..5, maxAbs is 5, and the axis spans -5..5.
            double maxAbs = Math.Max(Math.Abs(maxAutoY), Math.Abs(minAutoY));

            // 軸範囲外も含めて登録する
            Func<double, bool> isIn = Fn.New<double, bool>(x => lower <= x && x <= upper);
            // Only the frequency series is rescaled for a log axis below. The OA series is passed
            // unchanged.
            FPoint[] linearPointOA = isReverse ? m_GInfoDiff.LinearPointOAReverse : m_GInfoDiff.LinearPointOA;
            FPoint[] linearPointFreq = isReverse ? m_GInfoDiff.LinearPointFreqReverse : m_GInfoDiff.LinearPointFreq;
            if (m_GInfoDiff.IsLog())
            {
                linearPointFreq = linearPointFreq.Select(p => new FPoint(m_GInfoDiff.ToLogAsAxisScale(p.X, lower, upper, lineCount), isIn(p.X) ? p.Y : double.NaN)).ToArray();
            }

            // The Y range from -maxAbs to maxAbs is passed so that zero difference sits in the
            // middle of the axis.
            SetGraphDataDiff(tChartDiff, m_GInfoDiff, linearPointOA, linearPointFreq, dMinX, dMaxX,
                0.0, -maxAbs, maxAbs, GRAPH_NAME_AP_DIFF, GRAPH_NAME_POA_DIFF, GRAPH_NAME_FREQ_DIFF);
            CopyAxisY(tChartDiff.Axes.Left, m_GInfoDiff);
        }

    }
}
