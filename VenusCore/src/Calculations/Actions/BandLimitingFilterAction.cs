/*
 * Wraps a band-limiting filter as one calculation step that takes a single block and returns a
 * single block. InitBuff must run before Func, because Func writes the filtered samples into one
 * of two preallocated buffers and returns that buffer with the input's size. The first Func call
 * after construction or ResetFunc passes PERSISTENT_OFF to the filter, and every later call passes
 * PERSISTENT_ON.
 */
using System;
using System.Linq.Expressions;
using Drameza.CalculationModule;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calculations.Actions {
    public class BandLimitingFilterAction : CalcAction {
        public override void InitBuff() {
            this.buff01 = new double[this.oneBlockSize];
            this.buff02 = new double[this.oneBlockSize];
        }

        public override void DeleteBuff() {
            this.buff01 = null;
            this.buff02 = null;
        }

        /// <summary>
        /// Flipping between two buffers means the result returned by one call is not overwritten by
        /// the very next call, only by the call after that.
        /// </summary>
        private double[] GetBuff() {
            this.buffSwitch = !this.buffSwitch;
            return this.buffSwitch ? this.buff01 : this.buff02;
        }

        public BandLimitingFilterAction(int rate, BandLimitingFilter.BandLimitingFilterType type, int size)
            : base(new RollAction[0]) {
            bandLimitingFilter = new BandLimitingFilter();
            bandLimitingFilter.SetParam(rate, type);
            this.flgPersistent = FlgPersistent.PERSISTENT_OFF;
			oneBlockSize = size;
        }

        public override object Func(object arg) {
            var input = (Output<double[]>)arg;
            var buff = this.GetBuff();
            bandLimitingFilter.Exec(input.data, input.size, this.flgPersistent, buff);
            // The flag is switched after the first Exec, so only the first block after
            // construction or a reset runs with PERSISTENT_OFF.
            this.flgPersistent = FlgPersistent.PERSISTENT_ON;
            return new Output<double[]> { data = buff, size = input.size };
        }

        protected override void ResetFunc()
        {
            // The next Func call then behaves like the first one after construction.
            this.flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        private BandLimitingFilter bandLimitingFilter;

        FlgPersistent flgPersistent;

        private int oneBlockSize;



        private double[] buff01;
        private double[] buff02;
        private bool buffSwitch;

        public override void Dispose() {
            this.buff01 = this.buff02 = null;
            this.Reset();
        }
    }
}
