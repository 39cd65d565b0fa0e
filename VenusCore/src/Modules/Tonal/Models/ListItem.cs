/*
 * Plain settable category and content strings for an IListItem.
 */
namespace VenusCore.Gears.Modules.Tonal.Models
{
    public class ListItem : IListItem
    {
        public string Categories { get; set; }

        public string Contents { get; set; }
    }
}
