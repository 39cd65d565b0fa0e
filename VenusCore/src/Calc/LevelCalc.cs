/*
 * Runs sampled data through a chain of actions (sample type conversion, integral/differential
 * filtering, cut-off filtering and frequency weighting), then through time weighting and Leq, and
 * passes each block of results to OnReadedData and OnReadedSecondData. InitData builds every
 * action for one read block, and CreateBuff and DeleteBuff bracket their buffers. Calc joins the
 * actions and runs them once over the approach span before the requested start, with no result
 * handlers attached. It then attaches the handlers and runs the requested range. Ratio fixes the
 * block length, so each block holds a whole number of Ratio steps.
 */
using System.Linq;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.ApproachZone;
using VenusCore.Gears.Data;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calc
{
    public class LevelCalc : Calculation<double[]>
    {
        #region Fields
        protected TypeConvertProcessAction func00;
        protected IntegralDifferentialFilterAction func01;
        protected ArbitraryFilterAction func02;
        protected FrequencyWeightProcessAction func03;
        protected TimeWeightProcessAction func04a;
        protected LeqProcessAction func04b;
        #endregion //Fields

        public LevelCalc()
            : base(new LevelCalcApproachZone())
        {
        }

        protected override void InitData()
        {
            // Bytes per frame across all channels, e.g. Bps 16 and ChNum 2 give 16/8*2 = 4 bytes.
            var oneSampleSize = parameter.Bps / 8 * parameter.ChNum;
            // Integer division rounds the per-second frame count down to a multiple of Ratio. At
            // 48000 Hz with Ratio 7, 48000/7 = 6857 and 6857*7 = 47999 frames, so a read is
            // 47999*4 = 191996 bytes.
            wavReadSize = oneSampleSize * (parameter.SamplingRate / Ratio) * Ratio;
            // The read length in frames (47999 in the example). Every action below is built for
            // exactly this length, so it is always a multiple of Ratio.
            OneReadLength = wavReadSize / oneSampleSize;

            func00 =
                new TypeConvertProcessAction(
                    parameter.Bps,
                    parameter.ChNum,
                    parameter.Ch,
                    OneReadLength);

            func01 = new IntegralDifferentialFilterAction(
                    parameter.SamplingRate,
                    OneReadLength,
                    parameter.IntegralDifferential);

            func02 = new ArbitraryFilterAction(
                    parameter.SamplingRate, OneReadLength,
                    parameter.HPFCutOff, parameter.HPFAttenuation,
                    parameter.LPFCutOff, parameter.LPFAttenuation);

            func03 = new FrequencyWeightProcessAction(
                    parameter.SamplingRate,
                    OneReadLength,
                    parameter.TimeFrequencyWeighting);

            func04a = new TimeWeightProcessAction(
                    parameter.SamplingRate,
                    OneReadLength,
                    parameter.TimeWeighting,
                    parameter.IsRawLevel);

            // The Leq action also receives Ratio, the same value used above to round the block
            // length.
            func04b = new LeqProcessAction(
                    parameter.SamplingRate,
                    OneReadLength,
                    Ratio);
        }

        protected override void CreateBuff()
        {
            // The actions are created in InitData, so it has to run first; before that these
            // fields are still null.
            func00.InitBuff();
            func01.InitBuff();
            func02.InitBuff();
            func03.InitBuff();
            func04a.InitBuff();
            func04b.InitBuff();
        }

        protected override void DeleteBuff()
        {
            func00.DeleteBuff();
            func01.DeleteBuff();
            func02.DeleteBuff();
            func03.DeleteBuff();
            func04a.DeleteBuff();
            func04b.DeleteBuff();
        }

        protected override void Calc(Calc.Interface.IApproachZoneCalcOrder order)
        {
            // The actions are joined in order func00 to func03, and func03 is joined to both
            // func04a and func04b.
            var go =
                func00.Join(
                    func01.Join(
                        func02.Join(
                            func03.Join(
                                func04a,
                                func04b))));

            // The warm-up span ends at order.Start snapped by FixedSamplingRateTicks and begins
            // ApproachTicks earlier.
            long headTicks = Functions.FixedSamplingRateTicks(parameter.SamplingRate, order.Start);
            long approachTicks = headTicks - order.ApproachTicks;
            // This pass runs before any result handler is joined, so the approach span goes
            // through every action but nothing is raised for it.
            Drive(go, approachTicks, headTicks, order.Files, order.ReadMode);
            go.Setup();
            // The handlers are joined only now, so only the second Drive over order.Start to
            // order.End reaches RaiseReadedSecondData and RaiseReadedData.
            func04b.Join(new RollAction[] { new DelegateRollAction(RaiseReadedSecondData) });
            func04a.Join(new RollAction[] { new DelegateRollAction(RaiseReadedData) });
            Drive(go, order.Start, order.End, order.Files, order.ReadMode);
        }

        #region 急仮処置
        protected override object RaiseReadedData(object arg)
        {
            // Takes the second output of the array passed in; RaiseReadedSecondData takes the
            // first.
            var data = (arg as Output<double[]>[])[1];
            double[] value = data.data;
            // When the buffer is longer than its valid count, only the first size values are
            // copied out, e.g. a 48000-slot buffer with size 1200 raises 1200 values. Otherwise
            // the buffer itself is passed on.
            if (data.data.Length != data.size)
            {
                value = data.data.Take(data.size).ToArray();
            }
            OnReadedData(value);
            return null;
        }

        protected override object RaiseReadedSecondData(object arg)
        {
            var data = (arg as Output<double[]>[])[0];
            double[] value = data.data;
            if (data.data.Length != data.size)
            {
                value = data.data.Take(data.size).ToArray();
            }
            OnReadedSecondData(value);
            return null;
        }
        #endregion

        #region IDispose メンバ

        public override void Dispose()
        {
            // Disposes the actions in chain order; their buffers are released separately through
            // DeleteBuff.
            func00.Dispose();
            func01.Dispose();
            func02.Dispose();
            func03.Dispose();
            func04a.Dispose();
            func04b.Dispose();
        }
        #endregion

        /// <summary>
        /// Recomputed from parameter on every read; InitData reads it twice, so parameter must be
        /// set before then.
        /// </summary>
        public int Ratio
        {
            get
            {
                return TimeWeightProcessAction.GetRatio(parameter.SamplingRate, parameter.TimeWeighting, parameter.IsRawLevel, false);
            }
        }



    }
}
