/*
 * Runs an FFT analysis over WAV data as a chain of actions. InitData works out block sizes from
 * the parameters, builds six stages (type conversion, integral/differential filter, arbitrary
 * filter, frequency weighting, complex FFT and FFT post-processing) and publishes Freq and Ratio.
 * CreateBuff and DeleteBuff must come after InitData, because the stages only exist once it has
 * run. Calc first drives the front of the chain over an approach zone that ends at the requested
 * start. It then attaches the FFT stages and result delegates and drives the requested range. The
 * two Raise methods reshape the stage outputs into jagged arrays before passing them on.
 */
using System.Linq;
using System.Threading.Tasks;
using VenusCore.Gears.ContextMaker.ApproachZone;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;
using Drameza.CalculationModule;
namespace VenusCore.Gears.Calc
{
    /// <summary>
    /// FFT解析計算
    /// </summary>
    public class FFTCalc : Calculation<double[][]>
    {
        #region メンバー 
        /// <summary>
        /// アクション関数
        /// </summary>
        protected TypeConvertProcessAction func00 = null;
        /// <summary>
        /// The stages func01 to func03 are filters that run in this order after the converter. Only
        /// func03 gets the FFT stages attached to it, in Calc.
        /// </summary>
        protected IntegralDifferentialFilterAction func01 = null;
        protected ArbitraryFilterAction func02 = null;
        protected FrequencyWeightProcessAction func03 = null;
        protected FFTComplexAction func04 = null;
        protected FFTPostAction func05 = null;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FFTCalc() :
            base(new DummyCalcApproachZone())
        {
        }
        #region ICalc メンバ
        /// <summary>
        /// データ初期化
        /// </summary>
        protected override void InitData()
        {
            //wavファイル読込bufsize
            int readBufSize = parameter.Bps / 8 * parameter.ChNum;//wavファイルの元bps（１データサイズ）
            // This is the byte count of one sample frame times FrameLength. For example, 16-bit
            // stereo gives 16 / 8 * 2 = 4 bytes, and with FrameLength 1024 that is 4096 bytes.
            this.wavReadSize = readBufSize * parameter.FrameLength;//一度に読み込むバッファーサイズ
            // Dividing by the frame size again reduces this to FrameLength samples per channel
            // (4096 / 4 = 1024 in the example). Every later stage is sized with this value.
            this.OneReadLength = this.wavReadSize / readBufSize; //読み込む1ブロック　
            //各処理生成
            this.func00 = new TypeConvertProcessAction(parameter.Bps, parameter.ChNum, parameter.Ch, this.OneReadLength);
            // Each filter stage gets the sampling rate and the per-block sample count, plus its
            // own setting from the parameters.
            this.func01 = new IntegralDifferentialFilterAction(parameter.SamplingRate, this.OneReadLength, parameter.IntegralDifferential);
            this.func02 = new ArbitraryFilterAction(parameter.SamplingRate, this.OneReadLength, parameter.HPFCutOff, parameter.HPFAttenuation, parameter.LPFCutOff, parameter.LPFAttenuation);
            this.func03 = new FrequencyWeightProcessAction(parameter.SamplingRate, this.OneReadLength, parameter.FreqFrequencyWeighting);
            this.func04 = new FFTComplexAction(parameter.SamplingRate, this.OneReadLength, parameter.FrameLength, parameter.OverlapLength, parameter.WindowType, parameter.AllSamples);
            // FFTPostAction reads FrameSize and FrameInBlock from func04, so func04 must be built
            // before this call.
            this.func05 = new FFTPostAction(parameter.SamplingRate
                                      , parameter.OverlapLength
                                      , func04.FrameSize
                                      , func04.FrameInBlock
                                      , parameter.SpectrumType
                                      , parameter.AmplitudeType
                                      , parameter.WindowType
                                      , parameter.AverageCount
                                      , parameter.MaxTypeFft
                                      , parameter.FFTLower
                                      , parameter.FFTUpper
                                      , parameter.StatsIntegralDifferential
                                      , parameter.StatsFrequencyWeighting
            );

            //処理内容をパラメータに変換
            Freq = func05.FreqArray.Skip(2).Take(func05.MaxLine).ToArray();
            // The line above drops the first two entries of FreqArray and keeps MaxLine of them.
            // This matches the f + 2 offset in RaiseReadedData, so Freq[i] labels output row i.
            Ratio = func04.Ratio;
        }
        /// <summary>
        /// バッファー生成
        /// </summary>
        protected override void CreateBuff()
        {
            // Buffers are allocated stage by stage in pipeline order. This needs the instances
            // created by InitData.
            func00.InitBuff();
            func01.InitBuff();
            func02.InitBuff();
            func03.InitBuff();
            func04.InitBuff();
            func05.InitBuff();
        }
        /// <summary>
        /// バッファー解放
        /// </summary>
        protected override void DeleteBuff()
        {
            // This only releases buffers. The stage objects themselves stay alive until Dispose.
            func00.DeleteBuff();
            func01.DeleteBuff();
            func02.DeleteBuff();
            func03.DeleteBuff();
            func04.DeleteBuff();
            func05.DeleteBuff();
        }
        /// <summary>
        /// 計算処理
        /// </summary>
        protected override void Calc(Interface.IApproachZoneCalcOrder order)
        {
            //計算用変数
            RollAction m = func00.Join(
                func01.Join(
                    func02.Join(
                        func03)));

            // 計算と演算結果の経過時間の差
            var delayTime = Functions.FixedSamplingRateTicks(parameter.SamplingRate, order.Start);
            // 読込開始位置
            var readStart = delayTime - order.ApproachTicks;
            // This first pass covers readStart (delayTime minus ApproachTicks) up to delayTime. At
            // this point the chain ends at func03, because the FFT stages are not yet attached, so
            // this pass only feeds the conversion and filter stages.
            Drive(m, readStart, delayTime, order.Files, order.ReadMode);

            // 内部の変数を新規作成
            m.Setup();

            // 計算が終わったタイミングを設定
            func03.Join(func04.Join(func05.Join(new DelegateRollAction(this.RaiseReadedData))
                                    , new DelegateRollAction(this.RaiseReadedSecondData)));
            // By now func03 feeds func04, and func04 feeds both func05 (which ends in
            // RaiseReadedData) and RaiseReadedSecondData. So this pass over Start to End produces
            // the results.
            Drive(m, order.Start, order.End, order.Files, order.ReadMode);
        }
        /// <summary>
        /// 計算終了後に呼ばれるメソッド
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected override object RaiseReadedData(object arg)
        {
            // The argument is taken as rows of outputs. Row f + 2 is read for output row f, which
            // skips the first two rows in the same way Freq does.
            var data = arg as Output<double[]>[][];
            var ret = new double[func05.MaxLine][];
            // Each iteration writes only its own slot in ret, so the rows can be filled in
            // parallel.
            Parallel.For(0, func05.MaxLine, f =>
            {
                var o = data[f + 2][0];
                var datas = o.data;
                // When the backing array is longer than the valid count, only the valid prefix is
                // copied. For example, data of length 1024 with size 600 yields 600 values.
                if (o.data.Length != o.size)
                    datas = datas.Take(o.size).ToArray();
                ret[f] = datas;
            });

            // The handler receives MaxLine rows, and null is returned to the chain.
            OnReadedData(ret);
            return null;
        }

