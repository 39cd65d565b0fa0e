/*
 * Writes chunks to a new file through a 2 MiB buffered stream. Each chunk is written at once and
 * remembered, so that Dispose can call AfterWrite on every chunk, in the order written, before
 * closing the writer; the file is not finished until Dispose runs.
 */
using System;
using System.Collections.Generic;
using System.IO;

// <sxa_file_reader>
namespace VenusCore.Gears.FileReader
{
	/// <summary>
	/// Waveファイルを書き込みます
	/// </summary>
	public class WavFileWriter : IDisposable
	{
		private const int BUFFERED_STREAM_SIZE = 2 * 1024 * 1024;

		private string filepath;
		private BinaryWriter writer;
		private List<Chunk> chunks;

		public WavFileWriter(string path)
		{
			{
				filepath = path;

				// FileMode.Create replaces any existing file, and FileShare.None keeps other
				// handles out until the writer is disposed.
				FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
				BufferedStream bufferedStream = new BufferedStream(stream, BUFFERED_STREAM_SIZE);
				writer = new BinaryWriter(bufferedStream);
				chunks = new List<Chunk>();
			}
		}

		public void WriteChunk(Chunk chunk)
		{
			chunks.Add(chunk);
			chunk.Write(writer);
		}

		public long GetLength()
		{
			return writer.BaseStream.Length;
		}

		#region Dispose
		/// <summary>
		/// WriteChunkで直接書き込まれない部分の処理を済ませる
		/// </summary>
		public void Dispose()
		{
			foreach (var chunk in chunks)
			{
				chunk.AfterWrite(writer);
			}

			if (writer != null) writer.Dispose();
		}
		#endregion
	}
}
// </sxa_file_reader>
