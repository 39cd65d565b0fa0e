/*
 * Checks parts of the calculation layer one by one: a case-insensitive INI key lookup, octave
 * levels that stay the same after a POA update, the integration a GV parameter gets when it is
 * reloaded from XML, and Leq actions passing results to the action given at construction. The
 * octave test reuses Open and Calc from CalcContextTests, so it first runs a generated tone
 * through the full read-and-calc path.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.Oct;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using Xunit;
using static Drameza.CalculationModule.IntegralDifferentialFilter;

namespace Venus.Tests
{
    public class CalcFactoryTests
    {
        [Fact]
        public void IniKeysAreFoundWhateverTheirLetterCase()
        {
            var path = Path.GetTempFileName();
            // The key is written in upper case and read back in mixed case, so the test passes
            // only if the lookup ignores letter case.
            File.WriteAllText(path, "PRODUCT TYPE=SX-A1WR\r\n");
            Assert.Equal("SX-A1WR", new IniReaderFactory().Make(path).GetValue("Product Type"));
        }

        [Fact]
        public void OctaveLevelsKeepTheIntegralOffsetWhenThePoaIsUpdated()
        {
            var ch = CalcContextTests.Open(TestWav.Tone(1000, 0.5));
            ch.Parameter.Analysis.FreqAnalysisType = FreqAnalysisType.OCT;
            ch.Parameter.Analysis.IntegralDifferential = IntegralDifferential.Integral1;
            CalcContextTests.Calc(ch);
            // ToArray keeps a copy of the levels as first computed, so the later comparison is not
            // made against whatever the context holds after UpdatePoa.
            var made = ch.FreqOctCalcContext.leqValues.ToArray();

            new OctCalcDataFactory().UpdatePoa(ch.Parameter.ToCalcParameter(ch.Project), ch.FreqOctCalcContext);

            // Integral1 gives the levels an integration offset; each band staying within ±0.01 of
            // its earlier value shows UpdatePoa kept that offset (Zip pairs the bands by index).
            Assert.All(made.Zip(ch.FreqOctCalcContext.leqValues, (a, b) => a - b), d => Assert.InRange(d, -0.01, 0.01));
        }

        [Theory]
        [InlineData(Dimmention.Acc, IntegralDifferential.None)]
        [InlineData(Dimmention.Vel, IntegralDifferential.Integral1)]
        public void GvSettingsLoadedFromAFileIntegrateAsTheirTimeDimensionNeeds(Dimmention dimension, IntegralDifferential integral)
        {
            TestApp.Start();
            // Only Dimensional is set before the save, so the IntegralDifferential read back after
            // Load must come from the dimension: none for acceleration, one integration for
            // velocity.
            var doc = new XDocument(new XElement("Root", new GvAnalysisParameter { Dimensional = dimension }.ToXElement()));
            var loaded = new GvAnalysisParameter();
            loaded.Load(doc);
            Assert.Equal(integral, loaded.IntegralDifferential);
        }

        /// <summary>Runs one block of silence through the action and returns what its next action received.</summary>
        static object Forwarded(Func<RollAction, CalcAction> make)
        {
            object got = null;
            // The DelegateRollAction is the last action in the chain and records what reaches it;
            // got stays null if nothing is forwarded.
            var action = make(new DelegateRollAction(o => got = o));
            action.InitBuff();
            action.Run(new Output<double[]> { data = new double[4096], size = 4096 });
            // EndWait is called before got is returned, so got is read only after the action's
            // wait has ended.
            action.EndWait();
            return got;
        }

        [Fact]
        public void LeqActionsForwardTheirResultsToTheNextActionsGivenAtConstruction()
        {
            // Each action must pass an array of Output<double[]> to the next action, not a single
            // output.
            Assert.IsType<Output<double[]>[]>(Forwarded(next => new LeqProcessAction(48000, 4096, 16, next)));
            Assert.IsType<Output<double[]>[]>(Forwarded(next => new Vm56LeqProcessAction(48000, 4096, 16, next)));
        }
    }
}
