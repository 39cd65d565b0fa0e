/*
 * Hosts one graph control, picked by graph type, inside panelGraph and passes drawing and
 * calibration calls on to it. SettingGraphTypeControl stores the type in GraphType, then builds
 * the matching control and docks it into panelGraph. MakeGraphData, SetCalibrationYaxis and
 * CalcDisp later switch on that stored type and cast panelGraph.Controls[0] back to the same
 * class, so SettingGraphTypeControl must run first with the type the caller means to use. The
 * constructor also lays a hidden, fully transparent label over the tile.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using VenusGraphController.Controllers;
using VenusGraphController;
using VenusCore.Gears.Contexts;
using static VenusCommon.Controllers.VenusInfo;

namespace VenusGraphController.UserControllers
{
    public partial class TileMainGraph : UserControl
    {

        public string FileName { get; set; }
        private GraphTypeKey GraphType { get; set; }
        /// <summary>
        /// The overlay is created in the constructor, and the designer's Dispose removes it from
        /// Controls and disposes it.
        /// </summary>
        private OpacityAndTransparencyLabel mOpacityLabel = null;

        private System.Windows.Forms.Control graph;
        /// <summary>
        /// Returns null until SettingGraphTypeControl has run.
        /// </summary>
        public System.Windows.Forms.Control GraphControl
        {
            get { return graph; }
        }
        public TileMainGraph()
        {
            InitializeComponent();
            if (this.mOpacityLabel != null)
            {
                this.Controls.Remove(this.mOpacityLabel);
                this.mOpacityLabel.Dispose();
                this.mOpacityLabel = null;
            }
            // The label is added after panelGraph, and BringToFront then places it above the
            // graph. It starts at opacity 0 and hidden.
            this.mOpacityLabel = new OpacityAndTransparencyLabel();
            this.Controls.Add(this.mOpacityLabel);
            this.mOpacityLabel.Opacity = 0;
            this.mOpacityLabel.AllowTransparency = true;
            this.mOpacityLabel.BringToFront();
            this.mOpacityLabel.Visible = false;
        }
        public void SettingGraphTypeControl(GraphTypeKey graphType, bool isCalibRange = false)
        {
            // Stored so the later methods know which control class sits in panelGraph.Controls[0].
            GraphType = graphType;
            switch (graphType)
            {
                case GraphTypeKey.Line:
                    TileBaseLineGraph tileBaseLine = new TileBaseLineGraph();
                    // Only the Line case calls SettingData when the control is created; the
                    // default case builds the same class without it.
                    tileBaseLine.SettingData();
                    graph = tileBaseLine;

                    break;
                case GraphTypeKey.LineAndBar:
                    TileBaseLineBarGraph tileBaseBarLine = new TileBaseLineBarGraph();
                    graph = tileBaseBarLine;
                    break;
                // Spectrogram and Template reuse the line-bar control; MakeGraphData chooses
                // spectrogram mode through IsSpectrogram.
                case GraphTypeKey.Spectrogram:
                    TileBaseLineBarGraph tileBaseBarLine2 = new TileBaseLineBarGraph();
                    graph = tileBaseBarLine2;
                    break;
                case GraphTypeKey.Template:
                    TileBaseLineBarGraph tileBaseBarLine3 = new TileBaseLineBarGraph();
                    graph = tileBaseBarLine3;
                    break;
                case GraphTypeKey.MonitorControl:
                    MonitorControl monitorControl = new MonitorControl();
                    // isCalibRange is used only here, and the other graph types ignore it.
                    monitorControl.IsCalibRange = isCalibRange;
                    graph = monitorControl;
                    break;
                default:
                    TileBaseLineGraph tileBaseLine2 = new TileBaseLineGraph();
                    graph = tileBaseLine2;
                    break;
            }
            // The control fills panelGraph, which in turn fills the tile, so the graph takes the
            // whole 544 by 185 area at design size.
            graph.Dock = DockStyle.Fill;
            panelGraph.Controls.Add(graph);
        }
        /// <summary>
        /// maingraph의 그림을 그려준다.
        /// </summary>
        public void MakeGraphData(bool IsMinMax, ChannelContext chcontext)
        {
            // IsMinMax reaches only TileBaseLineGraph.MakeLine, and chcontext reaches only
            // TileBaseLineBarGraph.SettingData; MonitorControl uses neither.
            switch (GraphType)
            {
                case GraphTypeKey.Line:
                    // If no graph has been added yet, panelGraph.Controls[0] throws
                    // ArgumentOutOfRangeException.
                    TileBaseLineGraph tileBaseLine = (TileBaseLineGraph)panelGraph.Controls[0];
                    tileBaseLine.MakeLine(IsMinMax);
                    break;
                case GraphTypeKey.Template:
                case GraphTypeKey.LineAndBar:
                    TileBaseLineBarGraph tileBaseBarLine = (TileBaseLineBarGraph)panelGraph.Controls[0];
                    // IsSpectrogram is set again on each call because the same control class also
                    // serves Spectrogram. Template draws exactly as LineAndBar does.
                    tileBaseBarLine.IsSpectrogram = false;
                    tileBaseBarLine.SettingData(chcontext);
                    tileBaseBarLine.MakeLineWithClearZoom();
                    break;
                case GraphTypeKey.Spectrogram:
                    TileBaseLineBarGraph tileBaseBarLine2 = (TileBaseLineBarGraph)panelGraph.Controls[0];
                    tileBaseBarLine2.IsSpectrogram = true;
                    tileBaseBarLine2.SettingData(chcontext);
                    tileBaseBarLine2.MakeLineWithClearZoom();
                    break;
                case GraphTypeKey.MonitorControl:
                    MonitorControl monitorControl = (MonitorControl)panelGraph.Controls[0];
                    monitorControl.MakeLine();
                    break;

                default:
                    TileBaseLineGraph tileBaseLine2 = (TileBaseLineGraph)panelGraph.Controls[0];
                    tileBaseLine2.MakeLine(IsMinMax);
                    break;
            }
        }
        public void SetCalibrationYaxis(double val, string lable)
        {
            // Passes the calibration value and label on to the hosted control; for Spectrogram the
            // method returns without passing anything on.
            switch (GraphType)
            {
                case GraphTypeKey.Line:
                    TileBaseLineGraph tileBaseLine = (TileBaseLineGraph)panelGraph.Controls[0];
                    tileBaseLine.SetCalibrationYaxis(val, lable);
                    break;
                case GraphTypeKey.Template:
                case GraphTypeKey.LineAndBar:
                    TileBaseLineBarGraph tileBaseBarLine = (TileBaseLineBarGraph)panelGraph.Controls[0];
                    tileBaseBarLine.SetCalibrationYaxis(val, lable);
                    break;
                case GraphTypeKey.MonitorControl:
                    MonitorControl monitorControl = (MonitorControl)panelGraph.Controls[0];
                    monitorControl.SetCalibrationYaxis(val, lable);
                    break;
                case GraphTypeKey.Spectrogram:
                    break;
                default:
                    TileBaseLineGraph tileBaseLine2 = (TileBaseLineGraph)panelGraph.Controls[0];
                    tileBaseLine2.SetCalibrationYaxis(val, lable);
                    break;
            }
        }

        public void CalcDisp()
        {
            switch (GraphType)
            {
                case GraphTypeKey.Line:
                    break;
                case GraphTypeKey.LineAndBar:
                    // The cast throws InvalidCastException if Controls[0] is not a
                    // TileBaseLineBarGraph.
                    TileBaseLineBarGraph tileBaseBarLine = (TileBaseLineBarGraph)panelGraph.Controls[0];
                    break;
                case GraphTypeKey.Spectrogram:
                    break;
                default:
                    break;
            }
        }
    }
}
