/*
 * Frames a sampled signal, windows and transforms each frame, and turns the packed results into
 * power-based spectra with running averages and maxima. FFTComplexSpectrum sets the frame layout:
 * its hop links sample counts and frame counts, and Exec writes each frame's FFT in a packed form.
 * FFTPostProcess unpacks that form, so inputSize must be the same frameSize. Each SetParam must
 * run before its Exec. FFTPostProcess keeps its average and maximum from call to call until a
 * PERSISTENT_OFF block or a change of size starts them again.
 */
using System;
using System.Linq;
using System.Numerics;
using Drameza.CalculationModule.FFT;
using Drameza.CalculationModule.Native;

namespace Drameza.CalculationModule
{
    /// <summary>
    /// Windowed FFT of one frame. The output is packed in frameSize values: Re X(0), Re X(N/2), then Re X(k), Im X(k)
    /// for k = 1 .. N/2 - 1.
    /// </summary>
    public class FFTComplexSpectrum
    {
        int fs, frameSize, hop;
        /// <summary>
        /// Null until SetParam succeeds, and every getter and Exec return ErrorParam while it is
        /// null.
        /// </summary>
        double[] window;

        /// <summary>
        /// overlap is in tenths of a percent (500 is 50 %); frameSize must be a power of two.
        /// </summary>
        public ErrorStatus SetParam(int fs, int frameSize, WindowType windowType, int overlap)
        {
            window = null;
            if (fs <= 0) return ErrorStatus.ErrorFs;
            if (frameSize < 2 || (frameSize & (frameSize - 1)) != 0 || overlap < 0 || overlap >= 1000) return ErrorStatus.ErrorParam;
            window = Dsp.Window(windowType, frameSize);
            if (window == null) return ErrorStatus.ErrorParam;
            this.fs = fs;
            this.frameSize = frameSize;
            int lap = (int)Math.Round(frameSize * overlap / 1000.0, MidpointRounding.AwayFromZero);
            // The overlap is clamped to 1 .. frameSize - 1 samples, so the hop is never zero. For
            // example, frameSize 1024 and overlap 500 give lap 512 and hop 512, while frameSize 4
            // and overlap 1 round lap to 0, which is lifted to 1, giving hop 3.
            hop = overlap == 0 ? frameSize : frameSize - Math.Max(1, Math.Min(frameSize - 1, lap));
            return ErrorStatus.Success;
        }

        public ErrorStatus GetFrequencyResolution(ref double frequencyResolution)
        {
            if (window == null) return ErrorStatus.ErrorParam;
            frequencyResolution = (double)fs / frameSize;
            return ErrorStatus.Success;
        }

        public ErrorStatus GetTotalNumOfFramesInAnalyzingRange(long samples, ref long frames)
        {
            if (window == null) return ErrorStatus.ErrorParam;
            // Counts only whole frames. With 4096 samples, frameSize 1024 and hop 512, this gives
            // 3072 / 512 + 1 = 7 frames.
            frames = samples < frameSize ? 0 : (samples - frameSize) / hop + 1;
            return ErrorStatus.Success;
        }

        public ErrorStatus GetTotalNumOfSamplesInFFTCalcRange(long frames, ref long samples)
        {
            if (window == null) return ErrorStatus.ErrorParam;
            // Inverse of the frame count: 7 frames at hop 512 span 6 * 512 + 1024 = 4096 samples.
            samples = frames <= 0 ? 0 : (frames - 1) * hop + frameSize;
            return ErrorStatus.Success;
        }

        /// <summary>
        /// frameNo counts the frames of a run; each frame is transformed on its own.
        /// </summary>
        public ErrorStatus Exec(double[] frame, int size, double[] output, long frameNo)
        {
            if (window == null || size != frameSize || frameNo < 0 || output.Length < size) return ErrorStatus.ErrorParam;
            var x = frame.Take(size).Select((v, i) => new Complex(v * window[i], 0)).ToArray();
            Dsp.Fft(x);
            output[0] = x[0].Real;
            // X(0) and X(N/2) of a real input have no imaginary part, which lets the spectrum fit
            // in frameSize values.
            output[1] = x[size / 2].Real;
            for (int k = 1; k < size / 2; k++)
            {
                output[2 * k] = x[k].Real;
                output[2 * k + 1] = x[k].Imaginary;
            }
            return ErrorStatus.Success;
        }
    }

    /// <summary>
    /// Turns packed FFT frames into spectra: [0] overall, [1] partial overall over lines lower..upper, [2 + k] line k.
    /// Amplitudes are corrected for the window's coherent gain (PEAK or RMS of a sine); PSD divides the power by the
    /// window's noise bandwidth. Averages and maxima run in the power domain.
    /// </summary>
    public class FFTPostProcess
    {
        SpectrumType spectrumType;
        AmplitudeType amplitudeType;
        MaxType maxType;
        long aveNum, count;
        int upper, lower;
        double df, coherentGain, enbw;
        double[] ave, max;

