/*
 * Exports GV linear data as text, one row per fixed-length segment of the monitor selection.
 * WriteSetting appends a Tlong time line to the base settings, WriteCalcData writes nothing, and
 * WriteDataHeader places a Time column ahead of the base calculation columns. WriteData steps
 * through the range in SuccessivelyTime-sized segments and runs a CalcLinear over each one. For
 * each segment it writes the start time, RMS, values that depend on WriteCalcKind, then max, min,
 * average and variance. The first segment with no points ends the export.
 */
using System;
using System.Linq;
using System.Text;

using VenusCore.Gears.Calc;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.ContextMaker.Linear.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.SaveProcess
{
    /// <summary>
    /// Writes one row of statistics per time segment of SuccessivelyTime milliseconds across the monitor
    /// range, instead of one row per sample as in the wave export.
    /// </summary>
    public class SaveGraphToTextLinearLong : SaveGvGraphToTextWave
    {
        /// <summary>
        /// Built from SuccessivelyTime on the first call and reused for every later call.
        /// </summary>
        StringBuilder settingText = null;
        protected override void WriteSetting(System.IO.StreamWriter w, ChannelContext ctxt)
        {
            base.WriteSetting(w, ctxt);

            if (settingText == null)
            {
                settingText = new StringBuilder();
                Write(settingText, "Tlong Time", GetTlongTime(SuccessivelyTime));
            }

            w.Write(settingText.ToString());
        }

        protected override void WriteCalcData(System.IO.StreamWriter w, ChannelContext ctxt)
        {
            // Tlong を使用する場合は計算結果は出力しない.
        }

        protected override void WriteDataHeader(System.IO.StreamWriter w, ChannelContext ctxt)
        {
            // The header row is assembled through the overridden SetCalcHeaderString, so Time
            // comes first, matching data rows that start with the segment's start time.
            WriteData(w, "[Tlong Data (GV)]");

            StringBuilder sb = new StringBuilder();
            SetCalcHeaderString(sb, base.WriteCalcKind);
            w.Write(sb.ToString());
        }

        protected override void SetCalcHeaderString (StringBuilder sb, CalcKind ck)
        {
            WriteWithoutNewLine(sb, "Time");
            WriteDelimiter(sb);

            // The base supplies the remaining column names for the given calc kind.
            base.SetCalcHeaderString(sb, ck);
        }

        protected override bool WriteData(ChannelContext ctxt)
        {
            string extension = GetExtension();

            // The range and calc parameters come from chcontext, while isDb and the output streams
            // below come from ctxt.
            SelectRange range = chcontext.Parameter.MonitorSelectRange;
            long start = range.Start;
            long end = chcontext.Parameter.MonitorSelectRange.End;

            long t = 0;

            System.Threading.Thread.CurrentThread.CurrentCulture =
                System.Threading.Thread.CurrentThread.CurrentUICulture = this.Culture;

            const Calibrator.From from = Calibrator.From.Wave;
            bool isDb = ctxt.Parameter.Axis.IsTimeAxisDBDisplay;
            // Segment length in time units, taking SuccessivelyTime as milliseconds and the range as
            // 100 ns units; e.g. 60000 gives 600,000,000 per segment.
            long timeRange = this.SuccessivelyTime * 10 * 1000;

            var gvAnalysis = chcontext.Parameter.GvAnalysis;
            var cpara = chcontext.Parameter.ToCalcParameter(chcontext.Project);
            var ld = new LinearData(cpara);

            int streamIndex = 0;

            // t advances by one segment on each pass; the last segment may be shorter because
            // AutoCalcEnd is clipped to end.
            for (t = start; t < end; t += timeRange)
            {
                if (isCancel)
                {
                    return true;
                }

                long AutoCalcStart = t;
                long AutoCalcEnd = AutoCalcStart + timeRange;
                // Progress is the segment start as a fraction of end; for example, a start of
                // 30,000,000 with an end of 60,000,000 gives 0.5.
                Progress = (double)AutoCalcStart / (double)end;

                // With MTVV analysis, a first segment that starts below 10,000,000 is moved to
                // start at 10,000,000. For example, a 60,000,000 segment from start 0 becomes
                // 10,000,000 to 60,000,000 while t stays 0, so the next segment is 60,000,000 to
                // 120,000,000.
                if (gvAnalysis.IsMTVVAnalysis && AutoCalcStart == start && start < 10 * 1000 * 1000)
                {// MTVA計算は10秒以上の計測から.
                    AutoCalcStart = 10 * 1000 * 1000;
                    // If the segment is shorter than the shift, say 5,000,000, its end would fall
                    // before the new start. t then jumps to 10,000,000, the segment becomes
                    // 10,000,000 to 15,000,000, and the next one starts at 15,000,000.
                    if (AutoCalcEnd <= AutoCalcStart)
                    {// Auto Calc End が Auto Calc Start 以前なら Start に 10秒足した値を代入.
                        t = AutoCalcStart;
                        AutoCalcEnd = AutoCalcStart + timeRange;
                    }
                }

                if (AutoCalcEnd > end)
                {
                    AutoCalcEnd = end;
                }

                // Stops at the first segment that LinearData reports as holding no points, without
                // looking at later segments.
                if (ld.PointInRange(AutoCalcStart, AutoCalcEnd) <= 0)
                {
                    break;
                }

                // A new CalcLinear is created and disposed for each segment. Its Calc call polls
                // isCancel through the lambda, and the check after it returns before anything is
                // written for an interrupted segment.
                using (var calc = new CalcLinear())
                {
                    var result = calc.Calc(cpara, AutoCalcStart, AutoCalcEnd, () => isCancel);
                    if (isCancel)
                    {
                        return true;
                    }


                    // The variance is reduced to its square root and calibrated like the other
                    // values. When not in dB it is squared again, so the last column is a
                    // calibrated variance; with isDb set it stays the calibrated root value.
                    double var = Math.Sqrt(result.Variance);
                    var = GetCalibrationValue(from, isDb, var);
                    if (!isDb)
                    {
                        var = Math.Pow(var, 2);
                    }

                    StringBuilder sb = new StringBuilder();
                    WriteWithoutNewLine(sb, FromDateDetail(AutoCalcStart), FromdBFreq(from, isDb, result.Rms)); WriteDelimiter(sb);

                    // Only acceleration, velocity and displacement kinds are handled; any other
                    // WriteCalcKind throws NotImplementedException from inside the loop.
                    switch (WriteCalcKind)
                    {
                        case CalcKind.WaveAcc:
                            // Acceleration adds the crest factor unconverted, then MTVV and VDV;
                            // velocity adds PPV; displacement adds zero-to-peak and peak-to-peak.
                            WriteWithoutNewLine(sb, result.CrestFactor, FromdBFreq(from, isDb, result.Mtvv), FromdBFreq(from, isDb, result.Vdv));
                            break;
                        case CalcKind.WaveVel:
                            WriteWithoutNewLine(sb, FromdBFreq(from, isDb, result.Ppv));
                            break;
                        case CalcKind.WaveDisp:
                            WriteWithoutNewLine(sb, FromdBFreq(from, isDb, result.ZeroToPeak), FromdBFreq(from, isDb, result.PeakToPeak));
                            break;
                        default:
                            throw new NotImplementedException();
                    }

                    WriteDelimiter(sb);
                    // The common tail is max with its time, min with its time, the average, and
                    // then the variance value from above, formatted by GetStringValue.
                    WriteWithoutNewLine(sb,
                            FromdBFreq(from, isDb, result.Max),
                            FromDateDetail(result.TimeOfMax.Ticks),
                            FromdBFreq(from, isDb, result.Min),
                            FromDateDetail(result.TimeOfMin.Ticks),
                            FromdBFreq(from, isDb, result.Ave),
                            GetStringValue(isDb, var));

                    // Each segment is one line, and streamIndex increases once per segment so
                    // GetStream can supply the writer for that row.
                    var w = GetStream(ctxt, streamIndex, extension);
                    w.WriteLine(sb.ToString());
                    ++streamIndex;
                }
            }
            return false;
        }

        protected override void CancelFunc()
        {
            // DO NOTHING.
        }

        protected override double GetRatio()
        {
            return base.GetRatio();
        }

        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
        {
            // For graph G1, index 12 and extension csv this yields G1_GV_Wave_Tlong_0012.csv.
            return string.Format("{0}_GV_Wave_Tlong_{1:d4}.{2}",
                ctxt.Parameter.GraphName,
                index, extension);
        }
    }
}
