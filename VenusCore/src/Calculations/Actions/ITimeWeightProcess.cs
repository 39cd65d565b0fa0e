/*
 * SetParam takes an input rate and a weighting and reports a thinning rate; Exec fills
 * caller-allocated linear and level arrays and reports how many entries it wrote.
 */
using Drameza.CalculationModule;
using System;

namespace VenusCore.Gears.Calculations.Actions
{
    public interface ITimeWeightProcess : IDisposable
    {
        void Exec(double[] inputWave, int inputSize, FlgPersistent flgPersistent, double[] outputLinear, double[] outputLevel, out int outputSize);
        void SetParam(int inputFs, int timeWeighting, out int outputThiningRate);
    }
}
