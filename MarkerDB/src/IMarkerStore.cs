/*
 * Supplies markers, each paired with its category as a marker set.
 */
using System.Collections.Generic;
using MarkerDB.Model;

namespace MarkerDB
{
    public interface IMarkerStore
    {
        IEnumerable<IMarkerSet> GetMarkers();
    }
}
