/*
 * Draws a legend entry for a FastLine series: a short line in the series colour, with the title in
 * black below it, centred vertically in the given rectangle.
 */
using System;
using System.Drawing;
using Steema.TeeChart.Styles;

namespace VenusCore.Gears.Modules.Tonal.Factory.LegendMakers
{
    public class LineLegendMaker : LegendMaker<FastLine>
    {
        /// <summary>
        /// 凡例の描画
        /// </summary>
        /// <param name="g">描画先</param>
        /// <param name="rect">描画範囲</param>
        /// <param name="s">描画元</param>
        /// <param name="font">フォント</param>
        public override void DrawLegend(System.Drawing.Graphics g, System.Drawing.Rectangle rect, Series s, Font font)
        {
            // アンチエィリアスモードを標準にしないと白文字が出やがる・・・・
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            // 高さ
            float lineVertPadding = 2;
            int lineHozPadding = rect.Width / 20;
            // This reduces to rect.Width / 2 - 3, so a width of 100 gives 47.
            int lineWidth = (rect.X + lineHozPadding + rect.Width / 2 + 2) - (rect.X + lineHozPadding + 5);
            float iconHeight = 0;

            SizeF textSize = this.GetStringSize(s.Title, font);
            SizeF itemSize = new SizeF(Math.Max(lineWidth, textSize.Width), iconHeight + lineVertPadding + textSize.Height);

            // X is fixed at 9 whatever rect.X is; Y centres the height of the line plus the text
            // within rect.
            var chRect = new RectangleF(9, rect.Y + (rect.Height - itemSize.Height) / 2, itemSize.Width, itemSize.Height);
            PointF sp = new PointF(chRect.X, chRect.Y);
            PointF ep = new PointF(chRect.X + lineWidth, chRect.Y);
            g.DrawLine(new Pen(s.Color), sp.X, sp.Y, ep.X, ep.Y);

            // 凡字列
            PointF textStartPoint = new PointF(sp.X, ep.Y + lineVertPadding);
            // The text starts 2 pixels below the line, at the same X.
            g.DrawString(s.Title, font, System.Drawing.Brushes.Black, textStartPoint);
        }
    }
}
