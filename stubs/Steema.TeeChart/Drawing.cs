// Stand-in for the TeeChart charting library: the drawing formats (pen, brush, font, bevel) the parts
// set on a chart, kept as plain values, and Graphics3D, a thin wrapper over the GDI+ canvas.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Steema.TeeChart.Drawing
{
    public class ChartPen
    {
        public ChartPen() { }
        public ChartPen(Color color) { Color = color; }
        public Color Color { get; set; } = Color.Black;
        public int Width { get; set; } = 1;
        public DashStyle Style { get; set; }
        public bool Visible { get; set; } = true;
        public int Transparency { get; set; }
        public Pen DrawingPen { get { return new Pen(Color, Width) { DashStyle = Style }; } }
    }

    public class ChartBrush
    {
        public Color Color { get; set; } = Color.White;
        public Brush DrawingBrush { get { return new SolidBrush(Color); } }
    }

    public class ChartFont
    {
        public ChartFont() : this(null, SystemFonts.DefaultFont) { }
        public ChartFont(Chart chart, Font font) { Name = font.Name; SizeFloat = font.Size; Bold = font.Bold; }
        public string Name { get; set; }
        public float SizeFloat { get; set; }
        public int Size { get { return (int)SizeFloat; } set { SizeFloat = value; } }
        public bool Bold { get; set; }
        public ChartBrush Brush { get; } = new ChartBrush { Color = Color.Black };
        public Color Color { get { return Brush.Color; } set { Brush.Color = value; } }
        public Font DrawingFont { get { return new Font(Name ?? SystemFonts.DefaultFont.Name, SizeFloat > 0 ? SizeFloat : 8, Bold ? FontStyle.Bold : FontStyle.Regular); } }
    }

    public class Gradient
    {
        public bool Visible { get; set; }
    }

    public class Bevel
    {
        public Color ColorOne { get; set; }
        public Color ColorTwo { get; set; }
        public string StringColorOne { get; set; }
        public string StringColorTwo { get; set; }
    }

    /// <summary>The canvas the chart paints on, handed to AfterDraw handlers.</summary>
    public class Graphics3D
    {
        public Graphics3D(Graphics g) { GDIplusCanvas = g; }
        public Graphics GDIplusCanvas { get; private set; }
        public ChartPen Pen { get; } = new ChartPen();
        public ChartFont Font { get; set; } = new ChartFont();
        public StringAlignment TextAlign { get; set; }
        public SmoothingMode SmoothingMode { get { return GDIplusCanvas.SmoothingMode; } set { GDIplusCanvas.SmoothingMode = value; } }
        public System.Drawing.Text.TextRenderingHint TextRenderingHint { get { return GDIplusCanvas.TextRenderingHint; } set { GDIplusCanvas.TextRenderingHint = value; } }

        public void Line(double x0, double y0, double x1, double y1)
        {
            // The line is drawn even when the pen's Visible is false, whereas TeeChart draws
            // nothing with an invisible pen.
            using (var p = Pen.DrawingPen) GDIplusCanvas.DrawLine(p, (float)x0, (float)y0, (float)x1, (float)y1);
        }

        public void Draw(Rectangle r, Image image, bool transparent) { GDIplusCanvas.DrawImage(image, r); }

        public void Draw(int x, int y, Image image) { GDIplusCanvas.DrawImage(image, x, y); }
    }
}
