/*
 * Parses a fixed-layout text report of a tonal audibility analysis into a
 * TonalAudibilityResultModel. Convert reads the first nineteen lines one by one, each with a known
 * separator and known column positions. ParseLine splits each line and keeps the text after any
 * colon in the picked fields. Numbers are pulled out with ExtractNumber when a field carries a
 * unit, parsed with the injected format provider, or passed to the injected ignore-value converter
 * for level fields. Every line after the nineteenth is read as a tone frequency and value pair
 * until the stream ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using VenusCore.Gears.Modules.Tonal.Models;


namespace VenusCore.Gears.Modules.Tonal.Converters
{
    /// <summary>オーディビリティタイプ判定処理 クラスの機能を提供します。</summary>
    public class TonalAudibilityResultConverter : ITextConverter<ITonalAudibilityResultModel>
    {
        /// <summary>
        /// Turns level and audibility strings into doubles while allowing for values to be ignored;
        /// Adjustment does not use it and goes through double.Parse instead.
        /// </summary>
        private IIgnoreValueConverter<string, double> ignoreConverter;
        /// <summary>数値表現のオブジェクトの書式情報を指定するオブジェクトを取得または設定します。</summary>
        private IFormatProvider formatProvider;

        /// <summary>
        /// TonalAudibilityResultConverter クラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="formatProvider">フォーマット設定</param>
        /// <param name="ignoreConverter">無効値を考慮して文字列を数値に変換するコンバーター</param>
        public TonalAudibilityResultConverter(IFormatProvider formatProvider, IIgnoreValueConverter<string, double> ignoreConverter)
        {
            this.formatProvider = formatProvider;
            this.ignoreConverter = ignoreConverter;
        }

        /// <summary>
        /// ストリームリーダーを指定して評価を行い、結果値を取得します。
        /// </summary>
        /// <param name="reader">検索用のストリームリーダー</param>
        /// <returns>取得した結果値</returns>
        public ITonalAudibilityResultModel Convert(StreamReader reader)
        {
            var record = new TonalAudibilityResultModel();
            // The first report line holds date, file name and sampling frequency in its first
            // three comma-separated fields. ExtractNumber pulls the digits out of the third, so a
            // field such as "48000Hz" gives 48000.
            var data = reader.ReadLine();
            var columnsOfRow1 = ParseLine(data, ',', 0, 1, 2);
            record.DateTime = DateTime.Parse(columnsOfRow1[0]);
            record.FileName = columnsOfRow1[1];
            record.SamplingFrequency = int.Parse(ExtractNumber(columnsOfRow1[2]));
            // The second line is split on spaces, and because empty entries are dropped, a run of
            // spaces counts as one. Words 3, 7, 8 and 11 give the point count, the measuring time
            // value, its unit and the average number.
            var row2 = ParseLine(reader.ReadLine(), ' ', 3, 7, 8, 11);
            var measurementconditionRecord = new AnalysisParameters();
            record.AnalysisParameters = measurementconditionRecord;
            measurementconditionRecord.PointCount = int.Parse(ExtractNumber(row2[0]));
            measurementconditionRecord.MeasuringTime = ToTimeSpan(row2[1], row2[2]);
            measurementconditionRecord.AverageNumber = int.Parse(ExtractNumber(row2[3]));
            var row3 = ParseLine(reader.ReadLine(), ' ', 2, 5, 8);
            // Splitting on spaces leaves commas attached to the words, so they are stripped here.
            measurementconditionRecord.TimeWindow = row3[0].Replace(",", string.Empty).Trim();
            measurementconditionRecord.TimeWeighting = row3[1].Replace(",", string.Empty).Trim();
            measurementconditionRecord.FrequencyWeighting = row3[2].Replace(",", string.Empty).Trim();
            var row4 = ParseLine(reader.ReadLine(), ',', 1, 3);
            measurementconditionRecord.EffectiveFrequencyBandwidth = double.Parse(ExtractNumber(row4[0]), formatProvider);
            measurementconditionRecord.FrequencyResolution = double.Parse(ExtractNumber(row4[1]), formatProvider);
            var row5 = ParseLine(reader.ReadLine(), ',', 0, 1);
            // ExtractNumber keeps only digits and one decimal part and drops any sign, so this
            // value is never negative.
            double toneSeekCriterion = double.Parse(ExtractNumber(row5[0]), formatProvider);
            //小数部があれば小数第2位まで、なければ小数第1位までの値にします
            decimal toneSeekC = toneSeekCriterion - (int)toneSeekCriterion > 0 ? decimal.Parse(toneSeekCriterion.ToString("0.00")) : decimal.Parse(toneSeekCriterion.ToString("0.0"));
            // For 1.5 the fraction test passes and "0.00" gives 1.50m; for 2 it fails and "0.0"
            // gives 2.0m. The decimal therefore carries a scale of one or two places.
            measurementconditionRecord.ToneSeekCriterion = toneSeekC;
            double regressionRange = double.Parse(ExtractNumber(row5[1]), formatProvider);
            //小数部があれば小数第2位まで、なければ小数第1位までの値にします
            decimal regressionR = regressionRange - (int)regressionRange > 0 ? decimal.Parse(regressionRange.ToString("0.00")) : decimal.Parse(regressionRange.ToString("0.0"));
            measurementconditionRecord.RegressionRange = regressionR;

            // The sixth and seventh lines are read only to move past them, since ParseLine with no
            // column numbers returns an empty array. Every ReadLine here assumes the line exists,
            // because a null line makes Split throw.
            var row6 = ParseLine(reader.ReadLine(), ',');
            var row7 = ParseLine(reader.ReadLine(), ',');
            var row8 = ParseLine(reader.ReadLine(), ',', 1, 3);
            // The eighth line gives the critical band's lower and upper bounds in its second and
            // fourth fields.
            record.CriticalBand = new Range<double>()
            {
                From = double.Parse(row8[0], formatProvider),
                To = double.Parse(row8[1], formatProvider)
            };
            var row9 = ParseLine(reader.ReadLine(), ',', 1);
            record.CenterFrequency = double.Parse(row9[0], formatProvider);
            var row10 = ParseLine(reader.ReadLine(), ',');
            var row11 = ParseLine(reader.ReadLine(), ',', 1);
            // Each level goes through the ignore-value converter, so the converter decides what a
            // value to be ignored in the report becomes.
            record.TonalLevel = ignoreConverter.Convert(row11[0]);
            var row12 = ParseLine(reader.ReadLine(), ',', 1);
            record.AverageNoiseLevel = ignoreConverter.Convert(row12[0]);
            var row13 = ParseLine(reader.ReadLine(), ',', 1);
            record.MaskingNoiseLevel = ignoreConverter.Convert(row13[0]);
            var row14 = ParseLine(reader.ReadLine(), ',', 1);
            record.LptMinusLpn = ignoreConverter.Convert(row14[0]);
            var row15 = ParseLine(reader.ReadLine(), ',');
            var row16 = ParseLine(reader.ReadLine(), ',', 1);
            record.TonalAudibility = ignoreConverter.Convert(row16[0]);
            var row17 = ParseLine(reader.ReadLine(), ',', 1);
            record.Adjustment = double.Parse(row17[0], formatProvider);
            var row18 = ParseLine(reader.ReadLine(), ',');
            var row19 = ParseLine(reader.ReadLine(), ',', 1);
            // NumberOfTones is stored as read. The loop below does not use it and takes as many
            // tone lines as the stream holds.
            record.NumberOfTones = int.Parse(row19[0]);

            var tones = new List<Tone>();
            record.ToneInTheCriticalBand = tones;

            // Peek returns -1 at the end of the stream, which stops the loop. Each remaining line
            // must have at least four nonempty comma-separated fields, with the second giving the
            // frequency and the fourth the value.
            while (reader.Peek() > 0)
            {
                var row20 = ParseLine(reader.ReadLine(), ',', 1, 3);
                var tone = new Tone()
                {
                    Frequency = double.Parse(row20[0], formatProvider),
                    Value = double.Parse(row20[1], formatProvider)
                };
                tones.Add(tone);
            }

            return record;
        }
        /// <summary>数値を抽出します</summary>
        /// <param name="p">抽出対象の文字列</param>
        /// <returns>抽出した文字列の数値を格納した文字列</returns>
        private string ExtractNumber(string p)
        {
            var result = string.Empty;
            // The pattern captures the first run of digits with an optional decimal part:
            // "44100Hz" gives "44100", "12.5dB" gives "12.5" and "-3" gives "3". With no digits
            // the result is empty, and the caller's Parse then throws FormatException.
            var regex = new Regex("[^0-9]*(?<numbers>[0-9]+(\\.[0-9]+)?)[^0-9]*");
            if (regex.IsMatch(p))
            {
                result = regex.Match(p).Groups["numbers"].Value;
            }
            return result;
        }

        /// <summary>
        /// 名前が文字列と一致する列挙値を返します。一致しない場合は先頭の列挙値を返します。
        /// </summary>
        /// <typeparam name="TEnum">列挙型</typeparam>
        /// <param name="text">変換元の文字列</param>
        /// <returns>結果</returns>
        private TEnum ToEnumValue<TEnum>(string text)
        {
            // The first declared value is the fallback. Names are compared case-sensitively under
            // the current culture, and a match replaces the fallback.
            TEnum result = Enum.GetValues(typeof(TEnum)).Cast<TEnum>().First();
            foreach (var name in Enum.GetNames(typeof(TEnum)))
            {
                if (string.Compare(name, text) == 0)
                {
                    result = (TEnum)Enum.Parse(typeof(TEnum), name);
                }
            }
            return result;
        }
        /// <summary>
        /// <para>数値と単位から時間間隔を返却します。</para>
        /// </summary>
        /// <param name="text">取得する数値</param>
        /// <param name="unit">取得する単位</param>
        /// <returns>変換した時間間隔</returns>
        private TimeSpan ToTimeSpan(string text, string unit)
        {
            // For example, "2" with "min" gives a two-minute TimeSpan, while "2" with any other
            // unit gives two seconds.
            var getMethod = GetFromMethod(unit);
            var number = double.Parse(text, formatProvider);

            return getMethod(number);
        }
        /// <summary>単位に応じた時間間隔の変換メソッドを取得します。</summary>
        /// <param name="unit">取得する単位</param>
        /// <returns>数値を時間間隔に変換するメソッド</returns>
        private Func<double, TimeSpan> GetFromMethod(string unit)
        {
            // Only an exact, case-sensitive "min" selects minutes; "sec" and every other text,
            // including "Min", fall back to seconds.
            if (string.Compare(unit, "sec") == 0)
            {
                //秒単位で返却します
                return TimeSpan.FromSeconds;
            }
            else if (string.Compare(unit, "min") == 0)
            {
                //分単位で返却します
                return TimeSpan.FromMinutes;
            }
            //秒単位で返却します
            return TimeSpan.FromSeconds;
        }
        /// <summary>
        /// Splits on one separator with empty entries removed, then picks the requested zero-based
        /// columns in the given order and runs each through CompareColon. An index past the last
        /// column throws IndexOutOfRangeException.
        /// </summary>
        private string[] ParseLine(string line, char separator, params int[] columnNumbers)
        {
            var columns = line.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            var texts = columnNumbers.Select(i => { return CompareColon(columns[i]); }).ToArray();
            return texts;
        }
        /// <summary>「:」の含まれている場所を指定し、文字列解析します。</summary>
        /// <param name="text">分割対象</param>
        /// <returns>結果</returns>
        private string CompareColon(string text)
        {
            // IndexOf returns -1 when there is no colon, so Substring(0) keeps the whole text.
            // Otherwise everything after the first colon is kept, so "Fs: 48000Hz" becomes
            // "48000Hz" after trimming.
            var index = text.IndexOf(":");
            var result = text.Substring(index + 1).ToString();
            return result.Trim();
        }
    }
}
