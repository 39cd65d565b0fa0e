/*
 * Reads a DSET chunk body as three little-endian doubles followed by ASCII unit text that fills
 * the rest of the declared size.
 */
using System.IO;
using System.Text;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// DSET チャンク: 全チャンネル共通の換算係数と単位（LDC の記録が持つ）。
    /// </summary>
    public class DSET : Chunk
    {
        public const string CID = "DSET";

        public DSET(string id, uint size)
            : base(id, size)
        {
        }

        protected override void ReadData(BinaryReader r)
        {
            this.ValuePerBit = r.ReadDouble();
            this.OffsetValue = r.ReadDouble();
            this.ValuePerVolt = r.ReadDouble();
            // Size − 24 is what remains after the three 8-byte doubles; for example, Size 32
            // leaves 8 unit bytes, with trailing NULs and spaces removed.
            this.MeasurementUnit = Encoding.ASCII.GetString(r.ReadBytes((int)this.Size - 24)).TrimEnd('\0', ' ');
        }

        public double ValuePerBit { get; set; }
        public double OffsetValue { get; set; }
        public double ValuePerVolt { get; set; }
        public string MeasurementUnit { get; set; }
    }
}
