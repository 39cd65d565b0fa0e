/*
 * Turns a batch of input blocks into per-frequency-line series of instantaneous, average and
 * maximum spectrum values. The constructor derives the frequency resolution from rate, frame size,
 * window and overlap, and uses it to configure FFTPostProcess, FreqArray and SecondFilterFFT. Each
 * Func call runs the process on each block in order and passes the three spectra through the
 * second filter. It stores them in column i of a buffer laid out as [line][kind][block] and
 * returns one inst/ave/max triple of outputs per frequency line. InitBuff must run before Func,
 * and results alternate between two buffer sets.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Drameza.CalculationModule.FFT;
using Drameza.CalculationModule;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Data;
using System.Threading.Tasks;

namespace VenusCore.Gears.Calculations.Actions {
    public class FFTPostAction : CalcAction {

		public FFTPostAction(int rate, int overLapSize,int frameSize,int frameInTempBlock,SpectrumType spectrumType, AmplitudeType amplitudeType,WindowType windowType ,long aveNum ,MaxType maxType,int upper , int lower, Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential? iFilter, Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting weight, params RollAction[] next)
			: base(next) {
			this.frameInTempBlock = frameInTempBlock;
            this.frameSize = frameSize;
            this.process = new Drameza.CalculationModule.FFTPostProcess();

            double frequencyResolution = Parameters.Functions.GetFrequencyResolution(rate, frameSize, windowType, overLapSize);

            // Bounds are reordered so SetParam always gets lower <= upper; for example, lower 1000
            // and upper 20 become lower 20 and upper 1000.
            if (lower > upper)
            {
                int c = lower;
                lower = upper;
                upper = c;
            }
            this.process.SetParam(
                spectrumType,
                amplitudeType,
                windowType,
                AveType.NORMAL,
                aveNum,
                maxType,
                upper,
                lower,
                frequencyResolution
                );
			this.MaxLine = Functions.GetMaxLine(rate, this.frameSize, frequencyResolution);

			// Range(-2, frameSize/2 + 3) yields indices -2 through frameSize/2; with frameSize
			// 1024 that is 515 entries from -2*res to 512*res, and 0 Hz sits at index 2, matching
			// FIRST_LINE_POS.
			this.FreqArray = Enumerable.Range(-2, this.frameSize / 2 + 3)
									  .Select(x => x * frequencyResolution)
									  .ToArray();

            this.flgPersistent = FlgPersistent.PERSISTENT_OFF;
			
			this.secondFilter = new SecondFilterFFT(spectrumType,
				frequencyResolution, 
				frameSize,
				iFilter,
				weight,
				this.FreqArray.Length);
		}

        /// <summary>
        /// Each buffer holds FreqArray.Length lines, each with 3 kinds (inst, ave, max) of
        /// frameInTempBlock values; Func writes block i into slot i, so a batch longer than
        /// frameInTempBlock goes out of range.
        /// </summary>
        public override void InitBuff() {
            this.buff01 = new double[this.FreqArray.Length][][];
            this.buff02 = new double[this.FreqArray.Length][][];

            for (int i = 0; i < this.FreqArray.Length; ++i) { 
                this.buff01[i] = new double[3][];
                this.buff02[i] = new double[3][];
                for (int j = 0; j < 3; ++j) {
                    this.buff01[i][j] = new double[frameInTempBlock];
                    this.buff02[i][j] = new double[frameInTempBlock];
                } 
            }

            // The three local arrays receive one block's spectra and are reused for every block,
            // so their values must be copied out before the next Exec.
            this.localBuffInst = new double[this.FreqArray.Length];
            this.localBuffAve = new double[this.FreqArray.Length];
            this.localBuffMax = new double[this.FreqArray.Length];
        }

        public override void DeleteBuff() {
            if (this.buff01 == null) return;

            for (int i = 0; i < this.FreqArray.Length; ++i) { 
                for (int j = 0; j < 3; ++j) {
                    this.buff01[i][j] = null;
                    this.buff02[i][j] = null;
                }
            }

            this.localBuffInst = null;
            this.localBuffAve = null;
            this.localBuffMax = null;
        }

        public override object Func(object arg)
        {
            var input = (Output<double[]>[])arg;

            double[][][] buff = this.GetBuff();
            // The delegate is built on the first pass and reused; a for-loop variable is one
            // shared variable, and Parallel.For returns before i advances, so each pass writes the
            // current block's column.
            Action<int> param = null;
            for (int i = 0; i < input.Length; ++i)
            {
                // The flag is changed only after the whole loop, so every block of the first batch
                // after a reset is processed with PERSISTENT_OFF.
                this.process.Exec(input[i].data, input[i].size, this.localBuffInst, this.localBuffAve, this.localBuffMax, this.flgPersistent);
                this.secondFilter.Filter(this.localBuffInst);
                this.secondFilter.Filter(this.localBuffAve);
                this.secondFilter.Filter(this.localBuffMax);

                Parallel.For(0, this.FreqArray.Length, param ?? (param = f => {
                    buff[f][0][i] = this.localBuffInst[f];
                    buff[f][1][i] = this.localBuffAve[f];
                    buff[f][2][i] = this.localBuffMax[f];
                }));
            }

            this.flgPersistent = FlgPersistent.PERSISTENT_ON;

            // Element x of the result is [inst, ave, max] for frequency line x, and each array is
            // the shared buffer row with size set to the number of blocks in this batch.
            return (from x in Enumerable.Range(0, FreqArray.Length)
                    select new[]{
                    new Output<double[]>{ data = buff[x][0],size = input.Length}, 
                    new Output<double[]>{ data = buff[x][1],size = input.Length}, 
                    new Output<double[]>{ data = buff[x][2],size = input.Length} 
                    }).ToArray();
        }

        protected override void ResetFunc()
        {
            this.flgPersistent = FlgPersistent.PERSISTENT_OFF;
        }

        /// <summary>
        /// Alternating the two buffer sets keeps the previous call's returned arrays intact during
        /// the next call.
        /// </summary>
        private double[][][] GetBuff() {
            this.buffSwitch = !this.buffSwitch;
            return this.buffSwitch ? this.buff01 : this.buff02;
        }

		public double[] FreqArray { get; private set; }

        Drameza.CalculationModule.FFTPostProcess process;

        private double[] localBuffInst;
        private double[] localBuffAve;
        private double[] localBuffMax;

        private int frameSize;
        /// <summary>
        /// Index in FreqArray of the 0 Hz line, because the array starts two lines below zero.
        /// </summary>
        public const int FIRST_LINE_POS = 2;

        private Drameza.CalculationModule.FlgPersistent flgPersistent;

        private double[][][] buff01;
        private double[][][] buff02;
        private bool buffSwitch;

        private int frameInTempBlock;

        public override void Dispose() {
            this.ResetFunc();
            this.buff01 = this.buff02 = null;
        }
        private SecondFilterFFT secondFilter;
		public int MaxLine { get; set; }
    }
}
