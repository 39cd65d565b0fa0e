/*
 * Runs a level calculation over wave data as a chain of processing actions and raises two result
 * streams. InitData sizes each read from the sample format, sampling rate and Ratio and builds the
 * actions; CreateBuff and DeleteBuff allocate and free their buffers. Calc links the actions, with
 * front stages chosen by the HPF/LPF settings, runs them over an approach span before the start,
 * then attaches the output callbacks and drives the requested range.
 */
using System.Linq;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.ApproachZone;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calc
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary>
    ///     a class for level GV calculation.
    /// </summary>
    public class LevelGVCalc : Calculation<double[]>
    {
        /// <summary>
        /// Processing stages, created in InitData and linked in Calc; func00 is the root of every
        /// chain, func05a and func05b end every chain, and func02 or func03 take part only under
        /// the filter settings checked in Calc.
        /// </summary>
        protected TypeConvertProcessAction func00;
        protected IntegralDifferentialFilterAction func01;
        protected Vm56ArbitraryFilterAction func02;
        protected BandLimitingFilterAction func03;
        protected FrequencyWeightProcessAction func04;
        protected TimeWeightProcessAction func05a;
        protected Vm56LeqProcessAction func05b;

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        ///     constructor.
        /// </summary>
        public LevelGVCalc()
            : base(new LevelCalcApproachZone())
        {
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        ///     override for initializing the data.
        /// </summary>
        protected override void InitData()
        {
            // Bytes in one sample frame across all channels, e.g. 16 bits and 2 channels give
            // 16/8*2 = 4; with Bps below 8 or no channels this is zero and OneReadLength divides
            // by it.
            var readOneSampleSize = parameter.Bps/8*parameter.ChNum;
            // Integer division rounds the sampling rate down to a multiple of Ratio, so a read
            // holds about one second of frames split evenly into Ratio parts; 44100 Hz with a
            // Ratio of 8 and 4-byte frames gives 44100/8 = 5512, 5512*8 = 44096 frames, 176384
            // bytes.
            wavReadSize = readOneSampleSize*(parameter.SamplingRate/Ratio)*Ratio;
            // Frames per read, 44096 in the example above; every action gets this as its block
            // length.
            OneReadLength = wavReadSize/readOneSampleSize;

            func00 = new TypeConvertProcessAction(parameter.Bps, parameter.ChNum, parameter.Ch, OneReadLength);
            // None is replaced by null, so the filter action receives null instead of the None
            // value.
            var t = parameter.IntegralDifferential != IntegralDifferential.None ? parameter.IntegralDifferential : null;
            func01 = new IntegralDifferentialFilterAction(parameter.SamplingRate, OneReadLength, t);
            func02 = new Vm56ArbitraryFilterAction(parameter.SamplingRate, OneReadLength, (int)parameter.HPFAttenuation,
                (int)parameter.LPFAttenuation, parameter.HPFCutOff.ToString(), parameter.LPFCutOff.ToString());
            func03 = new BandLimitingFilterAction(parameter.SamplingRate,Drameza.CalculationModule.BandLimitingFilter.BandLimitingFilterType.Normal,OneReadLength);
            func04 = new FrequencyWeightProcessAction(parameter.SamplingRate, OneReadLength, parameter.TimeFrequencyWeighting);
            func05a = new TimeWeightProcessAction(parameter.SamplingRate, OneReadLength, parameter.TimeWeighting, parameter.IsRawLevel, parameter.GvIsEnabled);
            func05b = new Vm56LeqProcessAction(parameter.SamplingRate, OneReadLength, Ratio);
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        ///     override for creating the all buffers.
        /// </summary>
        protected override void CreateBuff()
        {
            // The actions are created in InitData, so it must run first or these calls hit null
            // fields.
            func00.InitBuff();
            func01.InitBuff();
            func02.InitBuff();
            func03.InitBuff();
            func04.InitBuff();
            func05a.InitBuff();
            func05b.InitBuff();
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        ///     override for deleting the all buffers.
        /// </summary>
        protected override void DeleteBuff()
        {
            func00.DeleteBuff();
            func01.DeleteBuff();
            func02.DeleteBuff();
            func03.DeleteBuff();
            func04.DeleteBuff();
            func05a.DeleteBuff();
            func05b.DeleteBuff();
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        ///     override for calculating.
        /// </summary>
        /// <param name="order">calculation order(IApproachZoneCalcOrder).</param>
        protected override void Calc(IApproachZoneCalcOrder order)
        {
            RollAction upper;
            // The SBRB pulldown puts the band-limiting action first; otherwise any HPF or LPF
            // attenuation other than None puts the arbitrary filter first; with neither, the chain
            // starts at the integral/differential action, and in every case frequency weighting is
            // joined to both func05a and func05b.
            if (parameter.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB) upper=func03.Join(func01.Join(func04.Join(func05a, func05b)));
            else if(parameter.HPFAttenuation != Attenuation.None || parameter.LPFAttenuation != Attenuation.None)
                 upper = func02.Join(func01.Join(func04.Join(func05a,func05b)));
            else upper = func01.Join(func04.Join(func05a, func05b));
            
            var root = func00.Join(upper);
            // end is order.Start as ticks for this sampling rate, and startPoint lies
            // ApproachTicks before it, so PreRunning covers the span just ahead of the requested
            // start.
            var end = Functions.FixedSamplingRateTicks(parameter.SamplingRate, order.Start);
            var startPoint = end - order.ApproachTicks;

            // PreRunning runs before the callbacks are joined to func05a and func05b, so nothing
            // from the approach span reaches OnReadedData or OnReadedSecondData through them.
            PreRunning(upper, root, startPoint, end, order.Files, order.ReadMode);
            func05a.Join(new DelegateRollAction(RaiseReadedData));
            func05b.Join(new DelegateRollAction(RaiseReadedSecondData));
            Drive(root, order.Start, order.End, order.Files, order.ReadMode);
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        ///     override for raising data.
        /// </summary>
        /// <param name="arg">the object passing from the action before.</param>
        /// <returns>the object passing from the action next.</returns>
        protected override object RaiseReadedData(object arg)
        {
            // Element 1 of the time-weighting output is raised; when the buffer is longer than the
            // valid size only the first size values are copied, e.g. a 4096-long buffer with size
            // 1000 yields a new 1000-element array.
            var output = ((Output<double[]>[]) arg)[1];
            var readedData = output.data;
            if (output.data.Length != output.size) readedData = output.data.Take(output.size).ToArray();
            OnReadedData(readedData);
            return null;
        }

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        ///     override for raising back data.
        /// </summary>
        /// <param name="arg">the object passing from the action before.</param>
        /// <returns>the object passing from the action next.</returns>
        protected override object RaiseReadedSecondData(object arg)
        {
            // Uses element 0 of the Leq output, trimmed to size the same way.
            var output = ((Output<double[]>[]) arg)[0];
            var readedData = output.data;
            if (output.data.Length != output.size) readedData = output.data.Take(output.size).ToArray();
            OnReadedSecondData(readedData);
            return null;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>
        ///     Specify the number of pieces of data to be read.The value of the Ratio is obtained from the factors
        ///     other than the sample rate.
        /// </summary>
        /// <value>The ratio.</value>
        /// -------------------------------------------------------------------------------------------------
        public int Ratio
        {
            // Recomputed from the parameters on every read; InitData uses it for the read size and
            // passes it to the Leq action.
            get { return TimeWeightProcessAction.GetRatio(parameter.SamplingRate, parameter.TimeWeighting, parameter.IsRawLevel, parameter.GvIsEnabled); }
        }

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        ///     override for Dispose.
        /// </summary>
        public override void Dispose()
        {
            func00.Dispose();
            func01.Dispose();
            func02.Dispose();
            func04.Dispose();
            func05a.Dispose();
            func05b.Dispose();
        }
    }
}
