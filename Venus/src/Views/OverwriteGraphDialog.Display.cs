/*
 * Sets up and fills the overwrite comparison dialog, where graph A, graph B and their difference
 * are shown side by side. DisplayInitialize and SettingLangage prepare the chart, combos, grids
 * and localized texts. Each ResumeDisplayOpacity call copies the reference graph's data into slot
 * A if it is empty, otherwise into slot B. After the first slot fills, it builds the frequency
 * range combo and header state. Once both slots hold data, CreateDiffData derives A-B and B-A
 * points for the difference slot, and ListCreate rebuilds each slot's grid from a fresh DataTable.
 * Grid and combo change handlers are detached while their data sources are replaced.
 */
#region 

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using VenusCommon;
using VenusCore.Gears;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusGraphController.Controllers;
using VenusGraphController.UserControllers;

#endregion

namespace Venus.Views {
    public partial class OverwriteGraphDialog : Form {

        #region "Classes" // ===============================================================================
        #region classes (1)
        /// <summary>
        /// Passes 1, the same index SetHeaderData receives for slot B in ResumeDisplayOpacity. Any
        /// exception is logged and written to the console instead of escaping the click handler.
        /// </summary>
        void btnClearB_Click(object sender, EventArgs e) { try { InitializeGraph(1); } catch (Exception ex) { this.TraceLog(ex); Console.WriteLine(ex.Message); } }
        #endregion
        #endregion // Classes =============================================================================

        #region 処理

        #region 初期化
        /// <summary>
        /// [Function] DisplayInitialize　画面表示初期化
        /// </summary>
        /// <returns>なし</returns>
        private void DisplayInitialize()
        {
            #region テレグラム描画部
            // Styles the difference chart to fill its container with panning disabled. An opaque
            // white back wall sits on a transparent panel, and only the left and bottom axes are
            // shown.
            tChartDiff.Dock = DockStyle.Fill;
            tChartDiff.Panning.Allow = ScrollModes.None;
            tChartDiff.BackColor = Color.Transparent;
            tChartDiff.Panel.Transparent = true;
            tChartDiff.Panel.Gradient.Visible = false;
            tChartDiff.Walls.Back.Color = Color.White;
            tChartDiff.Walls.Back.Transparent = false;
            tChartDiff.Walls.Back.Gradient.Visible = false;
            tChartDiff.Axes.Top.Visible = false;
            tChartDiff.Axes.Right.Visible = false;
            tChartDiff.Axes.Left.AxisPen.Width = 1;
            tChartDiff.Axes.Bottom.AxisPen.Width = 1;
            tChartDiff.Axes.Left.MinorTickCount = 0;
            #endregion

            // The manual lower/upper frequency boxes and their unit labels start hidden.
            // ResumeDisplayOpacity may still set their text on the first graph it receives.
            lblFrequencyLower.Visible = false;
            lblFrequencyUpper.Visible = false;
            txtFrequencyLower.Visible = false;
            txtFrequencyUpper.Visible = false;
            lblLowerUnit.Visible = false;
            lblUpperUnit.Visible = false;

            // DropDownList limits the choice to the bound rows. The member names match the two
            // columns GenerateFrequencyRange creates, and the combo stays disabled here.
            cboFrequencyRange.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFrequencyRange.DisplayMember = "ITEM_NM";
            cboFrequencyRange.ValueMember = "ITEM_CD";
            cboFrequencyRange.Enabled = false;

            chkLogDisp.Visible = false;
            cmbABReverse.Visible = false;

            // With auto generation off, binding the DataTable from ListCreate adds no extra
            // columns to the grids. The grids stay disabled until ListCreate enables the one it
            // fills.
            dgvGraphA.AutoGenerateColumns = false;
            dgvGraphB.AutoGenerateColumns = false;
            dgvGraphDiff.AutoGenerateColumns = false;
            dgvGraphA.Enabled = false;
            dgvGraphB.Enabled = false;
            dgvGraphDiff.Enabled = false;
            // The legend labels take the same A and B line colors that m_GraphBase uses for the
            // frequency series.
            lblLineA.BackColor = m_GraphBase.ColorFreqA;
            lblLineB.BackColor = m_GraphBase.ColorFreqB;

            MakeInitGraphMessage();
        }
        #endregion

