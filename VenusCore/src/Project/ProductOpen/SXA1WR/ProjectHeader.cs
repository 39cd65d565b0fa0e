/*
 * Mutable header holding only a product type string.
 */
namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    public class ProjectHeader : IProjectHeader
    {
        public string ProductType { get; set; }
    }
}
