/*
 * Chunk processor for TypeChunk: it claims only chunks of that type and passes them through
 * unchanged, ignoring the channels.
 */
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
    /// <summary>
    /// TYPEチャンクを処理するクラスです
    /// </summary>
    public class TypeChunkProcessor : IChunkProcessor
    {
        #region IChunkProcessor メンバ

        public bool IsCanProcess(Chunk chunk)
        {
            return chunk is TypeChunk;
        }

        /// <summary>
        /// Returns the same instance it received, so TYPE chunks leave the pipeline exactly as they
        /// entered.
        /// </summary>
        public Chunk Processing(Chunk chunk, ChannelContext[] channels)
        {
            return chunk;
        }

        #endregion
    }
}
