using System.Linq;
using System.Windows.Forms;
using Venus.Views;
using Xunit;

namespace Venus.Tests
{
    /// <summary>
    /// Saving a template asks for its name: a blank name is refused silently, a name with a
    /// character not allowed in file names is refused with a message.
    /// </summary>
    public class SaveTemplateTests
    {
        // Enters the name and presses the save button; returns the dialog and whether a message box came up.
        private static SaveTemplate Enter(string name, out bool messageShown)
        {
            var dialog = new SaveTemplate();
            dialog.Show();
            dialog.Controls.Find("txtTemplateName", true)[0].Text = name;
            var shown = false;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null) { shown = true; box.Close(); }
            };
            timer.Start();
            ((Button)dialog.Controls.Find("btnSaveTemplate", true)[0]).PerformClick();
            timer.Dispose();
            messageShown = shown;
            return dialog;
        }

        [Fact]
        public void ABlankNameIsRefused()
        {
            bool messageShown;
            using (var dialog = Enter("   ", out messageShown))
            {
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Null(dialog.SaveTemplateName);
                Assert.False(messageShown);
            }
        }

        [Fact]
        public void ANameWithAFileNameCharacterIsRefusedWithAMessage()
        {
            bool messageShown;
            using (var dialog = Enter("room/1", out messageShown))
            {
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Null(dialog.SaveTemplateName);
                Assert.True(messageShown);
            }
        }
    }
}
