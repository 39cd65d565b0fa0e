/*
 * Three per-block calculation actions that wrap calculation routines: an Leq action returning two
 * result rows per block, a peak action returning three values, and a running RMS action returning
 * one value per input sample plus a running maximum. Each action alternates between two output
 * buffers on successive calls, so an array returned by one call survives the next call and is
 * overwritten by the one after. The persistence flag passed to each routine is OFF on the first
 * call after construction or ResetFunc and ON on every later call.
 */
using System;
using VenusCore.Gears.Calculations.Actions;
using Drameza.CalculationModule;

namespace VenusCore.Gears.Calculations.Actions
{
    /// <summary>
    /// Leq計算のクラス
    /// ２つのチャネルに対応した。
    /// </summary>
    public class Vm56LeqProcessAction : CalcAction
    {
        FlgPersistent flgPersistent;

        Vm56LeqProcess process;

        double[][] buff01;

        double[][] buff02;

        bool buffSwitch;

        private int oneBlockSize;

        /// <summary>
        /// inputAverageSample becomes Ratio. Each output element covers Ratio input samples, so
        /// each row holds size/Ratio values.
        /// </summary>
        public Vm56LeqProcessAction(int rate, int size, int inputAverageSample, params RollAction[] next)
            : base(next)
        {

            this.oneBlockSize = size;

            this.process = new Vm56LeqProcess();
            this.process.SetParam(rate, inputAverageSample);

            this.Ratio = inputAverageSample;

            int n = size / Ratio;

            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        public override void InitBuff()
        {
            // Two rows per buffer because the routine writes two result arrays, buff[0] and
            // buff[1].
            buff01 = new double[2][];
            buff02 = new double[2][];
            for (var i = 0; i < 2; i++)
            {
                buff01[i] = new double[oneBlockSize / Ratio];
                buff02[i] = new double[oneBlockSize / Ratio];
            }
        }

        public override void DeleteBuff()
        {
            for (var i = 0; i < buff01.Length; i++)
            {
                buff01[i] = null;
                buff02[i] = null;
            }
        }


        /// <param name="arg"></param>
        /// <returns></returns>
        public override object Func(object arg)
        {
            Output<double[]> input = (Output<double[]>)arg;

            double[][] buff = this.GetBuff();

            // Rounds size up to a multiple of Ratio, so a partial group still yields one value.
            // With Ratio 480 and size 300, size becomes 480 and the output size is 1.
            if (input.size % Ratio != 0)
            {
                input.size = input.size + (Ratio - input.size % Ratio);
            }

            // The routine receives the full array length, not the valid size.
            process.Exec(input.data, input.data.Length, flgPersistent, buff[0], buff[1]);

            flgPersistent = FlgPersistent.PERSISTENT_ON;

            // Both rows report the same size, the rounded size divided by Ratio.
            return new Output<double[]>[2] {
				new Output<double[]>() { data = buff[0], size = input.size / Ratio },
				new Output<double[]>() { data = buff[1], size = input.size / Ratio }
			};
        }

        protected override void ResetFunc()
        {
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        /// <summary>
        /// バッファを取得する。
        /// </summary>
        /// <returns></returns>
        private double[][] GetBuff()
        {
            // The first call after construction returns buff01, then buff02, and alternates from
            // there.
            buffSwitch = !buffSwitch;
            if (buffSwitch == false)
            {
                return buff02;
            }
            return buff01;
        }

        public override void Dispose()
        {
            buff01 = buff02 = null;
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        /// <summary>
        /// 加算倍率を取得します。
        /// </summary>
        public int Ratio
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// ピーク値を算出します。
    /// </summary>
    public class PeakProcessAction : CalcAction
    {
        private PeakProcess peakProcess;
        private FlgPersistent flgPersistent;
        private FlgLastBlock flgLastBlock;

        #region Buffers

        private double[] buff01;
        private double[] buff02;

        #endregion
        bool buffSwitch;

        #region override Methods
        /// <summary>
        /// Two three-slot buffers so one call's result is not overwritten by the next call.
        /// </summary>
        public override void InitBuff()
        {
            //pPeak, pHold, pTime
            buff01 = new double[3];
            buff02 = new double[3];
        }

        public override void DeleteBuff()
        {
            buff01 = null;
            buff02 = null;
        }

        private double[] GetBuff()
        {
            buffSwitch = !buffSwitch;
            if (buffSwitch == false)
            {
                return buff02;
            }
            return buff01;
        }
        #endregion

        /// <summary>
        /// MaxActionのコンストラクタ
        /// </summary>
        public PeakProcessAction(int rate)
            : base()
        {
            this.peakProcess = new PeakProcess();
            peakProcess.SetParam(rate);
            this.flgPersistent = FlgPersistent.PERSISTENT_OFF;
            this.flgLastBlock = FlgLastBlock.LAST_BLOCK_OFF;
        }

        /// <param name="arg"></param>
        /// <returns></returns>
        public override object Func(object arg)
        {

            Output<double[]> input = (Output<double[]>)arg;

            double[] buff = this.GetBuff();

            // Uses input.size as the count of valid samples. The three results are written by ref
            // into the chosen buffer.
            peakProcess.Exec(input.data, input.size, flgPersistent, flgLastBlock, ref buff[0], ref buff[1], ref buff[2]);

            flgPersistent = FlgPersistent.PERSISTENT_ON;

            return new Output<double[]>()
            {
                data = buff,
                size = 3
            };
        }

        protected override void ResetFunc()
        {
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
            flgLastBlock = FlgLastBlock.LAST_BLOCK_OFF;
        }

        /// <summary>
        /// Once set, the last-block flag stays ON for every later call until ResetFunc clears it.
        /// Func never sets it itself.
        /// </summary>
        public void SetFlgLastBlock()
        {
            flgLastBlock = FlgLastBlock.LAST_BLOCK_ON;
        }

        /// <summary>
        /// 後始末を行います。
        /// </summary>
        public override void Dispose()
        {
            buff01 = buff02 = null;
            this.Reset();
        }
    }

    /// <summary>
    /// 加速度Rms（Running)を算出します。
    /// </summary>
    public class AccRmsRunningProcessAction : CalcAction
    {
        private AccRunningRmsProcess accRunningRmsProcess;
        private FlgPersistent flgPersistent;
        private FlgLastBlock flgLastBlock;
        private int oneBlockSize;
        #region Buffers
        double[] buff01;
        double[] buff02;
        #endregion
        bool buffSwitch;

        double mtvv;

        #region override Methods
        public override void InitBuff()
        {
            // Output buffers are oneBlockSize long, so input.size must not exceed the size given
            // to the constructor.
            buff01 = new double[this.oneBlockSize];
            buff02 = new double[this.oneBlockSize];
        }

        public override void DeleteBuff()
        {
            buff01 = null;
            buff02 = null;
        }

        private double[] GetBuff()
        {
            buffSwitch = !buffSwitch;
            if (buffSwitch == false)
            {
                return buff02;
            }
            return buff01;
        }
        #endregion

        /// <summary>
        /// The same rate is passed for both routine parameters.
        /// </summary>
        public AccRmsRunningProcessAction(int rate, int size)
            : base()
        {
            this.accRunningRmsProcess = new AccRunningRmsProcess();
            accRunningRmsProcess.SetParam(rate, rate);

            this.flgPersistent = FlgPersistent.PERSISTENT_OFF;
            this.flgLastBlock = FlgLastBlock.LAST_BLOCK_OFF;
            this.oneBlockSize = size;
        }

        /// <param name="arg"></param>
        /// <returns></returns>
        public override object Func(object arg)
        {
            Output<double[]> input = (Output<double[]>)arg;
            double[] buff = this.GetBuff();
            // mtvv is updated by ref on every call and carries across blocks until ResetFunc sets
            // it back to 0.
            accRunningRmsProcess.Exec(input.data, input.size, flgPersistent, flgLastBlock, buff, ref mtvv);
            flgPersistent = FlgPersistent.PERSISTENT_ON;

            // Output length matches the input's valid size, one value per sample.
            return new Output<double[]> { data = buff, size = input.size };
        }

        protected override void ResetFunc()
        {
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
            flgLastBlock = FlgLastBlock.LAST_BLOCK_OFF;
            mtvv = 0;
        }

        /// <summary>
        /// 定常時間内最大値を現在値を返却するメソッド
        /// </summary>
        /// <returns></returns>
        public double GetMtvv()
        {
            // Returns the value left by the most recent Func call, or 0 after a reset.
            return mtvv;
        }

        public void SetFlgLastBlock()
        {
            flgLastBlock = FlgLastBlock.LAST_BLOCK_ON;
        }

        /// <summary>
        /// 後始末を行います。
        /// </summary>
        public override void Dispose()
        {
            buff01 = buff02 = null;
            this.Reset();
        }


    }
}
