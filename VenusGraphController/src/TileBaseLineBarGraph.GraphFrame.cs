/*
 * Sets up a combined line and bar graph tile for one channel and keeps it in step. SettingData
 * attaches the channel context and its change events. MakeGraphFrame lays out the chart's Y axis,
 * readout labels and weighting labels from a Parameter. Its choices branch first on whether
 * GvAnalysis is enabled, which picks Analysis or GvAnalysis as the source of analysis type and
 * weighting, and then on whether that type is Spectrogram. The chart tChart1 and the two child bar
 * graphs tileBaseBarGraphCalc and tileBaseBarGraphCursor share the ChContext set by SettingData,
 * and the color band handlers pass each child's band changes on to the other.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using VenusCore.Gears.Parameters;
using VenusCommon.Interface;
using static VenusCommon.Project.ResourceControl;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Calibrator;
using VenusCommon;
using VenusCommon.Controllers;
using VenusGraphController.Controllers;

namespace VenusGraphController.UserControllers
{
    public partial class TileBaseLineBarGraph : UserControl, ISyncTimeGraphControl, ISyncGraphControl
    {
        #region IDM_COMMON_0100 Line - BarGraph

        #region パブリック　メソッド

        /// <summary>
        /// チャンネルコンテキストの設定
        /// </summary>
        /// <param name="channel">チャンネルコンテキスト</param>
        public void SettingData(ChannelContext channel)
        {
            // Detach the handlers from the previous context first, so a repeated call leaves
            // nothing attached to an old channel. Both Analysis and GvAnalysis are detached
            // because either one may have been attached, depending on GvAnalysis.IsEnabled at the
            // earlier call.
            if (ChContext != null)
            {
                ChContext.Parameter.PropertyChanged -= Parameter_PropertyChanged;
                ((INotifyPropertyChanged)ChContext.Parameter.Analysis).PropertyChanged -= Analysis_PropertyChanged;
                ((INotifyPropertyChanged)ChContext.Parameter.GvAnalysis).PropertyChanged -= Analysis_PropertyChanged;
            }

            // channel must be non-null, since its Parameter is read just below. The same context
            // goes to the list control and the chart, so all three refer to one channel.
            ChContext = channel;
            listCtrl.ChContext = ChContext;
            tChart1.channelContext = ChContext;
            // Both range text boxes take the channel's BaseTime.
            mdtxtStart.BaseTime = ChContext.Parameter.BaseTime;
            mdtxtEnd.BaseTime = ChContext.Parameter.BaseTime;
            // The calc menu item starts disabled for each newly set channel.
            tsmiCalc.Enabled = false;

            // Registers this control with the shared VenusSynchro instance through its
            // ISyncGraphControl interface.
            VenusSynchro.Instance.Add((ISyncGraphControl)this);

            ChContext.Parameter.PropertyChanged += Parameter_PropertyChanged;

            // Only one analysis object is watched: GvAnalysis when it is enabled, Analysis
            // otherwise, chosen from the state at this call. A later change of IsEnabled does not
            // move the subscription here.
            if (!ChContext.Parameter.GvAnalysis.IsEnabled)
            {
                ((INotifyPropertyChanged)ChContext.Parameter.Analysis).PropertyChanged += Analysis_PropertyChanged;
            }
            else
            {
                ((INotifyPropertyChanged)ChContext.Parameter.GvAnalysis).PropertyChanged += Analysis_PropertyChanged;
            }
        }

        /// <summary>
        /// チャートのレイアウト設定
        /// </summary>
        /// <param name="parameter"></param>
        public void MakeGraphFrame(Parameter parameter)
        {
            // The chart and both child graphs are disabled while the frame is laid out; nothing in
            // this method enables them again.
            tChart1.Enabled = false;
            tileBaseBarGraphCalc.Enabled = false;
            tileBaseBarGraphCursor.Enabled = false;

            // The X readout is reset to its placeholder text.
            lblCurrentX.Text = " -";

            //グラフ左側のラベルの調整
            if (!parameter.GvAnalysis.IsEnabled) //IDM_COMMON_0100 Line - BarGraph  ここから
            {
                // Outside Spectrogram only the Z readout is set, using the time-axis dB flag and
                // passing true to GetYUnit. Spectrogram also shows the Y readout in Hz and uses
                // the frequency-axis dB flag with false. Example: Level with time-axis dB off
                // gives " - " followed by the unit from GetYUnit.
                if (parameter.Analysis.TimeAnalysisType != TimeAnalysisType.Spectrogram)
                {
                    if (parameter.Axis.IsTimeAxisDBDisplay)
                    {
                        lblCurrentZ.Text = " - dB";
                    }
                    else
                    {
                        lblCurrentZ.Text = " - " + Calibrator.GetYUnit(parameter, parameter.Axis.IsTimeAxisDBDisplay, true);
                    }
                    
                }
                else
                {
                    lblCurrentY.Text = " - Hz";
                    lblCurrentY.Visible = true;

                    if (parameter.Axis.IsFreqAxisDBDisplay)
                    {
                        lblCurrentZ.Text = " - dB";
                    }
                    else
                    {
                        lblCurrentZ.Text = " - " + Calibrator.GetYUnit(parameter, parameter.Axis.IsFreqAxisDBDisplay, false);
                    }
                }
            } //IDM_COMMON_0100 Line - BarGraph  ここまで
            else
            {
                // Same readout rules as the branch above, with the analysis type read from
                // GvAnalysis instead of Analysis.
                if (parameter.GvAnalysis.TimeAnalysisType != TimeAnalysisType.Spectrogram)
                {
                    if (parameter.Axis.IsTimeAxisDBDisplay)
                    {
                        lblCurrentZ.Text = " - dB";
                    }
                    else
                    {
                        lblCurrentZ.Text = " - " + Calibrator.GetYUnit(parameter, parameter.Axis.IsTimeAxisDBDisplay, true);
                    }
                }
                else
                {
                    lblCurrentY.Text = " - Hz";
                    lblCurrentY.Visible = true;

                    if (parameter.Axis.IsFreqAxisDBDisplay)
                    {
                        lblCurrentZ.Text = " - dB";
                    }
                    else
                    {
                        lblCurrentZ.Text = " - " + Calibrator.GetYUnit(parameter, parameter.Axis.IsFreqAxisDBDisplay, false);
                    }
                }
            }

            //Yラベル,Yラベル表示
            string yUnit = "";
            // The range starts at 0 to 0 and only the Manual case loads stored limits into it.
            double yMax = 0;
            double yMin = 0;
            double yPadding = 0;

            if (!parameter.GvAnalysis.IsEnabled) //IDM_COMMON_0100 Line - BarGraph  ここから
            {
                if (parameter.Analysis.TimeAnalysisType != TimeAnalysisType.Spectrogram)
                {
                    if (parameter.Axis.IsTimeAxisDBDisplay)
                    {
                        yUnit = "dB";
                    }
                    else
                    {
                        yUnit = parameter.Axis.TimeAxisYUnit;
                    }
                    // Full leaves the range at 0 to 0; Manual takes the stored limits;
                    // Auto limits the span to the calibration dynamic range when dB is
                    // shown.
                    switch (parameter.Axis.TimeAxisYScale)
                    {
                        case AxisScale.Full:
                            break;
                        case AxisScale.Auto:
                            // Wave results (from1 is Level for them) are excluded from the dynamic range limit.
                            From from1 = (parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram) ? From.FFT :
                                         (parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave) ? From.Level : From.Wave;

                            // The dynamic range rule: with dB shown, from1 not Level, yMax 100,
                            // yMin 0 and DynamicRange 80, the span of 100 exceeds 80, so yMin
                            // becomes 20 and an 80-wide window remains below yMax.
                            if (parameter.Axis.IsTimeAxisDBDisplay && from1 != From.Level && (yMax - yMin) > parameter.CalibrationValue.DynamicRange)
                                yMin = yMax - parameter.CalibrationValue.DynamicRange;
                            break;
                        case AxisScale.Manual:
                            yMax = parameter.Axis.TimeAxisYMax;
                            yMin = parameter.Axis.TimeAxisYMin;
                            break;
                    }

                    // yPadding is subtracted from the bottom and added to the top before the axis
                    // is built. In this branch IntegralDifferential is taken from Analysis.
                    graphBase.GraphAxesY(tChart1, yMin - yPadding, yMax + yPadding, yUnit, parameter.Analysis.IntegralDifferential, parameter.GvAnalysis.IsEnabled);
                    
                    graphBase.LeftLabelCreate(tChart1, 0, parameter);
                }
                else
                {
                    // Spectrogram uses a Hz axis label and takes its scale mode and manual limits
                    // from the frequency-axis settings.
                    yUnit = "Hz";
                    switch (parameter.Axis.FreqAxisYScale)
                    {
                        case AxisScale.Full:
                            break;
                        case AxisScale.Auto:
                            // Same dynamic range cut as the time-axis case, but with no Level
                            // exclusion.
                            if (parameter.Axis.IsTimeAxisDBDisplay && (yMax - yMin) > parameter.CalibrationValue.DynamicRange)
                                yMin = yMax - parameter.CalibrationValue.DynamicRange;


                            break;
                        case AxisScale.Manual:
                            yMax = parameter.Axis.FreqAxisYMax;
                            yMin = parameter.Axis.FreqAxisYMin;

                            break;
                    }

                    graphBase.GraphAxesY(tChart1, yMin - yPadding, yMax + yPadding, yUnit, parameter.Analysis.IntegralDifferential, parameter.GvAnalysis.IsEnabled);

                    // Spectrogram uses the LeftLabelCreate overload that takes an extra 0
                    // argument.
                    graphBase.LeftLabelCreate(tChart1, 0, 0, parameter);
                }
            } //IDM_COMMON_0100 Line - BarGraph  ここまで
            else
            {
                // Same as the non-GV time branch, except that the unit is left empty when
                // TimeUnitVisible returns false, and the analysis type and IntegralDifferential
                // come from GvAnalysis.
                if (parameter.GvAnalysis.TimeAnalysisType != TimeAnalysisType.Spectrogram)
                {
                    if (parameter.Axis.IsTimeAxisDBDisplay)
                    {
                        yUnit = "dB";
                    }
                    else if (!parameter.TimeUnitVisible())
                    {
                        yUnit = string.Empty;
                    }
                    else
                    {
                        yUnit = parameter.Axis.TimeAxisYUnit;
                    }
                    switch (parameter.Axis.TimeAxisYScale)
                    {
                        case AxisScale.Full:
                            break;
                        case AxisScale.Auto:
                            From from1 = (parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram) ? From.FFT :
                                         (parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave) ? From.Level : From.Wave;

                            if (parameter.Axis.IsTimeAxisDBDisplay && from1 != From.Level && (yMax - yMin) > parameter.CalibrationValue.DynamicRange)
                                yMin = yMax - parameter.CalibrationValue.DynamicRange;
                            break;
                        case AxisScale.Manual:
                            yMax = parameter.Axis.TimeAxisYMax;
                            yMin = parameter.Axis.TimeAxisYMin;
                            break;
                    }

                    graphBase.GraphAxesY(tChart1, yMin - yPadding, yMax + yPadding, yUnit, parameter.GvAnalysis.IntegralDifferential, parameter.GvAnalysis.IsEnabled);
                    
                    graphBase.LeftLabelCreate(tChart1, 0, parameter);
                }
                else
                {
                    yUnit = "Hz";
                    
                    // The Hz unit is dropped only when dB display is off and FreqUnitVisible
                    // returns false.
                    if (!parameter.Axis.IsTimeAxisDBDisplay && !parameter.FreqUnitVisible())
                    {
                        yUnit = string.Empty;
                    }

                    switch (parameter.Axis.FreqAxisYScale)
                    {
                        case AxisScale.Full:
                            break;
                        case AxisScale.Auto:
                            if (parameter.Axis.IsTimeAxisDBDisplay && (yMax - yMin) > parameter.CalibrationValue.DynamicRange)
                                yMin = yMax - parameter.CalibrationValue.DynamicRange;
                            break;
                        case AxisScale.Manual:
                            yMax = parameter.Axis.FreqAxisYMax;
                            yMin = parameter.Axis.FreqAxisYMin;
                            break;
                    }

                    graphBase.GraphAxesY(tChart1, yMin - yPadding, yMax + yPadding, yUnit, parameter.GvAnalysis.IntegralDifferential, parameter.GvAnalysis.IsEnabled);

                    graphBase.LeftLabelCreate(tChart1, 0, 0, parameter);
                }
            }

            // With the main axes done, the display type is applied, and both child graphs redraw
            // their Y axes and load their resources from the same parameter.
            SetDisplayType(parameter.DisplayType);
            tileBaseBarGraphCalc.DrawGraphAxisY(parameter); //V0.0.0.1240 ここまで

            //V0.0.0.1265 ここから
            tileBaseBarGraphCursor.DrawGraphAxisY(parameter); //V0.0.0.1240 ここまで

            tileBaseBarGraphCalc.LoadResource(parameter); //V0.0.0.1330 ここまで
            tileBaseBarGraphCursor.LoadResource(parameter); //V0.0.0.1330 ここまで

            // The calc type label comes from AnalysisOrGvAnalysis and is looked up in
            // RESOURCE_0301 by the enum's integer value.
            lblCalcType.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0301.PARAMETER), (int)parameter.AnalysisOrGvAnalysis.TimeAnalysisType);

            if (!parameter.GvAnalysis.IsEnabled) //IDM_COMMON_0100 Line - BarGraph  ここから
            {
                // Wave shows only frequency weighting, and Level shows frequency and time
                // weighting. BandLevel and Spectrogram show weightings only when the analysis is
                // not FFT, and show time weighting only for OCT. "-" marks a weighting that does
                // not apply. Any other type leaves both labels as they were.
                switch (parameter.Analysis.TimeAnalysisType)
                {
                    case TimeAnalysisType.Wave:
                        lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0302.PARAMETER), (int)parameter.Analysis.TimeFrequencyWeighting);
                        lblTimeW.Text = "-";

                        break;
                    case TimeAnalysisType.Level:
                        lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0302.PARAMETER), (int)parameter.Analysis.TimeFrequencyWeighting);
                        // Time weighting is looked up by enum position through GetEnumIndexOf, not
                        // by cast value as frequency weighting is.
                        lblTimeW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0303.PARAMETER), CommonFunction.GetInstance().GetEnumIndexOf(parameter.Analysis.TimeWeighting));
                        break;
                    case TimeAnalysisType.BandLevel:
                    case TimeAnalysisType.Spectrogram:
                        if (parameter.Analysis.FreqAnalysisType != FreqAnalysisType.FFT)
                        {
                            lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0306.PARAMETER), (int)parameter.Analysis.FreqFrequencyWeighting);
                            if (parameter.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                            {
                                lblTimeW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0307.PARAMETER), CommonFunction.GetInstance().GetEnumIndexOf(parameter.Analysis.FreqTimeWeighting));
                            }
                            else
                            {
                                lblTimeW.Text = "-";
                            }
                        }
                        else
                        {
                            lblFrequencyW.Text = "-";
                            lblTimeW.Text = "-";
                        }
                        break;
                }
            } //IDM_COMMON_0100 Line - BarGraph  ここまで
            else
            {
                //V0.0.0.1330 ここから
                //表示用時間重み付け、表示用周波数重み付けによって、適用を分ける。
                int iDispTimeWeight = parameter.GvAnalysis.DispTimeFrequencyWeighting == DispFrequencyWeighting.Flat ? (int)RESOURCE_0302.PARAMETER.GV_FLAT : (int)parameter.GvAnalysis.DispTimeFrequencyWeighting;
                // Flat is mapped to the GV_FLAT value of RESOURCE_0302 so the resource
                // lookup finds its text; other values are used as they are.
                int iDispFreqWeight = parameter.GvAnalysis.DispFreqFrequencyWeighting == DispFrequencyWeighting.Flat ? (int)RESOURCE_0302.PARAMETER.GV_FLAT : (int)parameter.GvAnalysis.DispFreqFrequencyWeighting;
                //V0.0.0.1330 ここまで

                switch (parameter.GvAnalysis.TimeAnalysisType)
                {
                    // Same label layout as the non-GV switch, but frequency weighting comes from
                    // the display weightings computed above: iDispTimeWeight for Wave, AccRms and
                    // Level, and iDispFreqWeight for the band types.
                    case TimeAnalysisType.Wave:
                    // AccRms labels like Wave: frequency weighting only.
                    case TimeAnalysisType.AccRms:////V0.0.0.1240
                        lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0302.PARAMETER), iDispTimeWeight);
                        lblTimeW.Text = "-";
                        break;
                    case TimeAnalysisType.Level:
                        lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0302.PARAMETER), iDispTimeWeight);
                        lblTimeW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0303.PARAMETER), CommonFunction.GetInstance().GetEnumIndexOf(parameter.GvAnalysis.TimeWeighting));
                        break;
                    case TimeAnalysisType.BandLevel:
                    case TimeAnalysisType.Spectrogram:
                        if (parameter.GvAnalysis.FreqAnalysisType != FreqAnalysisType.FFT)
                        {
                            // iDispFreqWeight is resolved against RESOURCE_0306, while the
                            // time-based cases use RESOURCE_0302.
                            lblFrequencyW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0306.PARAMETER), iDispFreqWeight);
                            if (parameter.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                            {
                                lblTimeW.Text = VenusCommon.Project.ResourceControl.Instance.GetValue(typeof(RESOURCE_0307.PARAMETER), CommonFunction.GetInstance().GetEnumIndexOf(parameter.GvAnalysis.FreqTimeWeighting));
                            }
                            else
                            {
                                lblTimeW.Text = "-";
                            }
                        }
                        else
                        {
                            lblFrequencyW.Text = "-";
                            lblTimeW.Text = "-";
                        }

                        break;
                }
            }
        }
        #endregion

        #region private メソッド

        /// <summary>
        /// 現在時刻入力の変更
        /// 入力値を範囲内に制限し、カーソル位置を更新する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblCurrentX_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The sender is read as the DateTimeTextBox whose Value is rewritten when clamping.
            var ctrl = sender as DateTimeTextBox;

            // Nothing is clamped or moved until SettingData has supplied a channel.
            if (ChContext == null) return;

            long value;
            long start;
            long end;
            long minValue;
            long maxValue;

            //------追加-v1.2.2.0---------

            int iStart, iEnd;

            // Indices of the first and last points currently shown by the first series; Series[0]
            // must exist.
            iStart = tChart1.Series[0].FirstDisplayedIndex();
            iEnd = tChart1.Series[0].LastDisplayedIndex();

            // An index of 0 or less falls back to the smallest first X value over all series.
            // Otherwise the lower limit is the X of the first displayed point of series 0.
            if (iStart <= 0)
            {
                minValue = (long)tChart1.Series.Cast<Series>().Select<Series, double>(x => { return x.XValues.First; }).Min();
            }
            else
            {
                minValue = (long)tChart1.Series[0][iStart].X;
            }

            // The upper limit works the same way, using the largest last X value over all series
            // as the fallback.
            if (iEnd <= 0)
            {
                maxValue = (long)tChart1.Series.Cast<Series>().Select<Series, double>(x => { return x.XValues.Last; }).Max();
            }
            else
            {
                maxValue = (long)tChart1.Series[0][iEnd].X;
            }

            //----------------------

            value = e.Value.Ticks;
            // The monitor selection range is held in ticks relative to BaseTime.
            start = ChContext.Parameter.MonitorSelectRange.Start;
            end = ChContext.Parameter.MonitorSelectRange.End;

            // When DispFormatTime is 1 the text box holds absolute times. The range and the
            // visible limits are shifted by BaseTime ticks so that all comparisons below use the
            // same scale.
            if (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1)
            {
                start += ChContext.Parameter.BaseTime.Ticks;
                end += ChContext.Parameter.BaseTime.Ticks;

                minValue += ChContext.Parameter.BaseTime.Ticks;
                maxValue += ChContext.Parameter.BaseTime.Ticks;
            }

            // First clamp to the monitor selection range, writing the clamped time back into the
            // box.
            if (value < start)
            {
                value = start;
                ctrl.Value = new DateTime(start);
            }
            else if (value > end)
            {
                value = end;
                ctrl.Value = new DateTime(end);
            }

            // Then clamp to the visible X range. This runs second, so it wins on conflict: with
            // start 0, end 1000 and maxValue 800, an input of 1500 becomes 1000 and then 800.
            if (value < minValue)
            {
                value = minValue;
                ctrl.Value = new DateTime(minValue);
            }
            else if (value > maxValue)
            {
                value = maxValue;
                ctrl.Value = new DateTime(maxValue);
            }

            // Convert back to relative ticks, because the cursor position is kept relative to
            // BaseTime.
            if (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1)
            {
                value -= ChContext.Parameter.BaseTime.Ticks;
            }

            //カーソル表示位置の更新
            MoveCursorPosition(value);
        }

        //───────────────────────────────────────

        /// <summary>
        /// カラーバーのクリア
        /// カーソル側のカラーバーをクリアする
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e"></param>
        private void GraphCalc_SyncFreqColorBandClear(object sender, TileBaseBarGraph.FreqColorBandSyncEventArgs e)
        {
            // Clearing the band in the calc graph clears it in the cursor graph; the handler below
            // does the reverse.
            tileBaseBarGraphCursor.SyncColorBandClear();
        }

        /// <summary>
        /// カラーバーのクリア
        /// 計算側のカラーバーをクリアする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphCursor_SyncFreqColorBandClear(object sender, TileBaseBarGraph.FreqColorBandSyncEventArgs e)
        {
            // Mirror of the handler above, from the cursor graph to the calc graph.
            tileBaseBarGraphCalc.SyncColorBandClear();
        }

        /// <summary>
        /// グラフの枠線を描く
        /// </summary>
        /// <param name="g">描画領域</param>
        private void tChart1_BeforeDrawSeries(Object sender, Graphics3D g) //v1.2.3.0
        {
            // Runs before the series are painted on each redraw and lets graphBase draw the
            // left-axis line.
            graphBase.DrawLogAxisLeftLine(tChart1);
        }

        //───────────────────────────────────────

        /// <summary>
        /// グラフの枠線を描く（描画完了後：ゲージ等の表示設定）
        /// </summary>
        /// <param name="g">描画領域</param>
        private void tChart1_AfterDraw(Object sender, Graphics3D g)
        {
            // y stays at the top of the left axis for all three drawings below.
            int x, y, width, height = 0;
            x = 5; y = tChart1.Axes.Left.IStartPos;
            // The color bar sits 5 px to the right of the pixel for the bottom axis maximum. It is
            // 20 px wide and spans the left axis from IStartPos to IEndPos.
            x = tChart1.Axes.Bottom.CalcXPosValue(tChart1.Axes.Bottom.Maximum) + 5; width = 20;
            height = tChart1.Axes.Left.IEndPos - y;

            //V0.0.0.1331
            DrawSpecColorBar(g, x, y, width, height);

            // The icons are 20 px squares at the top-left: the weighting icon at x 5 and the
            // integral/differential icon at x 30.
            x = 5; height = 20;
            DrawIconFrequencyWeightProcess(g, x, y, width, height);

            x = x + 20 + 5;
            DrawIconIntegralDifferential(g, x, y, width, height);

            //Filter表示
            if (ChContext != null && ChContext.IsLoaded)
            {
                // Filter text is drawn only for a loaded context with GvAnalysis enabled and at
                // least one of HPF or LPF attenuation set.
                if (ChContext.Parameter.GvAnalysis.IsEnabled)
                {
                    if (ChContext.Parameter.GvAnalysis.HPFAttenuation != Attenuation.None ||
                        ChContext.Parameter.GvAnalysis.LPFAttenuation != Attenuation.None)
                    {
                        // The text is rendered into a 200x20 bitmap with a 7-point default-family
                        // font, then drawn onto the chart.
                        Bitmap bmp = new Bitmap(200, 20);
                        using (var grp = global::System.Drawing.Graphics.FromImage(bmp))
                        {
                            grp.TextRenderingHint =
                                System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                            System.Drawing.Font drawFont =
                                new System.Drawing.Font(Control.DefaultFont.FontFamily, 7, FontStyle.Regular);

                            string strHPF, strLPF;
                            // SBRB shows fixed filter texts; any other choice shows the HPF and
                            // LPF values through ToString.
                            if (ChContext.Parameter.GvAnalysis.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB)
                            {
                                strHPF = "SBR B 1";
                                strLPF = "SBR B 80";
                            }
                            else
                            {
                                strHPF = ChContext.Parameter.GvAnalysis.HPF.ToString();
                                strLPF = ChContext.Parameter.GvAnalysis.LPF.ToString();

                            }

                            // With both filters active, HPF is drawn on the upper line (y 0) and
                            // LPF on the lower one (y 9). A single filter always goes on the lower
                            // line.
                            if (ChContext.Parameter.GvAnalysis.HPFAttenuation != Attenuation.None &&
                                ChContext.Parameter.GvAnalysis.LPFAttenuation != Attenuation.None)
                            {
                                //文字を描く
                                grp.DrawString("HPF " + strHPF + " Hz", drawFont, Brushes.Red, new Point(0, 0));
                                grp.DrawString("LPF " + strLPF + " Hz", drawFont, Brushes.Red, new Point(0, 9));
                            }
                            else if (ChContext.Parameter.GvAnalysis.HPFAttenuation != Attenuation.None)
                            {
                                grp.DrawString("HPF " + strHPF + " Hz", drawFont, Brushes.Red, new Point(0, 9));
                            }
                            else if (ChContext.Parameter.GvAnalysis.LPFAttenuation != Attenuation.None)
                            {
                                grp.DrawString("LPF " + strLPF + " Hz", drawFont, Brushes.Red, new Point(0, 9));
                            }

                            // The bitmap is placed at the chart's left edge, 20 px above its
                            // bottom, so the text sits in the bottom-left corner.
                            g.Draw(0, this.tChart1.Height - 20, bmp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// アクティブグラフ切り替え
        /// </summary>
        /// <param name="index"></param>
        private void tileBaseBarGraph_ChangeActiveGraph(int index)
        {
            // Forwards the selected index, together with the current ChContext, to
            // OnChangeActiveGraph.
            this.OnChangeActiveGraph(ChContext, index, false);
        }

        // V0.0.0.1390: Start
        /// <summary>
        /// 横軸のラベルを描画する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Bottom_GetAxisDrawLabel(object sender, GetAxisDrawLabelEventArgs e)
        {
            // The sender is the axis whose label is being drawn.
            Axis axis = sender as Axis;

            // The label at the exact pixel of the axis minimum is aligned Near and the one at the
            // maximum Far, which keeps both end labels inside the axis span. Other labels get no
            // alignment change here.
            if (e.X == axis.CalcPosValue(axis.Minimum))
            {
                axis.Chart.Graphics3D.TextAlign = System.Drawing.StringAlignment.Near;
            }
            else if (e.X == axis.CalcPosValue(axis.Maximum))
            {
                axis.Chart.Graphics3D.TextAlign = System.Drawing.StringAlignment.Far;
            }
        }

        // V0.0.0.1390: End

        /// <summary>
        /// 周波数カーソル同期（処理なし）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">同期周波数</param>
        private void GraphCalc_FreqCursorSync(object sender, TileBaseBarGraph.FreqCursorSyncEventArgs e)
        {
        }

        /// <summary>
        /// カラーバーの移動
        /// ゲージ側のカラーバーを移動させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphCalc_SyncFreqColorBandMoved(object sender, TileBaseBarGraph.FreqColorBandSyncEventArgs e)
        {
            // A finished move in the calc graph is mirrored to the cursor graph and then reported
            // as a POA range change with the same start and end.
            tileBaseBarGraphCursor.SyncColorBandMoved(e.Start, e.End);

            OnChangePoaRangeEventHandler(sender, e.Start, e.End);
        }

        /// <summary>
        /// カラーバー移動中
        /// カラーバーを移動させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphCalc_SyncFreqColorBandMoving(object sender, TileBaseBarGraph.FreqColorBandSyncEventArgs e)
        {
            // During a move only the other graph is updated; the POA range is reported only once
            // the move finishes, through the Moved handler.
            tileBaseBarGraphCursor.SyncColorBandMoving(e.Start, e.End);
        }

        /// <summary>
        /// 周波数カーソル同期（処理なし）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">同期周波数</param>
        private void GraphCursor_FreqCursorSync(object sender, TileBaseBarGraph.FreqCursorSyncEventArgs e)
        {
        }

        /// <summary>
        /// カラーバーの移動
        /// 計算側のカラーバーを移動させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphCursor_SyncFreqColorBandMoved(object sender, TileBaseBarGraph.FreqColorBandSyncEventArgs e)
        {
            // Mirror of the calc-side Moved handler: updates the calc graph, then reports the POA
            // range change.
            tileBaseBarGraphCalc.SyncColorBandMoved(e.Start, e.End);

            OnChangePoaRangeEventHandler(sender, e.Start, e.End);
        }

        /// <summary>
        /// カラーバー移動中
        /// カラーバーを移動させる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphCursor_SyncFreqColorBandMoving(object sender, TileBaseBarGraph.FreqColorBandSyncEventArgs e)
        {
            // Mirror of the calc-side Moving handler, with no range report.
            tileBaseBarGraphCalc.SyncColorBandMoving(e.Start, e.End);
        }

        #endregion

        #endregion IDM_COMMON_0100 Line - BarGraph
    }
}
