/*
 * Runs a fixed four-stage chain over recorded samples: type conversion, integral/differential
 * filtering, high/low-pass filtering and frequency weighting, with each stage fed the previous
 * stage's output. Before the requested range is processed, the chain is driven over an approach
 * window that ends at the aligned start, so the stages have history behind them. The stages are
 * then Setup and the target range is read. Calc pushes results through a joined delegate to
 * RaiseReadedData, while GetData pulls them lazily as a flat sequence of doubles. InitData must
 * run before CreateBuff, because the buffers belong to the actions InitData builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calc.Interface;

namespace VenusCore.Gears.Calc
{
    public class LinearCalc : Calculation<double[]>
    {
        /// <summary>
        /// The four stages are built from the current parameters in InitData and reused for both
        /// passes, so whatever state they keep carries from warm-up into the target range.
        /// </summary>
        private TypeConvertProcessAction func00;
        private IntegralDifferentialFilterAction func01;
        private ArbitraryFilterAction func02;
        private FrequencyWeightProcessAction func03;

        public LinearCalc() : base(new VenusCore.Gears.ContextMaker.ApproachZone.DummyCalcApproachZone())
        {
        }

        protected override void InitData()
        {
            func00 = new TypeConvertProcessAction(parameter.Bps, parameter.ChNum, parameter.Ch, OneReadLength);
            func01 = new IntegralDifferentialFilterAction(parameter.SamplingRate, OneReadLength, parameter.IntegralDifferential);
            func02 = new ArbitraryFilterAction(parameter.SamplingRate, OneReadLength, parameter.HPFCutOff, parameter.HPFAttenuation, parameter.LPFCutOff, parameter.LPFAttenuation);
            func03 = new FrequencyWeightProcessAction(parameter.SamplingRate, OneReadLength, parameter.TimeFrequencyWeighting);
        }

        protected override void CreateBuff()
        {
            func00.InitBuff();
            func01.InitBuff();
            func02.InitBuff();
            func03.InitBuff();
        }

        protected override void DeleteBuff()
        {
            func00.DeleteBuff();
            func01.DeleteBuff();
            func02.DeleteBuff();
            func03.DeleteBuff();
        }

        protected override void Calc(IApproachZoneCalcOrder order)
        {
            // Each stage is joined to the next, and driving root sends a block through all four in
            // order.
            var root = func00.Join(func01.Join(func02.Join(func03)));

            var looptime = Functions.FixedSamplingRateTicks(parameter.SamplingRate, order.Start);
            // The warm-up window covers ApproachTicks before the aligned start, and its output
            // only primes the stages.
            var actualStart = looptime - order.ApproachTicks;

            Drive(root, actualStart, looptime, order.Files, order.ReadMode);
            root.Setup();
            // The delegate is joined only after the warm-up drive, so approach-window samples
            // never reach RaiseReadedData.
            func03.Join(new DelegateRollAction(RaiseReadedData));

            // The second drive starts at order.Start rather than the aligned looptime, so it
            // covers exactly the requested range.
            Drive(root, order.Start, order.End, order.Files, order.ReadMode);
        }

        /// <summary>
        /// As an iterator, this reads nothing until enumerated, and ending enumeration early
        /// disposes the open WavReadAction through its using block.
        /// </summary>
        public IEnumerable<double> GetData(ICalcOrder order)
        {
            // ApaproachZoneで補填したデータを読み込む
            var actualOrder = this.Reorder(order);
            var looptime = Functions.FixedSamplingRateTicks(parameter.SamplingRate, actualOrder.Start);
            var actualStart = looptime - actualOrder.ApproachTicks;
            using (var action = new WavReadAction(actualOrder.Files, wavReadSize, actualStart, looptime, parameter.ReadMode))
            {
                foreach (var output in action.GetData())
                {
                    if (this.isCancel) break;

                    // Warm-up outputs are discarded, and only what the stages retain internally is
                    // kept.
                    var func00Output = func00.Func(output);
                    var func01Output = func01.Func(func00Output);
                    var func02Output = func02.Func(func01Output);
                    var func03Output = func03.Func(func02Output);
                }
            }
            func00.Setup();
            func01.Setup();
            func02.Setup();
            func03.Setup();


            // ApaproachZone分を捨てて目的のデータを読み込む
            using (var readWavAction = new WavReadAction(actualOrder.Files, wavReadSize, actualOrder.Start, actualOrder.End, parameter.ReadMode))
            {
                foreach (var output in readWavAction.GetData())
                {
                    if (this.isCancel) break;

                    // Progress comes from the second reader, so it reflects only the target range.
                    this.Progress = readWavAction.Progress;

                    var func00Output = func00.Func(output);
                    var func01Output = func01.Func(func00Output);
                    var func02Output = func02.Func(func01Output);
                    var func03Output = func03.Func(func02Output);

                    // The last stage's buffer can be longer than its valid count. For example, a
                    // 1024-element buffer that holds a 300-sample final block yields only 300
                    // values.
                    var retval = (Output<double[]>)func03Output;
                    double[] data = retval.data;
                    if (retval.data.Length != retval.size)
                    {
                        data = retval.data.Take(retval.size).ToArray();
                    }
                    foreach (var num in data)
                    {
                        yield return num;
                    }
                }
            }
        }

        protected override object RaiseReadedData(object arg)
        {
            // The joined delegate passes the frequency-weighting output here, and only its first
            // size values are forwarded to OnReadedData, the same trimming that GetData applies.
            var lastStageOutput = (Output<double[]>)arg;
            double[] data = lastStageOutput.data;
            if (lastStageOutput.data.Length != lastStageOutput.size)
            {
                data = lastStageOutput.data.Take(lastStageOutput.size).ToArray();
            }
            this.OnReadedData(data);


            // NextStageはないのでnullを返しておく
            return null;
        }

        public override void Dispose()
        {
            func00.Dispose();
            func01.Dispose();
            func02.Dispose();
            func03.Dispose();
        }
    }
}
