/*
 * Passes PADI chunks through saving unchanged: IsCanProcess accepts only PADIChunk instances, and
 * Processing returns the same chunk object without using channels.
 */
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
    /// <summary>
    /// PADIチャンクをそのまま通すプロセッサ
    /// </summary>
    internal class PADIChunkProcessor : IChunkProcessor
    {
        public bool IsCanProcess(Chunk chunk)
        {
            return chunk is PADIChunk;
        }

        public Chunk Processing(Chunk chunk, ChannelContext[] channels)
        {
            return chunk;
        }
    }
}
