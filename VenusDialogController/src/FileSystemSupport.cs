namespace VenusDialogController
{
    using Infragistics.Win.UltraWinListView;
    using Infragistics.Win.UltraWinTree;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Wraps Windows shell and file APIs for a dialog built on Infragistics tree and list views,
    /// where each node or item carries a DirectoryInfo or FileInfo in its Tag; each file operation
    /// checks that Tag with VerifyFileSystemObject first and reports failure as false instead of
    /// throwing.
    /// </summary>
    public class FileSystemSupport
    {
        /// <summary>
        /// Icon handles collected here are released with DestroyIcon in OnDispose, because an Icon
        /// made by Icon.FromHandle does not free the native handle itself.
        /// </summary>
        private ArrayList _iconHandles;
        /// <summary>
        /// Takes a raw pointer rather than a string, so GetDriveType(string) must marshal the path
        /// to an ANSI buffer itself and free it afterwards.
        /// </summary>
        [DllImport("kernel32", EntryPoint="GetDriveType")]
        private static extern int GetDriveType(IntPtr lpString);
        [DllImport("shell32.dll", EntryPoint="SHGetFileInfo")]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
        [DllImport("Shell32", EntryPoint="ExtractIconEx", CharSet=CharSet.Auto)]
        private static extern int ExtractIconEx(StringBuilder lpszFile, int nIconIndex, IntPtr[] phIconLarge, IntPtr[] phIconSmall, int nIcons);
        [DllImport("user32.dll", EntryPoint="DestroyIcon")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public string DesktopPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }
        }

        /// <summary>
        /// Drive type codes as returned by GetDriveType; the switch in GetDriveType(string) matches
        /// the same numbers written as literals.
        /// </summary>
        private const int DRIVE_UNKNOWN = 0;

        private const int DRIVE_REMOVABLE = 2;

        private const int DRIVE_FIXED = 3;

        private const int DRIVE_REMOTE = 4;

        private const int DRIVE_CDROM = 5;

        /// <summary>
        /// Shell flags combined in the uFlags argument of SHGetFileInfo: SHGFI_ICON asks for an
        /// icon handle, SHGFI_USEFILEATTRIBUTES lets the shell answer from the name alone, and
        /// SHGFI_TYPENAME fills szTypeName.
        /// </summary>
        private const uint SHGFI_ICON = 0x100u;
        
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10u;

        private const uint SHGFI_TYPENAME = 0x400u;

        /// <summary>
        /// Created on first use with room for 256 entries, so OnDispose also works when no handle
        /// was ever added, and simply loops zero times.
        /// </summary>
        public ArrayList IconHandles
        {
            get
            {
                if (this._iconHandles == null)
                {
                    this._iconHandles = new ArrayList(0x100);
                }
                return this._iconHandles;
            }
        }

        /// <summary>
        /// Returns the immediate subfolders of the folder in the node's Tag, skipping any folder
        /// marked Hidden.
        /// </summary>
        public DirectoryInfo[] GetDirectories(UltraTreeNode node)
        {
            // フォルダ内存在確認
            
            try
            {
                DirectoryInfo directory_ = node.Tag as DirectoryInfo;
                // A node whose Tag is not a DirectoryInfo, or whose folder has been removed since
                // the node was built, yields an empty array rather than null.
                if (directory_ == null || directory_.Exists == false)
                {
                    return new DirectoryInfo[0];
                }

                DirectoryInfo[] directoryarray = directory_.GetDirectories().Where(x => (x.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden).ToArray();
                return directoryarray;
            }
            catch
            {
                // Any error while listing, such as access denied, is also turned into an empty
                // array, so callers cannot tell an error from an empty folder.
                return new DirectoryInfo[0];
            }
        }

        /// <summary>
        /// Lists only the .WAV files directly inside the tree node's folder; subfolders are not
        /// searched.
        /// </summary>
        public FileInfo[] GetFiles(UltraTreeNode node)
        {
            // フォルダ内存在確認            
            try
            {
                DirectoryInfo directory_ = node.Tag as DirectoryInfo;
                if (directory_ == null || directory_.Exists == false)
                {
                    return new FileInfo[0];
                }

                System.Collections.Generic.List<FileInfo> listsound = new System.Collections.Generic.List<FileInfo>();
                listsound.AddRange(directory_.GetFiles("*.WAV", SearchOption.TopDirectoryOnly));
                return listsound.ToArray();
            }
            catch
            {
                return new FileInfo[0];
            }
        }

        /// <summary>
        /// Same listing as the tree node overload, for a list view item; CopyFileSystemObject uses
        /// it to copy the contents of a folder.
        /// </summary>
        public FileInfo[] GetFiles(UltraListViewItem node)
        {
            // フォルダ内存在確認          
            try
            {
                DirectoryInfo directory_ = node.Tag as DirectoryInfo;
                if (directory_ == null || directory_.Exists == false)
                {
                    return new FileInfo[0];
                }

                System.Collections.Generic.List<FileInfo> listsound = new System.Collections.Generic.List<FileInfo>();
                listsound.AddRange(directory_.GetFiles("*.WAV", SearchOption.TopDirectoryOnly));
                return listsound.ToArray();
            }
            catch
            {
                return new FileInfo[0];
            }
        }

        public static string[] GetLogicalDrives()
        {
            return Directory.GetLogicalDrives();
        }

        /// <summary>
        /// Maps the native drive code to DriveType: codes 2 to 5 become Removable, Fixed, Remote
        /// and CDRom, and any other code, such as 0 or 1, becomes Unknown.
        /// </summary>
        public static DriveType GetDriveType(string path)
        {
            // The native call needs an ANSI string pointer; this buffer is freed below once either
            // branch has produced a code.
            IntPtr lpString = Marshal.StringToCoTaskMemAnsi(path);
            int num;
            try
            {
                num = GetDriveType(lpString);
            }
            catch (DllNotFoundException)
            {
                // Without kernel32 (Mono on Linux) DriveInfo gives the same drive type codes.
                num = (int)new DriveInfo(path).DriveType;
            }
            Marshal.FreeCoTaskMem(lpString);
            switch (num)
            {
                case 2:
                    return DriveType.Removable;

                case 3:
                    return DriveType.Fixed;

                case 4:
                    return DriveType.Remote;

                case 5:
                    return DriveType.CDRom;
            }
            return DriveType.Unknown;
        }

        /// <summary>
        /// Gives the text shown for a drive type; any value not listed also falls back to
        /// "Unknown".
        /// </summary>
        public static string GetDisplayString(DriveType driveType)
        {
            switch (driveType)
            {
                case DriveType.CDRom:
                    return "Compact Disc";

                case DriveType.Fixed:
                    return "Local Disc";

                case DriveType.Remote:
                    return "Network Drive";

                case DriveType.Removable:
                    return "Removable Drive";

                case DriveType.Unknown:
                    return "Unknown";
            }
            return "Unknown";
        }

        /// <summary>
        /// Builds a flag string in the fixed order A, C, H, R, each letter followed by a space; for
        /// Archive|ReadOnly the result is "A R ", and with none of these flags it is empty.
        /// </summary>
        public static string GetDisplayString(FileAttributes fileAttributes)
        {
            string str = string.Empty;
            if ((fileAttributes & FileAttributes.Archive) == FileAttributes.Archive)
            {
                str = str + "A ";
            }
            if ((fileAttributes & FileAttributes.Compressed) == FileAttributes.Compressed)
            {
                str = str + "C ";
            }
            if ((fileAttributes & FileAttributes.Hidden) == FileAttributes.Hidden)
            {
                str = str + "H ";
            }
            if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                str = str + "R ";
            }
            return str;
        }

        /// <summary>
        /// Asks the shell for the type description of the file, read from szTypeName; the return
        /// value of SHGetFileInfo is not checked.
        /// </summary>
        public string GetFileType(string fileName)
        {
            SHFILEINFO psfi = new SHFILEINFO();
            
            SHGetFileInfo(fileName, 0, ref psfi, (uint)Marshal.SizeOf(psfi), SHGFI_TYPENAME);
            return psfi.szTypeName;
        }

        /// <summary>
        /// Extracts the first icon (index 0) from the file; the caller receives the native handle
        /// so it can destroy it later, for example through IconHandles.
        /// </summary>
        public static Icon IconFromFile(string fileName, IconSize iconSize, out IntPtr handle)
        {
            return IconFromFile(fileName, iconSize, 0, out handle);
        }

        private static Icon IconFromFile(string fileName, IconSize iconSize, int index, out IntPtr handle)
        {
            handle = IntPtr.Zero;
            try
            {
                StringBuilder lpszFile = new StringBuilder(fileName);
                // Called with index -1 and zero icons requested, ExtractIconEx returns how many
                // icons the file holds; a file with no icons gives 0, so index 0 is out of range
                // and null is returned.
                int num = ExtractIconEx(lpszFile, -1, null, null, 0);
                if (index >= num)
                {
                    return null;
                }
                IntPtr[] phIconLarge = new IntPtr[1];
                // The single-slot array is passed as the small icon argument for IconSize.Small
                // and as the large one otherwise, so it holds whichever size was requested.
                if (iconSize == IconSize.Small)
                {
                    ExtractIconEx(lpszFile, index, null, phIconLarge, 1);
                }
                else
                {
                    ExtractIconEx(lpszFile, index, phIconLarge, null, 1);
                }
                handle = phIconLarge[0];
                return Icon.FromHandle(phIconLarge[0]);
            }
            catch (Exception exception)
            {
                exception.ToString();
                handle = IntPtr.Zero;
                return null;
            }
        }

        /// <summary>
        /// Gets the shell's icon for a file type from its extension alone; SHGFI_USEFILEATTRIBUTES
        /// means no file with that extension has to exist.
        /// </summary>
        public static Icon IconFromFileExtension(string fileExtension, IconSize iconSize, out IntPtr handle)
        {
            handle = IntPtr.Zero;
            try
            {
                // Accepts the extension with or without its dot: "wav" becomes ".wav", while
                // ".wav" is used as it is.
                if (!fileExtension.StartsWith("."))
                {
                    fileExtension = "." + fileExtension;
                }
                SHFILEINFO psfi = new SHFILEINFO();

                // The numeric value of iconSize is ORed into the flags, so it decides which extra
                // shell flags go with the request.
                SHGetFileInfo(fileExtension, 0, ref psfi, (uint)Marshal.SizeOf(psfi), SHGFI_USEFILEATTRIBUTES | SHGFI_ICON | (uint)iconSize);
                handle = psfi.hIcon;
                return Icon.FromHandle(psfi.hIcon);
            }
            catch (Exception exception)
            {
                exception.ToString();
                handle = IntPtr.Zero;
                return null;
            }
        }

        /// <summary>
        /// Copies with overwriting switched on.
        /// </summary>
        public bool CopyFileSystemObject(UltraListViewItem itemFrom, UltraListViewItem itemTo)
        {
            return this.CopyFileSystemObject(itemFrom, itemTo, true);
        }

        /// <summary>
        /// A folder source copies only its top-level .WAV files into the target; a file source is
        /// copied on its own.
        /// </summary>
        public bool CopyFileSystemObject(UltraListViewItem itemFrom, UltraListViewItem itemTo, bool IsOverWrite)
        {
            // フォルダ内存在確認            
            if (VerifyFileSystemObject(itemFrom.Tag) == false)
            {
                return false;
            }

            try
            {
                bool flag = false;
                DirectoryInfo tag = itemFrom.Tag as DirectoryInfo;
                FileInfo info2 = itemFrom.Tag as FileInfo;
                if (info2 == null && tag != null)
                {
                    FileInfo[] filearray = this.GetFiles(itemFrom);
                    // Stops at the first file that fails and returns false; files already copied
                    // stay at the target.
                    foreach (FileInfo f in filearray)
                    {
                        flag = this.CopyFile(f.FullName, itemTo, IsOverWrite);
                        if (flag == false)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Also reached when Tag is neither type, but VerifyFileSystemObject has
                    // already returned false for that case.
                    return this.CopyFile(info2.FullName, itemTo, IsOverWrite);
                }
                // Reached after a folder source has been copied, including a folder with no files,
                // and reports true.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// When the target is a folder, the source is copied into the folder under its own name.
        /// </summary>
        private bool CopyFile(string sourceFileName, UltraListViewItem itemTo, bool IsOverWrite)
        {
            // フォルダ内存在確認            
            if (VerifyFileSystemObject(itemTo.Tag) == false)
            {
                return false;
            }

            try
            {
                bool flag = false;
                // Example: source D:\a\x.wav with a target folder E:\snd gives E:\snd\x.wav; a
                // target that is a file is overwritten in place when IsOverWrite allows it.
                DirectoryInfo tag = itemTo.Tag as DirectoryInfo;
                FileInfo info2 = itemTo.Tag as FileInfo;
                if (info2 == null && tag != null)
                {
                    flag = this.CopyFile(sourceFileName, Path.Combine(tag.FullName, Path.GetFileName(sourceFileName)), IsOverWrite);
                    return flag;
                }
                else
                {
                    return this.CopyFile(sourceFileName, info2.FullName, IsOverWrite);
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Lowest level of the copy chain; the result is confirmed by checking that the destination
        /// exists, and an exception such as an existing target with IsOverWrite false gives false.
        /// </summary>
        private bool CopyFile(string sourceFileName, string destFileName, bool IsOverWrite)
        {
            try
            {
                File.Copy(sourceFileName, destFileName, IsOverWrite);
                return File.Exists(destFileName);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// For a folder, newPath is the folder's own full new path; for a file, newPath is the
        /// destination folder and the file keeps its name.
        /// </summary>
        public bool MoveFileSystemObject(UltraListViewItem item, string newPath)
        {
            // フォルダ内存在確認     
            if (VerifyFileSystemObject(item.Tag) == false)
            {
                return false;
            }

            try
            {
                DirectoryInfo tag = item.Tag as DirectoryInfo;
                FileInfo info3 = item.Tag as FileInfo;
                string str = string.Empty;
                if (tag != null)
                {
                    str = string.Format("{0}", newPath);
                    System.IO.Directory.Move(tag.FullName, str);
                    // The item's Key is set to the new full path before the refresh, because
                    // RefreshFileSystemObject finds the new entry by comparing FullName with Key.
                    item.Key = str;
                    this.RefreshFileSystemObject(item);
                }
                else if (info3 != null)
                {
                    // Example: file D:\a\x.wav moved with newPath E:\b goes to E:\b\x.wav.
                    str = string.Format("{0}\\{1}", newPath, info3.Name);
                    System.IO.Directory.Move(info3.FullName, str);
                    item.Key = str;
                    this.RefreshFileSystemObject(item);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Folders are deleted recursively with all their contents; success is confirmed by
        /// checking that the path no longer exists.
        /// </summary>
        public bool DeleteFileSystemObject(UltraListViewItem item)
        {
            // フォルダ内存在確認     
            if (VerifyFileSystemObject(item.Tag) == false)
            {
                return false;
            }

            try
            {
                DirectoryInfo tag = item.Tag as DirectoryInfo;
                FileInfo info2 = item.Tag as FileInfo;
                if (tag != null)
                {
                    Directory.Delete(tag.FullName, true);
                    return !Directory.Exists(tag.FullName);
                }
                if (info2 != null)
                {
                    File.Delete(info2.FullName);
                    return !File.Exists(info2.FullName);
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only a folder item can hold a new subfolder; a file item returns false.
        /// </summary>
        public bool CreateFolderSystemObject(UltraListViewItem item, string TargetName)
        {
            // フォルダ内存在確認     
            if (VerifyFileSystemObject(item.Tag) == false)
            {
                return false;
            }

            try
            {
                DirectoryInfo tag = item.Tag as DirectoryInfo;
                if (tag == null)
                {
                    return false;
                }
                string path = string.Format("{0}\\{1}", tag.FullName, TargetName);
                DirectoryInfo info2 = new DirectoryInfo(path);
                // Create does not fail when the folder already exists, so an existing name also
                // returns true.
                info2.Create();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Keeps the object in its current folder and replaces only its name, then updates Key and
        /// Tag the same way the move does.
        /// </summary>
        public bool RenameFileSystemObject(UltraListViewItem item, string newName)
        {
            // フォルダ内存在確認     
            if (VerifyFileSystemObject(item.Tag) == false)
            {
                return false;
            }

            try
            {
                DirectoryInfo tag = item.Tag as DirectoryInfo;
                FileInfo info3 = item.Tag as FileInfo;
                string str = string.Empty;
                if (tag != null)
                {
                    // For a drive root such as D:\, Parent is null, so this line throws and the
                    // catch returns false.
                    str = string.Format("{0}\\{1}", tag.Parent.FullName, newName);
                    Directory.Move(tag.FullName, str);
                    item.Key = str;
                    this.RefreshFileSystemObject(item);
                }
                else if (info3 != null)
                {
                    str = string.Format("{0}\\{1}", info3.DirectoryName, newName);
                    Directory.Move(info3.FullName, str);
                    item.Key = str;
                    this.RefreshFileSystemObject(item);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        //原則以下のフォルダ・ファイルは操作できないようにする
        //フォルダ → C:\ と C:\Windows を含むフォルダ
        //ファイル  → 拡張子が exe dll sys のファイル
        private bool VerifyFileSystemObject(object fileSystemObject)
        {
            // Returns false for a Tag that is neither type, for the C:\ root and for any folder
            // path containing c:\windows, and for files whose extension contains exe, dll or sys;
            // the comparison ignores case.
            DirectoryInfo directory = fileSystemObject as DirectoryInfo;
            FileInfo file = fileSystemObject as FileInfo;

            if (directory == null && file == null)
            {
                return false;
            }
            else
            {
                if (directory != null)
                {
                    //フォルダの場合は C:\ または C:\Windows を含む場合は操作不可
                    if (directory.FullName.ToLower() == "c:\\" ||
                        directory.FullName.ToLower().IndexOf("c:\\windows") >= 0)
                    {
                        return false;
                    }
                }
                else if (file != null)
                {
                    //ファイルの場合は拡張子が.exe .dll .sys のものは操作不可
                    if (file.Extension.ToLower().IndexOf("exe") >= 0 ||
                        file.Extension.ToLower().IndexOf("dll") >= 0 ||
                        file.Extension.ToLower().IndexOf("sys") >= 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces the item's stale Tag with a fresh DirectoryInfo or FileInfo for the path now
        /// held in Key.
        /// </summary>
        private void RefreshFileSystemObject(UltraListViewItem item)
        {
            DirectoryInfo info = item.Tag as DirectoryInfo;
            FileInfo info2 = item.Tag as FileInfo;
            if ((info != null) || (info2 != null))
            {
                // The search runs in the parent folder of the old Tag, so Tag is replaced only
                // when the new path lies in that same folder; if there is no exact, case-sensitive
                // FullName match, Tag is left as it was.
                DirectoryInfo info3 = (info != null) ? info.Parent : info2.Directory;
                if (info != null)
                {
                    DirectoryInfo[] directories = info3.GetDirectories();
                    for (int j = 0; j < directories.Length; j++)
                    {
                        if (directories[j].FullName == item.Key)
                        {
                            item.Tag = directories[j];
                            return;
                        }
                    }
                }
                else
                {
                    FileInfo[] files = info3.GetFiles();
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (files[i].FullName == item.Key)
                        {
                            item.Tag = files[i];
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Destroys every native icon handle stored in IconHandles; the list itself is not cleared.
        /// </summary>
        public void OnDispose()
        {
            ArrayList iconHandles = this.IconHandles;
            for (int i = 0; i < iconHandles.Count; i++)
            {
                IntPtr hIcon = (IntPtr)iconHandles[i];
                DestroyIcon(hIcon);
            }
        }
    }
}