        #region 演算
        /// <summary>
        /// [Function] GenerateFrequencyRange 周波数レンジ プルダウン設定
        /// </summary>
        /// <returns></returns>
        private void GenerateFrequencyRange()
        {
            // Detached so that replacing DataSource and setting SelectedIndex below do not run the
            // selection handler mid-rebuild. It is attached again at the end.
            cboFrequencyRange.SelectedIndexChanged -= cboFrequencyRange_SelectedIndexChanged;

            // Without an available GraphInfo there is no template to read the analysis type from,
            // so the existing list is left as is.
            GraphInfo available = GetAvailableGraphInfo();
            if (available == null) { return; }

            // The previously bound table is emptied and disposed before a new one replaces it, so
            // each call starts from a new table.
            if (cboFrequencyRange.DataSource != null)
            {
                DataTable oldDt = (DataTable)cboFrequencyRange.DataSource;
                oldDt.Clear();
                oldDt.Dispose();
            }

            DataTable dt = new DataTable();

            dt.Columns.Add("ITEM_CD");
            dt.Columns.Add("ITEM_NM");
            int defaultIndex = 0;
            List<KeyValuePair<int, string>> freqOct, freqFFT;

            // OCT fills the rows from RESOURCE_0704 and FFT from RESOURCE_0705. For any other type
            // the table stays empty and defaultIndex stays 0.
            switch ((((Template)available.ChParameter).AnalysisOrGvAnalysis.FreqAnalysisType))
            {
                case FreqAnalysisType.OCT: // ＯＣＴ設定
                    freqOct = VenusCommon.Project.ResourceControl.Instance.GetValueList(typeof(VenusCommon.Project.ResourceControl.RESOURCE_0704.PARAMETER));
                    foreach (KeyValuePair<int, string> item in freqOct)
                    {
                        dt.Rows.Add(new object[] { item.Key, item.Value });
                    }

                    // The template's range enum is cast to int and used as a row position, so a
                    // stored value of 2 selects the third row of the list.
                    defaultIndex = (int)((Template)available.ChParameter).Axis.FreqOCTRange;

                    break;
                case FreqAnalysisType.FFT: // ＦＦＴ設定
                    freqFFT = VenusCommon.Project.ResourceControl.Instance.GetValueList(typeof(VenusCommon.Project.ResourceControl.RESOURCE_0705.PARAMETER));
                    foreach (KeyValuePair<int, string> item in freqFFT)
                    {
                        dt.Rows.Add(new object[] { item.Key, item.Value });
                    }

                    defaultIndex = (int)((Template)available.ChParameter).Axis.FreqFFTRange;

                    break;
                default:
                    break;
            }

            // Both member names are set again before DataSource, so the new table binds with the
            // right display and value columns.
            cboFrequencyRange.DisplayMember = "ITEM_NM";
            cboFrequencyRange.ValueMember = "ITEM_CD";
            cboFrequencyRange.DataSource = dt;
            cboFrequencyRange.SelectedIndex = defaultIndex;

            cboFrequencyRange.SelectedIndexChanged += cboFrequencyRange_SelectedIndexChanged;
        }
        #endregion

