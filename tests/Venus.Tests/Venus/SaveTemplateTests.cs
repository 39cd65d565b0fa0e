using System;
using System.Windows.Forms;
using Venus.Views;
using Xunit;

namespace Venus.Tests
{
    /// <summary>
    /// Saving a template asks for its name: a blank name is refused, a new valid name is taken.
    /// </summary>
    public class SaveTemplateTests
    {
        private static SaveTemplate Enter(string name)
        {
            var dialog = new SaveTemplate();
            dialog.Show();
            dialog.Controls.Find("txtTemplateName", true)[0].Text = name;
            ((Button)dialog.Controls.Find("btnSaveTemplate", true)[0]).PerformClick();
            return dialog;
        }

        [Fact]
        public void ANewValidNameIsTaken()
        {
            var name = "template " + Guid.NewGuid().ToString("N");
            using (var dialog = Enter(name))
            {
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal(name, dialog.SaveTemplateName);
            }
        }

        [Fact]
        public void ABlankNameIsRefused()
        {
            using (var dialog = Enter("   "))
            {
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Null(dialog.SaveTemplateName);
            }
        }
    }
}
