/*
 * Reads and writes a sample file made of a 20-byte header (sampling rate as Int32, start ticks as
 * Int64, perSample as Double) followed by one 4-byte float per sample. The metadata constructor
 * creates or truncates the file and writes the header immediately, after which Write appends
 * samples. The path-only constructor opens an existing file read-only, reads the header and serves
 * samples through a block cache. SetRange seeks to a start sample and sets an end offset, and Read
 * then returns each sample with its time in ticks until that end or end of file. Dispose closes
 * the writer, the reader and the streams.
 */
using System;
using System.IO;

namespace VenusCore.Gears.FileReader
{
    public class MbkFileStream : IDisposable
    {
        private const int POINT_PRECISION = 4;

        /// <summary>
        /// The header fields are Int32 + Int64 + Double, which comes to 20 bytes, and sample byte
        /// offsets start right after them.
        /// </summary>
        private const int HEAD_SIZE = 4 * 5;  // samplingRate + startTimeTicks + perSample
        private const int DATA_SIZE = 4;

        private const int BUFFER_SIZE = 1024 * 1024 * 2;
        /// <summary>
        /// The cache holds 2,621,440 floats and is filled from reads of 10 MiB.
        /// </summary>
        private const int CACHE_SIZE = 1024 * 1024 * 10 / 4;

        private FileInfo file;
        private long startTimeTicks;
        public double perSample;

        private BufferedStream stream;
        private BinaryWriter writer;
        private BinaryReader reader;
        /// <summary>
        /// This is the exclusive byte offset where Read stops. It stays null until SetRange is
        /// called, and while null, reading runs to end of file.
        /// </summary>
        private long? endPosition;

        private FileStream fileStream;

        private float[] cacheReadData;
        private byte[] cacheReadBytes;

        private long cacheSize;

        private long cacheIndex;
        /// <summary>
        /// This is the byte offset where the current range begins, and GetProgress measures from
        /// it.
        /// </summary>
        private long startPosition;
        private int samplingRate;

        public MbkFileStream(string filePath, long startTimeTicks, double perSample, int samplingRate)
        {
            file = new FileInfo(filePath);

            this.samplingRate = samplingRate;
            this.startTimeTicks = startTimeTicks;
            this.perSample = perSample;

            file.Refresh();

            // FileMode.Create replaces any existing file, and FileShare.Read lets other readers
            // open it while it is being written.
            fileStream = new FileStream(file.FullName, FileMode.Create, FileAccess.Write, FileShare.Read);
            stream = new BufferedStream(fileStream, BUFFER_SIZE);
            writer = new BinaryWriter(stream);
            WriteHeader();
        }

        public MbkFileStream(string filePath)
        {
            file = new FileInfo(filePath);
            file.Refresh();

            if (!file.Exists)
            {
                throw new FileNotFoundException("File Not Found", filePath);
            }

            fileStream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);
            stream = new BufferedStream(fileStream, BUFFER_SIZE);
            reader = new BinaryReader(stream);
            
            cacheReadData = new float[CACHE_SIZE];
            cacheReadBytes = new byte[CACHE_SIZE * 4];

            ReadHeader();
        }

        private void WriteHeader()
        {
            writer.Write(samplingRate);
            writer.Write(startTimeTicks);
            writer.Write(perSample);
        }

        private void ReadHeader()
        {
            samplingRate = reader.ReadInt32();
            startTimeTicks = reader.ReadInt64();
            perSample = reader.ReadDouble();
        }

        public void Write(double y)
        {
            // Samples are narrowed to single precision, which matches DATA_SIZE of 4 bytes.
            writer.Write((float)(y));
        }

