using System;
using System.Linq;

namespace Drameza.CalculationModule
{
    /// <summary>
    /// Interleaved PCM (8-bit unsigned, 16, 24 or 32-bit signed little-endian) to doubles in sample units (full scale
    /// 32768 at 16 bits, as the calibrator takes it), one array per channel selected in the mask, in channel order.
    /// </summary>
    public class TypeConvertProcess
    {
        int bytes, chNum;
        int[] channels;

        public ErrorStatus SetParam(int bps, int chNum, ChannelMask channelMask)
        {
            if ((bps != 8 && bps != 16 && bps != 24 && bps != 32) || chNum <= 0) return ErrorStatus.ErrorParam;
            channels = Enumerable.Range(0, chNum).Where(c => ((long)channelMask & (1L << c)) != 0).ToArray();
            if (channels.Length == 0) return ErrorStatus.ErrorParam;
            bytes = bps / 8;
            this.chNum = chNum;
            return ErrorStatus.Success;
        }

        /// <summary>Samples per channel in inputSize bytes.</summary>
        public int GetOutputSize(int inputSize)
        {
            return bytes == 0 ? 0 : inputSize / (bytes * chNum);
        }

        public ErrorStatus Exec(byte[] input, int inputSize, double[][] output)
        {
            if (channels == null || output.Length < channels.Length) return ErrorStatus.ErrorParam;
            for (int f = 0; f < GetOutputSize(inputSize); f++)
            {
                for (int j = 0; j < channels.Length; j++)
                {
                    int at = (f * chNum + channels[j]) * bytes, v = 0;
                    // Left-justified in 32 bits, so the top byte carries the sign.
                    for (int k = 0; k < bytes; k++) v |= input[at + k] << (8 * (4 - bytes + k));
                    output[j][f] = bytes == 1 ? input[at] - 128 : (double)(v >> (8 * (4 - bytes)));
                }
            }
            return ErrorStatus.Success;
        }
    }

    /// <summary>
    /// Doubles in sample units, as TypeConvertProcess gives them, to little-endian PCM of bps bits (8-bit offset by
    /// 128), rounded and clipped. One output count is unit * max input: (16, 1, 1) writes the samples back as they
    /// were, (16, 0.1, 1) writes 0.1 steps.
    /// </summary>
    public class InverseTypeConvertProcess : IDisposable
    {
        int bytes;
        double step;

        public ErrorStatus SetParam(int bps, double unit, double max)
        {
            if ((bps != 8 && bps != 16 && bps != 24 && bps != 32) || unit <= 0 || max <= 0) return ErrorStatus.ErrorParam;
            bytes = bps / 8;
            step = unit * max;
            return ErrorStatus.Success;
        }

        /// <summary>normalize receives the input value of one output count.</summary>
        public ErrorStatus Exec(double[] input, int inputSize, byte[] output, ref double normalize)
        {
            if (bytes == 0 || output.Length < inputSize * bytes) return ErrorStatus.ErrorParam;
            long full = (1L << (8 * bytes - 1)) - 1;
            for (int i = 0; i < inputSize; i++)
            {
                long v = Math.Max(-full - 1, Math.Min(full, (long)Math.Round(input[i] / step)));
                if (bytes == 1) v += 128;
                for (int k = 0; k < bytes; k++) output[i * bytes + k] = (byte)(v >> (8 * k));
            }
            normalize = step;
            return ErrorStatus.Success;
        }

        public ErrorStatus GetMaxAbsValue(double[] input, int inputSize, ref double max)
        {
            max = 0;
            for (int i = 0; i < inputSize; i++) max = Math.Max(max, Math.Abs(input[i]));
            return ErrorStatus.Success;
        }

        public void Dispose()
        {
            bytes = 0;
        }
    }

    /// <summary>
    /// Reverses a block in time; the output is one sample shorter, the first input sample being dropped.
    /// </summary>
    public class InvertProcess
    {
        public ErrorStatus Exec(double[] input, int inputSize, double[] output)
        {
            if (inputSize < 1) return ErrorStatus.ErrorParam;
            for (int i = 0; i < inputSize - 1; i++) output[i] = input[inputSize - 1 - i];
            return ErrorStatus.Success;
        }
    }
}
