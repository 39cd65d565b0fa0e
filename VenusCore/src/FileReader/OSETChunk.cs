/*
 * Holds a fixed block of 24 settings fields stored as 16-bit and 32-bit integers, read and written
 * in one fixed order so the two methods mirror each other. Fields that are never read keep
 * sentinel values set in the constructor, and WriteData records in DataPosition where the payload
 * starts.
 */
using System.IO;

namespace VenusCore.Gears.FileReader
{
	public class OSETChunk : Chunk
	{
		/// <summary>
		/// new hides the base class's CID constant, so the chunk identifier seen depends on whether
		/// the access goes through Chunk or OSETChunk.
		/// </summary>
		public new const string CID = "OSET";

		public OSETChunk(string id, uint size)
			: base(id, size)
		{
			// Sentinels: signed fields start at their type's MinValue and the unsigned band fields
			// at ushort.MaxValue, so a field that was never loaded by ReadData or set by a caller
			// can be told apart from a real zero.
			this.DataPosition = long.MinValue;
			DataType = short.MinValue;
			StoreInterval = int.MinValue;
			CalculationInterval = int.MinValue;
			LimitTime = int.MinValue;
			LimitCount = int.MinValue;
			TriggerPostTime = short.MinValue;
			TriggerBand = short.MinValue;
			OctaveMode = short.MinValue;
			BandFreqencyWeighting = short.MinValue;
			BandTimeWeighting = short.MinValue;
			LMaxType = short.MinValue;
			BandNumber = ushort.MaxValue;
			BandLower = ushort.MaxValue;
			BandUpper = ushort.MaxValue;
			SLMFreqencyWeightingMain = short.MinValue;
			SLMFreqencyWeightingSub = short.MinValue;
			SLMTimeWeightingMain = short.MinValue;
			SLMTimeWeightingSub = short.MinValue;
			SLMLnMode = short.MinValue;
			SLMPercentile01 = short.MinValue;
			SLMPercentile02 = short.MinValue;
			SLMPercentile03 = short.MinValue;
			SLMPercentile04 = short.MinValue;
			SLMPercentile05 = short.MinValue;
		}

		/// <summary>
		/// Consumes exactly 56 bytes (17 int16, 4 int32, 3 uint16) without consulting Size; field
		/// order and widths must match WriteData, or every later field shifts.
		/// </summary>
		protected override void ReadData(BinaryReader r)
		{
			DataType = r.ReadInt16();
			StoreInterval = r.ReadInt32();
			CalculationInterval = r.ReadInt32();
			LimitTime = r.ReadInt32();
			LimitCount = r.ReadInt32();
			TriggerPostTime = r.ReadInt16();
			TriggerBand = r.ReadInt16();
			OctaveMode = r.ReadInt16();
			BandFreqencyWeighting = r.ReadInt16();
			BandTimeWeighting = r.ReadInt16();
			LMaxType = r.ReadInt16();
			BandNumber = r.ReadUInt16();
			BandLower = r.ReadUInt16();
			BandUpper = r.ReadUInt16();
			SLMFreqencyWeightingMain = r.ReadInt16();
			SLMFreqencyWeightingSub = r.ReadInt16();
			SLMTimeWeightingMain = r.ReadInt16();
			SLMTimeWeightingSub = r.ReadInt16();
			SLMLnMode = r.ReadInt16();
			SLMPercentile01 = r.ReadInt16();
			SLMPercentile02 = r.ReadInt16();
			SLMPercentile03 = r.ReadInt16();
			SLMPercentile04 = r.ReadInt16();
			SLMPercentile05 = r.ReadInt16();
		}

		/// <summary>
		/// Writes the same 56 bytes in the same order; the short, int and ushort Write overloads
		/// keep each field's width.
		/// </summary>
		protected override void WriteData(BinaryWriter w)
		{
			// Captures the writer's offset before the first field; it stays long.MinValue for
			// chunks that are only read, since ReadData never sets it.
			this.DataPosition = w.BaseStream.Position;
			w.Write(DataType);
			w.Write(StoreInterval);
			w.Write(CalculationInterval);
			w.Write(LimitTime);
			w.Write(LimitCount);
			w.Write(TriggerPostTime);
			w.Write(TriggerBand);
			w.Write(OctaveMode);
			w.Write(BandFreqencyWeighting);
			w.Write(BandTimeWeighting);
			w.Write(LMaxType);
			w.Write(BandNumber);
			w.Write(BandLower);
			w.Write(BandUpper);
			w.Write(SLMFreqencyWeightingMain);
			w.Write(SLMFreqencyWeightingSub);
			w.Write(SLMTimeWeightingMain);
			w.Write(SLMTimeWeightingSub);
			w.Write(SLMLnMode);
			w.Write(SLMPercentile01);
			w.Write(SLMPercentile02);
			w.Write(SLMPercentile03);
			w.Write(SLMPercentile04);
			w.Write(SLMPercentile05);
		}
		/// <summary>
		/// Stream offset of DataType, the first payload field, in the written output.
		/// </summary>
		public long DataPosition { get; private set; }
		public short DataType { get; set; }
		public int StoreInterval { get; set; }
		public int CalculationInterval { get; set; }
		public int LimitTime { get; set; }
		public int LimitCount { get; set; }
		public short TriggerPostTime { get; set; }
		public short TriggerBand { get; set; }
		public short OctaveMode { get; set; }
		public short BandFreqencyWeighting { get; set; }
		public short BandTimeWeighting { get; set; }
		public short LMaxType { get; set; }
		public ushort BandNumber { get; set; }
		public ushort BandLower { get; set; }
		public ushort BandUpper { get; set; }
		public short SLMFreqencyWeightingMain { get; set; }
		public short SLMFreqencyWeightingSub { get; set; }
		public short SLMTimeWeightingMain { get; set; }
		public short SLMTimeWeightingSub { get; set; }
		public short SLMLnMode { get; set; }
		public short SLMPercentile01 { get; set; }
		public short SLMPercentile02 { get; set; }
		public short SLMPercentile03 { get; set; }
		public short SLMPercentile04 { get; set; }
		public short SLMPercentile05 { get; set; }

	}
}
