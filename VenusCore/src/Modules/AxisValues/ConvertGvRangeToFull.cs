/*
 * Builds a full-scale axis range for variation analysis from calibration values. The analysis type
 * selects the calibration source and whether the time-axis or frequency-axis dB setting applies.
 * The range passed in is not read; only the parameters decide the result.
 */
using System;

using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Modules.AxisValues
{
    /// <summary>
    /// 変動解析の範囲を、校正値から求めたフルスケールの軸範囲に変換するクラスです。
    /// </summary>
    public class ConvertGvRangeToFull : IConvertRange
    {
        private Parameter prm;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="prm">パラメータ。</param>
        public ConvertGvRangeToFull(Parameter prm)
        {
            // The parameter object is kept by reference, so each Convert call reads its current
            // analysis type and axis settings.
            this.prm = prm;
        }

        /// <summary>
        /// 軸の範囲を変換します。
        /// </summary>
        /// <param name="range">変換元の範囲。</param>
        /// <returns>変換後の軸の範囲。</returns>
        public IAxisRange<IAxisValue> Convert(IAxisRange<double> range)
        {
            // Wave and AccRms take calibration from Wave, Spectrogram from FFT, and any other type
            // from Level. For the dB flag, Wave, AccRms and Level use the time-axis setting, while
            // any other type, Spectrogram included, uses the frequency-axis setting.
            var type = this.prm.GvAnalysis.TimeAnalysisType;

            // 校正値の取得元
            var from = type == TimeAnalysisType.Wave ? Calibrator.From.Wave
                : type == TimeAnalysisType.AccRms ? Calibrator.From.Wave
                : type == TimeAnalysisType.Spectrogram ? Calibrator.From.FFT
                : Calibrator.From.Level;

            // dB表示かどうか
            var isDB = type == TimeAnalysisType.Wave ? this.prm.Axis.IsTimeAxisDBDisplay
                : type == TimeAnalysisType.AccRms ? this.prm.Axis.IsTimeAxisDBDisplay
                : type == TimeAnalysisType.Level ? this.prm.Axis.IsTimeAxisDBDisplay
                : this.prm.Axis.IsFreqAxisDBDisplay;

            // Each end carries a real value and a separate display label, both taken from the
            // Calibrator with the same source and dB flag.
            return new AxisRange<IAxisValue>
            {
                Min = new AxisValue
                {
                    RealValue = Calibrator.Calibrator.GetLowerAxisValue(this.prm, from, isDB),
                    ViewValue = Calibrator.Calibrator.GetLowerAxisLavel(this.prm, from, isDB)
                },
                Max = new AxisValue
                {
                    RealValue = Calibrator.Calibrator.GetUpperAxisValue(this.prm, from, isDB),
                    ViewValue = Calibrator.Calibrator.GetUpperAxisLavel(this.prm, from, isDB)
                }
            };
        }
    }
}
