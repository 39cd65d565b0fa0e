using System.Drawing;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.Gears.Contexts;
using VenusGraphController.UserControllers;
using Xunit;

namespace Venus.Tests.GraphController
{
    public class TypedRangeTests
    {
        [Fact]
        public void TypedStartAndEndEnableUpdateWhichMovesTheAnalysisRange()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5, seconds: 4));
            ch.Parameter.MonitorIntersectionRange = VenusSynchro.Instance.GetIRangeFromTicks(ch.Parameter.BaseTime, ch.Parameter.MonitorDisplayRange.Start, ch.Parameter.MonitorDisplayRange.End);
            // The main window's monitor strip.
            var monitor = new MonitorControl { Size = new Size(800, 300) };
            monitor.SettingData(CommonConst.MONITOR_GRAPH_MODE.MODE_MAIN, ch);
            DataContextController.ReadAndCalcMonitorSync(ch);
            monitor.MakeLine();
            using (var form = new Form())
            {
                form.Controls.Add(monitor);
                form.Show();
                var update = (Button)monitor.Controls.Find("btnUpdate", true)[0];

                monitor.Controls.Find("mdtxtStart", true)[0].Text = "  0d 00:00:01.000 ";
                monitor.Controls.Find("mdtxtEnd", true)[0].Text = "  0d 00:00:03.000 ";
                // Leaving the fields validates them.
                monitor.ValidateChildren();
                Assert.True(update.Enabled);

                // The main window follows the range the monitor reports.
                long start = -1, end = -1;
                monitor.ChangeSelectRange += (s, e) => { start = e.Start; end = e.End; };
                update.PerformClick();
                Application.DoEvents();
                Assert.Equal(10000000, start);
                Assert.Equal(30000000, end);
                Assert.Equal(10000000, ch.Parameter.MonitorSelectRange.Start);
                Assert.Equal(30000000, ch.Parameter.MonitorSelectRange.End);
            }
        }
    }
}
