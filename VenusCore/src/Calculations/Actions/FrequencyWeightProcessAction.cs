/*
 * Applies frequency weighting to each block through a FrequencyWeightProcess that is configured
 * once with a rate and a weighting. The first Exec after construction or ResetFunc receives
 * PERSISTENT_OFF, and later ones receive PERSISTENT_ON. Output alternates between two buffers, so
 * the array returned for one block is not overwritten by the following call.
 */
using System;
using Drameza.CalculationModule;

namespace VenusCore.Gears.Calculations.Actions
{
    public class FrequencyWeightProcessAction : CalcAction
    {
        FrequencyWeightProcess process;
        FlgPersistent flgPersistent;

        double[] buff01, buff02;
        bool buffSwitch;

        int oneBlockSize;

        public FrequencyWeightProcessAction(int rate, int size, FrequencyWeightProcess.FrequencyWeighting weight, params RollAction[] next)
            : base(next)
        {
            oneBlockSize = size;
            process = new FrequencyWeightProcess();
            process.SetParam(rate, weight);

            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        public override void InitBuff()
        {
            buff01 = new double[oneBlockSize];
            buff02 = new double[oneBlockSize];
        }

        public override void DeleteBuff()
        {
            buff01 = null;
            buff02 = null;
        }

        public override object Func(object arg)
        {
            var input = (Output<double[]>)arg;
            var buffer = GetBuff();
            process.Exec(input.data, input.size, flgPersistent, buffer);
            // The flag flips only after the first Exec, so that call alone sees PERSISTENT_OFF.
            flgPersistent = FlgPersistent.PERSISTENT_ON;
            return new Output<double[]>()
            {
                data = buffer,
                size = input.size,
            };
        }

        private double[] GetBuff()
        {
            // The first call flips false to true and returns buff01, and the next call returns
            // buff02. Both buffers come from InitBuff with oneBlockSize elements, and Exec writes
            // input.size values into them.
            buffSwitch = !buffSwitch;
            return buffSwitch ? buff01 : buff02;
        }

        protected override void ResetFunc()
        {
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        public override void Dispose()
        {
            buff01 = buff02 = null;
            Reset();
        }
    }
}
