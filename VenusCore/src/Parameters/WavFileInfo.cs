using System;
using System.IO;

namespace VenusCore.Gears.Parameters {
	/// <summary>
	/// WAVファイル情報
	/// </summary>
	public class WavFileInfo : ICloneable {
		/// <summary>
		/// ファイル情報
		/// </summary>
		public FileInfo FileInfo{get;set;}
		/// <summary>
		/// サンプリング周波数
		/// </summary>
		public int SamplingRate{get;set;}
		/// <summary>
		/// 量子化ビット数
		/// </summary>
		public short Bps { get; set; }
		/// <summary>
		/// チャンネル数
		/// </summary>
		public int ChNum { get; set; }
		/// <summary>
		/// 収録サンプル数
		/// </summary>
		public long Length { get; set; }

		public override string ToString() {
			// Throws when FileInfo is null.
			return FileInfo.FullName;
		}

		public object Clone() {
			return new WavFileInfo() {
				FileInfo = new FileInfo(FileInfo.FullName),
				SamplingRate = SamplingRate,
				Bps = Bps,
				ChNum = ChNum,
				Length = Length,
			};
		}
	}
}
