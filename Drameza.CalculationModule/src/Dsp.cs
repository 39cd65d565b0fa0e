using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Drameza.CalculationModule.Native
{
    /// <summary>
    /// Cascade of biquads, six coefficients per section (b0 b1 b2 a0 a1 a2), run in transposed direct form II.
    /// The state is cleared on PERSISTENT_OFF and carried over otherwise, so blocks join without a seam.
    /// </summary>
    internal class Iir
    {
        double[] c = new double[0];
        double[] z = new double[0];

        public ErrorStatus SetCoefficients(double[] coe)
        {
            if (coe == null || coe.Length % 6 != 0) return ErrorStatus.ErrorParam;
            var normalized = new double[coe.Length];
            for (int k = 0; k < coe.Length; k += 6)
            {
                if (coe[k + 3] == 0) return ErrorStatus.ErrorParam;
                for (int j = 0; j < 6; j++) normalized[k + j] = coe[k + j] / coe[k + 3];
            }
            c = normalized;
            z = new double[coe.Length / 3];
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] x, int n, FlgPersistent flg, double[] y)
        {
            if (x == null || y == null || n < 0 || n > x.Length || n > y.Length) return ErrorStatus.ErrorParam;
            if (flg == FlgPersistent.PERSISTENT_OFF) Array.Clear(z, 0, z.Length);
            for (int i = 0; i < n; i++)
            {
                double v = x[i];
                for (int k = 0, m = 0; k < c.Length; k += 6, m += 2)
                {
                    double o = c[k] * v + z[m];
                    z[m] = c[k + 1] * v - c[k + 4] * o + z[m + 1];
                    z[m + 1] = c[k + 2] * v - c[k + 5] * o;
                    v = o;
                }
                y[i] = v;
            }
            return ErrorStatus.Success;
        }
    }

    /// <summary>
    /// Filter designs. Analog sections are (b0 s^2 + b1 s + b2) / (a0 s^2 + a1 s + a2) with s in rad/s.
    /// </summary>
    internal static class Dsp
    {
        /// <summary>IEC 61260 base-ten octave ratio.</summary>
        public static readonly double G = Math.Pow(10, 0.3);

        /// <summary>Exact mid-band frequency of band index x (0 is 1 kHz); bandsPerOctave is 1 or 3.</summary>
        public static double MidBand(int x, int bandsPerOctave)
        {
            return 1000 * Math.Pow(G, (double)x / bandsPerOctave);
        }

        static double[] HP1(double w) { return new[] { 0, 1, 0, 0, 1, w }; }
        static double[] LP1(double w) { return new[] { 0, 0, w, 0, 1, w }; }
        static double[] HP2(double w, double q) { return new[] { 1, 0, 0, 1, w / q, w * w }; }
        static double[] LP2(double w, double q) { return new[] { 0, 0, w * w, 1, w / q, w * w }; }
        // ISO 2631-1 acceleration-velocity transition and upward step.
        static double[] Ht(double w3, double w4, double q4) { return new[] { 0, 1 / w3, 1, 1 / (w4 * w4), 1 / (q4 * w4), 1 }; }
        static double[] Hs(double w5, double q5, double w6, double q6) { return new[] { 1, w5 / q5, w5 * w5, 1, w6 / q6, w6 * w6 }; }
        static double[] Pair(bool zeros, double re, double im, Func<double, double> w)
        {
            double r = w(Math.Sqrt(re * re + im * im)), q = Math.Sqrt(re * re + im * im) / (-2 * re);
            return zeros ? HP2(r, q) : LP2(r, q);
        }

        /// <summary>
        /// Sections of a weighting, numbered as FilterType from A (4) on, and 14 for the ISO 8041 band limiting
        /// (0.4 Hz to 100 Hz); w turns Hz into rad/s (prewarped for a digital design). Null for anything else.
        /// normHz is where the gain is set to 0 dB (0: the sections' own gain).
        /// </summary>
        public static double[][] Weighting(int type, Func<double, double> w, out double normHz)
        {
            const double q1 = 0.70710678118654757;
            normHz = 1000;
            double f1 = 20.598997, f2 = 107.65265, f3 = 737.86223, f4 = 12194.217;
            switch (type)
            {
                case 4: return new[] { HP1(w(f1)), HP1(w(f1)), HP1(w(f2)), HP1(w(f3)), LP1(w(f4)), LP1(w(f4)) };
                case 5: return new[] { HP1(w(f1)), HP1(w(f1)), LP1(w(f4)), LP1(w(f4)) };
                case 6: return new[] { HP1(w(f2)), HP1(w(f3)) };
                case 7:
                    // ISO 7196: four zeros at the origin and four pole pairs, 0 dB at 10 Hz.
                    normHz = 10;
                    return new[] { Pair(true, -0.707, 0.707, w), Pair(true, -19.27, 5.16, w), Pair(false, -14.11, 14.11, w), Pair(false, -5.16, 19.27, w) };
            }
            normHz = 0;
            switch (type)
            {
                case 8: return new[] { Ht(w(2), w(2), 0.63) };
                case 9: return new[] { Ht(w(12.5), w(12.5), 0.63), Hs(w(2.37), 0.91, w(3.35), 0.91) };
                case 10: return new[] { HP2(w(0.4), q1), LP2(w(100), q1), Ht(w(16), w(16), 0.55), Hs(w(2.5), 0.9, w(4), 0.95) };
                case 11: return new[] { HP2(w(0.4), q1), LP2(w(100), q1), Ht(w(2), w(2), 0.63) };
                case 12: return new[] { HP2(w(0.7943), q1), LP2(w(100), q1), Ht(w(5.684), w(5.684), 0.5) };
                case 13: return new[] { HP1(w(5.6)) };
                case 14: return new[] { HP2(w(0.4), q1), LP2(w(100), q1) };
            }
            return null;
        }

        public static double AnalogGain(double[][] sections, double hz)
        {
            var s = new Complex(0, 2 * Math.PI * hz);
            Complex h = 1;
            foreach (var a in sections) h *= (a[0] * s * s + a[1] * s + a[2]) / (a[3] * s * s + a[4] * s + a[5]);
            return h.Magnitude;
        }

        /// <summary>
        /// Gain of a weighting, integration (2, 3) or differentiation (0, 1) at hz, by FilterType number; NaN for an unknown type.
        /// </summary>
        public static double Gain(int type, double hz)
        {
            if (type >= 0 && type <= 3)
            {
                double g = Math.Pow(2 * Math.PI * hz, type % 2 + 1);
                return type < 2 ? g : (hz > 0 ? 1 / g : 0);
            }
            double normHz;
            var sec = Weighting(type, f => 2 * Math.PI * f, out normHz);
            if (sec == null) return double.NaN;
            return AnalogGain(sec, hz) / (normHz > 0 ? AnalogGain(sec, normHz) : 1);
        }

        /// <summary>Bilinear transform of one analog section; first-order sections stay first order.</summary>
        static double[] Bilinear(double[] a, double fs)
        {
            double k = 2 * fs, k2 = k * k;
            if (a[0] == 0 && a[3] == 0)
                return new[] { a[1] * k + a[2], a[2] - a[1] * k, 0, a[4] * k + a[5], a[5] - a[4] * k, 0 };
            return new[] { a[0] * k2 + a[1] * k + a[2], 2 * (a[2] - a[0] * k2), a[0] * k2 - a[1] * k + a[2],
                           a[3] * k2 + a[4] * k + a[5], 2 * (a[5] - a[3] * k2), a[3] * k2 - a[4] * k + a[5] };
        }

        /// <summary>Hz to the prewarped rad/s that the bilinear transform maps back onto hz.</summary>
        public static Func<double, double> Warp(double fs)
        {
            return f => 2 * fs * Math.Tan(Math.PI * Math.Min(f, 0.499 * fs) / fs);
        }

        public static double[] Digital(double[][] sections, double fs, double normHz)
        {
            var coe = sections.SelectMany(a => Bilinear(a, fs)).ToArray();
            if (normHz > 0 && normHz < fs / 2)
            {
                double g = DigitalGain(coe, normHz, fs);
                for (int j = 0; j < 3; j++) coe[j] /= g;
            }
            return coe;
        }

        public static double DigitalGain(double[] coe, double hz, double fs)
        {
            var z1 = Complex.FromPolarCoordinates(1, -2 * Math.PI * hz / fs);
            Complex h = 1;
            for (int k = 0; k < coe.Length; k += 6)
                h *= (coe[k] + coe[k + 1] * z1 + coe[k + 2] * z1 * z1) / (coe[k + 3] + coe[k + 4] * z1 + coe[k + 5] * z1 * z1);
            return h.Magnitude;
        }

        /// <summary>
        /// Butterworth high- or low-pass of the given order, cut-off fn as a fraction of Nyquist:
        /// order / 2 second-order sections and one first-order section for an odd order.
        /// </summary>
        public static double[] Butterworth(double fn, int order, bool highPass)
        {
            double w = 4 * Math.Tan(Math.PI * fn / 2);   // prewarped, for a sampling rate of 2
            var sec = new List<double[]>();
            for (int k = 0; k < order / 2; k++)
            {
                double q = 1 / (2 * Math.Cos(Math.PI * (2 * k + 1 + order % 2) / (2 * order)));
                sec.Add(highPass ? HP2(w, q) : LP2(w, q));
            }
            if (order % 2 == 1) sec.Add(highPass ? HP1(w) : LP1(w));
            return Digital(sec.ToArray(), 2, 0);
        }

        /// <summary>
        /// Third-order Butterworth band-pass between the band edges (IEC 61260 class 1 shape): three sections.
        /// </summary>
        public static double[] BandPass(double lowHz, double highHz, double fs)
        {
            var w = Warp(fs);
            double w1 = w(lowHz), w2 = w(highHz), w0 = Math.Sqrt(w1 * w2), b = w2 - w1;
            var sec = new List<double[]>();
            for (int k = 0; k < 3; k++)
            {
                var p = Complex.Exp(new Complex(0, Math.PI * (2 * k + 4) / 6));   // prototype poles
                if (p.Imaginary < -1e-9) continue;
                var d = Complex.Sqrt(p * p * b * b - 4 * w0 * w0);
                // A real prototype pole gives one conjugate pair, a complex one two pairs.
                foreach (var q in Math.Abs(p.Imaginary) < 1e-9 ? new[] { (p * b + d) / 2 } : new[] { (p * b + d) / 2, (p * b - d) / 2 })
                    sec.Add(new[] { 0, b, 0, 1, -2 * q.Real, q.Magnitude * q.Magnitude });
            }
            return Digital(sec.ToArray(), fs, 0);
        }

        /// <summary>Periodic window of length n.</summary>
        public static double[] Window(FFT.WindowType type, int n)
        {
            double[] a;
            switch (type)
            {
                case FFT.WindowType.RECTANGLE: a = new[] { 1.0 }; break;
                case FFT.WindowType.HANNING: a = new[] { 0.5, 0.5 }; break;
                case FFT.WindowType.HAMMING: a = new[] { 0.54, 0.46 }; break;
                case FFT.WindowType.FLATTOP: a = new[] { 0.21557895, 0.41663158, 0.277263158, 0.083578947, 0.006947368 }; break;
                default: return null;
            }
            var win = new double[n];
            for (int i = 0; i < n; i++)
                for (int k = 0; k < a.Length; k++) win[i] += (k % 2 == 0 ? 1 : -1) * a[k] * Math.Cos(2 * Math.PI * k * i / n);
            return win;
        }

        /// <summary>In-place radix-2 FFT; n must be a power of two.</summary>
        public static void Fft(Complex[] x)
        {
            int n = x.Length;
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1) j ^= bit;
                j |= bit;
                if (i < j) { var t = x[i]; x[i] = x[j]; x[j] = t; }
            }
            for (int len = 2; len <= n; len <<= 1)
            {
                var wl = Complex.FromPolarCoordinates(1, -2 * Math.PI / len);
                for (int i = 0; i < n; i += len)
                {
                    Complex w = 1;
                    for (int k = 0; k < len / 2; k++, w *= wl)
                    {
                        var u = x[i + k]; var v = x[i + k + len / 2] * w;
                        x[i + k] = u + v; x[i + k + len / 2] = u - v;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Octave or one-third octave band-pass bank over band indices lower..upper (index 0 is 1 kHz).
    /// </summary>
    internal class BandBank
    {
        Iir[] bands = new Iir[0];
        bool descending;

        public int BandNum { get { return bands.Length; } }

        public ErrorStatus SetParam(int fs, int bandsPerOctave, int upper, int lower, bool isDescending)
        {
            if (fs <= 0) return ErrorStatus.ErrorFs;
            if (lower > upper || Dsp.MidBand(lower, bandsPerOctave) >= fs / 2.0) return ErrorStatus.ErrorParam;
            double edge = Math.Pow(Dsp.G, 0.5 / bandsPerOctave);
            bands = new Iir[upper - lower + 1];
            for (int i = 0; i < bands.Length; i++)
            {
                double fm = Dsp.MidBand(lower + i, bandsPerOctave);
                bands[i] = new Iir();
                bands[i].SetCoefficients(Dsp.BandPass(fm / edge, fm * edge, fs));
            }
            descending = isDescending;
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] x, int n, FlgPersistent flg, double[][] y)
        {
            if (y == null || y.Length < bands.Length) return ErrorStatus.ErrorParam;
            for (int i = 0; i < bands.Length; i++)
            {
                var status = bands[i].Exec(x, n, flg, y[descending ? bands.Length - 1 - i : i]);
                if (status != ErrorStatus.Success) return status;
            }
            return ErrorStatus.Success;
        }
    }

    /// <summary>
    /// Adds the gain of a weighting or an integration/differentiation, in dB, to band levels in dB.
    /// </summary>
    internal class BandLevelFilter
    {
        double[] gainDb;
        int bandsPerOctave, lower;
        FilterType type = FilterType.INVALID;

        public ErrorStatus SetParam(int bandsPerOctave, int lower, FilterType type)
        {
            this.type = FilterType.INVALID;
            if (type == FilterType.INVALID || !Enum.IsDefined(typeof(FilterType), type)) return ErrorStatus.ErrorParam;
            this.bandsPerOctave = bandsPerOctave;
            this.lower = lower;
            this.type = type;
            gainDb = new double[0];
            return ErrorStatus.Success;
        }

        public ErrorStatus Exec(double[] x, int n, double[] y)
        {
            if (x == null || y == null || n > x.Length || n > y.Length) return ErrorStatus.ErrorParam;
            // Without a valid filter the levels pass unchanged, so a caller that goes on with them keeps its data.
            if (type != FilterType.INVALID && gainDb.Length < n)
                gainDb = Enumerable.Range(0, n).Select(i => 20 * Math.Log10(Dsp.Gain((int)type, Dsp.MidBand(lower + i, bandsPerOctave)))).ToArray();
            for (int i = 0; i < n; i++) y[i] = x[i] + (type == FilterType.INVALID ? 0 : gainDb[i]);
            return type == FilterType.INVALID ? ErrorStatus.ErrorParam : ErrorStatus.Success;
        }
    }
}
