/*
 * Reads and writes a CSET chunk: a header of unit, trigger and measurement settings, then one
 * record per channel held as CSETData. ReadData fills the properties in file order and sizes the
 * channel array from UnitEquippedChannels. WriteData writes the same fields back in the same order
 * and first stores in DataPosition where the data begins. AfterWrite must run after WriteData,
 * because it seeks back from DataPosition to patch the size and the two time fields. Clone goes
 * through the protected copy constructor, which copies every field ReadData fills, plus
 * FileVersion.
 */
using System.Linq;
using System.Text;

namespace VenusCore.Gears.FileReader
{
    /// <summary>CSETチャンクを示します。</summary>
    public class CSETChunk : Chunk
    {
        /// <summary>このチャンクのチャンク ID を示します。</summary>
        public const string CID = "CSET";

        /// <summary>
        /// CSETChunk の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="id">このチャンクのチャンク ID。</param>
        /// <param name="size">このチャンクのデータ長。</param>
        public CSETChunk(string id, uint size)
            : base(id, size)
        {
            // Every numeric field starts at an extreme of its type: -32768 is short.MinValue,
            // 0xFFFF is ushort.MaxValue, and the rest use int.MinValue or long.MinValue. This
            // keeps a value that was never read or set apart from a real zero. The strings, ChData
            // and Reserved start null, so ReadData or the setters must fill them before WriteData
            // or Clone.
            this.FileVersion = 0xFFFF;

            this.RepeatSerialNumber = 0xFFFF;
            this.FileSerialNumber = 0xFFFF;
            this.StartTime = long.MinValue;
            this.TotalRecordTime = long.MinValue;
            this.UnitEquippedChannels = -32768;
            this.TotalEnabledChannels = -32768;
            this.EditFlag = 0xFFFF;
            this.UnitID = -32768;
            this.UnitCPUVersion = int.MinValue;
            this.UnitDSPVersion = int.MinValue;
            this.UnitCPLDVersion = int.MinValue;
            this.UnitSubMiconVersion = int.MinValue;
            this.TriggerSource = -32768;
            this.TriggerMode = -32768;
            this.TriggerLinkMode = -32768;
            this.TriggerRepeatCount = 0xFFFF;
            this.TriggerChannel = -32768;
            this.TriggerLevelwave = int.MinValue;
            this.TriggerLevelLp = -32768;
            this.TriggerLevelTacho = int.MinValue;
            this.TriggerSlope = -32768;
            this.TriggerStartDateTime = long.MinValue;
            this.TriggerStopDateTime = long.MinValue;
            this.TriggerInterval = int.MinValue;
            this.MeasureFrequencyBand = -32768;
            this.MeasureFrequencyRatio = -32768;
            this.TachoCodecMode = -32768;
            this.SynchronousMode = -32768;
        }
        /// <summary>
        /// CSETChunk の新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="chunk">複製元のチャンク。</param>
        protected CSETChunk(CSETChunk chunk)
            :base(chunk)
        {
            // Each channel record is rebuilt as a new CSETData, so edits to the clone's channels
            // leave the source's records alone. The per-channel Reserved array, though, is the
            // same array object as in the source, unlike the chunk-level Reserved, which is cloned
            // below.
            this.ChData = chunk.ChData.Select(x => new CSETData
            {
                ChxCCLD = x.ChxCCLD,
                ChxCoupling = x.ChxCoupling,
                ChxDiscontinuous = x.ChxDiscontinuous,
                ChxEnabled = x.ChxEnabled,
                ChxHPFCutoffFrequency = x.ChxHPFCutoffFrequency,
                ChxInputRange = x.ChxInputRange,
                ChxInversion = x.ChxInversion,
                ChxLPFCutoffFrequency = x.ChxLPFCutoffFrequency,
                ChxMeasureEnabled = x.ChxMeasureEnabled,
                ChxMeasurementUnit = x.ChxMeasurementUnit,
                ChxName = x.ChxName,
                ChxNumber = x.ChxNumber,
                ChxOverload = x.ChxOverload,
                ChxSensorType = x.ChxSensorType,
                ChxValueperBit = x.ChxValueperBit,
                ChxValuePerBitOffset = x.ChxValuePerBitOffset,
                ChxValuePerVolt = x.ChxValuePerVolt,
                ChxZerodBReference = x.ChxZerodBReference,
                Reserved = x.Reserved
            }).ToArray();
            // DataPosition is not copied, so a clone must go through WriteData before AfterWrite
            // can find its data.
            this.EditFlag = chunk.EditFlag;
            this.FileSerialNumber = chunk.FileSerialNumber;
            this.FileVersion = chunk.FileVersion;
            this.MeasureFrequencyBand = chunk.MeasureFrequencyBand;
            this.MeasureFrequencyRatio = chunk.MeasureFrequencyRatio;
            this.ProductType = chunk.ProductType;
            this.RepeatSerialNumber = chunk.RepeatSerialNumber;
            // The copy gets its own Reserved array, so writing into one array does not change the
            // other.
            this.Reserved = (byte[])chunk.Reserved.Clone();
            this.StartTime = chunk.StartTime;
            this.SynchronousMode = chunk.SynchronousMode;
            this.TachoCodecMode = chunk.TachoCodecMode;
            this.TotalEnabledChannels = chunk.TotalEnabledChannels;
            this.TotalRecordTime = chunk.TotalRecordTime;
            this.TriggerChannel = chunk.TriggerChannel;
            this.TriggerInterval = chunk.TriggerInterval;
            this.TriggerLevelLp = chunk.TriggerLevelLp;
            this.TriggerLevelTacho = chunk.TriggerLevelTacho;
            this.TriggerLevelwave = chunk.TriggerLevelwave;
            this.TriggerLinkMode = chunk.TriggerLinkMode;
            this.TriggerMode = chunk.TriggerMode;
            this.TriggerRepeatCount = chunk.TriggerRepeatCount;
            this.TriggerSlope = chunk.TriggerSlope;
            this.TriggerSource = chunk.TriggerSource;
            this.TriggerStartDateTime = chunk.TriggerStartDateTime;
            this.TriggerStopDateTime = chunk.TriggerStopDateTime;
            this.UnitCPLDVersion = chunk.UnitCPLDVersion;
            this.UnitCPUVersion = chunk.UnitCPUVersion;
            this.UnitDSPVersion = chunk.UnitDSPVersion;
            this.UnitEquippedChannels = chunk.UnitEquippedChannels;
            this.UnitID = chunk.UnitID;
            this.UnitName = chunk.UnitName;
            this.UnitSerialNumber = chunk.UnitSerialNumber;
            this.UnitSubMiconVersion = chunk.UnitSubMiconVersion;
            this.UnitType = chunk.UnitType;
        }
        /// <summary>
        /// バイナリ リーダーから、このオブジェクトを読み込む メソッドの実装を行います。
        /// </summary>
        /// <param name="r">読み込み用のバイナリ リーダー。</param>
        protected override void ReadData(System.IO.BinaryReader r)
        {
            // Fields are read strictly in file order. All 12 bytes are decoded, so padding bytes
            // stay in ProductType, and Encoding.ASCII turns bytes above 127 into '?'.
            this.ProductType = Encoding.ASCII.GetString(r.ReadBytes(12));//	製品の型番				CHAR
            this.RepeatSerialNumber = r.ReadUInt16();//	編集回数				UINT16
            this.FileSerialNumber = r.ReadUInt16();//	通しファイル番号	UINT16
            // StartTime sits at byte offset 16 of the data (12 + 2 + 2) and TotalRecordTime at
            // offset 24; AfterWrite depends on these offsets.
            this.StartTime = r.ReadInt64();//	どきゅめんと開始記録日付	INT64
            this.TotalRecordTime = r.ReadInt64();//	ファイル記録時間		INT64
            // UnitEquippedChannels is a signed 16-bit count that later sizes the channel array, so
            // it has to be read before the channel loop.
            this.UnitEquippedChannels = r.ReadInt16();//	実装チャンネル数		INT16
            this.TotalEnabledChannels = r.ReadInt16();//	ファイル記録チャンネル数		INT16
            this.EditFlag = r.ReadUInt16();//	波形編集情報		UINT16
            this.UnitID = r.ReadInt16();//	装置ID					INT16
            this.UnitName = System.Text.Encoding.ASCII.GetString(r.ReadBytes(40));//	製品名		CHAR
            this.UnitType = System.Text.Encoding.ASCII.GetString(r.ReadBytes(8));//	型式		CHAR
            this.UnitSerialNumber = System.Text.Encoding.ASCII.GetString(r.ReadBytes(16));//	製造番号	CHAR
            this.UnitCPUVersion = r.ReadInt32();//	CPU ROMのバージョン		INT32
            this.UnitDSPVersion = r.ReadInt32();//	DSP ROMのバージョン		INT32
            this.UnitCPLDVersion = r.ReadInt32();//	CPLDのバージョン			INT32
            this.UnitSubMiconVersion = r.ReadInt32();//	SubMiconのバージョン		INT32
            // TriggerMode comes before TriggerSource in the file, even though the properties
            // declare them the other way round; WriteData keeps this same order.
            this.TriggerMode = r.ReadInt16();//	トリガモード								INT16
            this.TriggerSource = r.ReadInt16();//	トリガ動作								INT16
            this.TriggerChannel = r.ReadInt16();//	トリガチャンネル			INT16
            this.TriggerLevelwave = r.ReadInt32();//	トリガレベル波形データ		INT32
            this.TriggerLevelLp = r.ReadInt16();//	トリガレベル　レーザーポインタ	INT16
            this.TriggerLevelTacho = r.ReadInt32();//	トリガレベル　回転数			INT32
            this.TriggerSlope = r.ReadInt16();//	トリガスロープ								INT16
            this.TriggerStartDateTime = r.ReadInt64();//	開始トリガ実行日時		INT64
            this.TriggerStopDateTime = r.ReadInt64();//	終了トリガ実行日時		INT64
            this.TriggerInterval = r.ReadInt32();//	ファイル記録間隔			INT32
            this.MeasureFrequencyBand = r.ReadInt16();//	測定対象帯域					INT16
            this.MeasureFrequencyRatio = r.ReadInt16();//	オクターブ分析分割数	INT16
            this.TachoCodecMode = r.ReadInt16();//	回転数CODEC対応モード		INT16
            this.SynchronousMode = r.ReadInt16();//	各チャンネルの同期モード	INT16
            // The 22 reserved bytes close a header of 188 bytes in all, and the channel records
            // follow directly after it.
            this.Reserved = r.ReadBytes(22);

            // The number of records comes from UnitEquippedChannels, not TotalEnabledChannels, so
            // every equipped channel has a record whether it is enabled or not. With 4 equipped
            // channels the block is 4 × 114 = 456 bytes.
            this.ChData = new CSETData[this.UnitEquippedChannels];
            for (int i = 0; i < this.ChData.Length; i++)
            {
                this.ChData[i] = new CSETData();
                // Channel names and units are decoded as UTF-8 rather than ASCII. All 40 bytes are
                // decoded, so trailing zero bytes stay in the string as '\0' characters.
                this.ChData[i].ChxName = System.Text.Encoding.UTF8.GetString(r.ReadBytes(40));//	チャンネル名			CHAR
                this.ChData[i].ChxNumber = r.ReadInt16();//	チャンネル番号		INT16
                this.ChData[i].ChxEnabled = r.ReadInt16();//	記録有効/無効			INT16
                this.ChData[i].ChxMeasureEnabled = r.ReadInt16();//	測定有効/無効			INT16
                this.ChData[i].ChxSensorType = r.ReadInt16();//	センサ回路種類		INT16
                this.ChData[i].ChxInputRange = r.ReadInt16();//	入力レンジ				INT16
                this.ChData[i].ChxCoupling = r.ReadInt16();//	カップリングモード	INT16
                this.ChData[i].ChxCCLD = r.ReadInt16();//	定電流モード		INT16
                this.ChData[i].ChxInversion = r.ReadInt16();//	入力反転制御			INT16
                this.ChData[i].ChxHPFCutoffFrequency = r.ReadInt16();//	ハイパスﾌｨﾙﾀ遮断周波数	INT16
                this.ChData[i].ChxLPFCutoffFrequency = r.ReadInt16();//	ローパスﾌｨﾙﾀ遮断周波数	INT16
                this.ChData[i].ChxMeasurementUnit = System.Text.Encoding.UTF8.GetString(r.ReadBytes(8));//	測定単位		CHAR
                // Four doubles (32 bytes) of scaling values follow. With the 40 + 20 + 8 bytes
                // before them and the 2 + 2 + 10 after, each record takes 114 bytes.
                this.ChData[i].ChxValueperBit = r.ReadDouble();//	1ビットあたりの電圧値1（基本形）	DOUBLE
                this.ChData[i].ChxValuePerVolt = r.ReadDouble();//	1Vﾉ ｷﾉｳｻﾚﾃｲﾙｿｳﾁｦ ｴﾝｻﾝｼﾃﾀ ﾄｷﾉ物理量		DOUBLE
                this.ChData[i].ChxValuePerBitOffset = r.ReadDouble();//	オフセット値			DOUBLE
                this.ChData[i].ChxZerodBReference = r.ReadDouble();//	0dB基準値				DOUBLE
                this.ChData[i].ChxOverload = r.ReadUInt16();//	オーバーロード情報UINT16
                this.ChData[i].ChxDiscontinuous = r.ReadUInt16();//	不連続区間記録フラグ	UINT16
                this.ChData[i].Reserved = r.ReadBytes(10);
            }
        }
        /// <summary>バイナリ ライターから、このオブジェクトを書き込むメソッドの実装を行います。</summary>
        /// <param name="w">書き込み用のバイナリ ライター。</param>
        protected override void WriteData(System.IO.BinaryWriter w)
        {
            // The stream offset of the first data byte is taken before anything is written, and
            // AfterWrite seeks relative to it.
            DataPosition = w.BaseStream.Position;

            // The write order mirrors ReadData field for field. A chunk read back lines up only if
            // ToASCIIBytes and ToUTF8Bytes yield exactly the given byte counts and the Reserved
            // arrays keep 22 and 10 bytes.
            w.Write(WavFileChunkPicker.ToASCIIBytes(this.ProductType, 12));//	製品の型番				CHAR
            w.Write(this.RepeatSerialNumber);//	編集回数				UINT16
            w.Write(this.FileSerialNumber);//	通しファイル番号	UINT16
            w.Write(this.StartTime);//	どきゅめんと開始記録日付	文字列	INT64
            w.Write(this.TotalRecordTime);//	ファイル記録時間（秒）		INT64
            // This stored count is what a reader uses to size its channel array, while the loop
            // below writes ChData.Length records, so the two must agree.
            w.Write(this.UnitEquippedChannels);//	実装チャンネル数		INT16
            w.Write(this.TotalEnabledChannels);//	ファイル記録チャンネル数		INT16
            w.Write(this.EditFlag);//	波形編集情報		UINT16
            w.Write(this.UnitID);//	装置ID					INT16
            w.Write(WavFileChunkPicker.ToASCIIBytes(this.UnitName, 40));//	製品名		CHAR
            w.Write(WavFileChunkPicker.ToASCIIBytes(this.UnitType, 8));//	型式		CHAR
            w.Write(WavFileChunkPicker.ToASCIIBytes(this.UnitSerialNumber, 16));//	製造番号	CHAR
            w.Write(this.UnitCPUVersion);//	CPU ROMのバージョン		INT32
            w.Write(this.UnitDSPVersion);//	DSP ROMのバージョン		INT32
            w.Write(this.UnitCPLDVersion);//	CPLDのバージョン			INT32
            w.Write(this.UnitSubMiconVersion);//	SubMiconのバージョン		INT32
            w.Write(this.TriggerMode);//	トリガモード								INT16
            w.Write(this.TriggerSource);//	トリガ動作								INT16
            w.Write(this.TriggerChannel);//	トリガチャンネル			INT16
            w.Write(this.TriggerLevelwave);//	トリガレベル波形データ		INT32
            w.Write(this.TriggerLevelLp);//	トリガレベル　レーザーポインタ	INT16
            w.Write(this.TriggerLevelTacho);//	トリガレベル　回転数			INT32
            w.Write(this.TriggerSlope);//	トリガスロープ								INT16
            w.Write(this.TriggerStartDateTime);//	開始トリガ実行日時	文字列	INT64
            w.Write(this.TriggerStopDateTime);//	終了トリガ実行日時	文字列	INT64
            w.Write(this.TriggerInterval);//	ファイル記録間隔			INT32
            w.Write(this.MeasureFrequencyBand);//	測定対象帯域					INT16
            w.Write(this.MeasureFrequencyRatio);//	オクターブ分析分割数	INT16
            w.Write(this.TachoCodecMode);//	回転数ＣＯＤＥＣ対応モード		INT16
            w.Write(this.SynchronousMode);//	各チャンネルの同期モード	INT16
            // BinaryWriter.Write(byte[]) writes the whole array, whatever its length.
            w.Write(this.Reserved);
            
            for (int i = 0; i < this.ChData.Length; i++)
            {
                w.Write(WavFileChunkPicker.ToUTF8Bytes(this.ChData[i].ChxName, 40));//	チャンネル名			CHAR
                w.Write(this.ChData[i].ChxNumber);//	チャンネル番号		INT16
                w.Write(this.ChData[i].ChxEnabled);//	記録有効/無効			INT16
                w.Write(this.ChData[i].ChxMeasureEnabled);//	測定有効/無効			INT16
                w.Write(this.ChData[i].ChxSensorType);//	センサ回路種類		INT16
                w.Write(this.ChData[i].ChxInputRange);//	入力レンジ				INT16
                w.Write(this.ChData[i].ChxCoupling);//	カップリングモード	INT16
                w.Write(this.ChData[i].ChxCCLD);//	定電流モード		INT16
                w.Write(this.ChData[i].ChxInversion);//	入力反転制御			INT16
                w.Write(this.ChData[i].ChxHPFCutoffFrequency);//	ハイパスﾌｨﾙﾀ遮断周波数	INT16
                w.Write(this.ChData[i].ChxLPFCutoffFrequency);//	ローパスﾌｨﾙﾀ遮断周波数	INT16
                w.Write(WavFileChunkPicker.ToUTF8Bytes(this.ChData[i].ChxMeasurementUnit, 8));//	測定単位		CHAR
                w.Write(this.ChData[i].ChxValueperBit);//	1ビットあたりの電圧値1（基本形）	DOUBLE
                w.Write(this.ChData[i].ChxValuePerVolt);//	1Vﾉ ｷﾉｳｻﾚﾃｲﾙｿｳﾁｦ ｴﾝｻﾝｼﾃﾀ ﾄｷﾉ物理量		DOUBLE
                w.Write(this.ChData[i].ChxValuePerBitOffset);//	オフセット値			DOUBLE
                w.Write(this.ChData[i].ChxZerodBReference);//	0dB基準値				DOUBLE
                w.Write(this.ChData[i].ChxOverload);//	オーバーロード情報UINT16
                w.Write(this.ChData[i].ChxDiscontinuous);//	不連続区間記録フラグ	UINT16
                w.Write(this.ChData[i].Reserved);
            }
        }
        public override void AfterWrite(System.IO.BinaryWriter w)
        {
            // The four bytes just before the data are treated here as the chunk's size field. Size
            // is written there only after the data is complete.
            w.BaseStream.Position = DataPosition - 4;
            w.Write(Size);
            
            // Offsets 16 and 24 match the header layout (ProductType's 12 bytes plus two UINT16
            // fields make 16; StartTime's 8 bytes bring it to 24). So both times are rewritten in
            // place and pick up any change made after WriteData. The stream is left at
            // DataPosition + 32, not at the chunk's end, so a caller that goes on writing must
            // seek first.
            w.BaseStream.Position = DataPosition + 16;
            w.Write(this.StartTime);
            w.BaseStream.Position = DataPosition + 24;
            w.Write(this.TotalRecordTime);
        }
        public override object Clone()
        {
            // The clone is a separate chunk whose channel records are new objects.
            return new CSETChunk(this);
        }
        public ushort FileVersion { get; set; }
        public string ProductType { get; set; }
        public ushort RepeatSerialNumber { get; set; }
        public ushort FileSerialNumber { get; set; }
        public long StartTime { get; set; }
        public long TotalRecordTime { get; set; }
        public short UnitEquippedChannels { get; set; }
        public short TotalEnabledChannels { get; set; }
        public ushort EditFlag { get; set; }
        public short UnitID { get; set; }
        public string UnitName { get; set; }
        public string UnitType { get; set; }
        public string UnitSerialNumber { get; set; }
        public int UnitCPUVersion { get; set; }
        public int UnitDSPVersion { get; set; }
        public int UnitCPLDVersion { get; set; }
        public int UnitSubMiconVersion { get; set; }
        public short TriggerSource { get; set; }
        public short TriggerMode { get; set; }
        public short TriggerLinkMode { get; set; }
        public ushort TriggerRepeatCount { get; set; }
        public short TriggerChannel { get; set; }
        public int TriggerLevelwave { get; set; }
        public short TriggerLevelLp { get; set; }
        public int TriggerLevelTacho { get; set; }
        public short TriggerSlope { get; set; }
        public long TriggerStartDateTime { get; set; }
        public long TriggerStopDateTime { get; set; }
        public int TriggerInterval { get; set; }
        public short MeasureFrequencyBand { get; set; }
        public short MeasureFrequencyRatio { get; set; }
        public short TachoCodecMode { get; set; }
        public short SynchronousMode { get; set; }
        public CSETData[] ChData { get; set; }
        public byte[] Reserved { get; set; }
        /// <summary>
        /// Only WriteData sets this value; until then it is 0.
        /// </summary>
        public long DataPosition { get; private set; }
    }
}
