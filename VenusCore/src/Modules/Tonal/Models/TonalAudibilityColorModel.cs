/*
 * Holds the color records of a tonal audibility result; it has no behaviour of its own.
 */
namespace VenusCore.Gears.Modules.Tonal.Models
{
    using System.Collections.Generic;
    using System.Windows.Media.Media3D;

    public class TonalAudibilityColorModel: ITonalAudibilityColorModel
    {
        public IEnumerable<ITonalAudibilityColorRecord> Records { get; set; }
    }
}
