/*
 * Reads and writes the fixed-layout body of a DA40 chunk. ReadData fills the header properties and
 * sixteen T_R_CH_INFO channel records from a BinaryReader. WriteData emits the same fields in the
 * same order, so the layout reproduces byte for byte. Clone goes through the protected copy
 * constructor, which rebuilds each channel record instead of sharing it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// DA40チャンククラス
    /// </summary>
    public class DA40Chunk : Chunk
    {
        public const string CID = "DA40";

        /// <summary>
        /// This is the number of channel records in the body. WriteData indexes ChInfo[0] to
        /// ChInfo[15], so ChInfo must hold at least this many entries.
        /// </summary>
        public const int DATA_COUNT = 16;

        public DA40Chunk(string id, uint size) : base(id, size) { }

        protected DA40Chunk(DA40Chunk chunk) : base(chunk)
        {
            // Each channel record is copied field by field into a new T_R_CH_INFO, so editing a
            // clone's channels leaves the source unchanged. The remaining properties are strings
            // and value types copied by assignment.
            ChInfo = chunk.ChInfo.Select(x => new T_R_CH_INFO()
            {
                DBReference = x.DBReference,
                Hpf = x.Hpf,
                InputType = x.InputType,
                Lpf = x.Lpf,
                Over = x.Over,
                Range = x.Range,
                Sensor = x.Sensor,
                Unit = x.Unit,
                ValuePerBit = x.ValuePerBit,
                ValuePerVolt = x.ValuePerVolt,
            }).ToArray();

            CntPause = chunk.CntPause;
            CntTrig = chunk.CntTrig;
            CntVoice = chunk.CntVoice;
            CpuVersion = chunk.CpuVersion;
            DspVersion = chunk.DspVersion;
            EditFlag = chunk.EditFlag;
            FileVersion = chunk.FileVersion;
            Index = chunk.Index;
            IntervalTime = chunk.IntervalTime;
            Maker = chunk.Maker;
            MemoMode = chunk.MemoMode;
            PreTime = chunk.PreTime;
            ProductType = chunk.ProductType;
            RecStartTime = chunk.RecStartTime;
            SerialNr = chunk.SerialNr;
            StartTime = chunk.StartTime;
            StopTime = chunk.StopTime;
            TrigCh = chunk.TrigCh;
            TrigLevel = chunk.TrigLevel;
            TrigMode = chunk.TrigMode;
            TrigType = chunk.TrigType;
        }

        /// <summary>
        /// The little-endian layout starts with an 82-byte header: 4+8+4+8+8 bytes, six uint
        /// counters, then ushort and uint fields. Sixteen 50-byte channel records follow (three
        /// doubles, two 8-byte strings, five ushorts), then 66 reserved bytes, 948 bytes in all.
        /// The field order here must match WriteData.
        /// </summary>
        protected override void ReadData(BinaryReader r)
        {
            Maker = Encoding.ASCII.GetString(r.ReadBytes(4));
            ProductType = Encoding.ASCII.GetString(r.ReadBytes(8));
            FileVersion = r.ReadUInt32();
            CpuVersion = Encoding.ASCII.GetString(r.ReadBytes(8));
            DspVersion = Encoding.ASCII.GetString(r.ReadBytes(8));
            SerialNr = r.ReadUInt32();
            Index = r.ReadUInt32();
            EditFlag = r.ReadUInt32();
            CntPause = r.ReadUInt32();
            CntVoice = r.ReadUInt32();
            CntTrig = r.ReadUInt32();
            PreTime = r.ReadUInt16();
            MemoMode = r.ReadUInt16();
            RecStartTime = r.ReadUInt32();
            TrigMode = r.ReadUInt16();
            TrigType = r.ReadUInt16();
            TrigLevel = r.ReadUInt16();
            TrigCh = r.ReadUInt16();
            StartTime = r.ReadUInt32();
            StopTime = r.ReadUInt32();
            IntervalTime = r.ReadUInt16();
            // A new array is allocated on every read, replacing any earlier records.
            ChInfo = new T_R_CH_INFO[DATA_COUNT];
            for (var i = 0; i < DATA_COUNT; i++)
            {
                var t = ChInfo[i] = new T_R_CH_INFO();
                t.ValuePerBit = r.ReadDouble();
                t.ValuePerVolt = r.ReadDouble();
                t.DBReference = r.ReadDouble();
                t.Unit = Encoding.ASCII.GetString(r.ReadBytes(8));
                t.Range = Encoding.ASCII.GetString(r.ReadBytes(8));
                t.InputType = r.ReadUInt16();
                t.Hpf = r.ReadUInt16();
                t.Lpf = r.ReadUInt16();
                t.Over = r.ReadUInt16();
                t.Sensor = r.ReadUInt16();
            }
            // Skipping the reserved bytes leaves the reader positioned after the whole body.
            r.ReadBytes(66); // 予約66Byte
        }

        /// <summary>
        /// Fields are written in exactly the ReadData order, and each string is passed with the
        /// width ReadData consumed (4 or 8 bytes). A null ChInfo, or one shorter than DATA_COUNT,
        /// makes the channel loop throw.
        /// </summary>
        protected override void WriteData(BinaryWriter w)
        {
            w.Write(WavFileChunkPicker.ToASCIIBytes(Maker, 4));
            w.Write(WavFileChunkPicker.ToASCIIBytes(ProductType, 8));
            w.Write(FileVersion);
            w.Write(WavFileChunkPicker.ToASCIIBytes(CpuVersion, 8));
            w.Write(WavFileChunkPicker.ToASCIIBytes(DspVersion, 8));
            w.Write(SerialNr);
            w.Write(Index);
            w.Write(EditFlag);
            w.Write(CntPause);
            w.Write(CntVoice);
            w.Write(CntTrig);
            w.Write(PreTime);
            w.Write(MemoMode);
            // The long is cast back to uint for the 4-byte field. In the default unchecked
            // context, a value outside the uint range keeps only its low 32 bits.
            w.Write((uint)RecStartTime);
            w.Write(TrigMode);
            w.Write(TrigType);
            w.Write(TrigLevel);
            w.Write(TrigCh);
            w.Write(StartTime);
            w.Write(StopTime);
            w.Write(IntervalTime);

            for (var i = 0; i < DATA_COUNT; i++)
            {
                var t = ChInfo[i];
                w.Write(t.ValuePerBit);
                w.Write(t.ValuePerVolt);
                w.Write(t.DBReference);
                w.Write(WavFileChunkPicker.ToASCIIBytes(t.Unit, 8));
                w.Write(WavFileChunkPicker.ToASCIIBytes(t.Range, 8));
                w.Write(t.InputType);
                w.Write(t.Hpf);
                w.Write(t.Lpf);
                w.Write(t.Over);
                w.Write(t.Sensor);
            }
            // Zero bytes fill the reserved area that ReadData skips.
            w.Write(new byte[66]);
        }

        /// <summary>
        /// クローンを作成します。
        /// </summary>
        public override object Clone()
        {
            return new DA40Chunk(this);
        }

        /// <summary>
        /// Holds one channel's calibration and input settings, as read from a 50-byte record.
        /// </summary>
        public class T_R_CH_INFO
        {
            /// <summary>
            /// 入力ひずみにかけるとPa（パスカル）になる値
            /// </summary>
            public double ValuePerBit { get; set; }
            /// <summary>
            /// 入力電圧にかけるとPa（パスカル）になる値
            /// </summary>
            public double ValuePerVolt { get; set; }
            /// <summary>
            /// 基準レベル
            /// </summary>
            public double DBReference { get; set; }

            /// <summary>
            /// 単位文字列
            /// </summary>
            public string Unit { get; set; }
            /// <summary>
            /// 範囲文字列
            /// </summary>
            public string Range { get; set; }

            public ushort InputType { get; set; }
            public ushort Hpf { get; set; }
            public ushort Lpf { get; set; }
            public ushort Over { get; set; }
            public ushort Sensor { get; set; }

            /// <summary>
            /// Unit and Range start as empty strings rather than null; the numeric fields default
            /// to zero.
            /// </summary>
            public T_R_CH_INFO()
            {
                Unit = string.Empty;
                Range = string.Empty;
            }

            /// <summary>
            /// Lists only ValuePerBit, ValuePerVolt, DBReference, Unit and InputType, one per line.
            /// Range, Hpf, Lpf, Over and Sensor are left out.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("ValuePerBit={0}", ValuePerBit);
                sb.AppendLine();
                sb.AppendFormat("ValuePerVolt={0}", ValuePerVolt);
                sb.AppendLine();
                sb.AppendFormat("DBReference={0}", DBReference);
                sb.AppendLine();
                sb.AppendFormat("Unit={0}", Unit);
                sb.AppendLine();
                sb.AppendFormat("InputType={0}", InputType);
                sb.AppendLine();

                return sb.ToString();
            }
        }

        public string Maker { get; set; }
        public string ProductType { get; set; }
        public uint FileVersion { get; set; }
        public string CpuVersion { get; set; }
        public string DspVersion { get; set; }
        public uint SerialNr { get; set; }
        public uint Index { get; set; }
        public uint EditFlag { get; set; }
        public uint CntPause { get; set; }
        public uint CntVoice { get; set; }
        public uint CntTrig { get; set; }
        public ushort PreTime { get; set; }
        public ushort MemoMode { get; set; }
        /// <summary>
        /// This property is a long, but it is read and written as a 32-bit uint.
        /// </summary>
        public long RecStartTime { get; set; }
        public ushort TrigMode { get; set; }
        public ushort TrigType { get; set; }
        public ushort TrigLevel { get; set; }
        public ushort TrigCh { get; set; }
        public uint StartTime { get; set; }
        public uint StopTime { get; set; }
        public ushort IntervalTime { get; set; }

        public T_R_CH_INFO[] ChInfo { get; set; }
    }
}
