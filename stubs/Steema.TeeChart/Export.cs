// Stand-in for the TeeChart charting library: exports the chart as the control draws it, as a bitmap
// (saved to a file) or as a metafile copied to the clipboard.
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Steema.TeeChart.Export
{
    public class Exports
    {
        internal Exports(Chart chart) { Image = new ImageExport(chart); }
        public ImageExport Image { get; private set; }
    }

    public class ImageExport
    {
        internal ImageExport(Chart chart) { Bitmap = new BitmapFormat(chart); Metafile = new MetafileFormat(chart); }
        public BitmapFormat Bitmap { get; private set; }
        public MetafileFormat Metafile { get; private set; }
    }

    public class BitmapFormat
    {
        readonly Chart chart;
        internal BitmapFormat(Chart chart) { this.chart = chart; }

        /// <summary>The chart drawn at its control's size.</summary>
        public Bitmap Bitmap
        {
            get
            {
                var bmp = new Bitmap(System.Math.Max(1, chart.Width), System.Math.Max(1, chart.Height));
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(chart.Parent.BackColor);
                    chart.Paint(g);
                }
                return bmp;
            }
        }

        public void Save(string fileName)
        {
            using (var bmp = Bitmap) bmp.Save(fileName, ImageFormat.Png);
        }
    }

    public class MetafileFormat
    {
        readonly Chart chart;
        internal MetafileFormat(Chart chart) { this.chart = chart; }
        public int Width { get; set; }
        public int Height { get; set; }

        public void CopyToClipboard()
        {
            using (var bmp = new BitmapFormat(chart).Bitmap) Clipboard.SetImage(new Bitmap(bmp, System.Math.Max(1, Width), System.Math.Max(1, Height)));
        }
    }
}
