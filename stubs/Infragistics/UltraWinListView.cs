// Stand-in for the Infragistics control library (Infragistics.Win.UltraWinListView): list items,
// groups and columns as plain objects holding their values.
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle { Details, List, SmallIcon, LargeIcon, Thumbnails, Tiles }
    public enum Sorting { None, Ascending, Descending }

    public abstract class UltraListViewColumnBase
    {
        /// <summary>
        /// Only stored here; the real column sorts the list view's items by this value.
        /// </summary>
        public Sorting Sorting { get; set; }
    }

    public class UltraListViewMainColumn : UltraListViewColumnBase
    {
    }

    public class UltraListViewSubItemColumn : UltraListViewColumnBase
    {
    }

    public class UltraListViewSubItem
    {
        public object Value { get; set; }
    }

    public class UltraListViewSubItemsCollection
    {
        private readonly Dictionary<UltraListViewSubItemColumn, UltraListViewSubItem> items = new Dictionary<UltraListViewSubItemColumn, UltraListViewSubItem>();

        public UltraListViewSubItem this[UltraListViewSubItemColumn column]
        {
            get
            {
                UltraListViewSubItem item;
                if (!items.TryGetValue(column, out item)) items[column] = item = new UltraListViewSubItem();
                return item;
            }
        }
    }

    public class UltraListViewItem
    {
        public UltraListViewItem() { SubItems = new UltraListViewSubItemsCollection(); }
        public string Key { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public UltraListViewSubItemsCollection SubItems { get; private set; }
    }

    public class UltraListViewGroup
    {
        public object Tag { get; set; }
    }
}
