/*
 * Builds the left-hand batch panel. In analysis mode the callback is asked for two settings
 * controls by name, otherwise once with a null name; each control gets its own tab, and the tab
 * whose control type equals settingType is selected. The control on the selected tab becomes
 * settingCtrl. Button clicks and tab changes are re-raised as this panel's events. UpdateParam and
 * ViewControls fan out to every control in DicSettingCtrl, and SetLang labels tabs and buttons
 * from the XML by their control names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VenusCommon.Enum;
using VenusCore.FileReader;
using VenusGraphController.UserControllers.Settings;

namespace VenusGraphController.UserControllers.Batch
{
    /// <summary>
    /// 一括設定の左側のパネル。全チャンネル共通の設定と、全選択/全解除/設定/その他のボタンを持つ。
    /// 演算の一括設定では通常解析とギア比解析をタブで切り替える(各タブの先頭コントロールが設定パネル)。
    /// </summary>
    public class BatchAllPanel : SettingBase
    {
        public SettingBase settingCtrl;
        private readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
        private readonly Button btnAll = new Button { Name = "btnBatchAll", AutoSize = true };
        private readonly Button btnClear = new Button { Name = "btnBatchClear", AutoSize = true };
        private readonly Button btnSetting = new Button { Name = "btnBatchSetting", AutoSize = true };
        private readonly Button btnOther = new Button { Name = "btnBatchOther", AutoSize = true };

        /// <summary>
        /// Keyed by the runtime type of each settings control; a second control of the same type
        /// would replace the first here while both would still get a tab.
        /// </summary>
        public Dictionary<Type, SettingBase> DicSettingCtrl { get; private set; }

        public event EventHandler AllClick;
        public event EventHandler ClearClick;
        public event EventHandler SettingClick;
        public event EventHandler OtherClick;
        public event EventHandler TabSelectedChanged;

        public BatchAllPanel(BatchControl.GetSettingCallBack getSetting, BatchMode batchMode, Type settingType)
        {
            DicSettingCtrl = new Dictionary<Type, SettingBase>();
            // Analysis mode asks for "AnalyzeSetting" and "GvAnalyzeSetting" (two tabs); every
            // other mode calls the callback once with null, giving a single tab.
            var names = batchMode == BatchMode.Analysis ? new[] { "AnalyzeSetting", "GvAnalyzeSetting" } : new string[] { null };
            foreach (var name in names)
            {
                var ctrl = getSetting(name);
                ctrl.Dock = DockStyle.Fill;
                DicSettingCtrl[ctrl.GetType()] = ctrl;
                var page = new TabPage { Name = ctrl.GetType().Name };
                page.Controls.Add(ctrl);
                tabControl.TabPages.Add(page);
                // Selects the tab whose control has exactly the requested type.
                if (ctrl.GetType() == settingType) tabControl.SelectedTab = page;
            }
            // Relies on every page holding its settings control as its first and only control.
            settingCtrl = (SettingBase)tabControl.SelectedTab.Controls[0];

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { btnAll, btnClear, btnSetting, btnOther });
            // The Fill-docked tab control is added before the Bottom-docked button row, so the row
            // claims the bottom strip first and the tabs fill the rest.
            Controls.Add(tabControl);
            Controls.Add(buttons);

            btnAll.Click += (s, e) => { if (AllClick != null) AllClick(this, e); };
            btnClear.Click += (s, e) => { if (ClearClick != null) ClearClick(this, e); };
            btnSetting.Click += (s, e) => { if (SettingClick != null) SettingClick(this, e); };
            btnOther.Click += (s, e) => { if (OtherClick != null) OtherClick(this, e); };
            // Unlike the button events, the sender here is the tab control, not this panel.
            tabControl.SelectedIndexChanged += (s, e) => { if (TabSelectedChanged != null) TabSelectedChanged(tabControl, e); };
        }

        public TabControl GetTabControl()
        {
            return tabControl;
        }

        public bool EnabledSettingButton
        {
            get { return btnSetting.Enabled; }
            set { btnSetting.Enabled = value; }
        }

        public bool VisibleOtherButton
        {
            get { return btnOther.Visible; }
            set { btnOther.Visible = value; }
        }

        protected override void UpdateParam()
        {
            // Pushes the same Setting into every settings control, including those on tabs not
            // shown.
            foreach (var ctrl in DicSettingCtrl.Values) ctrl.SetParameter(Setting);
        }

        public override void ViewControls()
        {
            foreach (var ctrl in DicSettingCtrl.Values) ctrl.ViewControls();
        }

        protected override void SetLang(XMLFileRead xml)
        {
            // Page names are the settings controls' type names, so tab captions are looked up by
            // type name.
            foreach (TabPage page in tabControl.TabPages) page.Text = xml.GetXMLString(page.Name, true);
            foreach (var button in new[] { btnAll, btnClear, btnSetting, btnOther }) button.Text = xml.GetXMLString(button.Name, true);
        }
    }
}
