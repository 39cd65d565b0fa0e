using System;
using System.Collections.Generic;
using System.Linq;

namespace Drameza.CalculationModule
{
    /// <summary>
    /// Exponential time weighting of the squared signal. timeWeighting is the time constant in ms (125 Fast,
    /// 1000 Slow, ...); 35 is Impulse, which decays with 1.5 s. One output per thinning step: the rms and its level
    /// in dB (re 1).
    /// </summary>
    public class TimeWeightProcess : IDisposable
    {
        readonly bool thinning, holdMax;
        double rise, fall, meanSquare, stepMax;
        int ratio, phase;

        public TimeWeightProcess() : this(true, false) { }

        /// <param name="thinning">false gives one output per input sample, true one per 10 ms (fs / 100 samples)</param>
        /// <param name="holdMax">true outputs the largest value of each step instead of its last one</param>
        protected TimeWeightProcess(bool thinning, bool holdMax)
        {
            this.thinning = thinning;
            this.holdMax = holdMax;
        }

        public ErrorStatus SetParam(int inputFs, int timeWeighting, out int outputThiningRate)
        {
            outputThiningRate = 1;
            if (inputFs <= 0) return ErrorStatus.ErrorFs;
            if (timeWeighting <= 0) return ErrorStatus.ErrorParam;
            rise = 1 - Math.Exp(-1000.0 / ((double)timeWeighting * inputFs));
            fall = timeWeighting == 35 ? 1 - Math.Exp(-1 / (1.5 * inputFs)) : rise;
            ratio = outputThiningRate = thinning ? Math.Max(1, inputFs / 100) : 1;
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] inputWave, int inputSize, FlgPersistent flgPersistent, double[] outputLinear, double[] outputLevel, out int outputSize)
        {
            outputSize = 0;
            if (ratio == 0) return ErrorStatus.ErrorParam;
            if (flgPersistent == FlgPersistent.PERSISTENT_OFF)
            {
                meanSquare = stepMax = 0;
                phase = 0;
            }
            for (int i = 0; i < inputSize; i++)
            {
                double e = inputWave[i] * inputWave[i];
                meanSquare += (e - meanSquare) * (e > meanSquare ? rise : fall);
                stepMax = Math.Max(stepMax, meanSquare);
                if (++phase < ratio) continue;
                double v = holdMax ? stepMax : meanSquare;
                outputLinear[outputSize] = Math.Sqrt(v);
                outputLevel[outputSize++] = Level(v);
                phase = 0;
                stepMax = 0;
            }
            return ErrorStatus.Success;
        }

        internal static double Level(double meanSquare)
        {
            return 10 * Math.Log10(Math.Max(meanSquare, double.Epsilon));
        }

