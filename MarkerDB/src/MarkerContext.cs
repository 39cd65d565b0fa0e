/*
 * Reads the category and data tables of a SQLite file into memory. Load runs one query per table
 * through LoadDb, which copies the file to a temporary path, opens the copy, and maps each row
 * with the given function. ToArray makes each query run to the end inside Load, so the copy is
 * never queried later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using MarkerDB.Model;

namespace MarkerDB
{
    public class MarkerContext : IMarkerContext
    {
        string filePath;

        public MarkerContext(string filePath)
        {
            this.filePath = filePath;
        }

        public IEnumerable<IMarkerData> Markers { get; set; }

        public IEnumerable<ICategory> Categorys { get; set; }

        public void Load()
        {
            // ToArray is needed because LoadDb is a lazy iterator; without it, every enumeration
            // would copy the file and query it again.
            this.Categorys =
                LoadDb("select * from category_table", r =>
                    new Category()
                    {
                        Id = (long)r["_id"],
                        Owner = (string)r["owner"],
                        Valid = (long)r["valid"],
                        Name = (string)r["name"]
                    }).ToArray();

            this.Markers =
                LoadDb("select * from data_table", r =>
                        new MarkerRecord()
                        {
                            Id = (long)r["_id"],
                            CategoryId = (long)r["category_id"],
                            StartTime = (decimal)r["start_time"],
                            EndTime = (decimal)r["end_time"],
                            Comment = (string)r["comment"]
                        })
                        .ToArray();
        }

        /// <summary>
        /// Nothing here runs until the result is enumerated, and each enumeration makes its own
        /// temporary copy and connection.
        /// </summary>
        IEnumerable<T> LoadDb<T>(string command, Func<DbDataReader, T> load)
        {
            string tempFile = null;

            SQLiteConnectionStringBuilder builder;

            // GetTempFileName creates an empty file, and the connection string points at that path
            // before anything is opened.
            using (var connection = new SQLiteConnection((builder = new SQLiteConnectionStringBuilder() { DataSource = tempFile = Path.GetTempFileName() }).ConnectionString))
            {
                // Overwriting the temporary file before Open means the query reads a snapshot and
                // never opens the source file itself.
                File.Copy(filePath, tempFile, true);

                connection.Open();

                using (var sql = new SQLiteCommand(command, connection))
                using (var reader = sql.ExecuteReader())
                {
                    while (reader.Read())
                        yield return load(reader);
                }
            }

            Fn.New(() =>
                {
                    File.Delete(tempFile);
                    return true;
                })
                .ToExceptional();
        }
    }
}
