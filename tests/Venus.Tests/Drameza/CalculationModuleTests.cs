/*
 * Checks the signal-processing classes against known results. Sine builds test tones at 48 kHz. Db
 * gives the mean power in dB of a signal's second half, after the filters have settled, and GainDb
 * subtracts the input level from the output level for one second of tone. The tests cover an FFT
 * peak, A-weighting, an octave band, time weighting with Leq, integration followed by
 * differentiation, and carrying filter state between blocks. They also check that bad parameters
 * give ErrorParam.
 */
using System;
using System.Linq;
using Drameza.CalculationModule;
using Drameza.CalculationModule.FFT;
using Xunit;

namespace Venus.Tests
{
    public class CalculationModuleTests
    {
        const int Fs = 48000;

        static double[] Sine(double hz, double amplitude, int n)
        {
            return Enumerable.Range(0, n).Select(i => amplitude * Math.Sin(2 * Math.PI * hz * i / Fs)).ToArray();
        }

        // Level in dB of the last half of a signal (after the filter has settled).
        static double Db(double[] x)
        {
            // A unit-amplitude sine has a mean square of 0.5, which gives 10·log10(0.5) ≈ −3.01
            // dB; the later tests expect that figure.
            return 10 * Math.Log10(x.Skip(x.Length / 2).Average(v => v * v));
        }

        static double GainDb(FrequencyWeightProcess process, double hz)
        {
            var input = Sine(hz, 1, Fs);
            var output = new double[input.Length];
            process.Exec(input, input.Length, FlgPersistent.PERSISTENT_OFF, output);
            return Db(output) - Db(input);
        }

        [Fact]
        public void SineThroughFftPeaksAtItsFrequencyWithItsAmplitude()
        {
            const int n = 1024;
            var complex = new FFTComplexSpectrum();
            complex.SetParam(Fs, n, WindowType.HANNING, 0);
            double df = 0;
            complex.GetFrequencyResolution(ref df);
            var packed = new double[n];
            // A tone at exactly 64 × df lies on FFT bin 64, so its energy is not spread across
            // neighbouring bins.
            complex.Exec(Sine(64 * df, 2, n), n, packed, 0);

            var post = new FFTPostProcess();
            post.SetParam(SpectrumType.LinearAmplitude, AmplitudeType.PEAK, WindowType.HANNING, AveType.NORMAL, 1, MaxType.All, n / 2, 1, df);
            // The output arrays have n/2 + 3 entries, and bin k is read at index k + 2.
            double[] inst = new double[n / 2 + 3], ave = new double[n / 2 + 3], max = new double[n / 2 + 3];
            post.Exec(packed, n, inst, ave, max, FlgPersistent.PERSISTENT_OFF);

            // Max searches only from index 2, so the leading entries cannot win. IndexOf runs on
            // the whole array, so the result is a full-array index: bin 64 is at 66.
            Assert.Equal(2 + 64, Array.IndexOf(inst, inst.Skip(2).Max()));
            // With PEAK amplitude and the Hanning setting, the peak reads the tone's amplitude of
            // 2 to six decimals.
            Assert.Equal(2.0, inst[2 + 64], 6);
            // The test also expects index 0 to be about 2, to two decimals.
            Assert.Equal(2.0, inst[0], 2);
        }

        [Fact]
        public void AWeightingIsZeroAt1kHzAndMinus19At100Hz()
        {
            var process = new FrequencyWeightProcess();
            process.SetParam(Fs, FrequencyWeightProcess.FrequencyWeighting.A);

            // With precision 1, the 1 kHz gain must round to 0.0 dB. A-weighting is defined to be
            // 0 dB at 1 kHz.
            Assert.Equal(0, GainDb(process, 1000), 1);
            // The standard A-weighting value at 100 Hz is about −19.1 dB, and this range allows
            // 0.2 dB either way.
            Assert.InRange(GainDb(process, 100), -19.3, -18.9);
        }

        [Fact]
        public void OctaveBandPassesItsCentreAndStopsTwoOctavesAway()
        {
            using (var bands = new BandFilters())
            {
                // Bands 500 Hz, 1 kHz, 2 kHz (band index 0 is 1 kHz).
                Assert.Equal(ErrorStatus.Success, bands.SetParam(Fs, BandFilters.BandWidth.OCTAVE_BAND, 1, -1, false));
                Func<double, double> band1k = hz =>
                {
                    var input = Sine(hz, 1, Fs);
                    // There is one output array per band. Given the band comment above, output[1]
                    // is the 1 kHz band.
                    var output = Enumerable.Range(0, 3).Select(i => new double[input.Length]).ToArray();
                    int size = 0;
                    bands.Exec(input, input.Length, FlgPersistent.PERSISTENT_OFF, output, ref size);
                    return Db(output[1]) - Db(input);
                };

                // With precision 0, the gain at the band centre must round to 0 dB.
                Assert.Equal(0, band1k(1000), 0);
                // 250 Hz is two octaves below 1 kHz and must be cut by more than 40 dB.
                Assert.True(band1k(250) < -40);
            }
        }