        #region テキスト
        /// <summary>
        /// ラベル設定
        /// </summary>
        /// <returns>なし</returns>
        private void SettingLangage()
        {
            // Cursor position and start/end date labels start blank. Only fixed texts and icons
            // are loaded here.
            lblCurrentXA.Text = string.Empty;
            lblCurrentXB.Text = string.Empty;
            lblEndDateA.Text = string.Empty;
            lblStartDateA.Text = string.Empty;
            lblEndDateB.Text = string.Empty;
            lblStartDateB.Text = string.Empty;

            #region "テレグラムAタブ
            // Each text is looked up by the control's own Name, in Japanese or not depending on
            // m_IsJapanese.
            lblCtlNameA.Text = m_xml.GetXMLString(lblCtlNameA.Name, m_IsJapanese);
            lblLineA.Visible = false;
            pbxCurrentA.Image = m_xml.GetIconImage("current");
            pbxCurrentA.SizeMode = PictureBoxSizeMode.StretchImage;
            pbxRangeA.Image = m_xml.GetIconImage("range");
            pbxRangeA.SizeMode = PictureBoxSizeMode.StretchImage;
            btnClearA.Text = m_xml.GetXMLString(btnClearA.Name, m_IsJapanese);
            #endregion
            #region "テレグラムBタブ
            lblCtlNameB.Text = m_xml.GetXMLString(lblCtlNameB.Name, m_IsJapanese);
            lblLineB.Visible = false;
            pbxCurrentB.Image = m_xml.GetIconImage("current");
            pbxCurrentB.SizeMode = PictureBoxSizeMode.StretchImage;
            pbxRangeB.Image = m_xml.GetIconImage("range");
            pbxRangeB.SizeMode = PictureBoxSizeMode.StretchImage;
            btnClearB.Text = m_xml.GetXMLString(btnClearB.Name, m_IsJapanese);
            #endregion
            #region "テレグラムDiffタブ
            lblFrequencyRange.Text = m_xml.GetXMLString(lblFrequencyRange.Name, m_IsJapanese);
            lblFrequencyLower.Text = m_xml.GetXMLString(lblFrequencyLower.Name, m_IsJapanese);
            lblFrequencyUpper.Text = m_xml.GetXMLString(lblFrequencyUpper.Name, m_IsJapanese);
            chkLogDisp.Text = m_xml.GetXMLString(chkLogDisp.Name, m_IsJapanese);
            // The item order matters: index 0 is the AB entry and index 1 the BA entry.
            // ResumeDisplayOpacity treats SelectedIndex 1 as the reversed (B-A) difference.
            cmbABReverse.Items.Add(m_xml.GetXMLString(cmbABReverse.Name + "AB", m_IsJapanese));
            cmbABReverse.Items.Add(m_xml.GetXMLString(cmbABReverse.Name + "BA", m_IsJapanese));
            #endregion

            Text = m_xml.GetXMLString("WindowTitleOverWrite", m_IsJapanese);

            // The same item/value header keys serve all three grids, addressed by the
            // COL_INDEX_ITEM and COL_INDEX_VALUE positions.
            dgvGraphA.Columns[COL_INDEX_ITEM].HeaderText = m_xml.GetXMLString("DgvItemHeaderText", m_IsJapanese);
            dgvGraphA.Columns[COL_INDEX_VALUE].HeaderText = m_xml.GetXMLString("DgvValueHeaderText", m_IsJapanese);
            dgvGraphB.Columns[COL_INDEX_ITEM].HeaderText = m_xml.GetXMLString("DgvItemHeaderText", m_IsJapanese);
            dgvGraphB.Columns[COL_INDEX_VALUE].HeaderText = m_xml.GetXMLString("DgvValueHeaderText", m_IsJapanese);
            dgvGraphDiff.Columns[COL_INDEX_ITEM].HeaderText = m_xml.GetXMLString("DgvItemHeaderText", m_IsJapanese);
            dgvGraphDiff.Columns[COL_INDEX_VALUE].HeaderText = m_xml.GetXMLString("DgvValueHeaderText", m_IsJapanese);

            tpgA.Text = m_xml.GetXMLString(tpgA.Name, m_IsJapanese);
            tpgB.Text = m_xml.GetXMLString(tpgB.Name, m_IsJapanese);
            tpgDiff.Text = m_xml.GetXMLString(tpgDiff.Name, m_IsJapanese);

            // The filter icons are loaded from files whose paths come from m_xml. IconSetting
            // later decides whether they are visible.
            picHPF.Image = Image.FromFile(m_xml.GetXMLIconFile("HPF"));
            picLPF.Image = Image.FromFile(m_xml.GetXMLIconFile("LPF"));
        }
        #endregion

        #region マップ関係
        /// <summary>
        /// [Function] GetActiveFreqGraphSeries　表示アクティブのオブジェクト取得
        /// </summary>
        /// <returns>Series</returns>
        private Series GetActiveFreqGraphSeries()
        {
            // The series is chosen by which tab is selected. A tab other than A, B or Diff yields
            // null.
            Series retObj = null;

            if (tclList.SelectedTab == tpgA)
            {
                retObj = m_GraphBase.GetGraph(tChartDiff, GRAPH_NAME_FREQ_A);
            }
            else if (tclList.SelectedTab == tpgB)
            {
                retObj = m_GraphBase.GetGraph(tChartDiff, GRAPH_NAME_FREQ_B);
            }
            else if (tclList.SelectedTab == tpgDiff)
            {
                retObj = m_GraphBase.GetGraph(tChartDiff, GRAPH_NAME_FREQ_DIFF);
            }
            return retObj;
        }
        /// <summary>
        ///  [Function] GetActiveList　表示アクティブのオブジェクト取得
        /// </summary>
        /// <returns>DataGridView</returns>
        private DataGridView GetActiveList()
        {
            // Same tab-to-object mapping as GetActiveFreqGraphSeries, returning the grid for that
            // tab, or null.
            DataGridView retObj = null;
            if (tclList.SelectedTab == tpgA)
            {
                retObj = dgvGraphA;
            }
            else if (tclList.SelectedTab == tpgB)
            {
                retObj = dgvGraphB;
            }
            else if (tclList.SelectedTab == tpgDiff)
            {
                retObj = dgvGraphDiff;
            }
            return retObj;
        }

