/*
 * Owns one MbkFileStreamFreq per file path; the streams are created in path order and reached by
 * index. Dispose disposes each of them.
 */
using System;

namespace VenusCore.Gears.FileReader
{
    public class MbkStreamFreqArray : IDisposable
    {
        MbkFileStreamFreq[] stream;
        string[] files;

        public MbkFileStreamFreq this[int i]
        {
            get { return stream[i]; }
        }

        public MbkStreamFreqArray(string[] files)
        {
            this.files = files;
            this.stream = new MbkFileStreamFreq[files.Length];
            for (int f = 0; f < files.Length; f++)
            {
                this.stream[f] = new MbkFileStreamFreq(files[f]);
            }
        }

        /// <summary>
        /// spanTicks is read per file, so it needs at least files.Length entries. The start time,
        /// freq and sampling rate are shared by every stream.
        /// </summary>
        public MbkStreamFreqArray(string[] files, long startTimeTicks, double[] spanTicks, double[] freq, int samplingRate)
        {
            this.files = files;
            this.stream = new MbkFileStreamFreq[files.Length];
            for (int f = 0; f < files.Length; f++)
            {
                this.stream[f] = new MbkFileStreamFreq(files[f], startTimeTicks, spanTicks[f], freq, samplingRate);
            }
        }

        public void Dispose()
        {
            // Loops over files.Length, which equals the length of the stream array set by either
            // constructor.
            for (int f = 0; f < files.Length; f++)
            {
                stream[f].Dispose();
            }
        }
    }
}
