/*
 * Parses text into a color model and then extracts four point series from it: spectrum, tone
 * level, regression line and range over 6 dB. Each extractor takes the model itself, so the output
 * of Convert can be passed in directly.
 */
using System.Collections.Generic;
using VenusCore.Gears.Modules.Tonal.Models;
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.Modules.Tonal.Converters
{
    public interface ITonalAudibilityColorConverter
        : ITextConverter<ITonalAudibilityColorModel>
    {
        IEnumerable<FPoint> ExtractSpectrumPoints(ITonalAudibilityColorModel model);
        IEnumerable<FPoint> ExtractToneLevelPoints(ITonalAudibilityColorModel model);
        IEnumerable<FPoint> ExtractRegressionLinePoints(ITonalAudibilityColorModel model);
        IEnumerable<FPoint> ExtractRangeOver6dBPoints(ITonalAudibilityColorModel model);
    }
}
