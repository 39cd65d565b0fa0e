using System;
using System.IO;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using VenusDialogController;
using Xunit;

namespace Venus.Tests.DialogController
{
    /// <summary>The folder dialog's tree under Desktop, which also holds the MyComputer node.</summary>
    public class DesktopFolderTreeTests
    {
        [Fact]
        public void ADesktopWithOneFolderShowsThatFolder()
        {
            var desktop = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "desktop-" + Guid.NewGuid().ToString("N")));
            desktop.CreateSubdirectory("only");
            // Mono finds the Desktop through the XDG user dirs; the variable points it at this folder.
            var saved = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop.FullName);
            try
            {
                // As the dialog fills its tree and then expands Desktop.
                var tree = new UltraTree();
                var navigation = new NavigationManager { OpenForm = new frmFolderMain() };
                navigation.PopulateRoot(tree);
                navigation.PopulateChildFolders(tree.Nodes[navigation.DesktopNodeKey]);

                Assert.Equal(new[] { "MyComputer", "Desktop" + Path.Combine(desktop.FullName, "only") }, tree.Nodes[navigation.DesktopNodeKey].Nodes.Select(n => n.Key));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", saved);
            }
        }
    }
}
