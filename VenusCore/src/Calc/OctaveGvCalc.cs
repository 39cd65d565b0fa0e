/*
 * Builds and runs a per-band octave level chain over wave data: raw bytes are converted to
 * samples, optionally band-limited by one of two filters, integrated or differentiated,
 * frequency-weighted, and then split into bands by a band filter bank. After the band split, each
 * band goes to both a time-weighting action and an Leq action. InitData sizes every action from
 * the parameters and one block length, and CreateBuff and DeleteBuff allocate and release their
 * buffers around a run. Calc joins the actions, primes them with PreRunning, attaches the two
 * result handlers and drives the files. The two result streams are raised as first and second
 * data, each a jagged array of per-band values trimmed to their valid length.
 */
using System;
using System.Linq;
using VenusCore.Gears.ContextMaker.ApproachZone;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.ContextMaker;
using static Drameza.CalculationModule.BandLimitingFilter;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using System.Threading.Tasks;

namespace VenusCore.Gears.Calc
{
    /// <summary>
    /// オクターブ計算のクラス
    /// </summary>
    public class OctaveGvCalc : Calculation<double[][]>
    {
        #region ※Fieldの追加は禁止　デストラクタでうまくAction以下の開放ができないので。。、

        protected TypeConvertProcessAction func00;
        protected IntegralDifferentialFilterAction func01;
        protected Vm56ArbitraryFilterAction func02a;
        BandLimitingFilterAction func02b;
        protected FrequencyWeightProcessAction func03;
        protected BandFiltersAction func04;
        protected TimeWeightProcessAction[] func05a;
        protected Vm56LeqProcessAction[] func05b;



        #endregion

        public OctaveGvCalc()
            : base(new OctCalcApproachZone())
        {
        }

        /// <summary>
        /// 計算に必要なパラメータを初期化します。
        /// この処理はコンストラクタで呼び出されます。
        /// </summary>
        protected override void InitData()
        {
            // Bytes per sample frame: for 16-bit stereo, 16/8*2 = 4. The read size is Ratio frames
            // in bytes, so OneReadLength always comes back to Ratio samples (for example, Ratio
            // 480 gives 1920 bytes and 480 samples per block).
            int structSize = parameter.Bps / 8 * parameter.ChNum;
            wavReadSize = structSize * Ratio;
            OneReadLength = wavReadSize / structSize;

            func00 = new TypeConvertProcessAction(parameter.Bps, parameter.ChNum, parameter.Ch, OneReadLength);
            // A setting of None is passed as null rather than as the enum value.
            func01 = new IntegralDifferentialFilterAction(parameter.SamplingRate, OneReadLength, parameter.IntegralDifferential == IntegralDifferential.None ? null : parameter.IntegralDifferential);
            // Attenuations are passed as ints and cut-off frequencies as strings.
            func02a = new Vm56ArbitraryFilterAction(parameter.SamplingRate, OneReadLength, (int)parameter.HPFAttenuation, (int)parameter.LPFAttenuation, parameter.HPFCutOff.ToString(), parameter.LPFCutOff.ToString());
            func02b = new BandLimitingFilterAction(parameter.SamplingRate, BandLimitingFilterType.Normal, OneReadLength);
            func03 = new FrequencyWeightProcessAction(parameter.SamplingRate, OneReadLength, parameter.FreqFrequencyWeighting);
            func04 = new BandFiltersAction(parameter.SamplingRate, OneReadLength, parameter.BandWidth, parameter.BandLower, parameter.BandUpper);
            // Each band gets its own time-weight and Leq instance, so per-band state is not shared
            // and Func05a/Func05b can call them in parallel, one instance per iteration.
            func05a = new TimeWeightProcessAction[func04.BandNum];
            func05b = new Vm56LeqProcessAction[func04.BandNum];
            for (int i = 0; i < func04.BandNum; i++)
            {
                func05a[i] = new TimeWeightProcessAction(parameter.SamplingRate, OneReadLength, parameter.FreqTimeWeighting, parameter.IsRawLevel, parameter.GvIsEnabled);
                // The Leq ratio equals the block length, so each block of Ratio samples reduces to
                // a single Leq value per output row.
                func05b[i] = new Vm56LeqProcessAction(parameter.SamplingRate, OneReadLength, Ratio);
            }

            // Copied from the band filter so callers can read the band layout once the calculation
            // is constructed.
            Freq = func04.Freq;
            BandNum = func04.BandNum;
        }

