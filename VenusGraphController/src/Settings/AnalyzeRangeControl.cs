/*
 * Borderless, embeddable form that on load adds a monitor graph for each loaded channel of the
 * project, with sync turned off. Picking a range in any graph sets a flag, and UpdateRange copies
 * that flag into IsUpdate.
 */
using System;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Project;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// 解析範囲の選択画面。読み込んだチャンネル毎のモニタで解析範囲(一時範囲)を選ばせる。
    /// UpdateRange で選んだ範囲を確定する。
    /// </summary>
    public class AnalyzeRangeControl : Form
    {
        private readonly Project prj;
        private readonly Panel mainPanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
        /// <summary>
        /// Set by any graph's range change and never cleared, so one pick anywhere is enough.
        /// </summary>
        private bool isPicked;

        /// <summary>選んだ範囲を確定したか</summary>
        public bool IsUpdate { get; private set; }

        public AnalyzeRangeControl(Project prj)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopLevel = false;
            this.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.prj = prj;
            this.Controls.Add(mainPanel);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.TopLevel)
            {
                this.BringToFront();
            }
            foreach (var item in prj.ChContexts)
            {
                // Channels that are not loaded get no graph.
                if (!item.IsLoaded) continue;
                var ch = item;
                // Top-docked controls dock from the last added back, so later channels appear
                // above earlier ones.
                var graph = new TileMainGraph { Dock = DockStyle.Top, Height = 150 };
                graph.SettingGraphTypeControl(VenusInfo.GraphTypeKey.MonitorControl, false);
                var g = (MonitorControl)graph.GraphControl;
                // Sync is disabled so picking a range here does not move the other graphs.
                g.IsDisableSync = true;
                g.SettingData(CommonConst.MONITOR_GRAPH_MODE.MODE_ANALYSIS, ch);
                g.ChangeSelectRange += (s, a) => isPicked = true;
                // Reads and calculates the monitor data with the channel's parameters; the
                // callback then builds this graph's data from it.
                DataContextController.ReadAndCalcMonitor(ch, ch.Parameter.ToCalcParameter(ch.Project), isCancel => graph.MakeGraphData(true, ch));
                mainPanel.Controls.Add(graph);
            }
        }

        /// <summary>
        /// 範囲を選んでいれば確定する(選んだ一時範囲と平均化回数が残る)
        /// </summary>
        public void UpdateRange()
        {
            // Only records whether a range was picked; the range itself is already held by the
            // monitors.
            IsUpdate = isPicked;
        }
    }
}
