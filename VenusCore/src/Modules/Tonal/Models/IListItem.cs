/*
 * A settable pair of category and contents strings for one list row.
 */
using System;

namespace VenusCore.Gears.Modules.Tonal.Models
{
    public interface IListItem
    {
        String Categories { get; set; }
        String Contents { get; set; }
    }
}
