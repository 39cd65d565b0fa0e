/*
 * Reads and writes a fixed-layout memo chunk: 3412 records of three unsigned 32-bit values,
 * followed by 8 padding bytes. ReadData fills Data from the stream, WriteData writes it back in
 * the same order, and Clone copies the record array through the copy constructor.
 */
using System.IO;
using System.Linq;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// MEMOチャンク
    /// 
    /// チャンクサイズ：40Byte * 1024
    /// </summary>
    public class MemoChunk : Chunk
    {
        #region メンバー変数

        public const string CID = "memo";

        /// <summary>
        /// 3412 records × 12 bytes = 40944, and the 8 trailing bytes make this the 40952-byte
        /// default chunk size.
        /// </summary>
        public const int DATA_COUNT = 3412;

        #endregion

        #region メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">チャンクID</param>
        /// <param name="size">チャンクサイズ</param>
        public MemoChunk(string id, uint size = 40952) : base(id, size)
        {
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="chunk">元インスタンス</param>
        protected MemoChunk(MemoChunk chunk)
            : base(chunk)
        {
            // A new array is built from the records, so the clone and its source do not share
            // Data.
            Data = chunk.Data.Select(x => new MemoRecTimeFormat() { Head = x.Head, Size = x.Size, DateTimeM = x.DateTimeM }).ToArray();
        }

        /// <summary>
        /// チャンクデータの読み込み
        /// </summary>
        /// <param name="r"></param>
        protected override void ReadData(BinaryReader r)
        {
            // Data is always replaced by exactly DATA_COUNT records, whatever the chunk size.
            this.Data = new MemoRecTimeFormat[DATA_COUNT];
            for (int i = 0; i < DATA_COUNT; i++)
            {
                MemoRecTimeFormat data = new MemoRecTimeFormat();

                // The field order Head, Size, DateTimeM must match WriteData.
                data.Head = r.ReadUInt32();
                data.Size = r.ReadUInt32();
                data.DateTimeM = r.ReadUInt32();

                this.Data[i] = data;
            }

            // NOTE:残余8Byte
            r.ReadBytes(8);
        }

        /// <summary>
        /// チャンクデータの書き込み
        /// </summary>
        /// <param name="w"></param>
        protected override void WriteData(BinaryWriter w)
        {
            // ホストからチャンクの書き込みがあった場合、ホスト側の設定が優先される
            // 実際の再生データと差異が生まれるが、Memoチャンクは一連の計測でユニークなので処理無し
            for (int i = 0; i < DATA_COUNT; i++)
            {
                // Data must hold at least DATA_COUNT records; a null or shorter array throws
                // before the padding is written.
                w.Write(this.Data[i].Head);
                w.Write(this.Data[i].Size);
                w.Write(this.Data[i].DateTimeM);
            }

            // Eight zero bytes keep the 40952-byte layout that ReadData expects.
            w.Write(new byte[8]);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// Memoチャンクデータ
        /// </summary>
        public MemoRecTimeFormat[] Data { get; set; }

        /// <summary>
        /// Each record takes 12 bytes on disk, one uint per property in declaration order.
        /// </summary>
        public struct MemoRecTimeFormat
        {
            /// <summary>
            /// 記録時刻
            /// </summary>
            public uint Head { get; set; }

            /// <summary>
            /// Memoのバイト数
            /// </summary>
            public uint Size { get; set; }

            public uint DateTimeM { get; set; }
        }

        public override object Clone()
        {
            return new MemoChunk(this);
        }

        #endregion
    }
}
