/*
 * Draws a TeeChart legend entry for each series type that a subclass handles: CanDraw matches a
 * series against the generic type, and DrawLegend paints into the given rectangle. The points
 * variant draws the series' marker as a circle with the title under it. The whole block is centred
 * vertically at x = 9, with GetStringSize measuring the title.
 */
using System;
using System.Drawing;
using System.Linq;
using Steema.TeeChart.Styles;
using Steema.TeeChart;
namespace VenusCore.Gears.Modules.Tonal.Factory.LegendMakers {
	public abstract class LegendMaker<TSeries> : ILegendMaker {
		/// <summary>
		/// 文字列の描画サイズを取得する
		/// </summary>
		/// <param name="str"></param>
		/// <param name="font"></param>
		/// <returns></returns>
		protected SizeF GetStringSize(string str, Font font) {
			var strNum = str.Count();
			// The scratch bitmap is 30 pixels high per character, counting at least one.
			// MeasureString does not depend on the bitmap size.
			var height = 30 * Math.Max(1, strNum);
			using (var bitmap = new Bitmap(100, height))
			using (var gp = Graphics.FromImage(bitmap)) {
				return gp.MeasureString(str, font);
			}
		}
		public abstract void DrawLegend(Graphics g, Rectangle rect, Series s, Font font);
		public bool CanDraw(Series s) {
			return s is TSeries;
		}
	}
	public class PointsLegendMaker : LegendMaker<Points> {
		const double MULTIPLE_RATE = 3D;
		public override void DrawLegend(Graphics g, Rectangle rect, Series s, Font font) {
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

			var points = s as Points;
			// The circle's diameter is three times the pointer's vertical size, and h adds a 2
			// pixel gap. Example: VertSize 4 gives a diameter of 12 and puts the text at Y + 14.
			var diaX = (float)(points.Pointer.VertSize * MULTIPLE_RATE);
			var diaY = (float)(points.Pointer.VertSize * MULTIPLE_RATE);
			var size = GetStringSize(s.Title, font);
			var h = 2 + diaY;
			var wh = new SizeF(Math.Max(diaX, size.Width), diaY + h + size.Height);
			var recF = new RectangleF(9, rect.Y + (rect.Height - wh.Height) / 2, wh.Width, wh.Height);

			var pointF = new PointF(recF.X, recF.Y);
			// The circle sits one diameter to the right of the block's left edge; it is filled
			// with the series brush and then outlined in black.
			g.FillEllipse(points.Pointer.Brush.DrawingBrush, pointF.X + diaX, pointF.Y, diaY, diaX);
			g.DrawEllipse(Pens.Black, pointF.X + diaX, pointF.Y, diaX, diaY);
			var pointFromText = new PointF(pointF.X, pointF.Y + h);
			g.DrawString(s.Title, font, Brushes.Black, pointFromText);
		}
	}
}
