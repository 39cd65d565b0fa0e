/*
 * Passes each block through an InvertProcess and returns the result in one of two alternating
 * buffers, so a returned block is not overwritten by the next call. The output is reported as one
 * sample shorter than the input: a block of size 1024 comes out with size 1023. InitBuff must run
 * before Func. The action keeps no state between blocks, so its reset does nothing.
 */
using System;
using VenusCore.Gears.Calculations.Actions;
using Drameza.CalculationModule;

namespace VenusCore.Gears.Calculations.Actions
{
    public class InvertProcessAction : CalcAction
    {
        private InvertProcess invertProcess;
        private int oneBlockSize;
        private double[] buff01;
        private double[] buff02;
        private bool buffSwitch;

        public override void InitBuff()
        {
            this.buff01 = new double[this.oneBlockSize];
            this.buff02 = new double[this.oneBlockSize];
        }

        public override void DeleteBuff()
        {
            this.buff01 = null;
            this.buff02 = null;
        }

        private double[] GetBuff()
        {
            buffSwitch = !buffSwitch;
            return (this.buffSwitch) ? this.buff01 : this.buff02;
        }


        public InvertProcessAction(int size)
            : base()
        {
            this.invertProcess = new InvertProcess();
            this.oneBlockSize = size;
        }

        public override object Func(object arg)
        {
            var input = (Output<double[]>)arg;
            var buff = this.GetBuff();

            this.invertProcess.Exec(input.data, input.size, buff);

            return new Output<double[]>() { data = buff, size = input.size - 1 };
        }

        protected override void ResetFunc()
        {

        }

        public override void Dispose()
        {
            buff01 = buff02 = null;
            this.Reset();
        }
    }
}
