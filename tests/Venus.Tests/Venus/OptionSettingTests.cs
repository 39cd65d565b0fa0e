using System;
using System.Windows.Forms;
using Venus.Views;
using VenusCommon;
using Xunit;

namespace Venus.Tests
{
    /// <summary>
    /// Settings > Option opens the setting dialog on its option page; a changed option is kept after
    /// Register, and the saved settings are read again at the next start.
    /// </summary>
    public class OptionSettingTests
    {
        [Fact]
        public void AnOptionTickedInTheDialogIsKeptAfterRegister()
        {
            TestApp.Start();
            var option = Core.Instance.Project.AppSetting.OptionParameter;
            var before = option.IsOutputTshortWhenTlong;
            try
            {
                using (var dialog = new SettingDialog(null) { StartMode = SettingDialog.SelectMode.Option })
                {
                    dialog.Show();
                    var box = (CheckBox)dialog.Controls.Find("isLimitedTShortWhenTLong", true)[0];
                    box.Checked = !box.Checked;
                    ((Button)dialog.Controls.Find("btnSettingRegist", true)[0]).PerformClick();
                }

                Assert.Equal(!before, option.IsOutputTshortWhenTlong);
            }
            finally
            {
                option.IsOutputTshortWhenTlong = before;
            }
        }

        [Fact]
        public void SavedSettingsAreReadAtTheNextStart()
        {
            TestApp.Start();
            var option = Core.Instance.Project.AppSetting.OptionParameter;
            var before = option.IsOutputTshortWhenTlong;
            try
            {
                option.IsOutputTshortWhenTlong = !before;
                Core.Instance.Project.SaveAppSetting();

                // A new core, as the program makes at its start.
                using (var next = (Core)Activator.CreateInstance(typeof(Core), true))
                {
                    Assert.Equal(!before, next.Project.AppSetting.OptionParameter.IsOutputTshortWhenTlong);
                }
            }
            finally
            {
                option.IsOutputTshortWhenTlong = before;
                Core.Instance.Project.SaveAppSetting();
            }
        }
    }
}
