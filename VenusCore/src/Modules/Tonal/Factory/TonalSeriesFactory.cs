/*
 * Fills five chart series, supplied once at construction, with the points of a Tonal Audibility
 * Color model and a Tones model. Make first clears every series. MakeSeries then takes the
 * spectrum, tone, regression-line and over-6dB points from the Color converter and the ASPL +10 dB
 * points from the Tones converter, and adds each set as X and Y arrays. The same series instances
 * are reused and returned on every call, so each Make overwrites what the previous one put in
 * them. Only the +10 dB points are limited to the X-axis range.
 */
using System.Collections.Generic;
using System.Linq;
using Steema.TeeChart.Styles;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Modules.AxisValues;
using VenusCore.Gears.Modules.Tonal.Converters;
using VenusCore.Gears.Modules.Tonal.Models;

namespace VenusCore.Gears.Modules.Tonal.Factory
{
    /// <summary>
    /// TonalSeriesFactoryクラス
    /// </summary>
    public class TonalSeriesFactory : ITonalSeriesFactory
    {
        /// <summary>
        /// Converters that turn the two models into FPoint collections for the series below.
        /// </summary>
        private ITonalAudibilityColorConverter tonalAudibilityColorConverter;
        private ITonalAudibilityTonesConverter tonalAudibilityTonesConverter;
        /// <summary>
        /// Series held for the life of this object; this class only clears and refills them, and
        /// Make returns them in the order spectrum, tone, regression line, over 6 dB, +10 dB.
        /// </summary>
        private Series spectrumSeries;
        private Series toneSeries;
        private Series regLineSeries;
        private Series over6dBSeries;
        private Series ASPL10dBSeries;

        /// <summary>
        /// TonalSeriesFactoryのコンストラクタ
        /// </summary>
        /// <param name="tonalAudibilityColorConverter">Tonal Audibility(Color)のコンバータ</param>
        /// <param name="tonalAudibilityTonesConverter">Tonal Audibility(Tones)のコンバータ</param>
        /// <param name="spectrumSeries">スペクトルのシリーズ</param>
        /// <param name="toneSeries">トーン値のシリーズ</param>
        /// <param name="regLineSeries">回帰直線のシリーズ</param>
        /// <param name="over6dBSeries">範囲カーソルのシリーズ</param>
        /// <param name="ASPL10dBSeries">+10dBのシリーズ</param>
        public TonalSeriesFactory(
            ITonalAudibilityColorConverter tonalAudibilityColorConverter,
            ITonalAudibilityTonesConverter tonalAudibilityTonesConverter,
            Series spectrumSeries,
            Series toneSeries,
            Series regLineSeries,
            Series over6dBSeries,
            Series ASPL10dBSeries)
        {
            this.tonalAudibilityColorConverter = tonalAudibilityColorConverter;
            this.tonalAudibilityTonesConverter = tonalAudibilityTonesConverter;
            this.spectrumSeries = spectrumSeries;
            this.toneSeries = toneSeries;
            this.regLineSeries = regLineSeries;
            this.over6dBSeries = over6dBSeries;
            this.ASPL10dBSeries = ASPL10dBSeries;
        }

        /// <summary>
        /// シリーズの作成を行う
        /// </summary>
        /// <param name="tonalAudibilityColorModel">Tonal Audibility(Color)のモデル</param>
        /// <param name="tonalAudibilityTonesModel">Tonal Audibility(Tones)のモデル</param>
        /// <param name="xRange">X軸の範囲</param>
        /// <returns>作成されたシリーズ</returns>
        public IEnumerable<Series> Make(
            ITonalAudibilityColorModel tonalAudibilityColorModel, ITonalAudibilityTonesModel tonalAudibilityTonesModel, IAxisRange<IAxisValue> xRange)
        {
            // Clearing before filling keeps Add from appending to the points left by an earlier
            // call.
            ClearAll();
            MakeSeries(tonalAudibilityColorModel, tonalAudibilityTonesModel, xRange);
            return new Series[] { spectrumSeries, toneSeries, regLineSeries, over6dBSeries, ASPL10dBSeries };
        }

        /// <summary>
        /// シリーズを作る
        /// </summary>
        /// <param name="tonalAudibilityColorModel">Tonal Audibility(Color)のモデル</param>
        /// <param name="tonalAudibilityTonesModel">Tonal Audibility(Tones)のモデル</param>
        /// <param name="xRange">X軸の範囲</param>    
        private void MakeSeries(
            ITonalAudibilityColorModel tonalAudibilityColorModel, ITonalAudibilityTonesModel tonalAudibilityTonesModel, IAxisRange<IAxisValue> xRange)
        {
            var spectrumData = tonalAudibilityColorConverter.ExtractSpectrumPoints(tonalAudibilityColorModel);
            var toneData = tonalAudibilityColorConverter.ExtractToneLevelPoints(tonalAudibilityColorModel);
            var regLineData = tonalAudibilityColorConverter.ExtractRegressionLinePoints(tonalAudibilityColorModel);
            var over6dBData = tonalAudibilityColorConverter.ExtractRangeOver6dBPoints(tonalAudibilityColorModel);
            // Bounds on RealValue are inclusive: with Min 20 and Max 20000, points at X=20 and
            // X=20000 stay and X=25000 is dropped. This Where is lazy and runs twice below, once
            // for X and once for Y.
            var ASPL10dBData = tonalAudibilityTonesConverter.ExtractASPLPlus10dBPoints(tonalAudibilityTonesModel).Where(x => xRange.Min.RealValue <= x.X && x.X <= xRange.Max.RealValue);

            // Add takes X and Y arrays paired by index, so both are projected from the same
            // sequence in the same order.
            spectrumSeries.Add(spectrumData.Select(x => x.X).ToArray(), spectrumData.Select(x => x.Y).ToArray());
            toneSeries.Add(toneData.Select(x => x.X).ToArray(), toneData.Select(x => x.Y).ToArray());
            regLineSeries.Add(regLineData.Select(x => x.X).ToArray(), regLineData.Select(x => x.Y).ToArray());
            over6dBSeries.Add(over6dBData.Select(x => x.X).ToArray(), over6dBData.Select(x => x.Y).ToArray());
            ASPL10dBSeries.Add(ASPL10dBData.Select(x => x.X).ToArray(), ASPL10dBData.Select(x => x.Y).ToArray());
        }

        /// <summary>
        /// すべてのデータを削除する
        /// </summary>
        private void ClearAll()
        {
            spectrumSeries.Clear();
            toneSeries.Clear();
            regLineSeries.Clear();
            over6dBSeries.Clear();
            ASPL10dBSeries.Clear();
        }
    }
}
