/*
 * Turns a WAV channel into time-domain double[] chunks. Each chunk is converted from bytes and
 * optionally filtered, then integrated or differentiated and frequency-weighted. When
 * TimeAnalyzeType is AccRms, a running RMS stage follows. Results reach the application through
 * ReadedData. Calc builds the chain, runs the approach pass through PreRunning with no output
 * attached, then attaches the output delegate and drives the main range.
 */
using System.Linq;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.ApproachZone;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calc
{
    public class LinearGvCalc : Calculation<double[]>
    {
        /// <summary>
        /// All six actions are built in InitData from the current parameters and sized for
        /// OneReadLength samples.
        /// </summary>
        TypeConvertProcessAction func00;
        IntegralDifferentialFilterAction func01;
        Vm56ArbitraryFilterAction func02;
        BandLimitingFilterAction func03;
        FrequencyWeightProcessAction func04;
        AccRmsRunningProcessAction func05;

        public LinearGvCalc() : base(new DummyCalcApproachZone()) { }

        protected override void InitData()
        {
            func00 = new TypeConvertProcessAction(parameter.Bps, parameter.ChNum, parameter.Ch, this.OneReadLength);
            // A None setting is passed as null rather than as the None enum value.
            func01 = new IntegralDifferentialFilterAction(parameter.SamplingRate, this.OneReadLength, parameter.IntegralDifferential == Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.None ? (Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential?)null : parameter.IntegralDifferential);
            func02 = new Vm56ArbitraryFilterAction(parameter.SamplingRate, this.OneReadLength, (int)parameter.HPFAttenuation, (int)parameter.LPFAttenuation, parameter.HPFCutOff.ToString(), parameter.LPFCutOff.ToString());
            func03 = new BandLimitingFilterAction(parameter.SamplingRate, Drameza.CalculationModule.BandLimitingFilter.BandLimitingFilterType.Normal, this.OneReadLength);
            func04 = new FrequencyWeightProcessAction(parameter.SamplingRate, OneReadLength, parameter.TimeFrequencyWeighting);
            func05 = new AccRmsRunningProcessAction(parameter.SamplingRate, this.OneReadLength);
        }

        protected override void CreateBuff()
        {
            this.func00.InitBuff();
            this.func01.InitBuff();
            this.func02.InitBuff();
            this.func03.InitBuff();
            this.func04.InitBuff();
            this.func05.InitBuff();
        }

        protected override void DeleteBuff()
        {
            this.func00.DeleteBuff();
            this.func01.DeleteBuff();
            this.func02.DeleteBuff();
            this.func03.DeleteBuff();
            this.func04.DeleteBuff();
            this.func05.DeleteBuff();
        }

        protected override void Calc(IApproachZoneCalcOrder order)
        {
            RollAction linGv = null;
            RollAction rollAction = null;

            // 演算パスの作成
            if (this.parameter.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB)
            {
                linGv =     func03.Join(new RollAction[] { func01.Join(new RollAction[] { func04 }) });
            }
            else if(parameter.HPFAttenuation != Attenuation.None || parameter.LPFAttenuation != Attenuation.None)
            {
                linGv =     func02.Join(new RollAction[] { func01.Join(new RollAction[] { func04 }) });
            }
            else
            {
                linGv =     func01.Join(new RollAction[] { func04 });
            }
            
            // Only the main chain starts with byte conversion. linGv alone is used for the
            // reversed approach data, which GetReversWaveData has already converted.
            rollAction =    func00.Join(new RollAction[] { linGv });

            if (this.parameter.TimeAnalyzeType == TimeAnalysisType.AccRms)
            {
                // Attached before PreRunning, so approach data also passes through the running RMS
                // stage.
                func04.Join(new RollAction[] { func05 });
            }

            // 読み込むデータの開始点を計算
            var end = Functions.FixedSamplingRateTicks(parameter.SamplingRate, order.Start);
            // Example: if end is 0 and ApproachTicks is 4800, approachStart is -4800 and
            // PreRunning reads the whole approach reversed.
            var approachStart = end - order.ApproachTicks;

            // 頭だし
            PreRunning(linGv, rollAction, approachStart, end, order.Files, order.ReadMode);


            // リアルタイムデータ受信
            if (this.parameter.TimeAnalyzeType != TimeAnalysisType.AccRms)
            {
                // The output delegate is joined only after PreRunning, so approach-pass results
                // are never raised to handlers.
                func04.Join(new RollAction[] { new DelegateRollAction(RaiseReadedData) });
            }
            else
            {
                func05.Join(new RollAction[] { new DelegateRollAction(RaiseReadedData) });
            }

            // 本番開始
            Drive(rollAction, order.Start, order.End, order.Files, order.ReadMode);
        }

        protected override object RaiseReadedData(object arg)
        {
            var data = (Output<double[]>)arg;
            double[] waveData = data.data;
            // The last chunk can be shorter than its array, so only the first size values are
            // passed on.
            if (data.data.Length != data.size)
            {
                waveData = data.data.Take(data.size).ToArray();
            }
            OnReadedData(waveData);
            return null;
        }

        public override void Dispose()
        {
            func00.Dispose();
            func01.Dispose();
            func02.Dispose();
            func03.Dispose();
            func04.Dispose();
            func05.Dispose();
        }
    }
}
