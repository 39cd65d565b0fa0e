/*
 * Orders group file infos by FilePath with the default string comparer; the sorting runs only when
 * the result is enumerated.
 */
namespace VenusCore.Gears.Project.ProductOpen
{
	using SXA1WR;

	public class FileSort : IStringSort
	{
		public System.Collections.Generic.IEnumerable<IGroupFileInfo> Order(System.Collections.Generic.IEnumerable<IGroupFileInfo> list)
		{
			list = System.Linq.Enumerable.OrderBy(list, x => x.FilePath);
			return list;
		}
	}
}