        /// <summary>
        /// Second計算終了後に呼ばれるメソッド
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected override object RaiseReadedSecondData(object arg)
        {
            // This transposes the input. Row f collects element f of every output, so 3 outputs
            // with FrameLength 4 give 4 rows of 3 values. Every data array must hold at least
            // FrameLength elements.
            var data = arg as Output<double[]>[];
            var ret = new double[parameter.FrameLength][];
            Parallel.For(0, parameter.FrameLength, f =>
            {
                var datas = data.Select(x => x.data[f]).ToArray();
                ret[f] = datas;
            });
            OnReadedSecondData(ret);
            return null;
        }
        /// <summary>
        /// リソース解放
        /// </summary>
        public override void Dispose()
        {
            // Each stage is checked for null because Dispose can run before InitData has created
            // the stages.
            if (func00 != null)
                func00.Dispose();
            if (func01 != null)
                func01.Dispose();
            if (func02 != null)
                func02.Dispose();
            if (func03 != null)
                func03.Dispose();
            if (func04 != null)
                func04.Dispose();
            if (func05 != null)
                func05.Dispose();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 周波数配列
        /// </summary>
        public double[] Freq { get; set; }
        /// <summary>
        /// 平均化比率
        /// </summary>
        public int Ratio { get; set; }
        #endregion
    }
}