        [Fact]
        public void TimeWeightingAndLeqOfASteadyToneGiveItsLevel()
        {
            // The two seconds give the time weighting and Leq time to settle before the last
            // values are read.
            var input = Sine(1000, 1, 2 * Fs);
            var weighting = new TimeWeightProcess();
            int ratio;
            // SetParam returns the decimation ratio, which sets how many outputs each process
            // writes: input length / ratio.
            weighting.SetParam(Fs, 125, out ratio);
            double[] linear = new double[input.Length], level = new double[input.Length];
            int size;
            weighting.Exec(input, input.Length, FlgPersistent.PERSISTENT_OFF, linear, level, out size);

            var leq = new LeqProcess();
            leq.SetParam(Fs, ratio);
            double[] leqLevel = new double[input.Length / ratio], leqAmplitude = new double[input.Length / ratio];
            leq.Exec(input, input.Length, FlgPersistent.PERSISTENT_OFF, leqLevel, leqAmplitude);

            Assert.Equal(input.Length / ratio, size);
            // Both the time-weighted level and the Leq of a steady unit sine should end at its
            // mean-square level of −3.01 dB.
            Assert.Equal(-3.01, level[size - 1], 1);
            Assert.Equal(-3.01, leqLevel.Last(), 2);
        }

        [Fact]
        public void IntegratingThenDifferentiatingASineReturnsIt()
        {
            var input = Sine(100, 1, Fs);
            double[] velocity = new double[input.Length], output = new double[input.Length];
            var integral = new IntegralDifferentialFilter();
            integral.SetParam(Fs, IntegralDifferentialFilter.IntegralDifferential.Integral1);
            integral.Exec(input, input.Length, FlgPersistent.PERSISTENT_OFF, velocity);
            var differential = new IntegralDifferentialFilter();
            differential.SetParam(Fs, IntegralDifferentialFilter.IntegralDifferential.Differential1);
            differential.Exec(velocity, velocity.Length, FlgPersistent.PERSISTENT_OFF, output);

            // The largest sample difference over the whole second, from the first sample on, must
            // stay under 0.01.
            Assert.True(input.Zip(output, (a, b) => Math.Abs(a - b)).Max() < 0.01);
        }

        [Fact]
        public void BlocksCarriedOverJoinLikeOneRunAndOffStartsAfresh()
        {
            using (var filter = new ArbitraryFilter())
            {
                var coe = new double[12];
                // The coefficients are written into coe and then handed to SetParam, so
                // GetCoefficients must come first.
                filter.GetCoefficients(0.1, 4, ArbitraryFilter.FilterType.LPF, coe);
                filter.SetParam(Fs, coe);
                var input = Sine(3000, 1, 1000);
                double[] whole = new double[1000], first = new double[500], second = new double[500];
                filter.Exec(input, 1000, FlgPersistent.PERSISTENT_OFF, whole);
                filter.Exec(input, 500, FlgPersistent.PERSISTENT_OFF, first);
                // PERSISTENT_ON continues from the filter state left by the previous call. The two
                // halves therefore match one 1000-sample run exactly, since Assert.Equal on double
                // arrays compares exactly.
                filter.Exec(input.Skip(500).ToArray(), 500, FlgPersistent.PERSISTENT_ON, second);

                Assert.Equal(whole, first.Concat(second).ToArray());
                // PERSISTENT_OFF starts from a fresh state, so filtering the first half again
                // repeats the earlier result. This call overwrites second.
                filter.Exec(input, 500, FlgPersistent.PERSISTENT_OFF, second);
                Assert.Equal(first, second);
            }
        }

        [Fact]
        public void InvalidParameterGivesErrorParam()
        {
            // The two classes report bad parameters in different ways: Vm56ArbitraryFilter throws
            // CalculationException, while FFTComplexSpectrum returns the status.
            var e = Assert.Throws<CalculationException>(() => new Vm56ArbitraryFilter().SetParam(Fs, 2, 2, "10", "30000"));
            Assert.Equal(ErrorStatus.ErrorParam, e.GetErrorStatus());
            Assert.Equal(ErrorStatus.ErrorParam, new FFTComplexSpectrum().SetParam(Fs, 1000, WindowType.HANNING, 0));
        }
    }
}
