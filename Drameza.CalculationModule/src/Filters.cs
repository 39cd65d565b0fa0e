using System;
using System.Collections.Generic;
using System.Linq;
using Drameza.CalculationModule.FFT;
using Drameza.CalculationModule.Helper;
using Drameza.CalculationModule.Native;

namespace Drameza.CalculationModule
{
    public sealed partial class ArbitraryFilter
    {
        ~ArbitraryFilter()
        {
            Dispose(false);
        }

        private unsafe void Dispose(bool disposing)
        {
            if (nativeFilterPtr_ != null)
            {
                INativeFilterHelper.DeleteNativeFilter(nativeFilterPtr_);
                nativeFilterPtr_ = null;
            }
        }

        /// <summary>
        /// Butterworth coefficients of the given order; fn is the cut-off as a fraction of Nyquist.
        /// coe takes (order + 1) / 2 sections of six (b0 b1 b2 a0 a1 a2).
        /// </summary>
        public ErrorStatus GetCoefficients(double fn, int order, FilterType filterType, double[] coe)
        {
            int size = (order + 1) / 2 * 6;
            if (order < 1 || fn <= 0 || fn >= 1 || coe == null || coe.Length < size || !Enum.IsDefined(typeof(FilterType), filterType))
            {
                return ErrorStatus.ErrorParam;
            }
            Array.Copy(Dsp.Butterworth(fn, order, filterType == FilterType.HPF), coe, size);
            return ErrorStatus.Success;
        }

        public unsafe ErrorStatus SetParam(int fs, double[] coe)
        {
            if (fs <= 0) return ErrorStatus.ErrorFs;
            return Util.ConvertNativeErrorStatus(INativeFilterHelper.GetFilter<Iir>(nativeFilterPtr_).SetCoefficients(coe));
        }

