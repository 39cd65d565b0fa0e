/*
 * Opens a tone channel, shows a CalibrationSetting panel on a form, runs its read-calibration
 * action, and checks the resulting sensitivity unit.
 */
using System.Windows.Forms;
using VenusGraphController.UserControllers.Settings;
using Xunit;

namespace Venus.Tests.GraphController
{
    public class CalibrationUnitTextTests
    {
        /// <summary>Read Calibration Values gives the sensitivity unit as volts per the calibrated unit.</summary>
        [Fact]
        public void ReadCalibrationValuesGivesTheSensitivityUnitInVoltsPerUnit()
        {
            // A 1 kHz tone file gives the channel parameters that the panel edits.
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5));
            var panel = new CalibrationSetting();
            using (var form = new Form())
            {
                form.Controls.Add(panel);
                // The panel works on a SettingManager copy of the channel parameters, and the
                // result is read from Setting.View.
                panel.SetParameter(new SettingManager(ch.Parameter));

                panel.DoReadCalibrationValues();

                var cal = panel.Setting.View.Calibration;
                // The unit is built from whatever Unit the calibration holds, so the test does not
                // depend on its value.
                Assert.Equal("V/" + cal.Unit, cal.SensitivityUnit);
            }
        }
    }
}
