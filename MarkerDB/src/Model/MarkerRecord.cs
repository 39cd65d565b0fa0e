/*
 * Settable marker row that MarkerContext fills from data_table, keeping the start and end times as
 * decimals.
 */
using System.Data.SQLite;

namespace MarkerDB.Model
{
    public class MarkerRecord : IMarkerData
    {
        public long Id { get; set; }

        public long CategoryId { get; set; }

        public decimal StartTime { get; set; }

        public decimal EndTime { get; set; }

        public string Comment { get; set; }
    }
}