        /// <summary>
        /// [Function] GetActiveGraphInfo　表示アクティブのオブジェクト取得
        /// </summary>
        /// <returns>GraphInfo</returns>
        private GraphInfo GetActiveGraphInfo()
        {
            // Returns the GraphInfo slot that backs the selected tab, or null when no known tab is
            // selected.
            GraphInfo retObj = null;

            if (tclList.SelectedTab == tpgA)
            {
                retObj = m_GInfoA;
            }
            else if (tclList.SelectedTab == tpgB)
            {
                retObj = m_GInfoB;
            }
            else if (tclList.SelectedTab == tpgDiff)
            {
                retObj = m_GInfoDiff;
            }

            return retObj;
        }
        #endregion

        #region 画面の表示を回復させる
        /// <summary>
        /// [Function]  ResumeDisplayOpacity 画面の表示を回復させる
        /// </summary>
        /// <returns></returns>
        public void ResumeDisplayOpacity()
        {
            // Nothing happens unless IsExcute is set.
            if (!IsExcute) { return; }


            // True only when neither slot has data yet, which marks the call that receives the
            // first graph and triggers the one-time setup below.
            bool initFlg = !m_GInfoA.IsAvailable && !m_GInfoB.IsAvailable;
            // The frequency line is taken from one of four contexts, chosen by analysis type and
            // whether the reference is a cursor graph; see GetLinearPoints.
            FPoint[] lienar = GetLinearPoints(RefInfo);
            // When neither A nor B holds data yet, the FFT range comes from the reference
            // channel's template. Otherwise it comes from the range combo: ALL maps to All and
            // every other entry maps to Manual. This needs the combo already bound, which
            // GenerateFrequencyRange does on the first pass.
            FreqFFTRange tmpFreqFFTRange = initFlg ? ((Template)RefInfo.ChContext.Parameter).Axis.FreqFFTRange : cboFrequencyRange.SelectedValue.ToString().EnumParse<VenusCommon.Project.ResourceControl.RESOURCE_0705.PARAMETER>() == VenusCommon.Project.ResourceControl.RESOURCE_0705.PARAMETER.ALL ? FreqFFTRange.All : FreqFFTRange.Manual;
            // Slot A is filled first and slot B second. When both already hold data, neither is
            // overwritten and only the difference and display steps below run.
            if (!m_GInfoA.IsAvailable)
            {
                // The two empty arrays fill the reverse OA and frequency positions, which only the
                // difference slot uses. The cursor-type check and false are passed as the last
                // flags.
                m_GInfoA.SetParam(((Template)RefInfo.ChContext.Parameter).GraphName,
                    RefInfo.PointOA,
                    lienar,
                    Enumerable.Empty<FPoint>().ToArray(),
                    Enumerable.Empty<FPoint>().ToArray(),
                    RefInfo.AnalysisCharacteristic,
                    RefInfo.MyChart.Axes.Left.Title.Text,
                    RefInfo is TileBaseBarGraphCursor,
                    false,
                    RefInfo.ChContext.Parameter,
                    tmpFreqFFTRange);
                // Header index 0 belongs to slot A, and 1 to slot B in the branch below.
                SetHeaderData(0, m_GInfoA);

                MakeCursorLine();

                ListCreate(dgvGraphA, m_GInfoA, false);

                IconSetting(m_GInfoA);
            }
            else if (!m_GInfoB.IsAvailable)
            {
                m_GInfoB.SetParam(((Template)RefInfo.ChContext.Parameter).GraphName,
                    RefInfo.PointOA,
                    lienar,
                    Enumerable.Empty<FPoint>().ToArray(),
                    Enumerable.Empty<FPoint>().ToArray(),
                    RefInfo.AnalysisCharacteristic,
                    RefInfo.MyChart.Axes.Left.Title.Text,
                    RefInfo is TileBaseBarGraphCursor,
                    false,
                    RefInfo.ChContext.Parameter,
                    tmpFreqFFTRange);
                SetHeaderData(1, m_GInfoB);

                MakeCursorLine();

                ListCreate(dgvGraphB, m_GInfoB, false);

                IconSetting(m_GInfoB);
            }

            // Runs once, after the first slot is filled. The cursor is reset to double.MinValue
            // and the range combo is built from that graph's template.
            if (initFlg)
            {
                MoveCursor(double.MinValue);
                GenerateFrequencyRange();

                // Exactly one slot is available at this point, so the template comes from
                // whichever slot was just filled.
                GraphInfo gInfo = m_GInfoA.IsAvailable ? m_GInfoA : m_GInfoB;
                // The lower and upper frequency boxes are seeded only for FFT at the manual range.
                // For other setups they keep their previous text.
                if (FreqAnalysisType.FFT == ((Template)gInfo.ChParameter).AnalysisOrGvAnalysis.FreqAnalysisType
                    && FreqFFTRange.Manual == ((Template)gInfo.ChParameter).Axis.FreqFFTRange)
                {
                    txtFrequencyLower.Text =((Template)gInfo.ChParameter).Axis.FreqAxisXMin.ToString();
                    txtFrequencyUpper.Text = ((Template)gInfo.ChParameter).Axis.FreqAxisXMax.ToString();
                }
                SettingHeaderCondition();
                // GetAvailableGraphInfo supplies the log-axis setting. The AB/BA combo starts at
                // AB, and the caution label is hidden when the chart is shown.
                chkLogDisp.Checked = ((Template)GetAvailableGraphInfo().ChParameter).Axis.IsFreqAxisLogDisplay;
                cmbABReverse.SelectedIndex = 0;
                lblCautionAddGraph.Visible = false;
                tChartDiff.Visible = true;


            }

            // The difference slot is built only when both A and B hold data, and it is rebuilt on
            // each call after that.
            if (m_GInfoA.IsAvailable && m_GInfoB.IsAvailable)
            {
                FPoint[] pointOA = null;
                FPoint[] pointFreq = null;
                FPoint[] pointOAReverse = null;
                FPoint[] pointFreqReverse = null;

                // Produces both directions at once, so switching between AB and BA can reuse them
                // without recomputing.
                CreateDiffData(m_GInfoA, m_GInfoB, out pointOA, out pointFreq, out pointOAReverse, out pointFreqReverse);
                // The difference slot is labeled "A-B" and borrows slot A's channel parameter. The
                // x values of the current linear points are passed as the last argument.
                m_GInfoDiff.SetParam(string.Empty
                    , pointOA
                    , pointFreq
                    , pointOAReverse
                    , pointFreqReverse
                    , string.Empty
                    , "A-B"
                    , false
                    , true
                    , m_GInfoA.ChParameter
                    , tmpFreqFFTRange
                    , lienar.Select(x => x.X).ToArray());

                // Combo index 1 (BA) makes the grid show the B-A arrays instead of A-B.
                ListCreate(dgvGraphDiff, m_GInfoDiff, cmbABReverse.SelectedIndex == 1);
                IconSetting(m_GInfoDiff);
            }

            # region "各グラフと各テレグラムを設定

            # region "周波数解析タブ----------------------------------------
            // Chart update and list range adjustment run on every call, whichever slots were
            // filled.
            FrequencyGraphUpdate();
            ListChangeRange();
            # endregion

            // The dialog's IsFull state is copied to the project, and each channel context then
            // re-evaluates its non-target layer display.
            VenusCommon.Core.Instance.Project.OverwriteGraphDialogIsFull = this.IsFull;
            foreach (ChannelContext ch in VenusCommon.Core.Instance.Project.ChContexts) { ch.IsShowNotTargetLayerChange(); }
            # endregion
        }

