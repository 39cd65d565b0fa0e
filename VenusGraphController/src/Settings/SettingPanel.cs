/*
 * Hosts the settings side panel: a file-info header above a tab control whose pages edit
 * calibration, analysis, gear (Gv) analysis and axis settings through child controls. Each page
 * button is passed to a DelayRun, and the handler it runs validates Setting.View, calls the
 * matching Save method on Setting and raises a public event. Setting.View is what the child
 * controls edit; Setting.Org is written alongside it, often by chained assignment, so the two hold
 * the same value. Leaving a tab calls that tab's Load method. The Hasp key together with
 * GvAnalysis.IsEnabled decides whether the analysis page or the Gv page is shown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace VenusGraphController.UserControllers.Settings
{
    public partial class SettingPanel : SettingBase
    {
        /// <summary>
        /// キャリブレーションボタン押下イベント
        /// </summary>
        public event EventHandler CalibrationRunEvent;
        /// <summary>
        /// キャリブレーションレンジ選択イベント
        /// </summary>
        public event EventHandler<RangeSelectEventArgs> CalibrationRangeEvent;
        /// <summary>
        /// 演算ボタン押下イベント
        /// </summary>
        public event EventHandler AnalysisStartEvent;
        /// <summary>
        /// ギア比演算ボタン押下イベント
        /// </summary>
        public event EventHandler GvAnalysisStartEvent;
        /// <summary>
        /// 軸リストボタン押下イベント
        /// </summary>
        public event EventHandler GraphListRunEvent;

        /// <summary>
        /// 詳細表示か？
        /// </summary>
        private Boolean isDetail;

        /// <summary>
        /// ボタン押下処理の遅延実行
        /// </summary>
        private DelayRun delayRun = new DelayRun();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SettingPanel()
        {
            // InitializeComponent must run first because every handler below attaches to controls
            // it creates. Clicks go to delayRun.SetAction instead of calling the handlers
            // directly, so DelayRun decides when each handler actually runs.
            InitializeComponent();
            // キャリブレーション実行ボタンのイベント追加

            button1.Click += (object s, EventArgs e) =>
                                        this.delayRun.SetAction(() => this.OnCalibrationRunEvent());

            // 軸リスト選択ボタンのイベント追加
            button2.Click += (object s, EventArgs e) => 
                                        this.delayRun.SetAction(() => this.OnGraphListRunEvent());

            //演算ボタンのイベント追加
            button3.Click += (object s, EventArgs e) =>
                                        this.delayRun.SetAction(() => this.OnAnalysisStartEvent());

            //演算ボタンのイベント追加
            button4.Click += (object s, EventArgs e) =>
                                        this.delayRun.SetAction(() => this.OnGvAnalysisStartEvent());

            //キャリブ範囲選択している間の範囲情報の伝搬
            calibrationSetting1.CalibrationRangeRequest += (object s, RangeSelectEventArgs e) => this.OnCalibrationRangeEvent(e);

            // キャリブ詳細表示切り替え通知
            calibrationSetting1.ChangeViewMode += this.OnCalibrationChangeViewMode;

            // The child raises this request, and the panel answers by calling back into the same
            // child's DoReadCalibrationValues.
            calibrationSetting1.ReadCalibrationValuesClick += this.calibrationSetting1_ReadCalibrationValuesClick;

            //　最初は押せない
            this.button1.Enabled = false;
            // The calibration and analysis run buttons start disabled. button1 is turned back on
            // only by the view-mode and calibration property handlers, and button3 by ViewControls
            // and Analysis_PropertyChanged from CanPreSetting. The axis and Gv buttons keep their
            // designer state until ViewControls runs.
            this.button3.Enabled = false;
        }

        private void calibrationSetting1_ReadCalibrationValuesClick()
        {
            this.calibrationSetting1.DoReadCalibrationValues();
        }

        /// <summary>
        /// キャリブ詳細表示切り替え通知受信
        /// </summary>
        /// <param name="isDetail">詳細表示か？</param>
        private void OnCalibrationChangeViewMode(Boolean isDetail)
        {
            // Entering the details view always disables the calibration run button. Leaving it
            // re-enables the button only when the calibration control reports CanPreSetting;
            // otherwise the button keeps whatever state it had.
            if (isDetail)
            {
                // 詳細表示になったらボタン無効化
                this.button1.Enabled = false;
            }
            else
            {
                // 詳細表示じゃなくて演算可能なら有効化
                if (this.calibrationSetting1.CanPreSetting)
                {
                    button1.Enabled = true;
                }
            }
            // Stored after the button update; Calibration_PropertyChanged reads it and leaves the
            // button alone while the details view is open.
            this.isDetail = isDetail;
        }

        /// <summary>
        /// 解析タブの表示切替(FFT表示への)
        /// </summary>
        /// <param name="isTime"></param>
        public void SetAnalyzeTab(Boolean isTime)
        {
            // 設定保存部の解析タブ設定
            // X軸の表示
            this.axisSetting1.SetAnalyzeTab(isTime);

            // 解析設定タブ
            this.analyzeSetting1.SetAnalyzeTab(isTime);
            // The same flag is passed unchanged to the axis, analysis and Gv analysis controls.
            this.gvAnalyzeSetting.SetAnalyzeTab(isTime);
        }

        /// <summary>
        /// 2点ドラッグで起動される設定変更、for FFT
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void SetPoa(Double min, Double max)
        {
            // 解析設定
            if (Setting.Org.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                // The branch follows Org's analysis type, and the chained assignment stores one
                // new PoaRange instance in both View and Org. Example: with FFT selected, a drag
                // from 100 to 500 sets both PoaRangeFft values to that same (100, 500) range and
                // leaves the octave ranges untouched.
                Setting.View.Analysis.PoaRangeFft = Setting.Org.Analysis.PoaRangeFft = new PoaRange(min, max);
            }
            else if (Setting.Org.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
            {
                if (Setting.Org.Analysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.OCTAVE_BAND)
                {
                    // Octave analysis keeps separate ranges by band width: OCTAVE_BAND uses
                    // PoaRangeOct, and any other BandWidth uses PoaRangeOct3rd. Analysis types
                    // other than FFT and OCT leave every range unchanged.
                    Setting.View.Analysis.PoaRangeOct = Setting.Org.Analysis.PoaRangeOct = new PoaRange(min, max);
                }
                else
                {
                    Setting.View.Analysis.PoaRangeOct3rd = Setting.Org.Analysis.PoaRangeOct3rd = new PoaRange(min, max);
                }
            }

            // Gv解析設定
            if (Setting.Org.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
            {
                // The Gv parameter set is updated independently, by its own analysis type, so one
                // drag can change ranges in both parameter sets.
                Setting.View.GvAnalysis.PoaRangeFft = Setting.Org.GvAnalysis.PoaRangeFft = new PoaRange(min, max);
            }
            else if (Setting.Org.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
            {
                if (Setting.Org.GvAnalysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.OCTAVE_BAND)
                {
                    Setting.View.GvAnalysis.PoaRangeOct = Setting.Org.GvAnalysis.PoaRangeOct = new PoaRange(min, max);
                }
                else
                {
                    Setting.View.GvAnalysis.PoaRangeOct3rd = Setting.Org.GvAnalysis.PoaRangeOct3rd = new PoaRange(min, max);
                }
            }
            // Refreshes the buttons and child controls so the new ranges are shown at once.
            this.ViewControls();
        }

        /// <summary>
        /// 2点ドラッグで起動される設定変更、for 通常/Od
        /// </summary>
        /// <param name="v"></param>
        public void SetAverageCount(Int64 v)
        {
            // Runs only when the count actually changes. Frame and overlap lengths are first
            // copied from Org into View, then the count is written to both. Example: a View count
            // of 4 with v = 8 copies both lengths and sets 8 on both sides; v = 4 changes nothing,
            // even if View's frame length differs from Org's.
            if (this.Setting.View.Analysis.AverageCount != v)
            {
                Setting.View.Analysis.FrameLength = Setting.Org.Analysis.FrameLength;
                Setting.View.Analysis.OverlapLength = Setting.Org.Analysis.OverlapLength;
                Setting.View.Analysis.AverageCount = Setting.Org.Analysis.AverageCount = v;
            }
        }

        /// <summary>
        /// ギア比 2 点ドラッグで起動される設定変更、for 通常/Od
        /// </summary>
        /// <param name="v"></param>
        /// <param name="cn">fftRest</param>
        public void SetGvAverageCount(Int64 v, ChannelContext cn = null)
        {
            // Unlike SetAverageCount, a context whose fftRest flag is set forces the update even
            // when the count is unchanged. The flag is then cleared, so a second call with the
            // same count does nothing. A null cn reduces the test to the plain count comparison.
            if (this.Setting.View.GvAnalysis.AverageCount != v || (cn != null && cn.fftRest))
            {
                Setting.View.GvAnalysis.FrameLength = Setting.Org.GvAnalysis.FrameLength;
                Setting.View.GvAnalysis.OverlapLength = Setting.Org.GvAnalysis.OverlapLength;
                Setting.View.GvAnalysis.AverageCount = Setting.Org.GvAnalysis.AverageCount = v;
                if (cn != null)
                {
                    cn.fftRest = false;
                }
            }
        }

        /// <summary>
        /// スケール系単位のリインシャライズ
        /// </summary>
        public void ResetScale()
        {
            // The time Y unit is reset from Org's calibration unit only when Gv analysis is off;
            // OnGvAnalysisStartEvent sets View's unit from the Gv dimension instead.
            var gvUnchecked = !Setting.View.GvAnalysis.IsEnabled;
            if (gvUnchecked)
            {
                this.Setting.View.Axis.TimeAxisYUnit
                    = this.Setting.Org.Axis.TimeAxisYUnit
                    = this.Setting.Org.CalibrationValue.Unit;
            }
            // Both Y scales go back to Auto on View and Org together.
            this.Setting.View.Axis.TimeAxisYScale
                = this.Setting.Org.Axis.TimeAxisYScale
                = AxisScale.Auto;
            this.Setting.View.Axis.FreqAxisYScale
                = this.Setting.Org.Axis.FreqAxisYScale
                = AxisScale.Auto;

            String[] dbText = {
                xml.GetXMLString("RESOURCE_BASIC_DB")
                , xml.GetXMLString("RESOURCE_BASIC_VALUE_1V_PA")
            };

            // Sensitivity calibration takes its unit from SensitivityUnit, and any other
            // calibration type takes it from CalibrationUnit. The time axis shows dB exactly when
            // that unit equals one of the two resource strings in dbText.
            var unit = Setting.View.Calibration.CalibrationType == CalibrationType.Sensitivity ? Setting.View.Calibration.SensitivityUnit : Setting.View.Calibration.CalibrationUnit;

            this.Setting.View.Axis.IsTimeAxisDBDisplay
                = Setting.Org.Axis.IsTimeAxisDBDisplay
                = dbText.Contains(unit);

            // GV かどうか
            if (Setting.View.Analysis.FreqAnalysisType != FreqAnalysisType.OCT || Setting.View.GvAnalysis.IsEnabled)
            {
                // The frequency axis dB flag is recomputed only when the analysis is not OCT or Gv
                // is enabled. Plain OCT analysis keeps its current flag, which
                // OnAnalysisStartEvent sets to true.
                this.Setting.View.Axis.IsFreqAxisDBDisplay
                    = Setting.Org.Axis.IsFreqAxisDBDisplay
                    = dbText.Contains(unit);
            }
        }

        /// <summary>
        /// フルバージョンに応じた変更
        /// </summary>
        /// <param name="isFullVer"></param>
        public void ChangeMode(Boolean isFullVer)
        {
            // Forwards the mode to the axis, analysis and Gv analysis controls; the calibration
            // and file info views are not told.
            this.axisSetting1.ChangeMode(isFullVer);
            this.analyzeSetting1.ChangeMode(isFullVer);
            this.gvAnalyzeSetting.ChangeMode(isFullVer);
        }

        #region private メソッド

        /// <summary>
        /// 現在の設定を画面に適用する
        /// </summary>
        protected override void InitControl()
        {
            // Base initialisation runs first, and the tab layout below is applied only once
            // Setting and its View exist.
            base.InitControl();

            if (Setting != null && Setting.View != null)
            {
                // The Gv page replaces the analysis page only when Gv is enabled and a Hasp key is
                // present. With Gv off, the analysis page is selected and the Gv page disabled.
                // With Gv on and a key, the Gv page is selected and the analysis page disabled.
                // With Gv on and no key, the analysis page stays selected but its analysis control
                // is disabled.
                this.SetTabPages(Setting.View.GvAnalysis.IsEnabled && this._HaspInfo.IsHaspKey);
                if (!Setting.View.GvAnalysis.IsEnabled)
                {
                    this.tabPage2.Enabled = true;
                    this.tabPage3.Enabled = false;
                    this.analyzeSetting1.Enabled = true;
                    tabControl1.SelectedTab = tabPage2;
                }
                else
                {
                    if (this._HaspInfo.IsHaspKey)
                    {
                        this.tabPage2.Enabled = false;
                        this.tabPage3.Enabled = true;
                        tabControl1.SelectedTab = tabPage3;
                    }
                    else
                    {
                        this.tabPage2.Enabled = true;
                        this.analyzeSetting1.Enabled = false;
                        tabControl1.SelectedTab = tabPage2;
                    }
                }
            }
        }

        /// <summary>
        /// 各設定コントロールに設定を伝達する
        /// </summary>
        protected override void UpdateParam()
        {
            // Every child control receives the same Setting object, in this order, before the
            // label is refreshed.
            this.fileInfoView1.SetParameter(Setting);
            this.calibrationSetting1.SetParameter(Setting);
            this.analyzeSetting1.SetParameter(Setting);
            this.axisSetting1.SetParameter(Setting);
            this.gvAnalyzeSetting.SetParameter(Setting);
            // 軸名の再設定
            this.RefreshLabel();
        }

        /// <summary>
        /// コントロールの表示状態を更新する
        /// </summary>
        public override void ViewControls()
        {
            // 押せなくする
            this.button1.Enabled = false;

            // button1 is disabled unconditionally here; only the calibration handlers turn it back
            // on.
            this.fileInfoView1.ViewControls();
            this.calibrationSetting1.ViewControls();

            //　リセット用処理
            this.button3.Enabled = this.analyzeSetting1.CanPreSetting;
            // Both analysis run buttons follow their own control's CanPreSetting. Only the page in
            // use refreshes its controls: the Gv page when a key is present and Gv is enabled,
            // otherwise the analysis page.
            this.button4.Enabled = this.gvAnalyzeSetting.CanPreSetting;

            if (this._HaspInfo.IsHaspKey && this.Setting.View.GvAnalysis.IsEnabled)
            {
                this.gvAnalyzeSetting.ViewControls();
            }
            else
            {
                this.analyzeSetting1.ViewControls();
            }
            this.axisSetting1.ViewControls();
        }

        public void EnableAnalysisButton(Boolean enable)
        {
        }
        #endregion

        #region 設定内容変更イベント処理

        /// <summary>
        /// While the details view is open the run button is left as it is; otherwise it follows
        /// CanPreSetting after every calibration property change.
        /// </summary>
        protected override void Calibration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 詳細表示中じゃなかったら変更反映
            if (!isDetail)
            {
                button1.Enabled = this.calibrationSetting1.CanPreSetting;
            }
        }

        protected override void Analysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 解析実行ボタンの情報更新・・・演算は保存されないから特に処理ないよー
            button3.Enabled = this.analyzeSetting1.CanPreSetting;

            // Only the three POA range properties are copied on to Org; any other analysis
            // property change just updates the run button.
            String[] poaNames = {
                Extensions.GetName(() => Setting.View.Analysis.PoaRangeFft)
                ,Extensions.GetName(() => Setting.View.Analysis.PoaRangeOct)
                ,Extensions.GetName(() => Setting.View.Analysis.PoaRangeOct3rd)
                };

            // 演算結果出力に関わる設定なら、元設定（Org）にも値反映を行う
            if (poaNames.Contains(e.PropertyName))
            {
                // The property named in the event is read from View and Org by reflection and
                // written into Org when the two values differ. A range edited in the child control
                // therefore reaches Org without the run button being pressed.
                var v = typeof(AnalysisParameter).GetProperty(e.PropertyName).GetValue(Setting.View.Analysis, null);
                var o = typeof(AnalysisParameter).GetProperty(e.PropertyName).GetValue(Setting.Org.Analysis, null);
                if (v != o)
                {
                    typeof(AnalysisParameter).GetProperty(e.PropertyName).SetValue(Setting.Org.Analysis, v, null);
                }
            }
        }

        protected override void GvAnalysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Same View-to-Org copy of the three POA ranges for the Gv parameter set, without any
            // button update.
            String[] poaNames = {
                Extensions.GetName(() => Setting.View.GvAnalysis.PoaRangeFft)
                ,Extensions.GetName(() => Setting.View.GvAnalysis.PoaRangeOct)
                ,Extensions.GetName(() => Setting.View.GvAnalysis.PoaRangeOct3rd)
                };

            // 演算結果出力に関わる設定なら、元設定（Org）にも値反映を行う
            if (poaNames.Contains(e.PropertyName))
            {
                var v = typeof(GvAnalysisParameter).GetProperty(e.PropertyName).GetValue(Setting.View.GvAnalysis, null);
                var o = typeof(GvAnalysisParameter).GetProperty(e.PropertyName).GetValue(Setting.Org.GvAnalysis, null);
                if (v != o)
                {
                    typeof(GvAnalysisParameter).GetProperty(e.PropertyName).SetValue(Setting.Org.GvAnalysis, v, null);
                }
            }
        }
        #endregion
        
        #region 通知

        /// <summary>
        /// キャリブ実行ボタンが押下されたら全部持ってけ泥棒（アホ）
        /// </summary>
        private void OnCalibrationRunEvent()
        {
            // A VM56_VX56WR device with empty calibration values is refused with a message before
            // any calibration work starts.
            if (Setting.View.Calibration.Device == SignalDevice.VM56_VX56WR
                    && Setting.View.CalibrationValue.IsEmpty)
            {
                MsgBox.Show("MESSAGE_TEXT_FAILED_VM-56_VX-56WR_CALIBRATION", MessageBoxButtons.OK, MessageBoxIcon.Hand, "");
                
                return;
            }

            // callback performs the calibration itself. It runs directly when no range is
            // selected, or after the waiting job below when one is.
            Action callback = () =>
            {
                // Snapshot of the current values so a failed update can be rolled back. The
                // isNotEmpty flag is copied separately so the snapshot carries it too.
                var preCalibrationValue = VenusCore.Gears.Parameters.Calibration.New(Setting.View.CalibrationValue);
                preCalibrationValue.isNotEmpty = Setting.View.CalibrationValue.isNotEmpty;

                // UpdateCalibration recomputes View's calibration values. If the result fails
                // IsEnableValues, the message is shown, the snapshot is put back, and nothing is
                // saved or raised.
                Setting.View.UpdateCalibration();

                // 失敗したら元に戻す
                if (!VenusCore.Gears.Parameters.Calibration.IsEnableValues(Setting.View.CalibrationValue))
                {
                    MsgBox.Show("MESSAGE_TEXT_FAILED_CALIBRATION", MessageBoxButtons.OK, MessageBoxIcon.Hand, "");
                    Setting.View.CalibrationValue = preCalibrationValue;
                    return;
                }

                // Only a valid result is saved and then applied to Org, before listeners are told.
                Setting.SaveCalibration();

                Setting.Org.UpdateCalibration();

                var ev = this.CalibrationRunEvent;
                // With no subscriber the callback ends here, so the view refreshes and the label
                // reset below run only when the event has a listener.
                if (ev == null) { return; }
                ev(this, EventArgs.Empty);

                // レンジ表示更新
                fileInfoView1.ViewControls();
                // キャリブレーションパネルの表示も更新
                calibrationSetting1.ViewControls();

                RefreshLabel();
            };
            // Rangeが設定されていたら、振動加速度値(※キャリブレーション結果、判定に使用値は行わない)を求める
            if (Setting.View.Calibration.Range != null)
            {
                // When a calibration range is selected, GetCalibration fills a and b inside a
                // waiting job, with Range.Progress passed as its progress source. The work
                // delegate stores them as AValueAve and AValueRms, then returns false.
                WaitEventManager.Cluster.StartAdd(
                    () =>
                    {
                        var a = 0.0;
                        var b = 0.0;

                        Setting.View.Calibration.Range.GetCalibration(ref a, ref b);

                        Setting.View.Calibration.AValueAve = a; 
                        Setting.View.Calibration.AValueRms = b;

                        return false;
                    }
                    , () => Setting.View.Calibration.Range.Progress
                    , () => { }
                    , 1.1
                    , "MESSAGE_TEXT_UNDER_ANALYSIS", (unCancel) =>
                     {
                         // The calibration callback is marshalled to this control's thread with
                         // Invoke, and only when the handle exists and unCancel is false;
                         // otherwise the calibration step does not run.
                         if (this.IsHandleCreated && !unCancel)
                         {
                             this.Invoke(new Action(callback));
                         }
                     }
                    , (unCancel) => { }
                    , false);
            }
            else
            {
                // Without a range the calibration runs immediately on the calling thread.
                callback();
            }

        }

        /// <summary>
        /// キャリブ範囲選択時に範囲情報を別のとこに伝搬する
        /// </summary>
        /// <param name="e"></param>
        private void OnCalibrationRangeEvent(RangeSelectEventArgs e)
        {
            if (CalibrationRangeEvent != null)
            {
                // Forwards the child's range selection with the same event args; with no
                // subscriber nothing happens.
                CalibrationRangeEvent(this, e);
            }
        }

        /// <summary>
        /// 解析ボタンが押下されたら全部持ってけどろぼうー（ｒｙ
        /// </summary>
        private void OnAnalysisStartEvent()
        {
            var cancel = false;
            // Restricted settings show a message and set cancel. The second delegate passed to
            // ToShowException also sets cancel, so either path ends the method before the checks
            // below.
            ExtendAction.ToShowException(
                Act.New(new Action(() =>
                {
                    // 解析実行不可
                    if (Setting.Org.IsRestrictCtrlChunk())
                    {
                        MsgBox.Show("MESSAGE_TEXT_NOT_SUPPORT_ANALYSIS", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                        cancel = true;
                    }
                }))
                , () =>
                {
                    cancel = true;
                });
            if (cancel) {
                return;
            }

            // これに合致する設定に反する場合にエラー
            if (!this.analyzeSetting1.CanSetting)
            {
                // Checks run in order and each failure shows one message and returns: first the
                // type combination, then an FFT average count below 1, then the range checks.
                MsgBox.Show("MESSAGE_TEXT_COMBINATION_ANALYSISTYPE_INCORRECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                return;
            }

            // FFTの時、平均化設定がゼロだったらエラー
            if (this.Setting.View.Analysis.FreqAnalysisType == FreqAnalysisType.FFT && Setting.View.Analysis.AverageCount < 1)
            {
                MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                return;
            }
            else
            {
                // ここから整合性チェック
                if (FreqAnalysisType.FFT == Setting.View.Analysis.FreqAnalysisType)
                {
                    // For FFT, the monitor selection is turned into an FFT frame range, and both
                    // the 0.1 s duration check and the average count check use that range. The
                    // average check covers the active panel's synced contexts plus this View.
                    var ctx = VenusSettingData.GetInstance().activePanel;
                    var r = Functions.GetFFTFrameRange(Setting.View, Setting.View.MonitorSelectRange);
                    // 時間情報が取れているか（0.1秒以上取れているか。）
                    if (!CommonFunction.GetInstance().Is100MilliSecondsIncludeRange(ctx, Setting.View.ToCalcParameter(ctx.Project), r.Start, r.End))
                    {
                        MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                        return;
                    }

                    var parameters = CommonFunction.GetInstance().GetSyncContexts(ctx).Select(x => x.Parameter).Concat(new[] { Setting.View }).ToArray();

                    //平均化設定判定
                    if (!CommonFunction.GetInstance().IsExistsAverageCount(parameters, r.Start, r.End))
                    {
                        MsgBox.Show("MESSAGE_TEXT_AVERAGE_COUNT_ISZERO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                        return;
                    }
                }
                else
                {
                    // ここから整合性チェック
                    if (!CommonFunction.GetInstance().IsPointInRange(VenusSettingData.GetInstance().activePanel,
                        Setting.View.ToCalcParameter(VenusSettingData.GetInstance().activePanel.Project),
                         Setting.Org.MonitorSelectRange.Start, Setting.Org.MonitorSelectRange.End, 
                        Setting.View.Analysis.TimeAnalysisType, Setting.View.Analysis.FreqAnalysisType))
                    {
                        MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                        return;
                    }
                }
                
            }

            // バックアップ
            Core.Instance.Project.BackUp();

            #region カーソル位置変更
            // These comparisons read View against Org before SaveAnalysis runs, so they catch a
            // type that differs from Org. A changed time type keeps each cursor's X and resets its
            // Y to 0.
            if (Setting.View.Analysis.TimeAnalysisType != Setting.Org.Analysis.TimeAnalysisType)
            {
                Setting.View.TimeGraphCursor =
                    new VenusCore.Gears.Calculations.Actions.TPoint(Setting.View.TimeGraphCursor.X, 0.0);
                Setting.Org.TimeGraphCursor =
                    new VenusCore.Gears.Calculations.Actions.TPoint(Setting.Org.TimeGraphCursor.X, 0.0);
            }
            #endregion

            #region 演算種別変更時のY軸初期化(Infoとエラフラで判定)
            // 時間演算変更
            if (Setting.View.Analysis.TimeAnalysisType != Setting.Org.Analysis.TimeAnalysisType)
            {
                // A changed time type also returns the time Y scale to Auto on both sides and
                // refreshes the axis page.
                Setting.View.Axis.TimeAxisYScale = AxisScale.Auto;
                Setting.Org.Axis.TimeAxisYScale = AxisScale.Auto;
                axisSetting1.ViewControls();
            }

            // 周波数演算変更
            if (Setting.View.Analysis.FreqAnalysisType != Setting.Org.Analysis.FreqAnalysisType)
            {
                // A changed frequency type returns the frequency Y scale to Auto and picks the
                // range mode for the new type: Manual for FFT, All for OCT, and no range change
                // for other types.
                Setting.View.Axis.FreqAxisYScale = AxisScale.Auto;
                Setting.Org.Axis.FreqAxisYScale = AxisScale.Auto;

                if (Setting.View.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    Setting.View.Axis.FreqFFTRange = FreqFFTRange.Manual;
                    Setting.Org.Axis.FreqFFTRange = FreqFFTRange.Manual;
                }
                else if (Setting.View.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    Setting.View.Axis.FreqOCTRange = FreqOCTRange.All;
                    Setting.Org.Axis.FreqOCTRange = FreqOCTRange.All;
                }

                axisSetting1.ViewControls();
            }
            #endregion

            #region 周波数がOctなら、Y軸に関わらず、強制的にDB表示に切り替える
            // OCT results always switch the frequency axis to dB, overriding the unit-based flag
            // set by ResetScale.
            if (Setting.View.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
            {
                this.Setting.View.Axis.IsFreqAxisDBDisplay = true;
                this.Setting.Org.Axis.IsFreqAxisDBDisplay = true;
            }
            #endregion

            //　値反映
            Setting.SaveAnalysis();

            //　解析設定側に変更を通知
            var ev = this.AnalysisStartEvent;
            // Without a subscriber the method returns before RefreshLabel.
            if (ev == null) { return; }
            ev( this, EventArgs.Empty );
            RefreshLabel();
        }


        /// <summary>
        /// ギア比設定ボタンが押下されたら全部持ってけ・どろぼう〜（ｒｙ
        /// </summary>
        private void OnGvAnalysisStartEvent()
        {
            var cancel = false;
            ExtendAction.ToShowException(
                Act.New(new Action(() =>
                {
                    // 解析実行不可
                    if (Setting.Org.IsRestrictCtrlChunk())
                    {
                        MsgBox.Show("MESSAGE_TEXT_NOT_SUPPORT_ANALYSIS", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                        cancel = true;
                    }
                }))
                , () =>
                {
                    cancel = true;
                });
            if (cancel)
            {
                return;
            }

            // これに合致する設定に反する場合にエラー
            if (!this.gvAnalyzeSetting.CanSetting)
            {
                MsgBox.Show("MESSAGE_TEXT_COMBINATION_ANALYSISTYPE_INCORRECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                return;
            }

            #region 処理追加
            // 周波数重み付け
            if (Setting.View.GvAnalysis.HPF_LPF_Pulldown != HPF_LPF_Pulldown.Manual
                && Setting.View.GvAnalysis.HPF_LPF_Pulldown != HPF_LPF_Pulldown.SBRA)
            {
                // Applies only when the band-limit pulldown is neither Manual nor SBRA. In that
                // case, Level time analysis with Hv time weighting, or any frequency analysis with
                // Hv frequency weighting, is rejected with the band limiting filter message.
                Boolean error = false;
                if (Setting.View.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level
                  || Setting.View.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level
                  || Setting.View.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level)
                {
                    if (Setting.View.GvAnalysis.TimeFrequencyWeighting == Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Hv
                        || Setting.View.GvAnalysis.TimeFrequencyWeighting == Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Hv
                        || Setting.View.GvAnalysis.TimeFrequencyWeighting == Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Hv

                        ) error = true;

                }
                if (Setting.View.GvAnalysis.FreqAnalysisType != FreqAnalysisType.None)
                {
                    if (Setting.View.GvAnalysis.FreqFrequencyWeighting == Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Hv
                        || Setting.View.GvAnalysis.FreqFrequencyWeighting == Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Hv
                        || Setting.View.GvAnalysis.FreqFrequencyWeighting == Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Hv
                        ) error = true;

                }
                if (error)
                {
                    MsgBox.Show("MESSAGETEXT_BAND_LIMITING_FILTER_ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                    return;
                }
            }
            #endregion
            


            // FFTの時、平均化設定がゼロだったらエラー
            if (Setting.View.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT && Setting.View.GvAnalysis.AverageCount < 1)
            {
                MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                return;
            }
            else
            {
                // ここから整合性チェック
                if (FreqAnalysisType.FFT == Setting.View.GvAnalysis.FreqAnalysisType)
                {

                    // The same FFT frame range, duration and average count checks as the plain
                    // analysis, applied to the Gv analysis type and count.
                    var ctx = VenusSettingData.GetInstance().activePanel;
                    var r = Functions.GetFFTFrameRange(Setting.View, Setting.View.MonitorSelectRange);
                    // 時間情報が取れているか（0.1秒以上取れているか。）
                    if (!CommonFunction.GetInstance().Is100MilliSecondsIncludeRange(ctx, Setting.View.ToCalcParameter(ctx.Project), r.Start, r.End))
                    {
                        MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                        return;
                    }

                    var parameters = CommonFunction.GetInstance().GetSyncContexts(ctx).Select(x => x.Parameter).Concat(new[] { Setting.View }).ToArray();

                    //平均化設定判定
                    if (!CommonFunction.GetInstance().IsExistsAverageCount(parameters, r.Start, r.End))
                        {
                            MsgBox.Show("MESSAGE_TEXT_AVERAGE_COUNT_ISZERO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                            return;
                        }
                }
                else
                {
                    // ここから整合性チェック
                    if (!CommonFunction.GetInstance().IsPointInRange(
                        VenusSettingData.GetInstance().activePanel,
                        Setting.View.ToCalcParameter(VenusSettingData.GetInstance().activePanel.Project),
                         Setting.Org.MonitorSelectRange.Start, Setting.Org.MonitorSelectRange.End,
                        Setting.View.GvAnalysis.TimeAnalysisType, Setting.View.GvAnalysis.FreqAnalysisType))
                    {
                        MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                        return;
                    }
                }
            }

            // ギア比演算に同時変換演算対象がないか調査
            var ctxGV = VenusSettingData.GetInstance().activePanel;
            // Every synced parameter set plus this View is checked, but only sets with
            // IsMTVVAnalysis take part.
            var paramsGV = CommonFunction.GetInstance().GetSyncContexts(ctxGV).Select(x => x.Parameter).Concat(new[] { Setting.View }).ToArray();
            Boolean isWarning = false;
            foreach (var p in paramsGV)
            {
                // 同時変換演算があるかチェック
                if (p.GvAnalysis.IsMTVVAnalysis)
                {
                    // Each check starts from the active panel's monitor selection. For FFT it
                    // becomes a calculation range and then a frame range, using that parameter's
                    // own sampling rate, frame, overlap and window.
                    var r = ctxGV.Parameter.MonitorSelectRange;
                    if (p.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        r = Functions.GetFFTCalcRange(p.SamplingRate, p.GvAnalysis.FrameLength, p.GvAnalysis.OverlapLength, p.GvAnalysis.WindowType, r, r);
                        r = Functions.GetFFTFrameRange(p, r);
                    }

                    // A range ending at or before 10000000 is refused outright. A range that
                    // starts below it is clipped to start there and marks a warning. Example:
                    // 5000000 to 20000000 becomes 10000000 to 20000000 with a warning, while an
                    // end of 9000000 stops the run.
                    if (r.End <= 10000000)
                    {
                        // エラーメッセージ
                        MsgBox.Show("GvCalculationError", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                        return;
                    }
                    else if (r.Start < 10000000)
                    {
                        r.Start = 10000000;
                        isWarning = true;
                    }

                    if (p.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                    {
                        // After clipping, an FFT range must still yield at least one frame;
                        // otherwise the run stops.
                        var frames = Functions.GetFrameNum(p.GvAnalysis.FrameLength, p.GvAnalysis.OverlapLength, p.SamplingRate, p.GvAnalysis.WindowType, r);
                        if (frames <= 0)
                        {
                            MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                            return;
                        }
                    }
                }
            }
            // The warning is shown once, after all parameter sets pass, and the run then
            // continues.
            if (isWarning)
            {
                // 警告メッセージ
                MsgBox.Show("GvCalculationWarning", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
            }

            // バックアップ
            Core.Instance.Project.BackUp();

            #region カーソル位置変更
            // As in OnAnalysisStartEvent, View is compared with Org before SaveGvAnalysis, but on
            // the Gv types.
            if (Setting.View.GvAnalysis.TimeAnalysisType != Setting.Org.GvAnalysis.TimeAnalysisType)
            {
                Setting.View.TimeGraphCursor =
                    new VenusCore.Gears.Calculations.Actions.TPoint(Setting.View.TimeGraphCursor.X, 0.0);
                Setting.Org.TimeGraphCursor =
                    new VenusCore.Gears.Calculations.Actions.TPoint(Setting.Org.TimeGraphCursor.X, 0.0);
            }
            #endregion

            #region 演算種別変更時のY軸初期化(Infoとエラフラで判定)
            // 時間演算変更
            if (Setting.View.GvAnalysis.TimeAnalysisType != Setting.Org.GvAnalysis.TimeAnalysisType)
            {
                Setting.View.Axis.TimeAxisYScale = AxisScale.Auto;
                Setting.Org.Axis.TimeAxisYScale = AxisScale.Auto;
                axisSetting1.ViewControls();
            }

            // 周波数演算変更
            if (Setting.View.GvAnalysis.FreqAnalysisType != Setting.Org.GvAnalysis.FreqAnalysisType)
            {
                Setting.View.Axis.FreqAxisYScale = AxisScale.Auto;
                Setting.Org.Axis.FreqAxisYScale = AxisScale.Auto;

                if (Setting.View.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                {
                    Setting.View.Axis.FreqFFTRange = FreqFFTRange.Manual;
                    Setting.Org.Axis.FreqFFTRange = FreqFFTRange.Manual;
                }
                else if (Setting.View.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                {
                    Setting.View.Axis.FreqOCTRange = FreqOCTRange.All;
                    Setting.Org.Axis.FreqOCTRange = FreqOCTRange.All;
                }

                axisSetting1.ViewControls();
            }
            #endregion


            #region Gv次元に基づくy軸単位の表示の切替
            // 単位を表示する
            if (Setting.View.GvAnalysis.Dimensional == Dimmention.Vel)
            {
                // The Gv dimension picks View's calibration unit: Vel uses RESOURCE_BASIC_MMS,
                // Disp uses RESOURCE_BASIC_MM, and any other dimension uses RESOURCE_BASIC_MS2.
                // Only View's unit and its time Y unit are set here.
                this.Setting.View.CalibrationValue.Unit = xml.GetXMLString("RESOURCE_BASIC_MMS");
            }
            else if (Setting.View.GvAnalysis.Dimensional == Dimmention.Disp)
            {
                this.Setting.View.CalibrationValue.Unit = xml.GetXMLString("RESOURCE_BASIC_MM");
            }
            else //加速度
            {
                this.Setting.View.CalibrationValue.Unit = xml.GetXMLString("RESOURCE_BASIC_MS2");
            }

            // Ｙ軸単位
            this.Setting.View.Axis.TimeAxisYUnit = this.Setting.View.CalibrationValue.Unit;

            // The FFT statistics type is forced to Lin on both View and Org for every Gv run.
            this.Setting.View.StatsTypeFft = CalcTypeFft.Lin;
            this.Setting.Org.StatsTypeFft = CalcTypeFft.Lin;
            #endregion
            //　値反映
            Setting.SaveGvAnalysis();

            //　解析設定側に変更を通知
            var ev = this.GvAnalysisStartEvent;
            // As in the other handlers, RefreshLabel runs only if the event has a subscriber.
            if (ev == null) { return; }
            ev( this, EventArgs.Empty );
            RefreshLabel();
        }

        /// <summary>
        /// 軸リストボタンが押下されたら全部持ってけ泥棒（殴
        /// </summary>
        private void OnGraphListRunEvent()
        {
            // バックアップ
            Core.Instance.Project.BackUp();

            // 値反映
            Setting.SaveAxis();

            // 軸リスト側に変更を通知
            var ev = this.GraphListRunEvent;
            // Axis settings go through no validation: after the backup and SaveAxis, the event is
            // raised and then the label refreshed.
            if (ev == null) { return; }
            ev( this, EventArgs.Empty );
            RefreshLabel();
        }

        /// <summary>
        /// ラベル再設定
        /// </summary>
        public void RefreshLabel()
        {
            // GraphName is assigned its own value so its setter runs again; the value itself does
            // not change.
            this.Setting.View.GraphName = this.Setting.View.GraphName;
        }       
        #endregion
        #region リソース設定
        protected override void SetLang(XMLFileRead xml)
        {
            // Texts come from the language XML by key; button3 and button4 share the
            // btnStartAnalysis text.
            this.tabPage1.Text = xml.GetXMLString("rbCalibration");
            this.tabPage2.Text = xml.GetXMLString("rbAnalysis");
            this.tabPage4.Text = xml.GetXMLString("rbGraph");
            this.tabPage3.Text = xml.GetXMLString("GvAnalysisTab");
            this.button1.Text = xml.GetXMLString("btnCalibrationRun");
            this.button2.Text = xml.GetXMLString("btnGraphSetting");
            this.button3.Text = xml.GetXMLString("btnStartAnalysis");
            this.button4.Text = xml.GetXMLString("btnStartAnalysis");
            return;
        }
        #endregion
        private void SetTabPages(Boolean isGV)
        {
            // The page collection is rebuilt on each call: calibration first, then either the Gv
            // or the analysis page, then the axis page. After this runs, only three pages are in
            // the tab control.
            this.tabControl1.Controls.Clear();
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(isGV ? this.tabPage3 : this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
        }
        /// <summary>
        /// The page being left, recorded in Deselecting. WinForms raises Deselecting before
        /// Selecting, so tabControl1_Selecting sees the previous page here.
        /// </summary>
        private TabPage oldtab;
        private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // The page is stored only when the event's action is Deselecting.
            if (e.Action == TabControlAction.Deselecting) 
            {
                this.oldtab = e.TabPage;
            }
        }
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // With a Hasp key, the page that does not match GvAnalysis.IsEnabled cannot be
            // selected: Gv off blocks the Gv page and Gv on blocks the analysis page. Without a
            // key, no page is blocked here.
            if(this._HaspInfo.IsHaspKey)
            {
                if(!this.Setting.View.GvAnalysis.IsEnabled)
                {
                    if(e.TabPage == this.tabPage3)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                else if (e.TabPage == this.tabPage2)
                {
                    e.Cancel = true;
                    return;
                }
            }
            // When the selection really moves to another page, the page being left gets its
            // matching Load call. The calibration and both analysis pages also reset their child
            // view, and then all controls and the label are refreshed.
            if ((null != this.oldtab)
                && (this.oldtab != e.TabPage))
            {
                if (this.oldtab == this.tabPage1)
                {
                    // The details view is closed, so the calibration page comes back in its normal
                    // view.
                    this.calibrationSetting1.IsViewDetails = false;
                    this.Setting.LoadCalibration();
                    this.calibrationSetting1.ViewControls();
                }
                else if(this.oldtab == this.tabPage2)
                {
                    this.analyzeSetting1.SwitchView(false);
                    this.Setting.LoadAnalysis();
                }
                else if (this.oldtab == this.tabPage4)
                {
                    this.Setting.LoadAxis();
                }
                else if(this.oldtab == this.tabPage3)
                {
                    this.gvAnalyzeSetting.SwitchView(false);
                    this.Setting.LoadGvAnalysis();
                }
                this.ViewControls();
                this.RefreshLabel();
            }
        }
        private void tabPage3_Enter(object sender, EventArgs e)
        {
            // Runs every time the Gv page is entered, not only when it is first shown.
            this.gvAnalyzeSetting.InitOnEnter();
        }
    }
}
