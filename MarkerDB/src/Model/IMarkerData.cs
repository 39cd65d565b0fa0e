/*
 * Read-only marker row holding its category id, start and end times, and a comment.
 */
namespace MarkerDB.Model
{
    public interface IMarkerData
    {
        long Id { get; }

        long CategoryId { get; }

        decimal StartTime { get; }

        decimal EndTime { get; }

        string Comment { get; }
    }
}