        /// <summary>
        /// FFT cursor graphs read FreqFFTCursorContext and other FFT graphs FreqFFTCalcContext.
        /// Cursor graphs of other types read FreqOctCursorContext, and the remaining case
        /// FreqOctCalcContext.
        /// </summary>
        private FPoint[] GetLinearPoints(TileBaseBarGraph RefInfo)
        {
            bool isFFT = ((Template)RefInfo.ChContext.Parameter).AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT;
            bool isCursor = RefInfo is TileBaseBarGraphCursor;
            return RefInfo.ChContext.ToGuards()
                .When(_ => isFFT && isCursor, a => a.FreqFFTCursorContext.Line)
                .When(_ => isFFT, a => a.FreqFFTCalcContext.Line)
                .When(_ => isCursor, a => a.FreqOctCursorContext.Line)
                .Return(a => a.FreqOctCalcContext.Line);
        }

        /// <summary>
        /// [Function] CreateDiffData  AB差分データ生成
        /// </summary>
        /// 
        /// <param name="gInfoA">グラフA情報</param>
        /// <param name="gInfoB">グラフB情報</param>
        /// <param name="pointOA">OA/POA差分値(A-B)</param>
        /// <param name="pointFreq">周波数解析差分値(A-B)</param>
        /// <param name="pointOAReverse">OA/POA差分値(B-A)</param>
        /// <param name="pointFreqReverse">周波数解析差分値(B-A)</param>
        /// <returns>なし</returns>
        private void CreateDiffData(GraphInfo gInfoA, GraphInfo gInfoB, out FPoint[] pointOA, out FPoint[] pointFreq, out FPoint[] pointOAReverse, out FPoint[] pointFreqReverse)
        {
            // All four arrays are sized from graph A, and B is read at the same indexes, so B
            // needs at least as many OA and frequency points as A.
            pointOA = new FPoint[gInfoA.LinearPointOA.Length];
            pointFreq = new FPoint[gInfoA.PointFreq.Length];

            pointOAReverse = new FPoint[gInfoA.LinearPointOA.Length];
            pointFreqReverse = new FPoint[gInfoA.PointFreq.Length];

            for (int i = 0; i < pointOA.Length; i++)
            {
                double x = gInfoA.LinearPointOA[i].X;
                double y1 = gInfoA.LinearPointOA[i].Y;
                double y2 = gInfoB.LinearPointOA[i].Y;

                // OA values are calibrated per graph before subtracting, while the frequency
                // values below are subtracted as stored. With calibrated A 3.0 and B 1.0, pointOA
                // gets 2.0 and pointOAReverse gets -2.0.
                y1 = gInfoA.GetCalibrationValue(gInfoA.ChParameter, y1);
                y2 = gInfoB.GetCalibrationValue(gInfoB.ChParameter, y2);

                pointOA[i].X = x;
                pointOA[i].Y = y1 - y2;

                pointOAReverse[i].X = x;
                pointOAReverse[i].Y = y2 - y1;

            }

            // POA
            if (!GetDiffIsPoaAnd())
            {
                // Index 1 is the POA entry (ListCreate shows it in the second row). When
                // GetDiffIsPoaAnd is false it is zeroed in both directions.
                pointOA[1].Y = 0;
                pointOAReverse[1].Y = 0;
            }

            // Frequency points are paired by index, and the x value is taken from A only.
            for (int i = 0; i < pointFreq.Length; i++)
            {
                double x = gInfoA.PointFreq[i].X;
                double y1 = gInfoA.PointFreq[i].Y;
                double y2 = gInfoB.PointFreq[i].Y;

                pointFreq[i].X = x;
                pointFreq[i].Y = y1 - y2;

                pointFreqReverse[i].X = x;
                pointFreqReverse[i].Y = y2 - y1;
            }
        } // End of Sub CreateDiffData()
        #endregion

