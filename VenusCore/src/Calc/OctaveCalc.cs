/*
 * Computes band levels by passing each block of read samples through a chain of processing
 * actions. The chain runs type conversion, integral/differential filtering, high/low-pass
 * filtering, frequency weighting and band splitting, and then gives every band its own
 * time-weighting action and its own Leq action. InitData builds the actions from the parameter,
 * and CreateBuff and DeleteBuff act on what InitData created. Calc first drives the chain over an
 * approach span before the start, and only then attaches the output handlers. Each read raises
 * time-weighted band data and Leq band data as separate events, and ReadedDataEventArgs wraps
 * event data.
 */
using System;
using System.Linq;
using System.Windows;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.ApproachZone;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calc
{
    /// <summary>
    /// 1/1オクターブの計算を行うクラスです。
    /// </summary>
    public class OctaveCalc : Calculation<double[][]>
    {
        #region 関数定義

        protected TypeConvertProcessAction func00;
        protected IntegralDifferentialFilterAction func01;
        protected ArbitraryFilterAction func02;
        protected FrequencyWeightProcessAction func03;
        protected BandFiltersAction func04;
        protected TimeWeightProcessAction[] func05;
        protected LeqProcessAction[] func05b;

        #endregion
        #region 構造

        /// <summary>
        /// 新しいインスタンスを生成します。
        /// </summary>
        public OctaveCalc()
            : base(new OctCalcApproachZone())
        {
        }

        /// <summary>
        /// データを初期化する
        /// </summary>
        protected override void InitData()
        {
            // Bytes per frame are bits per sample divided by 8, times the channel count; 16-bit
            // stereo gives 2 * 2 = 4, and integer division makes 12-bit samples count as 1 byte.
            int bpsSize = parameter.Bps / 8 * parameter.ChNum;

            // One read covers Ratio frames, so with Ratio 100 and 4-byte frames wavReadSize is 400
            // and OneReadLength comes back as 100 samples; a zero frame size would divide by zero
            // here.
            wavReadSize = bpsSize * Ratio;
            OneReadLength = wavReadSize / bpsSize;

            // Every stage is built with the same OneReadLength, so all of them handle the same
            // block length per read.
            func00 = new TypeConvertProcessAction(parameter.Bps, parameter.ChNum, parameter.Ch, OneReadLength);
            func01 = new IntegralDifferentialFilterAction(parameter.SamplingRate, OneReadLength, parameter.IntegralDifferential);
            func02 = new ArbitraryFilterAction(parameter.SamplingRate, OneReadLength, parameter.HPFCutOff, parameter.HPFAttenuation, parameter.LPFCutOff, parameter.LPFAttenuation);
            func03 = new FrequencyWeightProcessAction(parameter.SamplingRate, OneReadLength, parameter.FreqFrequencyWeighting);
            func04 = new BandFiltersAction(parameter.SamplingRate, OneReadLength, parameter.BandWidth, parameter.BandLower, parameter.BandUpper);

            // Each band gets separate time-weighting and Leq instances so that their running state
            // is not mixed; the band count comes from func04, which builds it from the band width
            // and the lower and upper limits.
            func05 = new TimeWeightProcessAction[func04.BandNum];
            func05b = new LeqProcessAction[func04.BandNum];
            for (int i = 0; i < func04.BandNum; i++)
            {
                func05[i] = new TimeWeightProcessAction(parameter.SamplingRate, OneReadLength, parameter.FreqTimeWeighting, parameter.IsRawLevel);
                func05b[i] = new LeqProcessAction(parameter.SamplingRate, OneReadLength, Ratio);
            }

            // Freq and BandNum are only filled here, so they stay null and 0 until InitData has
            // run.
            Freq = func04.Freq;
            BandNum = func04.BandNum;
        }

        /// <summary>
        /// バッファを作る
        /// </summary>
        protected override void CreateBuff()
        {
            func00.InitBuff();
            func01.InitBuff();
            func02.InitBuff();
            func03.InitBuff();
            func04.InitBuff();
            for (int i = 0; i < func04.BandNum; i++)
            {
                func05[i].InitBuff();
                func05b[i].InitBuff();
            }
        }

        /// <summary>
        /// バッファを削除する
        /// </summary>
        protected override void DeleteBuff()
        {
            func00.DeleteBuff();
            func01.DeleteBuff();
            func02.DeleteBuff();
            func03.DeleteBuff();
            func04.DeleteBuff();
            for (int i = 0; i < func04.BandNum; i++)
            {
                func05[i].DeleteBuff();
                func05b[i].DeleteBuff();
            }
        }
        #endregion
        #region 処理

        /// <summary>
        /// 変化する部分の処理
        /// </summary>
        /// <param name="order"></param>
        protected override void Calc(IApproachZoneCalcOrder order)
        {
            // Both delegate actions receive the per-band outputs of func04, because func04 is
            // joined to both of them.
            var act05 = new DelegateRollAction(Func05);
            var act05b = new DelegateRollAction(Func05b);
            // The nesting sets the data path func00 → func01 → func02 → func03 → func04 → (act05,
            // act05b).
            var func = func00.Join(
                func01.Join(
                    func02.Join(
                        func03.Join(
                            func04.Join(act05, act05b)))));

            // The start is turned into sampling-rate-aligned ticks, and the approach span ends
            // exactly there, so the first Drive reads only the ApproachTicks just before Start.
            long startDrive = Functions.FixedSamplingRateTicks(parameter.SamplingRate, order.Start);
            long firstDrive = startDrive - order.ApproachTicks;
            Drive(func, firstDrive, startDrive, order.Files, order.ReadMode);
            func.Setup();

            // The event handlers are joined only after the approach drive, so results from the
            // approach span never reach OnReadedData or OnReadedSecondData; only the Start–End
            // drive raises them.
            act05.Join(new DelegateRollAction(RaiseReadedData));
            act05b.Join(new DelegateRollAction(RaiseReadedSecondData));
            Drive(func, order.Start, order.End, order.Files, order.ReadMode);
        }

        /// <summary>
        /// 作業部
        /// </summary>
        /// <param name="arg"></param>
        private object Func05(object arg)
        {
            // The array holds one Output per band, in the same order as Freq.
            var input = (Output<double[]>[])arg;
            var output = new Output<double[]>[input.Length];
            // Bands run in parallel; each iteration uses only its own band's action and writes
            // only its own output slot.
            System.Threading.Tasks.Parallel.For(0, input.Length, bandNo =>
            {
                var o = (Output<double[]>[])func05[bandNo].Func(input[bandNo]);
                // Only element 1 of the time-weighting action's outputs is passed on, whereas
                // Func05b takes element 0 of the Leq action's outputs.
                output[bandNo] = o[1];
            });
            return output;
        }

        /// <summary>
        /// データが作られた時
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected override object RaiseReadedData(object arg)
        {
            var input = (Output<double[]>[])arg;
            var output = new double[input.Length][];
            System.Threading.Tasks.Parallel.For(0, input.Length, b =>
            {
                var d = input[b].data;
                // When the buffer is longer than its valid count it is cut down, so data of length
                // 100 with size 60 gives a new 60-value array; when they match, the buffer array
                // itself is handed on.
                if (input[b].data.Length != input[b].size) d = input[b].data.Take(input[b].size).ToArray();
                output[b] = d;
            });
            // The event receives a jagged array indexed [band][sample].
            this.OnReadedData(output);
            // Returning null ends the chain here, because nothing is joined after this action.
            return null;
        }

        private object Func05b(object arg)
        {
            var input = (Output<double[]>[])arg;
            var output = new Output<double[]>[input.Length];
            System.Threading.Tasks.Parallel.For(0, input.Length, bandNo =>
            {
                var o = (Output<double[]>[])func05b[bandNo].Func(input[bandNo]);
                output[bandNo] = o[0];
            });
            return output;
        }

        protected override object RaiseReadedSecondData(object arg)
        {
            var input = (Output<double[]>[])arg;
            var output = new double[input.Length][];
            System.Threading.Tasks.Parallel.For(0, input.Length, b =>
            {
                var d = input[b].data;
                // Trimming works as in RaiseReadedData, but the result goes to the second event,
                // which carries the Leq data.
                if (input[b].data.Length != input[b].size) d = input[b].data.Take(input[b].size).ToArray();
                output[b] = d;
            });
            this.OnReadedSecondData(output);
            return null;
        }

        public override void Dispose()
        {
            func00.Dispose();
            func01.Dispose();
            func02.Dispose();
            func03.Dispose();
            func04.Dispose();
            for (int i = 0; i < func05.Length; i++) func05[i].Dispose();
        }
        #endregion
        #region プロパティ

        /// <summary>
        /// 1サイクルあたりバンド数を返します。
        /// </summary>
        public int BandNum { get; private set; }

        /// <summary>
        /// 各バンドの中心周波数の配列を返します。
        /// </summary>
        public double[] Freq { get; private set; }

        /// <summary>
        /// 計算比率を取得します。
        /// </summary>
        public int Ratio { get { return TimeWeightProcessAction.GetRatio(parameter.SamplingRate, parameter.FreqTimeWeighting, parameter.IsRawLevel, false); } }

        #endregion
    }

    /// <summary>
    /// 波形に関するイベントの初期化データを保持します。
    /// </summary>
    /// <typeparam name="T">EventArgs の初期化データの型</typeparam>
    public class ReadedDataEventArgs<T> : EventArgs
    {
        /// <summary>
        /// 波形に関するイベント引数のインスタンスを生成します。
        /// </summary>
        /// <param name="d">波形</param>
        public ReadedDataEventArgs(T d) { this.Data = d; }
        /// <summary>
        /// データを取得します。
        /// </summary>
        public T Data { get; private set; }
    }
}
