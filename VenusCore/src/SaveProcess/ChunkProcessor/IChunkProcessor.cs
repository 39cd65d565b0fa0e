/*
 * Declares a step that tests whether it can process a chunk and processes it against channel
 * contexts, returning a chunk.
 */
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
    public interface IChunkProcessor
    {
        bool IsCanProcess(Chunk chunk);
        Chunk Processing(Chunk chunk, ChannelContext[] channels);
    }
}
