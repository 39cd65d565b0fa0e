/*
 * Settable pairing that MarkerStore builds once for each marker whose category it finds.
 */
namespace MarkerDB.Model
{
    public class MarkerSet : IMarkerSet
    {
        public IMarkerData Marker { get; set; }
        public ICategory Category { get; set; }
    }
}
