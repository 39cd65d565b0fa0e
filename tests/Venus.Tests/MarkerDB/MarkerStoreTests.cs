/*
 * Builds throwaway SQLite marker databases in temp files and checks that MarkerStore joins each
 * data_table row to its category_table row through category_id, after MarkerContext has loaded the
 * file.
 */
using System.Data.SQLite;
using System.IO;
using System.Linq;
using MarkerDB;
using Xunit;

namespace Venus.Tests
{
    public class MarkerStoreTests
    {
        static string MakeDb(params string[] sql)
        {
            // GetTempFileName creates an empty file, which SQLite opens as a new database.
            var path = Path.GetTempFileName();
            using (var c = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = path }.ConnectionString))
            {
                c.Open();
                // The two tables are created first, so each extra statement, run in the given
                // order, can insert into them.
                foreach (var s in new[]
                {
                    "create table category_table (_id integer primary key, owner text, valid integer, name text)",
                    "create table data_table (_id integer primary key, category_id integer, start_time numeric, end_time numeric, comment text)"
                }.Concat(sql))
                    using (var cmd = new SQLiteCommand(s, c)) cmd.ExecuteNonQuery();
            }
            // The connection is disposed before the path is returned, so the file is closed when
            // the store opens it.
            return path;
        }

        [Fact]
        public void StoredMarkerComesBackWithItsCategory()
        {
            var path = MakeDb(
                "insert into category_table values (1, 'me', 1, 'Noise')",
                "insert into data_table values (10, 1, 1.5, 2.25, 'truck')");
            var context = new MarkerContext(path);
            context.Load();

            var set = new MarkerStore(context).GetMarkers().Single();

            Assert.Equal("Noise", set.Category.Name);
            // StartTime is compared as a decimal: 1.5 stored in the numeric column must read back
            // as 1.5m.
            Assert.Equal(1.5m, set.Marker.StartTime);
            Assert.Equal(2.25m, set.Marker.EndTime);
            Assert.Equal("truck", set.Marker.Comment);
            File.Delete(path);
        }

        [Fact]
        public void MarkerWithoutCategoryIsDropped()
        {
            var path = MakeDb(
                "insert into category_table values (1, 'me', 1, 'Noise')",
                "insert into data_table values (10, 2, 0, 1, 'orphan')");
            var context = new MarkerContext(path);
            context.Load();

            Assert.Empty(new MarkerStore(context).GetMarkers());
            File.Delete(path);
        }
    }
}
