// Stand-in for the TeeChart charting library: TChart is a plain WinForms control around a Chart that keeps
// the series, axes, tools and layout settings the parts give it, so a graph's values can be read back.
// It paints its background and the series as plain lines, and raises AfterDraw for the parts' own drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace Steema.TeeChart
{
    public delegate void PaintChartEventHandler(object sender, Graphics3D g);

    public enum ScrollModes { None, Horizontal, Vertical, Both }

    public enum MouseEventKinds { Down, Move, Up }

    public enum PanelMarginUnits { Percent, Pixels }

    public class TChart : Control
    {
        public TChart()
        {
            Chart = new Chart(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.White;
        }

        public Chart Chart { get; private set; }
        public Axes Axes { get { return Chart.Axes; } }
        public SeriesCollection Series { get { return Chart.Series; } }
        public ToolsCollection Tools { get { return Chart.Tools; } }
        public Aspect Aspect { get { return Chart.Aspect; } }
        public ChartPanel Panel { get { return Chart.Panel; } }
        public Legend Legend { get { return Chart.Legend; } }
        public Walls Walls { get { return Chart.Walls; } }
        public Title Header { get { return Chart.Header; } }
        public Title SubHeader { get { return Chart.SubHeader; } }
        public Title Footer { get { return Chart.Footer; } }
        public Title SubFooter { get { return Chart.SubFooter; } }
        public Zoom Zoom { get { return Chart.Zoom; } }
        public Scroll Panning { get { return Chart.Panning; } }
        public Graphics3D Graphics3D { get { return Chart.Graphics3D; } }
        public Export.Exports Export { get { return Chart.Export; } }

        public event PaintChartEventHandler BeforeDrawSeries;
        public event PaintChartEventHandler AfterDraw;

        /// <summary>The chart as it is drawn now, at the control's size.</summary>
        public Bitmap Bitmap { get { return Chart.Export.Image.Bitmap.Bitmap; } }

        public void Draw() { Refresh(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Chart.Paint(e.Graphics);
        }

        internal void RaiseBeforeDrawSeries(Graphics3D g) { BeforeDrawSeries?.Invoke(this, g); }
        internal void RaiseAfterDraw(Graphics3D g) { AfterDraw?.Invoke(this, g); }

        protected override void OnMouseDown(MouseEventArgs e) { Chart.MouseEvent(MouseEventKinds.Down, e); base.OnMouseDown(e); }
        protected override void OnMouseMove(MouseEventArgs e) { Chart.MouseEvent(MouseEventKinds.Move, e); base.OnMouseMove(e); }
        protected override void OnMouseUp(MouseEventArgs e) { Chart.MouseEvent(MouseEventKinds.Up, e); base.OnMouseUp(e); }
    }

    /// <summary>What belongs to a chart (the chart itself, its series, its tools) and knows it.</summary>
    public class TeeBase : System.ComponentModel.Component
    {
        public Chart Chart { get; set; }
    }

    /// <summary>The chart itself, apart from the control that shows it.</summary>
    public class Chart : TeeBase
    {
        internal readonly TChart Parent;

        internal Chart(TChart parent)
        {
            Parent = parent;
            Chart = this;
            Axes = new Axes(this);
            Series = new SeriesCollection(this);
            Tools = new ToolsCollection(this);
            Export = new Export.Exports(this);
        }

        public Axes Axes { get; private set; }
        public SeriesCollection Series { get; private set; }
        public ToolsCollection Tools { get; private set; }
        public Aspect Aspect { get; } = new Aspect();
        public ChartPanel Panel { get; } = new ChartPanel();
        public Legend Legend { get; } = new Legend();
        public Walls Walls { get; } = new Walls();
        public Title Header { get; } = new Title();
        public Title SubHeader { get; } = new Title();
        public Title Footer { get; } = new Title();
        public Title SubFooter { get; } = new Title();
        public Zoom Zoom { get; } = new Zoom();
        public Scroll Panning { get; } = new Scroll();
        public Graphics3D Graphics3D { get; private set; } = new Graphics3D(null);
        public Export.Exports Export { get; private set; }

        public int Width { get { return Parent.Width; } }
        public int Height { get { return Parent.Height; } }

        /// <summary>The plot area: the chart less the panel margins.</summary>
        public Rectangle ChartRect
        {
            get
            {
                Func<double, int, int> m = (v, size) => (int)(Panel.MarginUnits == PanelMarginUnits.Percent ? size * v / 100 : v);
                int l = m(Panel.MarginLeft, Width), t = m(Panel.MarginTop, Height);
                return Rectangle.FromLTRB(l, t, Width - m(Panel.MarginRight, Width), Height - m(Panel.MarginBottom, Height));
            }
        }

        /// <summary>
        /// Each active series with two or more points is drawn as one straight polyline in its
        /// colour, whatever its type, and no axes, grid, walls, legend or titles are drawn;
        /// TeeChart draws all of these and paints each series in its own style, such as bars as
        /// bars and points as marks.
        /// </summary>
        internal void Paint(Graphics g)
        {
            Graphics3D = new Graphics3D(g);
            Parent.RaiseBeforeDrawSeries(Graphics3D);
            foreach (Series s in Series)
            {
                if (!s.Active || s.Count < 2) continue;
                Func<double, double> h = s.GetHorizAxis.Mapper(), v = s.GetVertAxis.Mapper();
                Func<double, float> clamp = p => (float)Math.Max(-1e5, Math.Min(1e5, double.IsNaN(p) ? 0 : p));
                var points = new PointF[s.Count];
                for (int i = 0; i < points.Length; i++) points[i] = new PointF(clamp(h(s.XValues[i])), clamp(v(s.YValues[i])));
                using (var pen = new Pen(s.Color)) g.DrawLines(pen, points);
            }
            foreach (Axis a in new[] { Axes.Left, Axes.Top, Axes.Right, Axes.Bottom }) a.RaiseDrawLabels();
            Parent.RaiseAfterDraw(Graphics3D);
        }

        internal void MouseEvent(MouseEventKinds kind, MouseEventArgs e)
        {
            Cursor c = Parent.Cursor;
            foreach (Tool t in Tools.ToArray()) if (t.Active) t.DoMouseEvent(kind, e, ref c);
            Parent.Cursor = c;
        }
    }

    public class SeriesCollection : List<Series>
    {
        readonly Chart chart;
        internal SeriesCollection(Chart chart) { this.chart = chart; }

        // Each change repaints the chart.
        public new Series Add(Series s) { s.Chart = chart; base.Add(s); chart.Parent.Invalidate(); return s; }

        public new bool Remove(Series s) { chart.Parent.Invalidate(); return base.Remove(s); }

        public void MoveTo(Series s, int index) { Remove(s); Insert(index, s); }

        public void RemoveAllSeries() { Clear(); }

        public new void Clear() { base.Clear(); chart.Parent.Invalidate(); }

        public void Clear(bool dispose) { Clear(); }
    }

    public class Aspect
    {
        public bool View3D { get; set; } = true;
        public SmoothingMode SmoothingMode { get; set; }
    }

    public class ChartPanel
    {
        public PanelMarginUnits MarginUnits { get; set; }
        public double MarginTop { get; set; } = 4;
        public double MarginLeft { get; set; } = 3;
        public double MarginRight { get; set; } = 3;
        public double MarginBottom { get; set; } = 4;
        public bool Transparent { get; set; }
        public Gradient Gradient { get; } = new Gradient();
        public ChartPen Pen { get; } = new ChartPen();
        public Bevel Bevel { get; } = new Bevel();
    }

    public class Title
    {
        public bool Visible { get; set; } = true;
        public string Text { get; set; }
        public string Caption { get { return Text; } set { Text = value; } }
        public string[] Lines { get; set; }
        public ChartFont Font { get; set; } = new ChartFont();
        public Bevel Bevel { get; } = new Bevel();
    }

    public class Legend
    {
        public bool Visible { get; set; } = true;
        public ChartFont Font { get; set; } = new ChartFont();
        public Title Title { get; } = new Title();
        public Bevel Bevel { get; } = new Bevel();
    }

    public class Wall
    {
        public Color Color { get; set; } = Color.White;
        public bool Transparent { get; set; }
        public Gradient Gradient { get; } = new Gradient();
        public ChartPen Pen { get; } = new ChartPen();
        public Bevel Bevel { get; } = new Bevel();
    }

    public class Walls
    {
        public bool Visible { get; set; } = true;
        public Wall Back { get; } = new Wall();
        public Wall Bottom { get; } = new Wall();
        public Wall Left { get; } = new Wall();
        public Wall Right { get; } = new Wall();
    }

    public class Zoom
    {
        /// <summary>
        /// Only stored: a mouse drag does not zoom in this stub, whereas TeeChart zooms on a drag
        /// over the chart while Allow is on.
        /// </summary>
        public bool Allow { get; set; } = true;
    }

    public class Scroll
    {
        /// <summary>
        /// Only stored: a mouse drag does not scroll the axes in this stub, whereas TeeChart pans
        /// the chart on a drag while scrolling is allowed.
        /// </summary>
        public ScrollModes Allow { get; set; } = ScrollModes.Both;
    }
}
