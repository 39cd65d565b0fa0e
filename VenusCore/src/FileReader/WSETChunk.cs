/*
 * Reads and writes the WSET body in one fixed field order, and keeps any bytes beyond the known
 * fields in Reserved so they are written back unchanged. The copy constructor and Clone give an
 * independent chunk.
 */
using System.IO;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// WSET チャンク（収録条件）。読込は宣言サイズの範囲で行い、残りは Reserved に入る。
    /// </summary>
    public class WSETChunk : Chunk
    {
        public const string CID = "WSET";

        public WSETChunk(string id, uint size)
            : base(id, size)
        {
            // Reserved starts empty so that WriteData on a chunk that was never read writes no
            // extra bytes; BinaryWriter.Write would throw on a null array.
            this.Reserved = new byte[0];
        }

        protected WSETChunk(WSETChunk chunk)
            : base(chunk)
        {
            this.SamplingFrequency = chunk.SamplingFrequency;
            this.FrequencyWeight = chunk.FrequencyWeight;
            this.TriggerPreTime = chunk.TriggerPreTime;
            this.LimitCount = chunk.LimitCount;
            this.LimitTime = chunk.LimitTime;
            // The array is cloned so that changing the copy's Reserved leaves the source
            // untouched.
            this.Reserved = (byte[])chunk.Reserved.Clone();
        }

        protected override void ReadData(BinaryReader r)
        {
            this.SamplingFrequency = r.ReadInt32();
            this.FrequencyWeight = r.ReadInt16();
            this.TriggerPreTime = r.ReadInt16();
            this.LimitCount = r.ReadInt16();
            this.LimitTime = r.ReadInt16();
            // 12 is the bytes read so far (one Int32 and four Int16s); for example, Size 64 leaves
            // 52 reserved bytes.
            this.Reserved = r.ReadBytes((int)this.Size - 12);
        }

        protected override void WriteData(BinaryWriter w)
        {
            // The write order matches ReadData, so reading and then writing reproduces the body,
            // with the same length as Size.
            w.Write(this.SamplingFrequency);
            w.Write(this.FrequencyWeight);
            w.Write(this.TriggerPreTime);
            w.Write(this.LimitCount);
            w.Write(this.LimitTime);
            w.Write(this.Reserved);
        }

        public override object Clone()
        {
            return new WSETChunk(this);
        }

        public int SamplingFrequency { get; set; }
        public short FrequencyWeight { get; set; }
        /// <summary>プリトリガ時間 [s]（負のオフセットで格納）</summary>
        public short TriggerPreTime { get; set; }
        public short LimitCount { get; set; }
        public short LimitTime { get; set; }
        public byte[] Reserved { get; set; }
    }
}
