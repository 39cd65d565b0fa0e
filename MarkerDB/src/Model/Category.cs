/*
 * Holds one category_table row exactly as MarkerContext reads it.
 */
namespace MarkerDB.Model
{
    public class Category : ICategory
    {
        public long Id { get; set; }

        public string Owner { get; set; }

        public long Valid { get; set; } 
        
        public string Name { get; set; }
    }
}
