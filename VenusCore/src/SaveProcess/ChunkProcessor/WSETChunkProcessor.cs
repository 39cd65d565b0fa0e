using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.SaveProcess.ChunkProcessor
{
    /// <summary>
    /// WSET 用のプロセッサです。
    /// </summary>
    public class WSETChunkProcessor : IChunkProcessor
    {
        #region IChunkProcessor メンバ

        /// <summary>
        /// 引数で受け取るチャンクを処理できる場合は true。
        /// それ以外は false。
        /// </summary>
        /// <param name="chunk"></param>
        /// <returns></returns>
        public bool IsCanProcess(Chunk chunk)
        {
            // Only WSET chunks are accepted.
            return chunk is WSETChunk;
        }

        /// <summary>
        /// 引数で受け取る値に対し、処理し、必要な設定を行います。
        /// </summary>
        /// <param name="chunk"></param>
        /// <param name="channels"></param>
        /// <returns>処理対象となった Chunk を返却します。受け付けた状態のまま返却したり、別のオブジェクトに変換して返却することが可能です。</returns>
        public Chunk Processing(Chunk chunk, ChannelContext[] channels)
        {
            // The chunk is returned unchanged, and channels are not used.
            return chunk;
        }

        #endregion
    }
}
