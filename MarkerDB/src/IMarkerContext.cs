/*
 * Exposes category and marker rows, which stay unset until Load fills them.
 */
using System.Collections.Generic;
using MarkerDB.Model;

namespace MarkerDB
{
    public interface IMarkerContext
    {
        IEnumerable<IMarkerData> Markers { get; }
        IEnumerable<ICategory> Categorys { get; }
        void Load();
    }
}
