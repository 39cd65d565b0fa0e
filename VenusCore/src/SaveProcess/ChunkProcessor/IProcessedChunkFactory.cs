/*
 * Declares building a list of chunks from an array of channel contexts.
 */
using System.Collections.Generic;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
    public interface IProcessedChunkFactory
    {
        IList<Chunk> Make(ChannelContext[] channels);
    }
}
