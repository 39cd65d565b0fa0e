/*
 * Runs the same FFT analysis as its base class but with a selectable front filter. It reuses the
 * base converter and both FFT stages, and adds its own integral/differential filter, two
 * alternative band filters and frequency weighting. InitData builds and sizes all of them, and the
 * buffer methods cover all seven stages. Calc picks which filter leads the chain from the HPF/LPF
 * settings and runs PreRunning over the approach zone. It then attaches the FFT stages to func13
 * and drives the requested range. Results go through the base Raise methods unchanged, so their
 * row layout is the same.
 */
using System.Linq;
using VenusCore.Gears.ContextMaker.ApproachZone;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;
using Drameza.CalculationModule;
using VenusCore.Gears.Calc;

namespace VenusCore.Gears.Calc
{
    /// <summary>
    /// FFT解析計算Gv対応
    /// </summary>
    public class FFTGvCalc : FFTCalc
    {
        #region メンバー 
        /// <summary>
        /// アクション関数
        /// </summary>
        protected IntegralDifferentialFilterAction func11 = null;
        /// <summary>
        /// func12a and func12b are alternatives. Both are built and given buffers, but Calc joins
        /// at most one of them.
        /// </summary>
        protected Vm56ArbitraryFilterAction func12a = null;
        protected BandLimitingFilterAction func12b = null;
        protected FrequencyWeightProcessAction func13 = null;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// No setup of its own is needed here. All the stages are created in InitData.
        /// </summary>
        public FFTGvCalc()
            : base()
        {
        }
        #endregion

