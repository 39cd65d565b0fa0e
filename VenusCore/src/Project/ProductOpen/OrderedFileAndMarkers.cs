/*
 * Pairs one file path with its markers.
 */
using System.Collections.Generic;
namespace VenusCore.Gears.Project.ProductOpen
{
    public class OrderedFileAndMarkers
    {
        public IEnumerable<IMarker> Markers { get; set; }
        public string FilePath { get; set; }
    }
}