        /// <summary>
        /// 処理を行う上で必要なメモリをメモリ上に確保する
        /// この処理は、処理を行う直前に呼び出されます。
        /// </summary>
        protected override void CreateBuff()
        {
            // Both band-limiting filters get buffers even though Calc joins at most one of them
            // into the chain.
            func00.InitBuff();
            func01.InitBuff();
            func02a.InitBuff();
            func02b.InitBuff();
            func03.InitBuff();
            func04.InitBuff();

            // The loop bound is BandNum, matching the array sizes set in InitData.
            for (int i = 0; i < func04.BandNum; i++)
            {
                func05a[i].InitBuff();
                func05b[i].InitBuff();
            }
        }

        /// <summary>
        /// 処理を行う上で必要だったメモリをメモリ上から破棄する
        /// この処理は、処理が終了した直後に呼び出されます。
        /// </summary>
        protected override void DeleteBuff()
        {
            func00.DeleteBuff();
            func01.DeleteBuff();
            func02a.DeleteBuff();
            func02b.DeleteBuff();
            func03.DeleteBuff();
            func04.DeleteBuff();

            for (int i = 0; i < func04.BandNum; i++)
            {
                func05a[i].DeleteBuff();
                func05b[i].DeleteBuff();
            }
        }

        /// <summary>
        /// 以下の流れで処理を行う
        /// ・波形ファイルを読み込む
        /// ・レベル処理の内容を定義する
        /// ・レベル処理を実行する
        /// ・レベル計算を要求されたスレッドに対し、計算結果ごとにイベントを発呼する
        /// ・処理が完了した場合、完了イベントを発呼する
        /// </summary>
        /// <param name="order"></param>
        protected override void Calc(Interface.IApproachZoneCalcOrder order)
        {
            // 第1 ＆ 第2チャネル(大元)
            var act05a = new DelegateRollAction(Func05a);    // 第1 チャネル
            // act05a receives the time-weighted band outputs and act05b the Leq band outputs, both
            // fed from the same band filter output.
            var act05b = new DelegateRollAction(Func05b);    // 第2 チャネル

            RollAction func_roll = null;

            // Filter choice: the SBRB pulldown uses the band-limiting filter, otherwise a nonzero
            // HPF or LPF attenuation uses the arbitrary filter, otherwise no band-limiting stage
            // is used. The rest of the chain is the same in all three cases.
            if (parameter.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB)
            {
                func_roll = func02b.Join(
                            func01.Join(
                            func03.Join(
                            func04.Join(act05a, act05b))));
            }
            else
                if (parameter.HPFAttenuation != 0 || parameter.LPFAttenuation != 0)
                {
                    func_roll = func02a.Join(
                                func01.Join(
                                func03.Join(
                                func04.Join(act05a, act05b))));
                }
                else
                {
                    func_roll = func01.Join(
                                func03.Join(
                                func04.Join(act05a, act05b)));
                }


            // Type conversion sits at the head so the raw bytes read from the files become samples
            // before any filter runs. func_roll8 is the complete chain.
            var func_roll8 = func00.Join(func_roll);

            // The start is snapped to a sample tick, and the span of ApproachTicks before it is
            // handed to PreRunning with both the inner and full chains.
            var sampleTick = Parameters.Functions.FixedSamplingRateTicks(parameter.SamplingRate, order.Start);
            var readEndTick = sampleTick - order.ApproachTicks;

            PreRunning(func_roll, func_roll8, readEndTick, sampleTick, order.Files, order.ReadMode);

            // Setup runs after PreRunning and before the handlers are joined, so output produced
            // during priming reaches neither RaiseReadedData nor RaiseReadedSecondData.
            func_roll8.Setup();

            // 再生イベント
            act05a.Join(new DelegateRollAction(RaiseReadedData));
            act05b.Join(new DelegateRollAction(RaiseReadedSecondData));

            // 波形データ列処理
            Drive(func_roll8, order.Start, order.End, order.Files, order.ReadMode);
        }

