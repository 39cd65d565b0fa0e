/*
 * Fills a copy of a WAVE fmt chunk with PCM settings derived from the channel contexts, taking
 * sampling rate and bit depth from the first channel only.
 */
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
    /// <summary>
    /// FmtChunk処理
    /// </summary>
    public class FmtChunkProcessor : IChunkProcessor
    {
        /// <summary>
        /// FmtChunkかどうか？
        /// </summary>
        /// <param name="chunk"></param>
        /// <returns></returns>
        public bool IsCanProcess(Chunk chunk)
        {
            return chunk is FmtChunk;
        }

        /// <summary>
        /// FmtChunkの処理をコンテキストの内容を差し込んで実行する
        /// </summary>
        /// <param name="chunk"></param>
        /// <param name="channels"></param>
        /// <returns></returns>
        public Chunk Processing(Chunk chunk, ChannelContext[] channels)
        {
            var ch = channels.Length;

            var samplingRate = channels[0].Parameter.SamplingRate;
            var bps = channels[0].Parameter.Bps;
            // For 2 channels at 16 bits and 48000 Hz, the block size is 2 × 2 = 4 bytes and bytes
            // per second is 48000 × 4 = 192000.
            var blockSize = (short)((bps / 8) * ch);

            var bytesPerSec = (samplingRate * ch * (bps / 8));

            // Works on a clone, so the chunk passed in stays unchanged.
            FmtChunk fmtChunk = (FmtChunk)(chunk.Clone());

            // Format tag 1 is uncompressed PCM in the WAVE format.
            fmtChunk.FormatID = 1;
            fmtChunk.ChannelCount = (short)ch;
            fmtChunk.SamplingRate = samplingRate;
            fmtChunk.BytesPerSec = bytesPerSec;
            fmtChunk.BlockSize = blockSize;
            fmtChunk.BitPerSample = bps;
            fmtChunk.ChannelCount = (short)channels.Length;

            return fmtChunk;
        }
    }
}
