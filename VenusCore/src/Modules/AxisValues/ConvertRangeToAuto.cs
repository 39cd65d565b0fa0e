/*
 * Turns an auto axis range into calibrated axis values. Convert picks the conversion unit and the
 * dB flag from the time analysis type. ToAddedMargin then widens the raw min and max, and both
 * ends go through the calibrator.
 */
namespace VenusCore.Gears.Modules.AxisValues
{
    using System;
    using System.Linq;
    using VenusCore.Gears.Calibrator;
    using VenusCore.Gears.Parameters;

    /// <summary>
    /// 解析設定値から、単位換算された軸最大最小値を算出
    /// </summary>
    public class ConvertRangeToAuto : IConvertRange
    {
		/// <summary>
		/// Analysis parameters read on each call for the analysis type, the dB flags, the dynamic
		/// range and calibration.
		/// </summary>
		private VenusCore.Gears.Parameters.Parameter prm;
        
        // 初期化メソッド：入力元となる解析パラメータを設定する
        public ConvertRangeToAuto( Parameters.Parameter prm)
        {
            // パラメータをメンバに格納
            this.prm=prm; 
        }

        /// <summary>
        /// 軸レンジを余分に取るためのメソッド
        /// </summary>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <param name="isDB">DB表示している場合はTrue</param>
        /// <param name="from">相対値(ダミーのRelative、Level、Spectrogram)</param>
        public void ToAddedMargin(ref double min, ref double max, bool isDB, From from)
        {
            // Working copies, so that min and max are written back only after every step.
            var tmpMax = max;
            var tmpMin = min;
            // オートレンジで、工学値がSplかVibの時、真の最大最小点にマージンを付ける
            // 最大最小が真逆の符号を取っているとき、最大は-1.401298464324817E-45へ、最小は1.401298464324817E-45となる
            // 同符号を取っているときは最大、最小ともに1.401298464324817E-45となる

            // ゼロかそれに近いときは範囲を設定しないので、値をそのまま残す
            if (tmpMax < 0 && -1.401298464324817E-45 <= tmpMax)
            {
                tmpMax = -1.401298464324817E-45;
            }
            else if (tmpMax > 0 && tmpMax <= 1.401298464324817E-45)
            {
                tmpMax = 1.401298464324817E-45;
            }

			if (tmpMin < 0 && -1.401298464324817E-45 <= tmpMin)
            {
                tmpMin = -1.401298464324817E-45;
            }
            else if (tmpMin > 0 && tmpMin <= 1.401298464324817E-45)
            {
                tmpMin = 1.401298464324817E-45;
            }

			// In dB, except for Wave, the span is capped at the dynamic range: max 100, min 10 and
			// a dynamic range of 60 give min 40.
			if (isDB && (from != From.Wave) && tmpMax - tmpMin > this.prm.CalibrationValue.DynamicRange)
            {
				tmpMin = tmpMax - this.prm.CalibrationValue.DynamicRange;
            }

			// Wave in dB is made symmetric about zero: max 5, min -8 becomes -8..8, and an
			// all-negative pair such as -10..-2 becomes -10..10.
			if (from == From.Wave)
            {
                if (isDB)
                {
					if (tmpMax < 0)
                    {
						tmpMax = -tmpMin;
                    }
					else if (Math.Abs(tmpMax) >= Math.Abs(tmpMin))
                    {
                        // 正負の絶対値が、最大値の絶対値以上の時
						tmpMin = -tmpMax; 
                    }
                    else
                    {
						tmpMax = -tmpMin;
                    }
                }
            }

            var range = tmpMax - tmpMin;
            // A zero span falls back to max itself, and if that is also zero it falls back to 10,
            // so flat data still gets a margin.
            range = range == 0 ? tmpMax : range;
            range = range == 0? 10 : range;

            // A tenth of the span goes on each side: 40..100 becomes 34..106.
            double reFac = Math.Abs(range / 10); // Relativeは絶対値で返す
			tmpMin = tmpMin - reFac;
			tmpMax = tmpMax + reFac;
            min = tmpMin;
            max = tmpMax;
        }

		public IAxisRange<IAxisValue> Convert(IAxisRange<double> range)
		{
			// Wave maps to Wave, Spectrogram to FFT, and any other type to Level.
			From convUnit = (From)(this.prm.Analysis.TimeAnalysisType == TimeAnalysisType.Wave ?
                      From.Wave : this.prm.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram ? From.FFT : From.Level);

			// Wave and Level follow the time-axis dB setting; every other type follows the
			// frequency-axis one.
			bool isDB = this.prm.Analysis.TimeAnalysisType == TimeAnalysisType.Wave ?
							this.prm.Axis.IsTimeAxisDBDisplay : this.prm.Analysis.TimeAnalysisType == TimeAnalysisType.Level ?
							this.prm.Axis.IsTimeAxisDBDisplay : this.prm.Axis.IsFreqAxisDBDisplay;

			var minViewValue = range.Min;
			var maxViewValue = range.Max;
			// The margin is applied before calibration, so the calibrated ends include it.
			this.ToAddedMargin(ref minViewValue, ref maxViewValue, isDB, convUnit);

			var minRealValue = Calibrator.GetCalibrationValue(this.prm, convUnit, isDB, minViewValue);
			var maxRealValue = Calibrator.GetCalibrationValue(this.prm, convUnit, isDB, maxViewValue);

			// RealValue receives the margin-adjusted values and ViewValue the calibrated ones.
			return new AxisRange<IAxisValue>
			{
				Min = new AxisValue 
				{ 
					RealValue = minViewValue, 
					ViewValue = minRealValue 
				},
				Max = new AxisValue 
				{ 
					RealValue = maxViewValue, 
					ViewValue = maxRealValue 
				}
			};
		}
    }
}
