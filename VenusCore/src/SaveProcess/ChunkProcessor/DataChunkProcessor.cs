/*
 * Handles every DataChunk by returning it unchanged, so data chunks pass through without using the
 * channel contexts.
 */
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{    
    public class DataChunkProcessor : IChunkProcessor
    {
        public bool IsCanProcess(Chunk chunk)
        {
            return chunk is DataChunk;
        }

        public Chunk Processing(Chunk chunk, ChannelContext[] channels)
        {
            return chunk;
        }
    }
}