        /// <summary>
        /// TimeWeightProcessのDelegateRollActionに対する処理
        /// 第1 チャネル
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private object Func05a(object arg)
        {
            // The argument is the per-band array emitted by the band filter. Each index is written
            // by exactly one parallel iteration, so no locking is needed. Only the second output
            // of the time-weight action is kept.
            var bufOutput = (Output<double[]>[])arg;
            var output = new Output<double[]>[bufOutput.Length];
            // 並列化
            Parallel.For(0, bufOutput.Length, bandNo =>
            {
                Output<double[]>[] ret1 = (Output<double[]>[])func05a[bandNo].Func(bufOutput[bandNo]);
                output[bandNo] = ret1[1];
            });

            return output;
        }

        private object Func05b(object arg)
        {
            // Same fan-out as Func05a, but over the Leq actions, keeping their first output row.
            var bufOutput = (Output<double[]>[])arg;
            var output = new Output<double[]>[bufOutput.Length];
            // 並列化
            Parallel.For(0, bufOutput.Length, bandNo =>
            {
                Output<double[]>[] ret1 = (Output<double[]>[])func05b[bandNo].Func(bufOutput[bandNo]);
                output[bandNo] = ret1[0];
            });

            return output;
        }

        /// <summary>
        /// 第1チャネル波形データ列処理完了時の処理を実装してください。
        /// </summary>
        protected override object RaiseReadedData(object arg)
        {
            // Trims each band to its valid length. When data.Length equals size, the action's own
            // buffer is passed on without a copy; otherwise the first size elements are copied,
            // for example 1 of a length-4 array.
            var bufOutput = (Output<double[]>[])arg;
            var output = new double[bufOutput.Length][];

            // 並列化
            Parallel.For(0, bufOutput.Length, b =>
            {
                double[] tempData = bufOutput[b].data;
                if (bufOutput[b].data.Length != bufOutput[b].size)
                {
                    tempData = bufOutput[b].data.Take(bufOutput[b].size).ToArray();
                }
                output[b] = tempData;
            });

            // The raise happens only after Parallel.For has returned, so every band slot is
            // filled.
            base.OnReadedData(output);

            return null;
        }

        /// <summary>
        /// 第2チャネル波形データ列処理完了時の処理を実装してください。
        /// </summary>
        protected override object RaiseReadedSecondData(object arg)
        {
            // Mirrors RaiseReadedData for the second stream, with the same trimming and no-copy
            // rule.
            var bufOutput = (Output<double[]>[])arg;
            var output = new double[bufOutput.Length][];

            // 並列化
            Parallel.For(0, bufOutput.Length, b =>
            {
                double[] tempData = bufOutput[b].data;
                if (bufOutput[b].data.Length != bufOutput[b].size)
                {
                    tempData = bufOutput[b].data.Take(bufOutput[b].size).ToArray();
                }
                output[b] = tempData;
            });

            base.OnReadedSecondData(output);

            return null;
        }

        /// <summary>
        /// リソースを開放する処理を実装してください。
        /// </summary>
        public override void Dispose()
        {
            func00.Dispose();
            func01.Dispose();
            func02a.Dispose();
            func03.Dispose();
            func04.Dispose();

            for (int i = 0; i < func05a.Length; i++)
            {
                func05a[i].Dispose();
            }

        }

        /// <summary>
        /// １ブロック分のサンプル数を取得します。
        /// </summary>
        public int Ratio
        {
            get
            {
                // Recomputed from the current parameters on every read. InitData uses it for both
                // the block length and the Leq ratio, so those two stay equal.
                return TimeWeightProcessAction.GetRatio(parameter.SamplingRate, parameter.FreqTimeWeighting, parameter.IsRawLevel, parameter.GvIsEnabled);
            }
        }

        /// <summary>
        /// 周波数の配列を取得します。
        /// </summary>
        public double[] Freq
        {
            get;
            private set;
        }

        /// <summary>
        /// バンド構成数を取得します。
        /// </summary>
        public int BandNum
        {
            get;
            private set;
        }

    }
}
