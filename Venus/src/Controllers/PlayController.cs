using Haskellable;
using Venus.Views;
using VenusCore.Gears;
using Microsoft.DirectX.DirectSound;

namespace Venus.Controllers
{
	#region [WAVE FILE HEADER DEFINITION]
	/// <summary>
	/// WAVE FILE Header 
	/// </summary>
	public struct WAVFILEHEADER
	{
		// format = 'RIFF'
		public string RiffId;	// 4 bytes

		// Total length ( 4 bytes)
		public int FileSize;

		// format
		public string FileType;

		// Sub format
		public string FormatId;   //4 bytes = "fmt "
		/// <summary>
		/// FormatSize and FormatType are ints here, even though WAVE fmt chunks store the format
		/// tag in 2 bytes.
		/// </summary>
		public int FormatSize;
		public int FormatType;

		// Channels
		public short Channels;

		// Samples Per Second
		public int   SamplesPerSec;

		// Average bytes Per Second
		public int   AvgBytesPerSec;

		// Block alignment
		public short BlockAlign;

		// Sample data accuracy
		public short BitsPerSample;
	}
	#endregion

	#region [PLAY STATE]
	/// <summary>
	/// プレイ状態
	/// </summary>
	public enum PlayState
	{
		/// <summary>
		/// 初期状態
		/// </summary>
		None,
		/// <summary>
		/// 再生中
		/// </summary>
		Play,

		/// <summary>
		/// Pause has no doc comment; DirectXSoundObject.Stop, documented as a pause, halts playback
		/// without resetting Position.
		/// </summary>
		Pause
	}
    #endregion


}
