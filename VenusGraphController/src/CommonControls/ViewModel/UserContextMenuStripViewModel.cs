/*
 * The setter raises PropertyChanged through the extension method, and Bind subscribes a handler
 * that refills the menu on each change. Items assigned before Bind are not pushed to the menu, and
 * each Bind call adds another subscription.
 */
using System.Windows.Forms;

namespace VenusGraphController.UserControllers.CommonControls.ViewModel
{
    /// <summary>
    /// Holds the items of one context menu; each ToolStripItems assignment replaces the bound menu's items.
    /// </summary>
    public class UserContextMenuStripViewModel : IImpleNotifyPropertyChanged
    {
        public ToolStripItem[] ToolStripItems
        {
            get { return mToolStripItems; }
            set
            {
                mToolStripItems = value;
                this.OnPropertyChanged(o => o.ToolStripItems);
            }
        }

        /// <summary>
        /// Backing delegate of PropertyChanged, exposed read-only below so the extension method can
        /// invoke it.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler mPropertyChanged;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { mPropertyChanged += value; }
            remove { mPropertyChanged -= value; }
        }
        public System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler
        {
            get { return mPropertyChanged; }
        }
        private ToolStripItem[] mToolStripItems;

        public void Bind(ContextMenuStrip menu)
        {
            this.AddPropertyChanged(x => x.ToolStripItems, x =>
            {
                // The menu is cleared first, so assigning null leaves it empty.
                menu.Items.Clear();
                if (x.ToolStripItems != null) menu.Items.AddRange(x.ToolStripItems);
            });
        }
    }
}
