/*
 * Handles the mouse, keyboard and right-click calculation menu of a tiled graph that pairs the
 * chart tChart1 with the result list control listCtrl, and switches their texts between languages.
 * Almost every branch first checks whether Gv analysis is enabled, then reads the OCT/FFT and
 * time-analysis settings from either GvAnalysis or Analysis on the shared ChContext.Parameter.
 * Grid selection moves the chart cursor and highlights octave lines, and arrow keys step the
 * cursor along result dates or frequency bins. Picking a calc type in the rebuilt menu stores it
 * on the parameter and runs DataContextController.ReadAndCalc. When that finishes, the callback
 * either recalculates or restores the previous type.
 */
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCommon.Interface;
using VenusCommon.Project;
using VenusCore;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace VenusGraphController.UserControllers
{
    public partial class TileBaseLineBarGraph : UserControl, ISyncTimeGraphControl, ISyncGraphControl
    {
        /// <summary>
        /// 言語設定を表示言語に変更する
        /// </summary>
        public void displayLangageSetting()
        {
            // The language flag is read once, and every lookup below passes it together with the
            // control's Name as the key.
            var isjp = VenusSettingData.GetInstance().IsJapanease;

            // Each visible text is looked up by the control's Name, so renaming a control changes
            // the key that GetXMLString receives.
            this.lblTime.Text = m_xml.GetXMLString(lblTime.Name, isjp);
            this.lblFreq.Text = m_xml.GetXMLString(lblFreq.Name, isjp);
            this.tsmiCalc.Text = m_xml.GetXMLString(this.tsmiCalc.Name, isjp);
            this.tsmiZoom.Text = m_xml.GetXMLString(this.tsmiZoom.Name, isjp);
            this.tsmiZoomUndo.Text = m_xml.GetXMLString(this.tsmiZoomUndo.Name, isjp);
            this.tsmiDuplicateGraph.Text = m_xml.GetXMLString(this.tsmiDuplicateGraph.Name, isjp);
            this.tsmiGraphCapture.Text = m_xml.GetXMLString(this.tsmiGraphCapture.Name, isjp);
            this.tsmiCopyList.Text = m_xml.GetXMLString(this.tsmiCopyList.Name, isjp);
            this.tsmiMarkerMode.Text = m_xml.GetXMLString(this.tsmiMarkerMode.Name, isjp);
            this.tsmiDifferentialAndIntegralCalc.Text = m_xml.GetXMLString(this.tsmiDifferentialAndIntegralCalc.Name, isjp);
            this.tsmiTwoTimesIntegral.Text = m_xml.GetXMLString(this.tsmiTwoTimesIntegral.Name, isjp);
            this.tsmiOnceIntegral.Text = m_xml.GetXMLString(this.tsmiOnceIntegral.Name, isjp);
            this.tsmiNoneIntegral.Text = m_xml.GetXMLString(this.tsmiNoneIntegral.Name, isjp);
            this.tsmiOnceDifferential.Text = m_xml.GetXMLString(this.tsmiOnceDifferential.Name, isjp);
            this.tsmiTwoTimesDifferential.Text = m_xml.GetXMLString(this.tsmiTwoTimesDifferential.Name, isjp);
            this.tsmiFreqWeightingCalc.Text = m_xml.GetXMLString(this.tsmiFreqWeightingCalc.Name, isjp);
            this.tsmiNoneWeighting.Text = m_xml.GetXMLString(this.tsmiNoneWeighting.Name, isjp);
            this.tsmiAWeighting.Text = m_xml.GetXMLString(this.tsmiAWeighting.Name, isjp);
            this.tsmiCWeighting.Text = m_xml.GetXMLString(this.tsmiCWeighting.Name, isjp);
            this.tsmiGWeighting.Text = m_xml.GetXMLString(this.tsmiGWeighting.Name, isjp);
            this.tsmiLvzWeighting.Text = m_xml.GetXMLString(this.tsmiLvzWeighting.Name, isjp);
            this.tsmiLvxyWeighting.Text = m_xml.GetXMLString(this.tsmiLvxyWeighting.Name, isjp);
            this.tsmiCAWeighting.Text = m_xml.GetXMLString(this.tsmiCAWeighting.Name, isjp);
            this.tsmiAddOverWriteGraph.Text = m_xml.GetXMLString(this.tsmiAddOverWriteGraph.Name, isjp);
            this.tsmiTonalAudibilityCalculation.Text = m_xml.GetXMLString(this.tsmiTonalAudibilityCalculation.Name, isjp);
            this.tsmSaveFile.Text = m_xml.GetXMLString(this.tsmSaveFile.Name, isjp);
            this.tsmSaveWaveform.Text = m_xml.GetXMLString(this.tsmSaveWaveform.Name, isjp);
            this.tsmSaveAnalyzedResults.Text = m_xml.GetXMLString(this.tsmSaveAnalyzedResults.Name, isjp);
        }

        /// <summary>
        /// Yaxisの変更
        /// </summary>
        public void SetCalibrationYaxis(double val, string lable)
        {
            // Only val and the channel parameters reach LeftLabelCreate, which rebuilds the
            // left-axis labels of tChart1.
            graphBase.LeftLabelCreate(tChart1, val, ChContext.Parameter);
        }

        private void tChart1_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void tChart1_MouseMove(object sender, MouseEventArgs e)
        {
        }
        private void tChart1_MouseUp(object sender, MouseEventArgs e)
        {
            // Giving the chart focus on release lets the arrow keys handled in
            // tChart1_PreviewKeyDown and tChart1_CursorMoving reach it.
            tChart1.Select();

            if (e.Button == MouseButtons.Left)
            {
                // Only the left button activates this graph, and the third argument tells the
                // listener whether the click fell inside the axis ranges.
                OnChangeActiveGraph(ChContext, 1, IsOnChart(e));
            }
        }
        /// <summary>
        /// Converts the mouse pixel position to axis values and returns true only when both values
        /// lie within the current bottom and left axis Minimum/Maximum, edges included.
        /// </summary>
        private bool IsOnChart(MouseEventArgs e)
        {
            //Logは除外
            double myX = 0;
            double myY = 0;
            if (tChart1.Axes.Left.Logarithmic)
            {
                // While the left axis is logarithmic, the conversion is done with it switched to
                // linear; the next lines must restore it to true, or the chart would stay linear.
                tChart1.Axes.Left.Logarithmic = false;
                myX = tChart1.Axes.Bottom.CalcPosPoint((int)e.X);
                myY = tChart1.Axes.Left.CalcPosPoint((int)e.Y);
                tChart1.Axes.Left.Logarithmic = true;
            }
            else
            {
                myX = tChart1.Axes.Bottom.CalcPosPoint((int)e.X);
                myY = tChart1.Axes.Left.CalcPosPoint((int)e.Y);
            }
            //Min・Maxのチェック
            if (myX < tChart1.Axes.Bottom.Minimum) return false;
            // Any single coordinate outside its axis range is enough to report the point as off
            // the chart.
            if (tChart1.Axes.Bottom.Maximum < myX) return false;
            if (myY < tChart1.Axes.Left.Minimum) return false;
            if (tChart1.Axes.Left.Maximum < myY) return false;
            return true;
        }
        /// <summary>
        /// Highlights one octave line by making it 2 pixels wide and every other series 1 pixel
        /// wide, then brings it to the front.
        /// </summary>
        private void OctaveLineSelect(FastLine selectLine)
        {
            // A null selection leaves widths and order untouched.
            if (selectLine == null) return;
            //線を強調する
            for (int i = 0; i < tChart1.Series.Count; i++)
            {
                // The cast requires every series in tChart1 to be a FastLine; any other series
                // type would raise InvalidCastException here.
                var series = (FastLine)this.tChart1.Series[i];
                if (series != selectLine)
                {
                    ((BaseLine)series).LinePen.Width = 1;
                }
            }
            selectLine.LinePen.Width = 2;

            // OCTSeriesを一番前面にする。
            foreach (Series item in this.listCtrl.OctSeries)
            {
                // Each OctSeries is moved to the end of the series list first, so the selected
                // line, moved last, ends up in front of them.
                tChart1.Series.MoveTo(item, this.tChart1.Series.Count);
            }
            tChart1.Series.MoveTo(selectLine, this.tChart1.Series.Count);
            // The refresh is needed for the new widths and order to show at once.
            tChart1.Refresh();
        }
        
        /// <summary>
        /// UpdateCursorLabelOCT相当の処理
        /// </summary>
        /// <param name="freqValue"></param>
        private void GridSelectChanged(double freqValue)
        {
            // Outside Gv analysis, the OCT/FFT choice comes from Analysis; the else branch repeats
            // the same steps using GvAnalysis.
            if (!ChContext.Parameter.GvAnalysis.IsEnabled) //積分-微分のGv解析の場合は処理しなくてよい
            {
                if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    // For OCT, the list grid is synced first, so GetActiveOctaveLine returns the
                    // line for freqValue.
                    this.listCtrl.SyncGrid(freqValue);

                    FastLine selectLine = (FastLine)this.listCtrl.GetActiveOctaveLine();
                    if (selectLine != null)
                    {
                        OctaveLineSelect(selectLine);
                    }
                    listCtrl.UpdateCursorLabelOCT();

                    if (ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
                    {
                        // For band-level time graphs, only the cursor Y is replaced by the
                        // selected band frequency, and X is kept.
                        ChContext.Parameter.TimeGraphCursor = new TPoint(ChContext.Parameter.TimeGraphCursor.X, freqValue);
                    }
                }
                else if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    //FFTのカーソル同期処理が必要かどうかを判定
                    this.listCtrl.SyncGrid(freqValue);

                    // The grid is synced even for a negative frequency, but the chart cursor is
                    // then left where it is.
                    if (freqValue < 0) return;

                    //現在のTimeGraphCursorのy値と同じ場合は処理しない(カーソル位置の変更はMouseMove中にのみ行う)
                    if (ChContext.Parameter.TimeGraphCursor.Y != freqValue)
                    {
                        //実処理
                        var myY = freqValue;
                        // With a log frequency axis, the linear frequency is mapped onto the axis
                        // through LogConverter.ToLogHz, using the visible frequency range and bin
                        // count.
                        if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                        {
                            //上下限を決める
                            double lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                            // A NaN axis limit falls back to 0 for the lower end and to
                            // SamplingRate divided by FrequencyRatio.GetRatio for the upper end.
                            double upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                            // The bin width is in Hz. For example, 48000 Hz with a FrameLength of
                            // 4096 gives 11.71875 Hz per bin.
                            double resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.Analysis.FrameLength;

                            // The candidate bins are i times resolution, up to the ratio-limited
                            // top frequency, and only those within [lower, upper] are kept.
                            var values = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                .Select(i => new { i, h = i * resolution })
                                .Where(a => lower <= a.h && a.h <= upper)
                                .Select(a => a.h);
                            // With the 11.71875 Hz bins, lower 0 and upper 1000, bins 0 to 85 pass
                            // (85 × 11.71875 = 996.09), provided the range reaches that far. That
                            // gives 86 values, so x = 87.
                            int x = values.Count() + 1;
                            //((周波数カーソル1+1)*周波数分解能-(下限F0Min)/(対数軸の表示レンジ(log2(上限F0Max)-log2(下限F0Min))/(横軸の表示点数-1)
                            myY = LogConverter.ToLogHz(myY, lower, upper, x, resolution);
                        }
                        // The cursor keeps its X, and only the frequency coordinate moves.
                        tChart1.SetCursorPos(ChContext.Parameter.TimeGraphCursor.X, myY, true);
                    }
                }
            }
            else //Gv解析の場合も一部処理が必要
            {
                // Same as the non-Gv branch, but the OCT/FFT and time types come from GvAnalysis,
                // while axis settings still come from Parameter.Axis.
                if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    this.listCtrl.SyncGrid(freqValue);

                    FastLine selectLine = (FastLine)this.listCtrl.GetActiveOctaveLine();
                    if (selectLine != null)
                    {
                        OctaveLineSelect(selectLine);
                    }
                    listCtrl.UpdateCursorLabelOCT();

                    if (ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
                    {
                        ChContext.Parameter.TimeGraphCursor = new TPoint(ChContext.Parameter.TimeGraphCursor.X, freqValue);
                    }
                }
                else if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    //FFTのカーソル同期処理が必要かどうかを判定
                    this.listCtrl.SyncGrid(freqValue);

                    if (freqValue < 0) return;

                    //現在のTimeGraphCursorのy値と同じ場合は処理しない(カーソル位置の変更はMouseMove中にのみ行う)
                    if (ChContext.Parameter.TimeGraphCursor.Y != freqValue)
                    {
                        //実処理
                        var myY = freqValue;
                        if (ChContext.Parameter.Axis.IsFreqAxisLogDisplay)
                        {
                            //上下限を決める
                            double lower = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMin, 0);
                            double upper = LogConverter.SafeNanValue(ChContext.Parameter.Axis.FreqAxisXMax, ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate));
                            // The resolution here divides by GvAnalysis.FrameLength rather than
                            // Analysis.FrameLength.
                            double resolution = (double)ChContext.Parameter.SamplingRate / ChContext.Parameter.GvAnalysis.FrameLength;

                            var values = Enumerable.Range(0, (int)(ChContext.Parameter.SamplingRate / FrequencyRatio.GetRatio(ChContext.Parameter.SamplingRate) / resolution))
                                .Select(i => new { i, h = i * resolution })
                                .Where(a => lower <= a.h && a.h <= upper)
                                .Select(a => a.h);
                            int x = values.Count() + 1;
                            //((周波数カーソル1+1)*周波数分解能-(下限F0Min)/(対数軸の表示レンジ(log2(上限F0Max)-log2(下限F0Min))/(横軸の表示点数-1)
                            myY = LogConverter.ToLogHz(myY, lower, upper, x, resolution);
                        }
                        // Only this line changes the chart cursor in the Gv FFT case.
                        tChart1.SetCursorPos(ChContext.Parameter.TimeGraphCursor.X, myY, true);
                    }
                }
            }
        }
        /// <summary>
        /// Window表示切り替え(ウインドウのみ)
        /// </summary>
        /// <param name="key">Zone名</param>
        public void ChangeActiveTab(TABKEY key)
        {
            // Only the tab inside listCtrl changes, and the chart is not redrawn here.
            this.listCtrl.BringToFrontTab(key);
        }

        /// <summary>
        /// コメントグリッド(CellClick)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listCtrl_CellClickMarkerGrid(object sender, DataGridViewCellEventArgs e)
        {
            // Senders that are not a DataGridView are ignored.
            DataGridView grid = sender as DataGridView;
            if (grid != null)
            {
                //コメント移動
                if (e.RowIndex >= 0)
                {
                    // Row -1 is the header, which is excluded above. Column 2 must hold the Marker
                    // object, or the cast fails.
                    Marker mark = (Marker)grid[2, e.RowIndex].Value;
                    tChart1.SetSelectComment(mark);
                    // The cursor jumps to the marker's start time while its Y stays the same.
                    tChart1.SetCursorPos(mark.SelectRange.Start, tChart1.CursorY, false);
                    // The cursor is read back from the chart after SetCursorPos, so the stored
                    // value matches what the chart accepted.
                    ChContext.Parameter.TimeGraphCursor = new TPoint() { X = tChart1.CursorX, Y = tChart1.CursorY };
                    // Y is cast to long for the notification, which drops any fractional part.
                    OnChangeCursorPosition(ChContext.Parameter.TimeGraphCursor.X, (long)ChContext.Parameter.TimeGraphCursor.Y);
                }
            }
        }

        /// <summary>
        /// Calcグリッド(MouseDown)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listCtrl_MouseDownCalcGrid(object sender, MouseEventArgs e)
        {
            // The menu is rebuilt on every mouse down, so its checked item always reflects the
            // current StatsTypeOct or StatsTypeFft.
            AddCalcMenuList();
        }

        /// <summary>
        /// CalcMenuリストを追加
        /// </summary>
        private void AddCalcMenuList()
        {
            // Oct
            if ((!ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT) ||
                (ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT))
            {
                // Clearing first keeps items from piling up across repeated mouse downs.
                this.m_CalcMenu.Items.Clear();

                if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    // 1分Leqの演算範囲かどうかを判定。
                    var rangeList = CommonFunction.GetInstance().IsOneMinuteCalcRange(this.ChContext) ?
                        ResourceControl.RESOURCE_0612.GetValueList(Core.Instance.Project.AppSetting.DialogInfo.GetTimeRate()).ToArray() :
                        ResourceControl.RESOURCE_0612.GetValueList((double[])null).ToArray();
                    // Items are built from a resource list. For non-Gv OCT, which list is used
                    // depends on whether the one-minute calculation range applies.
                    for (int i = 0; i < rangeList.Length; i++)
                    {
                        // Empty entries get no item, but i still advances, so later tags keep
                        // their original list positions.
                        if (string.IsNullOrEmpty(rangeList[i].Value)) continue;

                        ToolStripMenuItem menuItem = new ToolStripMenuItem();
                        menuItem.Text = rangeList[i].Value;
                        // The tag is the list position. It is turned back into CalcTypeOct by
                        // parsing its text, so list order has to line up with that enum.
                        menuItem.Tag = i;
                        // The item matching the current StatsTypeOct is shown checked.
                        if (this.ChContext.Parameter.StatsTypeOct == ParseExtends.EnumParse<CalcTypeOct>(menuItem.Tag.ToString()))
                        {
                            menuItem.Checked = true;
                        }
                        menuItem.Click -= TileBaseLineBarGraphMenu_Click;
                        // Removing before adding leaves exactly one click handler on each item.
                        menuItem.Click += TileBaseLineBarGraphMenu_Click;
                        this.m_CalcMenu.Items.Add(menuItem);
                    }

                }
                else
                {
                    var rangeList = ResourceControl.RESOURCE_0612_GV.GetValueList((double[])null).ToArray();
                    for (int i = 0; i < rangeList.Length; i++)
                    {
                        if (string.IsNullOrEmpty(rangeList[i].Value)) continue;

                        ToolStripMenuItem menuItem = new ToolStripMenuItem();
                        menuItem.Text = rangeList[i].Value;
                        // In Gv mode, the tag holds the CalcTypeOct itself, converted from the
                        // display text; TileBaseLineBarGraphMenu_Click relies on this and casts it
                        // directly.
                        menuItem.Tag = ChContext.Parameter.ConvertCalcTypeOctFromGvDisplayName(menuItem.Text);
                        if (this.ChContext.Parameter.StatsTypeOct == (CalcTypeOct)menuItem.Tag)
                        {
                            menuItem.Checked = true;
                        }
                        menuItem.Click -= TileBaseLineBarGraphMenu_Click;
                        menuItem.Click += TileBaseLineBarGraphMenu_Click;
                        this.m_CalcMenu.Items.Add(menuItem);
                    }
                }

                // The menu opens at the mouse position, converted to this control's client
                // coordinates.
                m_CalcMenu.Show(this, this.PointToClient(Cursor.Position));
                
            }
            // Fft
            else if ((!ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT) ||
                        (ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT))
            {
                this.m_CalcMenu.Items.Clear();

                var rangeList = ResourceControl.Instance.GetValueList(typeof(ResourceControl.RESOURCE_0613.PARAMETER)).ToArray();
                for (int i = 0; i < rangeList.Length; i++)
                {
                    if (string.IsNullOrEmpty(rangeList[i].Value)) continue;

                    ToolStripMenuItem menuItem = new ToolStripMenuItem();
                    menuItem.Text = rangeList[i].Value;
                    // For FFT, the tag is the resource key, which is later parsed into
                    // CalcTypeFft.
                    menuItem.Tag = rangeList[i].Key;
                    if (ChContext.Parameter.StatsTypeFft == ParseExtends.EnumParse<CalcTypeFft>(menuItem.Tag.ToString()))
                    {
                        menuItem.Checked = true;
                    }
                    menuItem.Click -= TileBaseLineBarGraphMenu_Click;
                    menuItem.Click += TileBaseLineBarGraphMenu_Click;
                    this.m_CalcMenu.Items.Add(menuItem);
                }
                // If the mode is neither OCT nor FFT, no menu is shown at all.
                m_CalcMenu.Show(this, this.PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// コンテキストメニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TileBaseLineBarGraphMenu_Click(object sender, EventArgs e)
        {
            // Handles a calc-menu choice: it stores the new type, sets the calc range and starts
            // ReadAndCalc, then the callback finishes or reverts.
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            this.m_CalcMenu.Close();

            CalcTypeOct statsTypeBkOCT = this.ChContext.Parameter.StatsTypeOct;
            // Both current types are saved so the callback can undo the change if the calculation
            // is cancelled.
            CalcTypeFft statsTypeBkFFT = this.ChContext.Parameter.StatsTypeFft;

            if ((!ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT) ||
                (ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT))
            {
                if(!ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    // Non-Gv OCT tags are list positions, so they are parsed from text; Gv OCT
                    // tags already hold the enum.
                    this.ChContext.Parameter.StatsTypeOct = ParseExtends.EnumParse<CalcTypeOct>(tsmi.Tag.ToString());
                }
                else
                {
                    this.ChContext.Parameter.StatsTypeOct = (CalcTypeOct)tsmi.Tag;
                }
            }
            else
            {
                // Any mode other than OCT lands here and sets the FFT type.
                this.ChContext.Parameter.StatsTypeFft = ParseExtends.EnumParse<CalcTypeFft>(tsmi.Tag.ToString());
            }
            // The calculation uses the chart's current selection as its time range.
            this.ChContext.Parameter.TimeGraphCalcRange = this.tChart1.SelectedRange;

            // FFT:結果部のx軸サンプル数は選択レンジ相当(フレームは可視化部のみ)
            if (!ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                // FFT results also pass through AjustSelectRange, whether or not Gv is enabled, so
                // the result's x-axis sample count matches the selected range.
                AjustSelectRange();
            }

            // GvでのFFTである場合も同様のことを行う
            if (ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                AjustSelectRange();
            }

            // This callback runs once ReadAndCalc is done, with isCancel telling whether the run
            // was cancelled.
            Action<bool> actionAferCalc = isCancel =>
                        {
                            if (isCancel)
                            {
                                // The mode is checked again when the callback runs, to choose
                                // which saved type to put back.
                                if ((!ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT) ||
                                    (ChContext.Parameter.GvAnalysis.IsEnabled && ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT))
                                {
                                    // 計算条件元に戻す
                                    this.ChContext.Parameter.StatsTypeOct = statsTypeBkOCT;
                                }
                                else
                                {
                                    // 計算条件元に戻す
                                    this.ChContext.Parameter.StatsTypeFft = statsTypeBkFFT;
                                }
                            }
                            else
                            {
                                // Only a completed run goes on to ProcCalc.
                                this.ProcCalc();
                            }
                            // The selection-changed event fires whether the run was cancelled or
                            // completed.
                            this.SelectedIndexChanged_Event();
                        };
            // Only this channel context is read and calculated, with ReadMask.Calc.
            VenusCore.Gears.Contexts.DataContextController.ReadAndCalc(new[] { this.ChContext }, actionAferCalc, ReadMask.Calc);
        }

        /// <summary>
        /// Parses the type string into StatsTypeOct or StatsTypeFft for the active mode and
        /// refreshes the list values. No ReadAndCalc is run here, unlike the menu path.
        /// </summary>
        private void tileBaseBarGraphCalc_ChangeCalcType(string type)
        {
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    this.ChContext.Parameter.StatsTypeOct = ParseExtends.EnumParse<CalcTypeOct>(type);
                }
                else if (ChContext.Parameter.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    this.ChContext.Parameter.StatsTypeFft = ParseExtends.EnumParse<CalcTypeFft>(type);
                }
            }
            else //Gv解析の場合
            {
                if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    this.ChContext.Parameter.StatsTypeOct = ParseExtends.EnumParse<CalcTypeOct>(type);
                }
                else if (ChContext.Parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    this.ChContext.Parameter.StatsTypeFft = ParseExtends.EnumParse<CalcTypeFft>(type);
                }
            }

            // The list values are refreshed even when the mode is neither OCT nor FFT and nothing
            // was set.
            this.listCtrl.UpdateCalcValues();
        }

        /// <summary>
        /// ウインドウサイズ変更時にグラフを再調整します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TileBaseLineBarGraph_Resize(object sender, EventArgs e)
        {
            // Every resize triggers a full relayout through resizeGraph.
            resizeGraph();
        }

        /// <summary>
        ///  日付リストを取得
        /// </summary>
        /// <returns></returns>
        private DateTime[] GetXDates()
        {
            // Time types not listed in the switch return this empty array.
            DateTime[] dtArray = new DateTime[0];
            // The Gv setting decides which time-analysis type chooses the date source.
            TimeAnalysisType timeType = ChContext.Parameter.GvAnalysis.IsEnabled ? ChContext.Parameter.GvAnalysis.TimeAnalysisType : ChContext.Parameter.Analysis.TimeAnalysisType;
            switch (timeType)
            {
                case TimeAnalysisType.Wave:
                case TimeAnalysisType.AccRms:
                    {
                        // Wave and AccRms share the linear context's point dates.
                        TPoint[] data = ChContext.LinearContext.Data;
                        dtArray = data.Select(x => x.Date).ToArray();
                    }
                    break;

                case TimeAnalysisType.Level:
                    {
                        TPoint[] data = ChContext.LevelContext.Data;
                        dtArray = data.Select(x => x.Date).ToArray();
                    }
                    break;

                case TimeAnalysisType.BandLevel:
                    {
                        // Band-level dates come from the first band only, so at least one band
                        // must exist.
                        TPoint[] data = ChContext.OctContext.BandData[0];
                        dtArray = data.Select(x => x.Date).ToArray();
                    }
                    break;

                case TimeAnalysisType.Spectrogram:
                    // The spectrogram's Dates array is returned as is, rather than copied through
                    // Select.
                    dtArray = ChContext.SpectrogramContext.Dates;
                    break;
            }
            return dtArray;
        }

        /// <summary>
        /// カーソル移動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tChart1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // 範囲選択キーを上書きさせる
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // Marking the arrow keys as input keys makes WinForms deliver them to the chart
                // instead of using them to move focus.
                e.IsInputKey = true;
            }
        }
        /// <summary>
        /// e.args1 is the arrow key and e.args2 is the number of points to step. Left/Right steps
        /// through result dates, and Up/Down steps through FFT frequency bins.
        /// </summary>
        private void tChart1_CursorMoving(object sender, GEventArgs<Keys, int> e)
        {
            var cx = tChart1.CursorX;
            var cy = tChart1.CursorY;

            // 移動後のカーソル画面位置算出
            if (e.args1 == Keys.Left || e.args1 == Keys.Right)
            {
                // The cursor X holds DateTime ticks.
                DateTime cursorDate = new DateTime(cx);
                int index = GetDataIndex(cursorDate);

                // 計算結果日時リスト
                DateTime[] dataDates = this.GetXDates();

                // 計算結果日時リストにカーソル日時がありましたら
                if (dataDates[index].Ticks == cursorDate.Ticks)
                {
                    // When the cursor sits exactly on a result date, it moves by args2 points. For
                    // example, index 10 with Left and args2 = 1 becomes 9.
                    index += (e.args1 == Keys.Left) ? -e.args2 : e.args2;
                }
                else
                {
                    // ～ ないので 点数移動は近い方ののみでよい。
                    index += (e.args1 == Keys.Left) ? 0 : e.args2;
                }
                // 範囲チェック
                if (index < 0)
                {
                    // Stepping past either end clamps to the first or last date. For example, -1
                    // becomes 0, and Length becomes Length - 1.
                    index = 0;
                }
                else if (index >= dataDates.Length)
                {
                    index = dataDates.Length - 1;
                }
                // The cursor snaps to the tick value of the chosen result date.
                cx = dataDates[index].Ticks;
            }
            if (e.args1 == Keys.Up || e.args1 == Keys.Down)
            {
                ILogConverterContext context = LogConverter.New(ChContext);
                bool useToLin = false;
                if (!ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    // Only a spectrogram with a log frequency axis stores the cursor Y as a
                    // log-axis value, so it must be converted to linear Hz before the bin search.
                    useToLin = ChContext.Parameter.Axis.IsFreqAxisLogDisplay && ChContext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;
                }
                else
                {
                    useToLin = ChContext.Parameter.Axis.IsFreqAxisLogDisplay && ChContext.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram;
                }
                if (useToLin)
                {
                    cy = context.ToLinHz(cy);
                }

                // FFT結果より範囲インデックスを算出
                double[] freqArray = ChContext.SpectrogramContext.Freq;
                int index = 0;
                int minIndex = 0;
                int maxIndex = freqArray.Length - 1;
                // SearchApproximateValue sets index to a bin near cy in the FFT frequency array.
                Functions.SearchApproximateValue(freqArray, cy, ref index);

                // With a manual FFT range, the step limits become the bins found for the axis
                // minimum and maximum instead of the whole array.
                if (ChContext.Parameter.Axis.FreqFFTRange == FreqFFTRange.Manual)
                {
                    // FFT結果より範囲インデックスを算出
                    Functions.SearchApproximateValue(freqArray, ChContext.Parameter.Axis.FreqAxisXMin, ref minIndex);
                    Functions.SearchApproximateValue(freqArray, ChContext.Parameter.Axis.FreqAxisXMax, ref maxIndex);
                }
                // Up raises the bin index and Down lowers it. For example, bin 100 with Up and
                // args2 = 1 becomes 101.
                index += (e.args1 == Keys.Up) ? e.args2 : -e.args2;
                if (index < minIndex)
                {
                    index = minIndex;
                }
                else if (index > maxIndex)
                {
                    index = maxIndex;
                }
                // The new Y is the exact bin frequency, so the cursor always lands on a bin.
                cy = freqArray[index];
                if (useToLin)
                {
                    // For a log display, the value is converted back so it matches the axis it is
                    // drawn on.
                    cy = context.ToLogHz(cy);
                }
            }
            // Both keys end up here. X or Y changes only if its branch ran, and the other
            // coordinate keeps its current value.
            this.tChart1.SetCursorPos(cx, cy, true);
        }
    }
}
