/*
 * Wraps one channel's settings control with a check box above it that marks the channel as a batch
 * target. Check changes are re-raised as CheckedChanged; a disabled box can't be checked through
 * SetChecked and is cleared when disabled. The capability properties and UpdateParam delegate to
 * the wrapped control, and ViewControls labels the box with the channel's name.
 */
using System;
using System.Windows.Forms;
using VenusCommon.Enum;
using VenusGraphController.UserControllers.Settings;

namespace VenusGraphController.UserControllers.Batch
{
    /// <summary>
    /// 一括設定の右側に並ぶチャンネル毎の設定パネル。チェックしたチャンネルに一括設定を反映する。
    /// </summary>
    public class BatchChildPanel : SettingBase
    {
        public SettingBase settingCtrl;
        private readonly CheckBox chkTarget = new CheckBox { Dock = DockStyle.Top, AutoEllipsis = true };

        public event Action CheckedChanged;

        public BatchChildPanel(SettingBase settingCtrl, BatchMode batchMode)
        {
            this.settingCtrl = settingCtrl;
            settingCtrl.Dock = DockStyle.Fill;
            // The Fill control is added before the Top-docked check box so the box takes the top
            // strip and the settings fill the rest.
            Controls.Add(settingCtrl);
            Controls.Add(chkTarget);
            chkTarget.CheckedChanged += (s, e) => { if (CheckedChanged != null) CheckedChanged(); };
        }

        public bool GetChecked()
        {
            return chkTarget.Checked;
        }

        public void SetChecked(bool check)
        {
            // A request to check a disabled box leaves it unchecked, so only enabled channels can
            // become targets.
            chkTarget.Checked = check && chkTarget.Enabled;
        }

        /// <summary>チェックできなくするときはチェックも外す</summary>
        public void SetCheckBoxEnabled(bool enabled)
        {
            chkTarget.Enabled = enabled;
            if (!enabled) chkTarget.Checked = false;
        }

        public bool GetCheckBoxEnabled
        {
            get { return chkTarget.Enabled; }
        }

        /// <summary>一括設定で選んだ種類(解析か否か)と同じ種類の設定だけを表示する</summary>
        public void ChangeAnalysisMode(bool isAnalysis)
        {
            // An AnalyzeSetting is shown only when isAnalysis is true; any other settings control
            // only when it is false.
            settingCtrl.Visible = (settingCtrl is AnalyzeSetting) == isAnalysis;
        }

        public override bool CanPreSetting
        {
            get { return settingCtrl.CanPreSetting; }
        }

        public override bool CanSetting
        {
            get { return settingCtrl.CanSetting; }
        }

        public override bool IsCanReadCalibrateValues
        {
            get { return settingCtrl.IsCanReadCalibrateValues; }
            set { settingCtrl.IsCanReadCalibrateValues = value; }
        }

        protected override void UpdateParam()
        {
            settingCtrl.SetParameter(Setting);
        }

        public override void ViewControls()
        {
            // The check box caption is the channel name from Setting.Org.
            chkTarget.Text = Setting.Org.Name;
            settingCtrl.ViewControls();
        }
    }
}
