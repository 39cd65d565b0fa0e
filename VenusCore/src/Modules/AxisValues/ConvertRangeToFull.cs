/*
 * Builds an axis range whose ends each carry a real value and a view value. Both bounds come from
 * Calibrator lookups, driven by the stored Parameter's analysis type and its axis dB display
 * settings.
 */
using System;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Modules.AxisValues
{
    /// <summary>
    /// AxisRange<double>からAxisRange<IAxisValue>に変換します。
    /// </summary>
    public class ConvertRangeToFull : IConvertRange
    {
        private Parameter prm;

        public ConvertRangeToFull(Parameter prm)
        {
            this.prm = prm;
        }

        public IAxisRange<IAxisValue> Convert(IAxisRange<double> a)
        {
            // Wave maps to unit 0, Spectrogram to 2, and every other analysis type to 1 before the
            // cast to From.
            var unit = (From)(prm.Analysis.TimeAnalysisType == TimeAnalysisType.Wave ? 0 : (prm.Analysis.TimeAnalysisType == TimeAnalysisType.Spectrogram) ? 2 : 1);
            // Wave and Level read the time axis dB display flag; every other type, Spectrogram
            // included, reads the frequency axis flag.
            bool isDisplay = prm.Analysis.TimeAnalysisType == TimeAnalysisType.Wave ? prm.Axis.IsTimeAxisDBDisplay : prm.Analysis.TimeAnalysisType == TimeAnalysisType.Level ? prm.Axis.IsTimeAxisDBDisplay : prm.Axis.IsFreqAxisDBDisplay;

            return new AxisRange<IAxisValue>
            {
                Min = new AxisValue
                {
                    RealValue = Calibrator.Calibrator.GetLowerAxisValue(prm, unit, isDisplay),
                    ViewValue = Calibrator.Calibrator.GetLowerAxisLavel(prm, unit, isDisplay)
                },
                Max = new AxisValue
                {
                    RealValue = Calibrator.Calibrator.GetUpperAxisValue(prm, unit, isDisplay),
                    ViewValue = Calibrator.Calibrator.GetUpperAxisLavel(prm, unit, isDisplay),
                }
            };
        }
    }
}
