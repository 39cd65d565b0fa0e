/*
 * A sequence of records, each holding a frequency, its A-weighted SPL, and a separately stored SPL
 * plus 10 dB value.
 */
using System.Collections.Generic;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    public interface ITonalAudibilityTonesModel
    {
        IEnumerable<ITonalAudibilityTonesModelRecord> Records { get; }
    }
    public interface ITonalAudibilityTonesModelRecord
    {

        double Frequency { get; }

        double AWeightedSPL { get; }

        double AWeightedSPLPlus10dB { get; }

    }
}
