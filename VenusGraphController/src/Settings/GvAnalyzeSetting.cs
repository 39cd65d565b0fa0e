/*
 * Adds a filter panel, docked at the bottom, to the tabbed property-grid panel, and edits
 * Setting.View.GvAnalysis in the grid. The single grid moves to whichever tab is selected.
 * Parameter, view and enable changes are passed on to the filter panel too.
 */
using System.Windows.Forms;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// ギア比(GV)解析設定パネル。解析項目の一覧の下に帯域制限フィルタの設定を置く。
    /// </summary>
    public class GvAnalyzeSetting : TabbedSetting
    {
        private readonly GvAnalyzeFilterSetting filter = new GvAnalyzeFilterSetting { Dock = DockStyle.Bottom, Height = 220 };

        public GvAnalyzeSetting()
        {
            // The base class puts the grid on the frequency tab; this moves it to the time tab. A
            // control has one parent, so adding it to the new tab on each tab change moves it
            // there.
            tabTime.Controls.Add(grid);
            tabControl.SelectedIndexChanged += (s, e) => tabControl.SelectedTab.Controls.Add(grid);
            Controls.Add(filter);
        }

        protected override object EditedObject
        {
            get { return Setting.View.GvAnalysis; }
        }

        public override bool EnableControl
        {
            get { return base.EnableControl; }
            // 内側のパネルは SetParameter まで入力止めの覆いを持たないので、その時に状態を渡す
            set { base.EnableControl = value; if (Setting != null) filter.EnableControl = value; }
        }

        public override bool CanPreSetting
        {
            // Ready only when a monitor range with a non-zero length has been selected.
            get { return Setting != null && !Setting.View.MonitorSelectRange.IsZero; }
        }

        /// <summary>タブに入るたびにフィルタ設定を現在の値から作り直す</summary>
        public void InitOnEnter()
        {
            filter.InitializeControl();
        }

        protected override void UpdateParam()
        {
            base.UpdateParam();
            filter.SetParameter(Setting);
            // The filter takes the grid's enabled state after it has received its parameters.
            filter.EnableControl = base.EnableControl;
        }

        public override void ViewControls()
        {
            base.ViewControls();
            filter.ViewControls();
        }
    }
}
