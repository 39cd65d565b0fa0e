/*
 * Describes a block of samples held as a managed array or a native pointer, with its length,
 * offset, Fs and channel count.
 */
using Drameza.CalculationModule.Native;

namespace Drameza.CalculationModule
{
    public class DataInfo
    {
        public DataType dataType;
        public double[] managedData;

        public unsafe double *nativeDataPtr;
        public int dataLength;
        public int offset;
        public int Fs;
        public int channels;
    }
}
