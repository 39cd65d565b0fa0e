/*
 * Cuts a stream of sample blocks into overlapping frames of FrameSize samples and runs each frame
 * through an FFTComplexSpectrum, returning one Output per finished frame. Incoming samples are
 * added to tempBuff. A frame starts every lapSize samples, and the unused tail is moved to the
 * front to wait for the next call. Results go into one of two preallocated frame arrays that swap
 * on each call, so one call's output is overwritten two calls later. InitBuff must run before
 * Func, and ResetFunc restarts the frame counter and the spectrum settings.
 */
using System;
using System.Linq;

using Drameza.CalculationModule;

using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calculations.Actions
{
    public class FFTComplexAction : CalcAction
    {
        private int overlapLength;
        private int rate;
        private FFTComplexSpectrum complex;
        private int lapSize;
        private double[] tempBuff;
        private double[][] buff01;
        private double[][] buff02;
        private bool buffSwitch;
        private int tempPosition;
        private long counter;
        private Drameza.CalculationModule.FFT.WindowType type;
        private int oneBlockSize;
        private long totalComplexCount;

        public FFTComplexAction(int rate, int size, int frameSize, int overlapLength, Drameza.CalculationModule.FFT.WindowType type, long totalSamples, params RollAction[] next) : base(next)
        {
            oneBlockSize = size;
            FrameSize = frameSize;
            this.overlapLength = overlapLength;
            this.rate = rate;
            this.type = type;

            // lapSize is the step between frame starts in Func, and Ratio exposes that step.
            lapSize = Functions.GetHeadSamples(FrameSize, overlapLength);
            var subtraction = FrameSize - lapSize;

            this.Ratio = lapSize;

            // Integer count of full frames in the whole input. For example, FrameSize 1024,
            // lapSize 512 and 10240 samples give (10240 - 512) / 512 = 19.
            totalComplexCount = (totalSamples - subtraction) / lapSize;


            complex = new FFTComplexSpectrum();

            complex.SetParam(this.rate, FrameSize, type, overlapLength * 10);

            // Upper bound on frames per call, because fewer than FrameSize samples are left over
            // after each call. For example, size 4096 and lapSize 512 give 9 slots. block.size
            // must not exceed size, or tempBuff and the slot arrays overflow.
            FrameInBlock = (int)((double)size / lapSize) + 1;

            counter = 0;
            double df = 0;
            complex.GetFrequencyResolution(ref df);
        }


        public override void InitBuff()
        {
            tempBuff = new double[FrameSize + oneBlockSize];
            tempPosition = 0;

            buff01 = new double[FrameInBlock][];
            buff02 = new double[FrameInBlock][];

            for (int i = 0; i < FrameInBlock; i++)
            {
                buff01[i] = new double[FrameSize];
                buff02[i] = new double[FrameSize];
            }
        }

        public override void DeleteBuff()
        {
            tempBuff = null;

            for (int i = 0; i < buff01.Length; i++)
            {
                buff01[i] = null;
                buff02[i] = null;
            }
        }

        public override object Func(object arg)
        {
            var block = (Output<double[]>)arg;

            // Buffer.BlockCopy counts bytes, so sample counts and offsets are multiplied by 8, the
            // size of a double.
            Buffer.BlockCopy(block.data, 0, tempBuff, tempPosition * 8, block.size * 8);
            tempPosition += block.size;

            var _buff = GetBuff();

            int start = 0;

            int buffPos = 0;



            double[] frame = new double[FrameSize];

            // Trace with FrameSize 1024, lapSize 512 and 2048 buffered samples: frames start at 0,
            // 512 and 1024, and 512 samples from 1536 onward are left for the next call.
            while (tempPosition >= FrameSize)
            {
                Buffer.BlockCopy(tempBuff, start * 8, frame, 0, FrameSize * 8);

                complex.Exec(frame, FrameSize, _buff[buffPos], counter++);
                buffPos++;

                start = buffPos * lapSize;
                tempPosition -= lapSize;
            }


            if (tempPosition > 0)
            {
                // Moves the unconsumed samples to the front so the next block is appended right
                // after them.
                Buffer.BlockCopy(tempBuff, start * 8, tempBuff, 0, tempPosition * 8);
            }


            double[][] buff = _buff;

            // Trims to the frames actually produced. The inner arrays are still the shared slot
            // buffers.
            if (_buff.Length != buffPos)
            {
                buff = _buff.Take(buffPos).ToArray();
            }



            //配列化

            return buff.Select(x => new Output<double[]>
            {
                data = x,
                size = x.Length
            }).ToArray();
        }

        protected override void ResetFunc()
        {
            counter = 0;
            // Dropping tempPosition throws away buffered samples, but the buffer swap state is
            // kept.
            tempPosition = 0;
            complex.SetParam(rate, FrameSize, type, overlapLength * 10);
        }

        private double[][] GetBuff()
        {
            // buffSwitch starts false, so the first call gets buff01 and later calls alternate.
            buffSwitch = !buffSwitch;

            if (!buffSwitch) return buff02;

            return buff01;
        }

        public override void Dispose()
        {
            buff01 = buff02 = null;
        }

        public int FrameSize { get; private set; }
        public int Ratio { get; private set; }
        public int FrameInBlock { get; set; }
    }
}
