using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Venus.Views;
using VenusGraphController.UserControllers.Batch;
using VenusGraphController.UserControllers.Settings;
using Xunit;

namespace Venus.Tests
{
    /// <summary>Settings > Analysis Settings > Other... (the analysis range) and its Back, in the main window.</summary>
    public partial class OpenAndCloseTests
    {
        // A click takes the focus to the button first.
        static void Click(Button button)
        {
            button.Focus();
            button.PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void BackFromTheAnalysisRangeLeavesTheAnalysisSettingsHeaderInFront()
        {
            OnUi(main =>
            {
                CloseAll(main);
                Open(main, TestWav.Tone(1000, 0.5, seconds: 5, channels: 2));
                typeof(VenusMain).GetMethod("menuAnalysisSettings_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
                var settingsHead = main.Controls.OfType<BatchHead>().Single();
                // The range screen's monitors are drawn once their levels are calculated.
                RunAndWait(main, () => Click((Button)main.Controls.Find("btnBatchOther", true).Single()),
                    () => main.Controls.OfType<AnalyzeRangeControl>().Single().Controls.Find("tChart1", true).Cast<TChart>().All(c => c.Series.Cast<Series>().Any(s => s.Count > 0)));
                Click(Field<Button>(main.Controls.OfType<BatchHead>().Single(h => h != settingsHead), "btnEnd"));

                // Nothing shown over the header's place is in front of it.
                Assert.Empty(main.Controls.Cast<Control>().TakeWhile(c => c != settingsHead).Where(c => c.Visible && c.Bounds.IntersectsWith(settingsHead.Bounds)));

                Click(Field<Button>(settingsHead, "btnEnd"));
                Assert.Empty(main.Controls.OfType<BatchHead>());
            });
        }
    }
}
