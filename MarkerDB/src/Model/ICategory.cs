/*
 * Read-only category, which markers point to through their CategoryId.
 */
namespace MarkerDB.Model
{
    public interface ICategory
    {
        long Id { get; }
        string Owner { get; }
        long Valid { get; }
        string Name { get; }
    }
}
