/*
 * Tests the folder dialog's navigation and helpers against temporary directories. NavigateTo
 * builds a directory, lets NavigationManager fill a tree node, and turns the node's folders and
 * the files from GetFiles into list items; Sorted then orders those items with
 * FileSystemSortComparer. Other tests copy one folder into another, call the private new-folder
 * handler on a shown form while a timer closes the message box it raises, and sort list groups by
 * their tagged values. Folders are made under the temp path with a fresh GUID in each name, so
 * runs do not see each other's files.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using VenusCore.FileReader;
using VenusDialogController;
using Xunit;

namespace Venus.Tests.DialogController
{
    /// <summary>
    /// The folder dialog's navigation: the folders and WAV files of a directory, sorted by the
    /// dialog's comparers (folders first, then by value).
    /// </summary>
    public class FolderDialogTests
    {
        // A directory with two folders, two WAV files and a text file; its tree node holds the
        // folders after navigation, and the items list the folders and the WAV files.
        static UltraListViewItem[] NavigateTo()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dialog-" + Guid.NewGuid().ToString("N")));
            // "b" is made before "a", and "Z.WAV" is written before "0.WAV", so any correct order
            // must come from the comparer and not from creation order.
            dir.CreateSubdirectory("b");
            dir.CreateSubdirectory("a");
            File.WriteAllBytes(Path.Combine(dir.FullName, "Z.WAV"), new byte[0]);
            File.WriteAllBytes(Path.Combine(dir.FullName, "0.WAV"), new byte[0]);
            File.WriteAllText(Path.Combine(dir.FullName, "note.txt"), "");

            var tree = new UltraTree();
            // The node's key is the full path and its text is the folder name. Tag carries the
            // DirectoryInfo the navigation is given.
            UltraTreeNode node = tree.Nodes.Add(dir.FullName, dir.Name);
            node.Tag = dir;
            var navigation = new NavigationManager();
            navigation.PopulateChildFolders(node);

            // Folder items take the child node's text as Value and its Tag. File items take the
            // file name and its FileInfo. The expected results have four entries, so note.txt does
            // not come back from GetFiles.
            return node.Nodes.Select(n => new UltraListViewItem { Value = n.Text, Tag = n.Tag })
                .Concat(navigation.FileSystemSupport.GetFiles(node).Select(f => new UltraListViewItem { Value = f.Name, Tag = f }))
                .ToArray();
        }

        static string[] Sorted(UltraListViewItem[] items, Sorting sorting)
        {
            // The comparer reads the sort direction from this column.
            var column = new UltraListViewMainColumn { Sorting = sorting };
            // Array.Sort reorders the caller's array in place. Only the Values are returned for
            // comparison.
            Array.Sort(items, new FileSystemSortComparer(column));
            return items.Select(i => (string)i.Value).ToArray();
        }

        [Fact]
        public void NavigationListsFoldersThenWavFilesInOrder()
        {
            var items = NavigateTo();

            Assert.Equal(new[] { "a", "b", "0.WAV", "Z.WAV" }, Sorted(items, Sorting.Ascending));
        }

        [Fact]
        public void DescendingOrderKeepsFoldersFirst()
        {
            // In descending order the folders still come before the files, and each group is
            // reversed within itself.
            Assert.Equal(new[] { "b", "a", "Z.WAV", "0.WAV" }, Sorted(NavigateTo(), Sorting.Descending));
        }

        [Fact]
        public void CopyingAFolderPutsItsWavFilesBesideTheTargetsOwn()
        {
            var from = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "copy-" + Guid.NewGuid().ToString("N")));
            var to = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "copy-" + Guid.NewGuid().ToString("N")));
            File.WriteAllText(Path.Combine(from.FullName, "A.WAV"), "a");
            File.WriteAllText(Path.Combine(to.FullName, "B.WAV"), "b");

            // Both items carry a DirectoryInfo in Tag, so a whole folder is copied into another.
            bool copied = new NavigationManager().FileSystemSupport.CopyFileSystemObject(new UltraListViewItem { Tag = from }, new UltraListViewItem { Tag = to });

            Assert.True(copied);
            Assert.Equal("a", File.ReadAllText(Path.Combine(to.FullName, "A.WAV")));
            // B.WAV keeps its content, so the copy merges into the target folder and does not
            // replace it.
            Assert.Equal("b", File.ReadAllText(Path.Combine(to.FullName, "B.WAV")));
        }

        [Fact]
        public void NewFolderWhereAFileHasItsNameShowsAMessage()
        {
            TestApp.Start();
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "new-" + Guid.NewGuid().ToString("N")));
            // A file is given the name GetXMLString returns for "newFolderName", so creating the
            // new folder in this directory clashes with it.
            File.WriteAllText(Path.Combine(dir.FullName, new XMLFileRead().GetXMLString("newFolderName")), "");
            var form = new frmFolderMain { DialogType = (int)VenusDialogController.FolderDialogController.DialogType.EXPORT };
            form.Show();
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            // The folder tree is a private field, so it is reached by reflection.
            var tree = (UltraTree)typeof(frmFolderMain).GetField("tvwFolders", flags).GetValue(form);
            var node = tree.Nodes.Add(dir.FullName, dir.Name);
            node.Tag = dir;
            // Selecting the node makes this directory the one the new-folder button acts on.
            node.Selected = true;

            // The message box is modal: a timer closes it once it is up.
            bool shown = false;
            var timer = new Timer { Interval = 50 };
            // The Windows Forms timer ticks on the UI thread, so it still fires while the modal
            // box runs its own message loop.
            timer.Tick += (s, e) =>
            {
                // Looks for the most recently opened form whose type name is MessageBoxForm. Until
                // one exists, the tick does nothing and waits for the next one.
                var box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) { return; }
                timer.Stop();
                shown = true;
                box.Close();
            };
            timer.Start();
            // Invoke blocks until the message box is closed. If no box comes up, it returns with
            // shown still false and the assert fails.
            typeof(frmFolderMain).GetMethod("btnFolderNew_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });
            timer.Dispose();
            form.Close();

            Assert.True(shown);
        }

        [Fact]
        public void GroupsSortByTheirValueAndUntaggedGroupsCountAsEqual()
        {
            IComparer comparer = new GroupByValueSortComparer();
            var groups = new[] { 3, 1, 2 }.Select(v => new UltraListViewGroup { Tag = v }).ToArray();
            // The comparer orders groups by the int in each Tag: 3, 1, 2 becomes 1, 2, 3.
            Array.Sort(groups, comparer);

            Assert.Equal(new object[] { 1, 2, 3 }, groups.Select(g => g.Tag));
            // A group with no Tag compares as equal to a tagged one instead of being ordered
            // before or after it.
            Assert.Equal(0, comparer.Compare(new UltraListViewGroup(), groups[0]));
        }
    }
}
