/*
 * Declares the shell-related enums used for icon lookup and the SHFILEINFO struct marshalled to
 * the Win32 shell API.
 */
using System;
using System.Runtime.InteropServices;

namespace VenusDialogController
{
    /// <summary>
    /// WindowsExplorerにイメージを表示する
    /// </summary>
    public enum IconName : int
    {
        /// <summary>
        /// The declaration order sets each member's int value, which IconManager uses as its cache
        /// index; the names also form the resource file names.
        /// </summary>
        CDRom, Desktop, FolderLarge, FolderMedium, FolderOpenSmall,
        FolderSmall, LocalDisc, MyComputer, NetworkDrive, RemovableDrive
    }

    public enum DriveType : int
    {
        Unknown = 0, Removable = 2, Fixed = 3, Remote = 4, CDRom = 5
    }

    public enum IconSize : uint
    {
        Large, Small
    }

    /// <summary>
    /// The field order and fixed string sizes must match the native struct, where 260 is MAX_PATH.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct SHFILEINFO
    {
        public IntPtr hIcon;
        public IntPtr iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;

    };

}
