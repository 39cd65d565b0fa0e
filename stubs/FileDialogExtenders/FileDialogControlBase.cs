// Stand-in for FileDialogExtenders.FileDialogControlBase (and its Win32Types enums): a user control
// meant to sit beside a file dialog. Here ShowDialog shows the WinForms open or save dialog (those are
// sealed, so they are wrapped); the WinForms dialog cannot host this control and reports no file name
// changes while it is open.
using System;
using System.Windows.Forms;

namespace Win32Types
{
    public enum FileDialogType { OpenFileDlg, SaveFileDlg }

    public enum FolderViewMode { Default = 0, Details = 4 }
}

namespace FileDialogExtenders
{
    public enum AddonWindowLocation { Right = 0, Bottom = 1 }

    public class FileDialogControlBase : UserControl
    {
        public delegate void PathChangedEventHandler(IWin32Window sender, string filePath);

        /// <summary>Never raised: the WinForms dialog reports no file name changes.</summary>
        public event PathChangedEventHandler EventFileNameChanged;

        public Win32Types.FileDialogType FileDlgType { get; set; }

        public Win32Types.FolderViewMode FileDlgDefaultViewMode { get; set; }

        public AddonWindowLocation FileDlgStartLocation { get; set; }

        public bool FileDlgCheckFileExists { get; set; }

        public string FileDlgFilter { get; set; }

        public string FileDlgDefaultExt { get; set; }

        public string FileDlgInitialDirectory { get; set; }

        public string FileDlgFileName { get; set; }

        /// <summary>Shows the open or save dialog; on OK, FileDlgFileName is the chosen file.</summary>
        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (FileDialog dialog = FileDlgType == Win32Types.FileDialogType.SaveFileDlg
                ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dialog.Filter = FileDlgFilter;
                dialog.DefaultExt = FileDlgDefaultExt;
                dialog.AddExtension = !string.IsNullOrEmpty(FileDlgDefaultExt);
                dialog.InitialDirectory = FileDlgInitialDirectory;
                dialog.FileName = FileDlgFileName;
                dialog.CheckFileExists = FileDlgCheckFileExists;
                var result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK) FileDlgFileName = dialog.FileName;
                return result;
            }
        }
    }
}
