/*
 * Base panel for setting screens: SetParameter binds a SettingManager, moves the change
 * subscriptions from any previous manager to it, then runs a fixed sequence of overridable hooks.
 * Subclasses register controls with SetModEvent, pairing each with a predicate. After any view
 * property change, each registered control is repainted red or normal from its predicate before
 * the subclass's PropertyChanged hook runs. IsCurrentDirty reads the same predicates. Containers
 * are told of view mode, tab and calibration read requests through the events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Parameters;
using VenusGraphController.Controllers;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// 測定情報、必須情報で使用するベースクラス
    /// </summary>
    public class SettingBase : UserControl
    {
        /// <summary>
        /// Stays null until SetParameter is first called, so GetLowerAxis and GetUpperAxis need
        /// that call before use.
        /// </summary>
        public SettingManager Setting { get; private set; }
        protected HaspInfo _HaspInfo;
        protected XMLFileRead xml;

        public delegate void ChangeViewModeEventHandler(bool mode);
        public event ChangeViewModeEventHandler ChangeViewMode;

        public event ChangeViewModeEventHandler ChangeTab;

        /// <summary>
        /// A predicate returning true marks its control as modified: View_PropertyChanged paints it
        /// red and IsCurrentDirty reports true.
        /// </summary>
        private Dictionary<Control, Func<bool>> modChangeList = new Dictionary<Control,Func<bool>>();

        public event Action ReadCalibrationValuesClick;

        public SettingBase()
        {
            this.Margin = new Padding(0);
            xml = new XMLFileRead();
            _HaspInfo = HaspInfo.Instance();
        }

        protected void SetModEvent(Control c, Func<bool> func)
        {
            // The indexer replaces an earlier predicate for the same control instead of throwing
            // as Add would.
            this.modChangeList[c] = func;
        }

        public void SetParameter(SettingManager man)
        {
            // Detaching from the old manager keeps a re-bound panel from also reacting to the
            // previous SettingManager's events.
            if (Setting != null)
            {
                Setting.AllViewPropertyChanged -= View_PropertyChanged;
                Setting.CalibrationViewPropertyChanged -= Calibration_PropertyChanged;
                Setting.AnalysisViewPropertyChanged -= Analysis_PropertyChanged;
                Setting.GvAnalysisViewPropertyChanged -= GvAnalysis_PropertyChanged;
                Setting.AxisViewPropertyChanged -= Axis_PropertyChanged;
            }

            Setting = man;

            Setting.AllViewPropertyChanged += View_PropertyChanged;
            Setting.CalibrationViewPropertyChanged += Calibration_PropertyChanged;
            Setting.AnalysisViewPropertyChanged += Analysis_PropertyChanged;
            Setting.GvAnalysisViewPropertyChanged += GvAnalysis_PropertyChanged;
            Setting.AxisViewPropertyChanged += Axis_PropertyChanged;

            // Hooks run in this fixed order: detach the subclass handlers, load values, initialise
            // controls, reattach the handlers, apply language text, then set enabled state.
            // Loading therefore happens while the subclass's handlers are detached.
            DelEvent();
            UpdateParam();
            InitControl();
            SetEvent();
            SetLang(xml);
            SetEnableControl();
        }

        protected virtual void SetEnableControl()
        {
            
        }

        protected virtual void Calibration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
        protected virtual void Analysis_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
        protected virtual void GvAnalysis_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
        protected virtual void Axis_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
        void View_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            foreach (var item in modChangeList)
            {
                // Every registered control is re-evaluated on each change, not only the one named
                // by the event.
                item.Key.ForeColor = item.Value() ? System.Drawing.Color.Red : System.Drawing.SystemColors.ControlText;
            }
            this.PropertyChanged(e.PropertyName);
        }

        protected virtual void PropertyChanged(string name)
        { 
        }

        protected virtual void SetEvent()
        { 
        }

        protected virtual void DelEvent()
        { 
        }

        protected virtual void InitControl()
        { 
        }

        protected virtual void UpdateParam()
        { 
        }

        protected virtual void SetLang(XMLFileRead xml)
        { 
        }

        /// <summary>
        /// タブの種類に応じて共通画面の表示・非表示を切り替える
        /// </summary>
        public virtual void ViewControls()
        {

        }
        /// <summary>
        /// 事前解析/本解析可能かどうか
        /// </summary>
        public virtual bool CanPreSetting
        {
            get { return true; }
        }
        /// <summary>
        /// 解析可能かどうか
        /// </summary>
        public virtual bool CanSetting
        {
            get { return true; }
        }

        /// <summary>
        /// Returns at the first predicate that returns true; with no registered controls it is
        /// false.
        /// </summary>
        public bool IsCurrentDirty
        {
            get
            {
                foreach (var item in modChangeList)
                {
                    if (item.Value())
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// 測定条件読込ボタンの有効状態 (行毎管理に移行後使用しない)
        /// </summary>
        public virtual bool IsCanReadCalibrateValues
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// True when the values differ, except that two NaNs count as equal, where plain == would
        /// call them different. DiffDouble(NaN, NaN) is false, and DiffDouble(1.0, NaN) is true.
        /// </summary>
        public bool DiffDouble(double val1, double val2)
        {
            if (double.IsNaN(val1) && double.IsNaN(val2))
            {
                return false;
            }

            return !(val1 == val2);
        }

        /// <summary>
        /// Reads the current view from Setting, so SetParameter must have been called.
        /// </summary>
        protected double GetLowerAxis(From from, bool isdB)
        {
            return Calibrator.GetLowerAxisLavel(Setting.View, from, isdB);
        }

        protected double GetUpperAxis(From from, bool isdB)
        {
            return Calibrator.GetUpperAxisLavel(Setting.View, from, isdB);
        }

        /// <summary>
        /// Raised only when a handler is attached.
        /// </summary>
        protected void OnChangeViewMode(bool isDetails)
        {
            if (ChangeViewMode != null)
                ChangeViewMode(isDetails);
        }

        protected void OnChangeTab(bool isTime)
        {
            if (ChangeTab != null)
                ChangeTab(isTime);
        }

        /// <summary>
        /// Hides base.DesignMode, which is true only for a control sited directly in a designer;
        /// walking the parents also counts a panel nested inside a control being designed.
        /// </summary>
        private bool DesignMode
        {
            get
            {
                bool inDesignMode = base.DesignMode;
                for (Control ctl = this.Parent; ctl != null; ctl = ctl.Parent)
                {
                    System.ComponentModel.ISite site = ctl.Site;
                    if (site != null)
                    {
                        inDesignMode |= site.DesignMode;
                    }
                }
                return inDesignMode;
            }
        }

        /// <summary>
        /// Subclasses may override this; the base only raises ReadCalibrationValuesClick when it
        /// has subscribers.
        /// </summary>
        protected virtual void ReadCalibrationValues() 
        {
            if (ReadCalibrationValuesClick != null)
                ReadCalibrationValuesClick();
        }
    }
}
