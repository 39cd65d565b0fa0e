/*
 * Draws a legend image for chart series into an EMF+ dual metafile that uses a bitmap's device
 * context as its reference. It fills the image white with a black border and splits the height
 * into equal bands, one per series. The first legend maker whose CanDraw accepts a series draws it
 * in that series' band, and a series that no maker accepts leaves its band blank. The returned
 * metafile belongs to the caller.
 */
namespace VenusCore.Gears.Modules.Tonal.Factory
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Steema.TeeChart.Styles;
    using VenusCore.Gears.Modules.Tonal.Factory.LegendMakers;
    using Haskellable.Code.Monads.Maybe;

    public class TonalLegendsFactory : ITonalLegendsFactory
    {
        public TonalLegendsFactory(int width, int height, System.Drawing.Font font, params ILegendMaker[] legendMakers)
        {
            legendWidth = width;
            legendHeight = height;
            this.font = font;
            this.legendMakers = legendMakers;
        }

        public System.Drawing.Image Make(IEnumerable<Series> series)
        {
            // The bitmap only supplies the size and the reference device context; nothing is drawn
            // onto it.
            var canvas = new System.Drawing.Bitmap(legendWidth, legendHeight);
            // 読み込まれて用途がないであろうGraphicsをHdcで持ってくる
            // http://stackoverflow.com/questions/1483928/how-to-read-gdi-graphics-object-properties-in-c-sharp
            var g = System.Drawing.Graphics.FromImage(canvas);
            var hdc = g.GetHdc();
            var f = new System.Drawing.Imaging.Metafile(hdc, System.Drawing.Imaging.EmfType.EmfPlusDual);
            var graphic = System.Drawing.Graphics.FromImage(f);
            {
                // Width - 1 and Height - 1 keep the right and bottom border lines inside the
                // image.
                graphic.FillRectangle(System.Drawing.Brushes.White, 0, 0, canvas.Width - 1, canvas.Height - 1);
                graphic.DrawRectangle(System.Drawing.Pens.Black, 0, 0, canvas.Width - 1, canvas.Height - 1);

                // Integer division means a height of 100 with 3 series gives bands of 33 pixels
                // and leaves 1 pixel unused; with zero series this division throws.
                var regionHeight = legendHeight / series.Count();
                var toArray = series.ToArray();
                for (var i = 0; i < series.Count(); i++)
                {
                    legendMakers.FirstOrNothing(m => m.CanDraw(toArray[i]))
                                .On(m => m.DrawLegend(graphic, new System.Drawing.Rectangle { X = 0, Y = regionHeight * i, Width = canvas.Width, Height = regionHeight }, toArray[i], font));
                }
            }

            // The HDC is released before g is disposed, and disposing graphic ends recording into
            // f so that the returned metafile holds the drawing.
            g.ReleaseHdc();
            g.Dispose();
            graphic.Dispose();

            return f;
        }

        private int legendWidth;
        private int legendHeight;
        private ILegendMaker[] legendMakers;
        private System.Drawing.Font font;
    }
}
