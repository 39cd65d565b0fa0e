/*
 * Turns a measured value range into an automatic axis range. Convert picks the data source and the
 * dB flag from the analysis type, widens the range with ToAddedMargin, and pairs each widened real
 * value with a view value from the calibrator. ToAddedMargin pushes tiny nonzero ends away from
 * zero, limits the span of dB ranges, makes wave dB ranges symmetric about zero, and then adds a
 * tenth of the span at each end.
 */
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Modules.AxisValues
{
    /// <summary>
    /// DB取得範囲を自動化する
    /// </summary>
    public class ConvertGvRangeToAuto : IConvertRange
    {
        /// <summary>
        /// 解析設定
        /// </summary>
        private Parameter prm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="prm"></param>
        public ConvertGvRangeToAuto(Parameter prm)
        {
            this.prm = prm;
        }

        /// <summary>
        /// 実測値に対して増減率を考慮する
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="isDB"></param>
        /// <param name="from"></param>
        public void ToAddedMargin(ref double min, ref double max, bool isDB, From from)
        {
            var tmpMax = max;
            var tmpMin = min;
            const double doubleMin = -1.401298464324817E-45;

            // A nonzero value whose magnitude is at or below the constant's is moved out to it,
            // keeping its sign; zero is left as it is.
            if (tmpMax < 0d && doubleMin <= tmpMax)
            {
                tmpMax = doubleMin;
            }
            else if (tmpMax > 0d && tmpMax <= (-doubleMin))
            {
                tmpMax = -doubleMin;
            }

            if (tmpMin < 0d && doubleMin <= tmpMin)
            {
                tmpMin = doubleMin;
            }
            else if (tmpMin > 0d && tmpMin <= (-doubleMin))
            {
                tmpMin = -doubleMin;
            }

            // 時間軸以外のDB表示で範囲がダイナミックレンジを超える場合は最小値を制限する
            if (isDB && from != From.Wave && (tmpMax - tmpMin) > prm.CalibrationValue.DynamicRange)
            {
                // Example: max 100, min 0 and a dynamic range of 80 give a min of 20.
                tmpMin = tmpMax - prm.CalibrationValue.DynamicRange;
            }

            // 時間軸のDB表示の場合は0を中心に上下対称にする
            if (isDB && from == From.Wave)
            {
                // The larger magnitude wins: max 30 with min -10 gives -30 to 30. A negative max,
                // such as -5 with min -20, gives -20 to 20.
                if (tmpMax < 0d)
                {
                    tmpMax = -tmpMin;
                }
                else if (System.Math.Abs(tmpMax) >= System.Math.Abs(tmpMin))
                {
                    tmpMin = -tmpMax;
                }
                else
                {
                    tmpMax = -tmpMin;
                }
            }

            var amarai = (tmpMax - tmpMin);
            // A zero span falls back to max, and then to 10, so the margin is never zero: both
            // ends at 5 give 4.5 to 5.5, and both at 0 give -1 to 1.
            amarai = amarai == 0 ? tmpMax : amarai;
            amarai = amarai == 0 ? 10 : amarai;
            // The margin is a tenth of the span on each side, so -30 to 30 becomes -36 to 36.
            var momi = System.Math.Abs(amarai / 10);

            tmpMin = tmpMin - momi;
            tmpMax = tmpMax + momi;

            min = tmpMin;
            max = tmpMax;
        }

        #region IConvertRange メンバー

        /// <summary>
        /// 渡された値域表示用の値域の変換を行います。
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public IAxisRange<IAxisValue> Convert(IAxisRange<double> range)
        {
            // Wave and AccRms map to From.Wave, Spectrogram to From.FFT, and every other type to
            // From.Level.
            var from = prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave ? From.Wave : (prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.AccRms ? From.Wave : (prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram ? From.FFT : From.Level));
            // Wave, AccRms and Level use the time-axis dB setting; every other type uses the
            // frequency-axis one.
            var isDB = prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave ? prm.Axis.IsTimeAxisDBDisplay : (prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.AccRms ? prm.Axis.IsTimeAxisDBDisplay : (prm.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level ? prm.Axis.IsTimeAxisDBDisplay : prm.Axis.IsFreqAxisDBDisplay));
            // 自動設定の場合
            var min = range.Min;
            var max = range.Max;
            // The margin is added before calibration, so the real and view values describe the
            // same widened range.
            this.ToAddedMargin(ref min, ref max, isDB, from);
            var valueRangeMin = Calibrator.Calibrator.GetCalibrationValue(prm, from, isDB, min);
            var valueRangeMax = Calibrator.Calibrator.GetCalibrationValue(prm, from, isDB, max);

            return new AxisRange<IAxisValue>()
            {
                Min = new AxisValue()
                {
                    RealValue = min,
                    ViewValue = valueRangeMin
                },
                Max = new AxisValue()
                {
                    RealValue = max,
                    ViewValue = valueRangeMax
                }
            };
        }

        #endregion
    }
}
