/*
 * Keeps one shared registry of graph controls and relays user actions from one synchronized
 * control to the others: cursor moves, selection ranges, markers and the intersection range, each
 * passed with the source channel's BaseTime so the target can align it. Controls join through Add
 * and leave through Remove; monitor controls are also kept in a second list and sorted to the end
 * of the main list. The cursor and selection broadcasts set ActiveUniqueID to the source for the
 * whole call, so any nested broadcast that arrives meanwhile returns at once. The range helpers
 * branch on the project setting DispFormatTime: in mode 0 a channel spans 0 to its TotalTicks,
 * otherwise BaseTime to BaseTime plus TotalTicks. SyncIntersectionRange pushes a new range, has
 * DataContextController reread and recalculate, then redraws in a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCommon.Interface;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Calc;

namespace VenusCommon.Controllers
{
    public class VenusSynchro
    {
        /// <summary>
        /// Every registered control, without duplicates. Add re-sorts it so non-monitor controls
        /// come before monitor controls, which fixes the order in which each broadcast below visits
        /// its targets.
        /// </summary>
        private List<ISyncGraphControl> m_SyncGraphList;
        public List<ISyncGraphControl> SyncGraphList { get { return m_SyncGraphList; } }

        /// <summary>
        /// Only the monitor controls. Both Add and AddForMonitor fill it, and it is the sole target
        /// list of SyncMonitorSelectRangeForAnalyze.
        /// </summary>
        private List<ISyncMonitorGraphControl> m_SyncMonitorList;

        #region singleton

        private static VenusSynchro m_instance;

        /// <summary>
        /// Created on first access and reused afterwards. The constructor is private, so this is
        /// the only way to obtain the registry.
        /// </summary>
        public static VenusSynchro Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new VenusSynchro();
                }
                return m_instance;
            }
        }

        #endregion

        /// <summary>
        /// Created once with the instance and exposed through ExecuteTonalCalculation. Nothing in
        /// this class raises it.
        /// </summary>
        private VenusCore.Gears.Modules.EventAggregator.EventItem execteTonalCalculation = new VenusCore.Gears.Modules.EventAggregator.EventItem();

        private VenusSynchro()
        {
            m_SyncGraphList = new List<ISyncGraphControl>();
            m_SyncMonitorList = new List<ISyncMonitorGraphControl>();
        }

        /// <summary>
        /// Guid of the control whose broadcast is running, or Guid.Empty when none is.
        /// SyncTimeGraphCursor, SyncMonitorSelectRange and SyncSelectionRange return without work
        /// while it is non-empty, and they clear it in their finally blocks.
        /// </summary>
        private Guid ActiveUniqueID { get; set; }

        /// <summary>
        /// Registers a control once. A repeated Add leaves a single entry but still re-sorts the
        /// list.
        /// </summary>
        public void Add(ISyncGraphControl ctrl)
        {
            if (!m_SyncGraphList.Contains(ctrl))
            {
                m_SyncGraphList.Add(ctrl);
            }
            // モニタはモニタ同士の同期(SyncMonitorSelectRangeForAnalyze)の宛先にもなる
            if (ctrl is ISyncMonitorGraphControl) { AddForMonitor((ISyncMonitorGraphControl)ctrl); }
            // Orders by a 0/1 monitor flag, so for example [monitor M, time graph T] becomes [T,
            // M]. List.Sort is not stable, so two controls of the same kind may swap places on any
            // call.
            m_SyncGraphList.Sort((ISyncGraphControl x, ISyncGraphControl y) =>
            {
                int value1 = (x is ISyncMonitorGraphControl ? 1 : 0);
                int value2 = (y is ISyncMonitorGraphControl ? 1 : 0);
                return value1 - value2;
            });
        }

        /// <summary>
        /// Takes the control out of the main list and, for a monitor, out of the monitor list too.
        /// Removing a control that was never added does nothing.
        /// </summary>
        public void Remove(ISyncGraphControl ctrl)
        {
            if (m_SyncGraphList.Contains(ctrl))
            {
                m_SyncGraphList.Remove(ctrl);
            }
            if (ctrl is ISyncMonitorGraphControl) { RemoveForMonitor((ISyncMonitorGraphControl)ctrl); }
        }

        /// <summary>
        /// Adds to the monitor list only. A monitor registered here alone receives
        /// SyncMonitorSelectRangeForAnalyze but none of the broadcasts that walk m_SyncGraphList.
        /// </summary>
        public void AddForMonitor(ISyncMonitorGraphControl ctrl)
        {
            if (!m_SyncMonitorList.Contains(ctrl))
            {
                m_SyncMonitorList.Add(ctrl);
            }
        }

        public void RemoveForMonitor(ISyncMonitorGraphControl ctrl)
        {
            if (m_SyncMonitorList.Contains(ctrl))
            {
                m_SyncMonitorList.Remove(ctrl);
            }
        }

        /// <summary>
        /// Stores the control's Guid as the active ID. While it is non-empty the three guarded
        /// broadcasts return at once. This class resets it only in those methods' finally blocks,
        /// which an early return does not reach.
        /// </summary>
        public void ActiveParent(ISyncGraphControl ctrl)
        {
            this.ActiveUniqueID = ctrl.UniqueID;
        }

        /// <summary>
        /// Shifts the channel's MonitorIntersectionRange by its BaseTime ticks, subtracting in mode
        /// 0 and adding otherwise. With Start 5,000, End 9,000 and BaseTime ticks 1,000, mode 0
        /// gives 4,000 to 8,000 and any other mode gives 6,000 to 10,000.
        /// </summary>
        public SelectRange ConvertUnitOfIntersectionRange(ChannelContext chContext)
        {
            long start = 0;
            long end = 0;
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 0)
            {
                start = chContext.Parameter.MonitorIntersectionRange.Start - chContext.Parameter.BaseTime.Ticks;
                end = chContext.Parameter.MonitorIntersectionRange.End - chContext.Parameter.BaseTime.Ticks;
            }
            else
            {
                start = chContext.Parameter.MonitorIntersectionRange.Start + chContext.Parameter.BaseTime.Ticks;
                end = chContext.Parameter.MonitorIntersectionRange.End + chContext.Parameter.BaseTime.Ticks;
            }
            SelectRange selectRange = new SelectRange(start, end);
            return selectRange;
        }

        /// <summary>
        /// Returns MonitorIntersectionRange.Start unchanged in mode 0. In any other mode it returns
        /// Start minus BaseTime ticks, so the result is measured from the channel's BaseTime.
        /// </summary>
        public long GetIRangeStartToRelative(Parameter parameter)
        {
            long start = 0;
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 0)
            {
                start = parameter.MonitorIntersectionRange.Start;
            }
            else
            {
                start = parameter.MonitorIntersectionRange.Start - parameter.BaseTime.Ticks;
            }
            return start;
        }

        /// <summary>
        /// Same rule as GetIRangeStartToRelative, applied to MonitorIntersectionRange.End.
        /// </summary>
        public long GetIRangeEndToRelative(Parameter parameter)
        {
            long start = 0;
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 0)
            {
                start = parameter.MonitorIntersectionRange.End;
            }
            else
            {
                start = parameter.MonitorIntersectionRange.End - parameter.BaseTime.Ticks;
            }
            return start;
        }

        /// <summary>
        /// Builds a range from two tick values: unchanged in mode 0, otherwise each moved forward
        /// by baseTime ticks. Wrapping a value in new DateTime only passes its ticks through. The
        /// DateTime constructor throws ArgumentOutOfRangeException for negative ticks or ticks
        /// beyond DateTime.MaxValue, so a negative start fails in that mode.
        /// </summary>
        public SelectRange GetIRangeFromTicks(DateTime baseTime, long start, long end)
        {
            SelectRange selectRange = new SelectRange(0, 0);
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 0)
            {
                selectRange = new SelectRange(start, end);
            }
            else
            {
                long sdt = new DateTime(start).Ticks + baseTime.Ticks;
                long edt = new DateTime(end).Ticks + baseTime.Ticks;
                selectRange = new SelectRange(sdt, edt);
            }
            return selectRange;
        }

        /// <summary>
        /// Narrows an unbounded range over the spans of the loaded, synced channels in the project.
        /// When no channel narrows it, the method falls back to prmCh's MonitorMaximumRange.
        /// </summary>
        public SelectRange CalculationIntersectionRange(ChannelContext prmCh)
        {
            // Sentinels for an open range. They survive the loop only when no channel qualifies.
            long IRangeStart = long.MinValue;
            long IRangeEnd = long.MaxValue;
            long syncStart = 0;
            long syncEnd = 0;
            foreach (ChannelContext chCtxt in Core.Instance.Project.ChContexts)
            {
                if (!chCtxt.IsLoaded) { continue; }
                if (!chCtxt.Parameter.IsSync) { continue; }

                syncStart = 0;
                syncEnd = 0;

                // This channel's span is 0 to TotalTicks in mode 0, and BaseTime to BaseTime plus
                // TotalTicks otherwise.
                if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 0)
                {
                    syncStart = 0;
                    syncEnd = chCtxt.Parameter.TotalTicks;
                }
                else
                {
                    syncStart = chCtxt.Parameter.BaseTime.Ticks;
                    syncEnd = chCtxt.Parameter.BaseTime.AddTicks(chCtxt.Parameter.TotalTicks).Ticks;
                }

                // A bound moves only when the channel's value lies inside the current range. With
                // spans [100, 500] then [200, 800], the first sets [100, 500]. The second lifts
                // the start to 200, but 800 lies outside, so the end stays 500 and the result is
                // [200, 500]. A span such as [600, 800], wholly outside [100, 500], changes
                // neither bound.
                if (IRangeStart <= syncStart && syncStart <= IRangeEnd)
                {
                    IRangeStart = syncStart;
                }

                if (IRangeStart <= syncEnd && syncEnd <= IRangeEnd)
                {
                    IRangeEnd = syncEnd;
                }
            }
            // Prints NaN for a bound still at its sentinel. Any other value is formatted as a
            // DateTime, in mode 0 too.
            Console.WriteLine("積集合範囲：" + (IRangeStart != long.MinValue ? new DateTime(IRangeStart).ToString() : "NaN") + "～" + (IRangeEnd != long.MaxValue ? new DateTime(IRangeEnd).ToString() : "NaN"));
            // The fallback takes prmCh's MonitorMaximumRange. In mode 0 both bounds are reduced by
            // BaseTime ticks; otherwise they are used as stored.
            if (IRangeStart == long.MinValue || IRangeEnd == long.MaxValue)
            {
                IRangeStart = prmCh.Parameter.MonitorMaximumRange.Start;
                IRangeEnd = prmCh.Parameter.MonitorMaximumRange.End;
                if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 0)
                {
                    IRangeStart -= prmCh.Parameter.BaseTime.Ticks;
                    IRangeEnd -= prmCh.Parameter.BaseTime.Ticks;
                }
            }
            SelectRange selectRange = new SelectRange(IRangeStart, IRangeEnd);

            return selectRange;
        }

        /// <summary>
        /// True when prmCh's own span overlaps the intersection range by at least 10,000,000 ticks.
        /// Spans that only touch or do not meet give false.
        /// </summary>
        public bool IsIntersectionRange(ChannelContext prmCh)
        {
            SelectRange interRange = this.CalculationIntersectionRange(prmCh);

            long st = 0;
            long et = 0;
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 0)
            {
                st = 0;
                et = prmCh.Parameter.TotalTicks;
            }
            else
            {
                st = prmCh.Parameter.BaseTime.Ticks;
                et = prmCh.Parameter.BaseTime.AddTicks(prmCh.Parameter.TotalTicks).Ticks;
            }

            var A = new long[] { st, et };
            var B = new long[] { interRange.Start, interRange.End };

            // AとBが全く交わらないケース
            if ((B[1] <= A[0]) || (A[1] <= B[0]))
            {
                return false;
            }

            // 交差部分の長さを求める
            long aMax = new[] { A[0], B[0] }.Max();
            // aMax is the later of the two starts and bMin the earlier of the two ends, so their
            // difference is the overlap. With A = [0, 50,000,000] and B = [45,000,000,
            // 90,000,000], the overlap is 5,000,000, which is below the threshold, so the result
            // is false.
            long bMin = new[] { A[1], B[1] }.Min();
            long length = bMin - aMax;
            if (10000000 > length)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves the cursor of every other synced time graph to xValue when prmCtrl is synced. The
        /// Y is chosen per target. prmCtrl's GvAnalysis.IsEnabled decides both which analysis
        /// settings are compared and whether SyncTimeGraphCursor or SyncTimeGraphCursorGv is
        /// called.
        /// </summary>
        public void SyncTimeGraphCursor(ISyncTimeGraphControl prmCtrl, long xValue, double yValue)
        {

            // A call arriving while a broadcast runs returns at once, so a target that calls back
            // here during its update does not start a second broadcast.
            if (this.ActiveUniqueID != Guid.Empty) { return; }

            try
            {
                this.ActiveUniqueID = prmCtrl.UniqueID;

                if (prmCtrl.IsSync)
                {
                    double calCulationDelay = 0;

                    List<ChannelContext> context = new List<ChannelContext>();
                    foreach (ISyncGraphControl ctrl in m_SyncGraphList)
                    {
                        var control = ctrl as ISyncTimeGraphControl;
                        if (control == null) { continue; }

                        context.Add(control.ChContext);

                        // Reset to the source's Y for each target, so a Y taken from one target's
                        // own cursor is not carried to the next.
                        calCulationDelay = yValue;

                        if (!prmCtrl.ChContext.Parameter.GvAnalysis.IsEnabled)
                        {
                            // The source's Y value is passed on only when both views use the same
                            // analysis type and that type is Spectrogram. Otherwise each target keeps its
                            // own cursor Y and only X follows.
                            bool isPlot = control.ChContext.Parameter.Analysis.TimeAnalysisType == prmCtrl.ChContext.Parameter.Analysis.TimeAnalysisType && prmCtrl.ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;

                            if (!isPlot)
                            {
                                TPoint point = control.ChContext.Parameter.TimeGraphCursor;
                                calCulationDelay = point.Y;
                            }
                        }
                        else
                        {
                            bool isPlot = control.ChContext.Parameter.GvAnalysis.TimeAnalysisType == prmCtrl.ChContext.Parameter.GvAnalysis.TimeAnalysisType && prmCtrl.ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;

                            if (!isPlot)
                            {
                                calCulationDelay = control.ChContext.Parameter.TimeGraphCursor.Y;
                            }
                        }

                        // Unsynced targets and the source itself are skipped here, although their
                        // Y was still worked out above.
                        if (control.IsSync)
                        {
                            if (!prmCtrl.UniqueID.Equals(control.UniqueID))
                            {
                                if (!prmCtrl.ChContext.Parameter.GvAnalysis.IsEnabled)
                                {
                                    control.SyncTimeGraphCursor(xValue, calCulationDelay, prmCtrl.ChContext.Parameter.BaseTime);
                                }
                                else
                                {
                                    control.SyncTimeGraphCursorGv(xValue, calCulationDelay, prmCtrl.ChContext.Parameter.BaseTime);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The exception propagates unchanged. The finally block still runs and clears the
                // active ID, so a failed broadcast does not block later ones.
                throw;
            }
            finally
            {
                this.ActiveUniqueID = Guid.Empty;
            }
        }

        /// <summary>
        /// Sends a range from one monitor to every other synced monitor in the monitor list. No
        /// active-ID guard applies here, and a null prmCtrl makes the loop do nothing.
        /// </summary>
        public void SyncMonitorSelectRangeForAnalyze(ISyncMonitorGraphControl prmCtrl, long start, long end)
        {
            foreach (ISyncMonitorGraphControl ctrl in this.m_SyncMonitorList)
            {
                if (prmCtrl != null && prmCtrl.IsSync && ctrl.IsSync)
                {
                    if (!prmCtrl.UniqueID.Equals(ctrl.UniqueID))
                    {
                        ctrl.SyncMonitorSelectRange(start, end, prmCtrl.ChContext.Parameter.BaseTime);
                    }
                }
            }
        }

        /// <summary>
        /// Sends a monitor selection range, with prmCtrl's BaseTime, to every other synced control
        /// of either kind. It uses the same active-ID guard as SyncTimeGraphCursor.
        /// </summary>
        public void SyncMonitorSelectRange(ISyncGraphControl prmCtrl, long start, long end)
        {

            if (this.ActiveUniqueID != Guid.Empty) { return; }

            try
            {
                this.ActiveUniqueID = prmCtrl.UniqueID;

                if (prmCtrl.IsSync)
                {

                    foreach (ISyncGraphControl ctrl in this.m_SyncGraphList)
                    {
                        // When the source is a monitor, targets with the same channel number are
                        // skipped as well, so other views of that channel do not get the range. A
                        // non-monitor source skips only itself.
                        if (prmCtrl is ISyncMonitorGraphControl)
                        {
                            if (ctrl.IsSync)
                            {
                                Guid id = prmCtrl.UniqueID;
                                if (!id.Equals(ctrl.UniqueID) && prmCtrl.ChContext.Parameter.No != ctrl.ChContext.Parameter.No)
                                {
                                    ctrl.SyncMonitorSelectRange(start, end, prmCtrl.ChContext.Parameter.BaseTime);
                                }
                            }
                        }
                        else
                        {
                            if (ctrl.IsSync)
                            {
                                if (!prmCtrl.UniqueID.Equals(ctrl.UniqueID))
                                {
                                    ctrl.SyncMonitorSelectRange(start, end, prmCtrl.ChContext.Parameter.BaseTime);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.ActiveUniqueID = Guid.Empty;
            }
        }

        /// <summary>
        /// Applies a new intersection range in two phases. First it hands dStart and dEnd to the
        /// time graphs. After DataContextController has reread and recalculated, action redraws the
        /// time graphs, hands the range to the monitors and finally reports to callback.
        /// </summary>
        public void SyncIntersectionRange(ChannelContext chContext, long dStart, long dEnd, Action<bool> callback)
        {
            bool isSync = chContext.Parameter.IsSync;
            // Number of loaded, synced channels in the project. PLINQ only spreads the counting
            // across threads.
            int count = Core.Instance.Project.ChContexts.AsParallel().Count(x => x.IsLoaded && x.Parameter.IsSync);
            // True when the source is synced and is the only loaded synced channel. It is passed
            // to every target and selects the single-channel ReadAndCalcMonitor path below.
            bool isFirstSync = isSync && count == 1;
            List<ChannelContext> channelContexts = new List<ChannelContext>();

            // With a synced source, every loaded synced time graph gets the range. The context of
            // each loaded control is collected for the reread whether it is synced or not.
            if (isSync && count >= 1)
            {
                foreach (ISyncGraphControl ctrl in this.m_SyncGraphList)
                {
                    if (!ctrl.ChContext.IsLoaded) { continue; }

                    channelContexts.Add(ctrl.ChContext);

                    if (ctrl is ISyncTimeGraphControl)
                    {
                        ISyncTimeGraphControl tgrCtrl = (ISyncTimeGraphControl)ctrl;
                        if (tgrCtrl.ChContext.Parameter.IsSync)
                        {
                            tgrCtrl.SyncIntersectionRange(dStart, dEnd, chContext.Parameter.BaseTime, isFirstSync);
                        }
                    }
                }
            }
            else if (!isSync && count >= 1)
            {
                // With an unsynced source and other synced channels, the source's own time graphs
                // and every synced time graph get the range. chContext is unsynced here, so a
                // control bound to it passes only the first test and is not updated twice.
                foreach (ISyncGraphControl ctrl in this.m_SyncGraphList)
                {
                    if (!ctrl.ChContext.IsLoaded) { continue; }

                    channelContexts.Add(ctrl.ChContext);

                    if (ctrl is ISyncTimeGraphControl)
                    {
                        ISyncTimeGraphControl tgrCtrl = (ISyncTimeGraphControl)ctrl;

                        if (tgrCtrl.ChContext == chContext)
                        {
                            tgrCtrl.SyncIntersectionRange(dStart, dEnd, chContext.Parameter.BaseTime, isFirstSync);
                        }
                        if (tgrCtrl.ChContext.Parameter.IsSync)
                        {
                            tgrCtrl.SyncIntersectionRange(dStart, dEnd, chContext.Parameter.BaseTime, isFirstSync);
                        }
                    }
                }
            }

            // Runs after the reread. When count is 0, neither loop runs and only callback is
            // invoked.
            Action<bool> action = isCancel =>
            {
                // On cancel the project is restored and the range is read again from chContext's
                // MonitorSelectRange, so the monitors receive the restored range rather than the
                // requested one. dStart and dEnd are captured variables, so the loops below see
                // the reassignment.
                if (isCancel)
                {
                    Core.Instance.Project.Restore();
                    dStart = chContext.Parameter.MonitorSelectRange.Start;
                    dEnd = chContext.Parameter.MonitorSelectRange.End;
                }

                // Time graphs already got the range before the reread and only redraw now.
                // Monitors receive the range only here, after the data has been recalculated.
                if (isSync && count >= 1)
                {
                    foreach (ISyncGraphControl ctrl in this.m_SyncGraphList)
                    {
                        if (!ctrl.ChContext.IsLoaded) { continue; }
                        if (ctrl is ISyncTimeGraphControl)
                        {
                            ISyncTimeGraphControl tgrCtrl = (ISyncTimeGraphControl)ctrl;
                            if (tgrCtrl.ChContext.Parameter.IsSync)
                            {
                                tgrCtrl.UpdateGraph();
                            }

                        }
                        else if (ctrl is ISyncMonitorGraphControl)
                        {
                            ISyncMonitorGraphControl monitorCtrl = (ISyncMonitorGraphControl)ctrl;
                            if (monitorCtrl.ChContext.Parameter.IsSync)
                            {
                                monitorCtrl.SyncIntersectionRange(dStart, dEnd, chContext.Parameter.BaseTime, isFirstSync);
                            }
                        }

                    }
                }
                else if (!isSync && count >= 1)
                {
                    foreach (ISyncGraphControl ctrl in this.m_SyncGraphList)
                    {
                        if (!ctrl.ChContext.IsLoaded) { continue; }

                        if (ctrl is ISyncMonitorGraphControl)
                        {
                            ISyncMonitorGraphControl monitorCtrl = (ISyncMonitorGraphControl)ctrl;
                            // Same two tests as for the time graphs earlier: the source's own
                            // monitors, then every synced monitor.
                            if (monitorCtrl.ChContext == chContext)
                            {
                                monitorCtrl.SyncIntersectionRange(dStart, dEnd, chContext.Parameter.BaseTime, isFirstSync);
                            }
                            if (monitorCtrl.ChContext.Parameter.IsSync)
                            {
                                monitorCtrl.SyncIntersectionRange(dStart, dEnd, chContext.Parameter.BaseTime, isFirstSync);
                            }
                        }
                        else if (ctrl is ISyncTimeGraphControl)
                        {
                            ISyncTimeGraphControl tgrCtrl = (ISyncTimeGraphControl)ctrl;
                            if (tgrCtrl.ChContext == chContext)
                            {
                                tgrCtrl.UpdateGraph();
                            }
                            if (tgrCtrl.ChContext.Parameter.IsSync)
                            {
                                tgrCtrl.UpdateGraph();
                            }
                        }
                    }
                }
                // callback gets isCancel after all redraws have been requested.
                callback(isCancel);
            };

            // In the single-synced-channel case, only chContext is read and calculated, with its
            // own calculation parameters. Otherwise every collected context is reread with
            // ReadMask.ALL; the array is empty when count was 0 or no control was loaded.
            if (!isFirstSync)
            {
                DataContextController.ReadAndCalc(channelContexts.ToArray(), action, ReadMask.ALL);
            }
            else
            {
                DataContextController.ReadAndCalcMonitor(chContext, chContext.Parameter.ToCalcParameter(chContext.Project), action);
            }
        }

        /// <summary>
        /// Sends a time-graph selection range to every other synced time graph, under the active-ID
        /// guard. Monitor controls are not visited.
        /// </summary>
        public void SyncSelectionRange(ISyncTimeGraphControl prmCtrl, long start, long end)
        {

            if (this.ActiveUniqueID != Guid.Empty) { return; }

            try
            {
                this.ActiveUniqueID = prmCtrl.UniqueID;

                if (prmCtrl.IsSync)
                {
                    foreach (ISyncGraphControl ctrl in this.m_SyncGraphList)
                    {
                        var control = ctrl as ISyncTimeGraphControl;
                        if (control == null) { continue; }

                        if (control.IsSync)
                        {
                            if (!prmCtrl.UniqueID.Equals(control.UniqueID))
                            {
                                control.SyncSelectionRange(start, end, prmCtrl.ChContext.Parameter.BaseTime);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.ActiveUniqueID = Guid.Empty;
            }
        }

        /// <summary>
        /// Only in mode 1 are st and et shifted by dtP minus dtM; every other mode returns them
        /// unchanged. With dtM at 1,000 ticks, dtP at 1,300, st 50 and et 80, the range becomes 350
        /// to 380. Swapping dtM and dtP gives -250 to -220.
        /// </summary>
        public SelectRange GetConversionIRange(DateTime dtM, DateTime dtP, long st, long et)
        {
            // Console traces numbered 1 to 4 mark entry and which branch ran.
            System.Console.WriteLine("1 GetConversionRange : dtM.Ticks = " + dtM.Ticks + ", dtP.Ticks = " + dtP.Ticks + ", st = " + st + ", et = " + et);
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1)
            {
                if (dtM < dtP)
                {
                    TimeSpan ts = dtP - dtM;
                    st = st + ts.Ticks;
                    et = et + ts.Ticks;

                    System.Console.WriteLine("2 GetConversionRange : ts.Ticks = " + ts.Ticks + ", dtM.Ticks = " + dtM.Ticks + ", dtP.Ticks = " + dtP.Ticks + ", st = " + st + ", et = " + et);
                }
                else if (dtM > dtP)
                {
                    TimeSpan ts = dtM - dtP;
                    st = st - ts.Ticks;
                    et = et - ts.Ticks;

                    System.Console.WriteLine("3 GetConversionRange : ts.Ticks = " + ts.Ticks + ", dtM.Ticks = " + dtM.Ticks + ", dtP.Ticks = " + dtP.Ticks + ", st = " + st + ", et = " + et);
                }
                else
                {
                    System.Console.WriteLine("4 GetConversionRange : dtM.Ticks = " + dtM.Ticks + ", dtP.Ticks = " + dtP.Ticks + ", st = " + st + ", et = " + et);
                }
            }

            return new SelectRange(st, et);
        }

        /// <summary>
        /// Same shift as GetConversionIRange, st and et plus dtP minus dtM in mode 1, done in one
        /// step without console output. Both methods give identical results for the same arguments.
        /// </summary>
        public SelectRange GetAbsorbIRange(DateTime dtM, DateTime dtP, long st, long et)
        {
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1)
            {
                if (dtM.Ticks != dtP.Ticks)
                {
                    TimeSpan ts = dtP - dtM;
                    st = st + ts.Ticks;
                    et = et + ts.Ticks;
                }
            }
            return new SelectRange(st, et);
        }

        /// <summary>
        /// Calls run once for every other synced time graph, in list order, when prmCtrl is synced.
        /// No active-ID guard applies here.
        /// </summary>
        public void SyncControlRun(ISyncTimeGraphControl prmCtrl, Action<ISyncTimeGraphControl> run)
        {

            if (prmCtrl.IsSync)
            {
                ISyncTimeGraphControl control;
                foreach (ISyncGraphControl ctrl in this.m_SyncGraphList)
                {
                    control = ctrl as ISyncTimeGraphControl;
                    if (control == null) { continue; }

                    if (control.IsSync)
                    {
                        if (!prmCtrl.UniqueID.Equals(control.UniqueID))
                        {
                            run(control);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lazy iterator: nothing runs until the result is enumerated, so IsSync and the list
        /// contents are read at that time. Changing m_SyncGraphList while enumerating throws
        /// InvalidOperationException. The source's own context is left out.
        /// </summary>
        public IEnumerable<ChannelContext> GetSyncContext(ISyncTimeGraphControl prmCtrl)
        {
            if (prmCtrl.IsSync)
            {
                foreach (ISyncGraphControl ctrl in m_SyncGraphList)
                {
                    var control = ctrl as ISyncTimeGraphControl;
                    if (control == null) { continue; }

                    if (control.IsSync)
                    {
                        if (!prmCtrl.UniqueID.Equals(control.UniqueID))
                        {
                            yield return control.ChContext;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies a marker to every other synced time graph, with the source's BaseTime for
        /// alignment.
        /// </summary>
        public void SyncUserMarker(ISyncTimeGraphControl prmCtrl, Marker marker, Boolean isLeftSide)
        {

            if (prmCtrl.IsSync)
            {
                DateTime baseTime = prmCtrl.ChContext.Parameter.BaseTime;

                ISyncTimeGraphControl control;
                foreach (ISyncGraphControl ctrl in this.m_SyncGraphList)
                {
                    control = ctrl as ISyncTimeGraphControl;
                    if (control == null) { continue; }

                    if (control.IsSync)
                    {
                        if (!prmCtrl.UniqueID.Equals(control.UniqueID))
                        {
                            control.SyncUserMarker(marker, isLeftSide, baseTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike GetSyncContext, this includes the source's own context when it is synced. It
        /// returns an empty array when prmCtrl is not synced.
        /// </summary>
        public ChannelContext[] GetSyncContextList(ISyncTimeGraphControl prmCtrl)
        {
            List<ChannelContext> list = new List<ChannelContext>();
            if (prmCtrl.IsSync)
            {
                ISyncTimeGraphControl control;
                foreach (ISyncGraphControl ctrl in this.m_SyncGraphList)
                {
                    control = ctrl as ISyncTimeGraphControl;
                    if (control == null) { continue; }

                    if (control.IsSync)
                    {
                        list.Add(control.ChContext);
                    }
                }
            }
            return list.ToArray();
        }

        public event OverWriteGraphEventHandler OverWriteGraphEvent;
        public delegate void OverWriteGraphEventHandler(object sender, System.Windows.Forms.UserControl Target, bool IsExcute);

        /// <summary>
        /// With no subscriber, raising the event does nothing.
        /// </summary>
        protected virtual void OnOverWriteGraphEvent(object sender, System.Windows.Forms.UserControl Target, bool IsExcute)
        {
            if (this.OverWriteGraphEvent != null)
            {
                this.OverWriteGraphEvent(sender, Target, IsExcute);
            }
        }
        public void ExcuteOverWriteGraph(System.Windows.Forms.UserControl Target, bool IsExcute)
        {
            // The sender is EventArgs.Empty, not this instance, so handlers cannot use sender to
            // find the registry.
            OnOverWriteGraphEvent(EventArgs.Empty, Target, IsExcute);
        }

        /// <summary>
        /// Assigned by outside code. ExcuteShowSaveDialog does nothing while it is null.
        /// </summary>
        public Action<ChannelContext, bool> ShowSaveDialog { get; set; }
        public void ExcuteShowSaveDialog(ChannelContext context, bool isWave)
        {
            if (this.ShowSaveDialog == null)
            {
                return;
            }
            this.ShowSaveDialog(context, isWave);
        }

        /// <summary>
        /// Read-only to callers. It returns the EventItem created with the instance, so all callers
        /// share the same one.
        /// </summary>
        public VenusCore.Gears.Modules.EventAggregator.EventItem ExecuteTonalCalculation
        {
            get { return this.execteTonalCalculation; }
            private set { this.execteTonalCalculation = value; }
        }
    }
}
