using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace Venus.Tests
{
    /// <summary>
    /// Gives the tests what the program has at start: an entry assembly (ApplicationConfig reads
    /// Application.config beside it; the test project copies the one Venus ships), and the core's
    /// controllers first touched outside xunit's test context (the program touches them on its UI thread).
    /// </summary>
    static class TestApp
    {
        static readonly object gate = new object();
        static bool started;

        public static void Start()
        {
            lock (gate)
            {
                if (started) return;
                var dir = AppDomain.CurrentDomain.BaseDirectory;
                if (Assembly.GetEntryAssembly() == null)
                {
                    // xunit's app domain has no entry assembly; running an empty exe in it makes that exe the entry assembly.
                    var ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("TestEntry"), AssemblyBuilderAccess.Save, dir);
                    var tb = ab.DefineDynamicModule("TestEntry", "TestEntry.exe").DefineType("Program");
                    var main = tb.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
                    main.GetILGenerator().Emit(OpCodes.Ret);
                    tb.CreateType();
                    ab.SetEntryPoint(main);
                    ab.Save("TestEntry.exe");
                    AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(dir, "TestEntry.exe"));
                }

                // Settings and temporary projects are kept beside the tests, not in the user's folder, which the
                // program reads its saved settings from at start.
                ApplicationConfig.Instance.WorkDirectory = Path.Combine(dir, "work");

                // DataContextController keeps an AsyncOperation of the context it is first touched in; in xunit's
                // test context that operation would count as pending and keep each passing test waiting.
                Task.Run(() =>
                {
                    RuntimeHelpers.RunClassConstructor(typeof(DataContextController).TypeHandle);
                    WaitEventManager.Cluster.ToString();
                }).Wait();
                started = true;
            }
        }
    }
}
