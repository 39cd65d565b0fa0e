/*
 * Draws one series' legend into a rectangle; CanDraw reports whether this maker handles that
 * series.
 */
using Steema.TeeChart.Styles;
using System.Drawing;

namespace VenusCore.Gears.Modules.Tonal.Factory.LegendMakers
{
    public interface ILegendMaker
    {
        bool CanDraw(Series s);
        void DrawLegend(Graphics g, Rectangle rect, Series s, Font font);
    }
}
