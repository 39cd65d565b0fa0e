/*
 * Handles RIFF chunks by setting Format to "WAVE" on the object returned by Clone rather than on
 * the chunk that was passed in.
 */
namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
	using VenusCore.Gears.Contexts;
	using VenusCore.Gears.FileReader;

	/// <summary>
	/// RIFFチャンクに対しての処理を記述します
	/// </summary>
	public class RiffChunkProcessor : IChunkProcessor
	{
		public bool IsCanProcess(Chunk chunk)
		{
			return chunk is RiffChunk;
		}

		public Chunk Processing(Chunk chunk, ChannelContext[] channels)
		{
			var c = (RiffChunk)chunk.Clone();
			c.Format = "WAVE";
			return c;
		}
	}
}
