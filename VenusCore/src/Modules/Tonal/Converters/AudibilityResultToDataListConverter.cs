/*
 * Converts a tonal audibility result into a list of labelled display rows. Labels come from the
 * language's data-list labels, fetched once in the constructor, and contents are formatted from
 * the model using setting's date format and decimal separator. Missing values, either a NaN number
 * or a null critical band, show as "----". After all rows are filled, CheckRelationalValues
 * overwrites the band-related rows when the model has no tones. Each call builds a new DataList
 * and changes no shared state.
 */
using System;
using System.Linq;
using VenusCore.Gears.Modules.Tonal.Models;
using VenusCore.Gears.Modules.Tonal.FunctionsWrapper;

namespace VenusCore.Gears.Modules.Tonal.Converters
{
    /// <summary>
    /// AudibilityResultをDataListに転換する。
    /// </summary>
    public class AudibilityResultToDataListConverter :
        IModelConverter<ITonalAudibilityResultModel, IApplicationSettingWrapper, IDataList<IListItem>>
    {
        //------------------------------------------------------------------------------------------//
        // #定数

        private const string DISABLE = "----";

        //------------------------------------------------------------------------------------------//
        // #変数

        private IDataList<string> categories;
        /// <summary>
        /// The language is kept only to load the labels in the constructor.
        /// </summary>
        private ILanguage language;

        //------------------------------------------------------------------------------------------//
        // #ctor

        public AudibilityResultToDataListConverter(ILanguage language)
        {
            this.language = language;
            // The labels are read once here and reused for every conversion, so later changes to
            // the language's labels do not reach this converter.
            this.categories = this.language.GetDataListLabels();
        }

        //------------------------------------------------------------------------------------------//
        // #関数

        public IDataList<IListItem> Convert(ITonalAudibilityResultModel model,
            IApplicationSettingWrapper setting)
        {
            var dataList = new DataList<IListItem>();
            // Numbers are formatted with the current culture and any "." is then replaced by this
            // separator; 12.5 with IsDot false becomes "12,5".
            var point = setting.IsDot ? "." : ",";

            // Fomart
            var format_dB = "0.00";
            // format_dB gives two decimals, such as 12.5 to "12.50", and format_1 gives one, such
            // as 1000 to "1000.0".
            var format_1 = "0.0";

            // UI
            dataList.DateTime = new ListItem();
            // Every row object is created before the loop below assigns labels to it, because each
            // assignment dereferences its row.
            dataList.File = new ListItem();
            dataList.SamplingFrequency = new ListItem();
            dataList.FFT = new ListItem();
            dataList.MeasuringTime = new ListItem();
            dataList.AverageNumber = new ListItem();
            dataList.TimeWindow = new ListItem();
            dataList.TimeWeighting = new ListItem();
            dataList.FrequencyWeighting = new ListItem();
            dataList.EffectiveFrequencyBandWidth = new ListItem();
            dataList.FrequencyResolution = new ListItem();
            dataList.ToneSeekCriterion = new ListItem();
            dataList.RegressionRangeForMaskingNoise = new ListItem();
            dataList.CriticalBand = new ListItem();
            dataList.CenterFrequencyOfTheCriticalBand = new ListItem();
            dataList.TonalLevel = new ListItem();
            dataList.AverageNoiseLevel = new ListItem();
            dataList.MaskingNoiseLevel = new ListItem();
            dataList.LptMinusLpn = new ListItem();
            dataList.TonalAudibility = new ListItem();
            dataList.Adjustment = new ListItem();
            dataList.NumberOfTones = new ListItem();

            // UI
            {
                dataList.DateTime.Categories = this.categories.DateTime;
                dataList.File.Categories = this.categories.File;
                dataList.SamplingFrequency.Categories = this.categories.SamplingFrequency;
                dataList.FFT.Categories = this.categories.FFT;
                dataList.MeasuringTime.Categories = this.categories.MeasuringTime;
                dataList.AverageNumber.Categories = this.categories.AverageNumber;
                dataList.TimeWindow.Categories = this.categories.TimeWindow;
                dataList.TimeWeighting.Categories = this.categories.TimeWeighting;
                dataList.FrequencyWeighting.Categories = this.categories.FrequencyWeighting;
                dataList.EffectiveFrequencyBandWidth.Categories = this.categories.EffectiveFrequencyBandWidth;
                dataList.FrequencyResolution.Categories = this.categories.FrequencyResolution;
                dataList.ToneSeekCriterion.Categories = this.categories.ToneSeekCriterion;
                dataList.RegressionRangeForMaskingNoise.Categories = this.categories.RegressionRangeForMaskingNoise;
                dataList.CriticalBand.Categories = this.categories.CriticalBand;
                dataList.CenterFrequencyOfTheCriticalBand.Categories = this.categories.CenterFrequencyOfTheCriticalBand;
                dataList.TonalLevel.Categories = this.categories.TonalLevel;
                dataList.AverageNoiseLevel.Categories = this.categories.AverageNoiseLevel;
                dataList.MaskingNoiseLevel.Categories = this.categories.MaskingNoiseLevel;
                dataList.LptMinusLpn.Categories = this.categories.LptMinusLpn;
                dataList.TonalAudibility.Categories = this.categories.TonalAudibility;
                dataList.Adjustment.Categories = this.categories.Adjustment;
                dataList.NumberOfTones.Categories = this.categories.NumberOfTones;

                // The date text comes from the setting's own formatter rather than from the number
                // formats above.
                dataList.DateTime.Contents = setting.DateTimeFormat(model.DateTime);
                dataList.File.Contents = model.FileName;
                dataList.SamplingFrequency.Contents = model.SamplingFrequency.ToString() + " Hz";
                dataList.FFT.Contents = model.AnalysisParameters.PointCount.ToString() + " points ";
                dataList.MeasuringTime.Contents = model.AnalysisParameters.MeasuringTime.TotalSeconds.ToString().Replace(".", point) + " sec ";
                dataList.AverageNumber.Contents = model.AnalysisParameters.AverageNumber.ToString();
                dataList.TimeWindow.Contents = model.AnalysisParameters.TimeWindow;
                dataList.TimeWeighting.Contents = model.AnalysisParameters.TimeWeighting;
                dataList.FrequencyWeighting.Contents = model.AnalysisParameters.FrequencyWeighting;
                // Bandwidth and resolution use two decimals; the criterion and regression range
                // use the default ToString with only the separator swapped.
                dataList.EffectiveFrequencyBandWidth.Contents = model.AnalysisParameters.EffectiveFrequencyBandwidth.ToString(format_dB).Replace(".", point) + " Hz";
                dataList.FrequencyResolution.Contents = model.AnalysisParameters.FrequencyResolution.ToString(format_dB).Replace(".", point) + " Hz";
                dataList.ToneSeekCriterion.Contents = model.AnalysisParameters.ToneSeekCriterion.ToString().Replace(".", point) + " dB";
                dataList.RegressionRangeForMaskingNoise.Contents = "± " + model.AnalysisParameters.RegressionRange.ToString().Replace(".", point) + " critical band";
                // A null critical band shows "----"; otherwise both edges are written, such as
                // "100.0 Hz to 200.0 Hz ".
                dataList.CriticalBand.Contents = model.CriticalBand == null ? DISABLE : model.CriticalBand.From.ToString(format_1).Replace(".", point) + " Hz to " + model.CriticalBand.To.ToString(format_1).Replace(".", point) + " Hz ";
                // Each NaN check applies only to its own field, so one missing level does not
                // blank the others.
                dataList.CenterFrequencyOfTheCriticalBand.Contents = double.IsNaN(model.CenterFrequency) ? DISABLE : model.CenterFrequency.ToString(format_1).Replace(".", point) + " Hz ";
                dataList.TonalLevel.Contents = double.IsNaN(model.TonalLevel) ? DISABLE : model.TonalLevel.ToString(format_1).Replace(".", point) + " dB ";
                dataList.AverageNoiseLevel.Contents = double.IsNaN(model.AverageNoiseLevel) ? DISABLE : model.AverageNoiseLevel.ToString(format_1).Replace(".", point) + " dB ";
                dataList.MaskingNoiseLevel.Contents = double.IsNaN(model.MaskingNoiseLevel) ? DISABLE : model.MaskingNoiseLevel.ToString(format_1).Replace(".", point) + " dB ";
                dataList.LptMinusLpn.Contents = double.IsNaN(model.LptMinusLpn) ? DISABLE : model.LptMinusLpn.ToString(format_1).Replace(".", point) + " dB ";
                dataList.TonalAudibility.Contents = double.IsNaN(model.TonalAudibility) ? DISABLE : model.TonalAudibility.ToString(format_1).Replace(".", point) + " dB ";
                dataList.Adjustment.Contents = double.IsNaN(model.Adjustment) ? DISABLE : model.Adjustment.ToString(format_1).Replace(".", point) + " dB ";
                // The tone count is written as a plain integer and also sets how many tone rows
                // are created below.
                dataList.NumberOfTones.Contents = model.NumberOfTones.ToString();

                // The tones are copied to an array so the rows can index them; it must hold at
                // least NumberOfTones entries.
                var tones = model.ToneInTheCriticalBand.ToArray();
                // Select is deferred, so the rows are built when the list is enumerated; the first
                // tone label acts as a format template filled with a 1-based index, so the first
                // row uses 1.
                dataList.TonesInTheCriticalBand = Enumerable.Range(0, model.NumberOfTones).Select(i => new ListItem()
                {
                    Categories = string.Format(categories.TonesInTheCriticalBand.First(), i + 1),
                    Contents = tones[i].Frequency.ToString(format_1).Replace(".", point) + " Hz, " +
                        tones[i].Value.ToString(format_1).Replace(".", point) + " dB "
                });
            }

            // 特殊
            this.CheckRelationalValues(model, dataList);

            // The returned list already holds the no-tone overrides.
            return dataList;
        }

        /// <summary>
        /// This runs after all rows are filled, so its "----" values replace any numbers written
        /// earlier.
        /// </summary>
        private void CheckRelationalValues(ITonalAudibilityResultModel model, DataList<IListItem> dateList)
        {
            // トーンがない場合
            if (model.NumberOfTones == 0)
            {
                // With zero tones, every critical-band and level row is blanked, even when the
                // model holds numbers for them; the tone count row still shows 0.
                dateList.CriticalBand.Contents = DISABLE;
                dateList.CenterFrequencyOfTheCriticalBand.Contents = DISABLE;
                dateList.TonalLevel.Contents = DISABLE;
                dateList.AverageNoiseLevel.Contents = DISABLE;
                dateList.MaskingNoiseLevel.Contents = DISABLE;
                dateList.LptMinusLpn.Contents = DISABLE;
                dateList.TonalAudibility.Contents = DISABLE;
                dateList.Adjustment.Contents = DISABLE;
            }
        }
    }
}
