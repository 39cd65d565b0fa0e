/*
 * Exercises VenusCommon's message boxes, exception display, language lookups, Core project
 * switching, monitor synchronisation and mode selection against the process-wide singletons that
 * TestApp.Start prepares. Expected strings come from the shipped language XML rather than from
 * literals, so the tests hold for whatever language ApplicationConfig is set to. Message box tests
 * go through ShowMsgBox, which lets the modal call run while a WinForms timer finds the box,
 * records its caption and body, and closes it. The collection runs alone because ShowMsgBox takes
 * the last open MessageBoxForm, which a parallel test could also have opened.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCommon.Interface;
using VenusCommon.Project;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.ModeManager;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project.CommandLine;
using Xunit;

namespace Venus.Tests
{
    // Alone, so that the message box a test closes is its own.
    [CollectionDefinition("VenusCommon", DisableParallelization = true)]
    [Collection("VenusCommon")]
    public class VenusCommonTests
    {
        /// <summary>
        /// TestApp.Start returns at once after its first run, so every test instance can call it
        /// cheaply.
        /// </summary>
        public VenusCommonTests() { TestApp.Start(); }

        // The text the shipped language file holds for a key.
        static string LangText(string key)
        {
            // The file name follows the configured language: a language of X reads
            // ConfigFiles/lang-X.xml relative to the working directory.
            var file = Path.Combine("ConfigFiles", "lang-" + ApplicationConfig.Instance.Language + ".xml");
            // A key with no element in the file makes Element return null and this line throw, so
            // the test fails rather than comparing against nothing.
            return XDocument.Load(file).Root.Element(key).Attribute("value").Value;
        }

        // Shows a message box and returns its caption and text once it is up, then closes it.
        static string[] ShowMsgBox(Func<DialogResult> show)
        {
            string[] seen = null;
            // A WinForms timer ticks through the message loop, which the modal box pumps, so the
            // tick fires while show is still blocked.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) { return; }
                // Stopped before Close so a later tick cannot catch the same box again while it is
                // closing.
                timer.Stop();
                // The body sits in the private field msgbox_text, read by reflection; if that
                // field is renamed, GetField returns null and this line throws.
                seen = new[] { box.Text, (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box) };
                box.Close();
            };
            timer.Start();
            // Returns once the box is closed; if show opens no box, no tick finds one and seen
            // stays null.
            show();
            timer.Dispose();
            return seen;
        }

        [Fact]
        public void MsgBoxShowsTheTextOfAKeyFromTheLanguageFile()
        {
            var seen = ShowMsgBox(() => MsgBox.Show("MESSAGE_TEXT_CATCH_EXCEPTION", message: "detail"));

            Assert.Equal(LangText("MESSAGE_TITLE_COMMON"), seen[0]);
            // The detail passed as message is expected on its own line after the key's text.
            Assert.Equal(LangText("MESSAGE_TEXT_CATCH_EXCEPTION") + Environment.NewLine + "detail", seen[1]);
        }

        [Fact]
        public void MsgBoxShowsAMissingKeyItself()
        {
            // The expected body keeps the placeholder: a missing key is shown unformatted even
            // though an argument is passed.
            var seen = ShowMsgBox(() => MsgBox.ShowFormat("NO_SUCH_KEY_{0}", 1));

            Assert.Equal("NO_SUCH_KEY_{0}", seen[1]);
        }

        [Fact]
        public void AFileNotFoundIsShownWithItsOwnMessageAndTheCallbackRuns()
        {
            var called = false;
            Action fail = () => { throw new FileNotFoundException(); };

            // ToShowException returns nothing, so the lambda returns OK only to fit ShowMsgBox;
            // the box comes up inside the call once the exception is caught.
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

            // The test treats a negative result as a failed load.
            Assert.True(ch >= 0);
            Assert.Contains(Core.Instance.Project.ChContexts, c => c.IsLoaded);
            // The program draws each opened channel's monitor; the main window's tests later close these channels there.
            foreach (var c in Core.Instance.Project.ChContexts.Where(c => c.IsLoaded)) DataContextController.ReadAndCalcMonitorSync(c);

            // A backup leaves a fresh project in use; restoring brings the opened one back.
            var opened = Core.Instance.Project;
            // BackUp and Restore swap whole Project instances, so the checks use reference
            // identity rather than content.
            Core.Instance.BackUp();
            Assert.NotSame(opened, Core.Instance.Project);
            Core.Instance.Restore();
            Assert.Same(opened, Core.Instance.Project);
        }

        [Fact]
        public void ResourceControlLabelsAnEnumValueFromTheLanguageFile()
        {
            var type = typeof(ResourceControl.RESOURCE_0306.PARAMETER);

            Assert.Equal(LangText("RESOURCE_BASIC_PROPERTIES_OF_A"), ResourceControl.Instance.GetValue(type, (int)ResourceControl.RESOURCE_0306.PARAMETER.PROPERTIES_OF_A));
            // 3000 is a value the test expects to have no label, for which GetValue gives null
            // rather than throwing.
            Assert.Null(ResourceControl.Instance.GetValue(type, 3000));
        }

        // A monitor tile as VenusSynchro sees it: it records the band another monitor sends it.
        class Monitor : ISyncMonitorGraphControl
        {
            public Guid UniqueID { get; set; } = Guid.NewGuid();
            /// <summary>
            /// Read when the monitor is built, so Core's project must already hold at least one
            /// channel context.
            /// </summary>
            public ChannelContext ChContext { get; set; } = Core.Instance.Project.ChContexts[0];
            public bool IsSync => true;
            public long[] Band;
            public void SyncMonitorSelectRange(long start, long end, DateTime baseTime) { Band = new[] { start, end }; }
            public void SyncIntersectionRange(long start, long end, DateTime baseTime, bool isFirstSync) { }
            public void UpdateGraph() { }
        }

        [Fact]
        public void AMonitorsBandReachesTheOtherSyncedMonitors()
        {
            Monitor a = new Monitor(), b = new Monitor();
            VenusSynchro.Instance.Add(a);
            VenusSynchro.Instance.Add(b);

            // The monitors are removed before the asserts, so a failing assert still leaves none
            // of them registered in the singleton.
            VenusSynchro.Instance.SyncMonitorSelectRangeForAnalyze(a, 10, 20);
            VenusSynchro.Instance.Remove(a);
            VenusSynchro.Instance.Remove(b);

            Assert.Equal(new long[] { 10, 20 }, b.Band);
            // The sender gets no band back from its own selection.
            Assert.Null(a.Band);
        }

        [Fact]
        public void WithoutAKeyHaspInfoSetsViewerMode()
        {
            // The test machine is expected to have no key; ModeManager.New then starts in
            // AS70Mode.
            Assert.False(HaspInfo.Instance().IsHaspKey);
            Assert.IsType<AS70Mode>(ModeManager.New().CurrentMode);
        }
    }
}