        public bool Read(out long x, out double y)
        {
            x = -1;
            y = -1;

            // The stream runs ahead of the caller by the unread part of the cache, so the logical
            // offset subtracts the remaining cached samples times 4 bytes.
            var position = reader.BaseStream.Position - ((cacheSize - cacheIndex) * DATA_SIZE);
            if (reader.BaseStream.Length <= position)
            {
                return false;
            }

            if (endPosition.HasValue && endPosition.Value <= position)
            {
                return false;
            }

            // dataPerSpan / samplingRate reduces to 1 / perSample, so x is index / perSample
            // seconds after startTimeTicks. For example, perSample 100 and index 250 give 2.5 s,
            // which is 25,000,000 ticks.
            var index = (position - HEAD_SIZE) / DATA_SIZE;
            var dataPerSpan = samplingRate / perSample;
            x = (long)Math.Round((index * dataPerSpan / samplingRate) * 10000000, 0, MidpointRounding.AwayFromZero) + startTimeTicks;
            y = CacheRead();

            return true;
        }

        /// <summary>
        /// Returns the share of bytes consumed between startPosition and endPosition, or between
        /// startPosition and file end when no end is set.
        /// </summary>
        public double GetProgress()
        {
            var position = reader.BaseStream.Position - ((cacheSize - cacheIndex) * DATA_SIZE);
            long streamLength;
            if (endPosition == null)
            {
                streamLength = reader.BaseStream.Length;
            }
            else
            {
                streamLength = endPosition.Value;
            }

            var all = streamLength - startPosition;
            var read = (position - startPosition);
            return (double)read / (double)all;
        }

        private float CacheRead()
        {
            if (cacheSize == cacheIndex)
            {
                // A short read at end of file still copies the whole byte array, but cacheSize
                // counts only the floats actually read, so values past it are never returned.
                var size = reader.Read(cacheReadBytes, 0, cacheReadBytes.Length);
                Buffer.BlockCopy(cacheReadBytes, 0, cacheReadData, 0, cacheReadBytes.Length);
                cacheSize = size / 4;
                cacheIndex = 0;
            }

            return cacheReadData[cacheIndex++];
        }

        public void SetRange(long startTicks, long endTicks, long offsetTicks)
        {
            // Indices are relative to offsetTicks, so startIndex counts samples from the time
            // given as offsetTicks.
            var offsetIndex = TicksConverter.TicksToIndex(offsetTicks, this.perSample, false, offsetTicks);

            var startTickAbs = (startTicks);
            // The start rounds up and the end rounds down. For example, at perSample 1000, a start
            // 25,000 ticks after the offset gives index 3, which is byte offset 32.
            var startIndexAbs = TicksConverter.TicksToIndex(startTickAbs, this.perSample, true, offsetTicks);
            var startIndex = startIndexAbs - offsetIndex;
            var startPosition = HEAD_SIZE + (startIndex * DATA_SIZE);
            // The start is clamped between the first and the last sample, so an out-of-range start
            // still leaves the stream on a sample.
            if (startPosition >= stream.Length)
            {
                startPosition = stream.Length - DATA_SIZE;
            }
            if (startPosition < HEAD_SIZE)
            {
                startPosition = HEAD_SIZE;
            }
            // Read derives its offset from the stream position minus unread cached samples, so
            // this seek lines up with Read while the cache is empty, as it is right after opening.
            this.startPosition = stream.Position = startPosition;

            var endTickAbs = endTicks;
            var endIndexAbs = TicksConverter.TicksToIndex(endTickAbs, this.perSample, false, offsetTicks);
            var endIndex = endIndexAbs - offsetIndex;
            // The end is not clamped, and Read also stops at file length.
            this.endPosition = HEAD_SIZE + (endIndex * DATA_SIZE);
        }

        public long GetPointCount()
        {
            // Samples are counted as file length minus the header, divided by 4 bytes each.
            var size = stream.Length - HEAD_SIZE;
            return size / DATA_SIZE;
        }

        public void Dispose()
        {
            // Disposing the writer flushes buffered samples. A failure there is logged and
            // rethrown, and the finally block still closes the reader and the streams.
            try
            {
                if (writer != null)
                {
                    writer.Dispose();
                }
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                throw;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
                stream.Dispose();
                fileStream.Dispose();
            }
        }
    }
}
