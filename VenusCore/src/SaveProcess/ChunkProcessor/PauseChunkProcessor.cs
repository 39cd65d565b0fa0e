/*
 * Chunk processor for pause chunks. It accepts only PauseChunk instances and passes each one
 * through unchanged, leaving the channel contexts as they are.
 */
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
    public class PauseChunkProcessor : IChunkProcessor
    {
        public bool IsCanProcess(Chunk chunk)
        {
            return chunk is PauseChunk;
        }

        public Chunk Processing(Chunk chunk, ChannelContext[] channels)
        {
            return chunk;
        }
    }
}
