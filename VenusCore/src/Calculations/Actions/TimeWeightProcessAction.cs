/*
 * Four proxies put the calculation module's time-weighting processors (plain and Vm56, each with a
 * NoThining counterpart) behind ITimeWeightProcess, so TimeWeightProcessAction can pick one from
 * its isRaw and isGv flags. The constructor configures the chosen processor once through SetParam,
 * which reports a thinning rate. Each Func call pads the incoming block with zeros up to a
 * multiple of that rate, runs Exec, and returns linear and level outputs taken from two
 * alternating buffer sets. The persistence flag is off for the first block after construction or
 * ResetFunc and on for every block after that. InitBuff has to run before Func; DeleteBuff and
 * Dispose release the buffers.
 */
using System;

using VenusCore.Gears.Parameters;
using Drameza.CalculationModule;

namespace VenusCore.Gears.Calculations.Actions
{
    /// <summary>
    /// Forwards each call unchanged to a TimeWeightProcess that it creates in its constructor and
    /// owns.
    /// </summary>
    public class TimeWeightProcessProxyNormal : ITimeWeightProcess
    {
        TimeWeightProcess process;

        public TimeWeightProcessProxyNormal()
        {
            process = new TimeWeightProcess();
        }

        public void Exec(double[] inputWave, int inputSize,
            FlgPersistent flgPersistent,
            double[] outputLinear, double[] outputLevel, out int outputSize)
        {
            process.Exec(inputWave, inputSize, flgPersistent, outputLinear, outputLevel, out outputSize);
        }

        public void SetParam(int inputFs, int timeWeighting, out int outputThiningRate)
        {
            process.SetParam(inputFs, timeWeighting, out outputThiningRate);
        }

        public void Dispose()
        {
            process
                .ToMaybe()
                .On(x => { x.Dispose(); });
        }
    }

    /// <summary>
    /// Forwards each call in the same way as the normal proxy, but over a
    /// NoThiningTimeWeightProcess; it is chosen when isRaw is true.
    /// </summary>
    public class TimeWeightProcessProxyRaw : ITimeWeightProcess
    {
        NoThiningTimeWeightProcess process;

        public TimeWeightProcessProxyRaw()
        {
            process = new NoThiningTimeWeightProcess();
        }

        public void Exec(double[] inputWave, int inputSize,
            FlgPersistent flgPersistent,
            double[] outputLinear, double[] outputLevel, out int outputSize)
        {
            process.Exec(inputWave, inputSize, flgPersistent, outputLinear, outputLevel, out outputSize);
        }

        public void SetParam(int inputFs, int timeWeighting, out int outputThiningRate)
        {
            process.SetParam(inputFs, timeWeighting, out outputThiningRate);
        }

        public void Dispose()
        {
            process
                .ToMaybe()
                .On(x => { x.Dispose(); });
        }
    }

    /// <summary>
    /// Forwarding proxy over Vm56TimeWeightProcess; it is chosen when isGv is true and isRaw is
    /// false.
    /// </summary>
    public class Vm56TimeWeightProcessProxyNormal : ITimeWeightProcess
    {
        Vm56TimeWeightProcess process;

        public Vm56TimeWeightProcessProxyNormal()
        {
            process = new Vm56TimeWeightProcess();
        }

        public void Exec(double[] inputWave, int inputSize,
            FlgPersistent flgPersistent,
            double[] outputLinear, double[] outputLevel, out int outputSize)
        {
            process.Exec(inputWave, inputSize, flgPersistent, outputLinear, outputLevel, out outputSize);
        }

        public void SetParam(int inputFs, int timeWeighting, out int outputThiningRate)
        {
            process.SetParam(inputFs, timeWeighting, out outputThiningRate);
        }

        public void Dispose()
        {
            process
                .ToMaybe()
                .On(x => { x.Dispose(); });
        }
    }

    /// <summary>
    /// Forwarding proxy over Vm56NoThiningTimeWeightProcess; it is chosen when isGv and isRaw are
    /// both true.
    /// </summary>
    public class Vm56TimeWeightProcessProxyRaw : ITimeWeightProcess
    {
        Vm56NoThiningTimeWeightProcess process;

