/*
 * Handles Memo chunks by returning the same instance unchanged, so the channel selection has no
 * effect on them.
 */
namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
	using VenusCore.Gears.Contexts;
	using VenusCore.Gears.FileReader;

	/// <summary>
	/// Memoチャンクに対しての処理を記述します
	/// </summary>
	public class MemoChunkProcessor : IChunkProcessor
	{
		public bool IsCanProcess(Chunk chunk)
		{
			return chunk is MemoChunk;
		}

		public Chunk Processing(Chunk chunk, ChannelContext[] channels)
		{
			return chunk;
		}
	}
}
