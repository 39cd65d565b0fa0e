using System.Windows.Forms;
using VenusGraphController.UserControllers.Settings;

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// テンプレートのグラフ軸設定パネル。
    /// </summary>
    public class TemplateAxis : UserControl
    {
        private readonly AxisSetting axisSetting1 = new AxisSetting { Dock = DockStyle.Fill };

        public TemplateAxis()
        {
            Controls.Add(axisSetting1);
        }
    }
}
