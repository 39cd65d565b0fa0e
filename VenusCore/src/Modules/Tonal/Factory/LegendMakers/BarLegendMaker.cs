/*
 * Draws the legend entry for a TeeChart bar series: a 5-pixel-thick line in the series brush with
 * the series title written 7 pixels below it. The pair is centred vertically in the given
 * rectangle and starts at a fixed left position of 9.
 */
using System;
using System.Drawing;
using Steema.TeeChart.Styles;

namespace VenusCore.Gears.Modules.Tonal.Factory.LegendMakers
{
    /// <summary>バーレジェンドメーカー クラスの機能を提供します。</summary>
    public class BarLegendMaker : LegendMaker<Bar>
    {
        /// <summary>凡例を描画します。</summary>
        public override void DrawLegend(Graphics g, Rectangle rect, Series s, Font font)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            var BaseX = 9f;
            var InterNumberX = 7f;
            // The rect.X and rect.Width / 20 terms cancel, leaving rect.Width / 2 - 3 in integer
            // arithmetic; for a width of 100 the line is 47 pixels long.
            var strX = rect.X + rect.Width / 20 + rect.Width / 2 + 2 - (rect.X + rect.Width / 20 + 5);
            var interNumberY = 5f;
            var strSize = GetStringSize(s.Title, font);

            // The width takes the longer of the line and the title text, and the height adds the
            // line thickness and the gap to the text height.
            var Size = new SizeF(Math.Max(strX, strSize.Width), interNumberY + InterNumberX + strSize.Height);
            var rectF = new RectangleF(BaseX, rect.Y + (rect.Height - Size.Height) / 2, Size.Width, Size.Height);
            var pointLinesStartLeft = new PointF(rectF.X, rectF.Y);
            var pointLinesStartRight = new PointF(rectF.X + strX, rectF.Y);

            g.DrawLine(new Pen(s.bBrush.DrawingBrush, interNumberY), pointLinesStartLeft, pointLinesStartRight);
            var pointStr = new PointF(pointLinesStartLeft.X, pointLinesStartRight.Y + InterNumberX);
            g.DrawString(s.Title, font, Brushes.Black, pointStr);
        }
    }
}
