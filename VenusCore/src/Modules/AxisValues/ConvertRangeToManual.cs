/*
 * Turns the manual axis settings into an axis range in which each end carries both the shown value
 * and its reverse-calibrated value. The analysis type chooses the source mode, the dB flag and the
 * axis limits, and the ends are ordered so that Min never exceeds Max.
 */
using System;
using System.Linq;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Modules.AxisValues
{
    public class ConvertRangeToManual : IConvertRange
    {
        private Parameter prm;

        public ConvertRangeToManual(Parameter prm)
        {
            this.prm = prm;
        }

        public IAxisRange<IAxisValue> Convert(IAxisRange<double> range)
        {
            // Wave maps to From.Wave, Spectrogram to From.FFT, and every other type to From.Level.
            var mode = this.prm.Analysis.TimeAnalysisType == TimeAnalysisType.Wave ? From.Wave :
                (this.prm.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram ? From.FFT : From.Level);

            var isDbScale = this.prm.Analysis.TimeAnalysisType == TimeAnalysisType.Wave ? 
                this.prm.Axis.IsTimeAxisDBDisplay : this.prm.Analysis.TimeAnalysisType == TimeAnalysisType.Level ? 
                this.prm.Axis.IsTimeAxisDBDisplay : this.prm.Axis.IsFreqAxisDBDisplay;

            var maxValue = mode == From.Wave ? (isDbScale ? this.prm.Axis.TimeAxisYMax : this.prm.Axis.TimeAxisYMax) :
                this.prm.Analysis.TimeAnalysisType == TimeAnalysisType.Level ? this.prm.Axis.TimeAxisYMax : this.prm.Axis.FreqAxisYMax;

            // In Wave mode with dB display, the minimum takes the maximum setting, so both shown
            // values are equal.
            var minValue = mode == From.Wave ? (isDbScale ? maxValue : this.prm.Axis.TimeAxisYMin) :
                 this.prm.Analysis.TimeAnalysisType == TimeAnalysisType.Level ? this.prm.Axis.TimeAxisYMin : this.prm.Axis.FreqAxisYMin;

            // Sorting the pair lets reversed settings work, so settings of 5 and -3 become -3 and
            // 5.
            var array = new [] { minValue, maxValue };
            minValue = array.Min();
            maxValue = array.Max();

            double max;
            double min;

            // In Wave dB mode, only the maximum is reverse-calibrated, and the real range is made
            // symmetric around zero.
            if (mode == From.Wave && isDbScale)
            {
                max = Calibrator.Calibrator.ReverseCalibrationValue(prm, mode, isDbScale, maxValue);
                min = -max;
            }
            else
            {
                max = Calibrator.Calibrator.ReverseCalibrationValue(prm, mode, isDbScale, maxValue);
                min = Calibrator.Calibrator.ReverseCalibrationValue(prm, mode, isDbScale, minValue);
            }

            return new AxisRange<IAxisValue>()
            {
                Min = new AxisValue() { RealValue = min, ViewValue = minValue },
                Max = new AxisValue() { RealValue = max, ViewValue = maxValue }
            };
        }
    }
}
