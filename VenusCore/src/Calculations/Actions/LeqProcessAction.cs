/*
 * Runs LeqProcess as one step of a CalcAction chain: each Func call passes an input block to
 * process.Exec and returns two output blocks holding its Lin and Amp results, each sized
 * input.size / Ratio. InitBuff must run before Func, because GetBuff alternates between two buffer
 * pairs allocated there. The persistent flag is off for the first block after construction,
 * ResetFunc or Dispose, and on for every later block.
 */
using System;
using Drameza.CalculationModule;

namespace VenusCore.Gears.Calculations.Actions
{
    /// <summary>
    /// 演算モジュールの実験
    /// </summary>
    public class LeqProcessAction: CalcAction
    {

        FlgPersistent flgPersistent;
        LeqProcess process;

        double[][] buff01;
        double[][] buff02;
        bool buffSwitch;
        int oneBlockSize;

        public LeqProcessAction(int rate,int size, int inputAverageSample, params RollAction[] next)
            : base(next)
        {
            this.oneBlockSize = size;
            process = new LeqProcess();
            process.SetParam(rate, inputAverageSample);
            this.Ratio = inputAverageSample;
            var sensitivity = size / Ratio;
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        /// <summary>
        /// 対象のバッファを確保
        /// </summary>
        public override void InitBuff()
        {
            buff01 = new double[2][];
            buff02 = new double[2][];
            for (int i = 0; i < 2; i++)
            {
                // Each array holds oneBlockSize / Ratio values, using integer division; e.g. size
                // 4800 with inputAverageSample 48 gives 100.
                buff01[i] = new double[oneBlockSize / Ratio];
                buff02[i] = new double[oneBlockSize / Ratio];
            }
        }

        public override void DeleteBuff()
        {
            for (int i = 0; i < buff01.Length; i++)
            {
                buff01[i] = null;
                buff02[i] = null;
            }
        }



        /// <summary>
        /// 演算して次の関数へ送る
        /// </summary>
        /// <param name="arg">入力</param>
        public override object Func(Object arg)
        {
            var input = (Output<double[]>)arg;
            var buff = GetBuff();

            // Rounds size up to a multiple of Ratio so the output size divides evenly; e.g. Ratio
            // 4 and size 10 become 12, and each output reports size 3.
            if (input.size % Ratio != 0)
            {
                input.size = input.size + (Ratio - input.size % Ratio);
            }

            process.Exec(input.data,   //入力格納バッファ
                input.data.Length, //入力サイズ（配列の大きさと同じ）
                flgPersistent,//演算処理開始フラグ
                buff[0],//Lin演算結果格納バッファ
                buff[1] //Amp演算結果格納バッファ
                );

            // Later blocks pass PERSISTENT_ON until ResetFunc or Dispose sets it off again.
            flgPersistent = FlgPersistent.PERSISTENT_ON;
            return new Output<double[]>[] { new Output<double[]>{ data = buff[0], size = input.size / Ratio}, new Output<double[]>{ data = buff[1], size = input.size / Ratio} };

        }

        protected override void ResetFunc()
        {
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        public int Ratio { get; private set; }

        private double[][] GetBuff()
        {
            // Flips on every call, so a returned buffer pair is written again two calls later;
            // consumers must use it before then.
            buffSwitch = !buffSwitch;

            return buffSwitch ? buff01 : buff02;
        }

        public override void Dispose()
        {
            buff01 = buff02 = null;
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }
    }
}
