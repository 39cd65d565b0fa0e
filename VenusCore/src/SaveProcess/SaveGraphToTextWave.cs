/*
 * Exports a linear wave graph as text in three parts. A [Setting] block holds the graph, channel,
 * time range and filter settings. A [Calc Data] block holds max, min, average, variance and RMS
 * over the calc range. A [Tshort Data] table holds time and amplitude rows. The two text blocks
 * are built on first use from that call's context and cached, so later calls repeat them
 * unchanged. WriteData reads samples from LinearData over the monitor selection, passes each row
 * to GetStream with a running index, and returns true when cancelled.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using VenusCore.Gears;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.SaveProcess
{
    /// <summary>
    /// Xml を使用しない.
    /// </summary>
    class SaveGraphToTextWave : SaveGraphToTextBase
    {
        /// <summary>
        /// Cached setting block; derived classes that call base.WriteSetting get this same text
        /// before their own lines.
        /// </summary>
        StringBuilder settingText = null;
        protected override void WriteSetting(StreamWriter w, Contexts.ChannelContext ctxt)
        {
            if (settingText == null)
            {
                const Calibrator.From from = Calibrator.From.Wave;
                bool isDb = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;

                settingText = new StringBuilder();

                Write(settingText, "[Setting]");
                Write(settingText, "Graph", ctxt.Parameter.GraphName);
                Write(settingText, "File Name", ctxt.Parameter.Files);
                // Written as Ch + 1, so a Ch of 0 appears as Channel 1.
                Write(settingText, "Channel", ctxt.Parameter.Ch + 1);
                Write(settingText, "Sampling Frequency", ctxt.Parameter.SamplingRate);

                // A non-empty CalibrationValue gives the true form of this flag.
                Write(settingText, "Calibration", FromBoolCalibration(!ctxt.Parameter.CalibrationValue.IsEmpty));
				// In dB display the Y label is always dB, whatever TimeAxisYUnit holds.
				Write(settingText, "Y Label", ctxt.Parameter.Axis.IsTimeAxisDBDisplay ? "dB" : ctxt.Parameter.Axis.TimeAxisYUnit);

                // Data Time is the length of the monitor selection, End minus Start; for example,
                // 10,000,000 to 70,000,000 passes 60,000,000 to FromDateDetailElapsed.
                Write(settingText, "Data Time", FromDateDetailElapsed(ctxt.Parameter.MonitorSelectRange.End - ctxt.Parameter.MonitorSelectRange.Start));
                Write(settingText, "Start Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.Start));
                Write(settingText, "End Time", FromDateDetail(ctxt.Parameter.MonitorSelectRange.End));
                // The cutoff lines combine each cutoff with its attenuation through FromCutOff,
                // while the order lines derive the filter order from the attenuation alone.
                Write(settingText, "HPF Cutoff Frequency", FromCutOff(from, isDb, ctxt.Parameter.Analysis.HPFCutOff, ctxt.Parameter.Analysis.HPFAttenuation));
                Write(settingText, "HPF Order", FromOrder(ctxt.Parameter.Analysis.HPFAttenuation));
                Write(settingText, "LPF Cutoff Frequency", FromCutOff(from, isDb, ctxt.Parameter.Analysis.LPFCutOff, ctxt.Parameter.Analysis.LPFAttenuation));
                Write(settingText, "LPF Order", FromOrder(ctxt.Parameter.Analysis.LPFAttenuation));
                Write(settingText, "Dif-Int Filter", FromIntegralDifferential(ctxt.Parameter.Analysis.IntegralDifferential));
                Write(settingText, "Analysis", ctxt.Parameter.Analysis.TimeAnalysisType);
                Write(settingText, "Frequency Weighting", FromFrequencyWeighting(ctxt.Parameter.Analysis.TimeFrequencyWeighting));
                Write(settingText, "Time Weighting", FromTimeWeighting(ctxt.Parameter.Analysis.TimeWeighting));

                // The calc times are written as they stand even when the calc range is unset; in
                // that case only the calc block shows dashes.
                Write(settingText, "Calc Start Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.Start));
                Write(settingText, "Calc End Time", FromDateDetail(ctxt.Parameter.TimeGraphCalcRange.End));
            }

            w.Write(settingText.ToString());
        }

        StringBuilder calcText = null;
        protected override void WriteCalcData(StreamWriter w, Contexts.ChannelContext ctxt)
        {
            if (calcText == null)
            {
                const Calibrator.From from = Calibrator.From.Wave;
                bool isDb = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;
                calcText = new StringBuilder();
                Write(calcText, "[Calc Data]");
                Write(calcText, "Max", "Time of Max", "Min", "Time of Min", "Average", "Variance", "Root Mean Square");

                // The statistics are taken precomputed from the context's LinearCalcContext;
                // nothing is calculated here.
                var calc = ctxt.LinearCalcContext;

                bool isCalc = false;
                // A Start of zero or more and an End above zero mark a usable calc range. With
                // Start -1, for example, every value in the row becomes dashes.
                if (ctxt.Parameter.TimeGraphCalcRange.Start >= 0 && ctxt.Parameter.TimeGraphCalcRange.End > 0) isCalc = true;
                // Variance goes through FromVariance rather than FromValue, and both times come
                // from the tick counts of TimeOfMax and TimeOfMin.
                Write(calcText,
                    isCalc ? FromValue(from, isDb, calc.Max) : "-----",
                    isCalc ? FromDateDetail(calc.TimeOfMax.Ticks) : "-----",
                    isCalc ? FromValue(from, isDb, calc.Min) : "-----",
                    isCalc ? FromDateDetail(calc.TimeOfMin.Ticks) : "-----",
                    isCalc ? FromValue(from, isDb, calc.Ave) : "-----",
                    isCalc ? FromVariance(from, isDb, calc.Variance) : "-----",
                    isCalc ? FromValue(from, isDb, calc.Rms) : "-----");
            }

            w.Write(calcText.ToString());
        }

        protected override void WriteDataHeader(StreamWriter w, Contexts.ChannelContext ctxt)
        {
            // The section name matches the level export, but the second column here is Amplitude.
            WriteData(w, "[Tshort Data]");
            WriteData(w, "Time", "Amplitude");
        }


        /// <summary>
        /// データ書き込みの主処理.
        /// </summary>
        protected override bool WriteData(Contexts.ChannelContext ctxt)
        {
            string extension = GetExtension();


            // Both CurrentCulture and CurrentUICulture are set in one chained assignment, so from
            // here on culture-dependent formatting on this thread follows this.Culture.
            System.Threading.Thread.CurrentThread.CurrentCulture =
                System.Threading.Thread.CurrentThread.CurrentUICulture = this.Culture;


            const Calibrator.From from = Calibrator.From.Wave;
            bool isDb = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;
            var cpara = ctxt.Parameter.ToCalcParameter(ctxt.Project);
            var ld = new LinearData(cpara);

            // The rows span the monitor selection, with the read mode and file list copied from
            // the calc parameters.
            var range = new VenusCore.Gears.Calc.CalcOrder
            {
                Start = ctxt.Parameter.MonitorSelectRange.Start,
                End = ctxt.Parameter.MonitorSelectRange.End,
                ReadMode = cpara.ReadMode,
                Files = cpara.Files
            };

            // Each pair holds a sample time X and an amplitude Y. Progress is refreshed from
            // ld.CalcProgressValue before each row is written.
            var readOrders = ld.GetData(0, range, (x, y) => new { X = x, Y = y });
            var streamIndex = 0;
            foreach (var item in readOrders)
            {
                // Cancellation is checked once per sample; true reports an early stop to the
                // caller.
                if (isCancel) return true;

                Progress = ld.CalcProgressValue;

                // streamIndex counts rows and is passed to GetStream, which supplies the writer
                // for that row.
                var streamWriter = GetStream(ctxt, streamIndex, extension);
                WriteData(streamWriter, FromDateDetail(item.X), FromdBFreq(from, isDb, item.Y));
                ++streamIndex;
            }
            return false;
        }

        /// <summary>
        /// 作成を中断した時に実施する事項.
        /// この時点で作成されているファイルは破棄してしまうのでファイルを消去はしない(気を使っていない)
        /// </summary>
        protected override void CancelFunc()
        {
        }
        protected override double GetRatio()
        {
            // The weight of the text wave export comes from a base-class constant.
            return RATIO_TEXT_TEXT_WAVE;
        }

        protected override string GetWriteFilePath(int index, Contexts.ChannelContext ctxt, string extension)
        {
            // For graph G1, index 0 and extension txt this yields G1_Wave_Tshort_0000.txt.
            return string.Format("{0}_Wave_Tshort_{1:d4}.{2}",
                ctxt.Parameter.GraphName,
                index, extension);
        }
    }
}
