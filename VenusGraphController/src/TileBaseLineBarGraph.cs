/*
 * Keeps a tiled line-and-bar graph control in step with one channel's parameter and analysis
 * settings. Parameter_PropertyChanged reads the changed property's name and sends it to one of
 * several paths. A time-cursor change goes through ChangedCursor, which moves the chart cursor,
 * refreshes the list's cursor values and rebuilds the bar graph at the cursor. FFT or octave
 * frequency-cursor changes go to GridSelectChanged. A zero select range disables the calc and zoom
 * menu items. A calc range that is not one minute long resets the octave statistic type. Both
 * handlers do nothing until ChContext exists and reports IsLoaded.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using VenusCommon;
using VenusCommon.Interface;
using VenusCore.Gears;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
namespace VenusGraphController.UserControllers
{
	public partial class TileBaseLineBarGraph : UserControl, ISyncTimeGraphControl
	{

		#region Fields

		private HaspInfo _HaspInfo;

		/// <summary>
		///     Undo를 하기위해 기존 Range값 저장
		/// </summary>
		private long m_GraphX_MinBackUndo;

		/// <summary>
		/// Upper bound paired with m_GraphX_MinBackUndo, so the saved range is kept as a min/max
		/// pair.
		/// </summary>
		private long m_GraphX_MaxBackUndo;
		private long m_GraphX_MinUndo;
		private long m_GraphX_MaxUndo;

		/// <summary>
		///     하이터치 대비하기 위해
		/// </summary>
		private bool m_GraphSizeSmall;

		/// <summary>
		///     Spectrogram 차트로 보여지고 있는지 아닌지
		/// </summary>
		private bool m_isSpectrogram;

		/// <summary>
		/// Current X-axis range of the graph as a min/max pair, kept as long values like the other
		/// range fields.
		/// </summary>
		private long m_GraphX_Min;
		private long m_GraphX_Max;
		private int activeGrid = 0;
		private int m_ActiveGraph;

		/// <summary>
		///     기존 Range 선택을 유지하기위해 Window != Active Window인경우
		/// </summary>
		private long m_GraphX_MinBack;

		/// <summary>
		/// Upper bound paired with m_GraphX_MinBack, so the range selected in an inactive window is
		/// kept as a min/max pair.
		/// </summary>
		private long m_GraphX_MaxBack;

		#region Tooltips

		private ToolTip ttCursorX;
		private ToolTip ttCursorY;
		private ToolTip ttCursorZ;
		private ToolTip ttTime;
		private ToolTip ttFreq;

		#endregion

		#region Controls

		private IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panelchk;
		private CheckBox chkDownGraph;
		private CheckBox chkUpGraph;
		private Panel panel1;
		private Panel panelBar;
		private Panel panelLine;
		private Panel panelControl;
		private UltraDockManager ultraDockManager1;
		private AutoHideControl _TileBaseLineBarGraphAutoHideControl;
		private UnpinnedTabArea _TileBaseLineBarGraphUnpinnedTabAreaBottom;
		private UnpinnedTabArea _TileBaseLineBarGraphUnpinnedTabAreaTop;
		private UnpinnedTabArea _TileBaseLineBarGraphUnpinnedTabAreaRight;
		private UnpinnedTabArea _TileBaseLineBarGraphUnpinnedTabAreaLeft;
		/// <summary>
		/// The time chart whose cursor ChangedCursor moves with SetCursorPos when the cursor change
		/// came from the parameter side.
		/// </summary>
		private CommentableChart tChart1;
		private TableLayoutPanel tableLayoutPanel2;
		/// <summary>
		/// Bar graph that ChangedCursor rebuilds for the cursor's X position each time the time
		/// cursor changes.
		/// </summary>
		private TileBaseBarGraphCursor tileBaseBarGraphCursor;
		private TileBaseBarGraphCalc tileBaseBarGraphCalc;
		private FrequencyTextBox lblCurrentY;
		private DateTimeTextBox lblCurrentX;
		private PictureBox pbxCurrent;
		private Label lblFrequencyW;
		private Label lblCalcType;
		private Label lblCurrentZ;
		private PictureBox pbxRange;
		private ContextMenuStrip menuGraph;
		/// <summary>
		/// Disabled, together with tsmiZoom, when TimeGraphSelectRange becomes zero.
		/// </summary>
		private ToolStripMenuItem tsmiCalc;
		private ToolStripMenuItem tsmiZoom;
		private ToolStripMenuItem tsmiZoomUndo;
		private ToolStripMenuItem tsmiDuplicateGraph;
		private ToolStripMenuItem tsmiGraphCapture;
		private ToolStripMenuItem tsmiMarkerMode;
		private ToolStripMenuItem tsmiDifferentialAndIntegralCalc;
		private ToolStripMenuItem tsmiTwoTimesIntegral;
		private ToolStripMenuItem tsmiOnceIntegral;
		private ToolStripMenuItem tsmiNoneIntegral;
		private ToolStripMenuItem tsmiOnceDifferential;
		private ToolStripMenuItem tsmiTwoTimesDifferential;
		private ToolStripMenuItem tsmiFreqWeightingCalc;
		private ToolStripMenuItem tsmiNoneWeighting;
		private ToolStripMenuItem tsmiAWeighting;
		private ToolStripMenuItem tsmiCWeighting;
		private ToolStripMenuItem tsmiGWeighting;
		private ToolStripMenuItem tsmiLvzWeighting;
		private ToolStripMenuItem tsmiLvxyWeighting;
		private WindowDockingArea windowDockingArea1;
		private DockableWindow dockableWindow1;
		private Label lblFreq;
		private Label lblTime;
		private Label lblTimeW;
		public ToolStripMenuItem tsmiCopyList;
		private ToolStripMenuItem tsmiCAWeighting;
		private DateTimeTextBox mdtxtEnd;
		private DateTimeTextBox mdtxtStart;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
		private ToolStripMenuItem tsmiAddOverWriteGraph;
		private ToolStripMenuItem tsmiTonalAudibilityCalculation;
		private ToolStripMenuItem tsmSaveFile;
		private ToolStripMenuItem tsmSaveWaveform;
		private ToolStripMenuItem tsmSaveAnalyzedResults;
		/// <summary>
		/// Cursor value list that ChangedCursor refreshes after every time-cursor change.
		/// </summary>
		private ListControl listCtrl;

		#endregion

		#endregion

		#region Events

		/// <summary>
		///     Cursor가 움직였음을 알려주기 위해, UserControls.GraphForm.cs 에서 등록하고 처리해준다.
		/// </summary>
		private EventHandler<ChangeCursorPositionEventArgs> changedCursor;

		/// <summary>
		///     Analysis Range가 변경되었음을 알려주기 위해, UserControls.GraphForm.cs 에서 등록하고 처리해준다.
		/// </summary>
		private EventHandler<ChangeAnalysisRangeEventArgs> changedRange;

		/// <summary>
		///     MarkerModeState는 CommonFunction이 갖는 상태가 호출되어 이미 CommonFunction이 상태가 갖고있기 때문에
		///     전달받기위해 필요..
		/// </summary>
		private ChangeMarkerModeEventHandler changedMarkerModeState;

		/// <summary>
		///     Graph가 Active됨을 알려준다
		/// </summary>
		private ChangeActiveGraphEventHandler changedActiveGraphState;

		/// <summary>
		///     데이터가 준비된후 Undo용 Graph정보 셋팅
		/// </summary>
		private Action undoForView;

		/// <summary>
		///     과도응답해석의 Range정보 변경을 전달하기 위함
		/// </summary>
		private ChangePoaRangeEventHandler changedPoaRangeState;

		/// <summary>
		///     Project load가 완료되었음을 알리기 위함
		/// </summary>
		private ProjectLoadEndEventHandler projectLoadEnd;

		#endregion

		#region Event Handlers

		#region Parameter_PropertyChanged - Parameter_PropertyChanged(object, PropertyChangedEventArgs)

		/// -------------------------------------------------------------------------------
		/// <summary>
		///     ChannelContext 내에 존재하는 ParameterContext 내에 Parameter 의 객체가 변할때
		///     발생하는 이벤트의 함수
		///     - 변하는 속성이 TimeGraphCursor 일때: 조건에 부합하지 않으므로 return;
		///     - 변하는 속성이 TimeGraphSelectRange 일때: Tilemenu(calc,zoom)03.14
		///     - 변하는 속성이 TimeGraphCalcRange 일때: Tilemenu(calc,zoom)03.14
		///     - 변하는 속성이 FreqGraphCursorFft 이거나 FreqGraphCursorOct 일때:
		///     Grid form or graph form 중 체크된 form 의 check 상태 변경
		/// </summary>
		/// <param name="sender">호출한 Object</param>
		/// <param name="e">속성의 객체</param>
		/// -------------------------------------------------------------------------------
		private void Parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Events can arrive before the channel is set or loaded, and every path below reads
			// ChContext.Parameter, so they are ignored until then.
			if (ChContext == null || !ChContext.IsLoaded)
				return;

			// Property names are taken from lambda expressions rather than string literals, so the
			// comparisons follow the Parameter members' names. A time-cursor change passes false
			// because the chart has not been moved yet and must be set from the parameter.
			if (e.PropertyName.Equals(
				Extensions.GetName<TPoint>(() => ChContext.Parameter.TimeGraphCursor)))
				ChangedCursor(false);
			else if (e.PropertyName.Equals(Extensions.GetName<double>(() => ChContext.Parameter.FreqGraphCursorFft)))
				GridSelectChanged(ChContext.Parameter.FreqGraphCursorFft);
			else if (e.PropertyName.Equals(Extensions.GetName<double>(() => ChContext.Parameter.FreqGraphCursorOct)))
				GridSelectChanged(ChContext.Parameter.FreqGraphCursorOct);
			else if (e.PropertyName.Equals(
				Extensions.GetName<SelectRange>(() => ChContext.Parameter.TimeGraphSelectRange)))
			{
				// Only the zero case is handled here. A non-zero range does not re-enable the two
				// menu items in this handler.
				if (ChContext.Parameter.TimeGraphSelectRange.IsZero)
				{
					tsmiCalc.Enabled = false;
					tsmiZoom.Enabled = false;
				}
			}
			else if (e.PropertyName.Equals(
				Extensions.GetName<SelectRange>(() => ChContext.Parameter.TimeGraphCalcRange)))
			{
				// This check runs only when the calc range changes, and only when the range is not
				// a one-minute range.
				if (!CommonFunction.GetInstance().IsOneMinuteCalcRange(ChContext))
				{
					// The comparison uses the enum's integer order, so Lmin and every value
					// declared after it count as needing a one-minute range. For example, Lmin
					// becomes Lp, while a value declared before Lmin is left unchanged.
					if ((int)ChContext.Parameter.StatsTypeOct >= (int)CalcTypeOct.Lmin)
					{
						ChContext.Parameter.StatsTypeOct = CalcTypeOct.Lp;
					}
				}
			}
		}

		/// <summary>
		///     解析設定が変わったら、解析種別に応じたメニューの状態を更新する
		/// </summary>
		private void Analysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (ChContext == null || !ChContext.IsLoaded)
				return;
			// Assigns ActiveGraph its own current value so that any logic attached to assigning it
			// runs again under the new analysis settings. SetEnableCalc then updates the calc menu
			// state.
			ActiveGraph = ActiveGraph;
			SetEnableCalc();
		}

		/// <summary>
		///     カーソル位置の変更を、チャートのカーソル・カーソル値の一覧・カーソル位置の周波数グラフに反映する
		/// </summary>
		/// <param name="isChartUpdated">チャートのカーソルは移動済みか</param>
		private void ChangedCursor(bool isChartUpdated)
		{
			// The cursor is read once, so the chart, the list and the bar graph all use the same X
			// and Y values.
			var cursor = ChContext.Parameter.TimeGraphCursor;
			// If the chart already moved its own cursor (isChartUpdated is true), setting it again
			// is skipped. The list and bar graph are still updated.
			if (!isChartUpdated)
				tChart1.SetCursorPos(cursor.X, cursor.Y, true);
			listCtrl.UpdateCursorValues();
			// The bar graph is built from the cursor's X position up to the end of
			// MonitorSelectRange, not the end of the time select range.
			tileBaseBarGraphCursor.MakeGraph(ChContext, cursor.X, ChContext.Parameter.MonitorSelectRange.End);
		}

		/// <summary>
		///     カーソル位置の周波数の表示
		/// </summary>
		private void SetLabelY(double y)
		{
			// Uses double.ToString() without a format or culture, so the decimal separator and
			// digit count follow the current culture's defaults.
			lblCurrentY.Text = y.ToString();
		}

		#endregion

		#endregion
	}
}
