/*
 * Writes one channel's analysis results to comma- or tab-separated text files, and splits the
 * output into several files by row count. Subclasses supply the file naming and the setting,
 * calculation, header and data blocks. Save sets the culture and the field formats, creates a
 * ".tmp" marker file, and opens the first file. It then hands the subclass's WriteData, the
 * Progress getter, Cancel and AfterFunc to WaitEventManager.Cluster.StartAdd. AfterFunc closes
 * every stream, then either finishes the files and cleans up the marker and the "_bk" backup, or,
 * after a cancel, deletes the output tree and restores the backup. The remaining protected helpers
 * lay out rows and turn settings into display strings, many of them through GetXMLString.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VenusCore.FileReader;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.SaveProcess
{
    /// <summary>
    /// Owns the open writers in streams until ReleaseStream or Dispose closes them; the state set
    /// in Save is read by every later step of the save.
    /// </summary>
    public abstract class SaveGraphToTextBase : IDisposable
    {
        /// <summary>
        /// Public ratio constants; inside this class only the value returned by GetRatio is used,
        /// as an argument to StartAdd.
        /// </summary>
        public const double RATIO_TEXT_BANDLEVEL_LONGLP = 59.511;
        public const double RATIO_TEXT_SPECTROGRAM = 5.49;
        public const double RATIO_TEXT_WAVE = 0.458;
        public const double RATIO_TEXT_LEVEL = 0.154;
        public const double RATIO_TEXT_LEVEL_LONG = 9.146;
        public const double RATIO_TEXT_FREQ_OCT = 0.581;
        public const double RATIO_TEXT_FREQ_FFT = 5.48;
        public const double RATIO_TEXT_BANDLEVEL = 0.568;
        public const double RATIO_TEXT_TEXT_WAVE = 18.612;

        /// <summary>
        /// Output folder set by Save. Its parent sits next to the ".tmp" marker, and its
        /// grandparent is the folder that a cancel deletes and restores from "_bk".
        /// </summary>
        protected string folder;

        protected ApplicationSetting app;

        protected ChannelContext chcontext;

        /// <summary>
        /// Set by Save: with ',' both formats quote the field ("\"{0}\"" and ",\"{0}\""); with '\t'
        /// they are "{0}" and "\t{0}".
        /// </summary>
        protected string formatNotSeparate;
        protected string formatWithSeparate;

        /// <summary>
        /// Created by Save with room for 2*1024*1024 characters and reused by
        /// WriteData(StreamWriter, ...), which clears it for each row.
        /// </summary>
        protected StringBuilder writeBuilder;

        /// <summary>
        /// Reset by Save and set by Cancel. The StartAdd lambda returns it, and AfterFunc uses it
        /// to choose between finishing and rolling back.
        /// </summary>
        protected bool isCancel;
        /// <summary>
        /// Its result is passed to StartAdd together with the progress getter.
        /// </summary>
        protected abstract double GetRatio();
        /// <summary>
        /// Called by Cancel after isCancel is already true.
        /// </summary>
        protected abstract void CancelFunc();

        protected XMLFileRead m_xml;
        protected bool isJapanease;

        /// <summary>
        /// One writer per output file, keyed by lineCount / OutputDivRowNum. GetStream fills it and
        /// ReleaseStream empties it.
        /// </summary>
        private readonly Dictionary<int, StreamWriter> streams = new Dictionary<int, StreamWriter>();
        /// <summary>
        /// True except while WriteWithoutNewLine runs; only the StringBuilder writers check it.
        /// </summary>
        private bool isNeedNewLine = true;
        public SaveGraphToTextBase()
        {
            m_xml = new XMLFileRead();
            // isJapanease is true only when the configured language is exactly "J".
            isJapanease = ApplicationConfig.Instance.Language == "J";
        }

        /// <summary>
        /// Copied from GvAnalysis.IsEnabled on each Save.
        /// </summary>
        protected bool isGv;
        /// <summary>
        /// Reset to 0 by Save and read back through the getter lambda passed to StartAdd.
        /// </summary>
        public double Progress { get; set; }

        /// <summary>
        /// Save assigns it to the calling thread's culture and UI culture, so number and date
        /// formatting on that thread follows it.
        /// </summary>
        public CultureInfo Culture { get; set; }
        /// <summary>
        /// Encoding given to each StreamWriter that GetStream opens.
        /// </summary>
        public System.Text.Encoding CharCode { get; set; }
        /// <summary>
        /// Field delimiter. ',' also turns on quoting and the "csv" extension, '\t' gives "tsv",
        /// and any other character gives an empty extension.
        /// </summary>
        public char TextType { get; set; }
        public string CalibrateTxt { get; set; }

        /// <summary>
        /// Resource-text lookup used by the From* helpers; it must be assigned before they run.
        /// </summary>
        public Func<string, string> GetXMLString { protected get; set; }

        /// <summary>
        /// GetStream calls WriteSetting, WriteCalcData and WriteDataHeader once for each new file,
        /// in that order; WriteData is the body that StartAdd runs.
        /// </summary>
        protected abstract void WriteSetting(StreamWriter streamWriter, ChannelContext ctxt);
        protected abstract void WriteCalcData(StreamWriter streamWriter, ChannelContext ctxt);
        protected abstract bool WriteData(ChannelContext ctxt);
        protected abstract void WriteDataHeader(StreamWriter w, ChannelContext ctxt);

        /// <summary>
        /// isTLong applies only to the first file opened here: when it is true, the calculation
        /// block is left out of that file.
        /// </summary>
        public virtual void Save(string folder, ChannelContext ctxt, ApplicationSetting appSetting, string calibrateTxt,
            Action<bool> NotifyCompleteSave, bool isTLong = false)
        {
            Thread.CurrentThread.CurrentCulture =
                Thread.CurrentThread.CurrentUICulture = Culture;
            chcontext = ctxt;
            app = appSetting;
            this.folder = folder;

            isCancel = false;
            Progress = 0;

            // Must run before GetExtension, because GetExtension derives the extension from
            // formatWithSeparate.
            formatNotSeparate = TextType == ',' ? "\"{0}\"" : "{0}";
            formatWithSeparate = string.Format("{0}{1}", TextType, formatNotSeparate);

            string extension = GetExtension();

            writeBuilder = new StringBuilder(2*1024*1024);

            CalibrateTxt = calibrateTxt;

            isGv = ctxt.Parameter.GvAnalysis.IsEnabled;

            // For an output folder X\Y\Z, the parent is X\Y and the marker is the empty file
            // X\Y.tmp inside X. AfterFunc deletes it on success, and a cancel deletes X together
            // with it.
            DirectoryInfo parentFolder = new DirectoryInfo(folder).Parent;
            string tmpFolderName = parentFolder.FullName + ".tmp";
            // Close is called at once so no handle stays open on the marker.
            File.Create(tmpFolderName).Close();

            // File 0 is opened now (lineCount 0 gives index 0), so its setting, calc and header
            // blocks come before any data row.
            this.GetStream(ctxt, 0, extension, isTLong);

            this.TraceLog("start Write DataBlock");
            // StartAdd receives the write body, the progress getter, Cancel, the ratio, a message
            // resource key, AfterFunc and the caller's completion callback.
            WaitEventManager.Cluster.StartAdd(
                () =>
                {
                    // The bool from WriteData is ignored; the lambda reports only whether a cancel
                    // was requested.
                    WriteData(ctxt);
                    return this.isCancel;
                },
                () => this.Progress,
                Cancel,
                this.GetRatio(),
                "MESSAGE_TEXT_UNDER_FILE_SAVE",
                Act.New<bool>( AfterFunc), NotifyCompleteSave, true);
        }

        /// <summary>
        /// The branch is chosen by the isCancel field, not by the usedCancel argument.
        /// </summary>
        protected void AfterFunc(bool usedCancel)
        {
            this.TraceLog("end Write DataBlock");
            // The streams are flushed and closed before any rename or folder deletion, so those
            // operations see complete files that are no longer held open.
            ReleaseStream();

            if (!isCancel)
            {
                // By default this renames file 0 when it is the only file produced (see
                // UpdateFileSerialNumber).
                AfterWrite(this.chcontext);
                DirectoryInfo parentFolder = new DirectoryInfo(this.folder).Parent;

                string tmpFolderName = parentFolder.FullName + ".tmp";

                bool isExists = Microsoft.VisualBasic.FileIO.FileSystem.FileExists(tmpFolderName);
                if(isExists)
                {
                    FileUtils.DeleteFile(tmpFolderName);

                    // Moves up to X, the folder that holds the markers of all saves under it.
                    parentFolder = parentFolder.Parent;

                    string[] files = Directory.GetFiles(parentFolder.FullName, "*.tmp", SearchOption.TopDirectoryOnly);
                    // The "_bk" backup of X is removed only when no .tmp marker is left in X, and
                    // only if both X and X_bk exist.
                    if(files.Length == 0)
                    {
                        bool exists = Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(parentFolder.FullName);
                        string bkDirName = parentFolder.FullName + "_bk";
                        bool isBkExists = Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(bkDirName);

                        if (exists && isBkExists)
                        {
                            FileUtils.DeleteDirectory(bkDirName);
                        }
                    }
                }
            }
            else
            {
                // On cancel the whole grandparent X is rolled back: it is deleted and X_bk is
                // moved into its place.
                DirectoryInfo parentFolder = new DirectoryInfo(this.folder).Parent.Parent;
                if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(parentFolder.FullName))
                {
                    TaskFactory tf = Task.Factory;
                    // The rollback runs as a separate task, and AfterFunc returns without waiting
                    // for it.
                    tf.StartNew(() =>
                    {
                        // The rollback is retried for at most five seconds from now.
                        DateTime dt = DateTime.Now + new TimeSpan(0, 0, 5);
                        bool isEnd = false;
                        bool isDeleted = false;
                        do
                        {
                            try
                            {
                                // isDeleted keeps the delete from running a second time after it
                                // has succeeded; if the delete itself throws an IOException, it is
                                // tried again on the next pass.
                                if (!isDeleted)
                                {
                                    FileUtils.DeleteDirectory(parentFolder.FullName);
                                    isDeleted = true;
                                }

                                // isEnd is set after the backup is restored. If MoveDirectory
                                // throws an IOException, the delete is not repeated, and the loop
                                // runs again and tries the restore once more.
                                string bkDirName = parentFolder.FullName + "_bk";
                                bool isBkExists = Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(bkDirName);

                                if (isBkExists)
                                {
                                    Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(bkDirName, parentFolder.FullName);
                                }

                                isEnd = true;
                            }
                            catch (IOException)
                            {
                                // Waits 100 ms between tries. After the deadline the loop stops
                                // even if the restore did not finish, and exceptions other than
                                // IOException leave the task.
                                Thread.Sleep(100);
                            }
                        } while (!isEnd && DateTime.Now < dt);
                    });
                }
            }
        }

        /// <summary>
        /// Passed to StartAdd as the cancel action. The flag is set first, so it is already true
        /// when CancelFunc runs and when AfterFunc checks it.
        /// </summary>
        private void Cancel()
        {
            this.isCancel = true;
            this.CancelFunc();
        }
        /// <summary>
        /// Maps a row count to a file. For example, with OutputDivRowNum 10000, rows 0–9999 go to
        /// file 0 and row 10000 opens file 1. A zero OutputDivRowNum throws DivideByZeroException.
        /// An existing writer is returned as is; a new file gets the setting block, a blank line,
        /// the optional calc block and a blank line, and then the header.
        /// </summary>
        protected StreamWriter GetStream(ChannelContext ctxt, int lineCount, string extension, bool isTLong = false)
        {
            int index = lineCount / app.OptionParameter.OutputDivRowNum;

            if (!this.streams.ContainsKey(index))
            {
                var lbt = index - 1;
                // Only the writer directly before the new index is flushed; no writer is closed
                // here, because ReleaseStream closes them all.
                if (this.streams.ContainsKey(lbt))
                {
                    this.streams[lbt].Flush();
                }
                // The subclass gives the file name relative to folder; FileMode.Create replaces an
                // existing file.
                string path = Path.Combine(folder, this.GetWriteFilePath(index, ctxt, extension));
                FileStream fs = File.Open(path, FileMode.Create, FileAccess.Write);
                // With AutoFlush off, data reaches the file only when the next file opens, on an
                // explicit Flush, or in ReleaseStream.
                this.streams[index] = new StreamWriter(fs, this.CharCode) { AutoFlush = false };

                
                #region StreamWriter
                this.TraceLog("start Write SettingBlock");
                this.WriteSetting(this.streams[index], ctxt);
                this.streams[index].WriteLine();
                this.TraceLog("end Write SettingBlock");

                if(!isTLong)
                {
                    this.TraceLog("start Write CalcDataBlock");
                    this.WriteCalcData(this.streams[index], ctxt);
                    this.streams[index].WriteLine();
                    this.TraceLog("end Write CalcDataBlock");
                }

                this.TraceLog("start Write DataHeader");
                this.WriteDataHeader(this.streams[index], ctxt);
                this.TraceLog("end Write DataHeader");
                #endregion
            }
            return this.streams[index];
        }

        /// <summary>
        /// Uses the name of file 0 with the current extension; the other files are not renamed.
        /// </summary>
        protected virtual void AfterWrite(ChannelContext ctxt)
        {
            string fileName = this.GetWriteFilePath(0, ctxt, GetExtension());
            UpdateFileSerialNumber(fileName);
        }

        /// <summary>
        /// Example: "wave_0001.csv" gives the prefix "wave_". If that is the only file in folder
        /// matching "wave_*", it is renamed to "wave" + "1.csv" = "wave1.csv". A name without '_'
        /// gives an empty prefix, so every file in folder is counted.
        /// </summary>
        protected void UpdateFileSerialNumber(string fileName)
        {
            if (fileName.Equals(string.Empty))
            {
                return;
            }
            string[] fileNames = fileName.Split('_');
            string tempFileName = "";
            for (int i = 0; i < fileNames.Length - 1; i++)
            {
                tempFileName += fileNames[i] + "_";
            }
            if (Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(this.folder, tempFileName + "*",
                    SearchOption.TopDirectoryOnly);
                // Renaming happens only when exactly one file matches; when the output was split
                // into several files, they keep their numbered names.
                if (files.Length == 1)
                {
                    string nameOld = tempFileName.TrimEnd('_');
                    // TrimStart removes every leading '0', not just four; for example, "0001.csv"
                    // becomes "1.csv".
                    nameOld += fileNames[fileNames.Length - 1].TrimStart('0', '0', '0', '0');
                    try
                    {
                        if ((Directory.Exists(folder)) && File.Exists(folder + "\\" + fileName))
                        {
                            // Overwrite is true, so an existing file with the new name is
                            // replaced. Rename failures of the three types caught below are
                            // swallowed, and the file keeps its original name.
                            Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(folder + "\\" + fileName, folder + "\\" + nameOld, true);
                        }
                    }
                    catch (UnauthorizedAccessException) { }
                    catch (IndexOutOfRangeException) { }
                    catch (IOException) { }
                }
            }
        }

        /// <summary>
        /// Full paths of the files opened during this save, in dictionary order. The result is
        /// empty once ReleaseStream has cleared the dictionary.
        /// </summary>
        protected string[] GetFiles()
        {
            return (from x in this.streams
                    select ((FileStream)x.Value.BaseStream).Name)
                    .ToArray();
        }

        /// <summary>
        /// A single array argument is spread into separate values. For example, Write(b, "Hz",
        /// new[] {1.0, 2.0}) writes two fields rather than the array's type name.
        /// </summary>
        protected void Write(StringBuilder builder, object title, params object[] val)
        {
            if (val.Length == 1 && val[0] is Array)
            {
                val = ((Array)val[0]).Cast<object>().ToArray();
            }
            if (this.TextType == ',')
            {
                this.WriteWithQuote(builder, title, val);
            }
            else
            {
                this.WriteUnQuote(builder, title, val);
            }
        }
        /// <summary>
        /// Leaves the row open so the caller can continue it, for example with WriteDelimiter; the
        /// flag is set back to true afterwards.
        /// </summary>
        protected void WriteWithoutNewLine(StringBuilder builder, object title, params object[] val)
        {
            this.isNeedNewLine = false;
            this.Write(builder, title, val);
            this.isNeedNewLine = true;
        }
        protected void WriteDelimiter(StringBuilder builder)
        {
            builder.Append(this.TextType);    
        }
        /// <summary>
        /// With ',' as TextType, title "Ch" and values 1 and 2, this produces "Ch","1","2" followed
        /// by a newline when isNeedNewLine is true.
        /// </summary>
        protected void WriteWithQuote(StringBuilder builder, object title, params object[] val)
        {
            builder.Append('"');
            builder.Append(title);
            builder.Append('"');

            foreach (var o in val)
            {
                builder.Append(this.TextType);
                builder.Append('"');
                builder.Append(o);
                builder.Append('"');
            }
            if (this.isNeedNewLine)
            {
                builder.AppendLine();
            }
        }
        /// <summary>
        /// With '\t', the same input produces Ch\t1\t2; values are appended as they are, with no
        /// quoting.
        /// </summary>
        protected void WriteUnQuote(StringBuilder builder, object title, params object[] val)
        {
            builder.Append(title);

            foreach (var o in val)
            {
                builder.Append(this.TextType);
                builder.Append(o);
            }
            if (this.isNeedNewLine)
            {
                builder.AppendLine();
            }
        }

        /// <summary>
        /// Same row layout as the StringBuilder overloads, written straight to the file. It always
        /// ends the line and ignores isNeedNewLine.
        /// </summary>
        protected void Write(StreamWriter w, object title, params object[] val)
        {
            if (val.Length == 1 && val[0] is Array)
            {
                val = ((Array)val[0]).Cast<object>().ToArray();
            }
            if (this.TextType == ',')
            {
                w.Write('"');
            }
            w.Write(title);
            if (this.TextType == ',')
            {
                w.Write('"');
            }
            foreach (var o in val)
            {
                w.Write(this.TextType);
                if (this.TextType == ',')
                {
                    w.Write('"');
                }
                w.Write(o);
                if (this.TextType == ',')
                {
                    w.Write('"');
                }
            }
            w.WriteLine();
        }
        /// <summary>
        /// Builds the row in the shared writeBuilder with the formats prepared by Save, then writes
        /// it as one line. Unlike Write, it does not spread a single array argument.
        /// </summary>
        protected void WriteData(StreamWriter w, object title, params object[] val)
        {
            this.writeBuilder.Clear();
            this.writeBuilder.AppendFormat(formatNotSeparate, title);
            foreach (var o in val)
            {
                this.writeBuilder.AppendFormat(formatWithSeparate, o);
            }
            w.WriteLine(this.writeBuilder);
        }
        protected string FromLevel(From from, bool isdB, double v, Parameter p = null)
        {
            return this.FromValue(from, isdB, v, p);
        }
        protected double GetCalibrationValue(From from, bool isdB, double v, Parameter p = null)
        {
            // When p is null, the current channel's parameter is used.
            Parameter parameter = p ?? this.chcontext.Parameter;
            return Calibrator.Calibrator.GetCalibrationValueWidhConvertdB(parameter, @from, isdB, v);
        }
        /// <summary>
        /// Rounds to one decimal using the thread culture's separator; for example, 63.27 becomes
        /// "63.3".
        /// </summary>
        protected string FromLevel(double v)
        {
            return v.ToString("f1");
        }

        /// <summary>
        /// Six decimals; subclasses may override this.
        /// </summary>
        protected virtual string FromLevelFFT(double v)
        {
            return v.ToString("f6");
        }

        /// <summary>
        /// Calibrates the raw value, then formats it according to whether it is a dB value.
        /// </summary>
        protected string FromValue(From @from, bool isdB, double v, Parameter p = null)
        {
            var newValue = this.GetCalibrationValue(from, isdB, v, p);
            return Functions.GetFormattedValue(newValue, isdB);
        }
        /// <summary>
        /// A variance is calibrated as its square root (an amplitude). For linear output the result
        /// is squared back: v = 4 is calibrated as 2, giving c, and c² is written. dB output keeps
        /// the calibrated amplitude. A negative v gives NaN.
        /// </summary>
        protected string FromVariance(From @from, bool isdB, double v, Parameter p = null)
        {
            v = Math.Sqrt(v);
            
            var newValue = this.GetCalibrationValue(from, isdB, v, p);

            if (!isdB)
            {
                newValue = Math.Pow(newValue, 2d);
            }
            return Functions.GetFormattedValue(newValue, isdB);
        }
        /// <summary>
        /// Calibrated value with exactly six decimals.
        /// </summary>
        protected string FromFreq(From from, bool isdB, double v, Parameter p = null)
        {
            return this.GetCalibrationValue(from, isdB, v, p).ToString("0.000000");
        }

        /// <summary>
        /// dB values get two decimals; linear values use the exponential form from
        /// ConvertExponentialForm.
        /// </summary>
        protected virtual string FromdBFreq(From from, bool isdB, double v, Parameter p = null)
        {
            if (isdB)
            {
                return this.GetCalibrationValue(from, isdB, v, p).ToString("0.00");
            }
            return this.GetCalibrationValue(from, isdB, v, p).ConvertExponentialForm(CONVERT_TYPE.TYPE_DETAIL);
        }

        /// <summary>
        /// v is in ticks. DispFormatDecimal 0 selects '.' as the millisecond separator and any
        /// other value selects ','. DispFormatTime 0 switches to elapsed time; otherwise v is added
        /// to BaseTime and shown as the formatted date plus HH:mm:ss and milliseconds.
        /// </summary>
        protected string FromDateDetail(long v, Parameter p = null)
        {
            string decimalStr = app.DialogInfo.DispFormatDecimal == 0 ? "." : ",";

            if (app.DialogInfo.DispFormatTime == 0)
            {
                return FromDateDetailElapsed(v);
            }

            var date = (p ?? this.chcontext.Parameter).BaseTime.AddTicks(v);
            return date.ConvertDispFormatDate(this.app.DialogInfo.DispFormatDate) +
                   string.Format(" {0}{2}{1:000}", date.ToString("HH:mm:ss"), date.Millisecond, decimalStr);
        }

        /// <summary>
        /// v is in ticks. For example, 1 day 2 h 3 min 4.005 s with '.' gives "1d 02:03:04.005";
        /// whole days are not wrapped into another unit.
        /// </summary>
        protected string FromDateDetailElapsed(long v)
        {
            string decimalStr = app.DialogInfo.DispFormatDecimal == 0 ? "." : ",";

            var timeSpan = new TimeSpan(v);


            return string.Format("{0}d {1:00}:{2:00}:{3:00}{5}{4:000}",
                (int)timeSpan.TotalDays, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds, decimalStr);
        }

        /// <summary>
        /// Maps false to the OFF resource and true to the ON resource.
        /// </summary>
        protected string FromBoolOnOff(bool v)
        {
            return (v == false ? this.GetXMLString("RESOURCE_BASIC_OFF") : this.GetXMLString("RESOURCE_BASIC_ON"));
        }

        /// <summary>
        /// "----" when no attenuation is set; otherwise the raw value with six decimals, without
        /// calibration.
        /// </summary>
        protected virtual string FromCutOff(From from, bool isdB, double v, Attenuation attenuation)
        {
            if (attenuation == Attenuation.None)
            {
                return "----";
            }
            return v.ToString("0.000000");
        }

        /// <summary>
        /// Order of the checks: no attenuation gives "----" even when the pulldown is SBRB.
        /// </summary>
        protected string ToHPFString(double v, Attenuation attenuation, HPF_LPF_Pulldown hPFLPFPulldown)
        {
            if (attenuation == Attenuation.None)
            {
                return "----";
            }
            if (hPFLPFPulldown == HPF_LPF_Pulldown.SBRB)
            {
                return "SBR B 1";
            }
            return v.ToString();
        }

        /// <summary>
        /// The same rules as ToHPFString, with "SBR B 80" for SBRB; subclasses may override this.
        /// </summary>
        protected virtual string ToLPFString(double v, Attenuation attenuation, HPF_LPF_Pulldown hPFLPFPulldown)
        {
            if (attenuation == Attenuation.None)
            {
                return "----";
            }
            if (hPFLPFPulldown == HPF_LPF_Pulldown.SBRB)
            {
                return "SBR B 80";
            }
            return v.ToString();
        }

        /// <summary>
        /// A non-empty ChName wins. Otherwise channels 0–2 are shown as X, Y, Z and higher channels
        /// as 1-based numbers, so Ch 3 gives "4".
        /// </summary>
        protected string GetChannelName(Parameter p)
        {
            if(!string.IsNullOrEmpty(p.ChName))
            {
                return p.ChName;
            }
            int num = p.Ch;
            switch (num)
            {
                case 0:
                    return "X";
                case 1:
                    return "Y";
                case 2:
                    return "Z";
                default:
                    return (p.Ch + 1).ToString();
            }
        }

        protected string FromBoolCalibration(bool v)
        {
            return (v ? this.GetXMLString("clmCalibrateAri") : this.GetXMLString("clmCalibrateNashi"));
        }

        /// <summary>
        /// Shows the enum's integer value with a unit; for example, a value of 12 gives "12
        /// dB/oct.".
        /// </summary>
        protected string FromOrder(Attenuation v)
        {
            return (v == Attenuation.None ? this.GetXMLString("RESOURCE_BASIC_OFF") : string.Format("{0} dB/oct.", (int)v));
        }

        /// <summary>
        /// Like the other enum converters below, it throws ArgumentOutOfRangeException for any
        /// value it does not list.
        /// </summary>
        protected string FromStandard(Standard v)
        {
            switch (v)
            {
                case Standard.DIN:
                    return this.GetXMLString("RESOURCE_BASIC_DIN");
                case Standard.SBR:
                    return this.GetXMLString("RESOURCE_BASIC_SBR");
                case Standard.ISO:
                    return this.GetXMLString("RESOURCE_BASIC_ISO");
                case Standard.others:
                    return this.GetXMLString("RESOURCE_BASIC_OTHERS");
            }
            throw new ArgumentOutOfRangeException();
        }

        protected string FromMeasurement(Dimmention v)
        {
            switch (v)
            {
                case Dimmention.Acc:
                    return this.GetXMLString("RESOURCE_BASIC_ACC");
                case Dimmention.Vel:
                    return this.GetXMLString("RESOURCE_BASIC_VEL");
                case Dimmention.Disp:
                    return this.GetXMLString("RESOURCE_BASIC_DISP");
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// A null value maps to the OFF resource.
        /// </summary>
        protected string FromIntegralDifferential(Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential? v)
        {
            if(!v.HasValue)
            {
                return this.GetXMLString("RESOURCE_BASIC_OFF");
            }
            switch (v)
            {
                case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Differential1:
                    return "1 Def";
                case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Differential2:
                    return "2 Def";
                case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral1:
                    return "1 Int";
                case Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral2:
                    return "2 Int";
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Display form, where Z maps to the Z-weighting resource.
        /// </summary>
        protected string FromFrequencyWeighting(Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting v)
        {
            switch (v)
            {
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.A:
                    return this.GetXMLString("RESOURCE_BASIC_PROPERTIES_OF_A");
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.C:
                    return this.GetXMLString("RESOURCE_BASIC_PROPERTIES_OF_C");
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.CtoA:
                    return "C-to-A";
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.G:
                    return this.GetXMLString("RESOURCE_BASIC_PROPERTIES_OF_G");
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.LvH:
                    return this.GetXMLString("RESOURCE_BASIC_LV_HORIZON");
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.LvV:
                    return this.GetXMLString("RESOURCE_BASIC_LV_VERTICAL");
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Z:
                    return this.GetXMLString("RESOURCE_BASIC_PROPERTIES_OF_Z");
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Same as FromFrequencyWeighting except that Z is shown as OFF.
        /// </summary>
        protected string FromCalcFrequencyWeighting(Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting v)
        {
            switch (v)
            {
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.A:
                    return this.GetXMLString("RESOURCE_BASIC_PROPERTIES_OF_A");
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.C:
                    return this.GetXMLString("RESOURCE_BASIC_PROPERTIES_OF_C");
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.CtoA:
                    return "C-to-A";
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.G:
                    return this.GetXMLString("RESOURCE_BASIC_PROPERTIES_OF_G");
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.LvH:
                    return this.GetXMLString("RESOURCE_BASIC_LV_HORIZON");
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.LvV:
                    return this.GetXMLString("RESOURCE_BASIC_LV_VERTICAL");
                case Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Z:
                    return this.GetXMLString("RESOURCE_BASIC_OFF");
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Z and Flat share one label.
        /// </summary>
        protected string FromDispFrequencyWeighting(DispFrequencyWeighting v)
        {
            switch (v)
            {
                case DispFrequencyWeighting.A:
                    return this.GetXMLString("RESOURCE_BASIC_PROPERTIES_OF_A");
                case DispFrequencyWeighting.C:
                    return this.GetXMLString("RESOURCE_BASIC_PROPERTIES_OF_C");
                case DispFrequencyWeighting.CtoA:
                    return "C-to-A";
                case DispFrequencyWeighting.G:
                    return this.GetXMLString("RESOURCE_BASIC_PROPERTIES_OF_G");
                case DispFrequencyWeighting.LvH:
                    return this.GetXMLString("RESOURCE_BASIC_LV_HORIZON");
                case DispFrequencyWeighting.LvV:
                    return this.GetXMLString("RESOURCE_BASIC_LV_VERTICAL");
                case DispFrequencyWeighting.Z:
                case DispFrequencyWeighting.Flat:
                    return this.GetXMLString("RESOURCE_BASIC_GV_FLAT");
                case DispFrequencyWeighting.KB:
                    return this.GetXMLString("RESOURCE_BASIC_GV_KB");
                case DispFrequencyWeighting.Hv:
                    return this.GetXMLString("RESOURCE_BASIC_GV_HV");
                case DispFrequencyWeighting.Wb:
                    return this.GetXMLString("RESOURCE_BASIC_GV_WB");
                case DispFrequencyWeighting.Wd:
                    return this.GetXMLString("RESOURCE_BASIC_GV_WD");
                case DispFrequencyWeighting.Wm:
                    return this.GetXMLString("RESOURCE_BASIC_GV_WM");
            }
            throw new ArgumentOutOfRangeException();
        }

        protected string FromTimeWeighting(TimeWeighting v)
        {
            switch (v)
            {
                case TimeWeighting.Ms10:
                    return this.GetXMLString("RESOURCE_BASIC_TIME_10MS");
                case TimeWeighting.F:
                    return "F";
                case TimeWeighting.Ms630:
                    return this.GetXMLString("RESOURCE_BASIC_TIME_630MS");
                case TimeWeighting.S:
                    return "S";
                case TimeWeighting.s10:
                    return this.GetXMLString("RESOURCE_BASIC_TIME_10S");
                case TimeWeighting.Ms35:
                    return this.GetXMLString("RESOURCE_BASIC_TIME_35MS");
            }
            throw new ArgumentOutOfRangeException();
        }

        protected string FromBandWidth(Drameza.CalculationModule.BandFilters.BandWidth v)
        {
            switch (v)
            {
                case Drameza.CalculationModule.BandFilters.BandWidth.OCTAVE_BAND:
                    return "1/1 OCT";
                case Drameza.CalculationModule.BandFilters.BandWidth.ONE_THIRD:
                    return "1/3 OCT";
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// For One this returns the literal "AP"; FromMaxType returns a resource string for the
        /// same value instead.
        /// </summary>
        protected string FromMaxTypeOct(Drameza.CalculationModule.FFT.MaxType v)
        {
            switch (v)
            {
                case Drameza.CalculationModule.FFT.MaxType.All:
                    return "Band Max";
                case Drameza.CalculationModule.FFT.MaxType.One:
                    return "AP";
            }
            throw new ArgumentOutOfRangeException();
        }

        protected string FromWindowType(Drameza.CalculationModule.FFT.WindowType v)
        {
            switch (v)
            {
                case Drameza.CalculationModule.FFT.WindowType.FLATTOP:
                    return "Flat Top";
                case Drameza.CalculationModule.FFT.WindowType.HAMMING:
                    return "Hamming";
                case Drameza.CalculationModule.FFT.WindowType.HANNING:
                    return "Hanning";
                case Drameza.CalculationModule.FFT.WindowType.RECTANGLE:
                    return "Rectangular";
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// For example, 50 gives "50%".
        /// </summary>
        protected string FromOverLap(int v)
        {
            return string.Format("{0}%", v);
        }

        protected string FromPsdType(PSDType v)
        {
            switch (v)
            {
                case PSDType.Power:
                    return this.GetXMLString("RESOURCE_BASIC_POWER");
                case PSDType.PSD:
                    return this.GetXMLString("RESOURCE_BASIC_PSD");
            }
            throw new ArgumentOutOfRangeException();
        }

        protected string FromAmplitudeType(Drameza.CalculationModule.FFT.AmplitudeType v)
        {
            switch (v)
            {
                case Drameza.CalculationModule.FFT.AmplitudeType.PEAK:
                    return this.GetXMLString("RESOURCE_BASIC_PEAK");
                case Drameza.CalculationModule.FFT.AmplitudeType.RMS:
                    return this.GetXMLString("RESOURCE_BASIC_RMS");
            }
            throw new ArgumentOutOfRangeException();
        }

        protected string FromMagType(MagType v)
        {
            switch (v)
            {
                case MagType.Power:
                    return this.GetXMLString("RESOURCE_BASIC_POWER");
                case MagType.Magnitude:
                    return this.GetXMLString("RESOURCE_BASIC_MAGNITUDE");
            }
            throw new ArgumentOutOfRangeException();
        }


        /// <summary>
        /// The input is in milliseconds, and integer division truncates to the largest unit that
        /// fits: 1500 gives "1sec", 90000 gives "1min", and 5400000 gives "1h".
        /// </summary>
        protected string GetTlongTime(long successivelyTime)
        {
            long time = 0;
            string unit = "";
            if (successivelyTime < 1000)
            {
                time = successivelyTime;
                unit = this.GetXMLString("RESOURCE_BASIC_MS");
            }
            else if (successivelyTime < 60*1000)
            {
                time = successivelyTime/1000;
                unit = "sec";
            }
            else if (successivelyTime < 60*60*1000)
            {
                time = successivelyTime/1000/60;
                unit = "min";
            }
            else
            {
                time = successivelyTime/1000/60/60;
                unit = "h";
            }
            return string.Format("{0}{1}", time, unit);
        }

        /// <summary>
        /// LN1–LN4 use default number formatting, so ln[0] = 5 gives "L5"; LN5 always shows one
        /// decimal, so 95 gives "L95.0". ln needs at least five items for LN5.
        /// </summary>
        protected string FromCalcType(CalcTypeOct v, double[] ln)
        {
            switch (v)
            {
                case CalcTypeOct.Lp:
                    return "Lp";
                case CalcTypeOct.Leq:
                    return this.GetXMLString("RESOURCE_BASIC_LEQ");
                case CalcTypeOct.LE:
                    return this.GetXMLString("RESOURCE_BASIC_LE");
                case CalcTypeOct.Lmax:
                    return this.GetXMLString("RESOURCE_BASIC_LMAX");
                case CalcTypeOct.Lmin:
                    return this.GetXMLString("RESOURCE_BASIC_LMIN");
                case CalcTypeOct.LN1:
                    return string.Format("L{0}", ln[0]);
                case CalcTypeOct.LN2:
                    return string.Format("L{0}", ln[1]);
                case CalcTypeOct.LN3:
                    return string.Format("L{0}", ln[2]);
                case CalcTypeOct.LN4:
                    return string.Format("L{0}", ln[3]);
                case CalcTypeOct.LN5:
                    return string.Format("L{0:0.0}", ln[4]);
            }
            throw new ArgumentOutOfRangeException();
        }

        protected string FromMaxType(Drameza.CalculationModule.FFT.MaxType v)
        {
            switch (v)
            {
                case Drameza.CalculationModule.FFT.MaxType.All:
                    return "Band Max";
                case Drameza.CalculationModule.FFT.MaxType.One:
                    return this.GetXMLString("RESOURCE_BASIC_AP");
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// The FFT wording: "Spectrum Max" for All and the OA resource for One.
        /// </summary>
        protected string FromMaxTypeFFT(Drameza.CalculationModule.FFT.MaxType v)
        {
            switch (v)
            {
                case Drameza.CalculationModule.FFT.MaxType.All:
                    return "Spectrum Max";
                case Drameza.CalculationModule.FFT.MaxType.One:
                    return this.GetXMLString("RESOURCE_BASIC_OA");
            }
            throw new ArgumentOutOfRangeException();
        }



        /// <summary>
        /// Each writer is flushed and then closed along with its base stream. Every exception is
        /// swallowed so that one failing file does not keep the others open. Clearing the
        /// dictionary means a later Dispose finds nothing left to close.
        /// </summary>
        private void ReleaseStream()
        {
            var array = this.streams.Values.ToArray();

            Array.ForEach(array,
                sw =>
                {
                    var s = sw.BaseStream;
                    try
                    {
                        sw.Flush();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        try
                        {
                            sw.Close();
                            sw.Dispose();   
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            s.Close();
                            s.Dispose();   
                        }
                        catch (Exception)
                        {
                        }
                    }
                });
            this.streams.Clear();
        }

        /// <summary>
        /// Calls ReleaseStream, so it is harmless after AfterFunc has already run.
        /// </summary>
        public void Dispose()
        {
            this.ReleaseStream();
        }

        /// <summary>
        /// Returns the file name, relative to folder, for split index `index`; AfterWrite asks for
        /// index 0 again to find the first file.
        /// </summary>
        protected abstract string GetWriteFilePath(int index, ChannelContext ctxt, string extension);

        public long SuccessivelyTime { get; set; }

        /// <summary>
        /// Trims any trailing '"', '{', '0' and '}' characters from formatWithSeparate, which
        /// leaves only the delimiter: ",\"{0}\"" becomes "," and "\t{0}" becomes "\t". Any other
        /// delimiter gives an empty extension. Save must have run first.
        /// </summary>
        public string GetExtension()
        {
            string trim = formatWithSeparate.TrimEnd("\"{0}\"".ToCharArray());
            string extension = "";
            if (trim.Equals(","))
            {
                extension = "csv";
            }
            else if (trim.Equals("\t"))
            {
                extension = "tsv";
            }
            return extension;
        }
    }
}
