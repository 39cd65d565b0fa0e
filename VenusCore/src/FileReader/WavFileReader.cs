/*
 * Opens a WAV file through one buffered stream of 2 MiB and reads it through two views: a
 * BinaryReader that ReadHeader uses to walk the chunk list, and a wrapped offset stream used for
 * sample reads. ReadHeader must run first. It fills the chunk properties, derives total time,
 * sample count and block count from the fmt and data chunks, and sets the offset to the data
 * chunk's position. Read, SetPosition, GetPosition, CalcPosition and GetSecond then work on byte
 * positions of the data view, converting between seconds and bytes with the fmt chunk's rate, bit
 * depth and channel count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics.Contracts;
using Haskellable;
using Microsoft.Practices.Prism.ViewModel;
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.FileReader
{
    using Buff = Byte;
    using Data = System.Single;
    using System.Numerics;

    /// <summary>
    /// waveファイル読み込みクラス
    /// </summary>
    public class WavFileReader : IDisposable
    {
        /// <summary>
        /// ディスクからデータを読込む際のバッファサイズ
        /// </summary>
        private const int DATA_READ_BUFF_SIZE = 2 * 1024 * 1024;
        /// <summary>
        /// チャンクID文字のサイズ
        /// </summary>
        private const int CHUNK_ID_SIZE = 4;

        /// <summary>
        /// カウンター付きストリーム
        /// </summary>
        private Stream dataStream;
        /// <summary>
        /// バイト単位で読込むリーダー
        /// </summary>
        private BinaryReader byteStream;
        /// <summary>
        /// オフセット付きストリーム
        /// </summary>
        private OffsetStream offsetStream;

        /// <summary>
        /// waveデータファイルを開く。
        /// </summary>
        /// <param name="filePath">waveファイルの絶対パス</param>
        /// <exception cref="FileNotFoundException">ファイルが無い場合。</exception>
        public WavFileReader(string filePath)
        {
            File = new FileInfo(filePath);

            // Checked before any stream is opened, so a missing path fails with a
            // FileNotFoundException that carries the path.
            if ( !File.Exists ) {
                throw new FileNotFoundException("File Not Found", filePath);
            }

            // All three readers below share this one buffered stream and therefore its position.
            var bStream = new BufferedStream(File.OpenRead(), DATA_READ_BUFF_SIZE);

            byteStream = new BinaryReader(bStream);
            offsetStream = new OffsetStream(bStream, 0L);
            dataStream = new OutRangeOfZeroStream(offsetStream);
        }

        /// <summary>
        /// ターゲットとなるwaveファイルのヘッダ情報を返します。
        /// </summary>
        /// <returns>ヘッダ情報返却</returns>
        public IList<Chunk> ReadHeader()
        {
            Contract.Ensures(Contract.Result<IList<Chunk>>() != null);

            try {
                var ret = new List<Chunk>();

                // Each pass reads at least the 8-byte id and size header, so the loop always moves
                // forward. A header cut short makes ReadUInt32 throw EndOfStreamException, which
                // the catch below logs and rethrows.
                while ( !IsEOF ) {
                    var chunk = ReadChunk();
                    chunk.ToMaybe().On(c => ret.Add(c));
                }

                // This runs after every chunk has been read, so a "MEMO" product type in the drameza
                // chunk is seen no matter where that chunk sits in the file.
                DisableChunk(ret);

                if ( FmtChunk != null ) {
                    // Example: a data chunk of 1,764,000 bytes at 176,400 bytes per second gives
                    // 10.0 seconds. The cast to double keeps any fraction.
                    TotalTime = (double)DataChunk.Size / FmtChunk.BytesPerSec;
                    // With a 4-byte block (16-bit stereo) the same chunk gives 441,000 frames.
                    // BlockCount below holds the same quotient cast to int.
                    TotalSamples = (Int64)DataChunk.Size / FmtChunk.BlockSize;
                    BlockCount = (int)((Int64)DataChunk.Size / FmtChunk.BlockSize);
                }

                // Sets the offset stream's offset to DataChunk.DataPosition. CalcPosition and
                // GetSecond treat dataStream positions as byte counts of whole frames that start
                // from zero.
                offsetStream.SetOffsetPosition(DataChunk.DataPosition);

                if ( WavFileChunkPicker.IsTacho(this) ) {
                    foreach ( var ch in CSetChunk.ChData ) {
                        if ( ch.ChxEnabled > 0 ) {
                            // Each enabled CSET channel gets the unit text r/min padded with three
                            // spaces to eight characters. Disabled channels keep their own unit.
                            ch.ChxMeasurementUnit = "r/min   ";
                        }
                    }
                }

                return ret;
            } catch ( Exception ex ) {
                this.TraceLog(ex);
                // A bare throw keeps the original stack trace after the exception has been logged.
                throw;
            }
        }

        /// <summary>
        /// 標準以外のチャンクを無効にする
        /// </summary>
        /// <param name="chunks"></param>
        private void DisableChunk(IList<Chunk> chunks)
        {
            // A drameza chunk whose product type trims to "MEMO" is removed from the list and
            // replaced by a FixChunk that only keeps its product type.
            DramezaChunk
            .ToMaybe()
            .Where(m => m.ProductType.Trim() == "MEMO")
            .On(
                c =>
                {
                    FixChunk = new FixChunk { ProductType = DramezaChunk.ProductType };
                    // Removing the chunk from the returned list and clearing the property leaves
                    // FixChunk as the only record of its product type.
                    chunks.Remove(DramezaChunk);
                    DramezaChunk = null;
                }
            )
            ;
        }

        /// <summary>
        /// chunkを読み込む
        /// </summary>
        /// <returns></returns>
        private Chunk ReadChunk()
        {
            // The id is the first four bytes read as ASCII. BinaryReader then reads the size that
            // follows as a little-endian 32-bit value.
            string cc = System.Text.Encoding.ASCII.GetString(byteStream.ReadBytes(CHUNK_ID_SIZE));
            UInt32 chunkSize = byteStream.ReadUInt32();

            Chunk chunk = null;
            // Each recognised id also stores its chunk in the matching property. If an id repeats,
            // the property keeps the last chunk while the list keeps both. Unknown ids become
            // plain Chunk objects, so they still appear in the list.
            switch ( cc ) {
                case "RIFF":
                    chunk = RiffChunk = new RiffChunk(cc, chunkSize);
                    break;

                case "fmt ":
                    chunk = FmtChunk = new FmtChunk(cc, chunkSize);
                    break;

                case "drameza":
                    chunk = DramezaChunk = new DramezaChunk(cc, chunkSize);
                    break;

                case "memo":
                    chunk = MemoChunk = new MemoChunk(cc, chunkSize);
                    break;

                case "paus":
                    chunk = PauseChunk = new PauseChunk(cc, chunkSize);
                    break;

                case "data":
                    chunk = DataChunk = new DataChunk(cc, chunkSize);
                    break;

                case "TYPE":
                    chunk = TypeChunk = new TypeChunk(cc, chunkSize);
                    break;

                case "DA40":
                    chunk = DA40Chunk = new DA40Chunk(cc, chunkSize);
                    break;

                case "CSET":
                    chunk = CSetChunk = new CSETChunk(cc, chunkSize);
                    break;

                case "TSET":
                    chunk = TSetChunk = new TSETChunk(cc, chunkSize);
                    break;

                case "padi":
                    chunk = PadiChunk = new PADIChunk(cc, chunkSize);
                    break;

                case "WSET":
                    chunk = WSetChunk = new WSETChunk(cc, chunkSize);
                    break;

                case "DSET":
					chunk = DSET = new DSET(cc, chunkSize);
					break;

                default:
                    chunk = new Chunk(cc, chunkSize);
                    break;
            }

            // The chunk is given the shared reader so it can take its own contents from the file.
            chunk.Read(byteStream);

            return chunk;
        }

        /// <summary>
        /// 指定されたストリームの読込む。
        /// </summary>
        /// <param name="bytes">ストリーム内にあるバイト シーケンス格納先</param>
        /// <param name="size">バイト数</param>
        /// <returns></returns>
        public int Read(Buff[] bytes, int size)
        {
            // Reads up to size bytes into the start of bytes and returns the count actually read,
            // which can be fewer than asked.
            return dataStream.Read(bytes, 0, size);
        }

        /// <summary>
        /// 指定した時間のデータ位置を返す。
        /// </summary>
        /// <param name="sec">データ位置</param>
        /// <param name="isStart">開始位置か終了位置か。</param>
        /// <returns></returns>
        public Int64 CalcPosition(double sec, bool isStart)
        {
            Contract.Requires(0.0 <= sec);

            // Seconds become 100 ns ticks, rounded half away from zero, so 1.5 s gives 15,000,000
            // ticks. TicksToIndex turns the ticks into a sample index using the sampling rate and
            // whether a start or end position is wanted.
            var idx = TicksConverter.TicksToIndex((Int64)Math.Round(sec * TimeSpan.TicksPerSecond, 0, MidpointRounding.AwayFromZero), FmtChunk.SamplingRate, isStart, 0);
            // Bytes per sample use integer division, so 16 bits give 2 and 24 bits give 3. Index
            // 44,100 with 2 bytes and 2 channels gives 176,400.
            var position = idx * (FmtChunk.BitPerSample / 8) * FmtChunk.ChannelCount;

            // A time past the end is clamped to the data view's length rather than rejected.
            if ( position >= dataStream.Length ) {
                position = dataStream.Length;
            }

            return position;
        }

        /// <summary>
        /// 現在位置の時刻を返します。
        /// </summary>
        /// <returns>現在位置の時刻</returns>
        public double GetSecond()
        {
            var position = dataStream.Position;

            // Inverse of CalcPosition: 176,400 bytes / (2 × 2) / 44,100 Hz = 1.0 second. The frame
            // size is computed as an integer before the double division.
            return (double)position / (FmtChunk.BitPerSample / 8 * FmtChunk.ChannelCount) / FmtChunk.SamplingRate;
        }

        /// <summary>
        /// データを読込位置を設定する。
        /// </summary>
        /// <param name="p">p</param>
        public void SetPosition(Int64 p)
        {
            dataStream.Position = p;
        }

        /// <summary>
        /// データを読込位置を返す。
        /// </summary>
        /// <returns></returns>
        public Int64 GetPosition()
        {
            return dataStream.Position;
        }

        /// <summary>
        /// Waveファイルの全長を返す。
        /// </summary>
        /// <returns></returns>
        public Int64 GetLength()
        {
            // Length of the whole buffered file stream, header bytes included. CalcPosition clamps
            // to dataStream.Length instead.
            return byteStream.BaseStream.Length;
        }

        /// <summary>
        /// リソースを開放します
        /// </summary>
        public void Dispose()
        {
            // The BinaryReader was created without leaveOpen, so disposing it also closes the
            // shared buffered stream.
            byteStream.Dispose();
            dataStream.Dispose();
        }

        /// <summary>
        /// ファイル情報
        /// </summary>
        public FileInfo File { get; private set; }

        /// <summary>
        /// 全長時間
        /// </summary>
        public double TotalTime { get; private set; }

        /// <summary>
        /// 総サンプル数
        /// </summary>
        public Int64 TotalSamples { get; private set; }

        /// <summary>
        /// ブロック数
        /// </summary>
        public int BlockCount { get; private set; }

        /// <summary>
        /// ファイル終端かどうか
        /// </summary>
        public bool IsEOF { get { return byteStream.BaseStream.Position >= byteStream.BaseStream.Length; } }

        /// <summary>
        /// RIFFチャンク
        /// </summary>
        public RiffChunk RiffChunk { get; set; }

        /// <summary>
        /// FMTチャンク
        /// </summary>
        public FmtChunk FmtChunk { get; set; }

        /// <summary>
        /// RIONチャンク
        /// </summary>
        public DramezaChunk DramezaChunk { get; set; }

        /// <summary>
        /// メモチャンク
        /// </summary>
        public MemoChunk MemoChunk { get; set; }

        /// <summary>
        /// 一時停止チャンク
        /// </summary>
        public PauseChunk PauseChunk { get; set; }

        /// <summary>
        /// データチャンク
        /// </summary>
        public DataChunk DataChunk { get; set; }

        /// <summary>
        /// TYPEチャンク
        /// </summary>
        public TypeChunk TypeChunk { get; set; }

        /// <summary>
        /// DA40チャンク
        /// </summary>
        public DA40Chunk DA40Chunk { get; set; }

        /// <summary>
        /// CSETチャンク
        /// </summary>
        public CSETChunk CSetChunk { get; set; }

        /// <summary>
        /// OSETチャンク
        /// </summary>
        public OSETChunk OSetChunk { get; set; }

        /// <summary>
        /// WSETチャンク
        /// </summary>
        public WSETChunk WSetChunk { get; set; }

        /// <summary>
        /// TSETチャンク
        /// </summary>
        public TSETChunk TSetChunk { get; set; }

        /// <summary>
        /// PADIチャンク
        /// </summary>
        public PADIChunk PadiChunk { get; set; }
        /// <summary>
        /// DSETチャンク
        /// </summary>
		public DSET DSET { get; set; }

        /// <summary>
        /// 無効化用の FIXチャンク
        /// </summary>
        public FixChunk FixChunk { get; set; }
    }
}
