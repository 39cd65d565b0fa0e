// Stand-in for ExtensibleDialogs.OpenFileDialog: an open-file dialog with a user control beside it,
// shown here through the WinForms OpenFileDialog it wraps (that class is sealed). The WinForms dialog
// cannot host the user control and reports no selection changes.
using System;
using System.Windows.Forms;

namespace ExtensibleDialogs
{
    public class OpenFileDialog : IDisposable
    {
        public delegate void SelectionChangedHandler(string path);

        readonly System.Windows.Forms.OpenFileDialog dialog;

        /// <param name="filter">Win32 form: "name\0pattern\0...\0\0".</param>
        public OpenFileDialog(string defaultExtension, string fileName, string filter, Control userControl, bool multiSelect)
        {
            dialog = new System.Windows.Forms.OpenFileDialog
            {
                DefaultExt = defaultExtension,
                FileName = fileName,
                Filter = string.Join("|", filter.TrimEnd('\0').Split('\0')),
                Multiselect = multiSelect
            };
        }

        /// <summary>Never raised: the WinForms dialog reports no selection changes.</summary>
        public event SelectionChangedHandler SelectionChanged;

        public string[] SelectionFileNames
        {
            get { return dialog.FileNames; }
        }

        /// <summary>True when the user chose files.</summary>
        public bool Show(IntPtr ownerHandle)
        {
            return dialog.ShowDialog(Control.FromHandle(ownerHandle)) == DialogResult.OK;
        }

        public void Dispose()
        {
            dialog.Dispose();
        }
    }
}