        public Vm56TimeWeightProcessProxyRaw()
        {
            process = new Vm56NoThiningTimeWeightProcess();
        }

        public void Exec(double[] inputWave, int inputSize,
            FlgPersistent flgPersistent,
            double[] outputLinear, double[] outputLevel, out int outputSize)
        {
            process.Exec(inputWave, inputSize, flgPersistent, outputLinear, outputLevel, out outputSize);
        }

        public void SetParam(int inputFs, int timeWeighting, out int outputThiningRate)
        {
            process.SetParam(inputFs, timeWeighting, out outputThiningRate);
        }

        public void Dispose()
        {
            process
                .ToMaybe()
                .On(x => { x.Dispose(); });
        }
    }

    /// <summary>
    /// 時間加重フィルタ処理アクションクラス
    /// </summary>
    public class TimeWeightProcessAction : CalcAction
    {
        /// <summary>
        /// Processor picked by MakeProcess, configured once in the constructor and disposed in
        /// Dispose.
        /// </summary>
        ITimeWeightProcess process;
        /// <summary>
        /// Two output sets, each holding a linear array and a level array. GetBuff alternates
        /// between them, so the arrays returned by one Func call are not written by the next call.
        /// </summary>
        double[][] buff01;
        double[][] buff02;
        /// <summary>
        /// Zero-filled array used as the padding source in Func. Its length, oneBlockSize, must
        /// cover the padding, which is always less than outputThiningRate.
        /// </summary>
        double[] buffZero;
        /// <summary>
        /// Starts false, so the first GetBuff flips it and returns buff01.
        /// </summary>
        bool buffSwitch;
        FlgPersistent flgPersistent;
        int oneBlockSize;
        /// <summary>
        /// Thinning rate reported by SetParam. Func takes the input size modulo this value, so a
        /// zero rate makes Func throw DivideByZeroException.
        /// </summary>
        int outputThiningRate;
        bool isRaw;

