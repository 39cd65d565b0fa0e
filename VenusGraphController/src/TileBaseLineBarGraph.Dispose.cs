/*
 * Tears down the TileBaseLineBarGraph control. DelEvent disposes the cursor, frequency and time
 * tooltips and detaches the handlers this control registered on its chart, the start/end inputs,
 * the two child bar graphs, the channel context's parameter objects, the menu items and the
 * up/down checkboxes. Dispose drives the sequence: it first removes the control from the shared
 * VenusSynchro instance and disposes the designer components only on the disposing path. It then
 * calls DelEvent while ChContext is still set, detaches the parameter handler again, clears
 * ChContext and hands over to the base UserControl. DelEvent needs ChContext to be non-null to
 * reach the context-bound handlers, so it must run before that field is cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Tools;

using VenusCore.Gears;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCommon.Interface;

using VenusCommon.Project;

using VenusGraphController.Controllers;


using VenusCore;


namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// ベースラインバーグラフを表示するグラフクラス
    /// </summary>
    public partial class TileBaseLineBarGraph : UserControl, ISyncTimeGraphControl
    {
        /// <summary>ツールチップを破棄し、イベントを解除します。</summary>
        private void DelEvent()
        {
            // Each tooltip is disposed only if it was created; the fields keep their references
            // afterwards, so nothing here marks them as released.
            if (ttCursorX != null)
            {
                ttCursorX.Dispose();
            }
            if (ttCursorY != null)
            {
                ttCursorY.Dispose();
            }
            if (ttCursorZ != null)
            {
                ttCursorZ.Dispose();
            }
            if (ttFreq != null)
            {
                ttFreq.Dispose();
            }
            if (ttTime != null)
            {
                ttTime.Dispose();
            }

            // Removal with a freshly built delegate works because C# delegate equality compares
            // target and method, so it matches the delegate added at subscription; removing a
            // handler that was never attached is a silent no-op.
            this.tChart1.RemoveCommentRange -= new EventHandler<RangeChangeEventArgs<SelectRange>>(tChart1_RemoveCommentRange);
            this.mdtxtStart.ValueChanged -= new EventHandler<ValueChangedEventArgs>(mdtxtStart_ValueChanged);
            this.mdtxtEnd.ValueChanged -= new EventHandler<ValueChangedEventArgs>(mdtxtEnd_ValueChanged);
            this.tChart1.ChangeSelectingRange -= new EventHandler<RangeChangeEventArgs<SelectRange>>(tChart1_ChangeSelectingRange);
            this.tChart1.AddCommentRange -= new EventHandler<RangeChangeEventArgs<SelectRange>>(tChart1_AddCommentRange);
            this.tChart1.ChangeCursor -= new EventHandler<RangeChangeEventArgs<TPoint>>(tChart1_ChangeCursor);
            this.tChart1.CursorMoving -= new EventHandler<GEventArgs<Keys, int>>(tChart1_CursorMoving);
            this.tChart1.SelectComment -= new EventHandler<CommentableChart.SelectCommentEventArgs>(tChart1_SelectComment);

            // Both child bar graphs raise the same synchronization events (band moved, moving,
            // cleared and frequency cursor sync), and each is wired to its own handler on this
            // control, so each pair is detached together.
            this.tileBaseBarGraphCalc.SyncFreqColorBandMoved -= this.GraphCalc_SyncFreqColorBandMoved;
            this.tileBaseBarGraphCursor.SyncFreqColorBandMoved -= this.GraphCursor_SyncFreqColorBandMoved;

            this.tileBaseBarGraphCalc.SyncFreqColorBandMoving -= this.GraphCalc_SyncFreqColorBandMoving;
            this.tileBaseBarGraphCursor.SyncFreqColorBandMoving -= this.GraphCursor_SyncFreqColorBandMoving;

            this.tileBaseBarGraphCalc.SyncFreqColorBandClear -= this.GraphCalc_SyncFreqColorBandClear;
            this.tileBaseBarGraphCursor.SyncFreqColorBandClear -= this.GraphCursor_SyncFreqColorBandClear;

            this.tileBaseBarGraphCalc.FreqCursorSync -= this.GraphCalc_FreqCursorSync;
            this.tileBaseBarGraphCursor.FreqCursorSync -= this.GraphCursor_FreqCursorSync;

            // ChangeActiveGraph uses one shared handler for both child graphs, while
            // ChangeCalcType is detached only from the calculation graph.
            this.tileBaseBarGraphCalc.ChangeActiveGraph -= new TileBaseBarGraph.ChangeActiveGraphEventHandler(this.tileBaseBarGraph_ChangeActiveGraph);
            this.tileBaseBarGraphCursor.ChangeActiveGraph -= new TileBaseBarGraph.ChangeActiveGraphEventHandler(this.tileBaseBarGraph_ChangeActiveGraph);

            this.tileBaseBarGraphCalc.ChangeCalcType -= new TileBaseBarGraph.ChangeCalcTypeEventHandler(tileBaseBarGraphCalc_ChangeCalcType);

            // The bottom-axis label hook and the two paint hooks are removed before the series are
            // cleared from the chart.
            this.tChart1.Axes.Bottom.GetAxisDrawLabel -= new GetAxisDrawLabelEventHandler(Bottom_GetAxisDrawLabel);
            this.tChart1.AfterDraw -= new PaintChartEventHandler(tChart1_AfterDraw);
            this.tChart1.BeforeDrawSeries -= new PaintChartEventHandler(tChart1_BeforeDrawSeries);

            this.tChart1.Series.RemoveAllSeries();

            // Without a channel context none of the parameter-bound handlers or the band menu can
            // be reached, so the whole block is skipped.
            if (this.ChContext != null)
            {
                this.ChContext.Parameter.PropertyChanged -= new PropertyChangedEventHandler(Parameter_PropertyChanged);
                // Analysis and GvAnalysis share the Analysis_PropertyChanged handler, so it is
                // removed from each of them.
                this.ChContext.Parameter.Analysis.PropertyChanged -= new PropertyChangedEventHandler(Analysis_PropertyChanged);
                this.ChContext.Parameter.GvAnalysis.PropertyChanged -= new PropertyChangedEventHandler(Analysis_PropertyChanged);
                // The analysis type that picks the menu branch comes from Analysis when GvAnalysis
                // is disabled and from GvAnalysis otherwise; in both branches only OCT and FFT
                // touch the calc menu, and any other FreqAnalysisType leaves m_CalcMenu as it is.
                if (this.ChContext.Parameter.GvAnalysis.IsEnabled == false)
                {
                    if (this.ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        this.m_CalcMenu.Items.Clear();

                        // For OCT the band list comes from RESOURCE_0612: when
                        // IsOneMinuteCalcRange is true for this context the list is requested with
                        // the dialog's time rate, otherwise GetValueList is called with null.
                        var m_BandList = VenusCommon.CommonFunction.GetInstance().IsOneMinuteCalcRange(this.ChContext) ? VenusCommon.Project.ResourceControl.RESOURCE_0612.GetValueList(VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.GetTimeRate()).ToArray() : VenusCommon.Project.ResourceControl.RESOURCE_0612.GetValueList(null).ToArray(); ;
                        for (int i = 0; i < m_BandList.Length; i++)
                        {
                            // Entries with a null or empty Value are skipped by this check.
                            if (!string.IsNullOrEmpty(m_BandList[i].Value))
                            {
                                var ToolStripMenuItem = new ToolStripMenuItem();
                                ToolStripMenuItem.Click -= new EventHandler(TileBaseLineBarGraphMenu_Click);
                            }
                        }
                    }
                    else if (this.ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        this.m_CalcMenu.Items.Clear();
                        // For FFT the band list comes from the RESOURCE_0613 PARAMETER values
                        // through the shared ResourceControl instance and does not depend on the
                        // time range.
                        var m_BandList = ResourceControl.Instance.GetValueList(typeof(ResourceControl.RESOURCE_0613.PARAMETER)).ToArray();
                        for (int i = 0; i < m_BandList.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(m_BandList[i].Value))
                            {
                                var ToolStripMenuItem = new ToolStripMenuItem();                                
                                ToolStripMenuItem.Click -= new EventHandler(TileBaseLineBarGraphMenu_Click);
                            }
                        }
                    }
                }
                else
                {
                    // This is the same OCT/FFT handling as above, keyed on the analysis type of
                    // GvAnalysis instead of Analysis.
                    if (this.ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                    {
                        this.m_CalcMenu.Items.Clear();

                        var m_BandList = VenusCommon.CommonFunction.GetInstance().IsOneMinuteCalcRange(this.ChContext) ? VenusCommon.Project.ResourceControl.RESOURCE_0612.GetValueList(VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.GetTimeRate()).ToArray() : VenusCommon.Project.ResourceControl.RESOURCE_0612.GetValueList(null).ToArray(); ;
                        for (int i = 0; i < m_BandList.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(m_BandList[i].Value))
                            {
                                var ToolStripMenuItem = new ToolStripMenuItem();
                                ToolStripMenuItem.Click -= new EventHandler(TileBaseLineBarGraphMenu_Click);
                            }
                        }
                    }
                    else if (this.ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        this.m_CalcMenu.Items.Clear();
                        var m_BandList = ResourceControl.Instance.GetValueList(typeof(ResourceControl.RESOURCE_0613.PARAMETER)).ToArray();
                        for (int i = 0; i < m_BandList.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(m_BandList[i].Value))
                            {
                                var ToolStripMenuItem = new ToolStripMenuItem();
                                ToolStripMenuItem.Click -= new EventHandler(TileBaseLineBarGraphMenu_Click);
                            }
                        }
                    }
                }
            }

            // MenuItem_EnabledChanged is removed from both EnabledChanged and AvailableChanged, so
            // any menu item subscribed to either event needs a matching removal in these lists.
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

            // The up and down checkboxes each use their own handler rather than the shared menu
            // handler.
            this.chkUpGraph.CheckedChanged -= this.chkUpGraph_CheckedChanged;
            this.chkDownGraph.CheckedChanged -= this.chkDownGraph_CheckedChanged;

            // The three save items' AvailableChanged removals come after the checkboxes; the order
            // among these removals has no effect.
            this.tsmSaveFile.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmSaveWaveform.AvailableChanged -= MenuItem_EnabledChanged;
            this.tsmSaveAnalyzedResults.AvailableChanged -= MenuItem_EnabledChanged;

        }

        /// <summary>
        /// プロパティ、バインド先を解除、破棄します。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Unregistering from VenusSynchro comes first and runs whether or not disposing is
            // true.
            VenusCommon.Controllers.VenusSynchro.Instance.Remove(this);

            // Designer-created components are disposed only on an explicit Dispose, as in the
            // standard dispose pattern.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // DelEvent runs before ChContext is cleared because its context block reads
            // ChContext.Parameter.
            DelEvent();

            if (this.ChContext != null)
            {
                // Removing a handler that is no longer attached leaves the event's invocation list
                // unchanged.
                this.ChContext.Parameter.PropertyChanged -= new PropertyChangedEventHandler(Parameter_PropertyChanged);
            }

            // Clearing the reference drops this control's hold on the channel context; any later
            // call to DelEvent then skips the context-bound block.
            this.ChContext = null;

            // The base UserControl disposal runs last, after all the handlers above have been
            // detached.
            base.Dispose(disposing);
        }

    }
}
