/*
 * Saves one channel's graph into a folder with a Wave subfolder and a Data subfolder. The Wave
 * side is written by SaveGraphToWav and then listed in a tab-separated .rnh index. The Data side
 * is written at the same time on another task. It holds RIFF files named .rnd, each with CSET/OSET
 * headers and one record per 0.1 s of band levels taken from OctaveData. The Data writer runs
 * under WaitEventManager, which reports progress and can cancel it. If it is cancelled, Save
 * deletes the whole target path.
 */
using System;
using System.IO;
using System.Linq;

using Microsoft.VisualBasic.FileIO;
using SearchOption = System.IO.SearchOption;

using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project.SaveProcess;

using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.IntegralDifferentialFilter;

namespace VenusCore.Gears.SaveProcess
{
    internal class SaveGraphToAs60
    {
        /// <summary>
        /// Blocks until both tasks finish. It waits for the wave task before writing the index,
        /// then waits for the data task and reads the isCancel value that the data task set.
        /// </summary>
        public void Save(string path, ChannelContext ctxt, bool isDoNormalization)
        {
            var graphFolder = Path.Combine(path, ctxt.Parameter.GraphName);
            Directory.CreateDirectory(graphFolder);
            var wavePath = Path.Combine(graphFolder, "Wave");
            // Any old Wave folder is removed, so the index built later does not list .wav files
            // from an earlier save.
            if (Directory.Exists(wavePath))
            {
                Directory.Delete(wavePath, true);
            }

            Directory.CreateDirectory(wavePath);

            var dataPath = Path.Combine(graphFolder, "Data");
            Directory.CreateDirectory(dataPath);

            var pgnc = new ProgressNodeCollection();
            var saveWaveTask = System.Threading.Tasks.Task.Factory.StartNew(
                                    () => this.SaveWave(wavePath, ctxt, isDoNormalization));

            var isCancel = false;
            // The assignment inside the lambda stores SaveTShort's result in isCancel, and it is
            // read only after saveDataTask.Wait().
            var saveDataTask = System.Threading.Tasks.Task.Factory.StartNew<bool>(
                                    () => isCancel = this.SaveTShort(dataPath, ctxt, isDoNormalization));

            // This runs after SaveWave has finished, so the index lists every .wav file it wrote.
            saveWaveTask.Wait();
            this.SaveWaveHeader(wavePath, ctxt);
            this.SaveMarker(graphFolder, ctxt);

            saveDataTask.Wait();

            // 途中でキャンセルした場合、フォルダ自体を削除する。
            if (isCancel)
            {
                // Deletes the entire path passed in, not only the graph folder created under it.
                if (FileSystem.DirectoryExists(path))
                {
                    FileUtils.DeleteDirectory(path);
                }
            }
        }

        private void SaveMarker(string path, ChannelContext ctxt)
        {
        }

        /// <summary>
        /// Records per .rnd file; at 0.1 s per record, a full file covers 3600 s.
        /// </summary>
        private const int MAX_LINECOUNT = 36000;

