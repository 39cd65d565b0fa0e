/*
 * Embeds a borderless form inside another control, holding a one-column Infragistics tile panel
 * with a monitor graph for each loaded channel of a project, used to pick a calibration range. The
 * constructor builds the panel and pre-creates four blank tiles. On load, each loaded channel
 * claims a free tile and its data is read and calculated; only then is its graph drawn and its
 * selection event hooked. Temporary channels can be added the same way and are disposed when the
 * form closes. Activating a tile clears the other tiles' selections, and a new selection in any
 * graph is copied into the public file, channel and range properties before SelectionChanged is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;
using System.Linq;

namespace VenusGraphController.UserControllers.Settings
{
    public class CalibrationRangeControl : Form
    {
        private UltraTilePanel mainPanel;
        Project prj;
        private IContainer components;

        /// <summary>
        /// Filled by g_ChangeSelectRange from the graph whose selection last changed: its files'
        /// full paths, its channel number and its tick range.
        /// </summary>
        public string[] SelectFiles { get; set; }
        public int SelectCh { get; set; }
        public SelectRange SelectRange { get; set; }
        /// <summary>
        /// True only for a non-empty span: Start 100 and End 100 give 0 and count as not selected.
        /// </summary>
        public bool IsSelected { get { return SelectRange.End - SelectRange.Start > 0; } }
        public event EventHandler SelectionChanged;

        public CalibrationRangeControl(Project prj)
        {
            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.None;
            // TopLevel false is what allows the form to be added to another control's Controls
            // collection.
            this.TopLevel = false;
            this.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            this.prj = prj;
            this.mainPanel = new Infragistics.Win.Misc.UltraTilePanel()
            {
                BorderStyle = Infragistics.Win.UIElementBorderStyle.SolidAntiAliased,
                Dock = DockStyle.Fill,
                Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128))),
                LargeTileOrientation =  Infragistics.Win.Misc.TileOrientation.Horizontal,
                LargeTilePosition = Infragistics.Win.Misc.LargeTilePosition.Near,
                Location = new Point(0, 0),
                Margin = new System.Windows.Forms.Padding(0),
                MaximumColumns = 1,
                Name = "mainPanel",
                Size = new Size(200, 100)
            };
            this.Controls.Add(this.mainPanel);

            // The panel keeps at least one row per loaded channel.
            this.mainPanel.MinimumRows = prj.ChContexts.Count(x => x.IsLoaded);
            this.mainPanel.Resize += mainPanel_Resize;
            SetMinimumTileSize();
            // The panel starts empty, so this adds four blank, disabled tiles that GetTile later
            // hands out.
            var tileCountDif = 4 - mainPanel.Tiles.Count;
            if (0 < tileCountDif)
            {
                for (int i = 0; i < tileCountDif; i++)
                {
                    AddTile();
                }
            }
        }

        void mainPanel_Resize(object sender, EventArgs e)
        {
            if (mainPanel.Tiles.Count > 0) SetMinimumTileSize();
        }

        /// <summary>
        /// Keeps a single selection across tiles: when a tile becomes active, every other tile that
        /// has a channel in its Tag has its selection cleared, and blank spare tiles are skipped.
        /// </summary>
        void CalibrationRangeControl_ChangeActive(object sender, UltraTileEx.ChangeActiveEventArgs e)
        {
            foreach (UltraTileEx t in e.Tile.Owner.Tiles)
            {
                if (t.Tag != null && t != e.Tile)
                {
                    ((t.Control as TileMainGraph).GraphControl as MonitorControl).ClearSelection();
                }
            }
        }


        ChannelContext[] tempChannels;
        /// <summary>
        /// From here on the channels belong to this form, and OnClosed disposes them. Each
        /// channel's intersection range is derived from its display range's start and end ticks
        /// before any graph is built.
        /// </summary>
        public void AddTempChannels(ChannelContext[] channels)
        {
            this.tempChannels = channels;
            foreach (var t in tempChannels)
            {
                t.Parameter.MonitorIntersectionRange = VenusSynchro.Instance.GetIRangeFromTicks(t.Parameter.BaseTime, t.Parameter.MonitorDisplayRange.Start, t.Parameter.MonitorDisplayRange.End);
            }
            AddTempGraphs(tempChannels);
        }

        protected override void OnClosed(EventArgs e)
        {
            if (tempChannels != null)
            {
                foreach (var t in tempChannels)
                {
                    t.Dispose();
                }
            }
            base.OnClosed(e);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.TopLevel)
            {
                this.BringToFront();
            }
            AddChannels(prj.ChContexts);
        }

        /// <summary>
        /// Channels with IsLoaded false get no tile. The graph is drawn and the selection handler
        /// attached only inside the read callback, after the monitor data has been read and
        /// calculated.
        /// </summary>
        private void AddChannels(ChannelContext[] ctxt)
        {
            foreach (var t in ctxt)
            {
                var item = t;
                if (item.IsLoaded == false)
                    continue;
                var tile = GetTile();
                tile.Tag = item;
                tile.Enabled = true;
                tile.ChangeActive += CalibrationRangeControl_ChangeActive;

                var graph = tile.Control as TileMainGraph;
                var g = graph.GraphControl as MonitorControl;
                g.IsDisableSync = true;
                g.SettingData(CommonConst.MONITOR_GRAPH_MODE.MODE_CARIBLATION, item);

                Action MakeGraph = () =>
                {
                    graph.MakeGraphData(true, item);
                    g.ClearSelection();
                    g.ChangeSelectRange += g_ChangeSelectRange;
                };
                if (item.IsLoaded)
                {
                    var param = item.Parameter.ToCalcParameter(item.Project);
                    DataContextController.ReadAndCalcMonitor(item, param, (isCancel) =>
                    {
                        MakeGraph();
                    });
                }
            }
        }

        private void AddTempGraphs(ChannelContext[] ctxt)
        {
            // Tiles are claimed and tagged before the read starts, so GetTile cannot hand them to
            // another channel while the read runs.
            var tileList = new List<UltraTileEx>();
            foreach (var t in ctxt)
            {
                if (t.IsLoaded == false)
                    continue;
                var tile = GetTile();
                tile.Tag = t;
                tile.Enabled = true;
                tile.ChangeActive += CalibrationRangeControl_ChangeActive;
                tileList.Add(tile);
            }

            var act = new Action(() =>
            {
                foreach (var t in tileList)
                {
                    var item = (ChannelContext)t.Tag;
                    var graph = t.Control as TileMainGraph;
                    var g = graph.GraphControl as MonitorControl;
                    g.IsDisableSync = true;
                    g.SettingData(CommonConst.MONITOR_GRAPH_MODE.MODE_CARIBLATION, item);
                    graph.MakeGraphData(true, item);
                    g.ClearSelection();
                    g.ChangeSelectRange += g_ChangeSelectRange;
                }
            });

            // On completion one extra blank tile is appended. On cancel the claimed tiles are
            // removed from the panel; otherwise each gets its graph built and its selection
            // handler attached.
            Action<bool> MakeGraph = (isCancel) =>
            {
                AddTile();
                if (isCancel)
                {
                    foreach (var tile in tileList)
                    {
                        this.mainPanel.Tiles.Remove(tile);
                    }
                }
                else
                {
                    act();
                }
            };
            DataContextController.ReadAndCalc(ctxt, MakeGraph, ReadMask.ALL);
        }

        private UltraTileEx AddTile()
        {
            // New tiles are disabled and fixed in place; the channel code enables a tile when it
            // assigns a channel to it.
            var graph = new TileMainGraph();
            graph.SettingGraphTypeControl(VenusInfo.GraphTypeKey.MonitorControl, true);
            var tile = new UltraTileEx();
            tile.Control = graph;
            tile.IsSync = false;
            tile.AllowMoving = false;
            tile.Enabled = false;
            this.mainPanel.Tiles.Add(tile);
            return tile;
        }

        private UltraTileEx GetTile()
        {
            // The first tile with no channel in its Tag is reused, and a new tile is appended only
            // when all tiles are taken.
            var tiles = mainPanel.Tiles.Where(t => t.Tag == null).ToArray();
            if (tiles.Length == 0)
            {
                return AddTile();
            }
            else
            {
                return tiles[0] as UltraTileEx;
            }
        }

        void g_ChangeSelectRange(object sender, MonitorControl.ChangeSelectRangeEventArgs e)
        {
            // Finds the tile whose graph raised the event; no match throws, because this handler
            // is attached only to graphs inside this panel's tiles.
            var tile = mainPanel.Tiles.FirstOrDefault(x => ((x as UltraTileEx).Control as TileMainGraph).GraphControl as MonitorControl == sender);
            if (tile == null)
                throw new Exception();
            var ch = tile.Tag as ChannelContext;
            var g = (tile.Control as TileMainGraph).GraphControl as MonitorControl;
            Int64 Start = 0, End = 0;
            g.GetRange(ref Start, ref End);

            
            SelectFiles = ch.Parameter.Files.Select(x => x.FileInfo.FullName).ToArray();
            SelectCh = ch.Parameter.Ch;

            SelectRange = new SelectRange(Start, End);

            if (this.SelectionChanged != null)
                this.SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fits about four tiles into the panel height with a 12-pixel gap, keeps width fixed at
        /// 230 and height at least 120. A 600-pixel panel gives 600/4-12 = 138; a 400-pixel panel
        /// gives 88, which is raised to 120.
        /// </summary>
        private void SetMinimumTileSize()
        {
            var h = mainPanel.Height;

            const int INTERVAL = 12;
            var height = h / 4 - INTERVAL;
            if (height < 120)
            {
                height = 120;
            }
            var size = new Size(230, height);
            mainPanel.MinimumTileSize = size;
        }

        /// <summary>
        /// Disposes the component container only on explicit disposal, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only font-based scaling and a 404x324 client size; the tile panel is created in the
        /// constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 324);
            this.Name = "CalibrationRangeControl";
            this.Text = "CalibrationRangeControl";
            this.ResumeLayout(false);
        }
    }
}

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// Event payload carrying a range of any type, an optional marker and a side flag that defaults
    /// to true.
    /// </summary>
    public class RangeChangeEventArgs<T> : System.EventArgs
    {
        public T Range { get; private set; }
        public VenusCore.Gears.Parameters.Marker Marker { get; set; }
        public bool IsLeftSide { get; set; }
        public RangeChangeEventArgs(T range, VenusCore.Gears.Parameters.Marker marker = null, bool isLeftSide = true)
        {
            this.Range = range; this.Marker = marker; this.IsLeftSide = isLeftSide;
        }
    }
}
