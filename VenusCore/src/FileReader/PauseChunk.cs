/*
 * Stores DATA_COUNT pairs of uint values, Head then DateTimeM, in a chunk. Each pair takes 8
 * bytes. Reading always fills a new array, and writing needs at least DATA_COUNT entries in Data.
 * Clone copies the array so the copy's entries are independent of the original.
 */
using System.Linq;
using System.IO;

namespace VenusCore.Gears.FileReader
{
    public class PauseChunk : Chunk
    {
        public const string CID = "paus";

        /// <summary>
        /// Each read or write covers 5119 × 8 = 40952 bytes.
        /// </summary>
        public const int DATA_COUNT = 5119;

        public PauseChunk(string id, uint size)
            : base(id, size)
        {

        }

        /// <summary>ディープクローン用のコンストラクタです。</summary>
        /// <param name="chunk">複製するインスタンス。</param>
        protected PauseChunk(PauseChunk chunk):base(chunk)
        {
            // Requires the source's Data to be non-null.
            this.Data = chunk.Data.Select(x => new PauseTimeFormat { Head = x.Head, DateTimeM = x.DateTimeM }).ToArray();
        }

        protected override void ReadData(BinaryReader r)
        {
            // Size is ignored here: the stream always advances by exactly DATA_COUNT pairs.
            this.Data = new PauseTimeFormat[DATA_COUNT];
            for (int i = 0; i < DATA_COUNT; i++)
            {
                PauseTimeFormat pause = new PauseTimeFormat();
                pause.Head = r.ReadUInt32();
                pause.DateTimeM = r.ReadUInt32();
                this.Data[i] = pause;
            }
        }

        protected override void WriteData(BinaryWriter w)
        {
            // Fewer than DATA_COUNT entries throws, and extra entries are not written. Write then
            // sets Size to 40952.
            for (int i = 0; i < DATA_COUNT; i++)
            {
                w.Write(this.Data[i].Head);
                w.Write(this.Data[i].DateTimeM);
            }

        }

        /// <summary>ディープクローンを返します。</summary>
        /// <returns>このインスタンスのディープクローン。</returns>
        public override object Clone()
        {
            return new PauseChunk(this);
        }

        public PauseTimeFormat[] Data {get; set;}

        public struct PauseTimeFormat
        {
            public uint Head { get; set; }

            public uint DateTimeM { get; set; }
        }
    }
    
}
