/*
 * Reads a comma-separated tone table into records of frequency, A-weighted SPL and A-weighted SPL
 * plus 10 dB. Each field is parsed by the injected ignore-value converter. The plus-10 dB column
 * can then be extracted as plot points.
 */
namespace VenusCore.Gears.Modules.Tonal.Converters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using VenusCore.Gears.Calculations.Actions;
    using VenusCore.Gears.Modules.Tonal.Models;

    public class TonalAudibilityTonesConverter :
        ITonalAudibilityTonesConverter
    {
		private IIgnoreValueConverter<string, double> ignoreConverter;

		public TonalAudibilityTonesConverter(IIgnoreValueConverter<string, double> ignoreConverter)
		{
			this.ignoreConverter = ignoreConverter;
		}

        public ITonalAudibilityTonesModel Convert(StreamReader reader)
        {
            var model = new TonalAudibilityTonesModel();
            var records = new List<TonalAudibilityTonesModelRecord>();
            model.Records = records;

            // The first line is a header and is discarded.
            reader.ReadLine();
            var buff = new string[] { };
            // Peek returns -1 at end of stream, which ends the loop.
            while (reader.Peek() > 0)
            {
                var line = reader.ReadLine();
                if (!string.IsNullOrEmpty(line))
                {
                    var  record = new TonalAudibilityTonesModelRecord();
                    // Quoting is not handled. A line with fewer than three fields throws, and
                    // extra fields are ignored.
                    buff = line.Split(',');
                    record.Frequency = this.ignoreConverter.Convert(buff[0]);
                    record.AWeightedSPL = this.ignoreConverter.Convert(buff[1]);
                    record.AWeightedSPLPlus10dB = this.ignoreConverter.Convert(buff[2]);
                    records.Add(record);
                }
            }
            return model;
        }

        public IEnumerable<FPoint> ExtractASPLPlus10dBPoints(ITonalAudibilityTonesModel model)
        {
            // Rows whose plus-10 dB value is NaN are dropped, and ToArray fixes the result at this
            // point.
            return model.Records.Where(x => !double.IsNaN(x.AWeightedSPLPlus10dB))
                .Select(x => new FPoint { X = x.Frequency, Y = x.AWeightedSPLPlus10dB }).ToArray();
        }
    }
}
