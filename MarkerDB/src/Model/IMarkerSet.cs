/*
 * Pairs one marker with the category it refers to.
 */
namespace MarkerDB.Model
{
    public interface IMarkerSet
    {
        IMarkerData Marker { get; }
        ICategory Category { get; }
    }
}
