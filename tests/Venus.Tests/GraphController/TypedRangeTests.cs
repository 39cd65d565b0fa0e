using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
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

        [Fact]
        public void HoveringARangeFieldLeavesTheProgramRunning()
        {
            using (var form = new Form())
            {
                var box = new DateTimeTextBox { BaseTime = new DateTime(2026, 1, 1) };
                box.Value = box.BaseTime.AddSeconds(1);
                form.Controls.Add(box);
                form.Show();
                // Mono shows tips on the active window only, and this one has no window manager to activate it.
                ((ToolTip)typeof(DateTimeTextBox).GetField("toolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).ShowAlways = true;
                typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                // The tip comes up on the next tick of its timer; an exception there ends the program.
                var watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 300) Application.DoEvents();
            }
        }
    }
}
