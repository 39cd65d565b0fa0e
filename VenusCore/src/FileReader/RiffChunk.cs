/*
 * Handles the RIFF header chunk. ReadData and WriteData carry only its 4-character form type, and
 * AfterWrite goes back once the file is complete to fill in the header's size field.
 */
using System.Text;
using System.IO;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// RIFFチャンクに対して処理を行うためのメソッドを提供する。RIFFチャンクとは文章ファイルのような役割をもつチャンク
    /// </summary>
    public class RiffChunk : Chunk
    {
        /// <summary>
        ///  "RIFF" ファイル識別情報{"RIFF"}付属データのサイズを8byteとする。(chunkSize)
        ///  どのファイル形式であるか(Format)
        /// </summary>
        public const string CID = "RIFF";

        /// <summary>
        /// RiffChunk型のコンストラクター
        /// </summary>
        /// <param name="id">拡張チャンクId</param>
        /// <param name="size">チャンクサイズ</param>
        public RiffChunk(string id, uint size) : base(id, size)
        {
        }

        /// <summary>
        /// RiffChunkオブジェクトをもとにそのクラスを生成する
        /// </summary>
        /// <param name="chunk">初期化のもとになるRiffChunkのデータ</param>
        protected RiffChunk(RiffChunk chunk) : base(chunk)
        {
           Format = chunk.Format;
        }

        /// <summary>
        /// データを読み込む(Format)
        /// </summary>
        protected override void ReadData(BinaryReader r)
        {
            // Reads the 4 bytes that follow the RIFF size field as ASCII form-type text.
            Format = Encoding.ASCII.GetString(r.ReadBytes(4));
        }

        /// <summary>
        /// デ-タを書き出す(Format)
        /// </summary>
        /// <param name="w">バイナリwriterクラスのインスタンス</param>
        protected override void WriteData(BinaryWriter w)
        {
            w.Write(Format.ToASCIIBytes(4));
        }

        /// <inheritdoc />
        public override void AfterWrite(BinaryWriter w)
        {
            // In the RIFF layout the 32-bit size sits just before the chunk data, hence
            // DataPosition − 4. The size counts everything after the 8-byte id-and-size header;
            // for example, a 1,000,044-byte stream gets 1,000,036. This must therefore run after
            // all other chunks are written, and it leaves the stream positioned just after the
            // size field.
            w.BaseStream.Position = this.DataPosition - 4;
            w.Write((uint)(w.BaseStream.Length - 8));
        }

        /// <inheritdoc />
        public override object Clone()
        {
            return new RiffChunk(this);
        }

        #region プロパティ

        /// <summary>
        /// ファイル識別情報{"RIFF"}付属データのサイズを8byteとする。(chunkSize)
        ///  どのファイル形式であるか(Format)
        /// </summary> 
        public string Format { get; set; }

        #endregion



    }
}