        #region アイコン設定

        /// <summary>
        /// [Function] IconSetting アイコン設定
        /// </summary>
        /// <returns>なし</returns>
        private void IconSetting(GraphInfo gInfo)
        {
            // HPF,LPFアイコン設定
            picHPF.Visible = ((Template)gInfo.ChParameter).AnalysisOrGvAnalysis.HPFAttenuation == Attenuation.None ? false : true;
            // Each filter icon is shown only when its attenuation is not None.
            picLPF.Visible = ((Template)gInfo.ChParameter).AnalysisOrGvAnalysis.LPFAttenuation == Attenuation.None ? false : true;

            string iconName = string.Empty;

            //周波数荷重フィルタアイコン取得
            #region  周波数荷重フィルターアイコン
            iconName = CommonFunction.GetInstance().GetKeyFrequencyWeightProcessIcon(((Template)gInfo.ChParameter).StatsFrequencyWeighting);
            // An empty key means no weighting icon applies, so the picture box is hidden instead
            // of keeping an older image.
            if (iconName.Length > 0)
            {
                Image img = m_xml.GetIconImage(iconName, 32);
                picFreqWeight.Image = img;
                picFreqWeight.SizeMode = PictureBoxSizeMode.Zoom;
                picFreqWeight.Visible = true;
            }
            else
            {
                picFreqWeight.Visible = false;
            }

            #endregion

            //積分/微分アイコン取得
            #region  積分/微分アイコン
            iconName = CommonFunction.GetInstance().GetKeyIntegralDifferentialIcon(((Template)gInfo.ChParameter).StatsIntegralDifferential);
            // The integral/differential icon follows the same rule: a non-empty key loads a
            // 32-pixel icon, and an empty key hides the box.
            if (iconName.Length > 0)
            {
                Image iid_img = m_xml.GetIconImage(iconName, 32);
                picIntegralDifferential.Image = iid_img;
                picIntegralDifferential.SizeMode = PictureBoxSizeMode.Zoom;
                picIntegralDifferential.Visible = true;

            }
            else
            {
                picIntegralDifferential.Visible = false;
            }

            #endregion
        }
        #endregion

