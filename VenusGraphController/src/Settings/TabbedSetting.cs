/*
 * Base for panels that edit one settings object in a PropertyGrid set under Time and Frequency
 * tabs. A subclass supplies EditedObject; UpdateParam binds it to the grid and ViewControls
 * refreshes it. A tab change reports through OnChangeTab whether the time tab is now selected, and
 * the details view switches the grid's help area.
 */
using System.Windows.Forms;
using VenusCore.FileReader;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// 時間/周波数のタブを持つ設定パネルの共通部分。設定値は一覧(PropertyGrid)で編集する。
    /// </summary>
    public abstract class TabbedSetting : SettingBase
    {
        protected readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
        protected readonly TabPage tabTime = new TabPage { Name = "tabTime" };
        protected readonly TabPage tabFreq = new TabPage { Name = "tabFreq" };
        protected readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

        protected TabbedSetting()
        {
            tabControl.TabPages.Add(tabTime);
            tabControl.TabPages.Add(tabFreq);
            // The grid starts on the frequency tab; subclasses may move it.
            tabFreq.Controls.Add(grid);
            Controls.Add(tabControl);
            // This also fires when SetAnalyzeTab changes the tab in code.
            tabControl.SelectedIndexChanged += (s, e) => OnChangeTab(tabControl.SelectedTab == tabTime);
        }

        /// <summary>一覧で編集する設定</summary>
        protected abstract object EditedObject { get; }

        public virtual bool EnableControl
        {
            get { return grid.Enabled; }
            set { grid.Enabled = value; }
        }

        /// <summary>フルバージョンでだけ編集できる</summary>
        public void ChangeMode(bool isFullVer)
        {
            // Goes through the virtual EnableControl, so an override such as GvAnalyzeSetting's
            // also updates its extra controls.
            EnableControl = isFullVer;
        }

        public void SetAnalyzeTab(bool isTime)
        {
            tabControl.SelectedTab = isTime ? tabTime : tabFreq;
        }

        /// <summary>詳細表示では各項目の説明も表示する</summary>
        public void SwitchView(bool isDetails)
        {
            grid.HelpVisible = isDetails;
            OnChangeViewMode(isDetails);
        }

        protected override void UpdateParam()
        {
            // Binding shows the object's values as they are now; changes made to it elsewhere need
            // ViewControls to show up.
            grid.SelectedObject = EditedObject;
        }

        public override void ViewControls()
        {
            grid.Refresh();
        }

        protected override void SetLang(XMLFileRead xml)
        {
            tabTime.Text = xml.GetXMLString(tabTime.Name, true);
            tabFreq.Text = xml.GetXMLString(tabFreq.Name, true);
        }
    }
}
