namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// PADIタグ
    /// </summary>
    public class PADIChunk : Chunk
    {
        /// <summary>
        /// PADIを示す識別子
        /// </summary>
        public const string CID = "padi";

        /// <summary>
        /// ヘッダー付きPADIChunkを作成する
        /// </summary>
        /// <param name="id">識別子</param>
        /// <param name="size">要素のサイズ</param>
        public PADIChunk(string id, uint size) : base(id, size) { }
    }
}
