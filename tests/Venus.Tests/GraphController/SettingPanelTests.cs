/*
 * Tests the settings panels with a tone channel handed over through a SettingManager. One test
 * checks that the axis scale reaches the panel's view. The other sets the app-wide decimal format,
 * picks a GV filter preset in a private combo box, and checks the HPF value. Descendants walks the
 * control tree to find the nested filter control.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VenusCommon;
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
            // Manual is set before the panel is built, so the assert shows the value came from
            // this channel.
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

        /// <summary>With commas marking decimals, the GV filter preset "4,5 Hz / 250 Hz" sets an HPF of 4.5 Hz.</summary>
        [Fact]
        public void AGvFilterPresetKeepsItsDecimalHpfWhenCommasMarkDecimals()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5));
            int decimalFormat = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal;
            // Core.Instance is shared by all tests, so the old value is saved here and restored in
            // finally.
            Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal = 1;
            var panel = new GvAnalyzeSetting();
            try
            {
                using (var form = new Form())
                {
                    form.Controls.Add(panel);
                    panel.SetParameter(new SettingManager(ch.Parameter));
                    var filter = Descendants(panel).OfType<GvAnalyzeFilterSetting>().Single();
                    // The preset list is a private field, so it is reached by reflection.
                    var presets = (ComboBox)typeof(GvAnalyzeFilterSetting).GetField("comboBox4", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(filter);

                    // Setting SelectedValue raises the combo box's selection handling, which
                    // writes the preset's HPF into the view.
                    presets.SelectedValue = (int)HPF_LPF_Pulldown.HPF4_5LPF250;

                    Assert.Equal(4.5, panel.Setting.View.GvAnalysis.HPF);
                }
            }
            finally
            {
                // The decimal format is restored even if an assert fails, so later tests see the
                // original format.
                Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal = decimalFormat;
            }
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
        {
            // Returns every control below c in depth-first order, with each parent listed before
            // its own children.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
        }
    }
}
