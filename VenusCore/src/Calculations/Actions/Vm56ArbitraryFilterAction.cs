/*
 * Wraps the Vm56ArbitraryFilter library filter as a chain action. The constructor turns each
 * attenuation into a filter order (attenuation / 6), or into "off" when it is zero. Func filters
 * each block into one of two alternating buffers and sets the persistence flag after the first
 * call. ValidataFilterValue checks a set of settings by trying them on a throwaway filter.
 */
using System;

namespace VenusCore.Gears.Calculations.Actions
{
    /// <summary>
    /// 任意フィルタ処理
    /// </summary>
    public class Vm56ArbitraryFilterAction : CalcAction
    {
        // メンバー変数
        Drameza.CalculationModule.Vm56ArbitraryFilter vm56ArbitraryFilter = null;
        /// <summary>
        /// This flag starts OFF so that the first Exec runs without persistence.
        /// </summary>
        private Drameza.CalculationModule.FlgPersistent flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_OFF;
        /// <summary>
        /// oneBlockSize is set in the constructor and used by InitBuff to size both buffers.
        /// </summary>
        private int oneBlockSize = 0;
        private double[] buff01 = null;
        private double[] buff02 = null; 
        private bool     buffSwitch = false;

        /// <summary>
        /// The two buffers let one block's output survive while the next block is written to the
        /// other buffer.
        /// </summary>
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

        /// <summary>
        /// The first call returns buff01, and calls alternate after that.
        /// </summary>
        private double[] GetBuff()
        {
            this.buffSwitch = !this.buffSwitch;
            return this.buffSwitch ? this.buff01 : this.buff02;
        }

        /// <summary>
        /// 指定フィルタ処理を生成する
        /// </summary>
        /// <param name="rate">サンプリングレート</param>
        /// <param name="size">バッファサイズ</param>
        /// <param name="hPFAttenuation">HPFの減衰量</param>
        /// <param name="lPFAttenuation">LPFの減衰量</param>
        /// <param name="hpfFu">HPFのFu</param>
        /// <param name="lpfLo">LPFのLo</param>
        public Vm56ArbitraryFilterAction(int rate, int size, int hPFAttenuation, int lPFAttenuation, string hpfFu, string lpfLo)
            : base()
        {
           this.vm56ArbitraryFilter = new Drameza.CalculationModule.Vm56ArbitraryFilter();

           // A zero attenuation replaces that side's cutoff with the text "off".
           hpfFu = hPFAttenuation == 0 ? "off" : hpfFu;
           lpfLo = lPFAttenuation == 0 ? "off" : lpfLo;
                      
            // SetParam runs only when at least one attenuation is positive. For example, HPF 24
            // with LPF 0 gives orders 4 and 0, with lpfLo set to "off".
            if (hPFAttenuation > 0 || lPFAttenuation > 0)
            {
                vm56ArbitraryFilter.SetParam(rate, hPFAttenuation / 6, lPFAttenuation / 6, hpfFu, lpfLo);
            }
            this.flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_OFF;
            this.oneBlockSize = size;
        }
        #region メソッド
        /// <summary>
        /// フィルタ処理関数
        /// </summary>
        /// <param name="arg">入力データ</param>
        /// <returns>出力データ</returns>
        public override object Func(object arg)
        {
            // 入力データ変換
            var input = (Output<double[]>)arg;            
            // This picks the buffer not returned by the previous call.
            var buff = this.GetBuff();
            // フィルタ演算
            this.vm56ArbitraryFilter.Exec(input.data, input.size, this.flgPersistent, buff);
            // All calls after the first continue with PERSISTENT_ON until ResetFunc runs.
            this.flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_ON;
            // 出力値をリターンする
            return new Output<double[]> { data = buff, size = input.size };
        }

        /// <summary>
        /// Clearing the flag makes the next block start without persistence.
        /// </summary>
        protected override void ResetFunc()
        {
            this.flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_OFF;
        }
        /// <summary>
        /// リソース解放
        /// </summary>
        public override void Dispose()
        {
            this.buff01 = this.buff02 = null;
            // After the buffers are dropped, Reset is called.
            this.Reset();
        }

        /// <summary>
        /// フィルター値有効性判定
        /// </summary>
        /// <param name="rate">サンプリングレートの整数値</param>
        /// <param name="hpfOrder">HPFのオーダー数</param>
        /// <param name="lpfOrder">LPFのオーダー数</param>
        /// <param name="hpfFu">HPFのFu</param>
        /// <param name="lpfLo">LPFのLo</param>
        /// <returns></returns>
        public static bool ValidataFilterValue(int rate, int hpfOrder, int lpfOrder, string hpfFu, string lpfLo)
        {
            var ret = false;
            // The result is true only if SetParam completes. A CalculationException gives false,
            // and any other exception propagates.
            try
            {
                var tmpFilter = new Drameza.CalculationModule.Vm56ArbitraryFilter();
                tmpFilter.SetParam(rate, hpfOrder, lpfOrder, hpfFu, lpfLo);
                ret = true;
            }
            catch (Drameza.CalculationModule.CalculationException)
            {
            }
            
            return ret;
        }
        #endregion
    }
}
