/*
 * Drives a chain of calculation actions on a background task, one block of raw bytes at a time.
 * Calc waits for the previous block's task before it starts the chain's Run on the next block, so
 * blocks are handled in order without overlap while the caller keeps going. FFTCalculator chains
 * type conversion, integral/differential filtering, arbitrary filtering, frequency weighting, an
 * FFT stage and a post-processing stage. It passes results to the caller through two delegates
 * that receive the channel number. Wait lets the running block finish before Dispose frees the
 * buffers of the registered actions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using System.Linq;

namespace VenusCore.Gears.Calculations
{
    public abstract class Calculator<T> : System.IDisposable
    {
        protected Parameter p;
        protected System.Action<int, T> readedFirstDelegate;
        protected System.Action<int, T> readedSecondDelegate;
        protected RollAction funcs;
        protected int buffSize;
        private List<CalcAction> actions;
        private Task task;

        protected abstract void BuildAction();

        /// <summary>
        /// BuildAction runs inside this base constructor, before the body of any derived
        /// constructor has run.
        /// </summary>
        public Calculator(Parameter p, int buffSize, System.Action<int, T> readedFirstDelegate, System.Action<int, T> readedSecondDelegate = null)
        {
            this.TraceLog("calc data GraphName={0}", p.GraphName);
            this.actions = new List<CalcAction>();
            // Starts an empty task so that the first Calc or Wait always has a task to wait on.
            this.task = Task.Factory.StartNew(() => { });
            this.p = p;
            this.readedFirstDelegate = readedFirstDelegate;
            this.readedSecondDelegate = readedSecondDelegate;
            this.buffSize = buffSize;
            this.BuildAction();
        }

        public void Calc(Output<byte[]> blocks)
        {
            // Blocks the caller until the previous block is done, so at most one Run is in flight
            // at a time.
            this.task.Wait();
            this.task = Task.Factory.StartNew(this.funcs.Run, blocks);
        }

        /// <summary>
        /// Registers the action so that Dispose later frees it, and allocates its buffers right
        /// away.
        /// </summary>
        protected void AddAction(CalcAction act)
        {
            this.actions.Add(act);
            act.InitBuff();
        }

        public void Wait()
        {
            this.task.Wait();
            // After the last block's task completes, the chain gets its own EndWait call.
            funcs.EndWait();
        }

        public void Dispose()
        {
            this.Wait();
            foreach (var a in this.actions)
            {
                a.DeleteBuff();
                a.Dispose();
            }
        }
    }

    public class FFTCalculator : Calculator<double[][]>
    {
        protected TypeConvertProcessAction func00;
        protected IntegralDifferentialFilterAction func01;
        protected ArbitraryFilterAction func02;
        protected FrequencyWeightProcessAction func03;
        protected FFTComplexAction func04;
        protected FFTPostAction func05;

        public FFTCalculator(Parameter p, int buffSize, System.Action<int, double[][]> readedFirstDelegate, System.Action<int, double[][]> readedSecondDelegate = null)
            :base(p, buffSize, readedFirstDelegate, readedSecondDelegate)
        {
        }

        protected override void BuildAction()
        {
            this.func00 = new TypeConvertProcessAction(p.Bps, p.ChNum, p.Ch, buffSize);
            this.func01 = new IntegralDifferentialFilterAction(p.SamplingRate, buffSize, p.Analysis.IntegralDifferential);
            this.func02 = new ArbitraryFilterAction(p.SamplingRate, buffSize, p.Analysis.HPFCutOff, p.Analysis.HPFAttenuation, p.Analysis.LPFCutOff, p.Analysis.LPFAttenuation);
            this.func03 = new FrequencyWeightProcessAction(p.SamplingRate, buffSize, p.Analysis.FreqFrequencyWeighting);
            this.func04 = new FFTComplexAction(p.SamplingRate, buffSize, p.Analysis.FrameLength, p.Analysis.OverlapLength, p.Analysis.WindowType, p.AllSamples);            
            this.func05 = new FFTPostAction(p.SamplingRate, p.Analysis.OverlapLength, this.func04.FrameSize, this.func04.FrameInBlock,
                                       p.Analysis.SpectrumType, p.Analysis.AmplitudeType, p.Analysis.WindowType, p.Analysis.AverageCount, p.Analysis.MaxTypeFft,
                                       Functions.GetFFTLower(p), Functions.GetFFTUpper(p), p.StatsIntegralDifferential, p.StatsFrequencyWeighting);


            // func04 feeds two branches: func05, whose result goes to RaiseReadedData, and
            // RaiseReadedSecondData directly.
            funcs = this.func00.Join(
                     this.func01.Join(
                     this.func02.Join(
                     this.func03.Join(
                     this.func04.Join(
                     this.func05.Join(
                     new DelegateRollAction(this.RaiseReadedData))
                     , new DelegateRollAction(this.RaiseReadedSecondData))))));
        }

        private object RaiseReadedData(object arg)
        {
            var input = (Output<double[]>[][])arg;
            var output = new double[this.func05.MaxLine][];

            // For each line f it reads input[f + 2], so entries 0 and 1 are skipped, and it takes
            // that entry's first output. The data is cut to x.size when the array is longer than
            // that.
            Parallel.For(0, this.func05.MaxLine, f =>
            {
                var x = input[f + 2][0];
                var readData = x.data;

                if (x.data.Length != x.size)
                {
                    readData = x.data.Take(x.size).ToArray();
                }
                var a = readData;
                output[f] = a;
            });

            this.readedFirstDelegate(p.Ch, output);

            return null;
        }

        private object RaiseReadedSecondData(object arg)
        {
            var input = (Output<double[]>[])arg;
            var output = new double[p.Analysis.FrameLength][];

            // Transposes the outputs: output[f] gathers sample f from every output in input, so 3
            // outputs with a FrameLength of 4 become 4 arrays of 3.
            Parallel.For(0, p.Analysis.FrameLength, f =>
            {
                var a = input.Select(x => x.data[f]).ToArray();
                output[f] = a;
            });

            this.readedSecondDelegate(p.Ch, output);

            return null;
        }
    }
}