        public unsafe ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, double[] output)
        {
            return Util.ConvertNativeErrorStatus(INativeFilterHelper.GetFilter<Iir>(nativeFilterPtr_).Exec(input, inputSize, flgPersistent, output));
        }
    }

    public sealed partial class BandFilters
    {
        ~BandFilters()
        {
            Dispose(false);
        }

        private unsafe void Dispose(bool disposing)
        {
            if (nativeFilterPtr_ != null)
            {
                INativeFilterHelper.DeleteNativeFilter(nativeFilterPtr_);
                nativeFilterPtr_ = null;
            }
        }

        /// <summary>
        /// upper and lower are band indices, 0 being 1 kHz (IEC 61260 base ten: octave band x is 1000 * G^x,
        /// one-third band x is 1000 * G^(x/3)). Exec writes the bands from lower up, or from upper down when isDescending.
        /// </summary>
        public unsafe ErrorStatus SetParam(int fs, BandWidth bandWidth, int upper, int lower, bool isDescending)
        {
            if (!Enum.IsDefined(typeof(BandWidth), bandWidth)) return ErrorStatus.ErrorParam;
            var bank = INativeFilterHelper.GetFilter<BandBank>(nativeFilterPtr_);
            var status = bank.SetParam(fs, bandWidth == BandWidth.OCTAVE_BAND ? 1 : 3, upper, lower, isDescending);
            bandNum_ = bank.BandNum;
            return Util.ConvertNativeErrorStatus(status);
        }

        /// <summary>
        /// output needs one array per band, each at least inputSize long; resultSize is the samples written per band.
        /// </summary>
        public unsafe ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, double[][] output, ref int resultSize)
        {
            resultSize = 0;
            if (bandNum_ == 0) return ErrorStatus.ErrorParam;
            var status = Util.ConvertNativeErrorStatus(INativeFilterHelper.GetFilter<BandBank>(nativeFilterPtr_).Exec(input, inputSize, flgPersistent, output));
            if (status == ErrorStatus.Success) resultSize = inputSize;
            return status;
        }
    }

    public sealed partial class FreqencyDomainFilterForBandLevel
    {
        ~FreqencyDomainFilterForBandLevel()
        {
            Dispose(false);
        }

        private unsafe void Dispose(bool disposing)
        {
            if (nativeFilterPtr_ != null)
            {
                INativeFilterHelper.DeleteNativeFilter(nativeFilterPtr_);
                nativeFilterPtr_ = null;
            }
        }

        /// <summary>
        /// Band levels in dB, the first one of band index lower (0 is 1 kHz); each band gets the filter's gain
        /// at its mid-band frequency added.
        /// </summary>
        public unsafe ErrorStatus SetParam(BandWidth bandWidth, int lower, FilterType filterType)
        {
            if (!Enum.IsDefined(typeof(BandWidth), bandWidth)) return ErrorStatus.ErrorParam;
            return Util.ConvertNativeErrorStatus(INativeFilterHelper.GetFilter<BandLevelFilter>(nativeFilterPtr_)
                .SetParam(bandWidth == BandWidth.OCTAVE_BAND ? 1 : 3, lower, convertNativeFilter(filterType)));
        }

        public unsafe ErrorStatus Exec(double[] input, int inputSize, double[] output)
        {
            return Util.ConvertNativeErrorStatus(INativeFilterHelper.GetFilter<BandLevelFilter>(nativeFilterPtr_).Exec(input, inputSize, output));
        }
    }

    /// <summary>
    /// Applies a weighting or an integration/differentiation to a spectrum laid out as FFTPostProcess writes it:
    /// overall and partial overall first, then line k at k * frequencyResolution. The two overall values pass unchanged.
    /// </summary>
    public sealed class FreqencyDomainFilterForSpectrum : IDisposable
    {
        const int FirstLine = 2;
        double[] gain;
        bool isPower;

        public ErrorStatus SetParam(SpectrumType spectrumType, double frequencyResolution, int frameSize, FilterType filterType)
        {
            gain = null;
            if (!Enum.IsDefined(typeof(FilterType), filterType) || frequencyResolution <= 0 || frameSize < 2) return ErrorStatus.ErrorParam;
            isPower = spectrumType == SpectrumType.LinearPower || spectrumType == SpectrumType.PsdPower;
            gain = Enumerable.Range(0, frameSize / 2 + 1).Select(k => Dsp.Gain((int)filterType, k * frequencyResolution)).ToArray();
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] input, int inputSize, double[] output)
        {
            if (gain != null && inputSize > gain.Length + FirstLine) return ErrorStatus.ErrorParam;
            // Without a valid filter the spectrum passes unchanged.
            for (int i = 0; i < inputSize; i++)
            {
                double g = i < FirstLine || gain == null ? 1 : gain[i - FirstLine];
                output[i] = input[i] * (isPower ? g * g : g);
            }
            return gain == null ? ErrorStatus.ErrorParam : ErrorStatus.Success;
        }

        public void Dispose()
        {
            gain = null;
        }
    }

    /// <summary>
    /// Time-domain frequency weighting (IEC 61672 A and C, C to A, ISO 7196 G, ISO 2631 Wb Wd Wm with their band
    /// limiting, the vibration level weightings LvH and LvV, and Hv, the DIN 4150 KB high-pass at 5.6 Hz).
    /// </summary>
    public sealed class FrequencyWeightProcess
    {
        public enum FrequencyWeighting
        {
            Z, A, C, CtoA, G, LvH, LvV, Wb, Wd, Wm, Hv,
        }

        readonly Iir iir = new Iir();

        public ErrorStatus SetParam(int fs, FrequencyWeighting frequencyWeighting)
        {
            if (fs <= 0) return ErrorStatus.ErrorFs;
            if (frequencyWeighting == FrequencyWeighting.Z) return Util.ConvertNativeErrorStatus(iir.SetCoefficients(new double[0]));
            double normHz;
            // A is FilterType 4, like the frequency-domain filters.
            var sections = Dsp.Weighting((int)frequencyWeighting + 3, Dsp.Warp(fs), out normHz);
            if (sections == null) return ErrorStatus.ErrorParam;
            return Util.ConvertNativeErrorStatus(iir.SetCoefficients(Dsp.Digital(sections, fs, normHz)));
        }

        public ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, double[] output)
        {
            return Util.ConvertNativeErrorStatus(iir.Exec(input, inputSize, flgPersistent, output));
        }
    }

    /// <summary>
    /// Integration (leaky below 0.1 Hz, so that an offset does not run away) and differentiation (the backward
    /// difference, the integration's inverse), once or twice.
    /// </summary>
    public class IntegralDifferentialFilter
    {
        public enum IntegralDifferential
        {
            Differential1 = 0,
            Differential2 = 1,
            Integral1 = 2,
            Integral2 = 3,
            None = int.MaxValue,
        }

        const double LeakHz = 0.1;
        readonly Iir iir = new Iir();

        public ErrorStatus SetParam(int fs, IntegralDifferential integralDifferential)
        {
            if (fs <= 0) return ErrorStatus.ErrorFs;
            double[] once;
            switch (integralDifferential)
            {
                case IntegralDifferential.Differential1:
                case IntegralDifferential.Differential2:
                    once = new double[] { fs, -fs, 0, 1, 0, 0 };
                    break;
                case IntegralDifferential.Integral1:
                case IntegralDifferential.Integral2:
                    once = new[] { 1.0 / fs, 0, 0, 1, -Math.Exp(-2 * Math.PI * LeakHz / fs), 0 };
                    break;
                case IntegralDifferential.None:
                    once = new double[0];
                    break;
                default:
                    return ErrorStatus.ErrorParam;
            }
            bool twice = integralDifferential == IntegralDifferential.Differential2 || integralDifferential == IntegralDifferential.Integral2;
            return Util.ConvertNativeErrorStatus(iir.SetCoefficients(twice ? once.Concat(once).ToArray() : once));
        }

        public ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, double[] output)
        {
            return Util.ConvertNativeErrorStatus(iir.Exec(input, inputSize, flgPersistent, output));
        }
    }

    /// <summary>
    /// Undoes an integration or differentiation of the signal: the type names what was applied.
    /// </summary>
    public class InverseFilter
    {
        public enum InverseFilterType
        {
            Differential1, Differential2, Integral1, Integral2,
        }

        readonly IntegralDifferentialFilter filter = new IntegralDifferentialFilter();

        public ErrorStatus SetParam(int fs, InverseFilterType inverseFilterType)
        {
            if (!Enum.IsDefined(typeof(InverseFilterType), inverseFilterType)) return ErrorStatus.ErrorParam;
            // Differential n and Integral n lie two apart in IntegralDifferential.
            return filter.SetParam(fs, (IntegralDifferentialFilter.IntegralDifferential)(((int)inverseFilterType + 2) % 4));
        }

        public ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, double[] output)
        {
            return filter.Exec(input, inputSize, flgPersistent, output);
        }
    }

    /// <summary>
    /// ISO 8041 band limiting: second-order Butterworth high-pass at 0.4 Hz and low-pass at 100 Hz.
    /// </summary>
    public class BandLimitingFilter
    {
        public enum BandLimitingFilterType
        {
            Normal,
        }

        readonly Iir iir = new Iir();

        public ErrorStatus SetParam(int fs, BandLimitingFilterType bandLimitingFilterType)
        {
            if (fs <= 0) return ErrorStatus.ErrorFs;
            if (bandLimitingFilterType != BandLimitingFilterType.Normal) return ErrorStatus.ErrorParam;
            double normHz;
            return Util.ConvertNativeErrorStatus(iir.SetCoefficients(Dsp.Digital(Dsp.Weighting(14, Dsp.Warp(fs), out normHz), fs, normHz)));
        }

        public ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, double[] output)
        {
            return Util.ConvertNativeErrorStatus(iir.Exec(input, inputSize, flgPersistent, output));
        }
    }

    /// <summary>
    /// Butterworth high-pass and low-pass by order and cut-off text; a side whose order is 0 or whose cut-off is "off"
    /// is left out, and a filter never set passes its input through.
    /// </summary>
    public class Vm56ArbitraryFilter
    {
        readonly Iir iir = new Iir();

        /// <summary>
        /// Throws CalculationException (ErrorFs, ErrorParam) for a bad rate, a negative order, a cut-off that is not a
        /// number in (0, fs / 2), or a high-pass cut-off not below the low-pass one.
        /// </summary>
        public void SetParam(int fs, int hpfOrder, int lpfOrder, string hpfFu, string lpfLo)
        {
            if (fs <= 0) throw new CalculationException(ErrorStatus.ErrorFs);
            double hpf = Cutoff(fs, hpfOrder, hpfFu), lpf = Cutoff(fs, lpfOrder, lpfLo);
            if (hpf > 0 && lpf > 0 && hpf >= lpf) throw new CalculationException(ErrorStatus.ErrorParam);
            var coe = new List<double>();
            if (hpf > 0) coe.AddRange(Dsp.Butterworth(hpf / (fs / 2.0), hpfOrder, true));
            if (lpf > 0) coe.AddRange(Dsp.Butterworth(lpf / (fs / 2.0), lpfOrder, false));
            iir.SetCoefficients(coe.ToArray());
        }

        static double Cutoff(int fs, int order, string text)
        {
            double hz;
            if (order == 0 || text == "off") return 0;
            if (order < 0 || !double.TryParse(text, out hz) || hz <= 0 || hz >= fs / 2.0) throw new CalculationException(ErrorStatus.ErrorParam);
            return hz;
        }

        public ErrorStatus Exec(double[] input, int inputSize, FlgPersistent flgPersistent, double[] output)
        {
            return Util.ConvertNativeErrorStatus(iir.Exec(input, inputSize, flgPersistent, output));
        }
    }
}
