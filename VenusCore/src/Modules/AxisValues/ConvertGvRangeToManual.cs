/*
 * Builds a manual y-axis range from the displayed axis limits for the current time-analysis type,
 * pairing each shown bound with its value mapped back through reverse calibration. The analysis
 * type selects the source kind, the dB flag, and whether time-axis or frequency-axis limits are
 * used. The limits are then ordered and reversed bound by bound, except for a dB waveform, whose
 * range is made symmetric about zero.
 */
using System;
using System.Linq;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calibrator;

namespace VenusCore.Gears.Modules.AxisValues
{
    /// <summary>
    /// 目盛り矩形を手動モードに変換するのに使います
    /// </summary>
    public class ConvertGvRangeToManual : IConvertRange
    {
        /// <summary>
        /// パラメータ
        /// </summary>
        private Parameter prm;

        /// <summary>
        /// 目盛り矩形を手動モードに変換するのに使います
        /// </summary>
        /// <param name="prm">パラメータ</param>
        public ConvertGvRangeToManual(Parameter prm)
        {
            this.prm = prm;
        }

        /// <summary>
        /// 変換実行
        /// </summary>
        /// <param name="range">元レンジ(プロットデータ)</param>
        /// <returns>変換後レンジ(軸データ)</returns>
        public IAxisRange<IAxisValue> Convert(IAxisRange<double> range)
        {
            // Wave and AccRms map to From.Wave, Spectrogram maps to From.FFT, and every other type
            // maps to From.Level.
            var from = prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave
                || prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.AccRms
                ? From.Wave
                : prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram
                    ? From.FFT : From.Level;

            // Wave, AccRms and Level follow the time-axis dB setting; all other types follow the
            // frequency-axis one.
            var db = (prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave
                      || prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.AccRms
                      || prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level
                      ? prm.Axis.IsTimeAxisDBDisplay : prm.Axis.IsFreqAxisDBDisplay);

            var maxP = from == From.Wave ? (db ? prm.Axis.TimeAxisYMax : prm.Axis.TimeAxisYMax)
                : prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level
                    ? prm.Axis.TimeAxisYMax : prm.Axis.FreqAxisYMax;

            // For a dB waveform the minimum is set equal to the maximum, so both view values end
            // up as TimeAxisYMax and only the real minimum differs.
            var minP = from == From.Wave ? (db ? maxP : prm.Axis.TimeAxisYMin)
                : prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level
                    ? prm.Axis.TimeAxisYMin : prm.Axis.FreqAxisYMin;

            // Ordering protects against limits entered backwards, so settings of min 10 and max -5
            // become -5 and 10.
            var values = new double[] { minP, maxP };
            minP = values.Min();
            maxP = values.Max();

            var max = 0.0;
            var min = 0.0;

            if (from == From.Wave && db != false)
            {

                max = Gears.Calibrator.Calibrator.ReverseCalibrationValue(prm, from, db, maxP);
                // The real range is symmetric here; if maxP reverses to 2.0, the real bounds are
                // -2.0 and 2.0.
                min = -max;
            }
            else
            {
                max = Gears.Calibrator.Calibrator.ReverseCalibrationValue(prm, from, db, maxP);
                // Outside the dB waveform case, each bound goes through the reverse calibration on
                // its own.
                min = Gears.Calibrator.Calibrator.ReverseCalibrationValue(prm, from, db, minP);
            }

            return new AxisRange<IAxisValue>()
            {
                Min = new AxisValue()
                {
                    RealValue = min,
                    ViewValue = minP,
                },
                Max = new AxisValue()
                {
                    RealValue = max,
                    ViewValue = maxP,
                }
            };

        }
    }
}