        #region リストイベント系
        private void dgvGraph_SelectionChanged(object sender, EventArgs e)
        {
            // Events from anything other than a grid are ignored. After the cursor is linked to
            // the selection, the grid is repainted.
            DataGridView dgv = sender as DataGridView;
            if (dgv == null) { return; }

            LinkFromGridDataToCursor();
            dgv.Refresh();
        }


        #endregion

        #region リスト系
        /// <summary>
        /// [Function] ListCreate　リスト作成
        /// </summary>
        /// <returns>なし</returns>
        private void ListCreate(DataGridView dgv, GraphInfo gInfo, bool isReverse)
        {
            // An unavailable slot leaves its grid as it was, still disabled if it was never
            // filled.
            if (!gInfo.IsAvailable) { return; }

            // Detached while the data source is swapped, so rebinding does not move the cursor. It
            // is attached again at the end.
            dgv.SelectionChanged -= dgvGraph_SelectionChanged;

            // The difference slot takes its POA flag from GetDiffIsPoaAnd. A and B use their own
            // template's IsPOA setting.
            bool isdiffpoa = gInfo.ToGuards().Where(x => new { isDiff = (object)x == m_GInfoDiff, gi = x })
                .When(a => a.isDiff, a => GetDiffIsPoaAnd())
                .Return(a => ((Template)a.gi.ChParameter).AnalysisOrGvAnalysis.IsPOA);

            // Reverse arrays are used only when reversal is requested and the array is not null.
            // Otherwise the A-B/forward points are shown.
            FPoint[] pointOA = gInfo.PointOAReverse != null && isReverse ? gInfo.PointOAReverse : gInfo.PointOA;
            FPoint[] pointFreq = gInfo.PointFreqReverse != null && isReverse ? gInfo.PointFreqReverse : gInfo.PointFreq;

            String analysisLabelName = "";
            String POALabelName = "";
            // FFT labels the overall row "OA" and OCT labels it "AP"; both label the second row
            // "POA". Other types leave both labels empty.
            switch (((Template)gInfo.ChParameter).AnalysisOrGvAnalysis.FreqAnalysisType)
            {
                case FreqAnalysisType.FFT:
                    analysisLabelName = "OA";
                    POALabelName = "POA";
                    break;
                case FreqAnalysisType.OCT:
                    analysisLabelName = "AP";
                    POALabelName = "POA";
                    break;
                default:
                    break;

            }

            // Two text columns are for display. Three double columns keep the raw x, the raw y and
            // an index for each row.
            DataTable dt = new DataTable();
            dt.Columns.Add(COL_ITEM);
            dt.Columns.Add(COL_VALUE);
            dt.Columns.Add(COL_HIDE_ITEM, typeof(double));
            dt.Columns.Add(COL_HIDE_VALUE, typeof(double));
            dt.Columns.Add(COL_HIDE_INDEX, typeof(double));

            double oaTmpValue = 0;

            // The unit suffix is dropped when dB display is off and the parameter does not show a
            // frequency unit.
            string yunit = Calibrator.GetYUnit(gInfo.ChParameter, ((Template)gInfo.ChParameter).Axis.IsFreqAxisDBDisplay, false);
            if (!((Template)gInfo.ChParameter).Axis.IsFreqAxisDBDisplay && !gInfo.ChParameter.FreqUnitVisible())
            {
                yunit = string.Empty;
            }

            // Row 0 is the overall value from pointOA[0]. Its hidden item and index both hold
            // AP_XVALUE_CENTER, not a frequency.
            DataRow dr = dt.NewRow();

            oaTmpValue = pointOA[0].Y;
            dr[COL_ITEM] = analysisLabelName;
            dr[COL_HIDE_ITEM] = m_GraphBase.AP_XVALUE_CENTER;
            dr[COL_VALUE] = m_GraphBase.GetAxisYUnitString(oaTmpValue, true, ((Template)gInfo.ChParameter).Axis.IsFreqAxisDBDisplay, yunit, CONVERT_TYPE.TYPE_SIMPLE); // リストには生値の元値を入れる;
            dr[COL_HIDE_VALUE] = oaTmpValue;
            dr[COL_HIDE_INDEX] = m_GraphBase.AP_XVALUE_CENTER;
            dt.Rows.Add(dr);

            // Row 1 is POA from pointOA[1]. Without POA it shows the placeholder " ---.-" with a
            // hidden value of 0, but it keeps POA_XVALUE_CENTER as its index.
            dr = dt.NewRow();
            oaTmpValue = pointOA[1].Y;
            dr[COL_ITEM] = POALabelName;
            dr[COL_HIDE_ITEM] = m_GraphBase.POA_XVALUE_CENTER;
            if (isdiffpoa)
            {
                dr[COL_VALUE] = m_GraphBase.GetAxisYUnitString(oaTmpValue, true, ((Template)gInfo.ChParameter).Axis.IsFreqAxisDBDisplay, yunit, CONVERT_TYPE.TYPE_SIMPLE); // リストには生値の元値を入れる;
                dr[COL_HIDE_VALUE] = oaTmpValue;
                dr[COL_HIDE_INDEX] = m_GraphBase.POA_XVALUE_CENTER;
            }
            else
            {
                dr[COL_VALUE] = " ---.-";
                dr[COL_HIDE_VALUE] = 0d;
                dr[COL_HIDE_INDEX] = m_GraphBase.POA_XVALUE_CENTER;
            }

            dt.Rows.Add(dr);
            // One row per frequency point follows the two summary rows. The hidden index holds i,
            // the position in pointFreq, not the grid row number.
            for (int i = 0; i < pointFreq.Length; i++)
            {
                dr = dt.NewRow();
                oaTmpValue = pointFreq[i].Y;

                if (((Template)gInfo.ChParameter).AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    // On a log axis the stored x is converted back with ToLin before labeling. The
                    // escaped dots are literal, so 12.5 becomes "12.500...Hz".
                    double pfb = pointFreq[i].X;
                    if (gInfo.IsLog())
                    {
                        pfb = gInfo.ToLin(pfb);
                    }
                    dr[COL_ITEM] = pfb.ToString("0.000\\.\\.\\.Hz");
                }
                else if (((Template)gInfo.ChParameter).AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    // OCT labels use the band's x value as is, followed by "Hz".
                    dr[COL_ITEM] = pointFreq[i].X.ToString() + "Hz";
                }
                dr[COL_HIDE_ITEM] = pointFreq[i].X;
                dr[COL_VALUE] = m_GraphBase.GetAxisYUnitString(oaTmpValue, true, ((Template)gInfo.ChParameter).Axis.IsFreqAxisDBDisplay, yunit, CONVERT_TYPE.TYPE_SIMPLE); // リストには生値の元値を入れる;
                dr[COL_HIDE_VALUE] = oaTmpValue;
                dr[COL_HIDE_INDEX] = i;
                dt.Rows.Add(dr);
            }


            // Setting DataSource to null first forces the grid to bind the new table fresh. The
            // grid is enabled here once it has data.
            dgv.DataSource = null;
            dgv.Enabled = true;
            dgv.DataSource = dt;

            dgv.SelectionChanged += dgvGraph_SelectionChanged;

        }
        #endregion

        #endregion
    } // End of Class OverwriteGraphDialog
} // End of Namespace
