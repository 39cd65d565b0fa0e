/*
 * Handles the graph's right-click menu, the time lookup for the current sample and the pair of
 * checkboxes that show or hide the upper line panel and the lower bar panel. GetDataIndex turns a
 * time into a sample index, reading from the data series chosen by the active analysis type. Menu
 * clicks either go straight to VenusSynchro or are routed by item name to per-feature handlers.
 * Every Enabled or Available change on the listed menu items is reported through
 * MenuItem_EnabledChanged to OnmenuGraphEnableChange. SyncMenuItemEnable detaches those handlers
 * while it copies state from another strip and then attaches them again. The checkbox handlers
 * build a DisplayType value, and SetDisplayType stores it and redraws the panels with the checkbox
 * handlers detached.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using VenusCommon.Interface;
using VenusCore.Gears.Contexts;



using VenusCore.Gears.Modules.Tonal;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calculations.Actions;
using VenusCommon.Controllers;
using Infragistics.Win.UltraWinGrid;

namespace VenusGraphController.UserControllers
{
    public partial class TileBaseLineBarGraph : UserControl, ISyncTimeGraphControl
    {
        /// <summary>
        /// Returns the index of the latest sample at or before dtX. For the point-based types, the
        /// result is the count of points with X &lt;= dtX.Ticks minus one. This equals the index of
        /// the latest such point when the points are in ascending X order. For example, X ticks 10,
        /// 20 and 30 with dtX at 25 give two matching points, so the index is 1. Any negative
        /// result is clamped to 0.
        /// </summary>
        private int GetDataIndex(DateTime dtX)
        {
            // Starts at 0, so an analysis type with no case below returns 0.
            int nIndex = 0;

            // グラフの表示が、オフライン処理とモニタリングの場合にあわせて横軸を変える
            TimeAnalysisType  timeAnalysisType = ChContext.Parameter.GvAnalysis.IsEnabled ? ChContext.Parameter.GvAnalysis.TimeAnalysisType : ChContext.Parameter.Analysis.TimeAnalysisType;
            
            // GvAnalysis takes priority: its TimeAnalysisType is used whenever it is enabled, and
            // Analysis is used otherwise.
            switch (timeAnalysisType )
            {
                case TimeAnalysisType.Wave:
                case TimeAnalysisType.AccRms:
                    ///時刻と、それよりも小さい時刻で最大のそれぞれ時刻
                    TPoint[] directPoints = ChContext .LinearContext .Data;
                    // X is compared with DateTime ticks, so the points' X values must be tick
                    // counts for this filter to find anything.
                    TPoint[] directData = (from x in directPoints where x.X <= dtX.Ticks  select x ).ToArray ();
                    // When no point is at or before dtX the length is 0, which gives -1 here; the
                    // check at the end turns that into 0.
                    nIndex = directData.Length - 1;
                  
                    break;
                case TimeAnalysisType.Level:
                    
                    //時刻と、それよりも小さい時刻で最大のそれぞれ時刻
                    TPoint[] levelPoints = ChContext .LevelContext .Data;
                  
                    // Same counting rule as the waveform case, applied to the level series.
                    TPoint[] levelData = (from x in levelPoints  where x.X <= dtX.Ticks  select x).ToArray();
                    nIndex = levelData.Length - 1;
                  
                    break;
                case TimeAnalysisType.BandLevel:
                    
                    //時刻と、それよりも小さい時刻で最大のそれぞれ時刻
                    TPoint[] octPoints = ChContext .OctContext.BandData [0 ];
                    // Only band 0 of the octave data is searched, so the index refers to that
                    // band's timeline.
                    TPoint[] octData = (from x in  octPoints where x.X <= dtX.Ticks select x).ToArray();
                    nIndex = octData.Length - 1;
                  
                    break;
                case TimeAnalysisType.Spectrogram:
                   
                    // A time at or after the last date returns the last index directly. This also
                    // guarantees that the search below finds a date later than dtX.
                    if (ChContext.SpectrogramContext.Dates.Last() <= dtX)
                    {
                        return ChContext.SpectrogramContext.Dates.Length-1 ;
                    }
                    //開始時刻と、それよりも大きい時刻で最小のそれぞれ時刻
                    DateTime dt = (from x in ChContext.SpectrogramContext.Dates where x > dtX select x).FirstOrDefault();
                    // Takes the index of the first date strictly later than dtX and steps back
                    // one. For dates d0, d1, d2 with dtX between d1 and d2, d2 is found at index
                    // 2, so the result is 1. A dtX before d0 gives -1, which is then clamped to 0.
                    nIndex = Array.IndexOf (ChContext.SpectrogramContext.Dates,dt) -1;
                   
                    break;
            }

            // Clamps the -1 results from the searches to 0, so callers always get a non-negative
            // index.
            if (nIndex >= 0)
            {
                return nIndex;
            }

            return 0;
        }

        /// <summary>
        /// Metodo que marca el menu correspondiente 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="tsMenuItem"></param>
        private void SelectCheckedContextMenuItem(object sender, ToolStripMenuItem tsMenuItem)
        {
            // Radio-style checking: the submenu item whose Name equals the sender's is checked and
            // all others are cleared. A sender that is not a ToolStripMenuItem leaves sName empty,
            // so every item with a non-empty name ends up unchecked. Every entry in DropDownItems
            // is cast to ToolStripMenuItem by the loop.
            ToolStripMenuItem tsmSender = sender as ToolStripMenuItem;
            string sName = string.Empty;

            if (tsmSender != null)
            {
                sName = tsmSender.Name;
            }
            // Marcamos todos los  items de este submenu
            foreach (ToolStripMenuItem tsmItem in tsMenuItem.DropDownItems)
            {
                // Matching is by Name, so items sharing the sender's name would all be checked.
                if (tsmItem.Name.Equals(sName))
                {
                    tsmItem.Checked = true;
                }
                else
                {
                    // desmarcamos los demas
                    tsmItem.Checked = false;
                }
            }

        }
        /// <summary>
        /// Stores a Parameter loaded from the channel's current parameter as the project's
        /// LayerParameter before asking for the overwrite. When neither tile graph is active, only
        /// that parameter assignment happens.
        /// </summary>
        private void tsmiAddOverWriteGraph_Click(object sender, EventArgs e)
        {
            // 測定条件データを退避
            Parameter tmpPram = new Parameter(0);
            tmpPram.Load(ChContext.Parameter);
            VenusCommon.Core.Instance.Project.LayerParameter = tmpPram;

            // 上書き(オートコール)がアクティブの場合
            if (tileBaseBarGraphCalc.IsActive)
            {
                // The calc tile graph wins when both tile graphs are active; the cursor tile graph
                // is used only when the calc one is inactive.
                VenusSynchro.Instance.ExcuteOverWriteGraph(tileBaseBarGraphCalc, true);
            }
            else if(tileBaseBarGraphCursor.IsActive)
            {
                VenusSynchro.Instance.ExcuteOverWriteGraph(tileBaseBarGraphCursor, true);
            }
           
        }
        private void tsmiTonalAudibilityCalculation_Click(object sender, EventArgs e)
        {
            // Only raises the shared tonal-calculation trigger; this control keeps no state for
            // it.
            VenusSynchro.Instance.ExecuteTonalCalculation.Fire();
        }
        private void tsmSaveWaveform_Click(object sender, EventArgs e)
        {
            // Uses the globally active panel's channel context rather than this control's
            // ChContext. The true flag selects the waveform save, while the analyzed-results
            // handler below passes false.
            ChannelContext chContext = VenusSettingData.GetInstance().activePanel;

            VenusCommon.Controllers.VenusSynchro.Instance.ExcuteShowSaveDialog(chContext, true);
        }

        private void tsmSaveAnalyzedResults_Click(object sender, EventArgs e)
        {
            // Same dialog as the waveform save, with the flag set to false.
            ChannelContext chContext = VenusSettingData.GetInstance().activePanel;

            VenusCommon.Controllers.VenusSynchro.Instance.ExcuteShowSaveDialog(chContext, false);
        }

        /// <summary>
        /// Routes a click by comparing the sender's Name, not its reference, so any menu item
        /// carrying one of these names is handled the same way. The sender must be a
        /// ToolStripMenuItem, because each comparison casts it. A name that matches none of the
        /// branches does nothing.
        /// </summary>
        public void menuGraphClickBase(object sender, ArrayList param)
        {
            // The seven weighting entries share one handler, which receives the clicked item as
            // sender.
            if (((ToolStripMenuItem)sender).Name == tsmiAWeighting.Name ||
                ((ToolStripMenuItem)sender).Name == tsmiCAWeighting.Name ||
                ((ToolStripMenuItem)sender).Name == tsmiCWeighting.Name ||
                ((ToolStripMenuItem)sender).Name == tsmiGWeighting.Name ||
                ((ToolStripMenuItem)sender).Name == tsmiLvxyWeighting.Name ||
                ((ToolStripMenuItem)sender).Name == tsmiLvzWeighting.Name ||
                ((ToolStripMenuItem)sender).Name == tsmiNoneWeighting.Name)
            {
                // 周波数補正
                menuWeighting_Click(sender, param);
            }
            else if (((ToolStripMenuItem)sender).Name == tsmiNoneIntegral.Name ||
                ((ToolStripMenuItem)sender).Name == tsmiOnceDifferential.Name ||
                ((ToolStripMenuItem)sender).Name == tsmiOnceIntegral.Name ||
                ((ToolStripMenuItem)sender).Name == tsmiTwoTimesDifferential.Name ||
                ((ToolStripMenuItem)sender).Name == tsmiTwoTimesIntegral.Name )
            {
                // The five integral and differential entries share one handler.
                menuIntegralOrDifferential_Click(sender, param);
            }
            else if (((ToolStripMenuItem)sender).Name == tsmiCalc.Name)
            {
                // 計算の適用
                menuCalc_Click(sender, param);
            }
            else if (((ToolStripMenuItem)sender).Name == tsmiCopyList.Name)
            {
                // 表示中リストへのコピー
                menuCopyList_Click(sender, param);
            }
            else if (((ToolStripMenuItem)sender).Name == tsmiGraphCapture.Name)
            {
                // 波形表示のキャプチャ
                menuGraphCapture_Click(sender, param);
            }
            else if (((ToolStripMenuItem)sender).Name == tsmiZoom.Name)
            {
                // 選択範囲へズーム
                menuZoom_Click(sender, param);
            }
            else if (((ToolStripMenuItem)sender).Name == tsmiZoomUndo.Name)
            {
                // ズーム戻す
                menuZoomUndo_Click(sender, param);
            }
        }

        /// <summary>
        /// 菜单启用事件注册
        /// </summary>
        private void AddMenuItemEnabledChangeEvent()
        {
            // Subscribes the same relay handler to EnabledChanged on these 26 items. Each call
            // adds another subscription, so calls must be paired with
            // DelMenuItemEnabledChangeEvent to keep one notification per change.
            this.tsmiTonalAudibilityCalculation.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiAddOverWriteGraph.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiAWeighting.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiCalc.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiCAWeighting.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiCopyList.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiCWeighting.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiDifferentialAndIntegralCalc.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiFreqWeightingCalc.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiGraphCapture.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiGWeighting.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiLvxyWeighting.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiLvzWeighting.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiMarkerMode.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiNoneIntegral.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiNoneWeighting.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiOnceDifferential.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiOnceIntegral.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiTwoTimesDifferential.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiTwoTimesIntegral.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiZoom.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiZoomUndo.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmiDuplicateGraph.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmSaveFile.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmSaveWaveform.EnabledChanged += MenuItem_EnabledChanged;
            this.tsmSaveAnalyzedResults.EnabledChanged += MenuItem_EnabledChanged;

            // Available changes on the same items are relayed through the same handler, so hiding
            // or showing an item is reported just like enabling or disabling it.
            this.tsmiTonalAudibilityCalculation.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiAddOverWriteGraph.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiAWeighting.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiCalc.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiCAWeighting.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiCopyList.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiCWeighting.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiDifferentialAndIntegralCalc.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiFreqWeightingCalc.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiGraphCapture.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiGWeighting.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiLvxyWeighting.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiLvzWeighting.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiMarkerMode.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiNoneIntegral.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiNoneWeighting.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiOnceDifferential.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiOnceIntegral.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiTwoTimesDifferential.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiTwoTimesIntegral.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiZoom.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiZoomUndo.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmiDuplicateGraph.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmSaveFile.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmSaveWaveform.AvailableChanged += MenuItem_EnabledChanged;
            this.tsmSaveAnalyzedResults.AvailableChanged += MenuItem_EnabledChanged;
        }

        /// <summary>
        /// 注销事件
        /// </summary>
        private void DelMenuItemEnabledChangeEvent()
        {
            // Must list exactly the items and events of AddMenuItemEnabledChangeEvent so that a
            // full unsubscribe results. Removing a handler that is not attached has no effect.
            this.tsmiTonalAudibilityCalculation.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiAddOverWriteGraph.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiAWeighting.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiCalc.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiCAWeighting.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiCopyList.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiCWeighting.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiDifferentialAndIntegralCalc.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiFreqWeightingCalc.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiGraphCapture.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiGWeighting.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiLvxyWeighting.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiLvzWeighting.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiMarkerMode.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiNoneIntegral.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiNoneWeighting.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiOnceDifferential.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiOnceIntegral.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiTwoTimesDifferential.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiTwoTimesIntegral.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiZoom.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiZoomUndo.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmiDuplicateGraph.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmSaveFile.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmSaveWaveform.EnabledChanged -= MenuItem_EnabledChanged;
            this.tsmSaveAnalyzedResults.EnabledChanged -= MenuItem_EnabledChanged;

            this.tsmiTonalAudibilityCalculation.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiAddOverWriteGraph.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiAWeighting.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiCalc.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiCAWeighting.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiCopyList.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiCWeighting.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiDifferentialAndIntegralCalc.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiFreqWeightingCalc.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiGraphCapture.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiGWeighting.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiLvxyWeighting.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiLvzWeighting.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiMarkerMode.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiNoneIntegral.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiNoneWeighting.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiOnceDifferential.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiOnceIntegral.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiTwoTimesDifferential.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiTwoTimesIntegral.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiZoom.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiZoomUndo.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmiDuplicateGraph.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmSaveFile.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmSaveWaveform.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmSaveAnalyzedResults.AvailableChanged -= MenuItem_EnabledChanged;
        }

        /// <summary>
        /// 右键菜单打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // When data is loaded, the graph under the mouse pointer becomes the active graph
            // before the menu items are set, so the menu reflects what was right-clicked.
            if (ChContext.IsLoaded)
            {
                int index = GetMouseOnGraphIndex(ActiveGraph, ActiveGrid);
                OnChangeActiveGraph(ChContext, index, true);
            }
            // アクティブグラフによって、メニューを表示を切り替える
            ActiveGraph = ActiveGraph;
            // Refreshes IsShowNotTargetLayer before the next line reads it.
            ChContext.IsShowNotTargetLayerChange();
            // Overwrite is offered only when the non-target layer is not shown and m_ActiveGraph
            // is 2 or 3. The tonal item that follows is ANDed with its own current Enabled value,
            // so once it is false it stays false here until something else enables it again.
            this.tsmiAddOverWriteGraph.Enabled = !ChContext.IsShowNotTargetLayer && (this.m_ActiveGraph == 2 || this.m_ActiveGraph == 3);

            // 启用Tonal Audibility计算的逻辑
            this.tsmiTonalAudibilityCalculation.Enabled = ChContext.IsEnableTonalAudibility && this.tsmiTonalAudibilityCalculation.Enabled &&
                !TonalModule.IsCalculating;


            // 比較条件のGo/No-Go分析はチェックボタンで設定するため。
            if (ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                // チェック不可
                this.tsmiDifferentialAndIntegralCalc.Enabled = false;
                // With Go/No-Go analysis on, both correction submenus are disabled. Otherwise they
                // are enabled again on every opening. Each of these assignments can raise
                // EnabledChanged and so reach MenuItem_EnabledChanged.
                this.tsmiFreqWeightingCalc.Enabled = false;
            }
            else
            {
                // Re-enables both submenus whenever Go/No-Go analysis is off, undoing a previous
                // disable.
                this.tsmiDifferentialAndIntegralCalc.Enabled = true;
                this.tsmiFreqWeightingCalc.Enabled = true;
            }
        }

        /// <summary>
        /// Hit-tests the current mouse position against the three controls, each in its own client
        /// coordinates via PointToClient and DisplayRectangle.
        /// </summary>
        private int GetMouseOnGraphIndex(int activeGraph, int activeGrid)
        {
            // Works on a copy so the passed-in activeGraph is returned unchanged when nothing is
            // hit and it is not Select.
            int activeGraphCopy = activeGraph;
            // カーソル位置を取得
            Point p = Control.MousePosition;
            // スクリーンでの座標からコントロール内での座標に変換
            Point cursorTileGraphLocation = tileBaseBarGraphCursor.PointToClient(p);
            Point calcTileGraphLocation = tileBaseBarGraphCalc.PointToClient(p);
            Point tChart1Location = tChart1.PointToClient(p);

            // コントロールの領域をチェック
            bool cursorTileGraphInside = tileBaseBarGraphCursor.DisplayRectangle.Contains(cursorTileGraphLocation);
            bool calcTileGraphInside = tileBaseBarGraphCalc.DisplayRectangle.Contains(calcTileGraphLocation);
            bool tchart1Inside = tChart1.DisplayRectangle.Contains(tChart1Location);
            // Priority is cursor tile graph, then calc tile graph, then tChart1, so overlapping
            // areas resolve to the earliest match.
            if (cursorTileGraphInside)
            {
                activeGraphCopy = (int)ActiveTileBaseGraph.CursorTileBaseGraph;
            }
            else if (calcTileGraphInside)
            {
                activeGraphCopy = (int)ActiveTileBaseGraph.CalcTileBaseGraph;
            }
            else if (tchart1Inside)
            {
                activeGraphCopy = (int)ActiveTileBaseGraph.View;
            }
            else
            {
                // With no hit and a current value of Select, activeGrid is returned instead.
                if (activeGraphCopy == (int)ActiveTileBaseGraph.Select)
                {
                    activeGraphCopy = activeGrid;
                }
            }
            return activeGraphCopy;
        }

        /// <summary>
        /// Ignores which item changed and always passes the whole menuGraph, so listeners receive
        /// the full menu state each time.
        /// </summary>
        private void MenuItem_EnabledChanged(object sender, EventArgs e)
        {
            this.OnmenuGraphEnableChange(menuGraph);
        }

        /// <summary>
        /// 增加同步右键菜单启用属性事件
        /// </summary>
        /// <param name="sender"></param>
        public void SyncMenuItemEnable(object sender)
        {
            // Detaches the relay handlers first, so that copying many Enabled and Available values
            // does not raise one notification per item; they are attached again at the end.
            DelMenuItemEnabledChangeEvent();
                
            // The sender must be a ContextMenuStrip laid out like menuGraph, because items are
            // paired by position and not by name.
            ContextMenuStrip menuStrip = (ContextMenuStrip)sender;

            // The loop is bounded by the sender's item count, so menuGraph needs at least as many
            // items. Each item is cast to ToolStripMenuItem when its dropdown is copied.
            for (int i = 0; i < menuStrip.Items.Count; i++)
            {
                // Overwrite and tonal keep this control's own state, since
                // ContextMenuStrip_Opening computes them from this control's ChContext.
                if (menuGraph.Items[i].Name != tsmiAddOverWriteGraph.Name &&
                    menuGraph.Items[i].Name != tsmiTonalAudibilityCalculation.Name)
                {
                    menuGraph.Items[i].Enabled = menuStrip.Items[i].Enabled;
                    menuGraph.Items[i].Available = menuStrip.Items[i].Available;
            
                    // Sub-items are matched by index as well, using the sender's dropdown count as
                    // the bound.
                    for (int j = 0; j < ((ToolStripMenuItem)menuStrip.Items[i]).DropDownItems.Count; j++)
                    {
                        ((ToolStripMenuItem)menuGraph.Items[i]).DropDownItems[j].Enabled = ((ToolStripMenuItem)menuStrip.Items[i]).DropDownItems[j].Enabled;
                        ((ToolStripMenuItem)menuGraph.Items[i]).DropDownItems[j].Available = ((ToolStripMenuItem)menuStrip.Items[i]).DropDownItems[j].Available;
                    }
                }
            }
            // Reattaches the relay handlers once all copying is done.
            AddMenuItemEnabledChangeEvent();
        }

        public void RefreshMenu()
        {
            // Zoom undo is available when either stored back value of the X axis is nonzero.
            this.tsmiZoomUndo.Enabled = ((this.m_GraphX_MaxBack != 0L) || (this.m_GraphX_MinBack != 0L));
            ToolStripMenuItem tsmiZoom = this.tsmiZoom;
            ToolStripMenuItem tsmiCalc = this.tsmiCalc;
            SelectRange range = ChContext.Parameter.TimeGraphSelectRange;
            // Zoom and calculation are both enabled only when the time-graph selection range is
            // not zero.
            bool flag = tsmiCalc.Enabled = tsmiZoom.Enabled = range.IsZero ? false : true;
            SelectRange range2 = ChContext.Parameter.MonitorSelectRange;
            DateTime startTime = new DateTime(range2.Start);
            DateTime endTime = new DateTime(ChContext.Parameter.MonitorSelectRange.End);
            TimeSpan span = (TimeSpan)(endTime - startTime);
            VenusCommon.CommonFunction.GetInstance().PointsToSecondsRange(1L, CalcParameterExtention.ToCalcParameter (ChContext.Parameter, ChContext.Project), false);
        }

      

     

        private void chkUpGraph_CheckedChanged(object sender, EventArgs e)
        {
            // Encodes the checkboxes as up = 1 and down = 2, so the sum gives 0, 1, 2 or 3, which
            // is then cast to DisplayType.
            int ud = chkUpGraph.Checked ? 1 : 0;
            int dd = chkDownGraph.Checked ? 2 : 0;
            DisplayType display = (DisplayType)(byte)(ud + dd);
            // Clearing the up box while the down box is already clear would leave nothing shown,
            // so the lower graph is shown instead.
            if (display == (DisplayType)0)
            {
                display = DisplayType.Freq;
            }
            // In small size only one graph fits, so checking the up box while the down box is on
            // keeps just the upper graph.
            if (display == (DisplayType.Freq | DisplayType.Time) && m_GraphSizeSmall)
            {
                display = DisplayType.Time;
            }
            // SetDisplayType also corrects the checkboxes to match the final value.
            SetDisplayType(display);
        }

        /// <summary>
        /// Mirror of the up handler: each case falls back to the graph other than the one the up
        /// handler would pick.
        /// </summary>
        private void chkDownGraph_CheckedChanged(object sender, EventArgs e)
        {
            int ud = chkUpGraph.Checked ? 1 : 0;
            int dd = chkDownGraph.Checked ? 2 : 0;
            DisplayType display = (DisplayType)(byte)(ud + dd);
            // Clearing the down box while the up box is clear shows the upper graph instead of
            // nothing.
            if (display == (DisplayType)0)
            {
                display = DisplayType.Time;
            }
            // In small size, checking the down box while the up box is on keeps just the lower
            // graph.
            if (display == (DisplayType.Freq | DisplayType.Time) && m_GraphSizeSmall)
            {
                display = DisplayType.Freq;
            }

            SetDisplayType(display);
        }

        private void SetDisplayType(DisplayType displayType)
        {
            // The value is stored only when a channel context exists; the checkbox and panel
            // updates below run either way.
            if (ChContext != null)
            {
                ChContext.Parameter.DisplayType = displayType;
            }

            try
            {
                // Detaches both checkbox handlers so that setting Checked here does not re-enter
                // them. The finally block attaches them again even if something below throws.
                chkUpGraph.CheckedChanged -= chkUpGraph_CheckedChanged;
                chkDownGraph.CheckedChanged -= chkDownGraph_CheckedChanged;
                // Both checkboxes are rewritten from displayType, so a value changed by a handler,
                // such as showing Freq when both boxes were cleared, appears as the other box
                // being checked.
                chkUpGraph.Checked = (displayType == DisplayType.Time) ||
                                    (displayType == (DisplayType.Freq | DisplayType.Time));
                chkDownGraph.Checked = (displayType == DisplayType.Freq) ||
                                    (displayType == (DisplayType.Freq | DisplayType.Time));
                // Panel visibility follows the corrected checkbox states: the up box controls
                // panelLine and the down box controls panelBar.
                panelLine.Visible = chkUpGraph.Checked;
                panelBar.Visible = chkDownGraph.Checked;
                // Each checkbox shows its checked icon when on and the second variant of that icon
                // when off.
                chkUpGraph.Image = chkUpGraph.Checked ? m_xml.GetIconImage("graphdisp_time") : m_xml.GetIconImage("graphdisp_time2");
                chkDownGraph.Image = chkDownGraph.Checked ? m_xml.GetIconImage("graphdisp_freq") : m_xml.GetIconImage("graphdisp_freq2");

                // Heights are recalculated after visibility is set, then both tile graphs repaint
                // their weighting menus.
                resizeGraph();
                tileBaseBarGraphCursor.tsmiWeighting_Paint();
                tileBaseBarGraphCalc.tsmiWeighting_Paint();
            }
            finally
            {
                // Attaches both handlers again; together with the removal at the top, this leaves
                // one subscription for each.
                this.chkUpGraph.CheckedChanged += new System.EventHandler(this.chkUpGraph_CheckedChanged);
                this.chkDownGraph.CheckedChanged += new System.EventHandler(this.chkDownGraph_CheckedChanged);
            }
        }

        private void resizeGraph()
        {
            // Both panels visible share the table height with integer division, so an odd height
            // such as 301 gives 150 to each panel.
            int height = tableLayoutPanel1.Height;
            if (chkUpGraph.Checked && chkDownGraph.Checked)
            {
                panelBar.Height = height / 2;
                panelLine.Height = height / 2;
            }
            else if (chkUpGraph.Checked)
            {
                // Only the upper panel is visible, so the line panel takes the full height.
                panelLine.Height = height;
            }
            else
            {
                // Any other state gives the full height to the bar panel.
                panelBar.Height = height;
            }
        }
    }
}
