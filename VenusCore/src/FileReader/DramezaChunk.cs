/*
 * Parses and rebuilds a fixed-layout binary chunk with the identifier "drameza". The chunk holds
 * recorder settings for four channels as fixed-width ASCII text, little-endian integers and
 * doubles, 460 bytes in all. ReadData and WriteData walk the same field sequence, so the two must
 * stay in step field for field, and inserting a field moves every later offset. Clone goes through
 * the protected copy constructor, which copies each property in turn. StartTime is kept internally
 * as its 15-character text and converted on access, while InputType and EnableChannel are
 * read-only views computed from the loaded fields.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// 拡張形式（rionチャンク）に対して処理を行うためのメソッドを提供する
    /// </summary>
    public class DramezaChunk : Chunk
    {
        /// <summary>
        /// "drameza" 拡張形式FOURCC4 "..." Rion拡張形式データ
        /// </summary>
        public const string CID = "drameza";

        public const int Modified = 70;

        /// <summary>
        /// 日付
        /// </summary>
        private string startTime;
     

        /// <summary>
        /// Modify型のコンストラクター
        /// </summary>
        /// <param name="id">拡張形式Id</param>
        /// <param name="size">チャンクサイズ</param>
        public DramezaChunk(string id, uint size) : base(id, size)
        {
        }

        /// <summary>
        /// 拡張チャンクオブジェクトをもとに生成する
        /// </summary>
        /// <param name="chunk">拡張チャンクデータ</param>
        protected DramezaChunk(DramezaChunk chunk) : base(chunk)
        {
            // Every property is copied one by one, so a property added to the class must also be
            // added here or clones will silently lose it. Dummy is an array, so assigning it makes
            // the clone share the same byte array as the source rather than hold its own copy.
            BaseFreq = chunk.BaseFreq;
            Ch1CCLD = chunk.Ch1CCLD;
            Ch1dBReference = chunk.Ch1dBReference;
            Ch1HighPassFilter = chunk.Ch1HighPassFilter;
            Ch1InputRange = chunk.Ch1InputRange;
            Ch1LowPassFilter = chunk.Ch1LowPassFilter;
            Ch1Memo = chunk.Ch1Memo;
            Ch1OverloadInfo = chunk.Ch1OverloadInfo;
            Ch1Unit = chunk.Ch1Unit;
            Ch1ValuePerBit = chunk.Ch1ValuePerBit;
            Ch1ValuePerVolt = chunk.Ch1ValuePerVolt;
            Ch2CCLD = chunk.Ch2CCLD;
            Ch2dBReference = chunk.Ch2dBReference;
            Ch2HighPassFilter = chunk.Ch2HighPassFilter;
            Ch2InputRange = chunk.Ch2InputRange;
            Ch2LowPassFilter = chunk.Ch2LowPassFilter;
            Ch2Memo = chunk.Ch2Memo;
            Ch2OverloadInfo = chunk.Ch2OverloadInfo;
            Ch2Unit = chunk.Ch2Unit;
            Ch2ValuePerBit = chunk.Ch2ValuePerBit;
            Ch2ValuePerVolt = chunk.Ch2ValuePerVolt;
            Ch3CCLD = chunk.Ch3CCLD;
            Ch3dBReference = chunk.Ch3dBReference;
            Ch3HighPassFilter = chunk.Ch3HighPassFilter;
            Ch3InputRange = chunk.Ch3InputRange;
            Ch3LowPassFilter = chunk.Ch3LowPassFilter;
            Ch3Memo = chunk.Ch3Memo;
            Ch3OverloadInfo = chunk.Ch3OverloadInfo;
            Ch3Unit = chunk.Ch3Unit;
            Ch3ValuePerBit = chunk.Ch3ValuePerBit;
            Ch3ValuePerVolt = chunk.Ch3ValuePerVolt;
            Ch4CCLD = chunk.Ch4CCLD;
            Ch4dBReference = chunk.Ch4dBReference;
            Ch4HighPassFilter = chunk.Ch4HighPassFilter;
            Ch4InputRange = chunk.Ch4InputRange;
            Ch4LowPassFilter = chunk.Ch4LowPassFilter;
            Ch4Memo = chunk.Ch4Memo;
            Ch4OverloadInfo = chunk.Ch4OverloadInfo;
            Ch4Unit = chunk.Ch4Unit;
            Ch4ValuePerBit = chunk.Ch4ValuePerBit;
            Ch4ValuePerVolt = chunk.Ch4ValuePerVolt;
            CpuVersion = chunk.CpuVersion;
            DspVersion = chunk.DspVersion;
            Dummy = chunk.Dummy;
            Duration = chunk.Duration;
            FileVersion = chunk.FileVersion;
            ID = chunk.ID;
            InputCoupling = chunk.InputCoupling;
            Maker = chunk.Maker;
            Pause = chunk.Pause;
            PreTrigger = chunk.PreTrigger;
            ProductType = chunk.ProductType;
            RepeatTriggerNum = chunk.RepeatTriggerNum;
            SerialNr = chunk.SerialNr;
            // StartTime is copied through its property, not through the backing text, so the
            // source's text is parsed and reformatted on the way. Text that fails to parse reaches
            // the clone as the formatted default date, "00010101 000000".
            StartTime = chunk.StartTime;
            TriggerChannel = chunk.TriggerChannel;
            TriggerLevel = chunk.TriggerLevel;
            TriggerMode = chunk.TriggerMode;
            TriggerSlope = chunk.TriggerSlope;
            TriggerTime = chunk.TriggerTime;
            TriggerType = chunk.TriggerType;
            Underflow = chunk.Underflow;
            Voice = chunk.Voice;
            VoiceMemo = chunk.VoiceMemo;
        }

        ///<inheritdoc />
        protected override void ReadData(BinaryReader r)
        {
            // Offsets in these comments are counted from where this method starts reading. Bytes
            // 0–35 hold a 4-byte maker text, an 8-byte product type, two 32-bit unsigned values
            // and two 8-byte version texts. Text is decoded as ASCII without trimming, so any
            // trailing padding bytes stay in the strings; EnableChannel matches ProductType by
            // prefix, so padding does not affect it.
            Maker = Encoding.ASCII.GetString(r.ReadBytes(4));
            ProductType = Encoding.ASCII.GetString(r.ReadBytes(8));
            // ReadUInt32 and ReadDouble throw EndOfStreamException when the data ends early,
            // whereas ReadBytes just returns fewer bytes than asked for.
            ID = r.ReadUInt32();
            FileVersion = r.ReadUInt32();
            CpuVersion = Encoding.ASCII.GetString(r.ReadBytes(8));
            DspVersion = Encoding.ASCII.GetString(r.ReadBytes(8));
            // Bytes 36–99 hold per-channel doubles: first the four ValuePerBit values in channel
            // order, then the four ValuePerVolt values, all read little-endian by BinaryReader.
            Ch1ValuePerBit = r.ReadDouble();
            Ch2ValuePerBit = r.ReadDouble();
            Ch3ValuePerBit = r.ReadDouble();
            Ch4ValuePerBit = r.ReadDouble();
            Ch1ValuePerVolt = r.ReadDouble();
            Ch2ValuePerVolt = r.ReadDouble();
            Ch3ValuePerVolt = r.ReadDouble();
            Ch4ValuePerVolt = r.ReadDouble();
            // Bytes 100–163 hold four 8-byte unit texts followed by four 8-byte input-range texts,
            // again in the order channel 1 to 4.
            Ch1Unit = Encoding.ASCII.GetString(r.ReadBytes(8));
            Ch2Unit = Encoding.ASCII.GetString(r.ReadBytes(8));
            Ch3Unit = Encoding.ASCII.GetString(r.ReadBytes(8));
            Ch4Unit = Encoding.ASCII.GetString(r.ReadBytes(8));
            Ch1InputRange = Encoding.ASCII.GetString(r.ReadBytes(8));
            Ch2InputRange = Encoding.ASCII.GetString(r.ReadBytes(8));
            Ch3InputRange = Encoding.ASCII.GetString(r.ReadBytes(8));
            Ch4InputRange = Encoding.ASCII.GetString(r.ReadBytes(8));
            // Bytes 164–195 hold four 32-bit low-pass values followed by four 32-bit high-pass
            // values.
            Ch1LowPassFilter = r.ReadUInt32();
            Ch2LowPassFilter = r.ReadUInt32();
            Ch3LowPassFilter = r.ReadUInt32();
            Ch4LowPassFilter = r.ReadUInt32();
            Ch1HighPassFilter = r.ReadUInt32();
            Ch2HighPassFilter = r.ReadUInt32();
            Ch3HighPassFilter = r.ReadUInt32();
            Ch4HighPassFilter = r.ReadUInt32();
            // Bytes 196–227 hold four 32-bit trigger settings, then the 8-byte TriggerLevel double
            // at offset 212, then PreTrigger and TriggerTime.
            TriggerType = r.ReadUInt32();
            TriggerMode = r.ReadUInt32();
            TriggerSlope = r.ReadUInt32();
            TriggerChannel = r.ReadUInt32();
            TriggerLevel = r.ReadDouble();
            PreTrigger = r.ReadUInt32();
            TriggerTime = r.ReadUInt32();
            // The start time occupies 16 bytes at offset 228, but only the first 15 characters are
            // kept. The "yyyyMMdd HHmmss" pattern used by StartTime is exactly 15 characters long,
            // and a 16th character would make the exact parse fail.
            startTime = Encoding.ASCII.GetString(r.ReadBytes(16));
            startTime = startTime.Substring(0, 15);
            // Bytes 244–251 hold one 16-bit overload word per channel.
            Ch1OverloadInfo = r.ReadUInt16();
            Ch2OverloadInfo = r.ReadUInt16();
            Ch3OverloadInfo = r.ReadUInt16();
            Ch4OverloadInfo = r.ReadUInt16();
            // Bytes 252–379 hold four 32-byte memo texts.
            Ch1Memo = Encoding.ASCII.GetString(r.ReadBytes(32));
            Ch2Memo = Encoding.ASCII.GetString(r.ReadBytes(32));
            Ch3Memo = Encoding.ASCII.GetString(r.ReadBytes(32));
            Ch4Memo = Encoding.ASCII.GetString(r.ReadBytes(32));
            // Bytes 380–395 hold Pause and Duration as 32-bit values, then one 16-bit CCLD word
            // per channel.
            Pause = r.ReadUInt32();
            Duration = r.ReadUInt32();
            Ch1CCLD = r.ReadUInt16();
            Ch2CCLD = r.ReadUInt16();
            Ch3CCLD = r.ReadUInt16();
            Ch4CCLD = r.ReadUInt16();
            // Bytes 396–427 hold the four per-channel dB reference doubles.
            Ch1dBReference = r.ReadDouble();
            Ch2dBReference = r.ReadDouble();
            Ch3dBReference = r.ReadDouble();
            Ch4dBReference = r.ReadDouble();
            // Bytes 428–447 mix widths: a 16-bit VoiceMemo, 32-bit InputCoupling and SerialNr,
            // 16-bit RepeatTriggerNum and Voice, a 32-bit Underflow and a 16-bit BaseFreq. Each
            // read must keep its width, or every later field shifts.
            VoiceMemo = r.ReadUInt16();
            InputCoupling = r.ReadUInt32();
            SerialNr = r.ReadUInt32();
            RepeatTriggerNum = r.ReadUInt16();
            Voice = r.ReadUInt16();
            Underflow = r.ReadUInt32();
            BaseFreq = r.ReadUInt16();
            // The last 12 bytes (448–459) are kept as read in Dummy, bringing the total to 460
            // bytes.
            Dummy = r.ReadBytes(12);
        }

        ///<inheritdoc />
        protected override void WriteData(BinaryWriter bw)
        {
            // Fields are written in exactly the order and widths that ReadData reads them. Text
            // goes through WavFileChunkPicker.ToASCIIBytes with the field's byte width: 4 or 8
            // here, 16 for the start time and 32 for the memos.
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Maker, 4));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(ProductType, 8));
            bw.Write(ID);
            bw.Write(FileVersion);
            bw.Write(WavFileChunkPicker.ToASCIIBytes(CpuVersion, 8));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(DspVersion, 8));
            // Numbers go through BinaryWriter's overload for their declared type, so a property's
            // C# type (uint, ushort or double) fixes its width in the file. Changing a property's
            // type changes the layout.
            bw.Write(Ch1ValuePerBit);
            bw.Write(Ch2ValuePerBit);
            bw.Write(Ch3ValuePerBit);
            bw.Write(Ch4ValuePerBit);
            bw.Write(Ch1ValuePerVolt);
            bw.Write(Ch2ValuePerVolt);
            bw.Write(Ch3ValuePerVolt);
            bw.Write(Ch4ValuePerVolt);
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch1Unit, 8));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch2Unit, 8));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch3Unit, 8));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch4Unit, 8));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch1InputRange, 8));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch2InputRange, 8));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch3InputRange, 8));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch4InputRange, 8));
            bw.Write(Ch1LowPassFilter);
            bw.Write(Ch2LowPassFilter);
            bw.Write(Ch3LowPassFilter);
            bw.Write(Ch4LowPassFilter);
            bw.Write(Ch1HighPassFilter);
            bw.Write(Ch2HighPassFilter);
            bw.Write(Ch3HighPassFilter);
            bw.Write(Ch4HighPassFilter);
            bw.Write(TriggerType);
            bw.Write(TriggerMode);
            bw.Write(TriggerSlope);
            bw.Write(TriggerChannel);
            bw.Write(TriggerLevel);
            bw.Write(PreTrigger);
            bw.Write(TriggerTime);
            // The backing text is written, not the StartTime property, so whatever was read in, or
            // last set through StartTime, goes out as a 16-byte field.
            bw.Write(WavFileChunkPicker.ToASCIIBytes(startTime, 16));
            bw.Write(Ch1OverloadInfo);
            bw.Write(Ch2OverloadInfo);
            bw.Write(Ch3OverloadInfo);
            bw.Write(Ch4OverloadInfo);
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch1Memo, 32));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch2Memo, 32));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch3Memo, 32));
            bw.Write(WavFileChunkPicker.ToASCIIBytes(Ch4Memo, 32));
            bw.Write(Pause);
            bw.Write(Duration);
            bw.Write(Ch1CCLD);
            bw.Write(Ch2CCLD);
            bw.Write(Ch3CCLD);
            bw.Write(Ch4CCLD);
            bw.Write(Ch1dBReference);
            bw.Write(Ch2dBReference);
            bw.Write(Ch3dBReference);
            bw.Write(Ch4dBReference);
            bw.Write(VoiceMemo);
            bw.Write(InputCoupling);
            bw.Write(SerialNr);
            bw.Write(RepeatTriggerNum);
            bw.Write(Voice);
            bw.Write(Underflow);
            bw.Write(BaseFreq);
            // The trailing 12 bytes are always written as zeros. Whatever Dummy holds, whether
            // read from a file or set by a caller, is not written back.
            bw.Write(new byte[12]);
        }

        ///<inheritdoc />
        public override object Clone()
        {
            // The new instance is built by the copy constructor; see there for what it shares with
            // the original.
            return new DramezaChunk(this);
        }

        ///<inheritdoc />
        public override string ToString()
        {
            // Builds a summary with one "Name=value" line per entry: ValuePerBit, ValuePerVolt,
            // Unit and dBReference for each channel, in that order, with all other fields left
            // out. AppendFormat without a provider formats numbers in the current culture.
            var sb = new StringBuilder();
            sb.AppendFormat("Ch1ValuePerBit={0}", Ch1ValuePerBit);
            sb.AppendLine();
            sb.AppendFormat("Ch2ValuePerBit={0}", Ch2ValuePerBit);
            sb.AppendLine();
            sb.AppendFormat("Ch3ValuePerBit={0}", Ch3ValuePerBit);
            sb.AppendLine();
            sb.AppendFormat("Ch4ValuePerBit={0}", Ch4ValuePerBit);
            sb.AppendLine();
            sb.AppendFormat("Ch1ValuePerVolt={0}", Ch1ValuePerVolt);
            sb.AppendLine();
            sb.AppendFormat("Ch2ValuePerVolt={0}", Ch2ValuePerVolt);
            sb.AppendLine();
            sb.AppendFormat("Ch3ValuePerVolt={0}", Ch3ValuePerVolt);
            sb.AppendLine();
            sb.AppendFormat("Ch4ValuePerVolt={0}", Ch4ValuePerVolt);
            sb.AppendLine();
            sb.AppendFormat("Ch1Unit={0}", Ch1Unit);
            sb.AppendLine();
            sb.AppendFormat("Ch2Unit={0}", Ch2Unit);
            sb.AppendLine();
            sb.AppendFormat("Ch3Unit={0}", Ch3Unit);
            sb.AppendLine();
            sb.AppendFormat("Ch4Unit={0}", Ch4Unit);
            sb.AppendLine();
            sb.AppendFormat("Ch1dBReference={0}", Ch1dBReference);
            sb.AppendLine();
            sb.AppendFormat("Ch2dBReference={0}", Ch2dBReference);
            sb.AppendLine();
            sb.AppendFormat("Ch3dBReference={0}", Ch3dBReference);
            sb.AppendLine();
            sb.AppendFormat("Ch4dBReference={0}", Ch4dBReference);
            sb.AppendLine();
            return sb.ToString();
        }



        #region プロパティ

        /// <summary>
        /// Makerを取得・設定する
        /// </summary>
        public string Maker { get; set; }

        /// <summary>
        ///  ProductTypeを取得・設定する
        /// </summary>
        public string ProductType { get; set; }

        /// <summary>
        ///  IDを取得・設定する
        /// </summary>
        public uint ID { get; set; }

        /// <summary>
        ///  FileVersionを取得・設定する
        /// </summary>
        public uint FileVersion { get; set; }

        /// <summary>
        ///  CpuVersionを取得・設定する
        /// </summary>
        public string CpuVersion { get; set; }

        /// <summary>
        ///  DspVersionを取得・設定する
        /// </summary>
        public string DspVersion { get; set; }

        /// <summary>
        ///  Ch1ValuePerBitを取得・設定する
        /// </summary>
        public double Ch1ValuePerBit { get; set; }

        /// <summary>
        ///  Ch2ValuePerBitを取得・設定する
        /// </summary>
        public double Ch2ValuePerBit { get; set; }

        /// <summary>
        ///  Ch3ValuePerBitを取得・設定する
        /// </summary>
        public double Ch3ValuePerBit { get; set; }

        /// <summary>
        ///  Ch4ValuePerBitを取得・設定する
        /// </summary>
        public double Ch4ValuePerBit { get; set; }

        /// <summary>
        ///  Ch1ValuePerVoltを取得・設定する
        /// </summary>
        public double Ch1ValuePerVolt { get; set; }

        /// <summary>
        ///  Ch2ValuePerVoltを取得・設定する
        /// </summary>
        public double Ch2ValuePerVolt { get; set; }

        /// <summary>
        ///  Ch3ValuePerVoltを取得・設定する
        /// </summary>
        public double Ch3ValuePerVolt { get; set; }

        /// <summary>
        ///  Ch4ValuePerVoltを取得・設定する
        /// </summary>
        public double Ch4ValuePerVolt { get; set; }

        /// <summary>
        ///  Ch1Unitを取得・設定する
        /// </summary>
        public string Ch1Unit { get; set; }

        /// <summary>
        ///  Ch2Unitを取得・設定する
        /// </summary>
        public string Ch2Unit { get; set; }

        /// <summary>
        ///  Ch3Unitを取得・設定する
        /// </summary>
        public string Ch3Unit { get; set; }

        /// <summary>
        ///  Ch4Unitを取得・設定する
        /// </summary>
        public string Ch4Unit { get; set; }

        /// <summary>
        ///  Ch1InputRangeを取得・設定する
        /// </summary>
        public string Ch1InputRange { get; set; }

        /// <summary>
        ///  Ch2InputRangeを取得・設定する
        /// </summary>
        public string Ch2InputRange { get; set; }

        /// <summary>
        ///  Ch3InputRangeを取得・設定する
        /// </summary>
        public string Ch3InputRange { get; set; }

        /// <summary>
        ///  Ch4InputRangeを取得・設定する
        /// </summary>
        public string Ch4InputRange { get; set; }

        /// <summary>
        ///  Ch1LowPassFilterを取得・設定する
        /// </summary>
        public uint Ch1LowPassFilter { get; set; }

        /// <summary>
        ///  Ch2LowPassFilterを取得・設定する
        /// </summary>
        public uint Ch2LowPassFilter { get; set; }

        /// <summary>
        ///  Ch3LowPassFilterを取得・設定する
        /// </summary>
        public uint Ch3LowPassFilter { get; set; }

        /// <summary>
        ///  Ch4LowPassFilterを取得・設定する
        /// </summary>
        public uint Ch4LowPassFilter { get; set; }

        /// <summary>
        ///  Ch1HighPassFilterを取得・設定する
        /// </summary>
        public uint Ch1HighPassFilter { get; set; }

        /// <summary>
        ///  Ch2HighPassFilterを取得・設定する
        /// </summary>
        public uint Ch2HighPassFilter { get; set; }

        /// <summary>
        ///  Ch3HighPassFilterを取得・設定する
        /// </summary>
        public uint Ch3HighPassFilter { get; set; }

        /// <summary>
        ///  Ch4HighPassFilterを取得・設定する
        /// </summary>
        public uint Ch4HighPassFilter { get; set; }

        /// <summary>
        ///  TriggerTypeを取得・設定する
        /// </summary>
        public uint TriggerType { get; set; }

        /// <summary>
        ///  TriggerModeを取得・設定する
        /// </summary>
        public uint TriggerMode { get; set; }

        /// <summary>
        ///  TriggerSlopeを取得・設定する
        /// </summary>
        public uint TriggerSlope { get; set; }

        /// <summary>
        ///  TriggerChannelを取得・設定する
        /// </summary>
        public uint TriggerChannel { get; set; }

        /// <summary>
        ///  TriggerLevelを取得・設定する
        /// </summary>
        public double TriggerLevel { get; set; }

        /// <summary>
        ///  PreTriggerを取得・設定する
        /// </summary>
        public uint PreTrigger { get; set; }

        /// <summary>
        ///  TriggerTimeを取得・設定する
        /// </summary>
        public uint TriggerTime { get; set; }

        /// <summary>
        /// 測定開始日時を取得・設定する
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                DateTime time = new DateTime();
                // The stored text is parsed with the exact pattern and the invariant culture. When
                // parsing fails, or when startTime is still null because nothing was read or set,
                // TryParseExact leaves time at DateTime.MinValue, so callers get that value
                // instead of an exception.
                DateTime.TryParseExact(startTime, "yyyyMMdd HHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out time);
                return time;
            }
            set
            {
                // The value is stored as invariant "yyyyMMdd HHmmss" text, which drops fractional
                // seconds and the DateTime kind. Reading StartTime back therefore gives the value
                // truncated to whole seconds.
                startTime = value.ToString("yyyyMMdd HHmmss", System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        ///  Ch1OverloadInfoを取得・設定する
        /// </summary>
        public ushort Ch1OverloadInfo { get; set; }

        /// <summary>
        ///  Ch2OverloadInfoを取得・設定する
        /// </summary>
        public ushort Ch2OverloadInfo { get; set; }

        /// <summary>
        ///  Ch3OverloadInfoを取得・設定する
        /// </summary>
        public ushort Ch3OverloadInfo { get; set; }

        /// <summary>
        ///  Ch4OverloadInfoを取得・設定する
        /// </summary>
        public ushort Ch4OverloadInfo { get; set; }

        /// <summary>
        ///  Ch1Memoを取得・設定する
        /// </summary>
        public string Ch1Memo { get; set; }

        /// <summary>
        ///  Ch2Memoを取得・設定する
        /// </summary>
        public string Ch2Memo { get; set; }

        /// <summary>
        ///  Ch3Memoを取得・設定する
        /// </summary>
        public string Ch3Memo { get; set; }

        /// <summary>
        ///  Ch4Memoを取得・設定する
        /// </summary>
        public string Ch4Memo { get; set; }

        /// <summary>
        /// Pauseを取得・設定する
        /// </summary>
        public uint Pause { get; set; }

        /// <summary>
        ///  Durationを取得・設定する
        /// </summary>
        public uint Duration { get; set; }

        /// <summary>
        ///  Ch1CCLDを取得・設定する
        /// </summary>
        public ushort Ch1CCLD { get; set; }
        /// <summary>
        ///  Ch2CCLDを取得・設定する
        /// </summary>
        public ushort Ch2CCLD { get; set; }

        /// <summary>
        ///  Ch3CCLDを取得・設定する
        /// </summary>
        public ushort Ch3CCLD { get; set; }

        /// <summary>
        ///  Ch4CCLDを取得・設定する
        /// </summary>
        public ushort Ch4CCLD { get; set; }

        /// <summary>
        ///  Ch1dBReferenceを取得・設定する
        /// </summary>
        public double Ch1dBReference { get; set; }

        /// <summary>
        ///  Ch2dBReferenceを取得・設定する
        /// </summary>
        public double Ch2dBReference { get; set; }

        /// <summary>
        ///  Ch3dBReferenceを取得・設定する
        /// </summary>
        public double Ch3dBReference { get; set; }

        /// <summary>
        ///  Ch4dBReferenceを取得・設定する
        /// </summary>
        public double Ch4dBReference { get; set; }

        /// <summary>
        ///  VoiceMemoを取得・設定する
        /// </summary>
        public ushort VoiceMemo { get; set; }

        /// <summary>
        ///  InputCouplingを取得・設定する
        /// </summary>
        public uint InputCoupling { get; set; }

        /// <summary>
        ///  SerialNrを取得・設定する
        /// </summary>
        public uint SerialNr { get; set; }
        /// <summary>
        ///  RepeatTriggerNumを取得・設定する
        /// </summary>
        public ushort RepeatTriggerNum { get; set; }

        /// <summary>
        ///  Voiceを取得・設定する
        /// </summary>
        public ushort Voice { get; set; }

        /// <summary>
        ///  Underflowを取得・設定する
        /// </summary>
        public uint Underflow { get; set; }

        /// <summary>
        ///  BaseFreqを取得・設定する
        /// </summary>
        public ushort BaseFreq { get; set; }

        /// <summary>
        ///  Dummyを取得・設定する
        /// </summary>
        public byte[] Dummy { get; set; }

        /// <summary>
        /// 入力タイプを取得する
        /// </summary>
        public int[] InputType
        {
            get
            {
                // One specific InputCoupling value is treated as "nothing set" and yields four
                // zeros, so every channel reads as input type 0.
                if (InputCoupling == 538976288)
                {
                    return new int[4];
                }
                else
                {
                    // Otherwise each channel's type is one 4-bit nibble, with channel 1 in the
                    // lowest bits. For example, InputCoupling 0x4321 gives {1, 2, 3, 4} and 0x10
                    // gives {0, 1, 0, 0}. Bits above the lowest 16 are ignored.
                    return new int[4] { (int)InputCoupling & 0x0000000F, (int)(InputCoupling >> 4) & 0x0000000F, (int)(InputCoupling >> 8) & 0x0000000F, (int)(InputCoupling >> 12) & 0x0000000F };
                }
            }
        }

        /// <summary>
        /// チャンネルが有効かどうかを表すフラグの配列を取得する
        /// </summary>
        public bool[] EnableChannel
        {
            get
            {
                // The product type is matched by prefix, ignoring case. For the first prefix a
                // channel counts as enabled when its InputType nibble is non-zero, so the sentinel
                // InputCoupling value disables all four channels.
                if (ProductType.StartsWith("DA-20", StringComparison.OrdinalIgnoreCase))
                {
                    return InputType.Select(a => a != 0).ToArray();
                }
                else if (ProductType.StartsWith("SA-78WR", StringComparison.OrdinalIgnoreCase))
                {
                    // For the second prefix a channel counts as enabled when its ValuePerBit
                    // factor is non-zero.
                    var t = new double[] { Ch1ValuePerBit, Ch2ValuePerBit, Ch3ValuePerBit, Ch4ValuePerBit };
                    return t.Select(a => a != 0).ToArray();
                }
                else
                {
                    // Any other product type, including an empty string, reports only channel 1 as
                    // enabled.
                    return new bool[] { true, false, false, false };
                }
            }
        }


        #endregion


    }

}
