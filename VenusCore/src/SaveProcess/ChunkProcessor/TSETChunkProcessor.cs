/*
 * Accepts TSET chunks when saving and returns each one unchanged, ignoring the channels.
 */
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;


namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
	public class TSETChunkProcessor : IChunkProcessor
	{
		public bool IsCanProcess(Chunk chunk)
		{
            return chunk is TSETChunk;
		}

		public Chunk Processing(Chunk chunk, ChannelContext[] channels)
		{
			return chunk;
		}
	}
}
