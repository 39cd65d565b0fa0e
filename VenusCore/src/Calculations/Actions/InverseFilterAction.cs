/*
 * Applies an InverseFilter to a stream of double blocks as one CalcAction stage. Each Func call
 * filters the incoming block into one of two arrays of length oneBlockSize and returns it with the
 * input's size. The first call after construction or ResetFunc passes PERSISTENT_OFF, and every
 * later call passes PERSISTENT_ON, so the filter treats blocks as one continuous signal until a
 * reset. InitBuff must have run before Func, since GetBuff hands out the arrays it allocates.
 */
using System;
using Drameza.CalculationModule;
namespace VenusCore.Gears.Calculations.Actions
{
    /// <summary>
    /// 逆フィルターを掛けるアクション
    /// </summary>
    public class InverseFilterAction : CalcAction
    {
        InverseFilter inverseFilter;
        FlgPersistent flgPersistent;
        int oneBlockSize;
        // ダブルバッファリング　やりたかったけど、バッファリングする意味なかった
        double[] buff01;
        double[] buff02;
        bool buffSwitch;

        public InverseFilterAction(int rate, InverseFilter.InverseFilterType type, int size)
            : base()
        {
            inverseFilter = new InverseFilter();
            inverseFilter.SetParam(rate, type);
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
            oneBlockSize = size;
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

        /// <summary>
        /// Flips buffSwitch before choosing, so the first call returns buff01, the second buff02,
        /// the third buff01 again. A returned array is written over two calls later, so a consumer
        /// must copy it if it keeps it longer.
        /// </summary>
        double[] GetBuff()
        {
            buffSwitch = !buffSwitch;
            return buffSwitch ? buff01 : buff02;
        }
        /// <summary>
        /// 処理本体
        /// </summary>
        /// <param name="arg">
        /// typeof Output<double[]>
        ///     data : double[]
        ///     size : int
        /// </param>
        /// <returns>
        /// typeof Output<double[]>
        ///     data : double[]
        ///     size : int
        /// </returns>
        public override object Func(object arg)
        {
            Output<double[]> inputData = (Output<double[]>)arg;
            double[] outputData = GetBuff();
            this.inverseFilter.Exec(inputData.data, inputData.size, this.flgPersistent, outputData);
            // Set after the first Exec, so only the block right after construction or a reset runs
            // with PERSISTENT_OFF.
            flgPersistent = FlgPersistent.PERSISTENT_ON;
            return new Output<double[]>()
            {
                data = outputData,
                size = inputData.size
            };
        }

        /// <summary>
        /// Returns the flag to PERSISTENT_OFF, so the next Func call starts the filter as if on a
        /// fresh signal.
        /// </summary>
        protected override void ResetFunc()
        {
            this.flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }


        public override void Dispose()
        {
            this.buff01 = this.buff02 = null;
            Reset();
        }
    }
}
