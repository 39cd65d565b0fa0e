// Stand-in for Microsoft.WindowsAPICodePack.Dialogs: the common open/save file dialogs, shown through
// the WinForms OpenFileDialog/SaveFileDialog they wrap (those are sealed, so they are held, not derived
// from). Custom controls added to a dialog are kept and can be looked up by name, but the WinForms
// dialog cannot show them, so they keep the values the program gives them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs.Controls;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult { None = 0, Ok = 1, Cancel = 2 }

    public class CommonFileDialogFilter
    {
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            DisplayName = displayName;
            Extensions = extensionList.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
        }

        public string DisplayName { get; private set; }

        public string[] Extensions { get; private set; }

        /// <summary>The filter in WinForms form, e.g. "Wave|*.wav;*.wave".</summary>
        internal string ToWinFormsFilter()
        {
            return DisplayName + "|" + string.Join(";", Extensions);
        }
    }

    public abstract class DialogControl
    {
        public string Name { get; set; }
    }

    public abstract class CommonFileDialog : IDisposable
    {
        protected readonly FileDialog dialog;

        protected CommonFileDialog(FileDialog dialog)
        {
            this.dialog = dialog;
            Filters = new List<CommonFileDialogFilter>();
            Controls = new CommonFileDialogControlCollection<DialogControl>();
            dialog.FileOk += (s, e) => { if (FileOk != null) FileOk(this, e); };
        }

        public event CancelEventHandler FileOk;

        /// <summary>Never raised: the WinForms dialog reports no selection changes.</summary>
        public event EventHandler SelectionChanged;

        public IList<CommonFileDialogFilter> Filters { get; private set; }

        public CommonFileDialogControlCollection<DialogControl> Controls { get; private set; }

        public string DefaultDirectory { get; set; }

        public string DefaultExtension { get; set; }

        public string DefaultFileName { get; set; }

        public bool EnsureFileExists { get; set; }

        /// <summary>Shows the dialog; Ok once a file is chosen and every FileOk handler accepted it.</summary>
        public CommonFileDialogResult ShowDialog(IntPtr ownerWindowHandle)
        {
            dialog.Filter = string.Join("|", Filters.Select(f => f.ToWinFormsFilter()));
            dialog.InitialDirectory = DefaultDirectory;
            dialog.DefaultExt = (DefaultExtension ?? "").TrimStart('.');
            dialog.AddExtension = dialog.DefaultExt.Length > 0;
            dialog.FileName = DefaultFileName;
            dialog.CheckFileExists = EnsureFileExists;
            var result = dialog.ShowDialog(Control.FromHandle(ownerWindowHandle));
            return result == DialogResult.OK ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
        }

        /// <summary>The stand-in shows no custom controls, so there is nothing to refresh.</summary>
        public void ApplyControlPropertyChange(string propertyName, DialogControl control)
        {
        }

        public void Dispose()
        {
            dialog.Dispose();
        }
    }

    public class CommonOpenFileDialog : CommonFileDialog
    {
        public CommonOpenFileDialog() : base(new OpenFileDialog())
        {
        }

        public bool Multiselect
        {
            get { return ((OpenFileDialog)dialog).Multiselect; }
            set { ((OpenFileDialog)dialog).Multiselect = value; }
        }

        /// <summary>The chosen file paths.</summary>
        public string[] SelectionFilePath
        {
            get { return dialog.FileNames; }
        }
    }

    public class CommonSaveFileDialog : CommonFileDialog
    {
        public CommonSaveFileDialog() : base(new SaveFileDialog())
        {
        }

        /// <summary>The chosen file path.</summary>
        public string SelectionFilePath
        {
            get { return dialog.FileName; }
        }
    }
}
