/*
 * Handles the graph's right-click menu: zoom, zoom undo, capture, statistics calculation, integral
 * or differential and frequency weighting choices, and copying the list. The private tool-strip
 * handlers mostly pack their arguments into an ArrayList and pass it to OnmenuGraphClick, and the
 * public menu*_Click methods do the work. Long-running actions follow one order: back up the
 * project, run a Pre step on this graph and then on each synced graph through
 * VenusSynchro.SyncControlRun, and call DataContextController.ReadAndCalc with an onCompleted
 * callback that either restores or finishes. These steps share state through ChContext.Parameter's
 * select, calc and monitor ranges, the m_GraphX Back and Undo bounds, IsCalc and IsProjectLoading.
 */
#define DEBUG
#undef LOG

using System;
using System.Collections;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Drameza.CalculationModule;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Contexts;
using VenusCommon;
using VenusCommon.Interface;
using VenusCommon.Controllers;
using VenusCore.Gears.Calc;
using Infragistics.Win.UltraWinTabControl;
using VenusCore;

namespace VenusGraphController.UserControllers
{
    public partial class TileBaseLineBarGraph : UserControl, ISyncTimeGraphControl, ISyncGraphControl
    {
        #region Event
        /// <summary>
        /// Releasing a key sets both cursor step counters back to 1, so the next key press starts
        /// again from the base step.
        /// </summary>
        void tChart1_KeyUp(object sender, KeyEventArgs e)
        {
            mCursorIncrement = 1;
            mCursorAddCnt = 1;
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Raises ChangeAnalysisRange with the given tick range; with no subscribers nothing
        /// happens. The zoom undo paths call it only for the graph that started the action, not for
        /// its synced partners.
        /// </summary>
        public void OnChangeAnalysisRange(long start, long end)
        {
            if (ChangeAnalysisRange != null)
            {
                ChangeAnalysisRange(this, new ChangeAnalysisRangeEventArgs(start, end));
            }
        }
        #endregion

        #region メニュー(ズームと戻す)処理
        /// <summary>
        /// メニューズームイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiZoom_Click(object sender, EventArgs e)
        {
            // The zoom item sends an empty argument list; the zoom itself runs in menuZoom_Click
            // after the range check.
            ArrayList param = new ArrayList();
            this.OnmenuGraphClick(sender, param);
        }
        /// <summary>
        /// 基本データを表示しているlistViewのCM（解析:ズーム）クリック
        /// <para> 選択範囲からズームする </para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="param"></param>
#region IContextMenuListView_Impliment IContextMenuListViewのImplimentFunction
        public void menuZoom_Click(object sender, ArrayList param)
        {
            // When IsPointInRange rejects the selected time range for this channel's calc
            // parameters, a warning is shown in the language chosen in the settings and the method
            // returns without zooming.
            if (!CommonFunction.GetInstance().IsPointInRange(this.ChContext, this.ChContext.Parameter.ToCalcParameter(this.ChContext.Project), this.ChContext.Parameter.TimeGraphSelectRange.Start, this.ChContext.Parameter.TimeGraphSelectRange.End)) //範囲チェック(0.00秒は表示さない)
            {
                bool _isjapan = VenusSettingData.GetInstance().IsJapanease;
                MessageBox.Show(this, m_xml.GetXMLString("MESSAGE_TEXT_TOO_SHORT_MONITORSELECT", _isjapan),
                    m_xml.GetXMLString("MESSAGE_TITLE_COMMON", _isjapan),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }
            this.ProcZoom();
        }
#endregion
        #endregion

        /// <summary>
        /// IContextMenuListViewとIContextMenuGraph共通
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
#region メニューの項目マーカーモード
        private void tsmiMarkerMode_Click(object sender, EventArgs e)
        {
            // Passes the inverse of the item's current check state, so each click toggles marker
            // mode.
            this.OnChangeMarkerMode(!tsmiMarkerMode.Checked);
        }
#endregion

#region メニューの項目グラフをキャプチャ

        private void tsmiGraphCapture_Click(object sender, EventArgs e)
        {
            // Capture needs no arguments, so an empty list is sent.
            ArrayList param = new ArrayList();
            this.OnmenuGraphClick(sender, param);
        }
#endregion
#region IContextMenuListView_Impliment IContextMenuListViewのImplimentFunction
        /// <summary>
        /// ListViewのメニュー項目"グラフをキャプチャ"が選択された時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="param"></param>
        public void menuGraphCapture_Click(object sender, ArrayList param)
        {
            // 画面の再描画を行う
            // これをやらないとズーム時に範囲選択カーソルが表示されたままキャプチャ保存される
            this.Refresh();
            // GraphCapture呼び出し
            CommonFunction.GetInstance().MakeCaptureGraph(this.Parent.Parent.Parent);
        }
#endregion
        /// <summary>
        /// IContextMenuListViewとIContextMenuGraph共通
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
#region メニューの項目計算
        private void tsmiCalc_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            // The single argument is the current statistics type for the effective time-analysis
            // type. That type comes from the GV settings when GV is enabled and from the normal
            // analysis otherwise. BandLevel sends the octave type and anything else sends the FFT
            // type. menuCalc_Click reads it back from param[0].
            if ((this.ChContext.Parameter.GvAnalysis.IsEnabled == false
                && this.ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
                ||
                (this.ChContext.Parameter.GvAnalysis.IsEnabled == true
                && this.ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel))
            {
                param.Add(this.ChContext.Parameter.StatsTypeOct);
            }
            else
            {
                param.Add(this.ChContext.Parameter.StatsTypeFft);
            }
            this.OnmenuGraphClick(sender, param); 
        }
#endregion
        /// <summary>
        /// 基本データを表示しているlistViewのCM（統計:FFT・Octave）クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="param"></param>
#region IContextMenuListView_Impliment IContextMenuListViewのImplimentFunction
        public void menuCalc_Click(object sender, ArrayList param)
        {
            // 選択範囲の判定
            if (!CommonFunction.GetInstance().IsPointInRange(ChContext, ChContext.Parameter.ToCalcParameter(ChContext.Project), ChContext.Parameter.TimeGraphSelectRange.Start, ChContext.Parameter.TimeGraphSelectRange.End, true))
            {
                //範囲が足りなかった
                bool isJapanease = VenusSettingData.GetInstance().IsJapanease;
                string message = "";                
                // The message depends on whether this channel is synchronized, so the user is told
                // which kind of range is missing.
                if (ChContext.Parameter.IsSync)
                {
                    message = m_xml.GetXMLString("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_CALC_SYNC", isJapanease);
                }
                else
                {
                    //not sync
                    message = m_xml.GetXMLString("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_CALC", isJapanease);
                }


                MessageBox.Show(this as IWin32Window, message,
                     m_xml.GetXMLString("MESSAGE_TITLE_COMMON", isJapanease),
                     MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // 計算対象のコンテキスト
            var contexts = VenusSynchro.Instance.GetSyncContext(this).Concat(new ChannelContext[] { ChContext });

            // Records whether any MTVV context had its start moved up to ten seconds, so that one
            // warning is shown after the loop instead of one per context.
            bool isRange = false;
            //GVの計算区間が計測区間内に入っているか
            foreach (var context in contexts)
            {
                // Only contexts running MTVV GV analysis are checked here; all other contexts pass
                // unchecked.
                if (context.Parameter.GvAnalysis.IsMTVVAnalysis)
                {
                     SelectRange gvSelectRange = context.Parameter.TimeGraphSelectRange;
                     // For FFT the range is first narrowed by GetFFTCalcRange from the sampling
                     // rate, frame and overlap lengths, window and monitor range, and is then
                     // converted by GetFFTFrameRange. The ten-second checks below apply to that
                     // converted range.
                     if (context.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                     {
                         //GV解析のFFTの計算対象範囲はFFTを計算する場合は最短時間が「周波数分割数/サンプリング周波数」
                         //        リングバッファ内のFFT計算対象区間がフレーム長+オーバーラップ長+10秒 なくても計算してよいが
                         //        開始時間が10000000(10秒)以上であること。
                         //[上記はTimeReportDlgの判定から抜粋]
                         gvSelectRange = Functions.GetFFTCalcRange(context.Parameter.SamplingRate, context.Parameter.GvAnalysis.FrameLength,
                                    context.Parameter.GvAnalysis.OverlapLength, context.Parameter.GvAnalysis.WindowType,
                                    context.Parameter.MonitorSelectRange, gvSelectRange);
                         //経過時間区間をフレーム数に変換
                         gvSelectRange = Functions.GetFFTFrameRange(context.Parameter, gvSelectRange);
                     }
                     // 10,000,000 ticks is ten seconds at DateTime's 100 ns tick. A range ending
                     // at or before that point leaves nothing to calculate, so the whole action
                     // stops. For example, an End of 8,000,000 shows the error and returns before
                     // any backup is made.
                     if (gvSelectRange.End <= 10000000)
                     {
                         //メッセージ表示
                         MsgBox.Show("GvCalculationErrorForRightClick", MessageBoxButtons.OK , MessageBoxIcon.Exclamation, "");
                         return;
                     }
                     // Clips the start to ten seconds. For example, 4,000,000..30,000,000 becomes
                     // 10,000,000..30,000,000 and isRange is set.
                     if (gvSelectRange.Start < 10000000)
                     {
                         gvSelectRange.Start = 10000000;
                         isRange = true;
                     }
                     if (context.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                     {
                         //FFTまでの計算でも開始時刻から計算可能なように再計算する。
                         long FrameNum = Functions.GetFrameNum(context.Parameter.GvAnalysis.FrameLength,
                            context.Parameter.GvAnalysis.OverlapLength, context.Parameter.SamplingRate,
                            context.Parameter.GvAnalysis.WindowType, gvSelectRange, -1, -1);
                         // GetFrameNum counts the FFT frames that fit the clipped range. Zero or
                         // fewer means the shortened range cannot hold a single frame, so the
                         // action is aborted.
                         if (FrameNum <= 0)
                         {
                             MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                             return;
                         }
                     }
                }
            }

            // Raised once after every context passed, to tell the user that the start was moved to
            // ten seconds.
            if (isRange)
            {
                //10sec未満になった旨のメッセージ
                MsgBox.Show("GvCalculationWarning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, ""); 
            }
            
            // The snapshot is taken before any parameter changes, so the cancel path can Restore
            // it; the success path later deletes it.
            VenusCommon.Core.Instance.Project.BackUp();
            // 統計グラフの計算タイプを保存する
            if ((this.ChContext.Parameter.GvAnalysis.IsEnabled == false
                && this.ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
                ||
                (this.ChContext.Parameter.GvAnalysis.IsEnabled == true
                && this.ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel))
            {
                // param[0] is stored as the octave type for BandLevel or as the FFT type for
                // Spectrogram. For any other effective time-analysis type neither is stored. The
                // cast throws InvalidCastException if the argument's type does not match the
                // branch.
                this.ChContext.Parameter.StatsTypeOct = (CalcTypeOct)param[0];
            }
            else if ((this.ChContext.Parameter.GvAnalysis.IsEnabled == false
                && this.ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                ||
                (this.ChContext.Parameter.GvAnalysis.IsEnabled == true
                && this.ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram))
            {
                this.ChContext.Parameter.StatsTypeFft = (CalcTypeFft)param[0];
            }
            // When no calc range exists yet and GV is enabled, the FFT statistics type is forced
            // to Max, overriding any value stored just above.
            if (ChContext.Parameter.TimeGraphCalcRange.IsZero)
            {
                if (ChContext.Parameter.TimeGraphCalcRange.IsZero && ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    this.ChContext.Parameter.StatsTypeFft = CalcTypeFft.Max;
                }
            }
            // 計算に必要なコンテキスト
            var reads = VenusSynchro.Instance.GetSyncContext(this).Concat(new ChannelContext[] { ChContext }).ToArray();

            // キャンセル時に復元するためのアクション
            Action<bool> onCompleted = new Action<bool>(
                isCancel =>
                {
                    // キャンセル時
                    if (isCancel)
                    {
                        // 戻す
                        VenusCommon.Core.Instance.Project.Restore();
                        // 計算キャンセルの前処理
                        SyncProcCalcCancel();
                        // 同期計算キャンセル
                        VenusSynchro.Instance.SyncControlRun(this, (c) => 
                        {
                            c.SyncProcCalcCancel();
                        });
                    }
                    else
                    {
                        // アクティブな描画
                        var activePanel = VenusSettingData.GetInstance().activePanel;
                        // On success the recalculated graph is the loaded TileBaseLineBarGraph in
                        // the sync list whose parameter is the active panel's, which need not be
                        // this graph. Its own ProcCalc runs first and then its synced partners'
                        // ProcCalc.
                        TileBaseLineBarGraph activeGraph = null;
                        foreach (var graph in VenusSynchro.Instance.SyncGraphList)
                        {
                            if (graph.ChContext.IsLoaded
                                && graph is ISyncTimeGraphControl
                                && (graph as ISyncTimeGraphControl) is TileBaseLineBarGraph
                                && graph.ChContext.Parameter == activePanel.Parameter)
                            {
                                activeGraph = graph as TileBaseLineBarGraph;
                                break;
                            }
                        }
                        // If no graph matches the active panel, no statistics are recomputed, but
                        // the backup is still deleted.
                        if (activeGraph != null)
                        {
                            activeGraph.ProcCalc();
                            // 計算
                            VenusSynchro.Instance.SyncControlRun(activeGraph, (c) =>
                            {
                                c.SyncProcCalc();
                            });
                        }
                        // The backup is discarded only on success; the cancel branch has used it
                        // to restore the project.
                        VenusCommon.Core.Instance.Project.DeleteBackUp();
                    }
                });

            // 計算前処理
            SyncProcCalcPre();
            // Pre runs on this graph first and then on every synced graph, before ReadAndCalc. It
            // fixes each TimeGraphCalcRange, which ProcCalc later reads.
            VenusSynchro.Instance.SyncControlRun(this, (c)=> { c.SyncProcCalcPre(); });

            //
            // contextをroringのView状態にして計算して、グラフ表示をさせる
            // 計算終了後には選択区間にズームされた状態にする
            //
            DataContextController.ReadAndCalc(reads, onCompleted, ReadMask.Calc, isVisibleCancel: false);
        }
#endregion
        /// <summary>
        /// Fixes the calc range before a calculation. When the effective frequency analysis is FFT,
        /// the current select range is copied and then passed through AjustSelectRange. Otherwise
        /// the chart first confirms its selection with SelectRange and its SelectedRange is used.
        /// </summary>
        public void SyncProcCalcPre()
        {
            if (ChContext.Parameter.GvAnalysis.IsEnabled == false && ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT
                || (ChContext.Parameter.GvAnalysis.IsEnabled == true && ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT))
            {
                // The property and SetTimeGraphCalcRange are both given the same range, here and
                // in every branch below.
                ChContext.Parameter.TimeGraphCalcRange = ChContext.Parameter.TimeGraphSelectRange;
                ChContext.Parameter.SetTimeGraphCalcRange(ChContext.Parameter.TimeGraphSelectRange);
                //マウス点で半分に分けて四捨五入し、計算範囲に含まれるFFTフレームを経て作成する。

                AjustSelectRange();
            }
            else
            {
                // The chart is asked to confirm its selection before its SelectedRange is read.
                tChart1.SelectRange();
                ChContext.Parameter.TimeGraphCalcRange = tChart1.SelectedRange;
                ChContext.Parameter.SetTimeGraphCalcRange(tChart1.SelectedRange);
            }

            //GV同期計算の場合には計算範囲をFFT計算区間に強制的に合わせる
            if (ChContext.Parameter.GvAnalysis.IsMTVVAnalysis)
            {
                //選択範囲
                SelectRange sRange = tChart1.SelectedRange;

                // For MTVV the calc range is rebuilt from the chart's selection with the start
                // raised to ten seconds, overriding what the branches above set, including any FFT
                // adjustment. For example, a selection from 2 s to 25 s gives a calc range from 10
                // s to 25 s. The chart's selection is moved as well, so the display matches.
                if (tChart1.SelectedRange.Start < 10000000)
                {
                    sRange.Start = 10000000;
                    //グラフの整合性をとるため選択範囲を変更する。
                    tChart1.SetSelectRange(sRange);
                }

                // Applied even when no clipping was needed, so MTVV always uses the chart's
                // selection rather than an FFT-adjusted range.
                ChContext.Parameter.TimeGraphCalcRange = sRange;
                ChContext.Parameter.SetTimeGraphCalcRange(sRange);
            }
        }

        #region キャンセル用
        /// <summary>
        /// 同期計算キャンセル
        /// </summary>
        public void SyncProcCalcCancel()
        {
            // 戻す
            this.tChart1.SetSelectRange(ChContext.Parameter.TimeGraphCalcRange);
        }

        /// <summary>
        /// 同期計算
        /// </summary>
        public void SyncProcCalc()
        {
            // 統計計算を行う
            ProcCalc();
        }
        #endregion

        /// <summary>
        /// メニュー"[Undo]ズーム"処理(同期は不可)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiZoomUndo_Click(object sender, EventArgs e)
        {
            // Undo sends no arguments; the work happens in ProcZoomUndo, reached through
            // menuZoomUndo_Click.
            ArrayList param = new ArrayList();
            this.OnmenuGraphClick(sender, param);            
        }

        /// <summary>
        /// コンテキストメニュー［複製］が押された場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiDuplicateGraph_Click(object sender, EventArgs e)
        {
            // Duplication is handed entirely to OnDuplicateGraph.
            this.OnDuplicateGraph();
        }

        /// <summary>
        /// 基本データを表示しているlistViewのCM（ズーム:戻る）項目クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="param"></param>
        public void menuZoomUndo_Click(object sender, ArrayList param)
        {
            // Zoom undo always includes the synced graphs through ProcZoomUndo.
            ProcZoomUndo();
        }

        /// <summary>
        /// ズーム undo処理
        /// </summary>
        private void ProcZoomUndo()
        {
            // Uses the same shape as the calculation: snapshot, Pre on this graph and its
            // partners, then ReadAndCalc with every data kind. Cancel restores the project and
            // puts back the axis saved in the Undo fields. Success redraws the lines.
            var reads = VenusSynchro.Instance.GetSyncContext(this).Concat(new ChannelContext[] { ChContext }).ToArray();

            // Built before the backup and the Pre steps, but it runs only after ReadAndCalc
            // finishes or is cancelled.
            Action<bool> onCompleted = new Action<bool>(
                isCancel =>
                {
                    // キャンセル時
                    if (isCancel)
                    {
                        // 戻す
                        VenusCommon.Core.Instance.Project.Restore();
                        // キャンセル時
                        SyncProcZoomUndoCancel(false);

                        // Partners get sync true, so only the initiating graph raises
                        // ChangeAnalysisRange.
                        VenusSynchro.Instance.SyncControlRun(this, (c) =>
                        {
                            c.SyncProcZoomUndoCancel(true);
                        });
                    }
                    else
                    {
                        SyncProcZoomUndo();

                        VenusSynchro.Instance.SyncControlRun(this, (c) =>
                        {
                            c.SyncProcZoomUndo();
                        });
                    }
                }
                );

            // The snapshot is taken before any Pre step changes the axis or the ranges.
            VenusCommon.Core.Instance.Project.BackUp();

            // The initiating graph passes false and so raises ChangeAnalysisRange once for the
            // whole group.
            SyncProcZoomUndoPre(false);

            VenusSynchro.Instance.SyncControlRun(this, (c) =>
            {
                c.SyncProcZoomUndoPre(true);
            });

            DataContextController.ReadAndCalc(reads, onCompleted, ReadMask.ALL);
        }
        #region バックアップとアンドゥーメニュー処理

        /// <summary>
        /// 同期ズーム前処理
        /// </summary>
        /// <param name="sync"></param>
        public void SyncProcZoomUndoPre(bool sync = false)
        {
            // The current axis bounds are saved into the Undo fields before being replaced, so
            // SyncProcZoomUndoCancel can put them back. The Back fields hold the range to return
            // to.
            m_GraphX_MinUndo = m_GraphX_Min;
            m_GraphX_MaxUndo = m_GraphX_Max;

            if (!sync)
            {
                // Only the initiating graph reports the new range; synced graphs are given true
                // and skip this.
                OnChangeAnalysisRange(m_GraphX_MinBack, m_GraphX_MaxBack);
            }

            bool isJapanease = VenusSettingData.GetInstance().IsJapanease;

            // The axis is set to the Back bounds. Going through DateTime leaves the tick values
            // unchanged, but the constructor throws ArgumentOutOfRangeException for negative
            // ticks.
            graphBase.GraphAxesXForTime(tChart1, m_GraphX_MinBack, m_GraphX_MaxBack);
            DateTime timeMin = new DateTime(m_GraphX_MinBack);
            DateTime timeMax = new DateTime(m_GraphX_MaxBack);
            // The monitor range now equals the Back bounds the axis was just given.
            this.ChContext.Parameter.MonitorSelectRange = new SelectRange(timeMin.Ticks, timeMax.Ticks);
            //選択済みの範囲を記憶し直しておく
            if (ChContext.Parameter.TimeGraphCalcRange.IsZero == false)
            {
                //計算済み
                IsCalc = false;
                // For a graph that has a calculation, IsCalc is cleared and the calc range is
                // reset to the new monitor range. For FFT it is then adjusted again by
                // AjustSelectRange.
                ChContext.Parameter.TimeGraphCalcRange = ChContext.Parameter.MonitorSelectRange;
                if ((ChContext.Parameter.GvAnalysis.IsEnabled == false
                    && ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    ||
                    (ChContext.Parameter.GvAnalysis.IsEnabled == true
                    && ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT))
                {
                    //マウス点で半分に分けて四捨五入し、計算範囲に含まれるFFTフレームを経て作成する。
                    AjustSelectRange();
                }
            }
        }
        #endregion

        #region Undo処理(同期は不可)

        /// <summary>
        /// 同期Undoキャンセル処理
        /// </summary>
        /// <param name="sync"></param>
        public void SyncProcZoomUndoCancel(bool sync = false)
        {
            // Only the initiating graph reports the restored range, the same way
            // SyncProcZoomUndoPre does.
            if (!sync)
            {
                OnChangeAnalysisRange(m_GraphX_MinUndo, m_GraphX_MaxUndo);
            }

            bool isJapanease = VenusSettingData.GetInstance().IsJapanease;

            // The axis returns to the bounds that SyncProcZoomUndoPre saved before it changed
            // them.
            this.graphBase.GraphAxesXForTime(tChart1, m_GraphX_MinUndo, m_GraphX_MaxUndo);
            DateTime timeMin = new DateTime(m_GraphX_MinUndo);
            DateTime timeMax = new DateTime(m_GraphX_MaxUndo);

            // The monitor range follows the restored axis bounds tick for tick.
            this.ChContext.Parameter.MonitorSelectRange = new SelectRange(timeMin.Ticks, timeMax.Ticks);
            //選択済みの範囲を記憶し直しておく
            if (ChContext.Parameter.TimeGraphCalcRange.IsZero == false)
            {
                //計算済み
                IsCalc = false;
                // For a graph that has a calculation, the calc range again follows the restored
                // monitor range and IsCalc is cleared.
                ChContext.Parameter.TimeGraphCalcRange = ChContext.Parameter.MonitorSelectRange;
                if ((ChContext.Parameter.GvAnalysis.IsEnabled == false
                    && ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    ||
                    (ChContext.Parameter.GvAnalysis.IsEnabled == true
                    && ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT))
                {
                    //マウス点で半分に分けて四捨五入し、計算範囲に含まれるFFTフレームを経て作成する。
                    AjustSelectRange();
                }
            }
        }

        /// <summary>
        /// 同期Undo
        /// </summary>
        public void SyncProcZoomUndo()
        {
            // After the data is read, the lines are rebuilt and the stored select range is marked
            // again on the chart.
            MakeLine();
            // 選択済みの範囲を選択状態にして表示しおく
            this.tChart1.SetSelectiongRange(ChContext.Parameter.TimeGraphSelectRange);
            //初期状態にはUNDOはできない様に制御する

            this.ClearZoom();
            // ClearZoom has just zeroed both Back fields, so this evaluates to false and Undo
            // stays disabled.
            tsmiZoomUndo.Enabled = (m_GraphX_MaxBack == 0 && m_GraphX_MinBack == 0) ? false : true;
            // Zoom and Calc are enabled only while a non-zero select range exists.
            bool enable2 = (ChContext.Parameter.TimeGraphSelectRange.IsZero) ? false : true;
            tsmiZoom.Enabled = tsmiCalc.Enabled = enable2;
        }

        /// <summary>
        /// Both Back fields set to zero mean there is no zoom to return to; the Undo item is
        /// disabled to match.
        /// </summary>
        public void ClearZoom()
        {
            m_GraphX_MinBack = m_GraphX_MaxBack = 0;
            tsmiZoomUndo.Enabled = false;
        }
        #endregion
        #region 計算動作

        /// <summary>
        /// 統計処理
        /// </summary>
        private void ProcCalc()
        {
            // A calc range counts as valid only when Start >= 0, End > 0 and IsZero is false. A
            // valid range is drawn by MakeGraph, its values are refreshed, and IsCalc is set.
            // Otherwise the frequency graph and calc grid are cleared.
            if (this.ChContext.Parameter.TimeGraphCalcRange.Start >= 0
                && this.ChContext.Parameter.TimeGraphCalcRange.End > 0
                && !this.ChContext.Parameter.TimeGraphCalcRange.IsZero)     //選択範囲の判定
            {
                this.tileBaseBarGraphCalc.MakeGraph(this.ChContext,
                    this.ChContext.Parameter.TimeGraphCalcRange.Start,
                    this.ChContext.Parameter.TimeGraphCalcRange.End);
                this.listCtrl.UpdateCalcValues();
                // Tab switching is skipped while a project is loading, so loading does not change
                // which tab is shown.
                if (!IsProjectLoading)
                {
                    this.listCtrl.BringToFrontTab(TABKEY.CALC);
                }
                IsCalc = true;
            }
            else //選択範囲が無い場合
            {
                this.tileBaseBarGraphCalc.ClearFreqGraph();
                this.listCtrl.ClearCalcGrid();
            }
            // Reset in both branches, so only the first ProcCalc after a load skips the tab
            // switch.
            IsProjectLoading = false;
        }
        #endregion

        /// <summary>
        /// メニュー"[別ウィンドウで]表示"処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiCopyList_Click(object sender, EventArgs e)
        {
            // Copying needs no arguments; menuCopyList_Click reads the selected tab itself.
            ArrayList param = new ArrayList();
            this.OnmenuGraphClick(sender, param);
        }
        /// <summary>
        /// メニュー"[別ウィンドウで]表示"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="param"></param>
        public void menuCopyList_Click(object sender, ArrayList param)
        {
            // The selected tab index is turned into its decimal string and parsed as a TABKEY, so
            // the copy depends on the tab order matching the TABKEY values.
            int index = this.listCtrl.SelectedIndex;
            TABKEY tabKey = ParseExtends.EnumParse<TABKEY>(index.ToString());
            this.listCtrl.SetClipboard(tabKey);
        }
        #region ListViewの表示範囲を初期化する関数

        /// <summary>
        /// Raises ChangeCursorPosition with the tick range; with no subscribers nothing happens.
        /// </summary>
        public void OnChangeCursorPosition(long start, long end)
        {
            if (ChangeCursorPosition != null)
            {
                ChangeCursorPosition(this, new ChangeCursorPositionEventArgs(start, end));
            }
        }
        #endregion

        /// <summary>
        /// Each integral or differential handler sends a label and an IntegralDifferential value.
        /// ProcIntegralOrDifferential uses only param[1].
        /// </summary>
        private void tsmiTwoTimesIntegral_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            param.Add("∫∫");
            param.Add(IntegralDifferential.Integral2);
            this.OnmenuGraphClick(sender, param);
        }

        private void tsmiOnceIntegral_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            param.Add("∫");
            param.Add(IntegralDifferential.Integral1);
            this.OnmenuGraphClick(sender, param);
        }

        private void tsmiNoneIntegral_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            // The "none" choice sends null as param[1], which clears the setting.
            param.Add("");
            param.Add(null);
            this.OnmenuGraphClick(sender, param);
        }

        private void tsmiOnceDifferential_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            param.Add("δ");
            param.Add(IntegralDifferential.Differential1);
            this.OnmenuGraphClick(sender, param);
        }

        private void tsmiTwoTimesDifferential_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            param.Add("δδ");
            param.Add(IntegralDifferential.Differential2);
            this.OnmenuGraphClick(sender, param);
        }

        public void menuIntegralOrDifferential_Click(object sender, ArrayList param)
        {
            this.ProcIntegralOrDifferential(sender, param);
        }

        private void ProcIntegralOrDifferential(object sender, ArrayList param)
        {
            // The old value is kept so the cancel path can put it back.
            IntegralDifferential? back = this.ChContext.Parameter.StatsIntegralDifferential;
            // Both branches store param[1], so a null argument leaves the setting null.
            if (param[1] != null)
            {
                this.ChContext.Parameter.StatsIntegralDifferential = (IntegralDifferential?)param[1];
            }
            else
            {
                this.ChContext.Parameter.StatsIntegralDifferential = null;
            }
            // Cleared because the statistics no longer match the new setting.
            this.IsCalc = false;

            // Only this channel is re-read; synced graphs are not involved.
            var context = new ChannelContext[] { ChContext };

            Action<bool> onCompleted = new Action<bool>(
                isCancel =>
                {
                    // On cancel only the setting is restored; the menu check marks and graphs are
                    // left as they were.
                    if (isCancel)
                    {
                        // キャンセルした場合は戻しておく
                        ChContext.Parameter.StatsIntegralDifferential = back;
                        return;
                    }

                    // On success the check mark moves to the clicked item within
                    // tsmiDifferentialAndIntegralCalc. Both subgraphs repaint their integral
                    // labels, and the lines are rebuilt.
                    SelectCheckedContextMenuItem(sender, this.tsmiDifferentialAndIntegralCalc);

                    this.tileBaseBarGraphCursor.tsmiIntegral_Paint();
                    this.tileBaseBarGraphCalc.tsmiIntegral_Paint();
                    this.MakeLine();
                }
                );

            DataContextController.ReadAndCalc(context, onCompleted, ReadMask.ALL);
        }

        private void tsmiNoneWeighting_Click(object sender, EventArgs e)
        {
            // "None" maps to Z weighting rather than to null, so param[1] always holds a value.
            ArrayList param = new ArrayList();
            param.Add("");
            param.Add(FrequencyWeighting.Z);
            this.OnmenuGraphClick(sender, param);
        }

        private void tsmiAWeighting_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            param.Add("A");
            param.Add(FrequencyWeighting.A);
            this.OnmenuGraphClick(sender, param);
        }

        private void tsmiCWeighting_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            param.Add("C");
            param.Add(FrequencyWeighting.C);
            this.OnmenuGraphClick(sender, param);
        }

        private void tsmiGWeighting_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            param.Add("G");
            param.Add(FrequencyWeighting.G);
            this.OnmenuGraphClick(sender, param);
        }

        private void tsmiLvzWeighting_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            param.Add("Lvz");
            // The label "Lvz" pairs with LvV here, and "Lvxy" pairs with LvH in the next handler.
            param.Add(FrequencyWeighting.LvV);
            this.OnmenuGraphClick(sender, param);
        }

        private void tsmiLvxyWeighting_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            param.Add("Lvxy");
            param.Add(FrequencyWeighting.LvH);
            this.OnmenuGraphClick(sender, param);
        }

        private void tsmiCAWeighting_Click(object sender, EventArgs e)
        {
            ArrayList param = new ArrayList();
            param.Add("CA");
            // The label "CA" pairs with CtoA.
            param.Add(FrequencyWeighting.CtoA);
            this.OnmenuGraphClick(sender, param);
        }

        public void menuWeighting_Click(object sender, ArrayList param)
        {
            this.ProcFrequencyWeighting(sender, param);
        }

        private void ProcFrequencyWeighting(object sender, ArrayList param)
        {
            // The old weighting is kept for the cancel path. The cast to the non-nullable enum
            // would throw on null, but every handler here sends a value.
            FrequencyWeighting back = this.ChContext.Parameter.StatsFrequencyWeighting;
            this.ChContext.Parameter.StatsFrequencyWeighting = (FrequencyWeighting)param[1];
            this.IsCalc = false;

            var context = new ChannelContext[] { ChContext };

            Action<bool> onCompleted = new Action<bool>(
                isCancel =>
                {
                    // On cancel only the weighting is restored; the check marks stay where they
                    // were.
                    if (isCancel)
                    {
                        // キャンセルした場合は戻しておく
                        this.ChContext.Parameter.StatsFrequencyWeighting = back;
                        return;
                    }

                    // On success the check mark moves within tsmiFreqWeightingCalc and the lines
                    // are rebuilt.
                    SelectCheckedContextMenuItem(sender, this.tsmiFreqWeightingCalc);
                    this.MakeLine();
                }
                );

            DataContextController.ReadAndCalc(context, onCompleted, ReadMask.ALL);
        }

        #region ISyncGraphControlのメンバ

        public void SetRangeTime(long start, long end)
        {
            // Spans under 10,000 ticks (1 ms), including negative spans, clear and disable both
            // boxes. For example, start 0 and end 5,000 are cleared. Start 20,000,000 and end
            // 50,000,000 with BaseTime 12:00:00 show 12:00:02 and 12:00:05.
            if ((end - start) < 10000)
            {
                this.mdtxtStart.ClearValue();
                this.mdtxtEnd.ClearValue();
                this.mdtxtStart.Enabled = false;
                this.mdtxtEnd.Enabled = false;
            }
            else
            {
                // The boxes show absolute times: BaseTime plus each tick offset.
                DateTime baseTime = ChContext.Parameter.BaseTime;

                mdtxtStart.Value = baseTime.AddTicks(start);
                mdtxtEnd.Value = baseTime.AddTicks(end);
                mdtxtStart.Enabled = true;
                mdtxtEnd.Enabled = true;
            }
        }
        #endregion




        /// <summary>
        /// 時刻表示形式が変更されていたら表示をかえる
        /// </summary>
        private void UpdateTimeFormat()
        {
            // The label and both boxes take one shared date format and decimal separator, cast
            // from the integer settings.
            this.lblCurrentX.DisplayType =
            mdtxtStart.DisplayType = mdtxtEnd.DisplayType = (DateFormatType)VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate;
            this.lblCurrentX.SeparatorType =
            mdtxtStart.SeparatorType = mdtxtEnd.SeparatorType = (SeparatorType)VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal;
            // A DispFormatTime of 1 turns on absolute format for all three controls; any other
            // value turns it off.
            mdtxtStart.IsAbsoluteFormat = mdtxtEnd.IsAbsoluteFormat = lblCurrentX.IsAbsoluteFormat = (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1);
        }
    }
}
