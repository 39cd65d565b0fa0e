/*
 * Shows one channel's monitor waveform in a TeeChart, with a translucent color band marking a
 * selected time span, two date-time boxes, left/right shift buttons, an update button and a zoom
 * trackbar. The band edges, the text boxes and the stored select range are all tick counts
 * relative to the channel's BaseTime, and most handlers keep them in step in a set order.
 * AjustColorBand normalizes the band, IsMoveSelectionRange validates it or rolls it back,
 * SetRangeTime rewrites the boxes, and OnChangeSelectRange or SetMonitorSelectRange store and
 * publish it. SetChannelContext must run before anything that reads ChContext, and MakeLine must
 * run before the band exists. The mode decides which stored range is used and which checks apply,
 * and VenusSynchro carries main-mode selections to other registered graphs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Tools;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCommon.Interface;
using VenusCore.FileReader;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusGraphController.Controllers;
using CM=VenusCommon.CommonConst.MONITOR_GRAPH_MODE;

namespace VenusGraphController.UserControllers
{
    public partial class MonitorControl : UserControl, ISyncMonitorGraphControl
    {
        /// <summary>
        /// ChangeSelectionGraphEventHandler
        /// </summary>
        public delegate void ChangeSelectionGraphEventHandler();

        /// <summary>
        /// ChangeSelectionGraphEventHandler Event
        /// </summary>
        public event ChangeSelectionGraphEventHandler ChangeSelectionGraph;

        /// <summary>
        /// Carries a selected span as two tick values, in the same base-relative units as the color
        /// band edges.
        /// </summary>
        public class ChangeSelectRangeEventArgs : EventArgs
        {
            public ChangeSelectRangeEventArgs(Int64 start, Int64 end)
            {
                this.Start = start;
                this.End = end;
            }

            public Int64 Start { get; set; }
            public Int64 End { get; set; }
        }

        /// <summary>
        /// Raised only from OnChangeSelectRange, and only when at least one handler is attached;
        /// with no handler that method also skips storing the range.
        /// </summary>
        public event EventHandler<ChangeSelectRangeEventArgs> ChangeSelectRange;

        /// <summary>
        /// Source of the range icon and of the localized message, title and button strings, looked
        /// up by key.
        /// </summary>
        private VenusCore.FileReader.XMLFileRead m_xml = new VenusCore.FileReader.XMLFileRead();
        /// <summary>
        /// Pixel where a left press began on the plot; Point.Empty means no press is being tracked,
        /// which MouseUp and IsDraged use to ignore stray events.
        /// </summary>
        Point clickedPoint = Point.Empty;//clickしたを保持する
        /// <summary>
        /// Helper that builds axes, lines, bands, cursors and labels on tChart1.
        /// </summary>
        private VenusGraphController.Controllers.graphBase graphBase = new VenusGraphController.Controllers.graphBase();
        /// <summary>
        /// While the band body is dragged, this holds the last bottom-axis value the band was
        /// shifted to. On a press over a VSplit cursor it holds the screen X instead, and it is
        /// reset to 0 when a drag ends.
        /// </summary>
        private double mPosCurrent;
        /// <summary>
        /// Passed to IsPointInRange as its last flag, and lets end-box edits skip the IsRange
        /// check.
        /// </summary>
        private bool m_IsCalibRange;
        /// <summary>
        /// The selection band. It is created once in MakeLine, is null before that and after
        /// DeleteLine, and its Start/End are doubles in base-relative ticks.
        /// </summary>
        private ColorBand ControlColorBand;

        /// <summary>
        /// Double buffering is on, and a fresh GUID identifies this control to the synchronizer.
        /// </summary>
        public MonitorControl()
        {
            this.DoubleBuffered = true;
            this.UniqueID = Guid.NewGuid();
            // Must run before the chart styling below, because tChart1 is created inside it.
            InitializeComponent();

            // The whole control stays disabled until MakeLine enables it, so no input arrives
            // before a channel is drawn.
            ChangeEnable(false);
            // Gives a plain white chart with no gradients and hides the top and right axes; the
            // left and bottom axis lines get 1 px pens.
            tChart1.BackColor = Color.White;
            tChart1.Panel.Transparent = false;
            tChart1.Panel.Gradient.Visible = false;
            tChart1.Walls.Back.Color = Color.White;
            tChart1.Walls.Back.Transparent = false;
            tChart1.Walls.Back.Gradient.Visible = false;
            tChart1.Axes.Top.Visible = false;
            tChart1.Axes.Right.Visible = false;
            tChart1.Axes.Left.AxisPen.Width = 1;
            tChart1.Axes.Bottom.AxisPen.Width = 1;
        }

        /// <summary>
        /// Calibration Range Flag
        /// </summary>
        public bool IsCalibRange
        {
            get { return m_IsCalibRange; }
            set { m_IsCalibRange = value; }
        }

        /// <summary>
        /// グラフ対象
        /// </summary>
        public ChannelContext ChContext { get; set; }

        /// <summary>
        /// 一意識別子
        /// </summary>
        public Guid UniqueID { get; set; }

        /// <summary>
        /// 同期前後に変化するか
        /// </summary>
        public bool IsSync => this.ChContext != null && ChContext.Parameter.IsSync;

        /// <summary>
        /// 同期を無効にするか
        /// </summary>
        public bool IsDisableSync { get; set; }

        /// <summary>
        /// Monitor時に使用する選択波形取得するための選択領域
        /// </summary>
        private SelectRange LocalSelectRange
        {
            // Reads and writes go to the same field, chosen per call from the current mode; a null
            // ChContext throws here.
            get
            {
                // Main mode uses MonitorSelectRange; every other mode uses MonitorSelectRangeTemp,
                // leaving the main selection untouched.
                var rtn = m_Mode == CM.MODE_MAIN ? ChContext.Parameter.MonitorSelectRange : ChContext.Parameter.MonitorSelectRangeTemp;
                return rtn;
            }
            set
            {
                // Mirrors the getter's choice so a value written here is read back from the same
                // field.
                if (m_Mode == CM.MODE_MAIN)
                    ChContext.Parameter.MonitorSelectRange = value;
                else
                    ChContext.Parameter.MonitorSelectRangeTemp = value;
            }
        }

        /// <summary>
        /// エンドカーソル
        /// </summary>
        public CursorTool EndPositionCursor { get; set; }
        /// <summary>
        /// スタートカーソル
        /// </summary>
        public CursorTool StartPositionCursor { get; set; }
        /// <summary>
        /// 画面モード
        /// </summary>
        public CommonConst.MONITOR_GRAPH_MODE m_Mode { get; set; }

        /// <summary>
        /// Load Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MonitorControl_Load(object sender, EventArgs e)
        {
            //グラフ初期化
            graphBase.InitMonitorGraph(this.tChart1, true);
            //pictureBoxの初期化
            this.pbxRange.Image = m_xml.GetIconImage("range");
            // Stretches the range icon to fill the 32x20 box.
            this.pbxRange.SizeMode = PictureBoxSizeMode.StretchImage;

            // The chart itself does not scroll on mouse drags, so mouse movement reaches only the
            // band handlers below.
            tChart1.Panning.Allow = ScrollModes.None; // 最後に記述
            // Lets the first and last bottom labels be aligned to the axis ends.
            tChart1.Axes.Bottom.GetAxisDrawLabel += new GetAxisDrawLabelEventHandler(Bottom_GetAxisDrawLabel);
            // Painting is done in WM_PAINT with optimized double buffering to reduce flicker while
            // the band is dragged.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true); // ちらつき防止
            // The box handlers are attached here rather than in the designer, so values set during
            // construction do not run them.
            mdtxtStart.ValueChanged += new EventHandler<ValueChangedEventArgs>(mdtxtStart_ValueChanged);
            mdtxtEnd.ValueChanged += new EventHandler<ValueChangedEventArgs>(mdtxtEnd_ValueChanged);
            // Picks the localized caption for the update button from the language setting.
            var japanease = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
            btnUpdate.Text = m_xml.GetXMLString("btnUpdate", japanease);
        }

        /// <summary>
        /// Validates a typed start against the current end. In main mode a start that differs from
        /// the band is only marked red with a red cursor until Update is pressed; in other modes it
        /// is applied at once through TextUpdateRange. A rejection sets e.Cancel.
        /// </summary>
        private void mdtxtStart_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Without a channel there is no BaseTime to measure against, so the entry is
            // discarded.
            if (this.ChContext == null)
            {
                mdtxtStart.ClearValue();
                return;
            }

            DateTime dt = e.Value;
            // Converts the typed time to base-relative ticks. For example, base 10:00:00 and entry
            // 10:00:01 give 10,000,000.
            var start = dt.Ticks - this.ChContext.Parameter.BaseTime.Ticks;
            dt = mdtxtEnd.Value;
            var end = dt.Ticks - this.ChContext.Parameter.BaseTime.Ticks;
            // IsRange shows its own warning; the unclamped values are checked here.
            if (!IsRange(start, end))
            {
                e.Cancel = true;
                return;
            }
            dt = e.Value;
            // Recomputed for the move check with negative starts clamped to 0, so a time before
            // BaseTime becomes the base itself.
            var s = dt.Ticks - this.ChContext.Parameter.BaseTime.Ticks;
            if (s < 0) s = 0;
            dt = mdtxtEnd.Value;
            var e2 = dt.Ticks - this.ChContext.Parameter.BaseTime.Ticks;
            // On failure IsMoveSelectionRange may already have put the band and boxes back to the
            // stored range.
            if (!IsMoveSelectionRange(s, e2))
            {
                e.Cancel = true;
                return;
            }
            var txttemp = sender as DateTimeTextBox;
            // The band start is cut to a whole multiple of 10,000 ticks before comparing. For
            // example, 12,345,678 becomes 12,340,000, and a typed value of exactly that counts as
            // unchanged.
            if (this.m_Mode == CM.MODE_MAIN && (Int64)ControlColorBand.Start / 10000 * 10000 != s)
            {
                txttemp.ForeColor = Color.Red;
                // Created only once, then moved to each new pending start.
                if (StartPositionCursor == null) this.StartPositionCursor = graphBase.AddUnmovableCursor(this.tChart1, Color.Red);
                StartPositionCursor.XValue = s;
            }
            else if (this.m_Mode == CM.MODE_MAIN)
            {
                // A typed value equal to the band cancels the pending edit: normal colour and no
                // marker cursor.
                txttemp.ForeColor = Color.Black;
                if (StartPositionCursor != null)
                {
                    graphBase.RemoveTool(tChart1, this.StartPositionCursor);
                    this.StartPositionCursor.Dispose();
                    this.StartPositionCursor = null;
                }
            }

            // Update stays enabled while either edge still has a pending red cursor.
            this.btnUpdate.Enabled = this.StartPositionCursor != null || this.EndPositionCursor != null;
            // Only non-main modes act in TextUpdateRange; main mode waits for btnUpdate_Click.
            TextUpdateRange(s, e2);
        }

        /// <summary>
        /// Same flow as the start handler, with two differences: the order check is skipped for
        /// calibration ranges, and the end is kept within 0..TotalTicks.
        /// </summary>
        private void mdtxtEnd_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (this.ChContext == null)
            {
                mdtxtEnd.ClearValue();
                return;
            }
            
            DateTime dt = mdtxtStart.Value;
            var start = dt.Ticks - this.ChContext.Parameter.BaseTime.Ticks;
            dt = e.Value;
            var end = dt.Ticks - this.ChContext.Parameter.BaseTime.Ticks;
            if (!this.m_IsCalibRange && !IsRange(start, end))
            {
                e.Cancel = true;
                return;
            }
            dt = mdtxtStart.Value;
            var s = dt.Ticks - this.ChContext.Parameter.BaseTime.Ticks;
            dt = e.Value;
            var e2 = dt.Ticks - this.ChContext.Parameter.BaseTime.Ticks;
            if (e2 < 0) e2 = 0;
            else if (e2 > this.ChContext.Parameter.TotalTicks)
            {
                //最終ポイントをベースにする
                e2 = this.ChContext.Parameter.TotalTicks;
                // Shows the clamped end in the box. For example, with TotalTicks 600,000,000 (60
                // s), an entry 70 s after base becomes 60 s.
                mdtxtEnd.Value = this.ChContext.Parameter.BaseTime.AddTicks(e2);
            }
            if (!IsMoveSelectionRange(s, e2))
            {
                e.Cancel = true;
                return;
            }
            var txttemp = sender as DateTimeTextBox;
            // Same 10,000-tick truncation as for the start before deciding whether the end is
            // pending.
            if (this.m_Mode == CM.MODE_MAIN && (Int64)ControlColorBand.End / 10000 * 10000 != e2)
            {
                txttemp.ForeColor = Color.Red;
                if (EndPositionCursor == null) this.EndPositionCursor = graphBase.AddUnmovableCursor(this.tChart1, Color.Red);
                EndPositionCursor.XValue = e2;
            }
            else if (this.m_Mode == CM.MODE_MAIN)
            {
                txttemp.ForeColor = Color.Black;
                if (EndPositionCursor != null)
                {
                    graphBase.RemoveTool(tChart1, this.EndPositionCursor);
                    this.EndPositionCursor.Dispose();
                    this.EndPositionCursor = null;
                }
            }

            this.btnUpdate.Enabled = this.StartPositionCursor != null || this.EndPositionCursor != null;
            TextUpdateRange(s, e2);
        }

        /// <summary>
        /// StartとEndの関係性判定
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        /// <returns>true:Range正常</returns>
        private bool IsRange(Int64 s, Int64 e)
        {
            // An end before the start is refused; equal start and end pass this first test.
            if (e < s)
            {
                MessageBox.Show(this, m_xml.GetXMLString("MESSAGE_TEXT_TIME_SELETCTION_RANGE_CHANGE", true), m_xml.GetXMLString("MESSAGE_TITLE_COMMON", true), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The span must also pass CommonFunction.IsPointInRange for this channel's calc
            // parameters, otherwise the too-short warning is shown.
            if (!CommonFunction.GetInstance().IsPointInRange(ChContext, this.ChContext.Parameter.ToCalcParameter(this.ChContext.Project), s, e, false, true, false))
            {
                MessageBox.Show(this, m_xml.GetXMLString("MESSAGE_TEXT_TOO_SHORT_MONITORSELECT", true), m_xml.GetXMLString("MESSAGE_TITLE_COMMON", true), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 文字列をgraph範囲の更新
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void TextUpdateRange(Int64 s, Int64 e)
        {
            // Outside main mode the band follows the typed values at once. It is normalized
            // against the channel range only, without display hang-over handling.
            if (this.m_Mode != CM.MODE_MAIN)
            {
                ControlColorBand.Start = s;
                ControlColorBand.End = e;
                AjustColorBand(false);
            }

            if (this.m_Mode == CM.MODE_ANALYSIS)
            {
                // OnChangeSelectRange stores the range only when a handler is attached, so
                // analysis mode also calls SetMonitorSelectRange directly.
                OnChangeSelectRange((Int64)this.ControlColorBand.Start, (Int64)this.ControlColorBand.End);
                SetMonitorSelectRange();
                // Rewriting the boxes through SetRangeTime also clears any red state and cursors.
                SetRangeTime((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
            }
            else if (this.m_Mode == CM.MODE_CARIBLATION)
            {
                // Calibration publishes and shows the range, but it stores the range only through
                // OnChangeSelectRange.
                OnChangeSelectRange((Int64)this.ControlColorBand.Start, (Int64)this.ControlColorBand.End);
                SetRangeTime((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
            }
        }

        /// <summary>
        /// 軸の両端のラベル配置を調整する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Bottom_GetAxisDrawLabel(object sender, GetAxisDrawLabelEventArgs e)
        {
            // Compares each label's pixel with the pixel of the axis minimum and maximum.
            Steema.TeeChart.Axis ax = sender as Steema.TeeChart.Axis;
            if (e.X == ax.CalcPosValue(ax.Minimum))
            {
                // The leftmost label is drawn starting at its point, so it does not extend past
                // the left edge.
                ax.Chart.Graphics3D.TextAlign = StringAlignment.Near;
            }
            else if (e.X == ax.CalcPosValue(ax.Maximum))
            {
                // The rightmost label ends at its point; labels between the ends leave TextAlign
                // as it is.
                ax.Chart.Graphics3D.TextAlign = StringAlignment.Far;
            }
        }

        /// <summary>
        /// Change Active Time Graph Event
        /// </summary>
        /// <param name="chcontext"></param>
        public void ChangeActiveTimeGraph(ChannelContext chcontext)
        {
            // Ignores null and the channel already shown. m_EventUpdate stops the combo handler
            // from raising ChangeSelectionGraph for a switch that came from outside.
            if (ChContext != chcontext && chcontext != null)
            {
                m_EventUpdate = true;
                // The combo handler runs SetChannelContext again for the same context when the
                // selection changes.
                SetChannelContext(chcontext);
                cmbGaphInfo.SelectedValue = chcontext;
                // Reset here too, because the combo handler does not run if SelectedValue already
                // held this context.
                m_EventUpdate = false;
            }
        }

        /// <summary>
        /// チャンネルコンテキストを指定
        /// </summary>
        /// <param name="chContext"></param>
        private void SetChannelContext(ChannelContext chContext)
        {
            // Any later use of a null context fails at the next line.
            this.ChContext = chContext;

            // Both boxes convert to and from times with the channel's base time.
            this.mdtxtStart.BaseTime = this.mdtxtEnd.BaseTime = this.ChContext.Parameter.BaseTime;
            // Registers with the synchronizer so other graphs can push ranges here; Dispose
            // removes the registration.
            VenusSynchro.Instance.Add(this);
            // Console trace of the channel number.
            Console.WriteLine("MonitorControl SetChannelContext CHNo:" + ChContext.Parameter.No);
        }

        /// <summary>
        /// Change Graph Title
        /// </summary>
        /// <param name="chcontext"></param>
        public void ChangeGraphTitle(ChannelContext chcontext)
        {
            // Rebuilds the channel list as in main mode, selecting the given context.
            FormatcmbGaphInfo(CM.MODE_MAIN, chcontext);
        }

        /// <summary>
        /// Setting Data
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="chcontext"></param>
        public void SettingData(CommonConst.MONITOR_GRAPH_MODE mode, ChannelContext chcontext)
        {
            //初期化
            var japanease = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
            // The combo is filled before the context and mode are set; its handler is detached
            // during filling, so no reload happens here.
            FormatcmbGaphInfo(mode, chcontext);

            SetChannelContext(chcontext);
            // Mode is set after the context because LocalSelectRange and the handlers branch on
            // it.
            this.m_Mode = mode;
            // No edit is pending on a fresh setup.
            this.btnUpdate.Enabled = false;
        }

        /// <summary>
        /// Format cmbGaphInfo
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="chcontext"></param>
        public void FormatcmbGaphInfo(CommonConst.MONITOR_GRAPH_MODE mode, ChannelContext chcontext)
        {
            // The old index is kept so main mode can reselect the same position when no context is
            // given.
            var tmp = this.cmbGaphInfo.SelectedIndex;
            // Only channels with a non-empty GraphName are offered, each shown by that name with
            // its context as the value.
            var lsGraphName = new List<KeyValuePair<string, ChannelContext>>();
            for (var no = 0;no < VenusCommon.Core.Instance.Project.ChContexts.Length;no++)
            {
                if (!string.IsNullOrEmpty(VenusCommon.Core.Instance.Project.ChContexts[no].Parameter.GraphName))
                    lsGraphName.Add(new KeyValuePair<string, ChannelContext>(VenusCommon.Core.Instance.Project.ChContexts[no].Parameter.GraphName, VenusCommon.Core.Instance.Project.ChContexts[no]));
            }

            // Items are listed by channel number.
            lsGraphName = lsGraphName.OrderBy(x => x.Value.Parameter.No).ToList();
            // Detached during rebinding so changing DataSource and the selection does not reload a
            // channel; reattached at the end.
            this.cmbGaphInfo.SelectedIndexChanged -= new System.EventHandler(this.cmbGaphInfo_SelectedIndexChanged);
            this.cmbGaphInfo.DisplayMember = "Key";
            this.cmbGaphInfo.ValueMember = "Value";
            this.cmbGaphInfo.DataSource = lsGraphName;
            // In main mode the combo stays usable.
            if (mode == CM.MODE_MAIN)
            {
                if (chcontext != null)
                    this.cmbGaphInfo.SelectedValue = chcontext;
                else if (this.cmbGaphInfo.Items.Count < tmp || tmp < 0 || this.cmbGaphInfo.Items.Count == tmp) this.cmbGaphInfo.SelectedIndex = 0;
                else this.cmbGaphInfo.SelectedIndex = tmp;
            }
            else
            {
                // Other modes fix the combo to the given channel and hide it.
                this.cmbGaphInfo.SelectedValue = chcontext;
                this.cmbGaphInfo.Enabled = false;
                this.cmbGaphInfo.Visible = false;
            }
            this.cmbGaphInfo.SelectedIndexChanged += new System.EventHandler(this.cmbGaphInfo_SelectedIndexChanged);
        }

        /// <summary>
        /// Change Enabl
        /// </summary>
        /// <param name="enable"></param>
        private void ChangeEnable(bool enable)
        {
            // Disabling the user control also disables every child control.
            this.Enabled = enable;
        }

        /// <summary>
        /// Make a Line
        /// </summary>
        public void MakeLine()
        {
            MakeLine(false);
        }

        /// <summary>
        /// シリーズクリア
        /// </summary>
        /// <param name="dispose"></param>
        private void ClearSeries(bool dispose)
        {
            // Clearing is skipped when there are no series; the flag decides whether the removed
            // series are disposed.
            if (this.tChart1.Series.Count > 0)
                this.tChart1.Series.Clear(dispose);
        }

        /// <summary>
        /// グラフを作る前に予め積算とが計算してるかチェツクする時間解析計算のための様浸透器かの
        /// </summary>
        /// <param name="ctxt"></param>
        public void PreMakeLine(ChannelContext ctxt)
        {
            // Only for FFT analysis: the selection is replaced by the FFT-frame range that
            // GetFFTFrameRange derives from the mode's current range.
            if (ctxt.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                ctxt.Parameter.MonitorSelectRange = ctxt.Parameter.GetFFTFrameRange(this.LocalSelectRange);
                // The same frame range becomes the time-graph calculation range, then it is pushed
                // to the other graphs.
                ctxt.Parameter.TimeGraphCalcRange = ctxt.Parameter.MonitorSelectRange;
                VenusSynchro.Instance.SyncMonitorSelectRange(this, ctxt.Parameter.MonitorSelectRange.Start, ctxt.Parameter.MonitorSelectRange.End);
            }
        }

        /// <summary>
        /// グラフを作る前に予め積算とが計算してるかチェツクする時間解析計算のための様浸透器かの
        /// </summary>
        /// <param name="ctxt"></param>
        public void PreMakeLineGv(ChannelContext ctxt)
        {
            // Same as PreMakeLine, but keyed on the Gv analysis settings.
            if (ctxt.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                ctxt.Parameter.MonitorSelectRange = ctxt.Parameter.GetFFTFrameRange(this.LocalSelectRange);
                ctxt.Parameter.TimeGraphCalcRange = ctxt.Parameter.MonitorSelectRange;
                VenusSynchro.Instance.SyncMonitorSelectRange(this, ctxt.Parameter.MonitorSelectRange.Start, ctxt.Parameter.MonitorSelectRange.End);
            }
        }

        /// <summary>
        /// グラフを作る
        /// </summary>
        /// <param name="isReload">TrackBarを使いReloadしたか</param>
        public void MakeLine(bool isReload)
        {
            // Rebuilds the chart from the loaded monitor data over MonitorDisplayRange. It creates
            // the band on first use, then restores the selection, or clears it in calibration
            // mode.
            var japanease = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
            // This is the point where the control becomes usable.
            this.ChangeEnable(true);
            var chcontext = ChContext;
            // Painting shows a snapshot while the series, axes and band are rebuilt, and normal
            // painting resumes when the block ends.
            using (new SuspendPaint(tChart1))
            {
                // The display range already holds tick values; wrapping them in DateTime gives the
                // values passed to the label builder.
                DateTime dispstart = new DateTime(this.ChContext.Parameter.MonitorDisplayRange.Start);
                DateTime dispend = new DateTime(this.ChContext.Parameter.MonitorDisplayRange.End);

                Int64 startValue = dispstart.Ticks;
                Int64 lastValue = dispend.Ticks;
                double MinVal, MaxVal, MojiTmp;
                // Both Min and Max throw if the monitor data is empty.
                MinVal = chcontext.Monitor.Data.AsParallel().Min(X => X.Y);
                MaxVal = chcontext.Monitor.Data.AsParallel().Max(X => X.Y);
                // Pads the Y axis by 10% of the data span on each side. For example, data from -2
                // to 8 gives a pad of 1 and an axis of -3..9; flat data gets no pad.
                MojiTmp = (MaxVal - MinVal) / 10;
                // Old series are removed and disposed before the new line is added.
                ClearSeries(true);
                graphBase.GraphAxesXForMonitor(tChart1, startValue, lastValue, "");
                // The Gv-analysis flag is passed to the Y axis setup.
                graphBase.GraphAxesY(tChart1, MinVal - MojiTmp, MaxVal + MojiTmp, "", null, this.ChContext.Parameter.GvAnalysis.IsEnabled);
                
                graphBase.AddLine(tChart1, chcontext.Monitor.Data, System.Drawing.Color.SeaGreen);


                // Created once; DeleteLine clears the tools and nulls the band so the next draw
                // rebuilds it with fresh handlers.
                if (ControlColorBand == null)
                {
                    ControlColorBand = graphBase.ColorBandAdd(tChart1, Color.LightPink);
                    // A blue brush with alpha 30 makes the band translucent over the waveform.
                    ControlColorBand.Brush.Color = System.Drawing.Color.FromArgb(30, Color.Blue);

                    ControlColorBand.Active = true;
                    this.tChart1.Tools.Add(ControlColorBand);

                    //ColorBand　Line
                    ControlColorBand.StartLine.DragLine += new System.EventHandler(StartLine_DragLine);
                    // The drag handlers set the drag flag; the end-drag handlers apply the new
                    // edge through ColorBandDragEnd.
                    ControlColorBand.StartLine.EndDragLine += new Steema.TeeChart.Tools.ColorLineToolOnDragEventHandler(StartLine_EndDragLine);
                    ControlColorBand.EndLine.DragLine += new System.EventHandler(EndLine_DragLine);
                    ControlColorBand.EndLine.EndDragLine += new Steema.TeeChart.Tools.ColorLineToolOnDragEventHandler(EndLine_EndDragLine);
                }
                // Formats are refreshed before SetRangeTime writes values into the boxes.
                this.UpdateTimeFormat();
                // Outside calibration the band is restored from the stored selection; calibration
                // starts with an empty 0..0 band.
                if (this.m_Mode != CM.MODE_CARIBLATION)
                {
                    ControlColorBand.Start = this.LocalSelectRange.Start;
                    ControlColorBand.End = this.LocalSelectRange.End;
                    // In main mode SetMonitorSelectRange also pushes the range to other graphs
                    // when it changed.
                    this.SetMonitorSelectRange();   //これがなければ上のここがなければ上のStart,Endを設定してもやるだけ無駄
                    SetRangeTime(this.LocalSelectRange.Start, this.LocalSelectRange.End);
                }
                else
                {
                    ControlColorBand.Start = 0;
                    ControlColorBand.End = 0;
                }

                // Bottom labels are built from the base time and the display range.
                graphBase.BottomDataTimeLabelCreate(this.tChart1, chcontext.Parameter.BaseTime, dispstart, dispend, true);
                // Left-axis labels are hidden.
                this.tChart1.Axes.Left.Labels.Style = AxisLabelStyle.None;
            }
        }

        /// <summary>
        /// Update Time Format
        /// </summary>
        public void UpdateTimeFormat()
        {
            // App settings store the separator and date styles as integers, which are cast to the
            // box enums.
            this.mdtxtStart.SeparatorType = this.mdtxtEnd.SeparatorType = (SeparatorType)VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal;
            this.mdtxtStart.DisplayType = this.mdtxtEnd.DisplayType = (DateFormatType)VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate;
            // A time format setting of 1 selects absolute display in both boxes.
            var abs = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1;
            this.mdtxtStart.IsAbsoluteFormat = this.mdtxtEnd.IsAbsoluteFormat = abs;
        }


        /// <summary>
        /// Delete Line
        /// </summary>
        public void DeleteLine()
        {
            // Removing all tools removes the band and any marker cursors from the chart.
            tChart1.Series.Clear();
            tChart1.Tools.Clear();
            tChart1.Axes.Bottom.Labels.Items.Clear();
            // Nulling the band makes the next MakeLine create it again.
            ControlColorBand = null;

            // The data source must be cleared before Items.Clear, which throws while the combo is
            // data-bound.
            this.cmbGaphInfo.DataSource = null;
            this.cmbGaphInfo.Items.Clear();
            this.ChContext = null;
            this.mdtxtStart.ClearValue();
            this.mdtxtEnd.ClearValue();
            this.mdtxtStart.Enabled = this.mdtxtEnd.Enabled = false;
            // The control stays disabled until the next MakeLine.
            ChangeEnable(false);
        }


        //ColorBandDrag中か
        bool m_isClorBandDrag = false;
        /// <summary>
        /// Reset on mouse up and tested on mouse down to ignore presses.
        /// </summary>
        bool m_isClorBandSelect = false;

        //CbandLine Draging
        void EndLine_DragLine(object sender, EventArgs e)
        {
            // Marks an end-line drag so ColorBandDragEnd handles its release.
            m_isClorBandDrag = true;
        }

        /// <summary>
        /// Marks a start-line drag for the same reason.
        /// </summary>
        void StartLine_DragLine(object sender, EventArgs e)
        {
            m_isClorBandDrag = true;
        }

        /// <summary>
        /// The flag tells ColorBandDragEnd which edge was released.
        /// </summary>
        void StartLine_EndDragLine(object sender)
        {
            ColorBandDragEnd(true);
        }

        void EndLine_EndDragLine(object sender)
        {
            ColorBandDragEnd(false);
        }

        /// <summary>
        /// Runs when a band edge line is released. If the pointer left the plot to the left or
        /// right, that edge snaps to the display range end on that side. The band is then
        /// normalized, validated, published if changed, stored and shown.
        /// </summary>
        private void ColorBandDragEnd(bool isStartLine)
        {
            // Does nothing unless a drag was flagged.
            if (!m_isClorBandDrag) return;
            // The axis end is converted to screen X because Cursor.Position is in screen
            // coordinates.
            int leftPos = tChart1.Axes.Bottom.CalcPosValue(tChart1.Axes.Bottom.Minimum);
            leftPos = tChart1.PointToScreen(new System.Drawing.Point(leftPos, 0)).X;        //マウスと画面の相対位置で補正計算したい
            // For example, with the left axis end at screen x 250 and the mouse at 240, disLeft is
            // -10 and the edge snaps to the display start.
            double disLeft = System.Windows.Forms.Cursor.Position.X - leftPos;
            if (disLeft <= 0)
            {
                if (isStartLine)
                    ControlColorBand.Start = this.ChContext.Parameter.MonitorDisplayRange.Start;
                else
                    ControlColorBand.End = this.ChContext.Parameter.MonitorDisplayRange.Start;
            }
            int rightPos = tChart1.Axes.Bottom.CalcPosValue(tChart1.Axes.Bottom.Maximum);
            rightPos = tChart1.PointToScreen(new System.Drawing.Point(rightPos, 0)).X;
            double disRight = System.Windows.Forms.Cursor.Position.X - rightPos;
            if (disRight >= 0)
            {
                if (isStartLine)
                    ControlColorBand.Start = this.ChContext.Parameter.MonitorDisplayRange.End;
                else
                    ControlColorBand.End = this.ChContext.Parameter.MonitorDisplayRange.End;
            }

            // The drag flag is cleared before AjustColorBand, so clamping moves only the edge that
            // overflowed instead of keeping the width.
            this.mPosCurrent = 0;
            m_isClorBandDrag = false;
            AjustColorBand(true);

            // On failure the checker has already shown a warning and may have restored the band.
            if (!IsMoveSelectionRange((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End)) return;
            // Listeners are told only when the band differs from the stored selection.
            if ((Int64)ControlColorBand.Start != this.LocalSelectRange.Start || (Int64)ControlColorBand.End != this.LocalSelectRange.End)
            {
                OnChangeSelectRange((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
            }
            SetMonitorSelectRange();
            SetRangeTime((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
        }

        /// <summary>
        /// Set Calibration Yaxis
        /// </summary>
        /// <param name="val"></param>
        /// <param name="lable"></param>
        public void SetCalibrationYaxis(double val, string lable)
        {
        }

        /// <summary>
        /// trackBarのバーの位置が変更されたとき（コード内で変更されたときも含む）
        /// </summary>
        private void ultraTrackBar1_ValueChanged(object sender, EventArgs e)
        {
            // Zoom handler. Trackbar 0 shows the whole channel; higher values shrink the window
            // toward the shortest span allowed by GetLeastPointsSeconds, starting at the band
            // start.
            Int64 ChStartPoint = VenusSynchro.Instance.GetIRangeStartToRelative(this.ChContext.Parameter);
            Int64 ChEndPoint = VenusSynchro.Instance.GetIRangeEndToRelative(this.ChContext.Parameter);
            DateTime MojiStart = new DateTime(ChStartPoint);
            DateTime MojiEnd = new DateTime(ChEndPoint);
            // Stops when the channel spans at most one tick.
            if ((MojiEnd - MojiStart).TotalSeconds * 10000000 <= 1) return;
            DateTime min = MojiStart, max = MojiEnd, minVal, maxVal;
            if (ultraTrackBar1.Value != ultraTrackBar1.MinValue)
            {
                TimeSpan tspan = MojiEnd - MojiStart;
                // Width is full * (least / full)^(value / 100). For example, a 100 s channel with
                // a 1 s least span at value 50 gives a 10 s window.
                double minMaxRangeSec = tspan.TotalSeconds * Math.Pow(CommonFunction.GetInstance().GetLeastPointsSeconds(ChContext) / tspan.TotalSeconds, (((double)1.0 * ultraTrackBar1.Value) / 100.0));

                // The window begins at the band start.
                min = new DateTime((long)ControlColorBand.Start);
                max = min.AddTicks((Int64)(minMaxRangeSec * 10000000));
                minVal = new DateTime(ChEndPoint);
                // Here minVal holds the channel end and maxVal the channel start; a window that
                // runs past the end is shifted left by the overflow.
                if (minVal < max)
                {
                    tspan = max - minVal;
                    maxVal = new DateTime(ChStartPoint);
                    if (min.Ticks - tspan.TotalSeconds * 10000000 >= maxVal.Ticks)
                    {
                        // For example, channel 0..100 s, band start 95 s and width 10 s give
                        // 95..105; the 5 s overflow moves the start to 90 s and the end to 100 s.
                        min = min.AddSeconds(-1 * tspan.TotalSeconds);
                    }
                    else
                    {
                        // If shifting would pass the channel start, the window starts at the
                        // channel start instead.
                        min = maxVal;
                    }
                    max = minVal;
                }
            }

            // The band is saved because redrawing resets it in calibration mode.
            SelectRange sr = new SelectRange((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
            ChangeMonitorRange(min, max);
            // MakeLine sets a calibration band to 0..0, so the saved edges are put back.
            if (this.m_Mode == CM.MODE_CARIBLATION)
            {
                ControlColorBand.Start = sr.Start;
                ControlColorBand.End = sr.End;
            }
        }

        /// <summary>
        /// Sets the axis and labels, records the new display range, reloads the channel's monitor
        /// data and redraws.
        /// </summary>
        private void ChangeMonitorRange(DateTime dtStart, DateTime dtEnd)
        {
            Int64 startValue = dtStart.Ticks;
            Int64 lastValue = dtEnd.Ticks;
            graphBase.GraphAxesXForMonitor(tChart1, startValue, lastValue, "");
            graphBase.BottomDataTimeLabelCreate(tChart1, this.ChContext.Parameter.BaseTime, dtStart, dtEnd, true);
            // Must be stored before MakeLine, which reads MonitorDisplayRange for its axis and
            // labels.
            this.ChContext.Parameter.MonitorDisplayRange = new SelectRange(dtStart.Ticks, dtEnd.Ticks);
            ChannelContext chcontext = ChContext;
            // Reads and computes synchronously, so MakeLine below sees the new data.
            DataContextController.ReadAndCalcMonitorSync(chcontext);
            MakeLine();
        }
        /// <summary>
        /// Applies a mouse selection or band drag. Edges kept in view are clamped, then the range
        /// is validated, shown and published.
        /// </summary>
        private void ProcChangeSelectRange()
        {
            AjustColorBand(true);
            if (!IsMoveSelectionRange((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End)) return;
            SetRangeTime((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
            OnChangeSelectRange((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
        }

        /// <summary>
        /// 画像の選択位置へ移動する前にチェックする
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool IsMoveSelectionRange(Int64 s, Int64 e)
        {
            // Checks a proposed band and returns whether it may be kept. In main mode a failure
            // warns and resets the band and boxes to the stored selection; a pass saves a project
            // backup.
            var japanease = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
            var ret = true;
            // The first test uses CommonFunction.Is100MilliSecondsIncludeRange; its failure
            // rejects only in main mode.
            if (!CommonFunction.GetInstance().Is100MilliSecondsIncludeRange(this.ChContext, this.ChContext.Parameter.ToCalcParameter(this.ChContext.Project), s, e))
            {
                if (this.m_Mode != CM.MODE_CARIBLATION && this.m_Mode != CM.MODE_ANALYSIS)
                {
                    ret = false;
                    MessageBox.Show(this, m_xml.GetXMLString("MESSAGE_TEXT_TOO_SHORT_MONITORSELECT", japanease), m_xml.GetXMLString("MESSAGE_TITLE_COMMON", japanease), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ControlColorBand.Start = LocalSelectRange.Start;
                    ControlColorBand.End = LocalSelectRange.End;
                    SetRangeTime(LocalSelectRange.Start, LocalSelectRange.End);
                    if (!this.IsDisableSync && this.m_Mode == CM.MODE_ANALYSIS)
                        VenusSynchro.Instance.SyncMonitorSelectRangeForAnalyze(this, (Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
                    // Returns at once, so no backup is taken and the second test is skipped.
                    return ret;
                }
            }

            // The second test is skipped in analysis mode, and the calibration flag is passed to
            // it.
            if (!CommonFunction.GetInstance().IsPointInRange(ChContext, this.ChContext.Parameter.ToCalcParameter(this.ChContext.Project), s, e, false, true, this.IsCalibRange) && this.m_Mode != CM.MODE_ANALYSIS)
            {
                ret = false;
                var xml = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
                // Calibration and monitor selections get different warning texts.
                string str = (this.m_Mode == CM.MODE_CARIBLATION) ? m_xml.GetXMLString("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_CALIBRATIONSELECT", xml) : m_xml.GetXMLString("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", xml);
                MessageBox.Show(this, str, m_xml.GetXMLString("MESSAGE_TITLE_COMMON", xml), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The band and boxes go back to the stored selection for this mode.
                ControlColorBand.Start = LocalSelectRange.Start;
                ControlColorBand.End = LocalSelectRange.End;
                SetRangeTime(LocalSelectRange.Start, LocalSelectRange.End);
                if (!this.IsDisableSync && this.m_Mode == CM.MODE_ANALYSIS)
                    VenusSynchro.Instance.SyncMonitorSelectRangeForAnalyze(this, (Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
            }
            // A backup is taken only when both tests pass, including for text-box edits.
            if (ret)
            {
                //Backup
                VenusCommon.Core.Instance.Project.BackUp();
            }

            return ret;
        }

        private bool IsOnChart(System.Windows.Forms.MouseEventArgs e)
        {
            // Converts the mouse pixel to axis values; the point counts as on the chart only
            // inside both axis ranges, ends included.
            var posX = tChart1.Axes.Bottom.CalcPosPoint(e.X);
            var posY = tChart1.Axes.Left.CalcPosPoint(e.Y);
            if (posX < tChart1.Axes.Bottom.Minimum) return false;
            if (tChart1.Axes.Bottom.Maximum < posX) return false;
            if (posY < tChart1.Axes.Left.Minimum) return false;
            if (tChart1.Axes.Left.Maximum < posY) return false;
            return true;
        }

        private void tChart1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Ignores releases with no tracked press, such as presses off the plot or over a
            // VSplit cursor.
            if (clickedPoint == Point.Empty) return;
            // A release at the same X as the press leaves the band as it was.
            if (this.clickedPoint.X != e.X) ProcChangeSelectRange();
            m_isClorBandDrag = false;
            m_isClorBandSelect = false;
            this.clickedPoint = Point.Empty;
            mPosCurrent = 0;
            // Clears the drag state and repaints.
            this.Refresh();
        }

        private void tChart1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Nothing to select before the first MakeLine.
            if (ControlColorBand == null) return;
            if (m_isClorBandSelect) return;
            // Over a VSplit cursor the press belongs to the edge-line drag; only the screen X is
            // kept, and clickedPoint is not set.
            if (tChart1.Cursor == System.Windows.Forms.Cursors.VSplit)
            {
                mPosCurrent = System.Windows.Forms.Cursor.Position.X;
                return;
            }
            // Presses outside the axis ranges start nothing.
            if (!IsOnChart(e)) return;
            var posX = tChart1.Axes.Bottom.CalcPosPoint(e.X);
            var end = ControlColorBand.End;
            var start = ControlColorBand.Start;
            // A press inside the band starts a body drag from this axis value; a press outside
            // starts a new selection at the press point.
            if (posX >= start && posX <= end)
            {
                this.mPosCurrent = posX;
                this.m_isClorBandDrag = true;
            }
            // Recorded for drag-threshold checks and as the anchor of a new selection.
            this.clickedPoint = new System.Drawing.Point(e.X, e.Y);
        }

        private void tChart1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only left-button moves over the plot area are handled.
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            if (!IsOnChart(e)) return;
            // Changes the band only after the pointer leaves the system drag rectangle around the
            // press.
            if (IsDraged(e))
            {
                //カラーバンドのドラッグ
                double posX = tChart1.Axes.Bottom.CalcPosPoint(e.X);
                // New selection: the start stays at the press point and the end follows the
                // pointer.
                if (!this.m_isClorBandDrag)
                {
                    ControlColorBand.Start = tChart1.Axes.Bottom.CalcPosPoint(this.clickedPoint.X);
                    // The end is not set while the pointer is still at the start, which avoids a
                    // zero-width band.
                    if (posX != ControlColorBand.Start) ControlColorBand.End = posX;
                }
                else
                {
                    // For example, mPosCurrent 5,000,000 and pointer 5,600,000 give a diff of
                    // 600,000, so both edges move right by that and the width stays the same.
                    double diff = posX - this.mPosCurrent;
                    // Moves smaller than one tick are held back until they add up to at least one.
                    if (Math.Abs(diff) >= 1.0)
                    {
                        ControlColorBand.Start += diff;
                        ControlColorBand.End += diff;
                        this.mPosCurrent = posX;
                    }
                }

                // Keeps the band inside the channel; while dragging, the width is preserved.
                AjustColorBand(true);
            }
            // In main mode other graphs follow live during the move unless sync is disabled.
            if ((!this.IsDisableSync) && this.m_Mode == CM.MODE_MAIN)
                VenusSynchro.Instance.SyncMonitorSelectRangeForAnalyze(this, (Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);

            tChart1.Refresh();
            // Boxes show the current band and lose any pending red edits.
            SetRangeTime((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
        }


        /// <summary>
        /// colorBandを左に移動ボタンのクリック
        /// </summary>
        private void btnLeft_Click(object sender, EventArgs e)
        {
            // A zero-width band is not moved; otherwise the band moves left by its own width.
            double band = this.ControlColorBand.End - this.ControlColorBand.Start;
            if (band == 0) return;
            // For example, a band of 20..30 s moves by -10 s to 10..20 s.
            MoveColorBand((long)(this.ControlColorBand.Start - this.ControlColorBand.End));
        }

        /// <summary>
        /// ColorBandを右に移動
        /// </summary>
        private void btnRiht_Click(object sender, EventArgs e)
        {
            // Moves right by one band width; a zero-width band stays put.
            double band = this.ControlColorBand.End - this.ControlColorBand.Start;
            if (band == 0) return;
            MoveColorBand((long)(this.ControlColorBand.End - this.ControlColorBand.Start));
        }

        /// <summary>
        /// 文字列をグラフに反映
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Applies the typed times to the band; the box handlers already validated them when
            // they were entered.
            var chstarttime = this.ChContext.Parameter.BaseTime;
            DateTime dt = this.mdtxtStart.Value;
            Int64 Tspan = dt.Ticks - chstarttime.Ticks;
            Int64 tspan = this.mdtxtEnd.Value.Ticks - chstarttime.Ticks;
            ControlColorBand.Start = Tspan;
            ControlColorBand.End = tspan;
            // Clamps to the channel range without display hang-over handling.
            AjustColorBand(false);
            if (this.m_Mode == CM.MODE_MAIN)
            {
                // In main mode the event is posted with BeginInvoke, so it runs after this handler
                // has finished, including SetRangeTime.
                Action evUpdate = delegate()
                {
                    OnChangeSelectRange((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
                };
                this.BeginInvoke(evUpdate);
            }
            // Writes the band back into the boxes, which clears the red state and cursors and
            // disables Update.
            SetRangeTime((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
        }

        /// <summary>
        /// カラーバンドの移動
        /// </summary>
        /// <param name="MoveSize">左:- 右 +</param>
        private void MoveColorBand(Int64 MoveSize)
        {
            //移動前の選択領域
            double tmpstart = ControlColorBand.Start;
            // Pre-move edges, restored if the move is rejected.
            double tmpend = ControlColorBand.End;

            bool isLeft;

            //始終点移動
            Int64 ChStartPoint = VenusSynchro.Instance.GetIRangeStartToRelative(this.ChContext.Parameter);
            // The band may not leave this channel range.
            Int64 ChEndPoint = VenusSynchro.Instance.GetIRangeEndToRelative(this.ChContext.Parameter);

            if (MoveSize < 0)
            {
                // Left move: the start is shifted and clamped, then the end is set to keep the
                // width. For example, with channel start 0, a 5..15 s band moved by -10 s becomes
                // 0..10 s.
                ControlColorBand.Start = ControlColorBand.Start + MoveSize;
                if (ChStartPoint > ControlColorBand.Start)
                    ControlColorBand.Start = ChStartPoint;
                ControlColorBand.End = ControlColorBand.Start + Math.Abs(MoveSize);
                isLeft = true;
            }
            else
            {
                // Right move: the end is shifted and clamped, then the start is placed one width
                // before it.
                ControlColorBand.End = ControlColorBand.End + MoveSize;
                if (ChEndPoint < ControlColorBand.End)
                    ControlColorBand.End = ChEndPoint;
                ControlColorBand.Start = ControlColorBand.End - Math.Abs(MoveSize);
                isLeft = false;
            }

            // Only a valid band is shown and published.
            if (IsMoveSelectionRange((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End))
            {
                SetRangeTime((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);

                if (this.m_Mode == CM.MODE_MAIN)
                {
                    // Main mode publishes only an actual change, stores it, then scrolls the view
                    // so the moved edge is visible.
                    if ((Int64)ControlColorBand.Start != this.LocalSelectRange.Start || (Int64)ControlColorBand.End != this.LocalSelectRange.End)
                    {
                        OnChangeSelectRange((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
                        SetMonitorSelectRange();
                        AjustDispRange(isLeft);

                    }
                }
                else if (this.m_Mode != CM.MODE_MAIN)
                {

                    // Other modes always publish the moved band.
                    OnChangeSelectRange((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
                }
            }
            else
            {
                // A rejected move puts the band back to its edges from before the move.
                ControlColorBand.Start = tmpstart;
                ControlColorBand.End = tmpend;
            }
        }

        /// <summary>
        /// Monitor選択領域の最小値セット
        /// </summary>
        public void SetMonitorSelectRange()
        {
            // Stores the band, truncated to whole ticks, only when SelectRange's != reports a
            // difference. In main mode the new range is also pushed to the other graphs.
            var selectRange = new SelectRange((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
            if (this.LocalSelectRange != selectRange)
            {
                this.LocalSelectRange = selectRange;
                if (this.m_Mode == CM.MODE_MAIN)
                {
                    VenusSynchro.Instance.SyncMonitorSelectRange(this, this.LocalSelectRange.Start, this.LocalSelectRange.End);
                    return;
                }
            }
        }

        public void SetMonitorSelectRange(long start, long end)
        {
            // Stores the range directly, with no comparison and no sync.
            this.LocalSelectRange = new SelectRange(start, end);
        }
        /// <summary>
        /// ColorBand位置調整
        /// </summary>
        private void AjustColorBand(bool isDisplayHangOver)
        {
            //ひっくり返ってたら補正
            if (ControlColorBand.Start > ControlColorBand.End)
            {
                double tmp = ControlColorBand.Start;
                ControlColorBand.Start = ControlColorBand.End;
                ControlColorBand.End = tmp;
            }

            //小数を整数に
            double start = ControlColorBand.Start = Math.Floor(ControlColorBand.Start);
            // Edges become whole ticks; the width is measured before any clamping.
            double end = ControlColorBand.End = Math.Floor(ControlColorBand.End);
            double rangeLength = end - start;

            Int64 ChStartPoint = VenusSynchro.Instance.GetIRangeStartToRelative(this.ChContext.Parameter);
            Int64 ChEndPoint = VenusSynchro.Instance.GetIRangeEndToRelative(this.ChContext.Parameter);

            //選択値が範囲以下なら補正
            if (start < ChStartPoint) ControlColorBand.Start = ChStartPoint;
            // Clamps both edges to the channel range.
            if (end > ChEndPoint) ControlColorBand.End = ChEndPoint;

            //値を取得
            Int64 startValue = ChStartPoint;
            Int64 endValue = ChEndPoint;

            // When hang-over handling is requested, a band dragged past a channel end is pushed
            // back inside. While the drag flag is set it keeps its width: with channel 0..100, a
            // dragged 90..110 band becomes 80..100, and without the flag it becomes 90..100.
            if (isDisplayHangOver)
            {
                //はみ出ようとしているのを表示エリアに戻す
                if (startValue > start)
                {
                    ControlColorBand.Start = startValue;
                    if (m_isClorBandDrag)
                        ControlColorBand.End = startValue + rangeLength;
                }

                if (endValue < end)
                {
                    ControlColorBand.End = endValue;
                    if (m_isClorBandDrag)
                        ControlColorBand.Start = endValue - rangeLength;
                }
            }
        }

        /// <summary>
        /// 表示範囲をずらす
        /// </summary>
        /// <param name="isLeft">左ずれならTrue,右ならFalse</param>
        private void AjustDispRange(bool isLeft)
        {
            // Scrolls the display to keep the moved edge visible and keeps the current display
            // width.
            if (isLeft)
            {
                if (!(tChart1.Axes.Bottom.Minimum <= ControlColorBand.Start && ControlColorBand.Start <= tChart1.Axes.Bottom.Maximum))
                {
                    // Max - (Min - Start) is Start plus the width, so a view of 100..200 with the
                    // band start at 80 becomes 80..180.
                    Int64 rsSize = (Int64)(tChart1.Axes.Bottom.Maximum - (tChart1.Axes.Bottom.Minimum - ControlColorBand.Start));
                    ChangeMonitorRange(new DateTime((Int64)ControlColorBand.Start), new DateTime(rsSize));
                }
            }
            else
            {
                if (!(tChart1.Axes.Bottom.Minimum <= ControlColorBand.End && ControlColorBand.End <= tChart1.Axes.Bottom.Maximum))
                {
                    // Min + (End - Max) is End minus the width, so a view of 100..200 with the
                    // band end at 230 becomes 130..230.
                    Int64 rsSize = (Int64)(tChart1.Axes.Bottom.Minimum + (ControlColorBand.End - tChart1.Axes.Bottom.Maximum));
                    ChangeMonitorRange(new DateTime(rsSize), new DateTime((Int64)ControlColorBand.End));
                }
            }
        }

        public void ResetZoom()
        {
            // Runs ultraTrackBar1_ValueChanged when the value was not already 0, redrawing with
            // that zoom.
            this.ultraTrackBar1.Value = 0;
        }


        /// <summary>
        /// True while ChangeActiveTimeGraph changes the selection, which stops the handler from
        /// raising ChangeSelectionGraph.
        /// </summary>
        bool m_EventUpdate = false;
        private void cmbGaphInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fires when the bound list changes or the user picks a channel; with nothing selected
            // there is nothing to load.
            if (cmbGaphInfo.SelectedItem == null) return;
            // The chosen channel's display range is reset to its full range; a reload is needed
            // only if that changes it, otherwise the graph is just redrawn.
            SetChannelContext(cmbGaphInfo.SelectedValue as ChannelContext);
            var currentSelectRange = this.ChContext.Parameter.MonitorDisplayRange;
            // A copy of the old display range, taken before it is replaced, for the comparison
            // below.
            var prevSelectRange = new SelectRange(currentSelectRange.Start, this.ChContext.Parameter.MonitorDisplayRange.End);
            // Resetting runs the zoom handler if the value was not already 0.
            this.ultraTrackBar1.Value = 0;
            var chstart = VenusSynchro.Instance.GetIRangeStartToRelative(this.ChContext.Parameter);
            var chend = VenusSynchro.Instance.GetIRangeEndToRelative(this.ChContext.Parameter);
            this.ChContext.Parameter.MonitorDisplayRange = new SelectRange(chstart, chend);
            // Records this channel as the active panel in the shared settings.
            VenusCommon.Controllers.VenusSettingData.GetInstance().activePanel = this.ChContext;
            if (prevSelectRange != this.ChContext.Parameter.MonitorDisplayRange)
            {
                // An unloaded channel is not read here and is not redrawn.
                if (this.ChContext.IsLoaded)
                {
                    VenusCore.Gears.Calc.Interface.ICalcParameter pfp = this.ChContext.Parameter.ToCalcParameter(this.ChContext.Project);
                    // Reads and computes asynchronously, then redraws through the callback.
                    DataContextController.ReadAndCalcMonitor(this.ChContext, pfp, (c) => this.MakeLine(), true);
                }
            }
            else
                MakeLine();

            // Listeners hear only about switches made in this combo.
            if (!m_EventUpdate)
                this.OnChangeSelectionGraph();
            m_EventUpdate = false;
        }

        private bool IsDraged(System.Windows.Forms.MouseEventArgs e)
        {
            if (clickedPoint == Point.Empty) return false;
            // The rectangle is centered on the press point. For example, with a 4x4 DragSize and a
            // press at (100,50) it covers 98..101 by 48..51, so a move to (103,50) counts as a
            // drag.
            Rectangle dragLimit = new Rectangle(clickedPoint.X - System.Windows.Forms.SystemInformation.DragSize.Width / 2
                                               , clickedPoint.Y - System.Windows.Forms.SystemInformation.DragSize.Height / 2
                                               , System.Windows.Forms.SystemInformation.DragSize.Width
                                               , System.Windows.Forms.SystemInformation.DragSize.Height);
            if (!dragLimit.Contains(e.X, e.Y)) return true;
            else return false;
        }

        /// <summary>
        /// グラフの表示範囲が変更されるメソッド
        /// </summary>
        public void OnChangeSelectRange(Int64 start, Int64 end)
        {
            // Without subscribers nothing is stored or raised.
            if (this.ChangeSelectRange == null) return;

            //LocalSelectRangeでタグ確認してるためPCのモニタ設定が残った
            if (this.m_Mode == CM.MODE_MAIN && this.m_isClorBandDrag)
                if ((Int64)ControlColorBand.Start != this.LocalSelectRange.Start || (Int64)ControlColorBand.End != this.LocalSelectRange.End)
                {
                    // During a main-mode drag the range is stored and raised only if the band
                    // differs from the stored selection.
                    this.SetMonitorSelectRange();
                    this.ChangeSelectRange(this, new ChangeSelectRangeEventArgs(start, end));
                    return;
                }
            if (this.m_Mode == CM.MODE_MAIN && !this.m_isClorBandDrag)
            {
                // Outside a drag, main mode always stores and raises.
                this.SetMonitorSelectRange();
                this.ChangeSelectRange(this, new ChangeSelectRangeEventArgs(start, end));
                return;
            }
            if (this.m_Mode != CM.MODE_MAIN)
            {
                this.SetMonitorSelectRange();
                // Other modes always store and raise; the event carries the given values, while
                // the stored range comes from the band.
                this.ChangeSelectRange(this, new ChangeSelectRangeEventArgs(start, end));
            }
        }
        /// <summary>
        /// ChangeSelectionGraph Event
        /// </summary>
        public void OnChangeSelectionGraph()
        {
            // Raised only when a handler is attached.
            if (this.ChangeSelectionGraph != null)
                this.ChangeSelectionGraph();
        }

        /// <summary>
        /// 選択領域をクリアする
        /// </summary>
        public void ClearSelection()
        {
            // Zeroes the band if it exists, empties the boxes and publishes 0..0, which is also
            // stored if a handler is attached.
            if (ControlColorBand != null) ControlColorBand.Start = 0;
            if (ControlColorBand != null) ControlColorBand.End = 0;
            this.mdtxtStart.ClearValue();
            this.mdtxtEnd.ClearValue();
            OnChangeSelectRange(0, 0);
            // The boxes stay disabled until SetRangeTime enables them again.
            this.mdtxtStart.Enabled = this.mdtxtEnd.Enabled = false;
        }

        /// <summary>
        /// カラーバンドの座標をセットする。
        /// </summary>
        /// <param name="start">開始Tick単位</param>
        /// <param name="end">終了Tick単位</param>
        public void SetRange(Int64 start, Int64 end)
        {
            // Moves the band only, with no validation, storing or box update; before the first
            // MakeLine it does nothing.
            if (ControlColorBand == null)
                return;
            ControlColorBand.Start = start;
            ControlColorBand.End = end;
            tChart1.Refresh();
        }

        /// <summary>
        /// カラーバンドの座標を取得する。
        /// </summary>
        /// <param name="start">開始Tick単位</param>
        /// <param name="end">終了Tick単位</param>
        public void GetRange(ref Int64 start, ref Int64 end)
        {
            // Leaves the caller's values unchanged when there is no band; the double edges are
            // truncated to whole ticks.
            if (ControlColorBand == null)
                return;
            start = (Int64)ControlColorBand.Start;
            end = (Int64)ControlColorBand.End;
        }

        public void SetRangeTime(Int64 start, Int64 end)
        {
            // Turns base-relative ticks into times; for example, base 09:00:00 and start
            // 50,000,000 give 09:00:05.
            DateTime baseTime = this.ChContext.Parameter.BaseTime;
            DateTime st = baseTime.AddTicks(start);
            DateTime e = baseTime.AddTicks(end);
            // The boxes are enabled so the shown range can be edited.
            this.mdtxtStart.Enabled = this.mdtxtEnd.Enabled = true;
            this.mdtxtStart.Value = st;
            this.mdtxtEnd.Value = e;
            // Writing the band into the boxes ends any pending edit: black text, Update disabled
            // and the red cursors removed.
            this.btnUpdate.Enabled = false;
            this.mdtxtStart.ForeColor = Color.Black;
            this.mdtxtEnd.ForeColor = Color.Black;
            if (StartPositionCursor != null)
            {
                graphBase.RemoveTool(tChart1, this.StartPositionCursor);
                this.StartPositionCursor.Dispose();
                this.StartPositionCursor = null;
            }
            if (EndPositionCursor != null)
            {
                graphBase.RemoveTool(tChart1, this.EndPositionCursor);
                this.EndPositionCursor.Dispose();
                this.EndPositionCursor = null;
            }
        }

        /// <summary>
        /// 他のグラフの選択領域に同期する
        /// </summary>
        /// <param name="start">開始Tick単位</param>
        /// <param name="end">終了Tick単位</param>
        /// <param name="baseTime">同期元の基準時刻</param>
        public void SyncMonitorSelectRange(Int64 start, Int64 end, DateTime baseTime)
        {
            // The other graph's range is converted from its base time to this channel's base
            // before being applied.
            var range = VenusSynchro.Instance.GetAbsorbIRange(this.ChContext.Parameter.BaseTime, baseTime, start, end);
            ControlColorBand.Start = range.Start;
            ControlColorBand.End = range.End;
            // Clamps to this channel without display hang-over handling.
            AjustColorBand(false);
            // In main mode this pushes the range to the synchronizer again, but only when it
            // differs from the stored one.
            SetMonitorSelectRange();
            SetRangeTime((Int64)ControlColorBand.Start, (Int64)ControlColorBand.End);
        }

        /// <summary>
        /// 同期範囲に表示範囲を合わせる
        /// </summary>
        /// <param name="prmStartTicks">開始Tick</param>
        /// <param name="prmEndTicks">終了Tick</param>
        /// <param name="baseTime">同期元の基準時刻</param>
        /// <param name="isFirstSync">初回同期か</param>
        public void SyncIntersectionRange(Int64 prmStartTicks, Int64 prmEndTicks, DateTime baseTime, bool isFirstSync)
        {
            // Counts the channels that take part in sync.
            var syncCount = VenusCommon.Core.Instance.Project.ChContexts.Count(x => x.Parameter.IsSync);
            var range = VenusSynchro.Instance.GetConversionIRange(this.ChContext.Parameter.BaseTime, baseTime, prmStartTicks, prmEndTicks);
            Int64 start = range.Start;
            Int64 end = range.End;
            // If this channel is not synced, or fewer than two channels are, it shows its own
            // maximum range, converted to base-relative ticks.
            if (!this.ChContext.Parameter.IsSync || syncCount < 2)
            {
                start = this.ChContext.Parameter.MonitorMaximumRange.Start - this.ChContext.Parameter.BaseTime.Ticks;
                end = this.ChContext.Parameter.MonitorMaximumRange.End - this.ChContext.Parameter.BaseTime.Ticks;
            }
            // Redraws over the chosen range, then resets the zoom, which runs the trackbar handler
            // if the value was not 0.
            ChangeMonitorRange(new DateTime(start), new DateTime(end));
            this.ultraTrackBar1.Value = 0;
        }

        /// <summary>
        /// グラフ更新
        /// </summary>
        public void UpdateGraph()
        {
        }


        /// <summary>
        /// While alive, it replaces the control's painting with a snapshot taken at construction.
        /// Paint messages are caught by subclassing the window handle, and Dispose releases the
        /// handle so normal painting resumes.
        /// </summary>
        private class SuspendPaint : IDisposable
        {
            [DllImport("user32.dll", CharSet = CharSet.Ansi)]
            static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, string lParam);

            const int WM_PAINT = 15;
            const int WM_NCPAINT = 133;

            DelegateNativeWindow nativeWindow;
            Control ctrl;
            Bitmap bitmap;
            public SuspendPaint(Control ctrl)
            {
                this.ctrl = ctrl;
                // The snapshot is taken at the control's current size and drawn at 0,0.
                this.bitmap = new Bitmap(this.ctrl.Width, this.ctrl.Height);
                this.ctrl.DrawToBitmap(this.bitmap, this.ctrl.DisplayRectangle);

                nativeWindow = new DelegateNativeWindow(
                    new DelegateNativeWindow.DelegateWndProc(this.WndProc));
                // From here on this control's window messages pass through WndProc below.
                nativeWindow.AssignHandle(ctrl.Handle);
                // Shows the snapshot at once.
                Draw();
                return;
            }

            /// <summary>
            /// Returns false for paint and non-client paint messages, so they skip default handling
            /// and the snapshot is redrawn instead; all other messages pass through.
            /// </summary>
            private bool WndProc(ref System.Windows.Forms.Message msg)
            {
                bool changeMsg = false;
                switch (msg.Msg)
                {
                    case SuspendPaint.WM_PAINT:
                    case SuspendPaint.WM_NCPAINT:
                        this.Draw();
                        changeMsg = true;
                        break;
                }
                return !changeMsg;
            }
            private void Draw()
            {
                // Draws straight onto the window, outside the normal paint cycle.
                using (Graphics g = ctrl.CreateGraphics())
                {
                    g.DrawImage(this.bitmap, 0, 0);
                }
            }
            #region "IDisposable メンバ"

            public void Dispose()
            {
                // Releasing the handle restores the control's own message handling.
                nativeWindow.ReleaseHandle();
                this.nativeWindow = null;
                return;
            }

            #endregion
            /// <summary>
            /// NativeWindow派生クラス。
            /// </summary>
            private class DelegateNativeWindow : System.Windows.Forms.NativeWindow
            {
                /// <summary>
                /// DelegateWndProcデリゲート
                /// </summary>
                public delegate bool DelegateWndProc(ref System.Windows.Forms.Message m);

                /// <summary>
                /// メッセージを処理しないプロシージャを実装したデリゲート
                /// </summary>
                private DelegateWndProc proc;

                /// <summary>
                /// 指定した関数が実装されたオブジェクトを初期化する。
                /// </summary>
                /// <param name="proc">メッセージを処理しないならFalseを返す関数を実装したデリゲート</param>
                public DelegateNativeWindow(DelegateWndProc proc)
                {
                    // The callback decides for each message whether default handling runs.
                    this.proc = proc;
                }

                /// <summary>
                /// このオブジェクトに割り当てられているハンドルにメッセージを送る。
                /// </summary>
                /// <param name="m">メッセージを格納するreadonly型のMessageオブジェクト</param>
                protected override void WndProc(ref System.Windows.Forms.Message m)
                {
                    // True passes the message on to default handling; false drops it.
                    if (proc(ref m))
                    {
                        base.WndProc(ref m);
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
    }
}
