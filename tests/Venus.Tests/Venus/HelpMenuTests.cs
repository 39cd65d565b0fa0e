using System.IO;
using System.Reflection;
using Venus.Views;
using VenusCore.FileReader;
using VenusCore.Gears.Parameters;
using Xunit;

namespace Venus.Tests
{
    public class HelpMenuTests
    {
        /// <summary>Help > Help opens help{Language}.html from the program's folder: the build puts it there.</summary>
        [Fact]
        public void TheHelpPageOfTheConfiguredLanguageIsInTheProgramsFolder()
        {
            TestApp.Start();
            var name = string.Format(new XMLFileRead().GetXMLString("HelpFileName"), ApplicationConfig.Instance.Language);

            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(typeof(VenusMain).Assembly.Location), name)), name);
        }

        /// <summary>Help > Version Information shows Application.ProductVersion, the program's informational version.</summary>
        [Fact]
        public void TheProgramCarriesTheInstallersVersion()
        {
            Assert.Equal("1.0.0.0", typeof(VenusMain).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion);
        }
    }
}
