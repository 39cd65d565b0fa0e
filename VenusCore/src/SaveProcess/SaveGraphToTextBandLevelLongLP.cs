/*
 * Exports a channel's band-level results as text, one row for each fixed-length time window across
 * its monitor selection range, and then splits each written file into one file per calculated
 * quantity. WriteData steps through the range in windows of SuccessivelyTime * 10000. For each
 * window it runs CalcLpLeq and writes the time plus the Leq, LE, Lp, Lmax and Lmin blocks to
 * temporary "_TEMP_" files, adding five LN blocks when SuccessivelyTime is at least 60000.
 * WriteSetting and WriteDataHeader write a calc-type line, a "[Tlong Data]" marker and a column
 * header, and AfterWrite relies on these to tell settings from data rows. AfterWrite reads the
 * temporary file list that WriteData stores in afterWriteFiles, so it must run after a completed
 * WriteData. It then writes the per-quantity files, deletes the temporary ones and updates serial
 * numbers.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using VenusCore;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

#endregion

namespace VenusCore.Gears.SaveProcess
{
    internal class SaveGraphToTextBandLevelLongLP : SaveGraphToTextBandLevel
    {
        /// <summary>
        /// Key written into the settings section. AfterWrite finds the line containing this text
        /// and appends the quantity name to it, so the same text must be used in both places.
        /// </summary>
        private const string CALC_TYPE = "Tlong Calc Type";
        /// <summary>
        /// Rewritten calc-type line: the original line, then TextType, then the calc-type name in
        /// double quotes.
        /// </summary>
        private const string CALC_TYPE_FORMAT = "{0}{1}\"{2}\"";

        /// <summary>
        /// Built on the first WriteSetting call and reused by every later call on this instance, so
        /// a change to SuccessivelyTime after that first call does not show in the written text.
        /// </summary>
        private StringBuilder settingText;

        #region Override Method

        protected override void WriteSetting(System.IO.StreamWriter w, ChannelContext ctxt)
        {
            base.WriteSetting(w, ctxt);

            if (settingText == null)
            {
                settingText = new StringBuilder();
                Write(settingText, CALC_TYPE);
                // GetTlongTime derives this value from SuccessivelyTime once, when the cache is
                // built.
                Write(settingText, "Tlong Time", GetTlongTime(SuccessivelyTime));
            }

            w.Write(settingText.ToString());
        }

        /// <summary>
        /// Empty override: this class writes no calc-data section.
        /// </summary>
        protected override void WriteCalcData(System.IO.StreamWriter w, ChannelContext ctxt)
        {
        }

        protected override void WriteDataHeader(System.IO.StreamWriter w, ChannelContext ctxt)
        {
            double[] freq = ctxt.OctContext.Freq;

            // AfterWrite treats the line right after this marker as the column header and every
            // line after that as a data row, so nothing else may be written between the header and
            // the rows.
            WriteData(w, "[Tlong Data]");           
            // Header columns are Time, AP, POA and then one per frequency, for example Time, AP,
            // POA, 500, 1000. This matches a single block from ToWriteData; AfterWrite cuts each
            // data row down to one such block per output file, so each file's rows fit this
            // header.
            WriteData(w, "Time", (new string[] { "AP", "POA" })
                .Concat<string>(freq.Select<double, string>(x => string.Format("{0}", x))).ToArray());
        }

        protected override bool WriteData(ChannelContext ctxt)
        {
            string extension = GetExtension();

            // With 60000 or more, the rows also carry the five LN blocks. AfterWrite repeats this
            // same test when splitting, so the two tests must stay the same.
            bool isTlong = SuccessivelyTime >= 60000;

            SelectRange range = chcontext.Parameter.MonitorSelectRange;
            long start = range.Start;
            long end = chcontext.Parameter.MonitorSelectRange.End;
            long calcTime = 0;

            // Sets both cultures of the current thread to this.Culture so that the number
            // formatting below follows it; the setting is left in place after the method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture =
                System.Threading.Thread.CurrentThread.CurrentUICulture = this.Culture;

            From from = From.Level;

            bool pdb = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;

            // Window length, in the same units as the range because it is added to calcTime. For
            // example, SuccessivelyTime 1000 gives 10,000,000, so a range from 0 to 25,000,000
            // writes windows starting at 0 and 10,000,000 only.
            long errorRatio = SuccessivelyTime * 10000L;

            int index = 0;
            for (calcTime = start; calcTime < end;)
            {
                // Cancelling returns true at once, and afterWriteFiles is not assigned on this
                // path.
                if (isCancel) 
                    return true;

                Progress = (double)calcTime / (double)end;

                // A window that would run past the range end is not written; the loop stops there
                // and the rest of the range is left out.
                long minuteEnd = calcTime + errorRatio;
                if (minuteEnd > end)
                    break;

                // A new calculator and a new parameter set are made for each window. Calc fills
                // the per-quantity arrays for this window, and CalcPoa then runs on the same
                // parameters.
                CalcLpLeq contex = new CalcLpLeq();
                ICalcParameter calcParameter
                    = chcontext.Parameter.ToCalcParameter(chcontext.Project);

                contex.Calc(calcParameter, calcTime, minuteEnd);
                contex.CalcPoa(calcParameter);

                // The block order Leq, LE, Lp, Lmax, Lmin, then LN1 to LN5, is the order
                // AfterWrite uses to cut rows into files by offset, so the two must change
                // together.
                IEnumerable<string> values = ToWriteData(contex.leqValues, from, pdb, ctxt.Parameter.Analysis.IsPOA)
                    .Concat<string>(ToWriteData(contex.leValues, from, pdb, ctxt.Parameter.Analysis.IsPOA)  )
                    .Concat<string>(ToWriteData(contex.lpValues, from, pdb, ctxt.Parameter.Analysis.IsPOA)  )
                    .Concat<string>(ToWriteData(contex.lmaxValues, from, pdb, ctxt.Parameter.Analysis.IsPOA))
                    .Concat<string>(ToWriteData(contex.lminValues, from, pdb, ctxt.Parameter.Analysis.IsPOA));

                if (isTlong)
                {
                    values = values.Concat<string>(ToWriteData(contex.ln1Values, from, pdb, ctxt.Parameter.Analysis.IsPOA))
                        .Concat<string>(ToWriteData(contex.ln2Values, from, pdb, ctxt.Parameter.Analysis.IsPOA))
                        .Concat<string>(ToWriteData(contex.ln3Values, from, pdb, ctxt.Parameter.Analysis.IsPOA))
                        .Concat<string>(ToWriteData(contex.ln4Values, from, pdb, ctxt.Parameter.Analysis.IsPOA))
                        .Concat<string>(ToWriteData(contex.ln5Values, from, pdb, ctxt.Parameter.Analysis.IsPOA));
                }

                // index rises once per window and is passed to GetStream; GetWriteFilePath formats
                // such an index as four digits in the temporary name.
                System.IO.StreamWriter w = GetStream(ctxt, index, extension, false);
                WriteData(w, FromDateDetail(calcTime), values.ToArray());

                ++index;
                calcTime += errorRatio;
            }

            // AfterWrite reads this list. It is assigned only when the loop ends without a cancel.
            afterWriteFiles = GetFiles();            
            return false;
        }

        /// <summary>
        /// Empty: cancelling is picked up by polling isCancel inside the WriteData loop.
        /// </summary>
        protected override void CancelFunc()
        {
        }

        protected override double GetRatio()
        {
            return SaveGraphToTextBase.RATIO_TEXT_BANDLEVEL_LONGLP;
        }

        /// <summary>
        /// Temporary name. For example, graph name G, index 3 and extension txt give
        /// G_BandLevel_Tlong_TEMP_0003.txt; GetLpFileName later swaps _TEMP_ for the quantity name.
        /// </summary>
        protected override string GetWriteFilePath(int index, ChannelContext ctxt, string extension)
        {
            return string.Format("{0}_BandLevel_Tlong_TEMP_{1:d4}.{2}"
                , ctxt.Parameter.GraphName, index, extension);
        }

        /// <summary>
        /// Turns one result array into a block: v[0], then v[1] or "----" when POA is off, then
        /// v[2] onward. The block has v.Length entries, and AfterWrite assumes this equals the
        /// frequency count plus two. v[1] is read only when isPoa is true.
        /// </summary>
        private IEnumerable<string> ToWriteData(double[] v, From f, bool isdB, bool isPoa)
        {
            return (new string[] { 
                FromdBFreq(f, isdB, v[0]),
                isPoa ? FromdBFreq(f, isdB, v[1]) : "----"})
                .Concat<string>(v.Skip<double>(2).Select<double, string>(x => FromdBFreq(f, isdB, x)));
        }

        private string[] afterWriteFiles;

        protected override void AfterWrite(ChannelContext ctxt)
        {
            bool isdB = ctxt.Parameter.Axis.IsFreqAxisDBDisplay;

            bool isTlong = SuccessivelyTime >= 60000;

            double[] frequency = ctxt.OctContext.Freq;

            // The first character of TextType's string form is used as the separator when
            // splitting data rows, and the whole string when joining them again.
            string split = TextType.ToString();

            // Entries per block: AP and POA plus one per frequency, so 3 frequencies give 5.
            int dataCount = frequency.Length + 2;

            // Nothing is done when no file list has been stored.
            if (afterWriteFiles == null)
                return;

            foreach(string fileName in afterWriteFiles)
            {
                // All ten output files are created for each temporary file even when there are no
                // LN blocks. In that case the LN files stay empty and are deleted after the reader
                // and writers close.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(
                    fileName, this.CharCode))
                {
                    using (System.IO.StreamWriter sw_leq = new System.IO.StreamWriter(
                        GetLpFileName(CalcTypeOct.Leq, fileName), false, CharCode))
                    {
                        using (System.IO.StreamWriter sw_le = new System.IO.StreamWriter(
                            GetLpFileName(CalcTypeOct.LE, fileName), false, CharCode))
                        {
                            using (System.IO.StreamWriter sw_lp = new System.IO.StreamWriter(
                                GetLpFileName(CalcTypeOct.Lp, fileName), false, CharCode))
                            {
                                using (System.IO.StreamWriter sw_lmax = new System.IO.StreamWriter(
                                    GetLpFileName(CalcTypeOct.Lmax, fileName), false, CharCode))
                                {
                                    using (System.IO.StreamWriter sw_lmin = new System.IO.StreamWriter(
                                        GetLpFileName(CalcTypeOct.Lmin, fileName), false, CharCode))
                                    {
                                        using (System.IO.StreamWriter sw_ln1 = new System.IO.StreamWriter(
                                        GetLpFileName(CalcTypeOct.LN1, fileName), false, CharCode))
                                        {
                                            using (System.IO.StreamWriter sw_ln2 = new System.IO.StreamWriter(
                                            GetLpFileName(CalcTypeOct.LN2, fileName), false, CharCode))
                                            {
                                                using (System.IO.StreamWriter sw_ln3 = new System.IO.StreamWriter(
                                                GetLpFileName(CalcTypeOct.LN3, fileName), false, CharCode))
                                                {
                                                    using (System.IO.StreamWriter sw_ln4 = new System.IO.StreamWriter(
                                                    GetLpFileName(CalcTypeOct.LN4, fileName), false, CharCode))
                                                    {
                                                        using (System.IO.StreamWriter sw_ln5 = new System.IO.StreamWriter(
                                                        GetLpFileName(CalcTypeOct.LN5, fileName), false, CharCode))
                                                        {
                                                            // isData turns on at the [Tlong Data] marker, and
                                                            // isLoop turns on one line later, after the header
                                                            // row has been copied. From then on, every line is
                                                            // handled as a data row.
                                                            bool isData = false;
                                                            bool isLoop = false;
                                                            string line = string.Empty;
                                                            while ((line = sr.ReadLine()) != null)
                                                            {
                                                                if (!isLoop)
                                                                {
                                                                    // The calc-type line gets each file's own quantity
                                                                    // name from FromCalcType, which also receives the N1
                                                                    // to N5 time rates from the application settings.
                                                                    if (line.Contains(CALC_TYPE))
                                                                    {
                                                                        double[] nArray = new double[] { ctxt.Project.AppSetting.DialogInfo.TimeRateN1
                                                                            ,ctxt.Project.AppSetting.DialogInfo.TimeRateN2
                                                                            ,ctxt.Project.AppSetting.DialogInfo.TimeRateN3
                                                                            ,ctxt.Project.AppSetting.DialogInfo.TimeRateN4
                                                                            ,ctxt.Project.AppSetting.DialogInfo.TimeRateN5};
                                                                        sw_leq.WriteLine(string.Format(CALC_TYPE_FORMAT, line, TextType, FromCalcType(CalcTypeOct.Leq, nArray)));
                                                                        sw_le.WriteLine(string.Format(CALC_TYPE_FORMAT, line, TextType, FromCalcType(CalcTypeOct.LE, nArray)));
                                                                        sw_lp.WriteLine(string.Format(CALC_TYPE_FORMAT, line, TextType, FromCalcType(CalcTypeOct.Lp, nArray)));
                                                                        sw_lmax.WriteLine(string.Format(CALC_TYPE_FORMAT, line, TextType, FromCalcType(CalcTypeOct.Lmax, nArray)));
                                                                        sw_lmin.WriteLine(string.Format(CALC_TYPE_FORMAT, line, TextType, FromCalcType(CalcTypeOct.Lmin, nArray)));
                                                                        
                                                                        if (isTlong)
                                                                        {
                                                                            sw_ln1.WriteLine(string.Format(CALC_TYPE_FORMAT, line, TextType, FromCalcType(CalcTypeOct.LN1, nArray)));
                                                                            sw_ln2.WriteLine(string.Format(CALC_TYPE_FORMAT, line, TextType, FromCalcType(CalcTypeOct.LN2, nArray)));
                                                                            sw_ln3.WriteLine(string.Format(CALC_TYPE_FORMAT, line, TextType, FromCalcType(CalcTypeOct.LN3, nArray)));
                                                                            sw_ln4.WriteLine(string.Format(CALC_TYPE_FORMAT, line, TextType, FromCalcType(CalcTypeOct.LN4, nArray)));
                                                                            sw_ln5.WriteLine(string.Format(CALC_TYPE_FORMAT, line, TextType, FromCalcType(CalcTypeOct.LN5, nArray)));
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Other lines before the data rows, including the
                                                                        // column header, are copied unchanged to every file.
                                                                        sw_leq.WriteLine(line);
                                                                        sw_le.WriteLine(line);
                                                                        sw_lp.WriteLine(line);
                                                                        sw_lmax.WriteLine(line);
                                                                        sw_lmin.WriteLine(line);

                                                                        if (isTlong)
                                                                        {
                                                                            sw_ln1.WriteLine(line);
                                                                            sw_ln2.WriteLine(line);
                                                                            sw_ln3.WriteLine(line);
                                                                            sw_ln4.WriteLine(line);
                                                                            sw_ln5.WriteLine(line);
                                                                        }
                                                                    }

                                                                    // This check comes before the marker test, so the
                                                                    // marker line itself and the header line after it
                                                                    // are both copied before row splitting begins.
                                                                    if (isData)
                                                                    {
                                                                        isLoop = true;
                                                                    }
                                                                    if (line.Contains("[Tlong Data]"))
                                                                    {
                                                                        isData = true;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Field 0 is the time, and the remaining fields are
                                                                    // the blocks placed back to back; block k goes to
                                                                    // the k-th file in Leq, LE, Lp, Lmax, Lmin, LN1 to
                                                                    // LN5 order.
                                                                    string[] dataLine = line.Split(split[0]);
                                                                    string time = dataLine[0];
                                                                    string[] data = dataLine.Skip(1).ToArray();

                                                                    // With dataCount 5, Leq takes data[0..4], LE
                                                                    // data[5..9], Lp data[10..14] and LN5 data[45..49];
                                                                    // Take returns fewer entries if a row is short.
                                                                    sw_leq.WriteLine(string.Join(split,
                                                                        (new string[] { time }).Concat(data.Skip(0).Take(dataCount))));

                                                                    sw_le.WriteLine(string.Join(split,
                                                                        (new string[] { time }).Concat(data.Skip(dataCount).Take(dataCount))));

                                                                    sw_lp.WriteLine(string.Join(split,
                                                                        (new string[] { time }).Concat(data.Skip(dataCount * 2).Take(dataCount))));

                                                                    sw_lmax.WriteLine(string.Join(split,
                                                                        (new string[] { time }).Concat(data.Skip(dataCount * 3).Take(dataCount))));

                                                                    sw_lmin.WriteLine(string.Join(split,
                                                                        (new string[] { time }).Concat(data.Skip(dataCount * 4).Take(dataCount))));

                                                                    if (isTlong)
                                                                    {
                                                                        sw_ln1.WriteLine(string.Join(split,
                                                                            (new string[] { time }).Concat(data.Skip(dataCount * 5).Take(dataCount))));

                                                                        sw_ln2.WriteLine(string.Join(split,
                                                                            (new string[] { time }).Concat(data.Skip(dataCount * 6).Take(dataCount))));

                                                                        sw_ln3.WriteLine(string.Join(split,
                                                                            (new string[] { time }).Concat(data.Skip(dataCount * 7).Take(dataCount))));

                                                                        sw_ln4.WriteLine(string.Join(split,
                                                                            (new string[] { time }).Concat(data.Skip(dataCount * 8).Take(dataCount))));

                                                                        sw_ln5.WriteLine(string.Join(split,
                                                                            (new string[] { time }).Concat(data.Skip(dataCount * 9).Take(dataCount))));
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The temporary file is deleted only after all its outputs have been written and
                // closed.
                System.IO.File.Delete(fileName);

                // Without LN data, the five LN files were created empty above and are removed
                // here.
                if (!isTlong)
                {
                    System.IO.File.Delete(GetLpFileName(CalcTypeOct.LN1, fileName));
                    System.IO.File.Delete(GetLpFileName(CalcTypeOct.LN2, fileName));
                    System.IO.File.Delete(GetLpFileName(CalcTypeOct.LN3, fileName));
                    System.IO.File.Delete(GetLpFileName(CalcTypeOct.LN4, fileName));
                    System.IO.File.Delete(GetLpFileName(CalcTypeOct.LN5, fileName));
                }
            }

            {
                // Serial numbers are updated using names derived from the first temporary file,
                // for all ten quantities, including the LN ones even when those files were
                // deleted.
                string file = afterWriteFiles[0];

                UpdateFileSerialNumber(GetFileName(GetLpFileName(CalcTypeOct.Leq, file)));
                UpdateFileSerialNumber(GetFileName(GetLpFileName(CalcTypeOct.LE, file)));
                UpdateFileSerialNumber(GetFileName(GetLpFileName(CalcTypeOct.Lp, file)));
                UpdateFileSerialNumber(GetFileName(GetLpFileName(CalcTypeOct.Lmax, file)));
                UpdateFileSerialNumber(GetFileName(GetLpFileName(CalcTypeOct.Lmin, file)));
                UpdateFileSerialNumber(GetFileName(GetLpFileName(CalcTypeOct.LN1, file)));
                UpdateFileSerialNumber(GetFileName(GetLpFileName(CalcTypeOct.LN2, file)));
                UpdateFileSerialNumber(GetFileName(GetLpFileName(CalcTypeOct.LN3, file)));
                UpdateFileSerialNumber(GetFileName(GetLpFileName(CalcTypeOct.LN4, file)));
                UpdateFileSerialNumber(GetFileName(GetLpFileName(CalcTypeOct.LN5, file)));
            }
        }

        private string GetLpFileName(CalcTypeOct cType, string tempName)
        {
            // Only the last "_TEMP_" in the given path, the one in the file name part, is replaced.
            int pos = tempName.LastIndexOf("_TEMP_", StringComparison.Ordinal);
            // A name without _TEMP_ is returned unchanged.
            if (pos < 0)
                return tempName;
            // Keeps the underscore before TEMP and the one after it, and inserts the enum member's
            // name. For example, G_BandLevel_Tlong_TEMP_0003.txt becomes
            // G_BandLevel_Tlong_Leq_0003.txt for Leq.
            return tempName.Substring(0, pos + 1) + cType.ToString() + tempName.Substring(pos + 5);
        }

        private string GetFileName(string fullFileName)
        {
            // Only the backslash is treated as a separator, so dir\G_Leq_0003.txt gives
            // G_Leq_0003.txt.
            string[] files = fullFileName.Split(new char[] { '\\' });
            if (files.Length == 0)
            {
                return string.Empty;
            }

            return files.ElementAt(files.Length - 1);
        }
        #endregion
    }
}
