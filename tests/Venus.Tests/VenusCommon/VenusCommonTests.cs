using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using VenusCommon;
using VenusCore.Gears.ModeManager;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project.CommandLine;
using Xunit;

namespace Venus.Tests
{
    public class VenusCommonTests
    {
        // The text the shipped language file holds for a key.
        static string LangText(string key)
        {
            var file = Path.Combine("ConfigFiles", "lang-" + ApplicationConfig.Instance.Language + ".xml");
            return XDocument.Load(file).Root.Element(key).Attribute("value").Value;
        }

        // Shows a message box and returns its caption and text once it is up, then closes it.
        static string[] ShowMsgBox(Func<DialogResult> show)
        {
            string[] seen = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) { return; }
                timer.Stop();
                seen = new[] { box.Text, (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box) };
                box.Close();
            };
            timer.Start();
            show();
            timer.Dispose();
            return seen;
        }

        [Fact]
        public void MsgBoxShowsTheTextOfAKeyFromTheLanguageFile()
        {
            var seen = ShowMsgBox(() => MsgBox.Show("MESSAGE_TEXT_CATCH_EXCEPTION", message: "detail"));

            Assert.Equal(LangText("MESSAGE_TITLE_COMMON"), seen[0]);
            Assert.Equal(LangText("MESSAGE_TEXT_CATCH_EXCEPTION") + Environment.NewLine + "detail", seen[1]);
        }

        [Fact]
        public void MsgBoxShowsAMissingKeyItself()
        {
            var seen = ShowMsgBox(() => MsgBox.ShowFormat("NO_SUCH_KEY_{0}", 1));

            Assert.Equal("NO_SUCH_KEY_{0}", seen[1]);
        }

        [Fact]
        public void AFileNotFoundIsShownWithItsOwnMessageAndTheCallbackRuns()
        {
            var called = false;
            Action fail = () => { throw new FileNotFoundException(); };

            var seen = ShowMsgBox(() => { fail.ToShowException(() => called = true); return DialogResult.OK; });

            Assert.Equal(LangText("MESSAGE_TEXT_CATCH_FILENOTFOUND_EXCEPTION"), seen[1]);
            Assert.True(called);
        }

        [Fact]
        public void CoreGivesDefaultMarkerNamesFromTheLanguageFile()
        {
            var info = Core.Instance.Project.AppSetting.DialogInfo;

            Assert.Equal(string.Format(LangText("defaultMarkerName"), "1"), info.MarkerTypeNameIn01);
            Assert.Equal(string.Format(LangText("defaultMarkerName"), "10"), info.MarkerTypeNameIn10);
        }

        [Fact]
        public void CoreProjectHoldsChannelsOfAnOpenedFile()
        {
            var path = TestWav.Tone(1000, 0.5);
            var order = new ReadWavFiles(fs => true, fs => { }).GetFileList(new[] { path });

            var ch = Core.Instance.Project.LoadFile(order);

            Assert.True(ch >= 0);
            Assert.Contains(Core.Instance.Project.ChContexts, c => c.IsLoaded);

            // A backup leaves a fresh project in use; restoring brings the opened one back.
            var opened = Core.Instance.Project;
            Core.Instance.BackUp();
            Assert.NotSame(opened, Core.Instance.Project);
            Core.Instance.Restore();
            Assert.Same(opened, Core.Instance.Project);
        }

        [Fact]
        public void WithoutAKeyHaspInfoSetsViewerMode()
        {
            Assert.False(HaspInfo.Instance().IsHaspKey);
            Assert.IsType<AS70Mode>(ModeManager.New().CurrentMode);
        }
    }
}
