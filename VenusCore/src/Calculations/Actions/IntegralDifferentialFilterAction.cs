/*
 * Passes each block of doubles through an integral or differential filter, or copies it unchanged
 * when no filter mode was given, and hands the result on in one of two output buffers that it uses
 * in turn. The constructor fixes the mode, and InitBuff must run before Func to allocate both
 * buffers. ResetFunc makes the next block start again with the persistence flag off.
 */
using Drameza.CalculationModule;
using System;

namespace VenusCore.Gears.Calculations.Actions
{
    /// <summary>
    /// 一次積分演算・微分積分演算を行います
    /// </summary>
    public class IntegralDifferentialFilterAction : CalcAction
    {
        /// <summary>
        /// Created only when the constructor gets a mode other than null or None, so it stays null
        /// whenever Enable was false at construction.
        /// </summary>
        private IntegralDifferentialFilter filter;
        /// <summary>
        /// PERSISTENT_OFF for the first block after construction or after ResetFunc, and
        /// PERSISTENT_ON for every block after that.
        /// </summary>
        private FlgPersistent flgPersistent;
        private double[] buff01, buff02;
        /// <summary>
        /// Starts false, so the first GetBuff call returns buff01, the second returns buff02, and
        /// the two then take turns.
        /// </summary>
        private bool buffSwitch;
        private int oneBlockSize;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="rate">サンプリングレート</param>
        /// <param name="size">一度に計算する量</param>
        /// <param name="integralDifferential">積分/微分の定数</param>
        /// <param name="next">次の計算ノード</param>
        public IntegralDifferentialFilterAction(
            int rate, 
            int size,
            IntegralDifferentialFilter.IntegralDifferential? integralDifferential,
            params RollAction[] next )
            : base(next)
        {
            Enable = integralDifferential.HasValue;
            
            if ( integralDifferential == IntegralDifferentialFilter.IntegralDifferential.None )
                Enable = false;

            if ( Enable ) {
                filter = new IntegralDifferentialFilter();
                filter.SetParam(rate, integralDifferential.Value);
            }

            flgPersistent = FlgPersistent.PERSISTENT_OFF;
            oneBlockSize = size;
        }

        /// <summary>
        /// バッファーを初期化する
        /// </summary>
        public override void InitBuff()
        {
            buff01 = new double[oneBlockSize];
            buff02 = new double[oneBlockSize];
        }

        /// <summary>
        /// バッファーを解放する
        /// </summary>
        public override void DeleteBuff()
        {
            buff01 = null;
            buff02 = null;
        }

        /// <summary>
        /// 入口(延べ回数 1)
        /// </summary>
        /// <param name="arg">double型だけをサポートする</param>
        public override Object Func(Object arg)
        {
            var data = (Output<Double[]>)arg;

            var outBuff = GetBuff();

            if ( Enable ) {
                filter.Exec(data.data, data.size, flgPersistent, outBuff);
                flgPersistent = FlgPersistent.PERSISTENT_ON;
            } else {
                // BlockCopy counts bytes, so size doubles become size*8 bytes: 256 samples copy
                // 2048 bytes. size must not exceed oneBlockSize, the length of both buffers.
                Buffer.BlockCopy(data.data, 0, outBuff, 0, data.size*sizeof(double));
            }

            return new Output<Double[]> { data = outBuff, size = data.size };
        }

        /// <summary>
        /// 二つのバッファーを切り替えて使う
        /// </summary>
        /// <returns></returns>
        private double[] GetBuff()
        {
            // Because the buffers take turns, the array returned by one call is written again only
            // two calls later. A downstream node can still read the previous output while the next
            // block is being written.
            buffSwitch = !buffSwitch;
            return buffSwitch ? buff01 : buff02;
        }

        /// <summary>
        /// リセットする
        /// </summary>
        protected override void ResetFunc()
        {
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        /// <summary>
        /// リソースを解放する
        /// </summary>
        public override void Dispose()
        {
            buff01 = buff02 = null;
            Reset();
        }

        /// <summary>
        /// フィルタ演算を行うか否か
        /// </summary>
        public Boolean Enable { get; set; }
    }
}
