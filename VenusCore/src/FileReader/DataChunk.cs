/*
 * Skips a data chunk's payload on read and, on write, emits the payload only through the
 * caller-set WriteMethod, writing nothing when it is null.
 */
using System;
using System.IO;

namespace VenusCore.Gears.FileReader
{
	public class DataChunk : Chunk
	{
		public new const string CID = "data";
		public Action<BinaryWriter> WriteMethod;

		public DataChunk(string id, uint size)
			:base(id, size)
		{
		}
		
		protected override void ReadData(BinaryReader r)
		{
			// End of file
			if (r.BaseStream.Length < r.BaseStream.Position + Size)
			{
				// Truncated file: clamp Size to the bytes left.
				Size = (uint)(r.BaseStream.Length - r.BaseStream.Position);
			}
			r.BaseStream.Position += Size;
		}

		protected override void WriteData(BinaryWriter w)
		{

			if (WriteMethod != null)
			{
				WriteMethod(w);
			}
		}

	}
}
