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
        public void CoreGivesDefaultMarkerNamesFromTheLanguageFile()
        {
            var info = Core.Instance.Project.AppSetting.DialogInfo;

            Assert.Equal(string.Format(LangText("defaultMarkerName"), "1"), info.MarkerTypeNameIn01);
            Assert.Equal(string.Format(LangText("defaultMarkerName"), "10"), info.MarkerTypeNameIn10);
        }

        [Fact]
        public void CoreProjectHoldsChannelsOfAnOpenedFile()
        {
            var path = Path.Combine(Path.GetTempPath(), "venuscommon-" + Guid.NewGuid().ToString("N") + ".wav");
            WriteWav(path, 48000, 48000);
            var order = new ReadWavFiles(fs => true, fs => { }).GetFileList(new[] { path });

            var ch = Core.Instance.Project.LoadFile(order);

            Assert.True(ch >= 0);
            Assert.Contains(Core.Instance.Project.ChContexts, c => c.IsLoaded);
        }

        [Fact]
        public void WithoutAKeyHaspInfoSetsViewerMode()
        {
            Assert.False(HaspInfo.Instance().IsHaspKey);
            Assert.IsType<AS70Mode>(ModeManager.New().CurrentMode);
        }

        // 16-bit mono PCM, a 1 kHz sine.
        static void WriteWav(string path, int rate, int samples)
        {
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(new[] { 'R', 'I', 'F', 'F' }); w.Write(36 + samples * 2);
                w.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' }); w.Write(16);
                w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
                w.Write(new[] { 'd', 'a', 't', 'a' }); w.Write(samples * 2);
                for (int i = 0; i < samples; i++) { w.Write((short)(10000 * Math.Sin(2 * Math.PI * 1000 * i / rate))); }
            }
        }
    }
}
