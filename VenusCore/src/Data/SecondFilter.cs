/*
 * Applies up to two frequency-domain library passes to a buffer in place: integral/differential
 * first, then frequency weighting. SecondFilter uses the band-level filter on the freqSize values
 * after the first element and chains them through its own buff and outbuff. SecondFilterFFT uses
 * the spectrum filter on the whole array and lets each Exec write straight back into the input.
 * Both configure their two filters once in the constructor, skip a pass whose flag is off, and
 * release both filters in Dispose.
 */
using System;
using Drameza.CalculationModule;
using static Drameza.CalculationModule.BandFilters;
using Drameza.CalculationModule.FFT;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.IntegralDifferentialFilter;

namespace VenusCore.Gears.Data
{
    /// <summary>
    /// CΑβ v»πs¤NX
    /// </summary>
    class SecondFilter : IDisposable
    {
        /// <summary>
        /// One filter instance serves the integral/differential stage and the other serves
        /// frequency weighting; each is configured only in the constructor.
        /// </summary>
        FreqencyDomainFilterForBandLevel integralfilter;
        FreqencyDomainFilterForBandLevel freqfilter;
        bool isIntegral;
        bool isFW;

        double[] buff;
        double[] outbuff;
        public SecondFilter(
            BandWidth width, int lower,
            IntegralDifferential? iFilter, FrequencyWeighting weight, int freqSize)
        {
            this.integralfilter = new FreqencyDomainFilterForBandLevel();
            this.freqfilter = new FreqencyDomainFilterForBandLevel();

            FreqencyDomainFilterForBandLevel.BandWidth w = width == BandWidth.OCTAVE_BAND ?
                FreqencyDomainFilterForBandLevel.BandWidth.OCTAVE_BAND :
                FreqencyDomainFilterForBandLevel.BandWidth.ONE_THIRD;

            FreqencyDomainFilterForBandLevel.FilterType signalFilter = (FreqencyDomainFilterForBandLevel.FilterType)(iFilter ??
                    IntegralDifferential.None);
            // The weighting enum is cast to the filter type with an offset of 3. A null iFilter
            // maps to IntegralDifferential.None before its cast.
            FreqencyDomainFilterForBandLevel.FilterType frequencyFilter = (FreqencyDomainFilterForBandLevel.FilterType)weight + 3;

            this.integralfilter.SetParam(w, lower, signalFilter);
            this.freqfilter.SetParam(w, lower, frequencyFilter);

            // Any non-null iFilter, None included, turns the integral pass on; weighting Z turns
            // the weighting pass off.
            this.isIntegral = iFilter != null;
            this.isFW = weight != FrequencyWeighting.Z;

            this.buff = new double[freqSize];
            this.outbuff = new double[freqSize];
        }

        public void Filter(double[] input)
        {
            // Byte offset 8 skips input[0], so input needs at least freqSize + 1 elements. Element
            // 0 is left untouched, and the filtered values are written back starting at index 1.
            Buffer.BlockCopy(input, 8, this.buff, 0, this.buff.Length * 8);
            if (this.isIntegral)
            {
                // Exec writes into outbuff, which is copied back to buff so the weighting pass
                // works on the integral result.
                this.integralfilter.Exec(this.buff, this.buff.Length, this.outbuff);
                Buffer.BlockCopy(this.outbuff, 0, this.buff, 0, this.buff.Length * 8);
            }
            if (this.isFW)
            {
                this.freqfilter.Exec(this.buff, this.buff.Length, this.outbuff);
                Buffer.BlockCopy(this.outbuff, 0, this.buff, 0, this.buff.Length * 8);
            }
            Buffer.BlockCopy(this.buff, 0, input, 8, this.buff.Length * 8);
        }

        /// <summary>
        /// The buffers become null here, so Filter must not be called after Dispose.
        /// </summary>
        public void Dispose()
        {
            this.buff = null;
            this.outbuff = null;
            this.integralfilter.Dispose();
            this.freqfilter.Dispose();
        }
    }

    /// <summary>
    /// ΩgU[hΨΪπIΉΑβ@\ΐpNXΜSNXΜπD»ΑE¬
    /// </summary>
    class SecondFilterFFT : IDisposable
    {
        FreqencyDomainFilterForSpectrum integralfilter;
        FreqencyDomainFilterForSpectrum freqfilter;
        bool isIntegral;
        bool isFW;

        double[] iBuff;
        double[] fBuff;

        public SecondFilterFFT(SpectrumType type,
            double frequencyResolution, int frameSize,
            IntegralDifferential? iFilter, FrequencyWeighting weight, int freqSize)
        {
            this.integralfilter = new FreqencyDomainFilterForSpectrum();
            this.freqfilter = new FreqencyDomainFilterForSpectrum();

            FilterType signalFilter = (FilterType)(iFilter ?? IntegralDifferential.None);
            FilterType frequencyFilter = (FilterType)weight + 3;

            this.integralfilter.SetParam(type, frequencyResolution, frameSize, signalFilter);
            this.freqfilter.SetParam(type, frequencyResolution, frameSize, frequencyFilter);

            this.isIntegral = iFilter != null;
            this.isFW = weight != FrequencyWeighting.Z;

            this.iBuff = new double[freqSize];
            this.fBuff = new double[freqSize];
        }

        /// <summary>
        /// Each pass copies input into its own buffer and has Exec write the result back into
        /// input, so weighting follows integration. input.Length must not exceed freqSize, or
        /// BlockCopy throws.
        /// </summary>
        public void Filter(double[] input)
        {
            if (this.isIntegral)
            {
                Buffer.BlockCopy(input, 0, this.iBuff, 0, input.Length * 8);
                this.integralfilter.Exec(this.iBuff, input.Length, input);
            }

            if (this.isFW)
            {
                Buffer.BlockCopy(input, 0, this.fBuff, 0, input.Length * 8);
                this.freqfilter.Exec(this.fBuff, input.Length, input);
            }
        }

        public void Dispose()
        {
            this.iBuff = null;
            this.fBuff = null;
            this.integralfilter.Dispose();
            this.freqfilter.Dispose();
        }
    }
}
