/*
 * Joins each loaded marker to the category whose Id equals its CategoryId.
 */
using System.Collections.Generic;
using System.Linq;
using MarkerDB.Model;

namespace MarkerDB
{
    public class MarkerStore : IMarkerStore
    {
        IMarkerContext context;

        public MarkerStore(IMarkerContext context)
        {
            this.context = context;
        }

        public IEnumerable<IMarkerSet> GetMarkers()
        {
            // Lazy, and it scans Categorys once per marker; with duplicate ids the first category
            // wins, and markers with no match are dropped.
            return from m in context.Markers
                   let c = context.Categorys.FirstOrDefault(x => x.Id == m.CategoryId)
                   where c != null
                   select new MarkerSet() { Marker = m, Category = c };
        }
    }
}
