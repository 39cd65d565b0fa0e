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
using VenusCommon;
using VenusCommon.Controllers;
using VenusGraphController.UserControllers;
using VenusCore.Gears;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using Color = System.Drawing.Color;
using VenusCore.FileReader;
using VenusGraphController.UserControllers.Settings;
using Drameza.CalculationModule;
using Drameza.CalculationModule.FFT;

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

            //テンプレートファイル読込異常時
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

            //X軸値が異常になる時があるのを修正
            string[] unit = new string[] { m_xml.GetXMLString("RESOURCE_BASIC_WAVE", true), m_xml.GetXMLString("RESOURCE_BASIC_V", true) };
            for (int i = 0; i < m_Parameters.Length; i++)
            {
                if (Core.Instance.Project.ChContexts.Length > i && !unit.Contains(m_Parameters[i].Axis.TimeAxisYUnit) && !m_Parameters[i].UseCalibrationInfo)
                {
                    m_Parameters[i].Axis.TimeAxisYUnit = Core.Instance.Project.ChContexts[i].Parameter.Axis.TimeAxisYUnit;
                }
            }
            //X軸値が異常になる時があるのを修正

            if (isOpenFile)
            {
                for (int i = 0; i < m_Parameters.Length; i++)
                {
                    if (Core.Instance.Project.ChContexts.Length > i)
                    {
                        var context = Core.Instance.Project.ChContexts[i];
                        var prm = m_Parameters[i];

                        // 周波数分析設定をFFTにした際に表示範囲および範囲指定用マーカー位置が部分一致だと算出されない問題対応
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
            //テンプレートを適用しても各種対応未確定化で画面が戻らない対応
            btnTemplateBack.PerformClick();
            //テンプレートを適用しても各種対応未確定化で画面が戻らない対応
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
                        long v1 = Functions.ToFFTFrame(context.Parameter.SamplingRate, context.Parameter.Analysis.FrameLength, WindowType.RECTANGLE, context.Parameter.Analysis.OverlapLength, context.Parameter.TotalSec, false);
                        if (v1 < context.Parameter.Analysis.AverageCount)
                        {
                            context.Parameter.Analysis.AverageCount = v1;
                        }
                    }
                    if (context.Parameter.GvAnalysis.IsEnabled && context.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        long v1 = Functions.ToFFTFrame(context.Parameter.SamplingRate, context.Parameter.GvAnalysis.FrameLength, WindowType.RECTANGLE, context.Parameter.GvAnalysis.OverlapLength, context.Parameter.TotalSec, false);
                        if (v1 < context.Parameter.GvAnalysis.AverageCount)
                        {
                            context.Parameter.GvAnalysis.AverageCount = v1;
                        }
                        //GVFFT設定画面の振動の大きさの設定
                        context.Parameter.StatsTypeFft = CalcTypeFft.Max;
                        //GVFFT設定画面の振動の大きさの設定 ここまで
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
                            AddTiles(i, null, m_Parameters[i].Analysis.TimeAnalysisType);
                        }
                        TileMainGraph tmg_comp = (TileMainGraph)this.graphTilePanel.Tiles[i].Control;
                        TileBaseLineBarGraph tag_comp = (TileBaseLineBarGraph)tmg_comp.GraphControl;
                        tag_comp.MakeGraphFrame(m_Parameters[i]);
                    }
                }

                mainTreeGraphList2.ReMakeGraphList();

                #region レイアウト設定つづき
                if (Core.Instance.Project.AppSetting.GraphSize == GraphSize.L)
                {
                    menuControlSizeLarge.Checked = false;
                    GraphSizeLargeClick();
                }
                else if (Core.Instance.Project.AppSetting.GraphSize == GraphSize.M)
                {
                    menuControlSizeMiddle.Checked = false;
                    GraphSizeMiddleClick();
                }
                else if (Core.Instance.Project.AppSetting.GraphSize == GraphSize.S)
                {
                    menuControlSizeSmall.Checked = false;
                    GraphSizeSmallClick();
                }
                #endregion

                Core.Instance.Project.DeleteBackUp();
            }
        }

        /// <summary>
        /// 4 枚目を超えるタイルを追加し、グラフのイベントを接続する
        /// </summary>
        private void AddTiles(int i, ChannelContext chcontext, TimeAnalysisType timeAnalysisType)
        {
            if (timeAnalysisType != TimeAnalysisType.AccRms)
            {
                CreateTiles(chcontext, VenusInfo.GraphTypeKey.TIME_WAVE);
            }
            else
            {
                CreateTiles(chcontext, VenusInfo.GraphTypeKey.TIME_BAR);
            }
            //イベント未接続 対処。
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
            //FFT分析データ再作成保留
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
                MenuCallEnableEvent(VenusCommon.CommonConst.SCREEN_STATUS_TYPE.NORMAL);
                MainDisplaySetting(VenusInfo.displayPattern.VENUS_DISPLAY_GRAPH);
                System.Windows.Forms.MessageBox.Show(ex.Message);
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProductOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProjectOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuProjectClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuSaveDataInAnalysisRangeAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCaptureWindowAsBitmap = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCaptureGraphAsBitmap = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuWizStart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDuplicateGraph = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOverlayPlot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUserMarker = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAddUserMarker = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditUserMarkerNames = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCopyCalculatedValuesAsFormattedText = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCalibrationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAnalysisSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuAxisSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTemplateSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTemplateLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTemplateSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCalculationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuOption = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDisp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDisplaySettingPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDisplayGraphListPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExchangeLeftPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDispFileInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDisplayFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.menuColorbar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuControlSize = new System.Windows.Forms.ToolStripMenuItem();
            this.menuControlSizeLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.menuControlSizeMiddle = new System.Windows.Forms.ToolStripMenuItem();
            this.menuControlSizeSmall = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGraphSizeUp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGraphSizeDown = new System.Windows.Forms.ToolStripMenuItem();
            this.menuControlVisible = new System.Windows.Forms.ToolStripMenuItem();
            this.menuControlVisibleToolBer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuControlVisibleGraphSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuControlVisibleCalcResults = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSoundReproducing = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPlayback = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPause = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuVolume = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVolumeUp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVolumeDown = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpDispHtml = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolBtnDisplaySettingPanel = new System.Windows.Forms.ToolStripButton();
            this.toolBtnDisplayGraphListPanel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBtnOpenFile = new System.Windows.Forms.ToolStripButton();
            this.toolBtnSaveProjectAs = new System.Windows.Forms.ToolStripButton();
            this.toolBtnSaveFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBtnCalibrationSettings = new System.Windows.Forms.ToolStripButton();
            this.toolBtnAnalysisSettings = new System.Windows.Forms.ToolStripButton();
            this.toolBtnAxisSetting = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBtnTemplateLoad = new System.Windows.Forms.ToolStripButton();
            this.toolBtnTemplateSave = new System.Windows.Forms.ToolStripButton();
            this.toolBtnStartWizard = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBtnOverlayPlot = new System.Windows.Forms.ToolStripButton();
            this.toolBtnUserMarker = new System.Windows.Forms.ToolStripButton();
            this.toolDropDownAddUserMarker = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBtnPlayback = new System.Windows.Forms.ToolStripButton();
            this.toolBtnPause = new System.Windows.Forms.ToolStripButton();
            this.toolBtnStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolabelSound = new System.Windows.Forms.ToolStripLabel();
            this.ttVolume = new System.Windows.Forms.ToolTip(this.components);
            this.tmrWavePlay = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.ultraExplorerBar1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraExplorerBarContainerControl2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.mainTreeAnalysis2 = new VenusGraphController.UserControllers.Settings.SettingPanel();
            this.ultraExplorerBarContainerControl3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.mainTreeGraphList2 = new VenusGraphController.UserControllers.mainTreeGraphList();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnFileInfo = new System.Windows.Forms.Button();
            this.btnGraphDelete = new System.Windows.Forms.Button();
            this.panelMain = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelMainData = new System.Windows.Forms.Panel();
            this.panelGaphTile = new System.Windows.Forms.Panel();
            this.graphTilePanel = new Infragistics.Win.Misc.UltraTilePanel();
            this.panelMonitorTile = new System.Windows.Forms.Panel();
            this.panelCalibration = new System.Windows.Forms.Panel();
            this.panelAnlyze = new System.Windows.Forms.Panel();
            this.btnAnalysisStart = new System.Windows.Forms.Button();
            this.btnAnalysisRange = new System.Windows.Forms.Button();
            this.btnAnalysisList = new System.Windows.Forms.Button();
            this.panelAxis = new System.Windows.Forms.Panel();
            this.btnGraphSetting = new System.Windows.Forms.Button();
            this.panelMonitorCtrl = new System.Windows.Forms.Panel();
            this.monitorControl1 = new VenusGraphController.UserControllers.MonitorControl();
            this.panelTemplate = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.grpTemplate = new System.Windows.Forms.GroupBox();
            this.cmbTemplateList = new System.Windows.Forms.ComboBox();
            this.btnTemplateSetting = new System.Windows.Forms.Button();
            this.btnTemplateDelete = new System.Windows.Forms.Button();
            this.displayChange = new System.Windows.Forms.GroupBox();
            this.ListDisplayGroup = new System.Windows.Forms.GroupBox();
            this.rdoGraphDisplay = new System.Windows.Forms.RadioButton();
            this.rdoListDisplay = new System.Windows.Forms.RadioButton();
            this.btnAnalysisSettingDisplay = new System.Windows.Forms.Button();
            this.btnAxisSettingDisplay = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.btnTemplateReading = new System.Windows.Forms.Button();
            this.btnTemplateEditting = new System.Windows.Forms.Button();
            this.btnTemplateSave = new System.Windows.Forms.Button();
            this.btnTemplateBack = new System.Windows.Forms.Button();
            this.templateChild1 = new VenusGraphController.UserControllers.TemplateChild();
            this.panelWizard = new System.Windows.Forms.Panel();
            this.navigationWizard1 = new VenusGraphController.UserControllers.NavigationWizard();
            this.panelBatchWizard = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile, this.menuEdit, this.menuSetting, this.menuDisp, this.menuSoundReproducing, this.menuHelp});
            this.menuFile.Name = "menuFile";
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileOpen, this.menuProductOpen, this.menuFileClose, this.toolStripSeparator3,
            this.menuProjectOpen, this.menuProjectSave, this.menuProjectSaveAs, this.menuProjectClose, this.toolStripSeparator4,
            this.menuSaveDataInAnalysisRangeAs, this.menuCaptureWindowAsBitmap, this.menuCaptureGraphAsBitmap, this.toolStripSeparator5,
            this.menuWizStart, this.toolStripSeparator6, this.menuClose});
            this.menuFileOpen.Name = "menuFileOpen";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            this.menuProductOpen.Name = "menuProductOpen";
            this.menuProductOpen.Click += new System.EventHandler(this.menuProductOpen_Click);
            this.menuFileClose.Name = "menuFileClose";
            this.menuFileClose.Click += new System.EventHandler(this.menuFileClose_Click);
            this.menuProjectOpen.Name = "menuProjectOpen";
            this.menuProjectOpen.Click += new System.EventHandler(this.menuProjectOpen_Click);
            this.menuProjectSave.Name = "menuProjectSave";
            this.menuProjectSave.Click += new System.EventHandler(this.menuProjectSave_Click);
            this.menuProjectSaveAs.Name = "menuProjectSaveAs";
            this.menuProjectSaveAs.Click += new System.EventHandler(this.menuProjectSaveAs_Click);
            this.menuProjectClose.Name = "menuProjectClose";
            this.menuProjectClose.Click += new System.EventHandler(this.menuProjectClose_Click);
            this.menuSaveDataInAnalysisRangeAs.Name = "menuSaveDataInAnalysisRangeAs";
            this.menuSaveDataInAnalysisRangeAs.Click += new System.EventHandler(this.menuSaveDataInAnalysisRangeAs_Click);
            this.menuCaptureWindowAsBitmap.Name = "menuCaptureWindowAsBitmap";
            this.menuCaptureWindowAsBitmap.Click += new System.EventHandler(this.menuCaptureWindowAsBitmap_Click);
            this.menuCaptureGraphAsBitmap.Name = "menuCaptureGraphAsBitmap";
            this.menuCaptureGraphAsBitmap.Click += new System.EventHandler(this.menuCaptureGraphAsBitmap_Click);
            this.menuWizStart.Name = "menuWizStart";
            this.menuWizStart.Click += new System.EventHandler(this.menuWizStart_Click);
            this.menuClose.Name = "menuClose";
            this.menuClose.Click += new System.EventHandler(this.menuClose_Click);
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDuplicateGraph, this.menuOverlayPlot, this.menuUserMarker, this.menuCopyCalculatedValuesAsFormattedText});
            this.menuDuplicateGraph.Name = "menuDuplicateGraph";
            this.menuDuplicateGraph.Click += new System.EventHandler(this.menuDuplicateGraph_Click);
            this.menuOverlayPlot.Name = "menuOverlayPlot";
            this.menuOverlayPlot.Click += new System.EventHandler(this.menuEditOverWriteGraph_Click);
            this.menuUserMarker.Name = "menuUserMarker";
            this.menuUserMarker.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAddUserMarker, this.menuEditUserMarkerNames});
            this.menuAddUserMarker.Name = "menuAddUserMarker";
            this.menuAddUserMarker.Click += new System.EventHandler(this.menuAddUserMarker_Click);
            this.menuEditUserMarkerNames.Name = "menuEditUserMarkerNames";
            this.menuEditUserMarkerNames.Click += new System.EventHandler(this.menuEditUserMarkerNames_Click);
            this.menuCopyCalculatedValuesAsFormattedText.Name = "menuCopyCalculatedValuesAsFormattedText";
            this.menuCopyCalculatedValuesAsFormattedText.Click += new System.EventHandler(this.menuCopyCalculatedValuesAsFormattedText_Click);
            this.menuSetting.Name = "menuSetting";
            this.menuSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCalibrationSettings, this.menuAnalysisSettings, this.menuAxisSetting, this.menuTemplateSettings,
            this.menuCalculationSettings, this.toolStripSeparator7, this.menuOption});
            this.menuCalibrationSettings.Name = "menuCalibrationSettings";
            this.menuCalibrationSettings.Click += new System.EventHandler(this.menuCalibrationSettings_Click);
            this.menuAnalysisSettings.Name = "menuAnalysisSettings";
            this.menuAnalysisSettings.Click += new System.EventHandler(this.menuAnalysisSettings_Click);
            this.menuAxisSetting.Name = "menuAxisSetting";
            this.menuAxisSetting.Click += new System.EventHandler(this.menuAxisSetting_Click);
            this.menuTemplateSettings.Name = "menuTemplateSettings";
            this.menuTemplateSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTemplateLoad, this.menuTemplateSave});
            this.menuTemplateLoad.Name = "menuTemplateLoad";
            this.menuTemplateLoad.Click += new System.EventHandler(this.menuTemplateLoad_Click);
            this.menuTemplateSave.Name = "menuTemplateSave";
            this.menuTemplateSave.Click += new System.EventHandler(this.menuTemplateSave_Click);
            this.menuCalculationSettings.Name = "menuCalculationSettings";
            this.menuCalculationSettings.Click += new System.EventHandler(this.menuCalculationSettings_Click);
            this.menuOption.Name = "menuOption";
            this.menuOption.Click += new System.EventHandler(this.menuOption_Click);
            this.menuDisp.Name = "menuDisp";
            this.menuDisp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDisplaySettingPanel, this.menuDisplayGraphListPanel, this.menuExchangeLeftPanel, this.menuDispFileInfo,
            this.menuDisplayFormat, this.menuColorbar, this.toolStripSeparator8, this.menuControlSize, this.menuGraphSizeUp,
            this.menuGraphSizeDown, this.menuControlVisible});
            this.menuDisplaySettingPanel.Name = "menuDisplaySettingPanel";
            this.menuDisplaySettingPanel.Click += new System.EventHandler(this.menuDisplaySettingPanel_Click);
            this.menuDisplayGraphListPanel.Name = "menuDisplayGraphListPanel";
            this.menuDisplayGraphListPanel.Click += new System.EventHandler(this.menuDisplayGraphListPanel_Click);
            this.menuExchangeLeftPanel.Name = "menuExchangeLeftPanel";
            this.menuExchangeLeftPanel.Text = "Exchange Left Panel";
            this.menuExchangeLeftPanel.Click += new System.EventHandler(this.menuExchangeLeftPanel_Click);
            this.menuDispFileInfo.Name = "menuDispFileInfo";
            this.menuDispFileInfo.Click += new System.EventHandler(this.menuDispFileInfo_Click);
            this.menuDisplayFormat.Name = "menuDisplayFormat";
            this.menuDisplayFormat.Click += new System.EventHandler(this.menuDisplayFormat_Click);
            this.menuColorbar.Name = "menuColorbar";
            this.menuColorbar.Click += new System.EventHandler(this.menuColorbar_Click);
            this.menuControlSize.Name = "menuControlSize";
            this.menuControlSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuControlSizeLarge, this.menuControlSizeMiddle, this.menuControlSizeSmall});
            this.menuControlSizeLarge.Name = "menuControlSizeLarge";
            this.menuControlSizeLarge.Click += new System.EventHandler(this.menuControlSizeLarge_Click);
            this.menuControlSizeMiddle.Name = "menuControlSizeMiddle";
            this.menuControlSizeMiddle.Click += new System.EventHandler(this.menuControlSizeMiddle_Click);
            this.menuControlSizeSmall.Name = "menuControlSizeSmall";
            this.menuControlSizeSmall.Click += new System.EventHandler(this.menuControlSizeSmall_Click);
            this.menuGraphSizeUp.Name = "menuGraphSizeUp";
            this.menuGraphSizeUp.Text = "Graph Size Up";
            this.menuGraphSizeUp.Click += new System.EventHandler(this.menuGraphSizeUp_Click);
            this.menuGraphSizeDown.Name = "menuGraphSizeDown";
            this.menuGraphSizeDown.Text = "Graph Size Down";
            this.menuGraphSizeDown.Click += new System.EventHandler(this.menuGraphSizeDown_Click);
            this.menuControlVisible.Name = "menuControlVisible";
            this.menuControlVisible.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuControlVisibleToolBer, this.menuControlVisibleGraphSetting, this.menuControlVisibleCalcResults});
            this.menuControlVisibleToolBer.Name = "menuControlVisibleToolBer";
            this.menuControlVisibleToolBer.Click += new System.EventHandler(this.menuControlVisibleToolBer_Click);
            this.menuControlVisibleGraphSetting.Name = "menuControlVisibleGraphSetting";
            this.menuControlVisibleGraphSetting.Click += new System.EventHandler(this.menuControlVisibleGraphSetting_Click);
            this.menuControlVisibleCalcResults.Name = "menuControlVisibleCalcResults";
            this.menuControlVisibleCalcResults.Click += new System.EventHandler(this.menuControlVisibleCalcResults_Click);
            this.menuSoundReproducing.Name = "menuSoundReproducing";
            this.menuSoundReproducing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPlayback, this.menuPause, this.menuStop, this.toolStripSeparator9, this.menuVolume});
            this.menuPlayback.Name = "menuPlayback";
            this.menuPlayback.Click += new System.EventHandler(this.menuPlayback_Click);
            this.menuPause.Name = "menuPause";
            this.menuPause.Click += new System.EventHandler(this.menuPause_Click);
            this.menuStop.Name = "menuStop";
            this.menuStop.Click += new System.EventHandler(this.menuStop_Click);
            this.menuVolume.Name = "menuVolume";
            this.menuVolume.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuVolumeUp, this.menuVolumeDown});
            this.menuVolumeUp.Name = "menuVolumeUp";
            this.menuVolumeUp.Click += new System.EventHandler(this.menuVolumeUp_Click);
            this.menuVolumeDown.Name = "menuVolumeDown";
            this.menuVolumeDown.Click += new System.EventHandler(this.menuVolumeDown_Click);
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpVersion, this.menuHelpDispHtml});
            this.menuHelpVersion.Name = "menuHelpVersion";
            this.menuHelpVersion.Click += new System.EventHandler(this.menuHelpVersion_Click);
            this.menuHelpDispHtml.Name = "menuHelpDispHtml";
            this.menuHelpDispHtml.Click += new System.EventHandler(this.menuHelpDispHtml_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBtnDisplaySettingPanel, this.toolBtnDisplayGraphListPanel, this.toolStripSeparator1,
            this.toolBtnOpenFile, this.toolBtnSaveProjectAs, this.toolBtnSaveFile, this.toolStripSeparator2,
            this.toolBtnCalibrationSettings, this.toolBtnAnalysisSettings, this.toolBtnAxisSetting, this.toolStripSeparator11,
            this.toolBtnTemplateLoad, this.toolBtnTemplateSave, this.toolBtnStartWizard, this.toolStripSeparator12,
            this.toolBtnOverlayPlot, this.toolBtnUserMarker, this.toolDropDownAddUserMarker, this.toolStripSeparator13,
            this.toolBtnPlayback, this.toolBtnPause, this.toolBtnStop, this.toolStripSeparator10, this.toolabelSound});
            this.toolBtnDisplaySettingPanel.Name = "toolBtnDisplaySettingPanel";
            this.toolBtnDisplaySettingPanel.Click += new System.EventHandler(this.toolBtnDisplaySettingPanel_Click);
            this.toolBtnDisplayGraphListPanel.Name = "toolBtnDisplayGraphListPanel";
            this.toolBtnDisplayGraphListPanel.Click += new System.EventHandler(this.toolBtnDisplayGraphListPanel_Click);
            this.toolBtnOpenFile.Name = "toolBtnOpenFile";
            this.toolBtnOpenFile.Click += new System.EventHandler(this.toolBtnOpenFile_Click);
            this.toolBtnSaveProjectAs.Name = "toolBtnSaveProjectAs";
            this.toolBtnSaveProjectAs.Click += new System.EventHandler(this.toolBtnSaveProjectAs_Click);
            this.toolBtnSaveFile.Name = "toolBtnSaveFile";
            this.toolBtnSaveFile.Click += new System.EventHandler(this.toolBtnSaveFile_Click);
            this.toolBtnCalibrationSettings.Name = "toolBtnCalibrationSettings";
            this.toolBtnCalibrationSettings.Click += new System.EventHandler(this.toolBtnCalibrationSettings_Click);
            this.toolBtnAnalysisSettings.Name = "toolBtnAnalysisSettings";
            this.toolBtnAnalysisSettings.Click += new System.EventHandler(this.toolBtnAnalysisSettings_Click);
            this.toolBtnAxisSetting.Name = "toolBtnAxisSetting";
            this.toolBtnAxisSetting.Click += new System.EventHandler(this.toolBtnAxisSetting_Click);
            this.toolBtnTemplateLoad.Name = "toolBtnTemplateLoad";
            this.toolBtnTemplateLoad.Click += new System.EventHandler(this.toolBtnTemplateLoad_Click);
            this.toolBtnTemplateSave.Name = "toolBtnTemplateSave";
            this.toolBtnTemplateSave.Click += new System.EventHandler(this.toolBtnTemplateSave_Click);
            this.toolBtnStartWizard.Name = "toolBtnStartWizard";
            this.toolBtnStartWizard.Click += new System.EventHandler(this.toolBtnStartWizard_Click);
            this.toolBtnOverlayPlot.Name = "toolBtnOverlayPlot";
            this.toolBtnOverlayPlot.Click += new System.EventHandler(this.toolBtnOverlayPlot_Click);
            this.toolBtnUserMarker.Name = "toolBtnUserMarker";
            this.toolBtnUserMarker.Click += new System.EventHandler(this.toolBtnUserMarker_Click);
            this.toolDropDownAddUserMarker.Name = "toolDropDownAddUserMarker";
            this.toolBtnPlayback.Name = "toolBtnPlayback";
            this.toolBtnPlayback.Click += new System.EventHandler(this.toolBtnPlayback_Click);
            this.toolBtnPause.Name = "toolBtnPause";
            this.toolBtnPause.Click += new System.EventHandler(this.toolBtnPause_Click);
            this.toolBtnStop.Name = "toolBtnStop";
            this.toolBtnStop.Click += new System.EventHandler(this.toolBtnStop_Click);
            this.toolabelSound.Name = "toolabelSound";
            // 
            // ultraExplorerBar1 (左パネル: 設定 / グラフリスト)
            // 
            this.mainTreeAnalysis2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExplorerBarContainerControl2.Controls.Add(this.mainTreeAnalysis2);
            this.mainTreeGraphList2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnFileInfo.Text = "btnFileInfo";
            this.btnFileInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnFileInfo.Click += new System.EventHandler(this.btnFileInfo_Click);
            this.btnGraphDelete.Text = "btnGraphDelete";
            this.btnGraphDelete.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnGraphDelete.Click += new System.EventHandler(this.btnGraphDelete_Click);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Height = 30;
            this.panel5.Controls.Add(this.btnFileInfo);
            this.panel5.Controls.Add(this.btnGraphDelete);
            this.ultraExplorerBarContainerControl3.Controls.Add(this.mainTreeGraphList2);
            this.ultraExplorerBarContainerControl3.Controls.Add(this.panel5);
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup groupAnalysis = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            groupAnalysis.Key = "groupAnalysis";
            groupAnalysis.Text = "groupAnalysis";
            groupAnalysis.Container = this.ultraExplorerBarContainerControl2;
            groupAnalysis.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup groupGraphList = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            groupGraphList.Key = "groupGraphList";
            groupGraphList.Text = "groupGraphList";
            groupGraphList.Container = this.ultraExplorerBarContainerControl3;
            groupGraphList.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl2);
            this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl3);
            this.ultraExplorerBar1.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] { groupAnalysis, groupGraphList });
            this.ultraExplorerBar1.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.ultraExplorerBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExplorerBar1.Name = "ultraExplorerBar1";
            this.ultraExplorerBar1.SelectedGroupChanged += this.ultraExplorerBar1_SelectedGroupChanged;
            // 
            // ultraDockManager1 (左側ドッキング領域)
            // 
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft);
            dockAreaPane1.Panes.Add(new Infragistics.Win.UltraWinDock.DockableControlPane(this.ultraExplorerBar1));
            this.ultraDockManager1.DockAreas.Add(dockAreaPane1);
            this.ultraDockManager1.HostControl = this;
            this.dockableWindow1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockableWindow1.Controls.Add(this.ultraExplorerBar1);
            this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Left;
            this.windowDockingArea1.Width = 300;
            this.windowDockingArea1.Controls.Add(this.dockableWindow1);
            // 
            // panelMain (上段: グラフタイル / 校正・解析・軸設定説明, 下段: モニタ)
            // 
            this.graphTilePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphTilePanel.Name = "graphTilePanel";
            this.graphTilePanel.TileDropped += this.graphTilePanel_TileDropped;
            this.panelGaphTile.Controls.Add(this.graphTilePanel);
            this.btnAnalysisStart.Text = "btnAnalysisStart";
            this.btnAnalysisStart.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAnalysisStart.Click += new System.EventHandler(this.btnAnalysisStart_Click);
            this.btnAnalysisRange.Text = "btnAnalysisRange";
            this.btnAnalysisRange.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAnalysisRange.Click += new System.EventHandler(this.btnAnalysisRange_Click);
            this.btnAnalysisList.Text = "btnAnalysisList";
            this.btnAnalysisList.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAnalysisList.Click += new System.EventHandler(this.btnAnalysisList_Click);
            this.panelAnlyze.Controls.Add(this.btnAnalysisList);
            this.panelAnlyze.Controls.Add(this.btnAnalysisRange);
            this.panelAnlyze.Controls.Add(this.btnAnalysisStart);
            this.btnGraphSetting.Text = "btnGraphSetting";
            this.btnGraphSetting.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnGraphSetting.Click += new System.EventHandler(this.btnGraphSetting_Click);
            this.panelAxis.Controls.Add(this.btnGraphSetting);
            this.panelMainData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainData.Controls.Add(this.panelGaphTile);
            this.panelMainData.Controls.Add(this.panelMonitorTile);
            this.panelMainData.Controls.Add(this.panelCalibration);
            this.panelMainData.Controls.Add(this.panelAnlyze);
            this.panelMainData.Controls.Add(this.panelAxis);
            this.monitorControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMonitorCtrl.Controls.Add(this.monitorControl1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.panelMainData, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelMonitorCtrl, 0, 1);
            this.panelMain.Controls.Add(this.tableLayoutPanel1);
            // 
            // panelTemplate (テンプレート: 操作 / グラフ / 解析設定 / 軸設定)
            // 
            this.label13.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbTemplateList.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbTemplateList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTemplateList.SelectedIndexChanged += new System.EventHandler(this.cmbTemplateList_SelectedIndexChanged);
            this.btnTemplateSetting.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTemplateSetting.Click += new System.EventHandler(this.btnTemplateSetting_Click);
            this.btnTemplateDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTemplateDelete.Click += new System.EventHandler(this.btnTemplateDelete_Click);
            this.grpTemplate.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpTemplate.Height = 110;
            this.grpTemplate.Controls.Add(this.btnTemplateDelete);
            this.grpTemplate.Controls.Add(this.btnTemplateSetting);
            this.grpTemplate.Controls.Add(this.cmbTemplateList);
            this.rdoGraphDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoGraphDisplay.Checked = true;
            this.rdoGraphDisplay.CheckedChanged += new System.EventHandler(this.rdoGraphDisplay_CheckedChanged);
            this.rdoListDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.rdoListDisplay.CheckedChanged += new System.EventHandler(this.rdoListDisplay_CheckedChanged);
            this.btnAnalysisSettingDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAnalysisSettingDisplay.Click += new System.EventHandler(this.btnAnalysisSettingDisplay_Click);
            this.btnAxisSettingDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAxisSettingDisplay.Click += new System.EventHandler(this.btnAxisSettingDisplay_Click);
            this.displayChange.Dock = System.Windows.Forms.DockStyle.Top;
            this.displayChange.Height = 150;
            this.displayChange.Controls.Add(this.rdoListDisplay);
            this.displayChange.Controls.Add(this.rdoGraphDisplay);
            // リスト表示時だけ見える: 解析設定 / 軸設定の表示切替
            this.ListDisplayGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.ListDisplayGroup.Height = 80;
            this.ListDisplayGroup.Visible = false;
            this.ListDisplayGroup.Controls.Add(this.btnAxisSettingDisplay);
            this.ListDisplayGroup.Controls.Add(this.btnAnalysisSettingDisplay);
            this.label14.Dock = System.Windows.Forms.DockStyle.Top;
            this.label15.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTemplateReading.Text = "btnTemplateReading";
            this.btnTemplateReading.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTemplateReading.Click += new System.EventHandler(this.btnTemplateReading_Click);
            this.btnTemplateEditting.Text = "btnTemplateEditting";
            this.btnTemplateEditting.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTemplateEditting.Click += new System.EventHandler(this.btnTemplateEditting_Click);
            this.btnTemplateSave.Text = "btnTemplateSave";
            this.btnTemplateSave.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTemplateSave.Click += new System.EventHandler(this.btnTemplateSave_Click);
            this.btnTemplateBack.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnTemplateBack.Click += new System.EventHandler(this.btnTemplateBack_Click);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Controls.Add(this.btnTemplateSave);
            this.panel6.Controls.Add(this.btnTemplateEditting);
            this.panel6.Controls.Add(this.btnTemplateReading);
            this.panel6.Controls.Add(this.label15);
            this.panel6.Controls.Add(this.label14);
            this.panel6.Controls.Add(this.ListDisplayGroup);
            this.panel6.Controls.Add(this.displayChange);
            this.panel6.Controls.Add(this.grpTemplate);
            this.panel6.Controls.Add(this.label13);
            this.panel6.Controls.Add(this.btnTemplateBack);
            this.templateChild1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutPanel2.Controls.Add(this.panel6, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.templateChild1, 1, 0);
            this.panelTemplate.Controls.Add(this.tableLayoutPanel2);
            this.navigationWizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWizard.Controls.Add(this.navigationWizard1);
            // 
            // VenusMain
            // 
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelTemplate);
            this.Controls.Add(this.panelWizard);
            this.Controls.Add(this.panelBatchWizard);
            this.Controls.Add(this.windowDockingArea1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.KeyPreview = true;
            this.Name = "VenusMain";
            this.Load += new System.EventHandler(this.VenusMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VenusMain_FormClosing);
            this.Resize += new System.EventHandler(this.VenusMain_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VenusMain_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.VenusMain_KeyUp);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.VenusMain_PreviewKeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
