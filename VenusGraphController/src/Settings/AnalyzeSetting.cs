/*
 * Edits Setting.View.Analysis through one shared grid that moves onto whichever tab is selected.
 * Pre-setting is possible only when a Setting exists and its monitor select range is not zero.
 */
namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// 解析設定パネル。解析はモニタで範囲を選んでいるときだけ実行できる。
    /// </summary>
    public class AnalyzeSetting : TabbedSetting
    {
        public AnalyzeSetting()
        {
            tabTime.Controls.Add(grid);
            // Adding a control to another container takes it out of the old one, so the one grid
            // follows the selected tab.
            tabControl.SelectedIndexChanged += (s, e) => tabControl.SelectedTab.Controls.Add(grid);
        }

        protected override object EditedObject
        {
            get { return Setting.View.Analysis; }
        }

        public override bool CanPreSetting
        {
            get { return Setting != null && !Setting.View.MonitorSelectRange.IsZero; }
        }
    }
}
