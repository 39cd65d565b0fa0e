/*
 * Represents one chunk of a binary file: an ASCII ID followed by a uint size and the data. Read
 * records where the data starts and, by default, skips Size bytes. Write emits the ID, the current
 * Size and the data, then sets Size to the number of bytes actually written. AfterWrite writes
 * that size back into the header. Subclasses override ReadData, WriteData and Clone.
 */
using System;
using System.Text;
using System.IO;

namespace VenusCore.Gears.FileReader
{
    public class Chunk : ICloneable
    {
        public Chunk(string id, uint size)
        {
            this.ChunkID = id;
            this.Size = size;
        }

        /// <summary>ディープクローン用のコンストラクタです。</summary>
        /// <param name="chunk"></param>
        protected Chunk(Chunk chunk)
        {
            this.ChunkID = chunk.ChunkID;
            this.Size = chunk.Size;
            this.DataPosition = chunk.DataPosition;
        }

        public void Read(BinaryReader r)
        {
            // Read reads only the data. The caller must already have read the ID and size, so the
            // stream sits at the data start.
            this.DataPosition = r.BaseStream.Position;
            this.ReadData(r);
        }

        protected virtual void ReadData(BinaryReader r)
        {
            r.BaseStream.Position += this.Size;
        }

        public void Write(BinaryWriter w)
        {
            // The ID bytes are written without a length prefix, so the ID's length sets the header
            // size.
            w.Write(Encoding.ASCII.GetBytes(ChunkID));
            w.Write(this.Size);
            this.DataPosition = w.BaseStream.Position;
            this.WriteData(w);
            // If WriteData wrote a different number of bytes, the size in the header stays stale
            // until AfterWrite runs.
            this.Size = (uint)(w.BaseStream.Position - this.DataPosition);
        }

        protected virtual void WriteData(BinaryWriter w)
        {
            w.Write(new byte[this.Size]);
        }

        /// <summary>Writeメソッドからチャンクデータを書き込んだ後に実行して下さい。</summary>
        /// <param name="w"></param>
        public virtual void AfterWrite(BinaryWriter w)
        {
            // The uint size takes 4 bytes just before the data. Afterwards the stream is left at
            // DataPosition, not at the chunk's end.
            w.BaseStream.Position = this.DataPosition - 4;
            w.Write(this.Size);
        }

        /// <summary>チャンクIDを取得・設定します。</summary>
        public string ChunkID { get; set; }
        /// <summary>サイズを取得・設定します。</summary>
        public uint Size { get; set; }

        /// <summary>読み込みまたは書き込みの際のデータ部分の位置。</summary>
        public long DataPosition { get; private set; }

        /// <summary>ディープクローンを返します。</summary>
        /// <returns>このインスタンスのディープクローン。</returns>
        public virtual object Clone()
        {
            return new Chunk(this);
        }
    }
}
