/*
 * Reads Tonal Audibility (Color) text into a model and extracts chart points from it. Convert
 * skips the first line, then splits each following line at commas and converts fields 0 to 10, in
 * fixed order, through the injected ignore-value converter into one record. The Extract methods
 * pair each record's Freq with one column, drop the records where that column is NaN, and return
 * arrays that TonalSeriesFactory turns into series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Modules.Tonal.Models;

namespace VenusCore.Gears.Modules.Tonal.Converters
{
    /// <summary>
    /// TonalAudibilityColorConverterクラス
    /// </summary>
    public class TonalAudibilityColorConverter : ITonalAudibilityColorConverter, ITextConverter<ITonalAudibilityColorModel>
    {
        /// <summary>
        /// Maps each text field to a double and is shared by all eleven columns of every line.
        /// </summary>
        private IIgnoreValueConverter<string, double> ignoreConverter;

        /// <summary>
        /// TonalAudibilityColorConverterのコンストラクタ
        /// </summary>
        /// <param name="ignoreConverter">読み取り無効の値用の変換機</param>
        public TonalAudibilityColorConverter(IIgnoreValueConverter<string, double> ignoreConverter)
        {
            this.ignoreConverter = ignoreConverter;
        }

        /// <summary>
        /// Tonal Audibility(Color)の読み込みを行う
        /// </summary>
        /// <param name="reader">StreamReader</param>
        /// <returns>TonalAudibilityColorModel</returns>
        public ITonalAudibilityColorModel Convert(StreamReader reader)
        {
            // ToArray drains the lazy ConvertRecords at once, so the reader is read to its end
            // inside this call and must still be open.
            return new TonalAudibilityColorModel() { Records = ConvertRecords(reader).ToArray() };
        }

        private IEnumerable<ITonalAudibilityColorRecord> ConvertRecords(StreamReader reader)
        {
            // The skipped first line is never parsed; an empty stream yields an empty Records
            // array.
            reader.ReadLine(); //１行読み飛ばし

            while (reader.Peek() > -1)
            {
                var line = reader.ReadLine();
                // This is a plain comma split with no quoting. A line with fewer than 11 fields
                // throws IndexOutOfRangeException, and so does an empty line, which yields a
                // single empty field. Any extra fields are ignored.
                var texts = line.Split(',');

                TonalAudibilityColorRecord newRecord = new TonalAudibilityColorRecord();

                newRecord.Freq = ignoreConverter.Convert(texts[0]);
                newRecord.FinalNoisePouse = ignoreConverter.Convert(texts[1]);
                newRecord.BwNoisePouse = ignoreConverter.Convert(texts[2]);
                newRecord.FwNoisePouse = ignoreConverter.Convert(texts[3]);
                newRecord.Over6dB = ignoreConverter.Convert(texts[4]);
                newRecord.Spectrum = ignoreConverter.Convert(texts[5]);
                newRecord.Ltone = ignoreConverter.Convert(texts[6]);
                newRecord.Lmasking = ignoreConverter.Convert(texts[7]);
                newRecord.DeltaLta = ignoreConverter.Convert(texts[8]);
                newRecord.Kt = ignoreConverter.Convert(texts[9]);
                newRecord.RegLine = ignoreConverter.Convert(texts[10]);
                // NaN becomes -9999.0, so ExtractRegressionLinePoints never drops a record; for
                // example, a NaN RegLine at Freq 500 is plotted as (500, -9999).
                newRecord.RegLine = Double.IsNaN(newRecord.RegLine) ? -9999.0 : newRecord.RegLine;

                yield return newRecord;
            }
        }

        /// <summary>
        /// TonalAudibilityColorModelからスペクトルの座標を取り出す
        /// </summary>
        /// <param name="model">TonalAudibilityColorModel</param>
        /// <returns>FPointのコレクション</returns>
        public IEnumerable<FPoint> ExtractSpectrumPoints(ITonalAudibilityColorModel model)
        {
            // Records keep their file order, and the array result lets callers enumerate X and Y
            // separately without running the filter again.
            return model.Records.Where(x => !Double.IsNaN(x.Spectrum)).Select(x => new FPoint { X = x.Freq, Y = x.Spectrum }).ToArray();
        }

        /// <summary>
        /// TonalAudibilityColorModelからトーン値の座標を取り出す
        /// </summary>
        /// <param name="model">TonalAudibilityColorModel</param>
        /// <returns>FPointのコレクション</returns>
        public IEnumerable<FPoint> ExtractToneLevelPoints(ITonalAudibilityColorModel model)
        {
            return model.Records.Where(x => !Double.IsNaN(x.Ltone)).Select(x => new FPoint { X = x.Freq, Y = x.Ltone }).ToArray();
        }

        /// <summary>
        /// TonalAudibilityColorModelから回帰直線の座標を取り出す
        /// </summary>
        /// <param name="model">TonalAudibilityColorModel</param>
        /// <returns>FPointのコレクション</returns>
        public IEnumerable<FPoint> ExtractRegressionLinePoints(ITonalAudibilityColorModel model)
        {
            return model.Records.Where(x => !Double.IsNaN(x.RegLine)).Select(x => new FPoint { X = x.Freq, Y = x.RegLine }).ToArray();
        }

        /// <summary>
        /// TonalAudibilityColorModelから範囲カーソルの座標を取り出す
        /// </summary>
        /// <param name="model">TonalAudibilityColorModel</param>
        /// <returns>FPointのコレクション</returns>
        public IEnumerable<FPoint> ExtractRangeOver6dBPoints(ITonalAudibilityColorModel model)
        {
            return model.Records.Where(x => !Double.IsNaN(x.Over6dB)).Select(x => new FPoint { X = x.Freq, Y = x.Over6dB }).ToArray();
        }
    }
}
