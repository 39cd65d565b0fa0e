/*
 * Orders group file infos by a key built from each file path, using SXA1WRSortItemComparer. The
 * elements are returned unchanged; only their order differs.
 */
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.Project.ProductOpen.SXA1WR;
using SXA1WRSortItemList = System.Collections.Generic.IEnumerable<VenusCore.Gears.Project.ProductOpen.SXA1WR.ISXA1WRSortItem>;
using SituationOrderFiles = System.Collections.Generic.IEnumerable<VenusCore.Gears.Project.IGroupFileInfo>;
namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    public class SXA1WRFileSort : IStringSort
    {
        #region IStringSort メンバ
        /// <summary>
        /// OrderBy is a stable, deferred sort, so nothing runs until the result is enumerated, and
        /// files with equal keys keep their input order. Each element's key is built once per
        /// enumeration via ToItem.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IGroupFileInfo> Order(System.Collections.Generic.IEnumerable<IGroupFileInfo> list)
        {
            return list
                     .Select(x => new { x.FilePath, x })
                     .OrderBy(
                       a => SXA1WRSortItemComparer.ToItem(a.FilePath),
                       new SXA1WRSortItemComparer())
                     .Select(x => x.x);
        }


        #endregion
    }
} // namespace