        public void Dispose()
        {
            ratio = 0;
        }
    }

    public class NoThiningTimeWeightProcess : TimeWeightProcess
    {
        public NoThiningTimeWeightProcess() : base(false, false) { }
    }

    /// <summary>
    /// Vibration meter form: each thinning step gives the largest weighted value within it.
    /// </summary>
    public class Vm56TimeWeightProcess : TimeWeightProcess
    {
        public Vm56TimeWeightProcess() : base(true, true) { }
    }

    public class Vm56NoThiningTimeWeightProcess : TimeWeightProcess
    {
        public Vm56NoThiningTimeWeightProcess() : base(false, true) { }
    }

    /// <summary>
    /// Energy average over every inputAverageSample samples: outputLin its level in dB (re 1, the Leq the callers read first), outputAmp the rms.
    /// Samples left over at the end of a block count into the next block's first value.
    /// </summary>
    public class LeqProcess
    {
        readonly bool running;
        int ratio;
        long count, totalCount;
        double sum, total;

        public LeqProcess() : this(false) { }

        /// <param name="running">true averages from the start of the run up to each output instead of over one step</param>
        protected LeqProcess(bool running)
        {
            this.running = running;
        }

        public ErrorStatus SetParam(int fs, int inputAverageSample)
        {
            if (fs <= 0) return ErrorStatus.ErrorFs;
            if (inputAverageSample <= 0) return ErrorStatus.ErrorParam;
            ratio = inputAverageSample;
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, double[] outputLin, double[] outputAmp)
        {
            if (ratio == 0) return ErrorStatus.ErrorParam;
            if (flgPersistent == FlgPersistent.PERSISTENT_OFF)
            {
                sum = total = 0;
                count = totalCount = 0;
            }
            for (int i = 0, o = 0; i < inputSize; i++)
            {
                sum += input[i] * input[i];
                if (++count < ratio) continue;
                total += sum;
                totalCount += count;
                double meanSquare = running ? total / totalCount : sum / count;
                outputLin[o] = TimeWeightProcess.Level(meanSquare);
                outputAmp[o++] = Math.Sqrt(meanSquare);
                sum = 0;
                count = 0;
            }
            return ErrorStatus.Success;
        }
    }

    /// <summary>
    /// Vibration meter form: the running Leq from the start of the run.
    /// </summary>
    public class Vm56LeqProcess : LeqProcess
    {
        public Vm56LeqProcess() : base(true) { }
    }

    /// <summary>
    /// Maximum and minimum of a level series and its percentile levels LN (the level exceeded N % of the time),
    /// taken from a histogram in steps of step / 10 dB. rates are N in tenths of a percent (50 is L5).
    /// </summary>
    public class LpLevelProcess : IDisposable
    {
        readonly SortedDictionary<long, long> histogram = new SortedDictionary<long, long>();
        double binDb, max, min;
        int[] rates;
        int index, maxIndex, minIndex;

        public ErrorStatus SetParam(int step, int[] rates, int count)
        {
            if (step <= 0 || rates == null || count < 0 || count > rates.Length) return ErrorStatus.ErrorParam;
            binDb = step / 10.0;
            this.rates = rates.Take(count).ToArray();
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] levels, int size, FlgPersistent flgPersistent, ref double max, ref int maxIndex, ref double min, ref int minIndex, double[] ln)
        {
            if (rates == null) return ErrorStatus.ErrorParam;
            if (flgPersistent == FlgPersistent.PERSISTENT_OFF)
            {
                histogram.Clear();
                index = 0;
                this.max = double.NegativeInfinity;
                this.min = double.PositiveInfinity;
            }
            for (int i = 0; i < size; i++, index++)
            {
                if (levels[i] > this.max) { this.max = levels[i]; this.maxIndex = index; }
                if (levels[i] < this.min) { this.min = levels[i]; this.minIndex = index; }
                long bin = (long)Math.Floor(levels[i] / binDb);
                long n;
                histogram.TryGetValue(bin, out n);
                histogram[bin] = n + 1;
            }
            max = this.max;
            min = this.min;
            maxIndex = this.maxIndex;
            minIndex = this.minIndex;
            for (int j = 0; j < rates.Length; j++)
            {
                double exceeded = index * rates[j] / 1000.0;
                long sum = 0;
                foreach (var bin in histogram.Reverse())
                {
                    sum += bin.Value;
                    ln[j] = bin.Key * binDb;
                    if (sum >= exceeded) break;
                }
            }
            return ErrorStatus.Success;
        }

        public void Dispose()
        {
            histogram.Clear();
        }
    }

    /// <summary>
    /// Leq and sound exposure level LE (re 1 s) of a level series sampled every deltaTime seconds; with calcLn also
    /// its percentile levels (see LpLevelProcess).
    /// </summary>
    public class LeqLevelProcess : IDisposable
    {
        readonly LpLevelProcess lp = new LpLevelProcess();
        double deltaTime, energy;
        long count;
        bool calcLn;

        public ErrorStatus SetParam(double deltaTime, bool calcLn, int step, int[] rates, int count)
        {
            if (deltaTime <= 0) return ErrorStatus.ErrorParam;
            this.deltaTime = deltaTime;
            this.calcLn = calcLn;
            return lp.SetParam(step, rates, count);
        }

        public ErrorStatus Exec(double[] levels, int size, FlgPersistent flgPersistent, ref double leq, ref double le, double[] ln)
        {
            if (deltaTime == 0) return ErrorStatus.ErrorParam;
            if (flgPersistent == FlgPersistent.PERSISTENT_OFF)
            {
                energy = 0;
                count = 0;
            }
            for (int i = 0; i < size; i++) energy += Math.Pow(10, levels[i] / 10);
            count += size;
            if (count > 0)
            {
                leq = TimeWeightProcess.Level(energy / count);
                le = TimeWeightProcess.Level(energy * deltaTime);
            }
            if (!calcLn) return ErrorStatus.Success;
            double max = 0, min = 0;
            int maxIndex = 0, minIndex = 0;
            return lp.Exec(levels, size, flgPersistent, ref max, ref maxIndex, ref min, ref minIndex, ln);
        }

        public void Dispose()
        {
            lp.Dispose();
        }
    }

    /// <summary>
    /// peak: largest |x| of the block; hold: largest since the start of the run; holdTime: its time in seconds.
    /// </summary>
    public class PeakProcess
    {
        int fs;
        long index;
        double hold, holdTime;

        public ErrorStatus SetParam(int fs)
        {
            if (fs <= 0) return ErrorStatus.ErrorFs;
            this.fs = fs;
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, FlgLastBlock flgLastBlock, ref double peak, ref double hold, ref double holdTime)
        {
            if (fs == 0) return ErrorStatus.ErrorParam;
            if (flgPersistent == FlgPersistent.PERSISTENT_OFF)
            {
                index = 0;
                this.hold = this.holdTime = 0;
            }
            peak = 0;
            for (int i = 0; i < inputSize; i++, index++)
            {
                double a = Math.Abs(input[i]);
                peak = Math.Max(peak, a);
                if (a > this.hold)
                {
                    this.hold = a;
                    this.holdTime = (double)index / fs;
                }
            }
            hold = this.hold;
            holdTime = this.holdTime;
            return ErrorStatus.Success;
        }
    }

    /// <summary>
    /// Running rms over the last integrationSamples samples (ISO 2631-1 linear integration), and its maximum, the MTVV.
    /// </summary>
    public class AccRunningRmsProcess
    {
        double[] squares;
        int pos;
        double sum, mtvv;

        public ErrorStatus SetParam(int fs, int integrationSamples)
        {
            if (fs <= 0) return ErrorStatus.ErrorFs;
            if (integrationSamples <= 0) return ErrorStatus.ErrorParam;
            squares = new double[integrationSamples];
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, FlgLastBlock flgLastBlock, double[] output, ref double mtvv)
        {
            if (squares == null) return ErrorStatus.ErrorParam;
            if (flgPersistent == FlgPersistent.PERSISTENT_OFF)
            {
                Array.Clear(squares, 0, squares.Length);
                pos = 0;
                sum = this.mtvv = 0;
            }
            for (int i = 0; i < inputSize; i++)
            {
                double e = input[i] * input[i];
                sum += e - squares[pos];
                squares[pos] = e;
                // The running sum is refreshed once per window so that rounding does not build up.
                if (++pos == squares.Length)
                {
                    pos = 0;
                    sum = squares.Sum();
                }
                output[i] = Math.Sqrt(Math.Max(sum, 0) / squares.Length);
                this.mtvv = Math.Max(this.mtvv, output[i]);
            }
            mtvv = this.mtvv;
            return ErrorStatus.Success;
        }
    }

    /// <summary>
    /// Vibration dose value, the fourth root of the time integral of x^4 from the start of the run.
    /// </summary>
    public class VdvProcess
    {
        int fs;
        double sum;

        public ErrorStatus SetParam(int fs)
        {
            if (fs <= 0) return ErrorStatus.ErrorFs;
            this.fs = fs;
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, FlgLastBlock flgLastBlock, ref double vdv)
        {
            if (fs == 0) return ErrorStatus.ErrorParam;
            if (flgPersistent == FlgPersistent.PERSISTENT_OFF) sum = 0;
            for (int i = 0; i < inputSize; i++) sum += Math.Pow(input[i], 4) / fs;
            vdv = Math.Pow(sum, 0.25);
            return ErrorStatus.Success;
        }
    }
}