        public ErrorStatus SetParam(SpectrumType spectrumType, AmplitudeType amplitudeType, WindowType windowType, AveType aveType,
            long aveNum, MaxType maxType, int upper, int lower, double frequencyResolution)
        {
            // The window is built at 1024 points only to measure its coherent gain and noise
            // bandwidth. Both are ratios, so the length the frames use does not change them.
            var win = Dsp.Window(windowType, 1024);
            if (win == null || aveType != AveType.NORMAL || frequencyResolution <= 0 || lower > upper) return ErrorStatus.ErrorParam;
            this.spectrumType = spectrumType;
            this.amplitudeType = amplitudeType;
            this.aveNum = aveNum;
            this.maxType = maxType;
            this.upper = upper;
            this.lower = lower;
            df = frequencyResolution;
            coherentGain = win.Average();
            // Equivalent noise bandwidth in lines: 1 for RECTANGLE and 1.5 for HANNING.
            enbw = win.Length * win.Sum(w => w * w) / (win.Sum() * win.Sum());
            ave = null;
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] input, int inputSize, double[] inst, double[] aveOut, double[] maxOut, FlgPersistent flgPersistent)
        {
            int lines = inputSize / 2 + 1;
            if (enbw == 0 || inst.Length < lines + 2 || aveOut.Length < lines + 2 || maxOut.Length < lines + 2) return ErrorStatus.ErrorParam;
            var p = new double[lines + 2];
            for (int k = 0; k < lines; k++)
            {
                bool edge = k == 0 || k == lines - 1;
                double re = k == 0 ? input[0] : edge ? input[1] : input[2 * k], im = edge ? 0 : input[2 * k + 1];
                // DC and Nyquist are single-sided, so only the other lines are doubled. Dividing
                // by N times the coherent gain gives a sine's peak amplitude.
                double a = Math.Sqrt(re * re + im * im) * (edge ? 1 : 2) / (inputSize * coherentGain);
                if (amplitudeType == AmplitudeType.RMS && !edge) a /= Math.Sqrt(2);
                p[k + 2] = a * a;
                // Dividing by enbw undoes the window's spread of power over neighbouring lines, so
                // summed lines give the true total.
                p[0] += a * a / enbw;
                if (k >= lower && k <= upper) p[1] += a * a / enbw;
            }
            // On a reset the maximum starts from the current frame and the average from zero. With
            // count 1 the average then equals this frame.
            if (flgPersistent == FlgPersistent.PERSISTENT_OFF || ave == null || ave.Length != p.Length)
            {
                ave = new double[p.Length];
                max = (double[])p.Clone();
                count = 0;
            }
            // Once count reaches aveNum, each new frame moves the average by 1 / aveNum of its
            // difference. An aveNum of 0 or less keeps a plain mean of all frames.
            count = aveNum > 0 ? Math.Min(count + 1, aveNum) : count + 1;
            for (int j = 0; j < p.Length; j++)
            {
                ave[j] += (p[j] - ave[j]) / count;
                if (maxType == MaxType.All) max[j] = Math.Max(max[j], p[j]);
            }
            if (maxType == MaxType.One && p[0] > max[0]) max = (double[])p.Clone();
            Output(p, inst);
            Output(ave, aveOut);
            Output(max, maxOut);
            return ErrorStatus.Success;
        }

        void Output(double[] power, double[] output)
        {
            bool psd = spectrumType == SpectrumType.PsdPower || spectrumType == SpectrumType.PsdAmplitude;
            bool amplitude = spectrumType == SpectrumType.LinearAmplitude || spectrumType == SpectrumType.PsdAmplitude;
            for (int j = 0; j < power.Length; j++)
            {
                // Only the lines become densities; the overall values at 0 and 1 remain totals.
                double v = j >= 2 && psd ? power[j] / (df * enbw) : power[j];
                output[j] = amplitude ? Math.Sqrt(v) : v;
            }
        }

        /// <summary>
        /// Overall value of lines lower..upper of a spectrum given line by line in spectrumType units.
        /// </summary>
        public ErrorStatus GetPOA(double[] spectrum, int size, SpectrumType spectrumType, AmplitudeType amplitudeType, int upper, int lower, ref double poa)
        {
            if (enbw == 0 || spectrum == null || size > spectrum.Length || lower > upper) return ErrorStatus.ErrorParam;
            bool psd = spectrumType == SpectrumType.PsdPower || spectrumType == SpectrumType.PsdAmplitude;
            bool amplitude = spectrumType == SpectrumType.LinearAmplitude || spectrumType == SpectrumType.PsdAmplitude;
            double sum = 0;
            // Here index k is line k itself, with no overall values in front. The range is clipped
            // to the array, so a range that misses it gives 0.
            for (int k = Math.Max(lower, 0); k <= Math.Min(upper, size - 1); k++)
            {
                double v = amplitude ? spectrum[k] * spectrum[k] : spectrum[k];
                // A PSD value times df equals a squared amplitude over enbw, so both units add up
                // on the same scale as the overall values in Exec.
                sum += psd ? v * df : v / enbw;
            }
            poa = amplitude ? Math.Sqrt(sum) : sum;
            return ErrorStatus.Success;
        }
    }
}
