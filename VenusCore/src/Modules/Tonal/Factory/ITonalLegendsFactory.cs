/*
 * Renders a single legend image for a set of TeeChart series.
 */
using System.Collections.Generic;
using System.Drawing;
using Steema.TeeChart.Styles;

namespace VenusCore.Gears.Modules.Tonal.Factory
{
    public interface ITonalLegendsFactory
    {
        Image Make(IEnumerable<Series> series);
    }
}
