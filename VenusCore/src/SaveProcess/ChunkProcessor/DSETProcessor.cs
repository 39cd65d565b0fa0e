/*
 * Chunk processor that accepts only DSET chunks and returns each one unchanged, without using the
 * channel contexts.
 */
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Contexts;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
    public class DSETProcessor : IChunkProcessor
    {
        public bool IsCanProcess(Chunk chunk)
        {
            return chunk is DSET;
        }

        public Chunk Processing(Chunk chunk, ChannelContext[] channels)
        {
            return chunk;
        }
    }
}
