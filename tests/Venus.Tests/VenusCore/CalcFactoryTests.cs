using System.Xml.Linq;
using VenusCore.Gears.Parameters;
using Xunit;
using static Drameza.CalculationModule.IntegralDifferentialFilter;

namespace Venus.Tests
{
    public class CalcFactoryTests
    {
        [Theory]
        [InlineData(Dimmention.Acc, IntegralDifferential.None)]
        [InlineData(Dimmention.Vel, IntegralDifferential.Integral1)]
        public void GvSettingsLoadedFromAFileIntegrateAsTheirTimeDimensionNeeds(Dimmention dimension, IntegralDifferential integral)
        {
            TestApp.Start();
            var doc = new XDocument(new XElement("Root", new GvAnalysisParameter { Dimensional = dimension }.ToXElement()));
            var loaded = new GvAnalysisParameter();
            loaded.Load(doc);
            Assert.Equal(integral, loaded.IntegralDifferential);
        }
    }
}
