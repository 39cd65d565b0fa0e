/*
 * Writes or reads a binary spectrum file made of a fixed header, then the frequency table as
 * floats, then one float per frequency bin per time frame. The first constructor creates the file
 * and writes the header, and the second opens it and parses the header, so an instance is either
 * write-only or read-only. Readers may call SetRange to seek and bound the frames, then call Read
 * or ReadTime until it returns false.
 */
using System;
using System.IO;
namespace VenusCore.Gears.FileReader
{
	public class MbkFileStreamFreq : IDisposable
	{
		const int POINT_PRECISION = 4;
		/// <summary>
		/// Sum of the 4+8+8+4 byte header fields; the Freq.Length*4 byte frequency table follows,
		/// so frame data starts at HEAD_SIZE + Freq.Length*4.
		/// </summary>
		const int HEAD_SIZE = 24;
		const int DATA_SIZE = 4;
		const int BUFFER_SIZE = 2097152;
		String filepath;
		BufferedStream stream;
		BinaryWriter writer;
		BinaryReader reader;
		long? endPosition;
		FileStream fileStream;
		public double perSample { get; private set; }
		public double[] Freq { get; private set; }
		long startPosition;
		long startTimeTicks;
		int samplingRate;

		public MbkFileStreamFreq(string filePath, long startTimeTicks, double perSample, double[] freq, int samplingRate)
		{
			filepath = filePath;
			this.startTimeTicks = startTimeTicks;
			this.samplingRate = samplingRate;
			this.perSample = perSample;
			this.Freq = freq;
			// FileMode.Create truncates an existing file, and FileShare.Read lets others read it
			// while it is being written.
			fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read);
			stream = new BufferedStream(fileStream, BUFFER_SIZE);
			writer = new BinaryWriter(stream);
			WriteHeader();
		}

		public MbkFileStreamFreq(string filePath)
		{
			filepath = filePath;
			if (!File.Exists(filepath))
			{
				throw new FileNotFoundException("File Not Found", filePath);
			}
			fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
			stream = new BufferedStream(fileStream, BUFFER_SIZE);
			reader = new BinaryReader(stream);
			ReadHeader();
		}

		void WriteHeader()
		{
			writer.Write(samplingRate);
			writer.Write(startTimeTicks);
			writer.Write(perSample);

			// Freqscale
			writer.Write(Freq.Length);
			for (int i = 0; i < Freq.Length; i++)
			{
				writer.Write((float)Freq[i]);
			}
		}
		void ReadHeader()
		{
			samplingRate = reader.ReadInt32();
			startTimeTicks = reader.ReadInt64();
			perSample = reader.ReadDouble();

			// FreqScale
			int arrayLength = reader.ReadInt32();
			Freq = new double[arrayLength];
			for (int i = 0; i < arrayLength; i++)
			{
				Freq[i] = reader.ReadSingle();
			}
		}

		/// <summary>
		/// Appends one value as a float; callers must write Freq.Length values per frame, in bin
		/// order, for Read to line up.
		/// </summary>
		public void Write(double y)
		{
			writer.Write((float)y);
		}

		public bool Read(out long x, out double y, out double z)
		{
			x = -1L; y = z = -1;
			// Check End
			if (reader.BaseStream.Length <= reader.BaseStream.Position) { return false; }
			if (endPosition.HasValue && endPosition.Value <= reader.BaseStream.Position) { return false; }

			// Calc x;
			var positionFromOffset = (reader.BaseStream.Position) - (HEAD_SIZE + Freq.Length * 4);
			var timeIndex = (int)(positionFromOffset / 4 / (Freq.Length));
			var interval = (double)samplingRate / (double)perSample;
			// interval/samplingRate reduces to 1/perSample, so x is timeIndex/perSample seconds in
			// 100 ns ticks: index 2 at perSample 10 gives 2,000,000 ticks after startTimeTicks.
			x = (long)Math.Round(timeIndex * interval / (double)samplingRate * 10000000, 0, MidpointRounding.AwayFromZero) + (long)startTimeTicks;

			y = Freq[(positionFromOffset / 4) % Freq.Length];
			z = reader.ReadSingle();

			return true;
		}

		/// <summary>
		/// Like Read, but returns only the frame time and skips the whole frame, so the position
		/// must sit at a frame start.
		/// </summary>
		public bool ReadTime(out long x)
		{
			x = -1L;
			// Check End
			if (reader.BaseStream.Length <= reader.BaseStream.Position) { return false; }
			if (endPosition.HasValue && endPosition.Value <= reader.BaseStream.Position) { return false; }

			// Calc x;
			var positionFromOffset = (reader.BaseStream.Position) - (HEAD_SIZE + Freq.Length * 4);
			var timeIndex = (int)(positionFromOffset / 4 / (Freq.Length));
			var interval = (double)samplingRate / (double)perSample;
			x = (long)Math.Round(timeIndex * interval / (double)samplingRate * 10000000, 0, MidpointRounding.AwayFromZero) + (long)startTimeTicks;

			// skip
			reader.BaseStream.Position += (4 * Freq.Length);
			return true;
		}


		//Bufferの処理進捗
		public double GetProgress()
		{
			// startPosition stays 0 until SetRange runs, so the progress then counts the header
			// too.
			long currentPos = reader.BaseStream.Position;
			long end = reader.BaseStream.Length;
			if (endPosition.HasValue)
			{
				end = endPosition.Value;
			}
			var progressRange = end - startPosition;
			var progressDef = currentPos - startPosition;
			return (double)progressDef / (double)progressRange;
		}

		/// <summary>
		/// Seeks to the frame for startTicks and sets endPosition for endTicks, both counted from
		/// the frame index of offsetTicks.
		/// </summary>
		internal void SetRange(long startTicks, long endTicks, long offsetTicks)
		{
			// Stream Index of offset
			var offsetIndex = TicksConverter.TicksToIndex(offsetTicks, perSample, false, offsetTicks);

			// Position = (Index - OffsetIndex) * DataSize;
			var dataSize = Freq.Length * 4;

			var startTime = startTicks;
			var startIndex = TicksConverter.TicksToIndex(startTime, perSample, true, offsetTicks);
			var start = startIndex - offsetIndex;
			var pos = HEAD_SIZE + dataSize + (start) * dataSize;
			// Clamp the start between the first and last frame; endPosition is not clamped, since
			// Read also stops at stream length.
			if (pos >= stream.Length) { pos = stream.Length - dataSize; }
			if (pos < HEAD_SIZE + dataSize) { pos = HEAD_SIZE + dataSize; }
			startPosition = stream.Position = pos;
			var endTime = endTicks;
			var endIndex = TicksConverter.TicksToIndex(endTime, perSample, false, offsetTicks);

			var end = endIndex - offsetIndex;
			endPosition = HEAD_SIZE + dataSize + (end) * dataSize;
		}

		/// <summary>
		/// Counts whole frames after the header; integer division drops a partial trailing frame.
		/// </summary>
		public long GetPointCount()
		{
			var position = stream.Length - (HEAD_SIZE + Freq.Length * 4);
			return position / (Freq.Length * 4);
		}

		/// <summary>
		/// Only one of writer and reader is set, depending on which constructor ran.
		/// </summary>
		public void Dispose()
		{
			if (writer != null) { writer.Dispose(); }
			if (reader != null) { reader.Dispose(); }
			stream.Dispose();
		}

	}
}
