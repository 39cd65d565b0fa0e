using System;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.Printing;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCommon.Queue;
using VenusCommon.Data;
using VenusCommon.Device;
using VenusGraphController.UserControllers;
using VenusSetupController.ViewControllers;
using VenusDialogController.ViewController;
using VenusDialogController.View;
using VenusCommon.Controllers.Infomations;
using VenusCore.Gears;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Devices;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Parameters.Areas;
using VenusCore.Gears.Parameters.MonitorArea;
using VenusCore.Gears.TimeAdjustment;
using Microsoft.Practices.ObjectBuilder2;
using Drameza.CSMathLib;
using Drameza.Standard.Core;
using Drameza.Standard.Core.Calc;
using Color = System.Drawing.Color;
using VenusView.Interface;
using VenusCore.FileReader;
using VenusCore.Log;
using VenusCore.ProcCompany;
using VenusCore.Data;
using VenusGraphController.UserControllers.Settings;
using Drameza.CalculationModule;

namespace Venus.Views
{
    public partial class VenusMain : Form
    {
        #region MakeForm

        private void btnTemplateSetting_Click(object sender, EventArgs e)
        {
            if (!CanLoadTemplete(cmbTemplateList.Text))
            {
                MsgBox.Show("MESSAGETEXT_TEMPLATE_RESTRICTED",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, cmbTemplateList.Text);
                return;
            } 
            bool isOpenFile = false;
            for (int i = 0; i < Core.Instance.Project.ChContexts.Length; i++)
            {
                if (Core.Instance.Project.ChContexts[i].IsLoaded)
                {
                    isOpenFile = true;
                    break;
                }
            }

            //テンプレートファイル読込異常時(Issue509対応)
            if (isOpenFile)
            {
                if (!(IsSameFile(m_Parameters)))
                {
                    MsgBox.Show("MESSAGETEXT_DIFF_FILE", MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation, "");
                    return;
                }
                //読み込んだ結果で再生OK判定を変更する。DATを開いた場合
                //（GVFFT,FFTとGVFFTが混在できないための判定）
                Parameter[] prms = m_Parameters
                    .Select((x, i) => new { context = Core.Instance.Project.ChContexts[i].Parameter, prm = x })
                    .Where(x => x.context.IsSync && x.prm.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    .Select(x => x.prm)
                    .ToArray();

                if (prms.Length > 0)
                {
                    Parameter prm = prms[0];
                    SelectRange wrange = prm.MonitorSelectRange;
                    if (!prm.MonitorSelectRangeTemp.IsZero)
                    {
                        wrange = prm.MonitorSelectRangeTemp;
                    }
                    SelectRange fftFrameWrange = prm.GetFFTFrameRange(wrange);
                    var pairs = Core.Instance.Project.ChContexts.Where(context => prms.Contains(context.Parameter));
                    if (pairs.Any(context =>
                    {
                        var range = context.Parameter.GetFFTFrameRange(context.Parameter.MonitorSelectRange);
                        return !CommonFunction.GetInstance().Is100MilliSecondsIncludeRange(context, context.Parameter.ToCalcParameter(context.Project), range.Start, range.End);
                    }))
                    {
                        MsgBox.Show("MESSAGETEXT_DIFF_FILE", MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation, "");
                        return;
                    }
                    if (!CommonFunction.GetInstance().IsExistsAverageCount(prms, fftFrameWrange.Start, fftFrameWrange.End))
                    {
                        MsgBox.Show("MESSAGETEXT_DIFF_FILE", MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation, "");
                        return;
                    }
                }

                for (int i = 0; i < m_Parameters.Length; i++)
                {
                    if (m_Parameters[i].Analysis.FreqAnalysisType == FreqAnalysisType.FFT ||
                        m_Parameters[i].GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        long endTick = VenusSynchro.Instance.GetIRangeEndToRelative(Core.Instance.Project.ChContexts[i].Parameter);
                        Parameter prm = m_Parameters[i];

                        if (!m_Parameters[i].GvAnalysis.IsEnabled)
                        {
                            int framelen = prm.Analysis.FrameLength;
                            int overlap = prm.Analysis.OverlapLength;
                            int samlingrate = prm.SamplingRate;
                            WindowType wintype = prm.Analysis.WindowType;
                            SelectRange range = prm.MonitorSelectRange;
                            SelectRange rangeorg = Core.Instance.Project.ChContexts[i].Parameter.MonitorSelectRange;
                            long framenum = Functions.GetFrameNum(framelen, overlap, samlingrate, wintype, range, rangeorg.Start, endTick);
                            if (framenum <= 0)
                            {
                                MsgBox.Show("MESSAGE_TEXT_ALERT_52", MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation, "");
                                return;
                            }
                            if (framenum < m_Parameters[i].Analysis.AverageCount)
                            {
                                m_Parameters[i].Analysis.AverageCount = framenum;
                            }
                        }
                        else
                        {
                            int framelen = prm.GvAnalysis.FrameLength;
                            int overlap = prm.GvAnalysis.OverlapLength;
                            int samlingrate = prm.SamplingRate;
                            WindowType wintype = prm.GvAnalysis.WindowType;
                            SelectRange range = prm.MonitorSelectRange;
                            SelectRange rangeorg = Core.Instance.Project.ChContexts[i].Parameter.MonitorSelectRange;
                            long framenum = Functions.GetFrameNum(framelen, overlap, samlingrate, wintype, range, rangeorg.Start, endTick);
                            if (framenum <= 0)
                            {
                                MsgBox.Show("MESSAGE_TEXT_ALERT_52", MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation, "");
                                return;
                            }
                            if (framenum < m_Parameters[i].GvAnalysis.AverageCount)
                            {
                                m_Parameters[i].GvAnalysis.AverageCount = framenum;
                            }
                        }
                    }
                    else
                    {
                        Parameter prm = m_Parameters[i];
                        ChannelContext context = Core.Instance.Project.ChContexts[i];
                        if (context.IsLoaded)
                        {
                            Parameter param = new Parameter(context.Parameter.No);
                            Parameter.SetLoadXml(param, Parameter.GetSaveXml(context.Parameter));

                            prm.No = context.Parameter.No;
                            param.Load(prm, false);

                            if (!CommonFunction.GetInstance().IsPointInRange(context
                                    , param.ToCalcParameter(context.Project)
                                    , context.Parameter.MonitorSelectRange.Start
                                    , context.Parameter.MonitorSelectRange.End, false, true, false))
                            {
                                MsgBox.Show("MESSAGETEXT_DIFF_FILE", MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation, "");
                                return;
                            }
                        }
                    }
                }
            }
            Core.Instance.Project.BackUp();

            //Issue509 X軸値が異常になる時があるのを修正
            string[] unit = new string[] { m_xml.GetXMLString("RESOURCE_BASIC_WAVE", true), m_xml.GetXMLString("RESOURCE_BASIC_V", true) };
            for (int i = 0; i < m_Parameters.Length; i++)
            {
                if (Core.Instance.Project.ChContexts.Length > i && !unit.Contains(m_Parameters[i].Axis.TimeAxisYUnit) && !m_Parameters[i].UseCalibrationInfo)
                {
                    m_Parameters[i].Axis.TimeAxisYUnit = Core.Instance.Project.ChContexts[i].Parameter.Axis.TimeAxisYUnit;
                }
            }
            //Issue509 X軸値が異常になる時があるのを修正

            if (isOpenFile)
            {
                for (int i = 0; i < m_Parameters.Length; i++)
                {
                    if (Core.Instance.Project.ChContexts.Length > i)
                    {
                        var context = Core.Instance.Project.ChContexts[i];
                        var prm = m_Parameters[i];

                        // #98 周波数分析設定をFFTにした際に表示範囲および範囲指定用マーカー位置が部分一致だと算出されない問題対応
                        if (prm.GvAnalysis.IsMTVVAnalysis)
                        {
                            SelectRange avRange = context.Parameter.MonitorSelectRange;
                            if (prm.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                            {
                                avRange = Functions.GetFFTCalcRange(context.Parameter.SamplingRate, prm.GvAnalysis.FrameLength, prm.GvAnalysis.OverlapLength, prm.GvAnalysis.WindowType, avRange, avRange);
                                avRange = prm.GetFFTFrameRange(avRange);
                            }

                            if (avRange.End <= 10000000L)
                            {
                                MsgBox.Show("GvCalculationError", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                                return;
                            }
                            else if (avRange.Start < 10000000L)
                            {
                                avRange.Start = 10000000L;
                            }


                            if (prm.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                            {
                                long frameNum = Functions.GetFrameNum(prm.GvAnalysis.FrameLength, prm.GvAnalysis.OverlapLength, prm.SamplingRate, prm.GvAnalysis.WindowType, avRange, -1, -1);
                                if (frameNum <= 0)
                                {
                                    MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            //テンプレート設定を適用
            Core.Instance.Project.LoadTemplate(m_Parameters, cmbTemplateList.SelectedItem.ToString());
            //Issue対応:テンプレートを適用しても各種対応未確定化で画面が戻らない対応
            btnTemplateBack.PerformClick();
            //Issue対応:テンプレートを適用しても各種対応未確定化で画面が戻らない対応
            //テンプレートにて、パネル指定されておりSR・LIN対象グラフ(FFT or GvFFT)の場合、
            //計測終了までに計算出来る最大FRAMEにて換算する。

            //計算時間設定変更
            if (isOpenFile)
            {
                foreach (var context in Core.Instance.Project.ChContexts)
                {
                    context.Parameter.TimeGraphCalcRange = context.Parameter.MonitorSelectRange;
                    context.Parameter.SetTimeGraphCalcRange(context.Parameter.MonitorSelectRange);

                    //(公式と実際の値の誤差問題)
                    if (context.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        long v1 = Functions.ToFFTFrame(context.Parameter.SamplingRate, context.Parameter.Analysis.FrameLength, WindowType.RECTANGULAR, context.Parameter.Analysis.OverlapLength, context.Parameter.TotalSec, false);
                        if (v1 < context.Parameter.Analysis.AverageCount)
                        {
                            context.Parameter.Analysis.AverageCount = v1;
                        }
                    }
                    if (context.Parameter.GvAnalysis.IsEnabled && context.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        long v1 = Functions.ToFFTFrame(context.Parameter.SamplingRate, context.Parameter.GvAnalysis.FrameLength, WindowType.RECTANGULAR, context.Parameter.GvAnalysis.OverlapLength, context.Parameter.TotalSec, false);
                        if (v1 < context.Parameter.GvAnalysis.AverageCount)
                        {
                            context.Parameter.GvAnalysis.AverageCount = v1;
                        }
                        //#142　GVFFT設定画面の振動の大きさの設定
                        context.Parameter.StatsTypeFft = CalcTypeFft.Max;
                        //#142　GVFFT設定画面の振動の大きさの設定 ここまで
                    }
                }
                
                //周波数分析情報取得
                mainTreeAnalysis2.SetParameter(new SettingManager(VenusSettingData
                    .GetInstance().activePanel.Parameter));

                //タイル選択中の情報取得
                mainTreeAnalysis2.ViewControls();

                //グラフ更新
                AllGraphRefresh(ProcMode.Template);
            }
            //タイル構成を作り直す(グラフが足りる場合は削除、足りない場合追加)
            else
            {
                int paramgcnt = 0;
                foreach (var prm in m_Parameters)
                {
                    if (!string.IsNullOrEmpty(prm.GraphName))
                    {
                        paramgcnt++;
                    }
                }

                if (paramgcnt < Core.Instance.Project.ChContexts.Length)
                {
                    for (int i = Core.Instance.Project.ChContexts.Length - 1; i >= paramgcnt; i--)
                    {
                        Core.Instance.Project.DeleteContext(Core.Instance.Project.ChContexts[i]);
                    }
                }

                //タイル情報リセット
                this.graphTilePanel.Tiles.Clear();

                //グラフチャンネルノーマルに戻す
                for (int i = 0; i < 4; i++)
                {
                    CreateTiles(null, VenusInfo.GraphTypeKey.TIME_WAVE);
                    graphTilePanel.Tiles[i].Enabled = false;

                    Core.Instance.Project.ChContexts[i].Parameter.PropertyChanged -= ChContextParameter_PropertyChanged;
                    Core.Instance.Project.ChContexts[i].Parameter.PropertyChanged += ChContextParameter_PropertyChanged;
                }

                for (int i = 0; i < m_Parameters.Length; i++)
                {
                    if (!string.IsNullOrEmpty(m_Parameters[i].GraphName))
                    {
                        //タイル情報が足りない場合生成。
                        if (i >= graphTilePanel.Tiles.Count)
                        {
                            if (m_Parameters[i].Analysis.TimeAnalysisType != TimeAnalysisType.VIB_LEVEL)
                            {
                                CreateTiles(null, VenusInfo.GraphTypeKey.TIME_WAVE);
                            }
                            else
                            {
                                CreateTiles(null, VenusInfo.GraphTypeKey.TIME_BAR);
                            }
                            //TrustedNo.48.:イベント未接続 対処。
                            TileMainGraph tile = ((TileMainGraph)this.graphTilePanel.Tiles[i].Control);
                            MarkerType sel_disp = (MarkerType)(Core.Instance.Project.AppSetting.InfoWindow.MarkerTypeSelect + 1);
                            (tile.GraphControl as TileBaseLineBarGraph).SetMakerMode(this.menuAddUserMarker.Checked, sel_disp);
                            ((TileBaseLineBarGraph)tile.GraphControl).ChangeCursorPosition += new EventHandler<TileBaseLineBarGraph.ChangeCursorPositionEventArgs>(VenusMain_ChangeCursorPosition);
                            ((TileBaseLineBarGraph)tile.GraphControl).ChangeMarkerMode += new TileBaseLineBarGraph.ChangeMarkerModeEventHandler(VenusMain_ChangeMarkerMode);
                            ((TileBaseLineBarGraph)tile.GraphControl).ChangeAnalysisRange +=
                                new EventHandler<TileBaseLineBarGraph.ChangeAnalysisRangeEventArgs>(VenusMain_ChangeAnalysisRange);
                            ((TileBaseLineBarGraph)tile.GraphControl).ChangeActiveGraph += new TileBaseLineBarGraph.ChangeActiveGraphEventHandler(VenusMain_ChangeActiveGraph);
                            ((TileBaseLineBarGraph)tile.GraphControl).menuGraphClick += new TileBaseLineBarGraph.menuGraphClickEventHandler(VenusMain_menuGraphClick);
                            ((TileBaseLineBarGraph)tile.GraphControl).DuplicateGraph += VenusMain_DuplicateGraph;
                            //既存の設定は、タイル追加時に設定する。
                            ((TileBaseLineBarGraph)tile.GraphControl).menuGraphEnableChange += new TileBaseLineBarGraph.menuGraphEnableChangeEventHandler(VenusMain_menuGraphEnableChange);
                            ((TileBaseLineBarGraph)tile.GraphControl).ChangePoaRange += new TileBaseLineBarGraph.ChangePoaRangeEventHandler(VenusMain_ChangePoaRange);
                            this.graphTilePanel.Tiles[i].Enabled = false;
                            this.graphTilePanel.Tiles[i].AllowMoving = false;
                        }
                        TileMainGraph tmg_comp = (TileMainGraph)this.graphTilePanel.Tiles[i].Control;
                        TileBaseLineBarGraph tag_comp = (TileBaseLineBarGraph)tmg_comp.GraphControl;
                        tag_comp.MakeGraphFrame(m_Parameters[i]);
                    }
                }

                mainTreeGraphList2.ReMakeGraphList();

                #region レイアウト設定つづき
                if (Core.Instance.Project.AppSetting.GraphSize == GraphSize.LARGE)
                {
                    menuControlSizeLarge.Checked = false;
                    GraphSizeLargeClick();
                }
                else if (Core.Instance.Project.AppSetting.GraphSize == GraphSize.MIDDLE)
                {
                    menuControlSizeMiddle.Checked = false;
                    GraphSizeMiddleClick();
                }
                else if (Core.Instance.Project.AppSetting.GraphSize == GraphSize.SMALL)
                {
                    menuControlSizeSmall.Checked = false;
                    GraphSizeSmallClick();
                }
                #endregion

                Core.Instance.Project.DeleteBackUp();
            }
        }

        void VenusMain_DuplicateGraph()
        {
            //タイル追加
            DuplicateGraph();
        }

        private bool Is100MilliSecondsIncludeRange(Parameter prm, long s, long e)
        {
            bool isRet = true;

            long start = s;
            long end = e;

            if (end < start)
            {
                long temp = start;
                start = end;
                end = temp;
            }

            VenusSynchro.Instance.GetIRangeFromTicks(prm.BaseTime, start, end);

            if (((end - start) / 10000) < 1)
            {
                isRet = false;
            }

            return isRet;
        }

        private void btnGraphSetting_Click(object sender, EventArgs e)
        {
            MessageBox.Show("btnGraphSetting_Click");
        }

        private void btnTemplateEditting_Click(object sender, EventArgs e)
        {
        }

        private void btnTemplateSave_Click(object sender, EventArgs e)
        {
        }

        private void VenusMain_Resize(object sender, EventArgs e)
        {
            //タイトルヘッダー変更。
            ChangeTitleHeader(null);

            //タイル再配置
            foreach (UltraTile tile in this.graphTilePanel.Tiles)
            {
                ChannelContext context = (ChannelContext)tile.Tag;

                if (context != null)
                {
                    tileHeaderImage(tile, context.Parameter.IsSync, true);
                }
            }

            SetMinimumTileSize();
        }

        //終了確認ダイアログ表示処理
        private void VenusMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                Core.Instance.Project.SaveAppSetting();

                //Issue対応:Trustedでテンプレートの保存・読込の専用ハードキーが必要になっている対応
                if (_HaspInfo.IsHaspKey)
                {
                    //ファイル保存未確認ダイアログの追加
                    if (m_bIsSaveFlag && !Core.Instance.Project.isTemplateLoaded)
                    {
                        DialogResult result = FileSave_Confirmation();
                        if (result == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                //Issue対応:Trustedでテンプレートの保存・読込の専用ハードキーが必要になっている対応ここまで
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                MsgBox.Show("MESSAGE_TEXT_ERROR_APPSETTING_SAVE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                e.Cancel = true;
                return;
            }

            if (PlayCtrl != null)
            {
                PlayCtrl.Dispose();
                PlayCtrl = null;
            }
        }

        //解析開始ボタンクリック時処理
        private void btnAnalysisStart_Click(object sender, EventArgs e)
        {
            //FFT分析データ再作成保留(Issue No.490(3))
            try
            {
                MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.DETAIL);

                //計算処理
                //タスク処理
                this.Cursor = Cursors.WaitCursor;
                for (int i = 0; i < graphTilePanel.Tiles.Count; i++)
                {
                    TileMainGraph tile = (TileMainGraph)this.graphTilePanel.Tiles[i].Controls[0];
                    //ここで計算実行してるらしい。
                    tile.CalcDisp();                    
                }

                //パネル全体表示に金のUIを表示する
                MainDisplaySetting(VenusInfo.displayPattern.VENUS_DISPLAY_ALL);

                System.Windows.Forms.MessageBox.Show(m_xml.GetXMLString("MESSAGE_TEXT_UNDER_ANALYSIS_END", VenusSettingData.GetInstance().IsJapanease), "AS-70", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                
                //解析完了の場合は、元に戻す
                MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.NORMAL);

                //パネル画面に戻す
                MainDisplaySetting(VenusInfo.displayPattern.VENUS_DISPLAY_GRAPH);
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #region 入力ファイルオーバーライト

        /// <summary>
        /// 入力ファイルオーバーライト設定前後でメインのグラフを取得する為のオーバーライト
        /// </summary>
        /// <param name="Target">入力ファイルオーバーライト対象のグラフ</param>
        /// <param name="IsExcute">入力ファイルオーバーライト対象のグラフが再生時の場合trueを指定する</param>
        private void VenusMain_OverWriteGraphEvent(object sender, System.Windows.Forms.UserControl Target, bool IsExcute)
        {
            try
            {
                if (Target != null)
                {
                    if (OverwriteGraphDialog.Instance != null)
                    {
                        if (Target is TileBaseBarGraph)
                        {
                            if (!OverwriteGraphDialog.Instance.IsActive)
                            {
                                menuEditOverWriteGraphClick();
                            }

                            if (IsExcute)
                            {
                                OverwriteGraphDialog.Instance.RefInfo = (TileBaseBarGraph)Target;
                                OverwriteGraphDialog.Instance.IsExcute = true;
                                OverwriteGraphDialog.Instance.ResumeDisplayOpacity();
                                this.menuOverlayPlot.Enabled = false;
                                this.toolBtnOverlayPlot.Enabled = false;
                            }
                        }
                    }
                }
                else
                {
                    this.menuOverlayPlot.Enabled = true;
                    this.toolBtnOverlayPlot.Checked = false;
                    this.toolBtnOverlayPlot.Enabled = true;
                }
            }
            catch (IOException ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                VenusCommon.MsgBox.Show("MESSAGE_TEXT_CATCH_FILENOTFOUND_EXCEPTION", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        #endregion

        //表示ファイル情報選択時処理
        private void btnFileInfo_Click(object sender, EventArgs e)
        {
            try
            {
                //ファイル情報表示の変更
                menuDispFileInfo.PerformClick();
            }
            catch (Exception ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                Console.WriteLine(ex.Message);
            }
        }

        //グラフ削除選択時処理
        private void btnGraphDelete_Click(object sender, EventArgs e)
        {
            //グラフ削除はファイルクローズ
            FileCloseMain();
        }

        #endregion
    }
}