        #region ICalc メンバ
        /// <summary>
        /// データ初期化
        /// </summary>
        protected override void InitData()
        {
            //wavファイル読込bufsize
            int readBufSize = parameter.Bps / 8 * parameter.ChNum;
            // These are the same block-size steps as the base class, so OneReadLength again
            // reduces to FrameLength.
            this.wavReadSize = readBufSize * parameter.FrameLength;
            this.OneReadLength = this.wavReadSize / readBufSize;
            //各処理生成
            this.func00 = new TypeConvertProcessAction(parameter.Bps, parameter.ChNum, parameter.Ch, this.OneReadLength);
            // When the integral/differential setting equals the value cast from int.MaxValue, null
            // is passed in place of the setting.
            this.func11 = new IntegralDifferentialFilterAction(parameter.SamplingRate, this.OneReadLength, parameter.IntegralDifferential == (IntegralDifferentialFilter.IntegralDifferential)int.MaxValue ? null : parameter.IntegralDifferential);
            // Both the HPF and LPF attenuations and cutoffs are passed, so this filter is built
            // from the user's high-pass and low-pass settings.
            this.func12a = 
                new Vm56ArbitraryFilterAction( parameter.SamplingRate
                                                , this.OneReadLength
                                                , (int)parameter.HPFAttenuation
                                                , (int)parameter.LPFAttenuation
                                                , parameter.HPFCutOff.ToString()
                                                , parameter.LPFCutOff.ToString());
            // The band-limiting filter uses type Normal with no user settings. It is only joined
            // in the SBRB case.
            this.func12b = new BandLimitingFilterAction(parameter.SamplingRate, BandLimitingFilter.BandLimitingFilterType.Normal, this.OneReadLength);
            // func13 is the weighting stage that func04 is attached to in Calc.
            this.func13 = new FrequencyWeightProcessAction(parameter.SamplingRate, this.OneReadLength, parameter.FreqFrequencyWeighting);
            // func04 and func05 are the base class fields, so the base Raise methods and Ratio
            // read these same instances.
            this.func04 = new FFTComplexAction(parameter.SamplingRate, this.OneReadLength, parameter.FrameLength, parameter.OverlapLength, parameter.WindowType, parameter.AllSamples);
            // This is the same order dependency as in the base class: func04 must exist before
            // FFTPostAction reads its frame values.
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
            // Freq skips the first two entries to stay aligned with the f + 2 offset in the
            // inherited RaiseReadedData.
            Ratio = func04.Ratio;
        }
        /// <summary>
        /// バッファー生成
        /// </summary>
        protected override void CreateBuff()
        {
            // This replaces the base list entirely, because func01 to func03 are never constructed
            // in this class.
            func00.InitBuff();
            func11.InitBuff();
            func12a.InitBuff();
            func12b.InitBuff();
            func13.InitBuff();
            func04.InitBuff();
            func05.InitBuff();
        }
        /// <summary>
        /// バッファー解放
        /// </summary>
        protected override void DeleteBuff()
        {
            // This releases the buffers of the same seven stages allocated in CreateBuff.
            func00.DeleteBuff();
            func11.DeleteBuff();
            func12a.DeleteBuff();
            func12b.DeleteBuff();
            func13.DeleteBuff();
            func04.DeleteBuff();
            func05.DeleteBuff();
        }
        /// <summary>
        /// 計算処理
        /// </summary>
        protected override void Calc(Interface.IApproachZoneCalcOrder order)
        {

            //計算用変数
            RollAction filter = null;
            // head always starts with the type converter, and filter is the part of the chain
            // after it.
            RollAction head = null;
            //BF PFのフィルタを決める
            if (parameter.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB)
            {//SBRB
                // For SBRB the order is band-limiting, then integral/differential, then frequency
                // weighting.
                filter = func12b.Join(func11.Join(func13));
            }
            else
            {
                // The arbitrary filter is used only when either attenuation is something other
                // than None. With both set to None, the integral/differential and weighting stages
                // run alone.
                if (parameter.HPFAttenuation !=Attenuation.None || parameter.LPFAttenuation != Attenuation.None)
                {//HPFもしくは、LPFが利用される場合は、任意のフィルターで PFBB
                    filter = func12a.Join(func11.Join(func13));
                }
                else
                {//積分、微分のフィルターで　PFBB
                    filter = func11.Join(func13);
                }
            }
            // Every branch ends with func13, which is where the FFT stages get attached below.
            head = func00.Join(filter);

            // 計算と演算結果の経過時間の差
            var delayTime = Functions.FixedSamplingRateTicks(parameter.SamplingRate, order.Start);
            // 読込開始位置
            var readStart = delayTime - order.ApproachTicks;
            // Unlike the base class, the approach pass goes through PreRunning and receives both
            // the filter part and the full head chain. It runs before the FFT stages are joined.
            PreRunning(filter, head, readStart, delayTime, order.Files, order.ReadMode);

            // 計算が終わったタイミングを設定
            func13.Join(func04.Join(func05.Join(new DelegateRollAction(this.RaiseReadedData))
                                    , new DelegateRollAction(this.RaiseReadedSecondData)));
            // This main pass runs from Start to End through head, and it now reaches func04,
            // func05 and both result delegates.
            Drive(head, order.Start, order.End, order.Files, order.ReadMode);
        }
        /// <summary>
        /// 計算終了後に呼ばれるメソッド
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected override object RaiseReadedData(object arg)
        {
            // The output layout matches the base class, so the base reshaping applies as is.
            return base.RaiseReadedData(arg);
        }
        /// <summary>
        /// Second計算終了後に呼ばれるメソッド
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        protected override object RaiseReadedSecondData(object arg)
        {
            // This uses the same transpose as the base class, over FrameLength rows.
            return base.RaiseReadedSecondData(arg);
        }
        /// <summary>
        /// リソース解放
        /// </summary>
        public override void Dispose()
        {
            // This covers every stage this class builds. func01 to func03 stay null here.
            if (func00 != null)
                func00.Dispose();
            if (func11 != null)
                func11.Dispose();
            if (func12a != null)
                func12a.Dispose();
            if (func12b != null)
                func12b.Dispose();
            if (func13 != null)
                func13.Dispose();
            if (func04 != null)
                func04.Dispose();
            if (func05 != null)
                func05.Dispose();
        }
        #endregion
    }
}
