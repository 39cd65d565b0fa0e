/*
 * Provides a batch-settings form that lays out one BatchChildPanel for each loaded channel in a
 * scrolling right pane and one BatchAllPanel on the left. The left panel edits a combined
 * Parameter taken from the channel with the highest sampling rate. OnLoad builds both panes and
 * subscribes the handlers. Property-change handlers on the all panel's View copy each edited value
 * to every checked child, and SetAllPanelValueHook first swaps in the child's own value where that
 * channel cannot take it. The Setting button validates every child, saves each one by setting
 * kind, and then runs the caller's setting callback. The OnClosed and FormClosed handlers detach
 * the child subscriptions again.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using VenusCommon;
using VenusCore.Gears.Parameters;
using VenusGraphController.UserControllers.Settings;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Project;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using VenusCore.Gears;
using System.Threading;
using VenusCore.Gears.ModeManager;
using VenusCommon.Enum;
using Microsoft.Practices.Prism.ViewModel;
using System.Collections.Generic;

namespace VenusGraphController.UserControllers.Batch
{
    /// <summary>
    /// A Form that the parameterized constructors turn into a borderless, non-top-level child.
    /// Every handler below works on childList and allSetting, so none of them can do anything
    /// useful until OnLoad has filled both.
    /// </summary>
    public class BatchControl : Form
    {
        /// <summary>
        /// The project whose ChContexts supply the channels. It is read again after loading, to
        /// find loaded channels, sync partners and the context that belongs to a panel.
        /// </summary>
        protected Project prj;
        /// <summary>
        /// Holds one panel per loaded channel, in ascending Parameter.No order. It stays empty
        /// until OnLoad runs. OnLoad and the Setting click read its first element, so at least one
        /// loaded channel is required.
        /// </summary>
        protected List<BatchChildPanel> childList;
        /// <summary>
        /// The combined parameter shown by the all panel. It is loaded from the files of the
        /// highest-sampling-rate channel, and its sampling rates and average counts are then
        /// overwritten from the children.
        /// </summary>
        protected Parameter allParam;
        /// <summary>
        /// The left-hand panel. Its View sub-objects raise the PropertyChanged events that are
        /// fanned out to the checked children.
        /// </summary>
        protected BatchAllPanel allSetting;
        /// <summary>
        /// Selects which setting control each child gets. Analysis mode also turns on the extra
        /// per-child validation and the project backup in the Setting click.
        /// </summary>
        private BatchMode batchMode;
        /// <summary>
        /// Called once per child to create its setting control, and passed on to BatchAllPanel. The
        /// name argument picks "AnalyzeSetting" or "GvAnalyzeSetting" in Analysis mode. The
        /// Func-based constructor wraps a callback that ignores the name.
        /// </summary>
        private GetSettingCallBack getSetting;
        /// <summary>
        /// Runs at the end of a Setting click, after the per-child saves, or right after the loop
        /// when it stops early. A validation failure returns before the callback runs.
        /// </summary>
        private Action setting;
        /// <summary>
        /// Optional action for the Other button. That button is shown only when this is not null.
        /// </summary>
        private Action other;

        private IContainer components;
        protected TableLayoutPanel tableLayoutPanel1;
        protected FlowLayoutPanel rightPanel;
        protected Panel leftPanel;

        /// <summary>
        /// The name parameter defaults to null. Calibration and Axis modes call the callback
        /// without a name.
        /// </summary>
        public delegate SettingBase GetSettingCallBack(string stettingName = null);

        /// <summary>
        /// 默认构造函数(TopLevel属性设为true时会误显示，此时BatchControl实际为隐藏状态)
        /// </summary>
        public BatchControl()
        {
            // Leaves prj, childList and the callbacks null. OnLoad dereferences prj and childList,
            // so only the parameterized constructors give a form that can load.
            InitializeComponent();
        }

        /// <summary>
        /// 全チャンネル同じ種類の設定パネルを使う一括設定(設定パネルの種類名を使わない)
        /// </summary>
        public BatchControl(Project prj, BatchMode batchMode, Func<SettingBase> getSetting, Action setting, Action other = null)
            : this(prj, batchMode, name => getSetting(), setting, other)
        {
        }

        /// <summary>
        /// 构造函数 ※setting为引数的项目需要作为BatchControl的子项目可以打开独立窗口
        /// </summary>
        public BatchControl(Project prj, BatchMode batchMode, GetSettingCallBack getSetting, Action setting, Action other = null)
        {
            // Creates leftPanel, rightPanel and the table before anything else, because OnLoad and
            // FixPane add to them and size them.
            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.None; // 窗体边框样式：无边框
            this.TopLevel = false; // 设定为BatchControl.SettingDialogShow()显示的窗口
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right; // 锚定窗体的上下左右边

            // Only stores the arguments. No panel is built until OnLoad, so a caller can change
            // nothing on the children before the form loads.
            this.prj = prj;
            this.batchMode = batchMode;
            // Created empty here so that OnClosed and FormClosed can loop over it even if OnLoad
            // never added anything.
            childList = new List<BatchChildPanel>();
            this.getSetting = getSetting;
            this.setting = setting;
            this.other = other;
        }

        /// <summary>
        /// Runs in a fixed order: child panels first, then the combined parameter derived from
        /// them, then the all panel and its handlers, then an initial tab sync, and finally the
        /// layout. The all-panel steps read childList, so the child loop has to come first.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The key flag read here decides which control a GvAnalysis channel gets and which
            // mode every setting control is switched to.
            HaspInfo haspInfo = HaspInfo.Instance();
            ModeManager modeManager = ModeManager.New();
            var mode = modeManager.CurrentMode;
            if (!this.TopLevel) this.BringToFront(); // 把窗体带到窗口线最前端(注：形式上是个子项目，但实际上是独立窗口，在子项目关闭前会有2个相同的窗口重叠显示，此时若想把BatchControl显示到最前端需要调用此BringToFront。但TopLevel属性设为true时可以省略)

            //-- 子项目添加 -------------------------------------------------
            ChannelContext[] ctxts = prj.ChContexts.Where(x => x.IsLoaded).ToArray();        // 非加载的项目不显示在Batch Control上
            // The comparer subtracts the Nos. For example, No 3 against No 1 gives 2, which is
            // positive, so No 1 comes first. Array.Sort is not stable, so channels with equal Nos
            // may come out in either order.
            Array.Sort(ctxts, (x, y) => x.Parameter.No - y.Parameter.No);                      // 加载文件从小到大排序
            foreach (ChannelContext ctxt in ctxts)
            {
                #region 批量设定
                BatchChildPanel childPanel;
                // Chooses the setting control for this channel. Panels in Calibration and Axis
                // mode all get the same control kind, while Analysis mode can mix two kinds in one
                // batch.
                switch (batchMode)
                {
                    case BatchMode.Calibration:
                    case BatchMode.Axis:
                        // The callback is called without a name here, so whatever it returns by
                        // default is used for every channel.
                        childPanel = new BatchChildPanel(getSetting(), batchMode);
                        break;
                    case BatchMode.Analysis:
                        // A GvAnalysis channel gets GvAnalyzeSetting only when the key is present.
                        // Without the key it gets a disabled AnalyzeSetting whose checkbox is off,
                        // so the all panel never reaches it. A channel without GvAnalysis always
                        // gets AnalyzeSetting.
                        if (ctxt.Parameter.GvAnalysis.IsEnabled)
                        {
                            if (haspInfo.IsHaspKey)
                            {
                                SettingBase gvSetting = getSetting("GvAnalyzeSetting");
                                childPanel = new BatchChildPanel(gvSetting, batchMode);
                            }
                            else
                            {
                                SettingBase analysisSetting = getSetting("AnalyzeSetting");
                                analysisSetting.Enabled = false;
                                childPanel = new BatchChildPanel(analysisSetting, batchMode);
                                childPanel.SetCheckBoxEnabled(false);
                            }
                        }
                        else
                        {
                            SettingBase analysisSetting = getSetting("AnalyzeSetting");
                            childPanel = new BatchChildPanel(analysisSetting, batchMode);
                        }
                        break;
                    default:
                        // Any other BatchMode throws before this channel's panel is added, which
                        // leaves the form with no children.
                        throw new Exception();
                }

                // Each `as` cast yields null unless the control is of that kind, so only the
                // ChangeMode call that matches this panel's actual control runs.
                AnalyzeSetting childAnalysis = childPanel.settingCtrl as AnalyzeSetting;
                if (childAnalysis != null)
                {
                    childAnalysis.ChangeMode(haspInfo.IsHaspKey);
                }
                GvAnalyzeSetting childGvAnalysis = childPanel.settingCtrl as GvAnalyzeSetting;
                if (childGvAnalysis != null)
                {
                    childGvAnalysis.ChangeMode(haspInfo.IsHaspKey);
                }

                AxisSetting childAxis = childPanel.settingCtrl as AxisSetting;
                if (childAxis != null)
                {
                    childAxis.ChangeMode(haspInfo.IsHaspKey);
                }

                CalibrationSetting childCal = childPanel.settingCtrl as CalibrationSetting;
                if (childCal != null)
                {
                    // The lambda captures this panel's own childCal. Each child's read button
                    // therefore reads only its own values, whereas the all panel's button loops
                    // over the checked children.
                    childCal.ReadCalibrationValuesClick += Act.New(() => childSetting_ReadCalibrationValuesClick(childCal));
                }


                childPanel.BorderStyle = BorderStyle.FixedSingle;
                // 220 is the same width given to the all panel further down.
                childPanel.Width = 220;
                // The SettingManager wraps ctxt.Parameter itself. Child_PropertyChanged and the
                // Setting click later find a panel's context by comparing Setting.Org with
                // ctxt.Parameter by reference.
                childPanel.SetParameter(new SettingManager(ctxt.Parameter));
                // Called after SetParameter so the controls show this channel's values.
                childPanel.ViewControls();

                (childPanel.Setting.View.Calibration as INotifyPropertyChanged).PropertyChanged += Child_PropertyChanged;
                (childPanel.Setting.View.Analysis as INotifyPropertyChanged).PropertyChanged += Child_PropertyChanged;
                (childPanel.Setting.View.GvAnalysis as INotifyPropertyChanged).PropertyChanged += Child_PropertyChanged;
                // A checkbox toggle re-runs the Setting-button check. Child_PropertyChanged
                // ignores its sender and args, so passing nulls is enough.
                childPanel.CheckedChanged += Act.New(() => Child_PropertyChanged(null, null));
                // Org handlers are attached only to children whose control matches. Both the Org
                // object and its Analysis or GvAnalysis sub-object are subscribed, because the
                // handler accepts either one as the sender.
                if (childAnalysis != null)
                {
                    (childPanel.Setting.Org as NotificationObject).PropertyChanged += Org_PropertyChanged;
                    (childPanel.Setting.Org.Analysis as INotifyPropertyChanged).PropertyChanged += Org_PropertyChanged;
                }
                if (childGvAnalysis != null)
                {
                    (childPanel.Setting.Org as NotificationObject).PropertyChanged += GvOrg_PropertyChanged;
                    (childPanel.Setting.Org.GvAnalysis as INotifyPropertyChanged).PropertyChanged += GvOrg_PropertyChanged;
                }
                // Added to the flow pane in sorted order, which is the left-to-right order the
                // user sees.
                AddRightPane(childPanel);
                childList.Add(childPanel);
                #endregion
            }

            //-- 批量设定添加 -------------------------------------------------
            {
                #region Batch Settings
                #region Get Max Sampling
                // Scans every context, loaded or not, for the highest SamplingRate. A strictly
                // greater test keeps the first on ties: rates 48000, 96000, 96000 pick the second.
                // An empty ChContexts leaves monitorCtxt null.
                ChannelContext monitorCtxt = null;
                foreach (ChannelContext context in prj.ChContexts)
                {
                    if (monitorCtxt == null || (context.Parameter.SamplingRate > monitorCtxt.Parameter.SamplingRate))
                    {
                        monitorCtxt = context;
                    }
                }
                // The combined parameter takes the monitor channel's No, channel, read mode and
                // file paths. The calls that follow then overwrite its rates, average counts,
                // calibration and axis unit.
                allParam = new Parameter(monitorCtxt.Parameter.No);
                allParam.LoadFile(monitorCtxt.Parameter.Ch, monitorCtxt.Parameter.ReadMode, monitorCtxt.Parameter.Files.Select(f => f.FileInfo.FullName).ToArray(), "", false);
                // Holds the maximum View SamplingRate over children with GvAnalysis off. It stays
                // 0 when there are none, and the Count guard keeps Max from throwing on an empty
                // sequence.
                int analsysMax = 0;
                if (childList.Where(x => !x.settingCtrl.Setting.View.GvAnalysis.IsEnabled).Count() > 0)
                {
                    analsysMax = childList.Where(x => !x.settingCtrl.Setting.View.GvAnalysis.IsEnabled).Select(x => x.Setting.View).Max(x => x.SamplingRate);
                }
                // The same maximum taken over children with GvAnalysis on. SetSamplingRate
                // receives both values, either of which can be 0.
                int gvAnalysisMax = 0;
                if (childList.Where(x => x.settingCtrl.Setting.View.GvAnalysis.IsEnabled).Count() > 0)
                {
                    gvAnalysisMax = childList.Where(x => x.settingCtrl.Setting.View.GvAnalysis.IsEnabled).Select(x => x.Setting.View).Max(x => x.SamplingRate);
                }
                allParam.SetSamplingRate(analsysMax, gvAnalysisMax);

                // The all panel's average count becomes the smallest frame count over the
                // AnalyzeSetting children. For example, counts of 12 and 8 give 8. The range
                // starts at MonitorSelectRange.Start and ends at the end returned by VenusSynchro,
                // and a non-zero MonitorSelectRangeTemp replaces both ends.
                if (childList.Where(x => (x.settingCtrl as AnalyzeSetting) != null).Count() > 0)
                {
                    allParam.Analysis.AverageCount = childList.Where(x => (x.settingCtrl as AnalyzeSetting) != null).Select(x =>
                    {
                        Parameter orgParameter = x.Setting.View;
                        long analysisstart = orgParameter.MonitorSelectRange.Start;
                        long analysisend = VenusSynchro.Instance.GetIRangeEndToRelative(orgParameter);
                        if (!orgParameter.MonitorSelectRangeTemp.IsZero)
                        {
                            analysisstart = orgParameter.MonitorSelectRangeTemp.Start;
                            analysisend = orgParameter.MonitorSelectRangeTemp.End;
                        }
                        long max = Functions.GetFrameNum(
                            orgParameter.Analysis.FrameLength,
                            orgParameter.Analysis.OverlapLength,
                            orgParameter.SamplingRate,
                            orgParameter.Analysis.WindowType,
                            orgParameter.MonitorSelectRange,
                            analysisstart,
                            analysisend);
                        return max;
                    }).Min();
                }

                // Follows the same minimum rule for GvAnalyzeSetting children, but uses the
                // GvAnalysis frame, overlap and window together with GvSamplingRate.
                if (childList.Where(x => (x.settingCtrl as GvAnalyzeSetting) != null).Count() > 0)
                {
                    allParam.GvAnalysis.AverageCount = childList.Where(x => (x.settingCtrl as GvAnalyzeSetting) != null).Select(x =>
                    {
                        Parameter orgParameter = x.Setting.View;
                        long analysisstart = orgParameter.MonitorSelectRange.Start;
                        long analysisend = VenusSynchro.Instance.GetIRangeEndToRelative(orgParameter);
                        if (!orgParameter.MonitorSelectRangeTemp.IsZero)
                        {
                            analysisstart = orgParameter.MonitorSelectRangeTemp.Start;
                            analysisend = orgParameter.MonitorSelectRangeTemp.End;
                        }
                        long max = Functions.GetFrameNum(
                            orgParameter.GvAnalysis.FrameLength,
                            orgParameter.GvAnalysis.OverlapLength,
                            orgParameter.GvSamplingRate,
                            orgParameter.GvAnalysis.WindowType,
                            orgParameter.MonitorSelectRange,
                            analysisstart,
                            analysisend);
                        return max;
                    }).Min();
                }

                // The two flags describe the monitor channel: whether it has a calibration value,
                // and whether that value's unit equals its time-axis Y unit.
                bool hasCalibration = !monitorCtxt.Parameter.CalibrationValue.IsEmpty;
                bool typeMatch = monitorCtxt.Parameter.CalibrationValue.Unit == monitorCtxt.Parameter.Axis.TimeAxisYUnit;
                // CalibrationValue is replaced before the branch. When both flags hold, the unit
                // copied at the next step is therefore the unit of this new Calibration, not the
                // monitor channel's.
                allParam.CalibrationValue = new Calibration(false);
                if (hasCalibration && typeMatch == true)
                {
                    allParam.Axis.TimeAxisYUnit = allParam.CalibrationValue.Unit;
                }
                else
                {
                    allParam.Axis.TimeAxisYUnit = monitorCtxt.Parameter.Axis.TimeAxisYUnit;
                }
                #endregion

                // The all panel gets the same factory and mode, plus the control type of the first
                // child. This indexing throws if no channel was loaded.
                this.allSetting = new BatchAllPanel(getSetting, this.batchMode, childList[0].settingCtrl.GetType());  //设定种类从第一个Item获取
                AnalyzeSetting allChildAnalysis = null;
                GvAnalyzeSetting allChildGvAnalysis = null;
                // In Analysis mode the all panel keeps both analysis controls in DicSettingCtrl
                // under their types. Both get the key mode so they match the children.
                if (batchMode == BatchMode.Analysis)
                {
                    allChildAnalysis = allSetting.DicSettingCtrl[typeof(AnalyzeSetting)] as AnalyzeSetting;
                    if (allChildAnalysis != null)
                    {
                        allChildAnalysis.ChangeMode(haspInfo.IsHaspKey);
                    }
                    allChildGvAnalysis = allSetting.DicSettingCtrl[typeof(GvAnalyzeSetting)] as GvAnalyzeSetting;
                    if (allChildGvAnalysis != null)
                    {
                        allChildGvAnalysis.ChangeMode(haspInfo.IsHaspKey);
                    }
                }

                AxisSetting allChildAxis = allSetting.settingCtrl as AxisSetting;
                if (allChildAxis != null)
                {
                    allChildAxis.ChangeMode(haspInfo.IsHaspKey);
                }
                this.allSetting.BorderStyle = BorderStyle.FixedSingle;
                this.allSetting.Width = 220;
                // IsAllMode is set on all four View groups before SetParameter, so the all panel's
                // controls are built already in that mode.
                SettingManager manager = new SettingManager(this.allParam);
                manager.View.Analysis.IsAllMode = true;
                manager.View.Axis.IsAllMode = true;
                manager.View.GvAnalysis.IsAllMode = true;
                manager.View.Calibration.IsAllMode = true;
                this.allSetting.SetParameter(manager);
                this.allSetting.ViewControls();
                (this.allSetting.Setting.View.Calibration as INotifyPropertyChanged).PropertyChanged += Calibration_PropertyChanged;
                (this.allSetting.Setting.View.Analysis as INotifyPropertyChanged).PropertyChanged += Analysis_PropertyChanged;
                (this.allSetting.Setting.View.GvAnalysis as INotifyPropertyChanged).PropertyChanged += GvAnalysis_PropertyChanged;
                (this.allSetting.Setting.View.Axis as INotifyPropertyChanged).PropertyChanged += Axis_PropertyChanged;
                // All and Clear set every child's checkbox. Setting runs validation and saving,
                // Other runs the optional action, and a tab change re-enables the children's
                // checkboxes.
                this.allSetting.AllClick += this.allSetting_AllClick;
                this.allSetting.ClearClick += this.allSetting_ClearClick;
                this.allSetting.SettingClick += this.allSetting_SettingClick;
                this.allSetting.OtherClick += this.allSetting_OtherClick;
                this.allSetting.TabSelectedChanged += this.allSetting_TabSelectedChanged;
                // The Other button is hidden when no other action was passed.
                this.allSetting.VisibleOtherButton = !(other == null);
                // Only the controls that actually exist on the all panel get their view-mode, tab
                // and read-button events forwarded. Each forwarder loops over the checked
                // children.
                CalibrationSetting allChildCal = allSetting.settingCtrl as CalibrationSetting;
                if (allChildCal != null)
                {
                    allChildCal.ChangeViewMode += cal_ChangeViewMode;
                    allChildCal.ReadCalibrationValuesClick += Act.New(allSetting_ReadCalibrationValuesClick);
                }
                if (allChildAnalysis != null)
                {
                    allChildAnalysis.ChangeViewMode += anl_ChangeViewMode;
                    allChildAnalysis.ChangeTab += anl_ChangeTab;
                }
                if (allChildGvAnalysis != null)
                {
                    allChildGvAnalysis.ChangeViewMode += gvAnl_ChangeViewMode;
                    allChildGvAnalysis.ChangeTab += gvAnl_ChangeTab;
                }
                AxisSetting axisSetting = allSetting.settingCtrl as AxisSetting;
                if (axisSetting != null)
                {
                    axisSetting.ChangeTab += axs_ChangeTab;
                }
                // After the panel is placed, the tab handler is called once by hand. This sets
                // settingCtrl and the children's checkbox enablement for the tab shown first.
                this.SetLeftPane(this.allSetting);
                this.allSetting_TabSelectedChanged(allSetting.GetTabControl(), e);

                // Runs after both panes are filled, so every panel is stretched to the pane
                // height. OnResize repeats it later.
                this.FixPane();
                #endregion
            }
        }


        /// <summary>
        /// Detaches the Child_PropertyChanged subscriptions made in OnLoad. The Org and GvOrg
        /// subscriptions are removed in BatchControl_FormClosed instead.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            foreach (var childItem in childList)
            {
                (childItem.Setting.View.Calibration as INotifyPropertyChanged).PropertyChanged -= Child_PropertyChanged;
                (childItem.Setting.View.Analysis as INotifyPropertyChanged).PropertyChanged -= Child_PropertyChanged;
                (childItem.Setting.View.GvAnalysis as INotifyPropertyChanged).PropertyChanged -= Child_PropertyChanged;
            }
            base.OnClosed(e);
        }

        /// <summary>
        /// Reads calibration values for a single panel, the one captured when its handler was
        /// attached in OnLoad.
        /// </summary>
        private void childSetting_ReadCalibrationValuesClick(CalibrationSetting cal)
        {
            cal.DoReadCalibrationValues();
        }

        /// <summary>
        /// Reads values only for children that are checked and whose IsCanReadCalibrateValues is
        /// true. Other kinds of control are skipped by the cast.
        /// </summary>
        private void allSetting_ReadCalibrationValuesClick()
        {
            foreach (var childItem in childList)
            {
                if (childItem.IsCanReadCalibrateValues && childItem.GetChecked())
                {
                    var cal = childItem.settingCtrl as CalibrationSetting;
                    if (cal != null)
                    {
                        cal.DoReadCalibrationValues();
                    }
                }
            }
        }

        /// <summary>
        /// Extensions.GetName turns each member expression into the property name compared with
        /// e.PropertyName. A MonitorSelectRangeTemp change affects every channel, so it refreshes
        /// every AnalyzeSetting child, not just the sender.
        /// </summary>
        private void Org_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(Extensions.GetName(() => childList.FirstOrDefault().Setting.View.MonitorSelectRangeTemp)))
            {
                foreach (var childItem in childList)
                {
                    var setting = childItem.settingCtrl as AnalyzeSetting;
                    if (setting != null)
                    {
                        setting.ViewControls();
                    }
                }
            }
            else if (e.PropertyName.Equals(Extensions.GetName(() => childList.FirstOrDefault().Setting.View.Analysis.AverageCountTemp)))
            {
                foreach (var childItem in childList)
                {
                    var setting = childItem.settingCtrl as AnalyzeSetting;
                    if (setting != null)
                    {
                        if (setting.Setting.Org == sender || setting.Setting.Org.Analysis == sender)
                        {
                            var avNum = setting.Setting.Org.Analysis.AverageCountTemp;
                            if (avNum != null)
                            {
                                setting.Setting.View.Analysis.AverageCount = setting.Setting.Org.Analysis.AverageCountTemp.Value;
                                setting.Setting.Org.Analysis.AverageCountTemp = null;
                                setting.ViewControls();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Org_PropertyChanged for GvAnalyzeSetting children. It reacts to
        /// GvAnalysis.AverageCountTemp and checks the sender against Org or Org.GvAnalysis.
        /// </summary>
        private void GvOrg_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(Extensions.GetName(() => childList.FirstOrDefault().Setting.View.MonitorSelectRangeTemp)))
            {
                foreach (var childItem in childList)
                {
                    var setting = childItem.settingCtrl as GvAnalyzeSetting;
                    if (setting != null)
                    {
                        setting.ViewControls();
                    }
                }
            }
            else if (e.PropertyName.Equals(Extensions.GetName(() => childList.FirstOrDefault().Setting.View.GvAnalysis.AverageCountTemp)))
            {
                foreach (var childItem in childList)
                {
                    var setting = childItem.settingCtrl as GvAnalyzeSetting;
                    if (setting != null)
                    {
                        if (setting.Setting.Org == sender || setting.Setting.Org.GvAnalysis == sender)
                        {
                            var avNum = setting.Setting.Org.GvAnalysis.AverageCountTemp;
                            if (avNum != null)
                            {
                                setting.Setting.View.GvAnalysis.AverageCount = setting.Setting.Org.GvAnalysis.AverageCountTemp.Value;
                                setting.Setting.Org.GvAnalysis.AverageCountTemp = null;
                                setting.ViewControls();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies an axis tab switch on the all panel to each checked AxisSetting child. Unchecked
        /// children keep their tab.
        /// </summary>
        private void axs_ChangeTab(bool mode)
        {
            foreach (var childItem in childList)
            {
                if (childItem.GetChecked())
                {
                    var axs = childItem.settingCtrl as AxisSetting;
                    if (axs != null)
                    {
                        axs.SetAnalyzeTab(mode);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the all panel's analysis tab to each checked AnalyzeSetting child.
        /// GvAnalyzeSetting children are skipped by the cast.
        /// </summary>
        private void anl_ChangeTab(bool mode)
        {
            foreach (var childItem in childList)
            {
                if (childItem.GetChecked())
                {
                    var anl = childItem.settingCtrl as AnalyzeSetting;
                    if (anl != null)
                    {
                        anl.SetAnalyzeTab(mode);
                    }
                }
            }
        }

        /// <summary>
        /// Switches the view of each checked AnalyzeSetting child to the mode the all panel chose.
        /// </summary>
        private void anl_ChangeViewMode(bool mode)
        {
            foreach (var childItem in childList)
            {
                if (childItem.GetChecked())
                {
                    var anl = childItem.settingCtrl as AnalyzeSetting;
                    if (anl != null)
                    {
                        anl.SwitchView(mode);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the GvAnalysis tab switch to each checked GvAnalyzeSetting child, in the same way
        /// anl_ChangeTab does for analysis.
        /// </summary>
        private void gvAnl_ChangeTab(bool mode)
        {
            foreach (var childItem in childList)
            {
                if (childItem.GetChecked())
                {
                    var gvanl = childItem.settingCtrl as GvAnalyzeSetting;
                    if (gvanl != null)
                    {
                        gvanl.SetAnalyzeTab(mode);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the GvAnalysis view switch to each checked GvAnalyzeSetting child.
        /// </summary>
        private void gvAnl_ChangeViewMode(bool mode)
        {
            foreach (var childItem in childList)
            {
                if (childItem.GetChecked())
                {
                    var gvanl = childItem.settingCtrl as GvAnalyzeSetting;
                    if (gvanl != null)
                    {
                        gvanl.SwitchView(mode);
                    }
                }
            }
        }

        /// <summary>
        /// IsViewDetails is set before SwitchView on each checked calibration child. The
        /// Setting-button check then runs again, because switching views can change whether a child
        /// is ready.
        /// </summary>
        private void cal_ChangeViewMode(bool mode)
        {
            foreach (var childItem in childList)
            {
                if (childItem.GetChecked())
                {
                    var cal = childItem.settingCtrl as CalibrationSetting;
                    if (cal != null)
                    {
                        cal.IsViewDetails = mode;
                        cal.SwitchView(mode);
                    }
                }
            }

            Child_PropertyChanged(null, null);
        }

        /// <summary>
        /// Runs the optional action. The button is hidden when it is null, and the null check
        /// covers any other way this could be raised.
        /// </summary>
        private void allSetting_OtherClick(object sender, EventArgs e)
        {
            if (other != null)
            {
                other();
            }
        }

        private void allSetting_SettingClick(object sender, EventArgs e)
        {
            allSetting_SettingClickProxy(sender,e);
        }
        /// <summary>
        /// Checks run in this order: the calibration rules or CanSetting, the sync FFT range, then
        /// the Analysis-mode per-child checks. Any failure shows a message and returns before any
        /// save. Saves follow, and then the setting callback.
        /// </summary>
        private void allSetting_SettingClickProxy(object sender, EventArgs e)
        {
            // In calibration mode every child is checked, checked or not. A child with that
            // SignalDevice value, an empty calibration value and GvAnalysis enabled is an error. A
            // child that can neither set nor is default only draws a warning, but still stops the
            // click.
            if (this.allSetting.settingCtrl is CalibrationSetting)
            {
                foreach (var childItem in this.childList)
                {
                    var cal = childItem.settingCtrl as CalibrationSetting;
                    if (cal != null)
                    {
                        if (cal.Setting.View.Calibration.Device == SignalDevice.VM56_VX56WR
                            && cal.Setting.View.CalibrationValue.IsEmpty && cal.Setting.View.GvAnalysis.IsEnabled)
                        {
                            MsgBox.Show("MESSAGE_TEXT_FAILED_VM-56_VX-56WR_CALIBRATION", MessageBoxButtons.OK, MessageBoxIcon.Error, "");
                            return;
                        }
                        else if (!cal.CanSetting && !cal.IsDefaultSetting)
                        {
                            MsgBox.Show("MESSAGE_TEXT_COMBINATION_CALIBRATION_INCORRECT", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                            return;
                        }
                    }
                }
            }
            else
            {
                // Outside calibration mode the click stops unless every child, checked or not,
                // reports CanSetting.
                if (!this.childList.All(x => x.CanSetting))
                {
                    MsgBox.Show("MESSAGE_TEXT_COMBINATION_ANALYSISTYPE_INCORRECT", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                    return;
                }
            }

            // && binds tighter than ||, so this selects synced children that use FFT in either
            // Analysis or GvAnalysis.
            Parameter[] actives = this.childList.Select(x => x.Setting.View).Where(x => x.IsSync && x.Analysis.FreqAnalysisType == FreqAnalysisType.FFT
                || x.IsSync && x.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT).ToArray();
            if (actives.Length > 0)
            {
                // Only the first active child's range is used. A non-zero temporary range replaces
                // the monitor range before the FFT frame range is worked out.
                SelectRange activeRange = actives[0].MonitorSelectRange;
                if (!actives[0].MonitorSelectRangeTemp.IsZero)
                {
                    activeRange = actives[0].MonitorSelectRangeTemp;
                }
                SelectRange fftRange = Functions.GetFFTFrameRange(actives[0], activeRange);
                // Finds the first active child's context by Name and Ch. First throws if no
                // context matches.
                ChannelContext ctxt = prj.ChContexts.Where(x => string.Compare(x.Parameter.Name, actives[0].Name) == 0 && x.Parameter.Ch == actives[0].Ch).First();
                // ok100ms is ANDed over the first channel and every other synced context on the
                // same fftRange. One channel that fails is enough to fail the whole click.
                bool ok100ms = CommonFunction.GetInstance().Is100MilliSecondsIncludeRange(ctxt.Parameter.BaseTime, actives[0].ToCalcParameter(ctxt.Project), fftRange.Start, fftRange.End);
                if (ctxt.Parameter.IsSync)
                {
                    ChannelContext[] ctxts = prj.ChContexts.Where(c => c.Parameter.IsSync && c != ctxt).ToArray();
                    foreach (ChannelContext syncCtxt in ctxts)
                    {
                        // Finds the View of the child that belongs to this synced context by Ch
                        // and Name. First throws if the synced context has no panel, for example
                        // when it is not loaded.
                        Parameter param = childList.Select(x => x.Setting.View).Where(prm => prm.Ch == syncCtxt.Parameter.Ch).Where(prm => string.Compare(prm.Name, syncCtxt.Parameter.Name) == 0).First();
                        ok100ms &= CommonFunction.GetInstance().Is100MilliSecondsIncludeRange(syncCtxt.Parameter.BaseTime, param.ToCalcParameter(ctxt.Project), fftRange.Start, fftRange.End);
                    }
                }
                if (!ok100ms)
                {
                    // The warning key depends on the mode: the calc variant in Analysis mode, and
                    // the monitor-select variant otherwise.
                    string errorText = (this.batchMode == BatchMode.Analysis ? "MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_CALC" : "MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT");
                    MsgBox.Show(errorText, MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                    return;
                }
                // The sync check passes only if an average count exists for the active parameters
                // over the same FFT range.
                if (!CommonFunction.GetInstance().IsExistsAverageCount(actives, fftRange.Start, fftRange.End))
                {
                    MsgBox.Show("MESSAGE_TEXT_AVERAGE_COUNT_ISZERO", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                    return;
                }
            }

            // These per-child checks run only in Analysis mode, and only for children with
            // CanSetting. The first failure returns.
            if (this.batchMode == BatchMode.Analysis)
            {
                foreach (var item in this.childList)
                {
                    if (item.CanSetting)
                    {
                        //Analysis
                        if (item.settingCtrl is AnalyzeSetting)
                        {
                            // With FFT, the count must be at least 1. Any other frequency type is
                            // checked instead by IsPointInRange over the Org range.
                            if (item.Setting.View.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                            {
                                if (item.Setting.View.Analysis.AverageCount < 1)
                                {
                                    MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                                    return;
                                }
                            }
                            else
                            {
                                // Taken from Org rather than View: MonitorSelectRange, unless the
                                // temporary range is non-zero.
                                SelectRange tempaly = item.Setting.Org.MonitorSelectRangeTemp.IsZero ? item.Setting.Org.MonitorSelectRange : item.Setting.Org.MonitorSelectRangeTemp;
                                ChannelContext ctxt = prj.ChContexts.Where(x => x.Parameter == item.Setting.Org).First();
                                if (!CommonFunction.GetInstance().IsPointInRange(
                                    ctxt, item.Setting.View.ToCalcParameter(ctxt.Project), tempaly.Start, tempaly.End,
                                    item.Setting.View.Analysis.TimeAnalysisType, item.Setting.View.Analysis.FreqAnalysisType))
                                {
                                    MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_ANALYSISSELECT_SYNC", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                                    return;
                                }
                            }
                        }
                        //GvAnalysis
                        if (item.settingCtrl is GvAnalyzeSetting)
                        {
                            // Chosen up front because the MTVV block below narrows and reuses it
                            // after the frequency check.
                            SelectRange tempgvAly = item.Setting.Org.MonitorSelectRangeTemp.IsZero ?
                                item.Setting.Org.MonitorSelectRange : item.Setting.Org.MonitorSelectRangeTemp;

                            if (item.Setting.View.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                            {
                                if (item.Setting.View.GvAnalysis.AverageCount < 1)
                                {
                                    MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                                    return;
                                }
                            }
                            else
                            {
                                ChannelContext ctxt = prj.ChContexts.Where(x => x.Parameter == item.Setting.Org).First();
                                if (!CommonFunction.GetInstance().IsPointInRange(ctxt
                                    , item.Setting.View.ToCalcParameter(ctxt.Project), tempgvAly.Start, tempgvAly.End,
                                    item.Setting.View.GvAnalysis.TimeAnalysisType, item.Setting.View.GvAnalysis.FreqAnalysisType))
                                {
                                    MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_ANALYSISSELECT_SYNC", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                                    return;
                                }
                            }

                            #region  Band Limiting filter
                            // Applies only when the filter pulldown is neither Manual nor SBRA. In
                            // that case a Wm, Wd or Wb weighting is rejected on the Level time
                            // analysis or on any frequency analysis other than None.
                            if (item.Setting.View.GvAnalysis.HPF_LPF_Pulldown != HPF_LPF_Pulldown.Manual &&
                                item.Setting.View.GvAnalysis.HPF_LPF_Pulldown != HPF_LPF_Pulldown.SBRA)
                            {
                                bool isErrorData = false;
                                if ((item.Setting.View.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level
                                    || item.Setting.View.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level
                                    || item.Setting.View.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level)
                                    &&
                                    (item.Setting.View.GvAnalysis.TimeFrequencyWeighting == FrequencyWeighting.Wm
                                    || item.Setting.View.GvAnalysis.TimeFrequencyWeighting == FrequencyWeighting.Wd
                                    || item.Setting.View.GvAnalysis.TimeFrequencyWeighting == FrequencyWeighting.Wb)
                                    )
                                {
                                    isErrorData = true;
                                }
                                if (item.Setting.View.GvAnalysis.FreqAnalysisType != FreqAnalysisType.None
                                    && (item.Setting.View.GvAnalysis.FreqFrequencyWeighting == FrequencyWeighting.Wm
                                    || item.Setting.View.GvAnalysis.FreqFrequencyWeighting == FrequencyWeighting.Wd
                                    || item.Setting.View.GvAnalysis.FreqFrequencyWeighting == FrequencyWeighting.Wb))
                                {
                                    isErrorData = true;
                                }
                                if (isErrorData)
                                {
                                    MsgBox.Show("MESSAGETEXT_BAND_LIMITING_FILTER_ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                                    return;
                                }
                            }
                            #endregion

                            // MTVV 追加チェック
                            if (item.Setting.View.GvAnalysis.IsMTVVAnalysis)
                            {
                                // For FFT, the range is first cut to the FFT calculation range and
                                // then to the frame range. The checks below then apply to that
                                // narrower range.
                                if (item.Setting.View.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT
                                    && item.Setting.View.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                                {
                                    tempgvAly = Functions.GetFFTCalcRange(
                                        item.Setting.View.SamplingRate,
                                        item.Setting.View.GvAnalysis.FrameLength,
                                        item.Setting.View.GvAnalysis.OverlapLength,
                                        item.Setting.View.GvAnalysis.WindowType,
                                        tempgvAly,
                                        tempgvAly);
                                    tempgvAly = Functions.GetFFTFrameRange(item.Setting.View, tempgvAly);
                                }

                                // The range end must exceed 10000000L, and a start below that
                                // value is raised to it. For example, 5000000–30000000 becomes
                                // 10000000–30000000.
                                if (tempgvAly.End <= 10000000L)
                                {
                                    MsgBox.Show("GvCalculationError", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                                    return;
                                }

                                if (tempgvAly.Start < 10000000L)
                                {
                                    tempgvAly.Start = 10000000L;
                                }

                                // For FFT, the frame count over the adjusted range is recomputed
                                // with -1 for both start and end. A count of zero or less stops
                                // the click.
                                if (item.Setting.View.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                                {
                                    long result = Functions.GetFrameNum(
                                        item.Setting.View.GvAnalysis.FrameLength,
                                        item.Setting.View.GvAnalysis.OverlapLength,
                                        item.Setting.View.SamplingRate,
                                        item.Setting.View.GvAnalysis.WindowType,
                                        tempgvAly,
                                        -1, -1);
                                    if (result <= 0)
                                    {
                                        MsgBox.Show("MESSAGE_TEXT_NOT_EXISTS_MULTI_POINT_MONITORSELECT", MessageBoxButtons.OK, MessageBoxIcon.Warning, "");
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                // Backs up the project only in Analysis mode, once every check above has passed
                // and before the first save.
                Core.Instance.Project.BackUp();
            }
            // 設定反映
            foreach (var item in childList)
            {
                // A child is saved when the key is present or its checkbox is enabled, and it
                // reports CanSetting. The checkbox's checked state is not consulted here.
                if (HaspInfo.Instance().IsHaspKey || item.GetCheckBoxEnabled)
                {
                    if (item.CanSetting)
                    {
                        #region Analysis
                        if (item.settingCtrl is AnalyzeSetting)
                        {
                            // A changed time analysis type sets the time Y scale to Manual on both
                            // View and Org. A changed frequency type does the same for the
                            // frequency Y scale and widens the FFT or OCT range to All. OCT also
                            // turns on dB display.
                            if (item.Setting.View.Analysis.TimeAnalysisType != item.Setting.Org.Analysis.TimeAnalysisType)
                            {
                                item.Setting.View.Axis.TimeAxisYScale = AxisScale.Manual;
                                item.Setting.Org.Axis.TimeAxisYScale = AxisScale.Manual;
                            }

                            if (item.Setting.View.Analysis.FreqAnalysisType != item.Setting.Org.Analysis.FreqAnalysisType)
                            {
                                item.Setting.View.Axis.FreqAxisYScale = AxisScale.Manual;
                                item.Setting.Org.Axis.FreqAxisYScale = AxisScale.Manual;

                                if (item.Setting.View.Analysis.FreqAnalysisType == FreqAnalysisType.FFT)
                                {
                                    item.Setting.View.Axis.FreqFFTRange = FreqFFTRange.All;
                                    item.Setting.Org.Axis.FreqFFTRange = FreqFFTRange.All;
                                }
                                else if (item.Setting.View.Analysis.FreqAnalysisType == FreqAnalysisType.OCT)
                                {
                                    item.Setting.View.Axis.FreqOCTRange = FreqOCTRange.All;
                                    item.Setting.Org.Axis.FreqOCTRange = FreqOCTRange.All;
                                    item.Setting.View.Axis.IsFreqAxisDBDisplay = true;
                                    item.Setting.Org.Axis.IsFreqAxisDBDisplay = true;
                                }
                            }

                            // ToShowException shows any exception from SaveAnalysis and sets
                            // cancel. The break then skips the remaining children, but the setting
                            // callback after the loop still runs.
                            bool cancel = false;
                            ExtendAction.ToShowException(Act.New(() => item.Setting.SaveAnalysis()), () => cancel = true);
                            if (cancel)
                            {
                                break;
                            }

                            // Goes to the next child so that the other kind checks below are not
                            // tried on this one.
                            continue;
                        }
                        #endregion
                        #region GvAnalysis
                        if (item.settingCtrl is GvAnalyzeSetting)
                        {
                            if (item.Setting.View.GvAnalysis.TimeAnalysisType != item.Setting.Org.GvAnalysis.TimeAnalysisType)
                            {
                                item.Setting.View.Axis.TimeAxisYScale = AxisScale.Manual;
                                item.Setting.Org.Axis.TimeAxisYScale = AxisScale.Manual;
                            }

                            if (item.Setting.View.GvAnalysis.FreqAnalysisType != item.Setting.Org.GvAnalysis.FreqAnalysisType)
                            {
                                item.Setting.View.Axis.FreqAxisYScale = AxisScale.Manual;
                                item.Setting.Org.Axis.FreqAxisYScale = AxisScale.Manual;

                                if (item.Setting.View.GvAnalysis.FreqAnalysisType == FreqAnalysisType.FFT)
                                {
                                    item.Setting.View.Axis.FreqFFTRange = FreqFFTRange.All;
                                    item.Setting.Org.Axis.FreqFFTRange = FreqFFTRange.All;
                                }
                                else if (item.Setting.View.GvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT)
                                {
                                    item.Setting.View.Axis.FreqOCTRange = FreqOCTRange.All;
                                    item.Setting.Org.Axis.FreqOCTRange = FreqOCTRange.All;
                                }
                            }
                            //Get xml value of unit
                            XMLFileRead xml = new XMLFileRead();
                            if (item.Setting.View.GvAnalysis.Dimensional == Dimmention.Disp)
                            {
                                item.Setting.View.CalibrationValue.Unit = xml.GetXMLString("RESOURCE_BASIC_MMS", true);
                                item.Setting.Org.CalibrationValue.Unit = xml.GetXMLString("RESOURCE_BASIC_MMS", true);
                            }
                            else if (item.Setting.View.GvAnalysis.Dimensional == Dimmention.Vel)
                            {
                                item.Setting.View.CalibrationValue.Unit = xml.GetXMLString("RESOURCE_BASIC_MM", true);
                                item.Setting.Org.CalibrationValue.Unit = xml.GetXMLString("RESOURCE_BASIC_MM", true);
                            }
                            else
                            {
                                item.Setting.View.CalibrationValue.Unit = xml.GetXMLString("RESOURCE_BASIC_MS2", true);
                                item.Setting.Org.CalibrationValue.Unit = xml.GetXMLString("RESOURCE_BASIC_MS2", true);
                            }

                            // The time-axis Y unit follows the calibration unit just set, on both
                            // View and Org.
                            item.Setting.View.Axis.TimeAxisYUnit = item.Setting.View.CalibrationValue.Unit;
                            item.Setting.Org.Axis.TimeAxisYUnit = item.Setting.View.CalibrationValue.Unit;

                            bool cancel = false;
                            ExtendAction.ToShowException(Act.New(() => item.Setting.SaveGvAnalysis()), () => cancel = true);
                            if (cancel)
                            {
                                break;
                            }

                            continue;
                        }
                        #endregion
                        #region Axis
                        // Axis children only need SaveAxis. Cancellation is handled the same way
                        // as for the analysis kinds.
                        if (item.settingCtrl is AxisSetting)
                        {
                            bool cancel = false;
                            ExtendAction.ToShowException(Act.New(() => item.Setting.SaveAxis()), () => cancel = true);
                            if (cancel)
                            {
                                break;
                            }
                            continue;
                        }
                        #endregion
                        #region Calibration
                        if (item.settingCtrl is CalibrationSetting)
                        {
                            // Org is copied into orgBackup before the first save, so the callback
                            // can put Org's calibration back if the new values are rejected.
                            var orgBackup = new Parameter(item.Setting.Org.No);
                            orgBackup.Load(item.Setting.Org);
                            item.Setting.SaveCalibration();
           
                            var xml = new XMLFileRead();
                            // Snapshots the View calibration value, copying isNotEmpty by hand,
                            // and then recalculates. Invalid values restore the snapshot and Org's
                            // calibration and return false. Valid values are saved again, Org is
                            // updated, and units, scales and dB flags are set.
                            Func<bool> callback = () =>
                            {
                                Calibration oldCalValue = Calibration.New(item.Setting.View.CalibrationValue);
                                oldCalValue.isNotEmpty = item.Setting.View.CalibrationValue.isNotEmpty;
                                item.Setting.View.UpdateCalibration();
                                if (!Calibration.IsEnableValues(item.Setting.View.CalibrationValue))
                                {
                                    MsgBox.Show("MESSAGE_TEXT_FAILED_CALIBRATION", MessageBoxButtons.OK, MessageBoxIcon.Error, "");

                                    item.Setting.View.CalibrationValue = oldCalValue;
                                    item.Setting.Org.Calibration.Load(orgBackup.Calibration);

                                    return false;
                                }
                                item.Setting.SaveCalibration();
                                item.Setting.Org.UpdateCalibration();

                                // Without GvAnalysis, both time-axis units take Org's calibration
                                // unit. With GvAnalysis, the unit is chosen by Dimensional, and
                                // any value other than Disp, Vel or Acc throws.
                                if (!item.Setting.Org.GvAnalysis.IsEnabled)
                                {
                                    item.Setting.View.Axis.TimeAxisYUnit = item.Setting.Org.Axis.TimeAxisYUnit = item.Setting.Org.CalibrationValue.Unit;
                                }
                                else
                                {
                                    string unitStr;
                                    switch (item.Setting.Org.GvAnalysis.Dimensional)
                                    {
                                        case Dimmention.Disp:
                                            unitStr = xml.GetXMLString("RESOURCE_BASIC_MMS", true);
                                            break;
                                        case Dimmention.Vel:
                                            unitStr = xml.GetXMLString("RESOURCE_BASIC_MM", true);
                                            break;
                                        case Dimmention.Acc:
                                            unitStr = xml.GetXMLString("RESOURCE_BASIC_MS2", true);
                                            break;
                                        default: throw new Exception();
                                    }
                                    item.Setting.View.Axis.TimeAxisYUnit = item.Setting.Org.Axis.TimeAxisYUnit = unitStr;
                                }
                                // The scales go back to Auto, as Run Calibration's ResetScale does: a manual
                                // scale would keep the limits it has, NaN until the user sets them.
                                item.Setting.View.Axis.TimeAxisYScale = item.Setting.Org.Axis.TimeAxisYScale = AxisScale.Auto;
                                item.Setting.View.Axis.FreqAxisYScale = item.Setting.Org.Axis.FreqAxisYScale = AxisScale.Auto;

                                // Time dB display turns on when the active unit, sensitivity or
                                // calibration depending on CalibrationType, equals either resource
                                // string.
                                string[] db = { xml.GetXMLString("RESOURCE_BASIC_DB", true), xml.GetXMLString("RESOURCE_BASIC_VALUE_1V_PA", true) };
                                string unit = item.Setting.View.Calibration.CalibrationType == CalibrationType.Sensitivity ?
                                    item.Setting.View.Calibration.SensitivityUnit : item.Setting.View.Calibration.CalibrationUnit;
                                item.Setting.View.Axis.IsTimeAxisDBDisplay = item.Setting.Org.Axis.IsTimeAxisDBDisplay = db.Contains(unit);
                                
                                // Frequency dB display is left alone only for OCT analysis without
                                // GvAnalysis. Every other case gets the same dB flag.
                                if (item.Setting.View.Analysis.FreqAnalysisType != FreqAnalysisType.OCT || item.Setting.View.GvAnalysis.IsEnabled)
                                {
                                    item.Setting.View.Axis.IsFreqAxisDBDisplay = item.Setting.Org.Axis.IsFreqAxisDBDisplay = db.Contains(unit);
                                }

                                return true;
                            };

                            // With a Range, its average and RMS are computed through
                            // WaitEventManager and the callback runs in the completion handler.
                            // WaitOne blocks until that handler sets ev. Without a Range, the
                            // callback runs directly. A false result returns from the whole click,
                            // which also skips the setting callback.
                            if (item.Setting.View.Calibration.Range != null)
                            {
                                bool isFault = false;
                                var ev = new ManualResetEvent(false);
                                WaitEventManager.Cluster.StartAdd(
                                    () =>
                                    {
                                        double average = 0d;
                                        double rms = 0d;
                                        item.Setting.View.Calibration.Range.GetCalibration(ref average, ref rms);
                                        item.Setting.View.Calibration.AValueAve = average;
                                        item.Setting.View.Calibration.AValueRms = rms;
                                        return false;
                                    },
                                    () =>
                                    {
                                        // Progress for the wait display is read from the Range
                                        // itself. The value 1.1 and the message are passed through
                                        // unchanged.
                                        return item.Setting.View.Calibration.Range.Progress;
                                    },
                                    () => { }, //何もしない
                                    1.1, xml.GetXMLString("MESSAGE_TEXT_UNDER_ANALYSIS", true),
                                    (c) =>
                                    {
                                        // The callback runs only when the completion flag is
                                        // false. ev is set in both cases, so WaitOne never waits
                                        // forever on this path.
                                        if (!c)
                                            isFault = !callback();
                                        ev.Set();
                                    },
                                    null, true);
                                ev.WaitOne();

                                if (isFault)
                                    return;
                            }
                            else
                            {
                                if (!callback())
                                    return;
                            }

                            // A cancelled wait stops the loop, and the setting callback still runs
                            // afterwards.
                            if (WaitEventManager.Cluster.IsCanceled)
                            {
                                break;
                            }
                            continue;
                        }
                        #endregion
                    }
                }
            }
            // Calibration batches call the setting action directly, so an exception goes to the
            // caller. Other modes wrap it so any exception is shown. First() throws if no child
            // exists.
            if (this.setting != null)
            {
                if (this.childList.First().settingCtrl is CalibrationSetting)
                {
                    this.setting();
                }
                else
                {
                    ExtendAction.ToShowException(Act.New(() => this.setting()), null);
                }
            }
        }

        /// <summary>
        /// 选项卡切换后处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void allSetting_TabSelectedChanged(object sender, EventArgs e)
        {
            // Without the key this returns at once, so the checkbox states set in OnLoad stay as
            // they are.
            if (!HaspInfo.Instance().IsHaspKey)
            {
                return;
            }
            TabControl tabctrl = sender as TabControl;
            if (tabctrl == null)
            {
                return;
            }

            TabPage selected = tabctrl.SelectedTab;
            // The all panel's active control becomes the first control on the selected tab. Later
            // checks on allSetting.settingCtrl therefore follow the tab.
            this.allSetting.settingCtrl = (SettingBase)selected.Controls[0];
            bool isAnalysis = this.allSetting.settingCtrl is AnalyzeSetting;
            // A child's checkbox is enabled only when its analysis kind matches the tab. For
            // example, a GvAnalyzeSetting tab gives isAnalysis false, which disables
            // AnalyzeSetting children and enables GvAnalyzeSetting ones.
            foreach (var childItem in this.childList)
            {
                bool isChildAnalysis = childItem.settingCtrl is AnalyzeSetting;
                bool isSame = isAnalysis == isChildAnalysis;
                childItem.SetCheckBoxEnabled(isSame);
                childItem.ChangeAnalysisMode(isAnalysis);
            }
        }

        /// <summary>
        /// Works out whether the Setting button is enabled. Gv-enabled channels are skipped when
        /// there is no key outside calibration mode, and each other loaded channel's panel is
        /// collected. For example, three loaded channels with two skipped leave one panel in check.
        /// </summary>
        protected virtual void Child_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //checkbox enabled 処理
            List<BatchChildPanel> check = new List<BatchChildPanel>();
            ChannelContext[] ctxts = this.prj.ChContexts.Where(x => x.IsLoaded).ToArray();   // 加载需确认的项目

            int sunNum = 0;
            foreach (ChannelContext item in ctxts)
            {
                if (item.Parameter.GvAnalysis.IsEnabled && !HaspInfo.Instance().IsHaspKey && this.batchMode != BatchMode.Calibration)
                {
                    sunNum ++;
                    continue;
                }
                // Matches by reference against Org. First throws if a loaded context has no panel,
                // for example one loaded after OnLoad ran.
                check.Add(childList.Where(batchItem => batchItem.Setting.Org == item.Parameter).First());
            }

            // When every loaded channel was skipped, or none was collected, the button keeps its
            // current state instead of being turned off.
            if (sunNum == ctxts.Count() || check.Count() == 0)
            {
                return;
            }

            // One collected child that reports CanPreSetting is enough to enable the button.
            this.allSetting.EnabledSettingButton = check.Any(x => x.CanPreSetting);
        }

        protected virtual void Axis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reads the changed property from the all panel's Axis by reflection, so
            // e.PropertyName must name a public property of AxisParameter. Otherwise GetProperty
            // returns null and the call throws.
            object val = typeof(AxisParameter).GetProperty(e.PropertyName).GetValue(this.allSetting.Setting.View.Axis, null);
            foreach (var item in this.childList)
            {
                // Only checked children that CanSetAxisProperty accepts get the value, after the
                // hook may have replaced it with the child's own value.
                if (item.GetChecked() && CanSetAxisProperty(e.PropertyName, item.Setting.View))
                {
                    object allSettingValueAfter = SetAllPanelValueHook(e.PropertyName, item.Setting.View, val);
                    typeof(AxisParameter).GetProperty(e.PropertyName).SetValue(item.Setting.View.Axis, allSettingValueAfter, null);
                    item.ViewControls();
                }
            }
        }

        protected virtual void Analysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // GetProp and SetProp move the value by name. Unlike the axis handler, there is no
            // per-property filter, so every checked child gets the hooked value.
            object val = this.allSetting.Setting.View.Analysis.GetProp(e.PropertyName);
            foreach (var item in this.childList)
            {
                if (item.GetChecked())
                {
                    object allSettingValueAfter = SetAllPanelValueHook(e.PropertyName, item.Setting.View, val);
                    item.Setting.View.Analysis.SetProp(e.PropertyName, allSettingValueAfter);
                    item.ViewControls();
                }
            }
        }

        private void GvAnalysis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            object val = this.allSetting.Setting.View.GvAnalysis.GetProp(e.PropertyName);
            foreach (var item in this.childList)
            {
                if (item.GetChecked())
                {
                    object allSettingValueAfter = SetAllPanelValueHook(e.PropertyName, item.Setting.View, val);

                    // For GvAnalyzeSetting children, IsFilterInitialize is set to true around the
                    // write and back to false after it. Other children get the value without that
                    // flag.
                    GvAnalyzeSetting temp = item.settingCtrl as GvAnalyzeSetting;
                    if (temp != null)
                    {
                        item.Setting.View.GvAnalysis.SetProp(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.IsFilterInitialize), true);
                    }
                    item.Setting.View.GvAnalysis.SetProp(e.PropertyName, allSettingValueAfter);

                    // The refresh is skipped when the change is to HPF, LPF, their attenuations or
                    // the pulldown. Every other GvAnalysis change refreshes the child.
                    if (!e.PropertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.HPF))
                        && !e.PropertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.HPFAttenuation))
                        && !e.PropertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.LPF))
                        && !e.PropertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.LPFAttenuation))
                        && !e.PropertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.HPF_LPF_Pulldown)))
                    {
                        item.ViewControls();
                    }

                    if (temp != null)
                    {
                        item.Setting.View.GvAnalysis.SetProp(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.IsFilterInitialize), false);
                    }
                }
            }
        }

        protected virtual void Calibration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Read by reflection from the all panel's Calibration, with the same precondition on
            // the property name as the axis handler.
            object val = typeof(CalibrationParameter).GetProperty(e.PropertyName).GetValue(this.allSetting.Setting.View.Calibration, null);
            foreach (var item in this.childList)
            {
                if (item.GetChecked())
                {
                    object allSettingValueAfter = SetAllPanelValueHook(e.PropertyName, item.Setting.View, val);
                    // The device is compared before the write, against the value after the hook.
                    // If the hook kept the child's own device, nothing counts as changed and no
                    // defaults are applied.
                    var isDeviceChanged = false;
                    if (e.PropertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Calibration.Device)))
                    {
                        var deviceBefore = item.Setting.View.Calibration.Device;
                        var deviceAfter = (SignalDevice?)allSettingValueAfter;
                        isDeviceChanged = deviceBefore != deviceAfter;
                    }
                    typeof(CalibrationParameter).GetProperty(e.PropertyName).SetValue(item.Setting.View.Calibration, allSettingValueAfter, null);
                    if (isDeviceChanged)
                    {
                        // A hard cast, so a calibration device change assumes the child's control
                        // is a CalibrationSetting.
                        var cal = (CalibrationSetting)item.settingCtrl;
                        cal.SetDefaultValue();
                    }

                    item.ViewControls();
                }
            }
        }

        /// <summary>
        /// Returns false when an axis property has no meaning for the child. dB on the frequency
        /// axis is refused with no frequency analysis, or with OCT and GvAnalysis off. Log
        /// frequency is refused unless FFT. The time-axis dB and Y-scale settings are refused for
        /// Level and Spectrogram.
        /// </summary>
        private bool CanSetAxisProperty(string propertyName, Parameter destPrm)
        {
            bool result = true;
            // 周波数分布がOFFの場合の対応
            if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Axis.IsFreqAxisDBDisplay)))
            {
                if (destPrm.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.None)
                {
                    result = false;
                }
                //GvAnalysisがOFFの場合の対応
                if (destPrm.AnalysisOrGvAnalysis.FreqAnalysisType == FreqAnalysisType.OCT && !destPrm.GvAnalysis.IsEnabled)
                {
                    result = false;
                }
            }
            // 周波数分析がFFT以外の場合の対応
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Axis.IsFreqAxisLogDisplay)))
            {
                if (destPrm.AnalysisOrGvAnalysis.FreqAnalysisType != FreqAnalysisType.FFT)
                {
                    result = false;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Axis.IsTimeAxisDBDisplay))
                || propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Axis.TimeAxisYScale))
                || propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Axis.TimeAxisYMin))
                || propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Axis.TimeAxisYMax)))
            {
                if (destPrm.AnalysisOrGvAnalysis.TimeAnalysisType == TimeAnalysisType.Level
                    || destPrm.AnalysisOrGvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the value to write to destPrm. This is the all panel's value, or the child's
        /// current value where that channel cannot take it. The Dimensional and Iso_Din branches
        /// also change destPrm directly and let the incoming value through.
        /// </summary>
        private object SetAllPanelValueHook(string propertyName, Parameter destPrm, object v)
        {
            object result = v;
            // Unless the all panel's unit is the WAVE or V resource string, a child with a
            // non-empty calibration value and unit keeps its own unit.
            if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Axis.TimeAxisYUnit)))
            {
                XMLFileRead xml = new XMLFileRead();
                if (this.allSetting.Setting.View.Axis.TimeAxisYUnit != xml.GetXMLString("RESOURCE_BASIC_WAVE", true)
                    && this.allSetting.Setting.View.Axis.TimeAxisYUnit != xml.GetXMLString("RESOURCE_BASIC_V", true))
                {
                    if (!destPrm.CalibrationValue.IsEmpty && !string.IsNullOrEmpty(destPrm.CalibrationValue.Unit))
                    {
                        result = destPrm.CalibrationValue.Unit;
                    }
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Analysis.TimeFrequencyWeighting)))
            {
                // A weighting that CanFreqWeighting rejects for the child's sampling rate keeps
                // the child's current weighting.
                FrequencyWeighting fw = (FrequencyWeighting)v;
                if (!Functions.CanFreqWeighting(destPrm.SamplingRate, fw))
                {
                    result = destPrm.Analysis.TimeFrequencyWeighting;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Analysis.FreqFrequencyWeighting)))
            {
                FrequencyWeighting fw = (FrequencyWeighting)v;
                if (!Functions.CanFreqWeighting(destPrm.SamplingRate, fw))
                {
                    result = destPrm.Analysis.FreqFrequencyWeighting;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Analysis.TimeWeighting)))
            {
                // Time weightings follow the same rule through CanTimeWeighting, for both the time
                // and frequency settings.
                TimeWeighting tw = (TimeWeighting)v;
                if (!Functions.CanTimeWeighting(destPrm.SamplingRate, tw))
                {
                    result = destPrm.Analysis.TimeWeighting;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Analysis.FreqTimeWeighting)))
            {
                TimeWeighting tw = (TimeWeighting)v;
                if (!Functions.CanTimeWeighting(destPrm.SamplingRate, tw))
                {
                    result = destPrm.Analysis.FreqTimeWeighting;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Analysis.PoaRangeOct)))
            {
                PoaRange poa = (PoaRange)v;
                double[] poR = Functions.GetPoaRateOct(destPrm.SamplingRate);
                // Each POA end not in the rate list for the channel's sampling rate is replaced by
                // the channel's own end; poa is a copy, so the object passed in is left as it
                // was.
                if (!poR.Contains(poa.Min))
                {
                    poa.Min = destPrm.Analysis.PoaRangeOct.Min;
                }
                if (!poR.Contains(poa.Max))
                {
                    poa.Max = destPrm.Analysis.PoaRangeOct.Max;
                }
                result = poa;
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Analysis.PoaRangeOct3rd)))
            {
                // The same end-by-end replacement as the octave range, checked against the
                // one-third-octave rate list.
                PoaRange poa = (PoaRange)v;
                double[] poR = Functions.GetPoaRateOneThirdOct(destPrm.SamplingRate);
                if (!poR.Contains(poa.Min))
                {
                    poa.Min = destPrm.Analysis.PoaRangeOct3rd.Min;
                }
                if (!poR.Contains(poa.Max))
                {
                    poa.Max = destPrm.Analysis.PoaRangeOct3rd.Max;
                }
                result = poa;
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Analysis.PoaRangeFft)))
            {
                PoaRange poa = (PoaRange)v;
                // The FFT list depends on frame length, window and overlap as well as on the
                // child's sampling rate, so two channels at the same rate can still keep different
                // ends.
                double[] poR = Functions.GetPoaRateFFT(destPrm.SamplingRate, destPrm.Analysis.FrameLength, destPrm.Analysis.WindowType, destPrm.Analysis.OverlapLength);
                if (!poR.Contains(poa.Min))
                {
                    poa.Min = destPrm.Analysis.PoaRangeFft.Min;
                }
                if (!poR.Contains(poa.Max))
                {
                    poa.Max = destPrm.Analysis.PoaRangeFft.Max;
                }
                result = poa;
            }
            // 数据设定
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Calibration.Device)))
            {
                // With GvAnalysis off, that specific device value is refused. With it on, only
                // that device or PickVibration is accepted, and any other choice keeps the child's
                // device.
                SignalDevice device = (SignalDevice)v;
                // GvAnalysisがOFFの時
                if (!destPrm.GvAnalysis.IsEnabled)
                {
                    if (device == SignalDevice.VM56_VX56WR)
                    {
                        result = destPrm.Calibration.Device;
                    }
                }
                // GvAnalysisがONの時
                else
                {
                    if (device != SignalDevice.VM56_VX56WR && device != SignalDevice.PickVibration)
                    {
                        result = destPrm.Calibration.Device;
                    }
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Calibration.CalibrationType)))
            {
                // The allowed type depends on the child's own device. The first group of devices
                // refuses Sensitivity, and PickVibration_Sensitivity and Other refuse Signal. Any
                // other device accepts both.
                CalibrationType cType = (CalibrationType)v;
                switch (destPrm.Calibration.Device)
                {
                    case SignalDevice.PickVibration:
                    case SignalDevice.VibrationLevel:
                    case SignalDevice.Microphone:
                    case SignalDevice.NoiseMeter:
                    case SignalDevice.VM56_VX56WR:
                        if (cType == CalibrationType.Sensitivity)
                        {
                            result = destPrm.Calibration.CalibrationType;
                        }
                        break;
                    case SignalDevice.PickVibration_Sensitivity:
                    case SignalDevice.Other:
                        if (cType == CalibrationType.Signal)
                        {
                            result = destPrm.Calibration.CalibrationType;
                        }
                        break;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Calibration.CalibrationValue)))
            {
                // A child on that specific device keeps its calibration value when the all panel
                // is on a different device.
                if (destPrm.Calibration.Device == SignalDevice.VM56_VX56WR && this.allSetting.Setting.View.Calibration.Device != SignalDevice.VM56_VX56WR)
                {
                    result = destPrm.Calibration.CalibrationValue;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Calibration.ReferenceValue)))
            {
                // For these four devices the child always keeps its own reference value.
                switch (destPrm.Calibration.Device)
                {
                    case SignalDevice.PickVibration:
                    case SignalDevice.VibrationLevel:
                    case SignalDevice.Microphone:
                    case SignalDevice.PickVibration_Sensitivity:
                        result = destPrm.Calibration.ReferenceValue;
                        break;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Calibration.Unit)))
            {
                // GvAnalysis children keep every calibration unit. This one and the three below
                // follow the same rule.
                if (destPrm.GvAnalysis.IsEnabled)
                {
                    result = destPrm.Calibration.Unit;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Calibration.SensitivityUnit)))
            {
                if (destPrm.GvAnalysis.IsEnabled)
                {
                    result = destPrm.Calibration.SensitivityUnit;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Calibration.CalibrationUnit)))
            {
                if (destPrm.GvAnalysis.IsEnabled)
                {
                    result = destPrm.Calibration.CalibrationUnit;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.Calibration.ReferenceUnit)))
            {
                if (destPrm.GvAnalysis.IsEnabled)
                {
                    result = destPrm.Calibration.ReferenceUnit;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.Dimensional)))
            {
                // Under DIN or SBR, a non-Disp dimension is accepted and the child's standard is
                // reset to others. Under ISO, only Acc is accepted.
                Dimmention vals = (Dimmention)v;
                if ((destPrm.GvAnalysis.Iso_Din == Standard.DIN
                    || destPrm.GvAnalysis.Iso_Din == Standard.SBR) && vals != Dimmention.Disp)
                {
                    destPrm.GvAnalysis.Iso_Din = Standard.others;
                }
                else if (destPrm.GvAnalysis.Iso_Din == Standard.ISO && vals != Dimmention.Acc)
                {
                    result = destPrm.GvAnalysis.Dimensional;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.TimeAnalysisType)))
            {
                // Level is refused for a child whose dimension is not Acc.
                TimeAnalysisType vals = (TimeAnalysisType)v;
                if (destPrm.GvAnalysis.Dimensional != Dimmention.Acc && vals == TimeAnalysisType.Level)
                {
                    result = destPrm.GvAnalysis.TimeAnalysisType;
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.DispTimeFrequencyWeighting)))
            {
                // The allowed display weightings depend on the child's standard: DIN allows Z and
                // Flat, SBR allows Z and Hv, and ISO allows Z, Wb, Wd and Wm. Any other standard
                // accepts every value.
                DispFrequencyWeighting vals = (DispFrequencyWeighting)v;
                if (destPrm.GvAnalysis.Iso_Din == Standard.DIN)
                {
                    switch (vals)
                    {
                        case DispFrequencyWeighting.Z:
                        case DispFrequencyWeighting.Flat:
                            break;
                        default:
                            result = destPrm.GvAnalysis.DispTimeFrequencyWeighting;
                            break;
                    }
                }
                else if (destPrm.GvAnalysis.Iso_Din == Standard.SBR)
                {
                    switch (vals)
                    {
                        case DispFrequencyWeighting.Z:
                        case DispFrequencyWeighting.Hv:
                            break;
                        default:
                            result = destPrm.GvAnalysis.DispTimeFrequencyWeighting;
                            break;
                    }
                }
                else if (destPrm.GvAnalysis.Iso_Din == Standard.ISO)
                {
                    switch (vals)
                    {
                        case DispFrequencyWeighting.Z:
                        case DispFrequencyWeighting.Wb:
                        case DispFrequencyWeighting.Wd:
                        case DispFrequencyWeighting.Wm:
                            break;
                        default:
                            result = destPrm.GvAnalysis.DispTimeFrequencyWeighting;
                            break;
                    }
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.DispFreqFrequencyWeighting)))
            {
                DispFrequencyWeighting vals = (DispFrequencyWeighting)v;
                if (destPrm.GvAnalysis.Iso_Din == Standard.DIN)
                {
                    switch (vals)
                    {
                        case DispFrequencyWeighting.Z:
                        case DispFrequencyWeighting.Flat:
                            break;
                        default:
                            result = destPrm.GvAnalysis.DispFreqFrequencyWeighting;
                            break;
                    }
                }
                else if (destPrm.GvAnalysis.Iso_Din == Standard.SBR)
                {
                    switch (vals)
                    {
                        case DispFrequencyWeighting.Z:
                        case DispFrequencyWeighting.Hv:
                            break;
                        default:
                            result = destPrm.GvAnalysis.DispFreqFrequencyWeighting;
                            break;
                    }
                }
                else if (destPrm.GvAnalysis.Iso_Din == Standard.ISO)
                {
                    switch (vals)
                    {
                        case DispFrequencyWeighting.Z:
                        case DispFrequencyWeighting.Wb:
                        case DispFrequencyWeighting.Wd:
                        case DispFrequencyWeighting.Wm:
                            break;
                        default:
                            result = destPrm.GvAnalysis.DispFreqFrequencyWeighting;
                            break;
                    }
                }
            }
            else if (propertyName.Equals(Extensions.GetName(() => this.allSetting.Setting.View.GvAnalysis.Iso_Din)))
            {
                // The standard itself always passes through. With the all panel on Level, DIN and
                // SBR also set the child's display weighting, and every standard forces the
                // matching dimension.
                Standard vals = (Standard)v;
                if (vals == Standard.DIN && this.allSetting.Setting.View.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level)
                {
                    destPrm.GvAnalysis.DispTimeFrequencyWeighting = DispFrequencyWeighting.Flat;
                    destPrm.GvAnalysis.Dimensional = Dimmention.Disp;
                }
                else if (vals == Standard.SBR && this.allSetting.Setting.View.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level)
                {
                    destPrm.GvAnalysis.DispTimeFrequencyWeighting = DispFrequencyWeighting.Hv;
                    destPrm.GvAnalysis.Dimensional = Dimmention.Disp;
                }
                else if (vals == Standard.DIN || vals == Standard.SBR)
                {
                    destPrm.GvAnalysis.Dimensional = Dimmention.Disp;
                }
                else if (vals == Standard.ISO || vals == Standard.others)
                {
                    destPrm.GvAnalysis.Dimensional = Dimmention.Acc;
                }
            }
            return result;
        }

        /// <summary>
        /// All按钮按下后的处理
        /// </summary>
        private void allSetting_AllClick(object sender, EventArgs e)
        {
            // Checks every child, including those whose checkbox is disabled.
            foreach (var childItem in childList)
            {
                childItem.SetChecked(true);
            }
        }

        private void allSetting_ClearClick(object sender, EventArgs e)
        {
            // Unchecks every child.
            foreach (var childItem in childList)
            {
                childItem.SetChecked(false);
            }
        }

        /// <summary>
        /// 设定左侧Panel
        /// </summary>
        /// <param name="c"></param>
        protected void SetLeftPane(Control c)
        {
            // A margin of 3 is what FixPane uses when it positions and sizes the panel.
            c.Margin = new Padding(3);
            this.leftPanel.Controls.Add(c);
        }

        /// <summary>
        /// 添加右侧Panel
        /// </summary>
        /// <param name="c"></param>
        protected void AddRightPane(Control c)
        {
            // The flow pane lays out the children from left to right. Only the margin is set here,
            // and FixPane sets the height.
            c.Margin = new Padding(3);
            this.rightPanel.Controls.Add(c);
        }

        /// <summary>
        /// 重新调整左右Panel布局
        /// </summary>
        private void FixPane()
        {
            // Left controls are placed at their margin offset and stretched to fill the height.
            // Right controls only get their height. For example, a 518-high pane with margins of 3
            // gives 512.
            foreach (Control ctrl in this.leftPanel.Controls)
            {
                ctrl.Left = ctrl.Margin.Left;
                ctrl.Top = ctrl.Margin.Top;
                ctrl.Height = this.leftPanel.Height - ctrl.Margin.Top - ctrl.Margin.Bottom;
            }
            foreach (Control ctrl in this.rightPanel.Controls)
            {
                ctrl.Height = this.rightPanel.Height - ctrl.Margin.Top - ctrl.Margin.Bottom;
            }
        }

        /// <summary>
        /// Refits both panes each time the form is resized.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            this.FixPane();
        }

        /// <summary>
        /// Both Org and GvOrg handlers are removed from every child, whichever pair was added in
        /// OnLoad.
        /// </summary>
        private void BatchControl_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (var childItem in this.childList)
            {
                (childItem.Setting.Org as NotificationObject).PropertyChanged -= Org_PropertyChanged;
                (childItem.Setting.Org as NotificationObject).PropertyChanged -= GvOrg_PropertyChanged;
                (childItem.Setting.Org.Analysis as INotifyPropertyChanged).PropertyChanged -= Org_PropertyChanged;
                (childItem.Setting.Org.GvAnalysis as INotifyPropertyChanged).PropertyChanged -= GvOrg_PropertyChanged;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container. The panels are child controls and are disposed
            // through base.Dispose.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a two-column table. The first column is sized to leftPanel's content, and the
        /// second takes the remaining width with rightPanel, a scrolling flow pane that does not
        /// wrap.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.rightPanel = new FlowLayoutPanel();
            this.leftPanel = new Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.rightPanel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.leftPanel, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(760, 518);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // rightPanel
            // 
            this.rightPanel.AutoScroll = true;
            this.rightPanel.BackColor = System.Drawing.SystemColors.Control;
            this.rightPanel.Dock = DockStyle.Fill;
            this.rightPanel.Location = new System.Drawing.Point(0, 0);
            this.rightPanel.Margin = new Padding(0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(760, 518);
            this.rightPanel.TabIndex = 0;
            this.rightPanel.WrapContents = false;
            // 
            // leftPanel
            // 
            this.leftPanel.AutoSize = true;
            this.leftPanel.BackColor = System.Drawing.SystemColors.Control;
            this.leftPanel.Dock = DockStyle.Fill;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Margin = new Padding(0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(1, 518);
            this.leftPanel.TabIndex = 1;
            // 
            // BatchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 518);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BatchControl";
            this.FormClosed += new FormClosedEventHandler(this.BatchControl_FormClosed);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
