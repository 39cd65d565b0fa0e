using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Venus.Views;
using VenusCommon;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Project;
using VenusCore.Gears.Project.ProductOpen.SXA1WR;
using Xunit;

namespace Venus.Tests
{
    /// <summary>Opening files in the main window, closing them, and opening them again.</summary>
    public partial class OpenAndCloseTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Posts to the main window's thread.
        class WindowThread : SynchronizationContext
        {
            readonly Control window;
            public WindowThread(Control window) { this.window = window; }
            public override void Post(SendOrPostCallback d, object state) { window.BeginInvoke(d, state); }
        }

        // Opens the files as the command line does and waits until their graphs are made. The core
        // posts its read-and-calc callback to the thread it was first touched on; in the program that
        // is the window's thread, so for this open it is pointed there.
        static void Open(VenusMain main, params string[] paths)
        {
            var saved = PointCoreAt(main);
            try
            {
                typeof(VenusMain).GetMethod("ExecuteCommandLine", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { paths });
                var watch = Stopwatch.StartNew();
                while (Field<bool>(main, "generatingGraphs") && watch.Elapsed.TotalSeconds < 60) Application.DoEvents();
            }
            finally
            {
                CoreAsync.SetValue(null, saved);
            }
        }

        static readonly FieldInfo CoreAsync = typeof(DataContextController).GetField("async", BindingFlags.NonPublic | BindingFlags.Static);

        // Points the core's callbacks at the window's thread and gives back where they went before.
        static object PointCoreAt(VenusMain main)
        {
            var saved = CoreAsync.GetValue(null);
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowThread(main));
            CoreAsync.SetValue(null, AsyncOperationManager.CreateOperation(null));
            SynchronizationContext.SetSynchronizationContext(context);
            return saved;
        }

        static readonly BlockingCollection<Action> UiJobs = new BlockingCollection<Action>();
        static VenusMain main;

        // Runs the job on the program's UI thread, which owns the one main window. The window is
        // started as the program starts without files, its notices answered as they come up, and it
        // stays open as it does while the program runs.
        static void OnUi(Action<VenusMain> job)
        {
            lock (UiJobs)
            {
                if (main == null)
                {
                    TestApp.Start();
                    foreach (var c in Core.Instance.Project.ChContexts.ToArray()) Core.Instance.Project.DeleteContext(c);
                    new Thread(() => { foreach (var next in UiJobs.GetConsumingEnumerable()) next(); }) { IsBackground = true }.Start();
                    Run(() =>
                    {
                        using (var closer = new System.Windows.Forms.Timer { Interval = 50 })
                        {
                            closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList().ForEach(f => f.Close());
                            closer.Start();
                            main = new VenusMain();
                            main.Show();
                        }
                    });
                }
            }
            Run(() => job(main));
        }

        static void Run(Action job)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                UiJobs.Add(() => { try { job(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        // File > Close Wave File until no file is left.
        static void CloseAll(VenusMain main)
        {
            while (Core.Instance.Project.ChContexts[0].IsLoaded) main.DeleteGraphTiles(0, 1);
        }

        [Fact]
        public void AfterClosingEveryFileTheNextFilesGetEnabledTiles()
        {
            OnUi(main =>
            {
                Open(main, TestWav.Tone(1000, 0.5, seconds: 0.5, channels: 2));
                CloseAll(main);

                Open(main, TestWav.Tone(440, 0.5, seconds: 0.5, channels: 2), TestWav.Tone(1000, 0.5, seconds: 0.5, channels: 2));

                var tiles = Field<UltraTilePanel>(main, "graphTilePanel").Tiles.OfType<UltraTile>().ToArray();
                Assert.Equal(4, tiles.Count(t => ((ChannelContext)t.Tag).IsLoaded));
                Assert.All(tiles, t => Assert.True(t.Enabled));
            });
        }

        [Fact]
        public void OpeningAFileEnablesFileInfoAndGraphDelete()
        {
            OnUi(main =>
            {
                CloseAll(main);

                Open(main, TestWav.Tone(1000, 0.5, seconds: 0.5, channels: 2));

                Assert.True(Field<Button>(main, "btnFileInfo").Enabled);
                Assert.True(Field<Button>(main, "btnGraphDelete").Enabled);
            });
        }

        [Fact]
        public void AProductFolderFromTheMenuHandsItsMarkersToTheChannels()
        {
            TestApp.Start();
            // A unit folder with its header and wave, and the marker database beside it.
            var folder = Path.Combine(Path.GetTempPath(), "product_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Unit01", "Wave"));
            File.WriteAllText(Path.Combine(folder, "Unit01", "Unit01.rnh"), "Product Type=SX-A1WR\r\n");
            File.Move(TestWav.Tone(1000, 0.5, seconds: 0.5, channels: 2), Path.Combine(folder, "Unit01", "Wave", "a.wav"));
            using (var c = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = Path.Combine(folder, "a.mkr") }.ConnectionString))
            {
                c.Open();
                foreach (var s in new[]
                {
                    "create table category_table (_id integer primary key, owner text, valid integer, name text)",
                    "create table data_table (_id integer primary key, category_id integer, start_time numeric, end_time numeric, comment text)",
                    "insert into category_table values (1, 'me', 1, 'Noise')",
                    "insert into data_table values (10, 1, 1000, 2000, 'truck')"
                })
                    using (var cmd = new SQLiteCommand(s, c)) cmd.ExecuteNonQuery();
            }

            // The factory File > Open Product Data builds.
            var factory = new OpenOrderFactoryDirector(new OpenOrderFactoryBuilder(new OpenOrderFactoryConverters(k => k, e => { }), k => k)).Build();
            var project = new Project();
            project.LoadFile(factory.Make(folder).Right);

            var loaded = project.ChContexts.Where(ch => ch.IsLoaded).ToArray();
            Assert.Equal(2, loaded.Length);
            Assert.All(loaded, ch => Assert.Equal("truck", ch.Parameter.Markers.Single().Comment));
        }
    }
}
