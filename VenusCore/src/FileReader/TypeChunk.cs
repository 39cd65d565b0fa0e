namespace VenusCore.Gears.FileReader
{
	using System.IO;
	using System.Text;

	/// <summary>
	/// Holds an 8-byte ASCII product type followed by 8 reserved bytes.
	/// </summary>
	public class TypeChunk : Chunk
	{
		public const string CID = "TYPE";

		byte[] dummy;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="id">CID</param>
		/// <param name="size">Size</param>
		public TypeChunk(string id, uint size)
			: base(id, size)
		{
		}

		/// <summary>
		/// コピーコンストラクタ
		/// </summary>
		/// <param name="chunk"></param>
		protected TypeChunk(TypeChunk chunk)
			: base(chunk)
		{
			// Copies only the length; the reserved bytes of the copy are all zero.
			dummy = new byte[chunk.dummy.Length];
			this.ProductType = chunk.ProductType;
		}

		/// <summary>
		/// ファイルを読み込む
		/// </summary>
		/// <param name="r"></param>
		protected override void ReadData(BinaryReader r)
		{
			this.ProductType = Encoding.ASCII.GetString(r.ReadBytes(8));
			this.dummy = r.ReadBytes(8);
		}

		/// <summary>
		/// ファイルへ書き込む
		/// </summary>
		/// <param name="w"></param>
		protected override void WriteData(BinaryWriter w)
		{
			// ToASCIIBytes fixes the field at 8 bytes so that the chunk layout is kept.
			w.Write(WavFileChunkPicker.ToASCIIBytes(this.ProductType, 8));
			w.Write(this.dummy);
		}

		/// <summary>
		/// コピー
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			return new TypeChunk(this);
		}

		public string ProductType { get; set; }
	}
}
