/*
 * Reads and writes the fixed part of a WAVE "fmt " chunk through the Chunk base class, and
 * supports cloning through a copy constructor. After reading, it also derives the bytes per sample
 * and a full-scale magnitude, which are never written back.
 */
namespace VenusCore.Gears.FileReader
{
    using System.IO;

    public class FmtChunk : Chunk
    {
        public const string CID = "fmt ";

        public FmtChunk(string id, uint size = 16)
            : base(id, size)
        {
        }

        protected FmtChunk(FmtChunk chunk)
            : base(chunk)
        {
            this.BitPerSample = chunk.BitPerSample;
            this.BlockSize = chunk.BlockSize;
            this.BytesPerSec = chunk.BytesPerSec;
            this.ChannelCount = chunk.ChannelCount;
            this.ChByteSize = chunk.ChByteSize;
            this.ChunkID = chunk.ChunkID;
            this.FormatID = chunk.FormatID;
            this.Max = chunk.Max;
            this.SamplingRate = chunk.SamplingRate;
        }

        public short FormatID { get; set; }

        public short ChannelCount { get; set; }

        public int SamplingRate { get; set; }

        public int BytesPerSec { get; set; }

        public short BlockSize { get; set; }

        public short BitPerSample { get; set; }

        public int ChByteSize { get; set; }

        public int Max { get; set; }

        protected override void ReadData(BinaryReader r)
        {
            this.FormatID = r.ReadInt16();
            this.ChannelCount = r.ReadInt16();
            this.SamplingRate = r.ReadInt32();
            this.BytesPerSec = r.ReadInt32();
            this.BlockSize = r.ReadInt16();
            this.BitPerSample = r.ReadInt16();
            // Integer division, so 16 bits gives 2 bytes and 24 bits gives 3.
            this.ChByteSize = this.BitPerSample / 8;
            // Equals 2 to the power (BitPerSample - 1); for 16 bits, 2 << 14 = 32768.
            this.Max = 2 << (this.BitPerSample - 2);

            // The six fields above take 16 bytes, so a chunk with Size 18 skips its remaining 2
            // bytes here, and the stream is left at the chunk's end.
            var resSize = this.Size - (r.BaseStream.Position - this.DataPosition);
            if (resSize > 0)
            {
                r.ReadBytes((int)resSize);
            }
        }

        /// <summary>
        /// Writes only the 16 bytes that ReadData parses first, so the derived ChByteSize and Max
        /// and any skipped extra bytes are not written.
        /// </summary>
        protected override void WriteData(BinaryWriter w)
        {
            w.Write(this.FormatID);
            w.Write(this.ChannelCount);
            w.Write(this.SamplingRate);
            w.Write(this.BytesPerSec);
            w.Write(this.BlockSize);
            w.Write(this.BitPerSample);
        }

        public override object Clone()
        {
            return new FmtChunk(this);
        }
    }
}