        /// <summary>
        /// フィルタ初期化
        /// </summary>
        /// <param name="rate">サンプリング周波数</param>
        /// <param name="size">１ブロックのサイズ</param>
        /// <param name="weight">時間加重値</param>
        /// <param name="next">次の処理</param>
        public TimeWeightProcessAction(int rate,
            int size,
            TimeWeighting weight,
            bool isRaw,
            params RollAction[] next)
            : base(next)
        {
            oneBlockSize = size;
            this.isRaw = isRaw;
            process = MakeProcess(this.isRaw);
            outputThiningRate = 0;
            // Configures the processor with the sampling rate and the weighting's integer value.
            // The out value becomes the block multiple that Func pads inputs to.
            process.SetParam(rate, (int)weight, out outputThiningRate);
            // The first block after construction runs with persistence off.
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        /// <summary>
        /// Same setup as the other constructor, except that isGv can also steer MakeProcess to the
        /// Vm56 processors.
        /// </summary>
        public TimeWeightProcessAction(
            int rate,
            int size,
            TimeWeighting weight,
            bool isRaw,
            bool isGv,
            params RollAction[] next)
            : base(next)
        {
            oneBlockSize = size;
            this.isRaw = isRaw;
            process = MakeProcess(this.isRaw, isGv);
            outputThiningRate = 0;
            process.SetParam(rate, (int)weight, out outputThiningRate);
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        /// <summary>
        /// Returns the normal proxy when isRaw is false and the Raw proxy when it is true.
        /// </summary>
        static ITimeWeightProcess MakeProcess(bool isRaw)
        {
            if (isRaw == false)
            {
                ITimeWeightProcess ret = new TimeWeightProcessProxyNormal();
                return ret;
            }
            else
            {
                return new TimeWeightProcessProxyRaw();
            }
        }

        /// <summary>
        /// When isGv is false this defers to the one-flag overload; when isGv is true it picks a
        /// Vm56 proxy according to isRaw.
        /// </summary>
        static ITimeWeightProcess MakeProcess(bool isRaw, bool isGv)
        {
            if (isGv == false)
            {
                return MakeProcess(isRaw);
            }
            else
            {
                if (isRaw == false)
                {
                    ITimeWeightProcess ret = new Vm56TimeWeightProcessProxyNormal();
                    return ret;
                }
                else
                {
                    return new Vm56TimeWeightProcessProxyRaw();
                }
            }
        }

        /// <summary>
        /// Reports the thinning rate an action with these settings would use. It configures a
        /// temporary processor of the same kind and disposes it when the using block ends.
        /// </summary>
        public static int GetRatio(int rate,
            TimeWeighting weight,
            bool isRaw,
            bool isGv = false)
        {
            using (var proc = MakeProcess(isRaw, isGv))
            {
                int otr = 0;
                proc.SetParam(rate, (int)weight, out otr);

                return otr;
            }
        }

        /// <summary>出力バッファの並び（線形、レベル）とその数</summary>
        private enum OutputType { Raw, Level, Total }

        /// <summary>
        /// Func and DeleteBuff rely on these buffers, so this has to run first. With
        /// OutputType.Total equal to 2, each set gets one linear array and one level array of
        /// oneBlockSize doubles.
        /// </summary>
        public override void InitBuff()
        {
            buff01 = new double[(int)OutputType.Total][];
            buff02 = new double[(int)OutputType.Total][];
            for (int i = 0; i < (int)OutputType.Total; i++)
            {
                buff01[i] = new double[oneBlockSize];
                buff02[i] = new double[oneBlockSize];
            }

            buffZero = new double[oneBlockSize];
        }

        /// <summary>
        /// Needs InitBuff to have run, because it reads buff01.Length; only the inner arrays are
        /// cleared here.
        /// </summary>
        public override void DeleteBuff()
        {
            for (int i = 0; i < buff01.Length; i++)
            {
                buff01[i] = null;
                buff02[i] = null;
            }

            buffZero = null;
        }

        /// <summary>
        /// Flips the switch before choosing, so successive calls return buff01, buff02, buff01 and
        /// so on.
        /// </summary>
        double[][] GetBuff()
        {
            buffSwitch = !buffSwitch;
            return buffSwitch ? buff01 : buff02;
        }

        public override object Func(object arg)
        {
            // arg has to be an Output<double[]>; anything else makes this cast throw.
            var inData = (Output<double[]>)arg;
            var outBuff = GetBuff();
            int outSize = 0;

            // Pads the input to the next multiple of the thinning rate. For example, with size
            // 1000 and rate 64, offset is 40, newInputSize is 1024, and 24 zeros are written from
            // index 1000. In that case inData.data needs room for 1024 values, or BlockCopy
            // throws.
            int offset = inData.size % outputThiningRate;
            var inputSize = inData.size;

            if (offset > 0)
            {
                var newInputSize = inData.size - offset + outputThiningRate;

                // BlockCopy works in bytes, hence the sizeof(double) factor on both the offset and
                // the count.
                System.Buffer.BlockCopy(buffZero, 0, inData.data, inData.size * sizeof(double), (newInputSize - inData.size) * sizeof(double));

                inputSize = (int)newInputSize;
            }

            process.Exec(inData.data, (inputSize), flgPersistent, outBuff[(int)OutputType.Raw], outBuff[(int)OutputType.Level], out outSize);

            // Every later Exec receives PERSISTENT_ON until ResetFunc sets the flag back to off.
            flgPersistent = FlgPersistent.PERSISTENT_ON;

            // Returns two outputs, linear first and level second, both sized by outSize. These
            // arrays are written again two Func calls later, so callers must copy any data they
            // keep longer than that.
            var res = new[]
            {
                new Output<double[]>{
                    data=outBuff[(int)OutputType.Raw],
                    size=outSize,
                },

                new Output<double[]>{
                    data=outBuff[(int)OutputType.Level],
                    size=outSize,
                }
            };

            return res;
        }

        protected override void ResetFunc()
        {
            flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        /// <summary>
        /// Resets the action, drops the buffers and then disposes the processor. Calling Func
        /// afterwards fails on the null buffers.
        /// </summary>
        public override void Dispose()
        {
            Reset();

            buff01 = buff02 = null;
            buffZero = null;

            process
                .ToMaybe()
                .On(x => { x.Dispose(); });
        }
    }
}
