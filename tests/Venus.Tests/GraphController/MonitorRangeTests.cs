using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Steema.TeeChart;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.Gears.Contexts;
using VenusGraphController.UserControllers;
using Xunit;

namespace Venus.Tests.GraphController
{
    public class MonitorRangeTests
    {
        // A monitor of a 4 s tone in analysis mode, as the range screen shows it (or in the given mode), and its chart.
        static MonitorControl Monitor(out TChart chart, CommonConst.MONITOR_GRAPH_MODE mode = CommonConst.MONITOR_GRAPH_MODE.MODE_ANALYSIS)
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5, seconds: 4));
            // The range the channels have in common, as the range screen sets it for its channels.
            ch.Parameter.MonitorIntersectionRange = VenusSynchro.Instance.GetIRangeFromTicks(ch.Parameter.BaseTime, ch.Parameter.MonitorDisplayRange.Start, ch.Parameter.MonitorDisplayRange.End);
            var monitor = new MonitorControl { Size = new Size(800, 300) };
            monitor.SettingData(mode, ch);
            DataContextController.ReadAndCalcMonitorSync(ch);
            monitor.MakeLine();
            chart = (TChart)typeof(MonitorControl).GetField("tChart1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(monitor);
            return monitor;
        }

        // Drags the mouse over the chart from x1 to x2, as the user selects a range.
        static void Drag(TChart chart, int x1, int x2)
        {
            Action<string, int, MouseButtons> raise = (name, x, button) =>
                typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(chart, new object[] { new MouseEventArgs(button, 1, x, chart.Height / 2, 0) });
            raise("OnMouseDown", x1, MouseButtons.Left);
            raise("OnMouseMove", x2, MouseButtons.Left);
            raise("OnMouseUp", x2, MouseButtons.Left);
        }

        [Fact]
        public void DraggingOverTheMonitorReportsTheSelectedStartAndEnd()
        {
            TChart chart;
            var monitor = Monitor(out chart);
            long start = -1, end = -1;
            monitor.ChangeSelectRange += (s, e) => { start = e.Start; end = e.End; };

            Drag(chart, 300, 500);

            Assert.Equal((long)Math.Floor(chart.Axes.Bottom.CalcPosPoint(300)), start);
            Assert.Equal((long)Math.Floor(chart.Axes.Bottom.CalcPosPoint(500)), end);
        }

        [Fact]
        public void DraggingLeftwardsStillReportsStartBeforeEnd()
        {
            TChart chart;
            var monitor = Monitor(out chart);
            long start = -1, end = -1;
            monitor.ChangeSelectRange += (s, e) => { start = e.Start; end = e.End; };

            Drag(chart, 500, 300);

            Assert.Equal((long)Math.Floor(chart.Axes.Bottom.CalcPosPoint(300)), start);
            Assert.Equal((long)Math.Floor(chart.Axes.Bottom.CalcPosPoint(500)), end);
        }

        [Fact]
        public void TypedStartAndEndEnableUpdateWhichMovesTheAnalysisRange()
        {
            // The main window's monitor strip.
            TChart chart;
            var monitor = Monitor(out chart, CommonConst.MONITOR_GRAPH_MODE.MODE_MAIN);
            var ch = monitor.ChContext;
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
