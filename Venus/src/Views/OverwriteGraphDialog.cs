/*
 * Keeps one shared dialog that overlays two graph slots, A and B, plus a difference slot, each
 * held as a GraphInfo, and draws the difference chart with a dashed vertical cursor. On load it
 * reads the language flag and hooks the difference chart's axis-label event. It then initializes
 * the controls, the display language and the graph, in that order. A click on the difference chart
 * is turned into an axis value and passed to MoveCursor. While IsEnableCursorChangeEvent is true,
 * assigning CursorValue pushes the cursor position into the grid. Frequency limits are read from
 * two text boxes and may be moved onto a log scale through TryToLog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Venus.Controllers;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusGraphController.Controllers;
using VenusGraphController.UserControllers;

namespace Venus.Views
{
	/// <summary>
	/// 重ね描き
	/// </summary>
	public partial class OverwriteGraphDialog : Form
	{
		//xmlファイル読み込み
		private XMLFileRead m_xml = new XMLFileRead();

		/// <summary>
		/// Set from the settings on load and passed to the XML reader to pick the message language;
		/// it stays false until the Load handler has run.
		/// </summary>
		private bool m_IsJapanese;
		/// <summary>
		/// Slots A, B and the difference are created eagerly, so they are never null. Their
		/// IsAvailable flag decides whether IsFull is true and whether a tab may be selected.
		/// </summary>
		private GraphInfo m_GInfoA = new GraphInfo();
		private GraphInfo m_GInfoB = new GraphInfo();
		private GraphInfo m_GInfoDiff = new GraphInfo();
		private graphBase m_GraphBase;
		
		/// <summary>グラフ名（AP:A  POA:A FREQ:A)</summary>
		public readonly string GRAPH_NAME_AP_A = "GRAPH_AP_A";
		/// <summary>グラフ名（AP:A  POA:A FREQ:A)</summary>
		public readonly string GRAPH_NAME_POA_A = "GRAPH_POA_A";
		/// <summary>グラフ名（AP:A  POA:A FREQ:A)</summary>
		public readonly string GRAPH_NAME_FREQ_A = "GRAPH_FREQ_A";

		/// <summary>グラフ名（AP:B  POA:B FREQ:B)</summary>
		public readonly string GRAPH_NAME_AP_B = "GRAPH_AP_B";
		/// <summary>グラフ名（AP:B  POA:B FREQ:B)</summary>
		public readonly string GRAPH_NAME_POA_B = "GRAPH_POA_B";
		/// <summary>グラフ名（AP:B  POA:B FREQ:B)</summary>
		public readonly string GRAPH_NAME_FREQ_B = "GRAPH_FREQ_B";

		/// <summary>グラフ名（AP:DIFF  POA:DIFF FREQ:DIFF)</summary>
		public readonly string GRAPH_NAME_AP_DIFF = "GRAPH_AP_DIFF";
		/// <summary>グラフ名（AP:DIFF  POA:DIFF FREQ:DIFF)</summary>
		public readonly string GRAPH_NAME_POA_DIFF = "GRAPH_POA_DIFF";
		/// <summary>グラフ名（AP:DIFF  POA:DIFF FREQ:DIFF)</summary>
		public readonly string GRAPH_NAME_FREQ_DIFF = "GRAPH_FREQ_DIFF";

		/// <summary>カーソル名（A)</summary>
		public readonly string CURSOR_NAME_A = "CURSOR_A";
		/// <summary>カーソル名（B)</summary>
		public readonly string CURSOR_NAME_B = "CURSOR_B";
		/// <summary>カーソル名（DIFF)</summary>
		public readonly string CURSOR_NAME_DIFF = "CURSOR_DIFF";
		
		private const int CURRENT_A = 0;
		private const int CURRENT_B = 1;
		private const int CURRENT_DIFF = 9;

		private const string GRAPH_CONTROL_NAME_KEY = "grapControlName";

		//datagridview用
		private const string COL_ITEM = "Item";
		/// <summary>
		/// Each column name below pairs with the index constant of the same suffix (Item 0, Value
		/// 1, HideItem 2, HideValue 3, HideIndex 4), so the two lists must change together.
		/// </summary>
		private const string COL_VALUE = "Value";
		private const string COL_HIDE_ITEM = "HideItem";
		private const string COL_HIDE_VALUE = "HideValue";
		private const string COL_HIDE_INDEX = "HideIndex";

		private const int COL_INDEX_ITEM = 0;
		private const int COL_INDEX_VALUE = 1;
		private const int COL_INDEX_HIDE_ITEM = 2;
		private const int COL_INDEX_HIDE_VALUE = 3;
		private const int COL_INDEX_HIDE_INDEX = 4;
		
		/// <summary>
		/// Created on the first read of Instance and reused after that, so every caller shares one
		/// dialog and its graph slots. The constructor is private, so this property is the only way
		/// to obtain an instance.
		/// </summary>
		private static OverwriteGraphDialog m_Instance;
		public static OverwriteGraphDialog Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new OverwriteGraphDialog();
				}
				return m_Instance;
			}
		}
		/// <summary>他データのアクティブ(TrueView)フラグ</summary>
		public bool IsActive { get; set; }
		/// <summary>参照先のオブジェクト格納</summary>
		public TileBaseBarGraph RefInfo { get; set; }
		public bool IsExcute { get; set; }

		/// <summary>
		/// A/Bグラフが格納されているとき
		/// </summary>
		public bool IsFull
		{
			get
			{
				// True only when both A and B hold data; the difference slot is not checked.
				return m_GInfoA.IsAvailable && m_GInfoB.IsAvailable;
			}
		}

		ToolTip m_ToolTipCursorDateA = new ToolTip();
		ToolTip m_ToolTipCalcStartDateA = new ToolTip();
		ToolTip m_ToolTipCalcEndDateA = new ToolTip();
		ToolTip m_ToolTipCursorDateB = new ToolTip();
		ToolTip m_ToolTipCalcStartDateB = new ToolTip();
		ToolTip m_ToolTipCalcEndDateB = new ToolTip();

		private double m_CursorValue = 0.0;
		/// <summary>
		/// Holds the cursor position in difference-chart axis units. Negative values are read on
		/// the first custom axis and the rest on the bottom axis, as tChartDiff_AfterDraw shows.
		/// </summary>
		private double CursorValue { 
			get
			{
				return m_CursorValue;
			}
			set
			{
				m_CursorValue = value;
				// Lets code assign a cursor value without refreshing the grid by clearing
				// IsEnableCursorChangeEvent first; otherwise every assignment calls
				// LinkFromCursorToGridData.
				if (IsEnableCursorChangeEvent)
				{
					cursorLine_Change();
				}
			}
		}
		private bool IsEnableCursorChangeEvent { get; set; }
		
		private int mCursorIncrement = 1;
		private int mCursorAddIncrement = 1;

		private IContainer components;
		private Panel pnlMain;
		private Panel pnlBody;
		private Panel pnlFooter;
		private Panel pnlHeader;
		private TableLayoutPanel tlpHeader;
		private TableLayoutPanel tlpGraphInfoB;
		private Panel pnlGraphInfoB;
		private PictureBox pbxRangeB;
		private PictureBox pbxCurrentB;
		private Label lblFrequencyWB;
		private Label lblCalcTypeB;
		private Label lblCtlNameB;
		private TableLayoutPanel tlpGraphInfoA;
		private Panel pnlGraphInfoA;
		private PictureBox pbxRangeA;
		private PictureBox pbxCurrentA;
		private Label lblFrequencyWA;
		private Label lblCalcTypeA;
		private Label lblCtlNameA;
		private Button btnClearA;
		private Button btnClearB;
		private TableLayoutPanel tlpAnalysisInfo;
		private ComboBox cboFrequencyRange;
		private Label lblFrequencyRange;
		private Panel pnlFrequencyRange;
		private TableLayoutPanel tlpFrequencyRange;
		private Label lblFrequencyUpper;
		private Label lblFrequencyLower;
		private CheckBox chkLogDisp;
		private TabControl tclList;
		private TabPage tpgA;
		private TabPage tpgB;
		private TabPage tpgDiff;
		private TChart tChartDiff;
		private Label lblGraphNameA;
		private Label lblGraphNameB;
		private Label lblCurrentXA;
		private Label lblEndDateA;
		private Label lblStartDateA;
		private Label lblEndDateB;
		private Label lblStartDateB;
		private Label lblCurrentXB;
		private TextBox txtFrequencyLower;
		private TextBox txtFrequencyUpper;
		private Label lblLowerUnit;
		private Label lblUpperUnit;
		private DataGridView dgvGraphA;
		private DataGridView dgvGraphB;
		private DataGridView dgvGraphDiff;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
		private DataGridViewTextBoxColumn dgvGraphA_Column1;
		private DataGridViewTextBoxColumn dgvGraphA_Column2;
		private DataGridViewTextBoxColumn dgvGraphA_Column3;
		private DataGridViewTextBoxColumn dgvGraphA_Column4;
		private DataGridViewTextBoxColumn dgvGraphA_Column5;
		private DataGridViewTextBoxColumn dgvGraphB_Column1;
		private DataGridViewTextBoxColumn dgvGraphB_Column2;
		private DataGridViewTextBoxColumn dgvGraphB_Column3;
		private DataGridViewTextBoxColumn dgvGraphB_Column4;
		private DataGridViewTextBoxColumn dgvGraphB_Column5;
		private DataGridViewTextBoxColumn dgvGraphDiff_Column1;
		private DataGridViewTextBoxColumn dgvGraphDiff_Column2;
		private DataGridViewTextBoxColumn dgvGraphDiff_Column3;
		private DataGridViewTextBoxColumn dgvGraphDiff_Column4;
		private DataGridViewTextBoxColumn dgvGraphDiff_Column5;
		private TableLayoutPanel tlpGraphMain;
		private Panel pnlGraphHeader;
		private PictureBox picLPF;
		private PictureBox picHPF;
		private Label lblLineA;
		private Label lblLineB;
		private Label lblCautionAddGraph;
		private Panel pnlGraph;
		private PictureBox picFreqWeight;
		private PictureBox picIntegralDifferential;
		private ComboBox cmbABReverse;

		/// <summary>
		/// コンストラクタ
		/// 基本使用しないこと
		/// </summary>
		private OverwriteGraphDialog()
		{
			InitializeComponent();
			// Enabled only after InitializeComponent, so any CursorValue set while the controls
			// are being built does not reach the grid.
			IsEnableCursorChangeEvent = true;
		}

		/// <summary>
		/// 無効時間の値を取得
		/// </summary>
		/// <returns></returns>
		private string GetInvalidTimeValue()
		{
			string ret = m_xml.GetXMLString("InvalidTimeValue", m_IsJapanese);

			// With a DispFormatDecimal of 0 the text is returned as read. With any other setting
			// every '.' becomes ',', so a text of "1.5" is shown as "1,5".
			if (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 0)
			{
				return ret;
			}
			else
			{
				return ret.Replace('.', ',');
			}
		}

		/// <summary>
		/// 下限周波数取得
		/// </summary>
		/// <returns></returns>
		private double GetLowerFreq()
		{
			// Reads the lower text box as a linear value and converts it with TryToLog, so the
			// result uses the same scale as the chart axis.
			return TryToLog(GetLowerLinearFreq());
		}

		/// <summary>
		/// 上限周波数取得
		/// </summary>
		/// <returns></returns>
		private double GetUpperFreq()
		{
			return TryToLog(GetUpperLinearFreq());
		}

		/// <summary>
		/// log表示天予測変換
		/// </summary>
		/// <param name="freq"></param>
		/// <returns></returns>
		private double TryToLog(double freq)
		{
			// Takes the graph info of A, or B when A yields nothing. The frequency is converted
			// with ToLog only when that graph shows a log frequency axis and its analysis type is
			// FFT. In every other case the linear value is returned unchanged.
			return MaybeApplicative.Return(
					MaybeFunctor.Select(
						MaybeApplicative.Where(
							MaybeApplicative.Where(
								MaybeApplicative.ToMaybe(
									MaybeApplicative.Return(
										MaybeApplicative.ToMaybe(m_GInfoA), 
										() => m_GInfoB
									)
								), 
								x => x.ChParameter.Axis.IsFreqAxisLogDisplay
							), 
							x => x.ChParameter.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT
						),
						gInfo => gInfo.ToLog(freq)
					),
					freq);
		}

		/// <summary>
		/// 下限周波数(線形)取得
		/// </summary>
		/// <returns></returns>
		private double GetLowerLinearFreq()
		{
			// The raw linear value typed by the user; GetLowerFreq and TryToLog build on it.
			return Extends.ParseDouble(txtFrequencyLower.Text);
		}

		/// <summary>
		/// 上限周波数(線形)取得
		/// </summary>
		/// <returns></returns>
		private double GetUpperLinearFreq()
		{
			return Extends.ParseDouble(txtFrequencyUpper.Text);
		}

		/// <summary>
		/// 横軸の始終端ラベルの配置を設定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Bottom_GetAxisDrawLabel(object sender, GetAxisDrawLabelEventArgs e)
		{
			Axis axis = sender as Axis;
			// e.X is a pixel position. When it equals the pixel of the axis minimum, the first
			// label is left-aligned so it stays inside the chart; the label at the maximum is
			// right-aligned. Any other label keeps whatever alignment was set last.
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
		/// Form_Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OverwriteGraphDialog_Load(object sender, EventArgs e)
		{
			try
			{
				// The dialog takes its owner's icon when it has an owner; without one it keeps its
				// own.
				if (Owner != null)
				{
					this.Icon = Owner.Icon;
				}

				// The language flag is read before SettingLangage and any XML lookup, because both
				// depend on it.
				m_IsJapanese = VenusSettingData.GetInstance().IsJapanease;

				m_GraphBase = new graphBase();
				//周波数分析/FFT分析の場合は、始終端を表示しない
				this.tChartDiff.Axes.Bottom.GetAxisDrawLabel += new GetAxisDrawLabelEventHandler(Bottom_GetAxisDrawLabel);

				//コントロール初期化
				DisplayInitialize();

				//表示言語
				SettingLangage();

				//グラフ初期化
				InitializeGraph(0);

				// Formのアクティブフラグ
				// true:前面表示
				this.IsActive = true;
			}
			catch (Exception ex)
			{
				// Any failure during load is logged and swallowed, so the dialog still opens even
				// if it is only partly initialized.
				Extensions.TraceLog(this, ex);
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// TabPage1　描画前
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tclList_Selecting(object sender, TabControlCancelEventArgs e)
		{
			// A tab whose slot has no available data cannot be selected. For an available slot,
			// that tab's grid has its SelectionChanged handler removed; removing a handler that is
			// not attached does nothing, so selecting the tab again is harmless.
			if (e.TabPage == tpgA)
			{
				if (!m_GInfoA.IsAvailable)
				{
					e.Cancel = true;
				}
				else
				{
					dgvGraphA.SelectionChanged -= new EventHandler(dgvGraph_SelectionChanged);
				}
			}
			else if (e.TabPage == tpgB)
			{
				if (!m_GInfoB.IsAvailable)
				{
					e.Cancel = true;
				}
				else
				{
					dgvGraphB.SelectionChanged -= new EventHandler(dgvGraph_SelectionChanged);
				}
			}
			else if (e.TabPage == tpgDiff)
			{
				if (!m_GInfoDiff.IsAvailable)
				{
					e.Cancel = true;
				}
				else
				{
					dgvGraphDiff.SelectionChanged -= new EventHandler(dgvGraph_SelectionChanged);
				}
			}
		}

		/// <summary>
		/// 水平カーソルを生成
		/// </summary>
		protected void MakeCursorLine()
		{
		}

		/// <summary>
		/// 線を描く(差分グラフ)
		/// </summary>
		private void tChartDiff_AfterDraw(object sender, Graphics3D g)
		{
			double x = 0;

			// Negative cursor values come from clicks in the log region of tChartDiff_Click, so
			// they are mapped through the first custom axis rather than the bottom axis.
			if (CursorValue < 0)
			{
				x = tChartDiff.Axes.Custom[0].CalcPosValue(CursorValue);
			}
			else
			{
				x = tChartDiff.Axes.Bottom.CalcPosValue(CursorValue);
			}

			// カーソル
			g.Pen.Color = Color.Black;
			g.Pen.Style = DashStyle.Dash;
			// The dashed line runs the full height of the left axis at the cursor's pixel x.
			g.Line(x, tChartDiff.Axes.Left.IStartPos, x, tChartDiff.Axes.Left.IEndPos);
		}

		/// <summary>
		/// カーソルが動いた情報をデーターグルビューに出力(差分のみ)
		/// </summary>
		protected void cursorLine_Change()
		{
			LinkFromCursorToGridData();
		}

		private void tChartDiff_Click(object sender, EventArgs e)
		{
			try
			{
				GetActiveGraphInfo();

				// Converts the click's pixel x into a bottom-axis value; this stays the cursor
				// unless the log-region checks below replace it.
				double x = tChartDiff.Axes.Bottom.CalcPosPoint(((MouseEventArgs)e).X);
				double cursor = x;
				/// 横軸の最小点（指数）
				int x_min = tChartDiff.Axes.Custom[0].CalcXPosValue(tChartDiff.Axes.Custom[0].MaxXValue);
				/// 縦軸の最小点（log10(0)）
				int x_zero = tChartDiff.Axes.Custom[0].CalcXPosValue(0);
				
				/// 横軸の最小点（指数）
				double x_min_point = tChartDiff.Axes.Bottom.CalcPosPoint(x_min);
				double x_zero_point = tChartDiff.Axes.Bottom.CalcPosPoint(x_zero);
				double log_log = x_zero_point - x_min_point;
				// 対数計算の場合
				double logRange = tChartDiff.Axes.Bottom.MinXValue - (log_log / 2.0);
				// Worked example: with a bottom minimum of 0, x_min_point of -4 and x_zero_point
				// of 0, log_log is 4 and logRange is -2. A click at -3 is then read on the custom
				// axis, a click at -1 snaps to 0, and a click at 5 stays 5.
				if (cursor < logRange)
				{
					x = tChartDiff.Axes.Custom[0].CalcPosPoint(((MouseEventArgs)e).X);
				}
				else if (cursor < 0)
				{
					// 対数計算の場合
					x = 0;
				}

				// The computed value is passed to MoveCursor.
				MoveCursor(x);
			}
			catch (Exception ex)
			{
				Extensions.TraceLog(this, ex);
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// 表示時に対数スケールにするかどうか取得
		/// </summary>
		/// <returns></returns>
		private bool IsLog()
		{
			// Returns true when any slot with a non-null ChParameter shows a log frequency axis.
			// It returns false when no slot qualifies. Null slots and null parameters are skipped,
			// so they never cause an exception here.
			GraphInfo[] gs = { m_GInfoA, m_GInfoB, m_GInfoDiff };
			return gs.Where(g => g != null)
				.Where(g => g.ChParameter != null)
				.Where(g => g.ChParameter.Axis.IsFreqAxisLogDisplay)
				.Select(g => true)
				.Any();
		}
	}
}
