/*
 * Parses text into a tones model and extracts from it the points of the ASPL plus 10 dB series.
 */
using System.Collections.Generic;
using VenusCore.Gears.Modules.Tonal.Models;
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.Modules.Tonal.Converters
{
    public interface ITonalAudibilityTonesConverter
        :ITextConverter<ITonalAudibilityTonesModel>
    {
        IEnumerable<FPoint> ExtractASPLPlus10dBPoints(ITonalAudibilityTonesModel model);
    }
}
