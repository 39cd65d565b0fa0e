// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.Controls: the custom controls of a common file
// dialog (labels, combo box, radio button list, group box), holding the text, items and selection
// the program gives them.
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Microsoft.WindowsAPICodePack.Dialogs.Controls
{
    public class CommonFileDialogControlCollection<T> : Collection<T> where T : DialogControl
    {
        /// <summary>The control of that name, or null.</summary>
        public T this[string name]
        {
            // Only top-level controls are searched here, so a control inside a
            // CommonFileDialogGroupBox gives null; the Code Pack's indexer also looks inside group
            // boxes.
            get { return this.FirstOrDefault(c => c.Name == name); }
        }
    }

    public abstract class CommonFileDialogControl : DialogControl
    {
        public string Text { get; set; }
    }

    public class CommonFileDialogLabel : CommonFileDialogControl
    {
        public CommonFileDialogLabel(string text)
        {
            Text = text;
        }
    }

    public class CommonFileDialogComboBoxItem
    {
        public CommonFileDialogComboBoxItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    public class CommonFileDialogComboBox : CommonFileDialogControl
    {
        public CommonFileDialogComboBox()
        {
            Items = new Collection<CommonFileDialogComboBoxItem>();
        }

        public Collection<CommonFileDialogComboBoxItem> Items { get; private set; }

        public int SelectedIndex { get; set; }
    }

    public class CommonFileDialogRadioButtonListItem
    {
        public CommonFileDialogRadioButtonListItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    public class CommonFileDialogRadioButtonList : CommonFileDialogControl
    {
        public CommonFileDialogRadioButtonList()
        {
            Items = new Collection<CommonFileDialogRadioButtonListItem>();
        }

        public Collection<CommonFileDialogRadioButtonListItem> Items { get; private set; }

        public int SelectedIndex { get; set; }
    }

    public class CommonFileDialogGroupBox : CommonFileDialogControl
    {
        public CommonFileDialogGroupBox(string text)
        {
            Text = text;
            Items = new Collection<DialogControl>();
        }

        public Collection<DialogControl> Items { get; private set; }
    }
}
