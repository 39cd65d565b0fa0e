/*
 * Turns the marker sets of a SQLite marker store into IMarker objects, using the injected store
 * factory to open the file. A set becomes a VoiceMemoMarker when its category name is Memo in any
 * letter case, and a DBMarker otherwise. Both kinds convert start and end from millisecond offsets
 * against the Unix epoch into DateTime ticks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using MarkerDB;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// IMarkerSetのリストを使用する。
    /// </summary>
    public class SqliteToMarkersFactory : ISqliteToMarkersFactory
    {
        IMarkerStoreFactory<string> storeFactory;

        public SqliteToMarkersFactory(IMarkerStoreFactory<string> storeFactory)
        {
            this.storeFactory = storeFactory;
        }

        public IEnumerable<IMarker> Make(string sqliteFile, string voiceMemoPath)
        {
            var store = storeFactory.Make(sqliteFile);
            // GetMarkers runs immediately, but the conversion runs lazily each time the result is
            // enumerated.
            return store.GetMarkers()
                .Select(s => ToMarker(s, voiceMemoPath));
        }

        IMarker ToMarker(MarkerDB.Model.IMarkerSet set, string voiceMemoPath)
        {
            // The Memo test compares case-insensitively; every set that fails it goes to
            // MakeOtherTypeMarker.
            return set.ToGuards()
                .When(s => s.Category.Name.Equals("Memo", StringComparison.OrdinalIgnoreCase),
                    s => MakeVoiceMemo(s, voiceMemoPath))
                .Return(MakeOtherTypeMarker);
        }

        IMarker MakeOtherTypeMarker(MarkerDB.Model.IMarkerSet set)
        {
            var BaseTime = new DateTime(1970, 01, 01, 00, 00, 00, 0000);

            return new DBMarker
            {
                Category = set.Category,
                Comment = set.Marker.Comment,
                EndTime = BaseTime.AddMilliseconds((long)set.Marker.EndTime).Ticks,
                StartTime = BaseTime.AddMilliseconds((long)set.Marker.StartTime).Ticks,
                Name = set.Category.Name
            };
        }

        IMarker MakeVoiceMemo(MarkerDB.Model.IMarkerSet set, string voiceMemoPath)
        {
            var BaseTime = new DateTime(1970, 01, 01, 00, 00, 00, 0000);

            return new VoiceMemoMarker
            {
                Category = set.Category,
                Comment = set.Marker.Comment,
                EndTime = BaseTime.AddMilliseconds((long)set.Marker.EndTime).Ticks,
                StartTime = BaseTime.AddMilliseconds((long)set.Marker.StartTime).Ticks,
                VoiceMemoFilePath = Path.Combine(voiceMemoPath, set.Marker.Comment),
                Name = set.Category.Name
            };
        }
    }
}
