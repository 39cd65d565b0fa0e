/*
 * Edits Setting.View.Axis; the time tab holds a nested AxisTimeSetting that is given the same
 * Setting and enable state whenever this panel updates.
 */
using System.Windows.Forms;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// グラフ軸設定パネル。時間タブは時間グラフの Y 軸設定、周波数タブは軸設定の一覧。
    /// </summary>
    public class AxisSetting : TabbedSetting
    {
        private readonly AxisTimeSetting axisTime = new AxisTimeSetting { Dock = DockStyle.Fill };

        public AxisSetting()
        {
            tabTime.Controls.Add(axisTime);
        }

        protected override object EditedObject
        {
            get { return Setting.View.Axis; }
        }

        public override bool EnableControl
        {
            get { return base.EnableControl; }
            // 内側のパネルは SetParameter まで入力止めの覆いを持たないので、その時に状態を渡す
            set { base.EnableControl = value; if (Setting != null) axisTime.EnableControl = value; }
        }

        /// <summary>
        /// Order matters: the base update runs first, AllMode is set before the nested panel reads
        /// its parameters, and the enable state is applied after SetParameter, when the nested
        /// panel can accept it.
        /// </summary>
        protected override void UpdateParam()
        {
            base.UpdateParam();
            axisTime.AllMode = Setting.View.Axis.IsAllMode;
            axisTime.SetParameter(Setting);
            axisTime.EnableControl = base.EnableControl;
        }

        public override void ViewControls()
        {
            base.ViewControls();
            axisTime.ViewControls();
        }
    }
}
