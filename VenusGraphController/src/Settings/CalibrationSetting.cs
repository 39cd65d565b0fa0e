/*
 * Stacks a sensitivity panel, a signal panel and a property grid in one area and shows only one of
 * them. The grid shows when the details toggle is checked; otherwise the calibration type chooses
 * the signal or the sensitivity panel. Range requests from the signal panel are raised again with
 * this control as the sender, and the sensitivity panel's read request goes to
 * ReadCalibrationValues. CanPreSetting and CanSetting judge readiness only from the stored
 * calibration values.
 */
using System;
using System.Windows.Forms;
using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Parameters;
using VenusGraphController.UserControllers.Settings.UpdateModel;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// 校正設定パネル。校正種別に応じて感度校正パネルか信号校正パネルを表示し、
    /// 詳細表示では校正パラメータをすべて一覧で編集できる。
    /// </summary>
    public class CalibrationSetting : SettingBase
    {
        private readonly CheckBox chkDetails = new CheckBox { Name = "chkDetails", Dock = DockStyle.Top, Appearance = Appearance.Button, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private readonly CalibrationSensitivitySetting sensitivity = new CalibrationSensitivitySetting { Dock = DockStyle.Fill };
        private readonly CalibrationSignalSetting signal = new CalibrationSignalSetting { Dock = DockStyle.Fill };
        private readonly PropertyGrid details = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, Visible = false };

        public event EventHandler<RangeSelectEventArgs> CalibrationRangeRequest;

        public CalibrationSetting()
        {
            // Docking is laid out starting from the last control added. chkDetails, added last,
            // therefore takes the top strip, and the Fill controls share the rest.
            Controls.Add(details);
            Controls.Add(signal);
            Controls.Add(sensitivity);
            Controls.Add(chkDetails);
            // Every change to the check box goes through SwitchView, including changes made
            // through the IsViewDetails setter.
            chkDetails.CheckedChanged += (s, e) => SwitchView(chkDetails.Checked);
            signal.CalibrationRangeRequest += (s, e) => { if (CalibrationRangeRequest != null) CalibrationRangeRequest(this, e); };
            // Lets the signal panel reset the calibration through this class's SetDefaultValue.
            signal.SetDefaultValue = SetDefaultValue;
            sensitivity.ReadCalibrationValuesClick += ReadCalibrationValues;
        }

        private bool IsSignal
        {
            get { return Setting.View.Calibration.CalibrationType == CalibrationType.Signal; }
        }

        /// <summary>詳細表示中か</summary>
        public bool IsViewDetails
        {
            get { return chkDetails.Checked; }
            set { chkDetails.Checked = value; }
        }

        public override bool IsCanReadCalibrateValues
        {
            get { return sensitivity.IsCanReadCalibrateValues; }
            set { sensitivity.IsCanReadCalibrateValues = value; }
        }

        /// <summary>校正を実行できるか: 信号校正は範囲か測定値、感度校正は感度が必要</summary>
        public override bool CanPreSetting
        {
            get
            {
                if (Setting == null) return false;
                var cal = Setting.View.Calibration;
                // For sensitivity calibration, a SensitivityValue of NaN or 0 gives false. For
                // signal calibration, a range or either measured value is enough.
                return IsSignal ? !IsDefaultSetting : !double.IsNaN(cal.SensitivityValue) && cal.SensitivityValue != 0;
            }
        }

        public override bool CanSetting
        {
            get { return CanPreSetting && !string.IsNullOrEmpty(Setting.View.Calibration.Unit); }
        }

        /// <summary>まだ測定も範囲選択もしていない初期状態か</summary>
        public bool IsDefaultSetting
        {
            get
            {
                var cal = Setting.View.Calibration;
                // Only the state with all three values unset counts as default; any one of them
                // set makes this false.
                return cal.Range == null && double.IsNaN(cal.AValueAve) && double.IsNaN(cal.AValueRms);
            }
        }

        /// <summary>測定結果と範囲を消して初期状態に戻す</summary>
        public void SetDefaultValue()
        {
            var cal = Setting.View.Calibration;
            cal.Range = null;
            cal.AValueAve = double.NaN;
            cal.AValueRms = double.NaN;
            // CalibrationValue is cleared as well, so a result worked out from the old range does
            // not stay behind.
            cal.CalibrationValue = double.NaN;
        }

        /// <summary>ファイルに記録された校正値をパネルに読み込む</summary>
        public void DoReadCalibrationValues()
        {
            // Copies the values recorded in Setting.Org into the sensitivity panel through an
            // updater, then redraws whichever view is showing.
            new CalibrationSensitivitySettingUpdater(new CalibrationValuesCalculator()).RefValueToPanel(sensitivity, xml, Setting.Org);
            ViewControls();
        }

        public void SwitchView(bool isDetails)
        {
            // Setting Checked raises CheckedChanged, which calls SwitchView again with matching
            // states and does the work there. Returning here keeps the work from running twice.
            if (chkDetails.Checked != isDetails)
            {
                chkDetails.Checked = isDetails;
                return;
            }
            // Setting is null before SetParameter, and then only OnChangeViewMode runs.
            if (Setting != null) ViewControls();
            OnChangeViewMode(isDetails);
        }

        protected override void UpdateParam()
        {
            sensitivity.SetParameter(Setting);
            signal.SetParameter(Setting);
            // The grid edits the calibration object directly, so its edits need no copying back.
            details.SelectedObject = Setting.View.Calibration;
        }

        public override void ViewControls()
        {
            details.Visible = IsViewDetails;
            signal.Visible = !IsViewDetails && IsSignal;
            sensitivity.Visible = !IsViewDetails && !IsSignal;
            // Only the view that is showing is refreshed.
            if (IsViewDetails) details.Refresh();
            else if (IsSignal) signal.ViewControls();
            else sensitivity.ViewControls();
        }

        protected override void PropertyChanged(string name)
        {
            // Only a change of calibration type switches the panel; other properties are left to
            // the child panels.
            if (name == Extensions.GetName(() => Setting.View.Calibration.CalibrationType)) ViewControls();
        }

        protected override void SetLang(XMLFileRead xml)
        {
            chkDetails.Text = xml.GetXMLString("btnDetail", true);
        }
    }
}
