using System.Windows.Forms;
using VenusCore.Gears.Parameters;
using VenusGraphController.UserControllers.Settings;
using Xunit;

namespace Venus.Tests.GraphController
{
    public class SettingPanelTests
    {
        [Fact]
        public void SettingsPanelTakesAnOpenedChannelWithItsAxisScale()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5));
            ch.Parameter.Axis.TimeAxisYScale = AxisScale.Manual;
            var panel = new SettingPanel();
            using (var form = new Form())
            {
                form.Controls.Add(panel);

                // As the main window hands the active channel to its settings panel.
                panel.SetParameter(new SettingManager(ch.Parameter));
                panel.ViewControls();

                Assert.Equal(AxisScale.Manual, panel.Setting.View.Axis.TimeAxisYScale);
            }
        }
    }
}
