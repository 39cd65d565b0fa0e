/*
 * Splits each input block into frequency bands with the BandFilters library. The constructor works
 * out the band frequencies (octave or one-third octave between lower and upper) and configures the
 * library. Func filters a block into one of two alternating buffer sets and returns BandNum
 * outputs. Output 0 is a copy of the unfiltered input, and output i is the band written to buffer
 * i - 1. After the first call the persistence flag stays on until ResetFunc clears it.
 */
using System;
using System.Linq.Expressions;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calculations.Actions
{
    /// <summary>
    /// バンド分解計算
    /// </summary>
    public class BandFiltersAction : CalcAction
    {
        #region メンバ
        /// <summary>
        /// 計算クラス
        /// </summary>
        private Drameza.CalculationModule.BandFilters bandFilters = null;
        /// <summary>
        /// 計算にもちいるバッファ
        /// </summary>
        private double[][] buff01 = null;
        /// <summary>
        /// There are two buffer sets that GetBuff switches between. The arrays returned by one call
        /// therefore are not the ones written by the next call.
        /// </summary>
        private double[][] buff02 = null;
        private bool buffSwitch = false;
        /// <summary>
        /// 持続計算の有無
        /// </summary>
        private Drameza.CalculationModule.FlgPersistent flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_OFF;
        /// <summary>
        /// 1計算単位
        /// </summary>
        private int oneBlockSize = 0;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="rate">サンプリングレート</param>
        /// <param name="size">1ブロックあたりのサンプル数</param>
        /// <param name="width">バンド幅</param>
        /// <param name="lower">最低周波数</param>
        /// <param name="upper">最高周波数</param>
        public BandFiltersAction(int rate, int size, Drameza.CalculationModule.BandFilters.BandWidth width, int lower, int upper, params RollAction[] next)
            : base(next)
        {
            // oneBlockSize sets the length of every band buffer created in InitBuff.
            this.oneBlockSize = size;
            this.bandFilters = new Drameza.CalculationModule.BandFilters();
            // Freq decides BandNum, so it must be set before InitBuff runs.
            this.Freq = width == Drameza.CalculationModule.BandFilters.BandWidth.OCTAVE_BAND
                            ? Functions.GetFreqsOct(lower, upper)
                            : Functions.GetFreqsOneThirdOct(lower, upper);
            // The library receives upper before lower, so the order of these arguments is the
            // reverse of the constructor's.
            this.bandFilters.SetParam(rate, width, upper, lower, false);
            this.flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_OFF;
        }
        #endregion
        #region メソッド
        /// <summary>
        /// バッファ配列の初期化
        /// </summary>
        public override void InitBuff()
        {
            // Each set holds BandNum arrays: one per frequency, plus one extra that receives the
            // raw input copy in Func.
            this.buff01 = new double[BandNum][];
            this.buff02 = new double[BandNum][];
            for (int i = 0; i < this.BandNum; i++)
            {
                this.buff01[i] = new double[this.oneBlockSize];
                this.buff02[i] = new double[this.oneBlockSize];
            }
        }
        /// <summary>
        /// バッファ配列の削除
        /// </summary>
        public override void DeleteBuff()
        {
            // Only the inner arrays are cleared. The outer arrays remain, so this needs InitBuff
            // to have run first.
            for (int i = 0; i < this.buff01.Length; i++)
            {
                this.buff01[i] = null;
                this.buff02[i] = null;
            }
        }

        /// <summary>
        /// 処理関数
        /// </summary>
        /// <param name="arg">-</param>
        /// <returns>-</returns>
        public override object Func(object arg)
        {
            var input = (Output<double[]>)arg;
            var buff = this.GetBuff();
            int resultSize = 0;
            // The first call after construction or reset passes PERSISTENT_OFF, and every later
            // call passes PERSISTENT_ON. resultSize is not read afterwards.
            this.bandFilters.Exec(input.data, input.size, this.flgPersistent, buff, ref resultSize);
            this.flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_ON;
            var ret = new Output<double[]>[this.BandNum];
            // The copy length is in bytes: size 4800 copies 4800 * 8 = 38400 bytes into the last
            // buffer of the set.
            System.Buffer.BlockCopy(input.data, 0, buff[buff.Length - 1], 0, input.size * sizeof(double));
            ret[0] = new Output<double[]> { data = buff[buff.Length - 1], size = input.size };
            for (int i = 1; i < this.BandNum; i++)
            {
                // The band outputs are shifted by one, because slot 0 holds the unfiltered input.
                ret[i] = new Output<double[]> { data = buff[i - 1], size = input.size };
            }
            return ret;
        }
        /// <summary>
        /// バッファ取得
        /// </summary>
        /// <returns>バッファ</returns>
        private double[][] GetBuff()
        {
            // The first call returns buff01, and calls then alternate between the two sets.
            this.buffSwitch = !this.buffSwitch;
            return this.buffSwitch ? this.buff01 : this.buff02;
        }
        /// <summary>
        /// リセット
        /// </summary>
        protected override void ResetFunc()
        {
            // This makes the next Exec run with PERSISTENT_OFF again.
            this.flgPersistent = Drameza.CalculationModule.FlgPersistent.PERSISTENT_OFF;
        }
        /// <summary>
        /// リソース解放
        /// </summary>
        public override void Dispose()
        {
            this.buff01 = this.buff02 = null;
            this.bandFilters.Dispose();
        }
        #endregion
        #region プロパティ
        /// <summary>
        /// バンド数
        /// </summary>
        public int BandNum
        {
            // This is one more than the number of frequencies, to make room for the unfiltered
            // output.
            get { return this.Freq.Length + 1; }
        }
        /// <summary>
        /// 周波数[Hz]
        /// </summary>
        public double[] Freq { get; private set; }
        #endregion
        #region パブリック関数
        /// <summary>
        /// 周波数配列取得関数
        /// </summary>
        /// <param name="p">パラメータ</param>
        /// <returns>周波数[Hz]</returns>
        public static double[] GetFreqs(Parameter p)
        {
            // This applies the same octave or one-third-octave rule as the constructor. It takes
            // the band limits from a Parameter, so callers can get the frequencies without an
            // instance.
            var freqHz = p.Analysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.OCTAVE_BAND
                          ? Functions.GetFreqsOct(Functions.GetBandLower(p), Functions.GetBandUpper(p))
                          : Functions.GetFreqsOneThirdOct(Functions.GetBandLower(p), Functions.GetBandUpper(p));
            return freqHz;
        }
        #endregion
    }
}
