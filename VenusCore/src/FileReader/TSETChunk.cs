using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// TSETChunkクラス
    /// チャンク＆サブチャンク
    /// </summary>
    public class TSETChunk : Chunk
    {
        /// <summary>
        /// チャンクID
        /// </summary>
        public const string CID = "TSET";

        /// <summary>
        /// TSETChunkのコンストラクタ
        /// </summary>
        /// <param name="id">チャンクID</param>
        /// <param name="size">チャンクサイズ</param>
        public TSETChunk(string id, uint size)
            : base(id, size)
        {

        }
    }
}
