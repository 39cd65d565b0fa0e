using System.Drawing;
using System.Windows.Forms;
using VenusCommon.Enum;
using VenusCore.Gears.Parameters;
using VenusGraphController.Controllers;
using VenusGraphController.UserControllers.Batch;
using VenusGraphController.UserControllers.Settings;
using Xunit;

namespace Venus.Tests.GraphController
{
    /// <summary>
    /// The batch setting panels of Analysis Settings and the wizard: the GV filter lists select the
    /// stored rows, and a locked panel still shows its controls through the input cover.
    /// </summary>
    public class BatchSettingPanelTests
    {
        [Fact]
        public void TheAnalysisPanelSelectsTheStoredGvFilterPreset()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5));
            ch.Parameter.GvAnalysis.HPF_LPF_Pulldown = HPF_LPF_Pulldown.HPF1LPF80;

            // As BatchControl fills its left panel before putting it on the form.
            var panel = new BatchAllPanel(name => name == "GvAnalyzeSetting" ? (SettingBase)new GvAnalyzeSetting() : new AnalyzeSetting(),
                BatchMode.Analysis, typeof(AnalyzeSetting));
            var manager = new SettingManager(ch.Parameter);
            manager.View.GvAnalysis.IsAllMode = true;
            panel.SetParameter(manager);
            panel.ViewControls();

            var preset = (ComboBox)panel.Controls.Find("comboBox4", true)[0];
            Assert.Equal((int)HPF_LPF_Pulldown.HPF1LPF80, preset.SelectedValue);
        }

        [Fact]
        public void TheInputCoverShowsTheControlsInsideAGroupBehindIt()
        {
            using (var form = new Form { Width = 300, Height = 200 })
            {
                var group = new GroupBox { Left = 10, Top = 10, Width = 200, Height = 100 };
                group.Controls.Add(new TextBox { Left = 20, Top = 30, Width = 100, BackColor = Color.Red });
                var cover = new OpacityAndTransparencyLabel();
                form.Controls.Add(group);
                form.Controls.Add(cover);
                // As a locked setting panel puts its cover on.
                cover.Opacity = 0;
                cover.AllowTransparency = true;
                cover.BringToFront();
                cover.Visible = true;
                form.Show();

                using (var bmp = new Bitmap(cover.Width, cover.Height))
                {
                    cover.DrawToBitmap(bmp, new Rectangle(0, 0, cover.Width, cover.Height));
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(10 + 20 + 50, 10 + 30 + 8).ToArgb());
                }
            }
        }
    }
}