        /// <summary>
        /// Writes the .rnd files and returns true when the run was cancelled through
        /// WaitEventManager. The actual work is in the action lambda; this method queues it and
        /// blocks on a ManualResetEvent until the completion callback sets it.
        /// </summary>
        private bool SaveTShort(string dataPath, ChannelContext ctxt, bool isDoNormalization)
        {
            var prm = ctxt.Parameter.ToCalcParameter(ctxt.Project);

            var cacheData = new OctaveData(prm);

            Func<bool> action = () =>
            {
                UInt16 pause = 0;
                UInt16 overload = 0;
                // The first source file is opened only to read the pause and overload flags, which
                // every CSET header then repeats. Header errors are logged, and the flags are
                // still read.
                using (var reader = new WavFileReader(ctxt.Parameter.Files[0].FileInfo.FullName))
                {
                    try
                    {
                        reader.ReadHeader();
                    }
                    catch (Exception e)
                    {
                        this.TraceLog(e);
                    }

                    pause = (ushort)WavFileChunkPicker.GetPause(reader);
                    // Stored as 1 only when GetOverLoad returns exactly 1, and as 0 for any other
                    // value.
                    overload = (ushort)(WavFileChunkPicker.GetOverLoad(reader, ctxt.Parameter.Ch, ctxt.Parameter) == 1 ? 1 : 0);
                }

                UInt16 count = 0;
                // The start of the selected range, used as the first file's start time and moved
                // forward by each file's length.
                var current = ctxt.Parameter.BaseTime.AddTicks(ctxt.Parameter.MonitorSelectRange.Start);
                var tshPath = string.Format("{0}.rnd", ctxt.Parameter.GraphName);
                tshPath = Path.Combine(dataPath, tshPath);

                var freq = Functions.GetFreqsOct(ctxt.Parameter.GetBandLower(), ctxt.Parameter.GetBandUpper());
                var calcOrder = new CalcOrder()
                                    {
                                        Start = prm.MonitorSelectRange.Start,
                                        End = prm.MonitorSelectRange.End,
                                        Files = prm.Files,
                                        ReadMode = prm.ReadMode
                                    };

                // A single enumerator shared across all files, so each new file continues where
                // the previous one stopped.
                var octEach = cacheData.GetData(
                    0, calcOrder, (x, y, z) => z).GetEnumerator();

                var process = new global::Drameza.CalculationModule.InverseTypeConvertProcess();
                process.SetParam(16, isDoNormalization ? 0.1 : 1.0, 1.0);

                var normalize = 0.0;
                var isEnd = false;
                // Each pass writes one file. The loop ends after the file in which the enumerator
                // runs out.
                while (!isEnd)
                {
                    // Count 0 uses the plain name; later files get a numeric suffix (see
                    // GetFilePath).
                    var myPath = this.GetFilePath(tshPath, count);
                    using (var wt = new WavFileWriter(myPath))
                    {
                        var riff = new RiffChunk("RIFF", uint.MaxValue) { Format = "SAA1" };
                        wt.WriteChunk(riff);

                        var type = new TypeChunk("TYPE", 16) { ProductType = "      RT" };
                        wt.WriteChunk(type);

                        var cset = new CSETChunk("CSET", uint.MaxValue);
                        // StartTime and TotalRecordTime are 0 at this point and are set after the
                        // data chunk is written.
                        this.MakeCSETChunk(ref cset, ctxt, count, overload, pause);
                        wt.WriteChunk(cset);

                        var oset = new OSETChunk("OSET", uint.MaxValue);
                        this.MakeOSETChunk(ref oset, ctxt, (ushort)freq.Length);
                        wt.WriteChunk(oset);

                        var padi = new PADIChunk("padi", 124);
                        wt.WriteChunk(padi);

                        // Slot 0 and slot 1 hold the GetPoa results, and the bands start at index
                        // 2.
                        var buff = new double[freq.Length + 2];
                        var bytes = new byte[buff.Length * 8];
                        // Source frames per 0.1 s record after decimation by the cache ratio; for
                        // example, 48000 / 10 / 4 = 1200.
                        double lineSamples = ctxt.Parameter.SamplingRate / 10 / cacheData.GetRatio();
                        var lineCount = 0;
                        // This lambda runs inside WriteChunk. It writes records until the file is
                        // full or the data runs out, and it sets isEnd for the outer loop.
                        var data = new DataChunk("data", uint.MaxValue)
                        {
                            WriteMethod = (BinaryWriter bw) =>
                            {
                                while (true)
                                {
                                    // Returning here leaves isEnd false, so the outer loop starts
                                    // a new file for the remaining data.
                                    if (MAX_LINECOUNT <= lineCount)
                                    {
                                        return;
                                    }

                                    // Takes the first frame of freq.Length band values for this
                                    // record.
                                    for (var i = 0; i < freq.Length; i++)
                                    {
                                        octEach.MoveNext();
                                        buff[i + 2] = octEach.Current;
                                    }

                                    // Skips the rest of the record's frames; with lineSamples 1200
                                    // and 10 bands, it skips 11990 values.
                                    for (var i = 0; i < (lineSamples - 1) * freq.Length; i++)
                                    {
                                        if (octEach.MoveNext() == false)
                                        {
                                            isEnd = true; break;
                                        }
                                    }

                                    // A record whose skip ran out of data is dropped, and
                                    // lineCount is not increased for it.
                                    if (isEnd) return;

                                    // GetPoa over every band slot (index 2 to the end).
                                    buff[0] = buff.GetPoa(2, buff.Length - 1);
                                    // The band range from the parameters, shifted by 2 to match
                                    // the band offset in buff.
                                    buff[1] = buff.GetPoa(ctxt.Parameter.GetPoaLower() + 2, ctxt.Parameter.GetPoaUpper() + 2);

                                    // The code reads the Int16 at byte offset 2k of bytes as the
                                    // converted value of buff[k].
                                    process.Exec(buff, buff.Length, bytes, ref normalize);
                                    var binary = new Byte[20];
                                    // Int16.MinValue, written in every field of the record that
                                    // this channel does not fill.
                                    var tempValue = (Int16) (-0x8000);

                                    // Each record is 11 Int16 fields, 20 zero bytes and a marker
                                    // flag, which makes 44 bytes. BandLevel adds 8 bytes per band,
                                    // so 10 bands give 124 bytes.
                                    bw.Write(tempValue);
                                    bw.Write(BitConverter.ToInt16(bytes, 0));
                                    bw.Write(tempValue);
                                    bw.Write(tempValue);
                                    bw.Write(tempValue);
                                    bw.Write(tempValue);
                                    // The second value is filled only for BandLevel analysis with
                                    // IsPOA set.
                                    if (ctxt.Parameter.Analysis.IsPOA && ctxt.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
                                    {
                                        bw.Write(BitConverter.ToInt16(bytes, 2));
                                    }
                                    else
                                    {
                                        bw.Write(tempValue);
                                    }

                                    bw.Write(tempValue);
                                    bw.Write(tempValue);
                                    bw.Write(tempValue);

                                    bw.Write(binary);

                                    // current is this file's start and lineCount is the record
                                    // index, so the flag covers this record's 0.1 s window.
                                    bw.Write((Int16)this.IncludeOverMarker(ctxt, current, lineCount));

                                    // Each band takes four Int16 fields: its value and three
                                    // filler fields.
                                    if (ctxt.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
                                    {
                                        for (var i = 0; i < freq.Length; i++)
                                        {
                                            bw.Write(BitConverter.ToInt16(bytes, 4 + i * 2));
                                            bw.Write(tempValue);
                                            bw.Write(tempValue);
                                            bw.Write(tempValue);
                                        }
                                    }

                                    lineCount++;
                                }

                            }
                        };

                        wt.WriteChunk(data);

                        // Position in source samples is reached after this file's lines, counted
                        // from this file's start.
                        var pos = lineCount * lineSamples * cacheData.GetRatio();
                        var first = current;
                        // For example, 36000 records × 1200 × 4 = 172,800,000 samples; at 48000 Hz
                        // this adds 3600 s.
                        var end = current.AddSeconds(pos / ctxt.Parameter.SamplingRate);
                        current = end;

                        // These are set after the chunk was written; the CSET chunk's AfterWrite
                        // puts them into this file's header when the writer is disposed.
                        cset.StartTime = first.GetUnixTime();
                        cset.TotalRecordTime = end.GetUnixTime();

                        // Also becomes the CSET FileSerialNumber and the name suffix of the next
                        // file.
                        count++;
                    }
                }

                return false;
            };

            var isCancel = false;
            var wait = new System.Threading.ManualResetEvent(false);
            // The cancel lambda sets isCancel and also stops cacheData, so the enumerator stops
            // producing values. The completion lambda releases wait.
            WaitEventManager.Cluster.StartAdd(
                                            action,
                                            () => cacheData.CalcProgressValue,
                                            () =>
                { isCancel = true; cacheData.Cancel(); },
                                            1.0,
                                            "MESSAGE_TEXT_UNDER_FILE_SAVE",
                                            (c) => wait.Set(),
                                            null,
                                            true);

            wait.WaitOne();

            return isCancel;
        }

        /// <summary>
        /// Fills the header for a single channel. The counter is the file's serial number within
        /// this save.
        /// </summary>
        private void MakeCSETChunk(ref CSETChunk cset, ChannelContext ctxt, ushort counter, ushort overload, ushort pause)
        {
            cset.FileVersion = 1;
            cset.ProductType = "AS-70       ";
            cset.FileSerialNumber = counter;             // Counter
            // Placeholders; SaveTShort sets the real times after the data chunk is written.
            cset.StartTime = 0;
            cset.TotalRecordTime = 0;
            cset.EditFlag = 1;             // 未使用。開始時間、終了時間修正フラグ。
            var ratio = FrequencyRatio.GetRatio(ctxt.Parameter.SamplingRate);
            // Maps the decimated rate to a code by exact match. For example, if the ratio is 24,
            // then 48000 / 24 = 2000 gives 7. Rates of 20000 or more give 10, and any other value
            // gives 0.
            cset.MeasureFrequencyBand = (short)
              (ctxt.Parameter.SamplingRate / ratio == 10.0 ? 0 :
               ctxt.Parameter.SamplingRate / ratio == 20.0 ? 1 :
               ctxt.Parameter.SamplingRate / ratio == 50.0 ? 2 :
               ctxt.Parameter.SamplingRate / ratio == 100.0 ? 3 :
               ctxt.Parameter.SamplingRate / ratio == 200.0 ? 4 :
               ctxt.Parameter.SamplingRate / ratio == 500.0 ? 5 :
               ctxt.Parameter.SamplingRate / ratio == 1000.0 ? 6 :
               ctxt.Parameter.SamplingRate / ratio == 2000.0 ? 7 :
               ctxt.Parameter.SamplingRate / ratio == 5000.0 ? 8 :
               ctxt.Parameter.SamplingRate / ratio == 10000.0 ? 9 :
               ctxt.Parameter.SamplingRate / ratio >= 20000.0 ? 10 : 0);
            // 1 when SamplingRate × 100 is a multiple of 256: 48000 gives 4,800,000 = 256 × 18750,
            // so 1, while 44100 gives 0.
            cset.MeasureFrequencyRatio = (short)(ctxt.Parameter.SamplingRate * 100 % 256 != 0 ? 0 : 1);
            cset.UnitEquippedChannels = 1;
            cset.TotalEnabledChannels = 1;
            cset.EditFlag = 1;
            var data = new CSETData();
            cset.ChData = new CSETData[1];
            cset.ChData[0] = data;
            data.ChxName = ctxt.Parameter.GraphName;
            data.ChxMeasureEnabled = 1;
            // The cutoff fields hold only 0 or 100, depending on whether attenuation is None.
            data.ChxHPFCutoffFrequency = (short)(ctxt.Parameter.Analysis.HPFAttenuation == Attenuation.None ? 0 : 100);
            data.ChxLPFCutoffFrequency = (short)(ctxt.Parameter.Analysis.LPFAttenuation == Attenuation.None ? 0 : 100);
            data.ChxMeasurementUnit = ctxt.Parameter.Calibration.Unit;
            data.ChxValueperBit = ctxt.Parameter.CalibrationValue.ValuePerBit;
            data.ChxValuePerBitOffset = ctxt.Parameter.CalibrationValue.OffsetValue;
            data.ChxValuePerVolt = ctxt.Parameter.CalibrationValue.ValuePerVolt;
            data.ChxZerodBReference = ctxt.Parameter.Calibration.ReferenceValue;
            data.ChxOverload = overload;
            data.ChxDiscontinuous = pause;
        }

        /// <summary>
        /// The band count and range are written only for BandLevel analysis, where bandnumber is
        /// the length of the band list.
        /// </summary>
        private void MakeOSETChunk(ref OSETChunk oset, ChannelContext ctxt, ushort bandnumber)
        {
            oset.DataType = 0;                                      // デー型設定 RTバンドパワー
            oset.StoreInterval = 100;                               // Store間隔
            // 0 for one-third octave, and 1 for any other bandwidth.
            oset.OctaveMode = ctxt.Parameter.Analysis.BandWidth == Drameza.CalculationModule.BandFilters.BandWidth.ONE_THIRD ? (short)0 : (short)1;
            if (ctxt.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
            {
                oset.LMaxType = (short)(ctxt.Parameter.Analysis.MaxTypeOct == Drameza.CalculationModule.FFT.MaxType.All ? 0 : 1);
                oset.BandNumber = bandnumber;
                oset.BandLower = (ushort)ctxt.Parameter.GetBandLower();
                oset.BandUpper = (ushort)ctxt.Parameter.GetBandUpper();
            }

            oset.SLMFreqencyWeightingMain = (short)GetFreqencyWeightingMain(ctxt);
            oset.SLMTimeWeightingMain = (short)GetTimeWeightingMain(ctxt);
            if (ctxt.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.BandLevel)
            {
                // BandLevel analysis reuses the main weighting codes for the band weighting
                // fields.
                oset.BandFreqencyWeighting = oset.SLMFreqencyWeightingMain;
                oset.BandTimeWeighting = oset.SLMTimeWeightingMain;
            }

            oset.SLMLnMode = 0;                                     // 未使用
            oset.SLMPercentile01 = (short)ctxt.Project.AppSetting.DialogInfo.TimeRateN1;
            oset.SLMPercentile02 = (short)ctxt.Project.AppSetting.DialogInfo.TimeRateN2;
            oset.SLMPercentile03 = (short)ctxt.Project.AppSetting.DialogInfo.TimeRateN3;
            oset.SLMPercentile04 = (short)ctxt.Project.AppSetting.DialogInfo.TimeRateN4;
            oset.SLMPercentile05 = (short)ctxt.Project.AppSetting.DialogInfo.TimeRateN5;
        }

        /// <summary>
        /// Inserts the count before the extension with at least four digits: Data\G1.rnd with count
        /// 3 becomes Data\G1_0003.rnd, and count 12345 gives G1_12345.rnd.
        /// </summary>
        private string GetFilePath(string baseFilePath, int count)
        {
            var path = baseFilePath;
            if (count > 0)
            {
                var changedPath = Path.GetFileNameWithoutExtension(baseFilePath) + count.ToString("_0000");
                var ext = Path.GetExtension(baseFilePath);
                path = Path.Combine(Path.GetDirectoryName(baseFilePath), changedPath + ext);
            }

            return path;
        }

        /// <summary>
        /// Delegates to SaveGraphToWav with this single channel, naming the output after the graph.
        /// </summary>
        private void SaveWave(string wavePath, ChannelContext ctxt, bool isDoNormalization)
        {
            var wavName = string.Format("{0}.wav", ctxt.Parameter.GraphName);
            var outputFileName = Path.Combine(wavePath, wavName);

            SaveGraphToWav exe = new SaveGraphToWav();
            exe.Save(outputFileName, new[] { ctxt }, 0, isDoNormalization);
        }

        /// <summary>
        /// Writes one line per .wav file: the path, its start time and its end time, separated by
        /// tabs. The times are chained from BaseTime by adding each file's TotalTime in the order
        /// Directory.GetFiles returns them.
        /// </summary>
        private void SaveWaveHeader(string wavePath, ChannelContext ctxt)
        {
            var wavName = string.Format("{0}.rnh", ctxt.Parameter.GraphName);
            using (var sw = new StreamWriter(Path.Combine(wavePath, wavName)))
            {
                // Only .wav files are listed, with the extension checked case-insensitively, so
                // the .rnh file being written is left out.
                var files = Directory.GetFiles(wavePath)
                    .Where(x => x.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
                    .ToArray();

                DateTime current = ctxt.Parameter.BaseTime;
                foreach (var file in files)
                {
                    var reader = new WavFileReader(file);
                    try
                    {
                        reader.ReadHeader();

                        // Requires a successful ReadHeader; if it throws, the finally disposes the
                        // reader and the exception leaves this method.
                        var total = reader.TotalTime;
                        var next = current.AddSeconds(total);

                        sw.WriteLine("{0}\t{1}\t{2}", file, current.ToString("yyyy/MM/dd HH:mm:ss.f"), next.ToString("yyyy/MM/dd HH:mm:ss.f"));
                        current = next;
                    }
                    finally
                    {
                        if (reader != null)
                        {
                            reader.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Level analysis uses TimeWeighting, and other types use FreqTimeWeighting. Ms10→4, F→0,
        /// Ms630→5, S→1, s10→6, and any other value gives 0.
        /// </summary>
        private int GetTimeWeightingMain(ChannelContext chcontext)
        {
            var data = 0;
            var tWeighting = chcontext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Level ? chcontext.Parameter.Analysis.TimeWeighting : chcontext.Parameter.Analysis.FreqTimeWeighting;
            switch (tWeighting)
            {
                case TimeWeighting.Ms10:
                    data = 4;
                    break;

                case TimeWeighting.F:
                    data = 0;
                    break;

                case TimeWeighting.Ms630:
                    data = 5;
                    break;

                case TimeWeighting.S:
                    data = 1;
                    break;

                case TimeWeighting.s10:
                    data = 6;
                    break;
            }

            return data;
        }

        /// <summary>
        /// Adds four independent codes: the main weighting (1–5), the stats weighting (100–105),
        /// the integral/differential mode (1000–4000) and the stats mode (5000–8000). For example,
        /// A + stats Z + Integral1 + none = 2 + 101 + 3000 = 3103, and the largest possible sum of
        /// 12110 fits in the short field.
        /// </summary>
        private int GetFreqencyWeightingMain(ChannelContext chcontext)
        {
            var fWeighting = chcontext.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Level
                ? chcontext.Parameter.Analysis.TimeFrequencyWeighting
                : chcontext.Parameter.Analysis.FreqFrequencyWeighting;

            var data = 0;

            switch (fWeighting)
            {
                case FrequencyWeighting.A:
                    data += 2;
                    break;

                case FrequencyWeighting.Z:
                    data += 1;
                    break;

                case FrequencyWeighting.CtoA:
                    data += 3;
                    break;

                case FrequencyWeighting.C:
                    data += 4;
                    break;

                case FrequencyWeighting.Hv:
                    data += 5;
                    break;
            }

            switch (chcontext.Parameter.StatsFrequencyWeighting)
            {
                case FrequencyWeighting.Z:
                    data += 101;
                    break;

                case FrequencyWeighting.CtoA:
                    data += 103;
                    break;

                case FrequencyWeighting.C:
                    data += 104;
                    break;

                case FrequencyWeighting.A:
                    data += 100;
                    break;

                case FrequencyWeighting.Hv:
                    data += 105;
                    break;
            }

            switch (chcontext.Parameter.Analysis.IntegralDifferential)
            {
                case IntegralDifferential.Differential1:
                    data += 1000;
                    break;
                case IntegralDifferential.Differential2:
                    data += 2000;
                    break;
                case IntegralDifferential.Integral1:
                    data += 3000;
                    break;
                case IntegralDifferential.Integral2:
                    data += 4000;
                    break;
                default:
                    break;
            }
            switch (chcontext.Parameter.StatsIntegralDifferential)
            {
                case IntegralDifferential.Differential1:
                    data += 5000;
                    break;
                case IntegralDifferential.Differential2:
                    data += 6000;
                    break;
                case IntegralDifferential.Integral1:
                    data += 7000;
                    break;
                case IntegralDifferential.Integral2:
                    data += 8000;
                    break;
                default:
                    break;
            }
            return data;
        }

        /// <summary>
        /// Returns 1 when any OverMarker starts or ends inside the record's window, including both
        /// edges. The msec argument is the record index, so the window is 100 ms wide. A marker
        /// that covers the whole window without an edge inside it gives 0.
        /// </summary>
        private Int16 IncludeOverMarker(ChannelContext chcontext, DateTime current, int msec)
        {
            Int16 hasMarker = 0;
            var from = current.AddMilliseconds(msec * 100);
            var to = current.AddMilliseconds((msec + 1) * 100);
            // Window edges are measured in seconds from BaseTime and compared with the marker
            // ranges on that same scale. For example, record 5 of a file starting 10 s after
            // BaseTime spans 10.5–10.6.
            var currentStart = (from - chcontext.Parameter.BaseTime).TotalSeconds;
            var currentEnd = (to - chcontext.Parameter.BaseTime).TotalSeconds;
            for (var i = 0; i < chcontext.Parameter.Markers.Count; i++)
            {
                var marker = chcontext.Parameter.Markers[i];
                if (marker.Type == MarkerType.OverMarker)
                {
                    if ((currentStart <= marker.SelectRange.Start && currentEnd >= marker.SelectRange.Start) ||
                        (currentStart <= marker.SelectRange.End && currentEnd >= marker.SelectRange.End))
                    {
                        hasMarker = 1;
                        break;
                    }
                }
            }

            return hasMarker;
        }
    }
}
