/*
 * Builds TeeChart series from the color model and the tones model, using an x-axis range made of
 * axis values.
 */
using System.Collections.Generic;
using Steema.TeeChart.Styles;
using VenusCore.Gears.Modules.Tonal.Models;
using VenusCore.Gears.Modules.AxisValues;

namespace VenusCore.Gears.Modules.Tonal.Factory
{
    public interface ITonalSeriesFactory
    {
        IEnumerable<Series> Make(ITonalAudibilityColorModel tonalAudibilityColorModel, ITonalAudibilityTonesModel tonalAudibilityTonesModel, IAxisRange<IAxisValue> xRange);
    }
}
