/*
 * Exports channel graph data as WAV files that split at the 32-bit RIFF size limit, and writes a
 * companion .inf CSV of calibration values. Save converts the dB volume to a linear gain. When
 * normalization is requested, it first runs GetMax over the whole selected range. It then calls
 * Write repeatedly with one LinearDataReader, producing _ST0000, _ST0001, … files until the reader
 * runs dry or a cancel arrives. IsCancel is shared with the LinearData objects GetMax creates.
 * Progress reports the peak scan as the first half and the writing as the second half.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Drameza.CalculationModule;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.SaveProcess.ChunkProcessor;

namespace VenusCore.Gears.Project.SaveProcess
{
    /// <summary>
    /// graphをwavファイルに出力する
    /// </summary>
    public class SaveGraphToWav
    {
        #region Contants

        /// <summary>
        /// Upper bound for one output file, 4 GiB minus one byte, because RIFF size fields are
        /// 32-bit.
        /// </summary>
        private const uint WAV_MAX_BYTE = 0xffffffff;    // 4Gbytes

        /// <summary>
        /// inf ファイルの先頭
        /// DesktopInteractor の GetInf メソッドとの整合性が必要
        /// </summary>
        public const string INF_HEADER = @"""Channel"",""EU"",""Value/Bit [EU/WAVE]"",""Value/Volt [EU/V]"",""Offset [EU]"",""dB reference [EU]""";

        #endregion


        #region Fields

        /// <summary>
        /// Collects the LinearData instances created in GetMax so the IsCancel setter can reach
        /// them; entries are only added, so they accumulate across Save calls on the same instance.
        /// </summary>
        protected List<CalcData> calcDataList;
        protected bool isCancel;

        #endregion


        #region Properies

        /// <summary>
        /// With normalization, GetMax sets 0.5 times its progress and Write sets 0.5 plus half the
        /// reader's; without it, Write sets the reader's value directly.
        /// </summary>
        public double Progress { get; set; }

        public bool IsCancel
        {
            get
            {
                return isCancel;
            }
            set
            {
                isCancel = value;
                // Forwarding the flag lets a cancel stop GetMax's in-progress data enumeration as
                // well as the write loop.
                foreach (CalcData data in calcDataList)
                {
                    data.IsCancel = value;
                }
            }
        }

        #endregion


        #region Public Method

        public SaveGraphToWav()
        {
            this.calcDataList = new List<CalcData>();
            // Must run after the list exists, because the setter iterates calcDataList.
            this.IsCancel = false;
        }

        /// <summary>
        /// inf ファイルを出力する
        /// </summary>
        /// <param name="path">wav ファイルのファイルパス</param>
        /// <param name="channels">対象のチャンネル</param>
        /// <param name="normalizeFactor">正規化率</param>
        public void SaveInf(string path, ChannelContext[] channels, double normalizeFactor)
        {
            // The .inf sits beside the WAV with the same base name, e.g. D:\out\rec.wav gives
            // D:\out\rec.inf.
            var dir = Path.GetDirectoryName(path);
            var file = Path.GetFileNameWithoutExtension(path) + ".inf";
            using (var sw = new StreamWriter(Path.Combine(dir, file), false, Encoding.UTF8))
            {
                // ヘッダーを出力
                sw.WriteLine(INF_HEADER);
                // Channel numbers in the first column are 1-based array positions.
                for (int i = 0; i < channels.Length; i++)
                {
                    var p = channels[i].Parameter;
                    // Per-bit and per-volt values are multiplied by the normalization factor;
                    // offset and dB reference are written unscaled.
                    if (!channels[i].Parameter.GvAnalysis.IsEnabled)
                    {
                        sw.WriteLine(ToCsv(
                                       i + 1,
                                       p.CalibrationValue.Unit,
                                       (normalizeFactor * p.CalibrationValue.ValuePerBit).ToString("0.000000E+0"),
                                       (normalizeFactor * p.CalibrationValue.ValuePerVolt).ToString("0.000000E+0"),
                                       p.CalibrationValue.OffsetValue.ToString("0.000000E+0"),
                                       p.CalibrationValue.DBRef.ToString("0.000000E+0")));
                    }
                    else
                    {
                        // Acc writes the same row as the disabled case; every other dimension also
                        // multiplies ValuePerBit by 1000.
                        switch (channels[i].Parameter.GvAnalysis.Dimensional)
                        {
                            case Dimmention.Acc:
                                sw.WriteLine(ToCsv(
                                       i + 1,
                                       p.CalibrationValue.Unit,
                                       (normalizeFactor * p.CalibrationValue.ValuePerBit).ToString("0.000000E+0"),
                                       (normalizeFactor * p.CalibrationValue.ValuePerVolt).ToString("0.000000E+0"),
                                       p.CalibrationValue.OffsetValue.ToString("0.000000E+0"),
                                       p.CalibrationValue.DBRef.ToString("0.000000E+0")));
                                break;
                            default:
                                sw.WriteLine(ToCsv(
                                       i + 1,
                                       p.CalibrationValue.Unit,
                                       (normalizeFactor * p.CalibrationValue.ValuePerBit * 1000.0).ToString("0.000000E+0"),     // 1000mm 変換
                                       (normalizeFactor * p.CalibrationValue.ValuePerVolt).ToString("0.000000E+0"),
                                       p.CalibrationValue.OffsetValue.ToString("0.000000E+0"),
                                       p.CalibrationValue.DBRef.ToString("0.000000E+0")));
                                break;
                        }
                    }
                }
            }
        }

        #region サウンド

        // dB値のリニア値化
        private double SetVolume(int v)
        {
            // For example, v = -6 gives 10^(-0.3) ≈ 0.501, and v = 20 gives 10.
            return Math.Pow(10, (double)v / 20.0);
        }

        /// <summary>
        /// データをwav形式に変換して、リニアデータにoffsetを加えた値を
        /// ファイルに書き出します。出力ファイルが4Gを超える場合には、
        /// 分割して書き出します。
        /// </summary>
        /// <param name="path">wavファイルの候補パス(ファイルの分割される場合は_STYYYをつける)</param>
        /// <param name="channels">書き出す対象のチャンネル</param>
        /// <param name="volume">チャンネルに掛ける係数</param>
        /// <param name="isDoNormalization">正規化するならtrue</param>
        /// <returns>正規化率</returns>
        public double Save(string path, ChannelContext[] channels, double volume, bool isDoNormalization)
        {
            // The incoming volume is truncated to whole dB before conversion, so 3.7 becomes 3 dB,
            // about 1.413.
            volume = SetVolume((int)volume);
            double normalize = 1.0;

            // 正規化
            if (isDoNormalization)
            {
                // A first full pass over the data yields the peak absolute value after gain, which
                // the reader then uses for normalization.
                normalize = GetMax(channels, volume);
            }

            LinearDataReader gReader = new LinearDataReader(channels, normalize, volume, isDoNormalization);
            int counter = 0;
            bool isEnd = false;

            // counter is incremented after each use, so when the loop ends it equals the number of
            // files started.
            do
            {
                var baseFilePath = GetFilePath(path, counter++);
                isEnd = Write(baseFilePath, gReader, channels, isDoNormalization);
            }
            while (isEnd == false && IsCancel == false);

            // The reader is disposed before any file is deleted or renamed.
            gReader.Dispose();

            // The partially written file from the cancelled pass is included in the deletion,
            // since counter already counts it.
            if (IsCancel)
            {
                // 出力したファイルを削除する
                for (int i = 0; i < counter; i++)
                {
                    var baseFilePath = GetFilePath(path, i);
                    if (File.Exists(baseFilePath))
                    {
                        File.Delete(baseFilePath);
                    }
                }
            }
            else
            {
                // Only a single-file result loses its suffix; multi-file output keeps its _STnnnn
                // names.
                Rename(path, counter);
            }

            // Returns the value held by the reader rather than the local normalize variable.
            return gReader.Normalize;
        }

        private bool Write(string filePath, ILinearDataReader reader, ChannelContext[] channels, bool isDoNormalization)
        {
            ProcessedChunkFactory factory = new ProcessedChunkFactory(
                new IChunkProcessor[]
                {
                    new RiffChunkProcessor(),
                    new FmtChunkProcessor(),
                    new DramezaChunkProcessor(),
                    new MemoChunkProcessor(),
                    new PauseChunkProcessor(),
                    new TypeChunkProcessor(),
                    new DA40ChunkProcessor(),
                    new CSETChunkProcessor(),
                    new TSETChunkProcessor(),
                    new PADIChunkProcessor(),
                    new WSETChunkProcessor(),
                    new DSETProcessor(),
                    new DataChunkProcessor(),
                });

            var isEnd = false;
            var chunks = factory.Make(channels);

            // PADI is sized so the data chunk starts on a 512-byte boundary. The 28 added bytes
            // are the 12-byte RIFF header plus the 8-byte PADI and data headers. Example: other
            // chunks totalling 300 bytes give a target of 328 and a PADI size of 184, so 328 + 184
            // = 512. An exact multiple yields 512, not 0.
            var padi = chunks.FirstOrNothing(c => c is PADIChunk);
            padi.On(p =>
            {
                var sizeManageTarget = chunks
                    .Where(c => !(c is DataChunk) &&
                                !(c is RiffChunk) &&
                                !(c is PADIChunk))
                    .Sum(c => 8 + c.Size) + (12 + 8 + 8);

                p.Size = (ushort)(512 - (sizeManageTarget % 512));
            });

            var fmtChunk = chunks
                .FirstOrNothing(c => c is FmtChunk)
                .SelectMany(c => c.ToMaybeAs<FmtChunk>(), (c, f) => f);

            // Without a fmt chunk, 3 bytes per channel per frame is assumed.
            short blockSize = fmtChunk
                .Select(c => c.BlockSize)
                .Return(() => (short)(channels.Length * 3));

            // Bytes (payload plus 8-byte header) of every chunk after the data chunk are reserved
            // so those trailing chunks still fit under the limit.
            long dataAfterChunkSize = chunks
                .SkipWhile(c => !(c is DataChunk))
                .Skip(1)
                .Sum(c => c.Size + 8);

            var dataChunk = chunks.First(c => c is DataChunk) as DataChunk;
            // Runs inside writer.WriteChunk for the data chunk. It returns with isEnd still false
            // when the size limit or a cancel stops it; Save then starts the next file or stops.
            dataChunk.WriteMethod = (bw) =>
                {
                    // 正規化するときはRead回数が今回は2回になる
                    while (bw.BaseStream.Length + blockSize + dataAfterChunkSize < WAV_MAX_BYTE)
                    {
                        if (this.IsCancel)
                        {
                            return;
                        }

                        var r = reader.Read();

                        // An empty read marks the source as exhausted; isEnd is captured by this
                        // delegate and returned by Write.
                        if (r.Length == 0)
                        {
                            isEnd = true;
                            return;
                        }

                        double progres = reader.GetProggress();
                        if (isDoNormalization)
                        {
                            this.Progress = 0.5 + progres / 2.0;
                        }
                        else
                        {
                            this.Progress = progres;
                        }

                        bw.Write(r);
                    }
                };

            // Chunks are written in list order, so the data delegate runs between the preceding
            // and trailing chunks.
            using (var writer = new VenusCore.Gears.FileReader.WavFileWriter(filePath))
            {
                foreach (var s in chunks)
                {
                    writer.WriteChunk(s);
                }
            }

            // True only when the reader was exhausted inside this file.
            return isEnd;
        }

        /// <summary>
        /// ファイル名の決定
        /// </summary>
        /// <param name="path">完全なファイルパス</param>
        /// <param name="counter">分割された番号</param>
        private void Rename(string path, int counter)
        {
            // count = 1, only one file splitted
            if (counter == 1)
            {
                // File.Move fails if the destination exists, so any earlier file at the target
                // path is removed first.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                var ext = Path.GetExtension(path);
                var file = Path.GetFileNameWithoutExtension(path);
                var samePathFile = Path.Combine(
                    Path.GetDirectoryName(path),
                    file + "_ST0000" + ext);

                // The single _ST0000 file is moved to the caller's requested path.
                File.Move(samePathFile, path);
            }
        }

        //分割ファイルのパス作成
        private string GetFilePath(string baseFilePath, int count)
        {
            string ret = baseFilePath;

            // "_ST" are literal characters in the custom format, so ("D:\a\rec.wav", 3) gives
            // D:\a\rec_ST0003.wav.
            ret = Path.Combine(
                Path.GetDirectoryName(baseFilePath),
                Path.GetFileNameWithoutExtension(baseFilePath) + count.ToString("_ST0000") + Path.GetExtension(baseFilePath));

            return ret;
        }

        private string ToCsv(params object[] v)
        {
            // Each value is wrapped in double quotes, e.g. ToCsv(1, "m") gives "1","m".
            return string.Join(",", v.Select(x => string.Format(@"""{0}""", x)).ToArray());
        }


        // グラフの最大値を探す処理（正規化用）
        private double GetMax(ChannelContext[] channels, double volume)
        {
            // Starting at 0 means all-zero data, or an immediate cancel, returns 0.0.
            double max = 0.0;

            // The first channel's monitor range applies to all channels, so channels must be
            // non-empty.
            SelectRange range = channels[0].Parameter.MonitorSelectRange;

            InverseTypeConvertProcess inverseTypeConvert = new Drameza.CalculationModule.InverseTypeConvertProcess();

            // チャンネル内グラフデータ
            var cacheDatas = channels.Select(ctxt =>
            {
                var param = ctxt.Parameter.ToCalcParameter(ctxt.Project);
                var d = new LinearData(param);
                // Registering each LinearData here lets the IsCancel setter cancel its
                // calculation.
                this.calcDataList.Add(d);
                return Tuple.Create(param, d);
            }).ToArray();

            // 各チャンネルグラフデータから、数値配列取得
            var data = cacheDatas
                .Select(zip =>
                        {
                            ICalcParameter param = zip.Item1;
                            LinearData d = zip.Item2;
                            var order = new CalcOrder
                            {
                                Start = range.Start,
                                End = range.End,
                                Files = param.Files,
                                ReadMode = param.ReadMode,
                            };
                            // Only the y value of each point is kept; the enumerator is consumed
                            // lazily in the loop below.
                            return d.GetData(0, order, (long x, double y) => y)
                                .GetEnumerator();
                        })
                .ToArray();

            // 全チャンネルのデータを次へ進める
            Func<bool> GetCheckGraph = () => data.All(x => x.MoveNext());

            // チャンネル分データ取得し、係数を掛ける
            Func<double[]> GetData = () => data.Select(x => x.Current * volume).ToArray();

            Func<double> GetProggress = () =>
            {
                // The slowest channel defines progress.
                return cacheDatas.Select(x => x.Item2.CalcProgressValue).Min();
            };

            // ★最大値を調べる
            while (GetCheckGraph() && !this.IsCancel)
            {
                // Halved because this scan is only the first of two passes.
                var progress = GetProggress();
                this.Progress = progress / 2.0;


                // グラフ計算
                double[] datas = GetData();

                // 絶対値の最大値
                double samplingMax = 0.0;
                // Each call sees one sample per channel with volume already applied; the largest
                // absolute value comes back through samplingMax.
                inverseTypeConvert.GetMaxAbsValue(datas, datas.Length, ref samplingMax);

                if (max < samplingMax)
                {
                    max = samplingMax;
                }
            }

            // All stops at the first exhausted enumerator, so this drains the rest until MoveNext
            // returns false for every channel.
            while (data.Any(x => x.MoveNext()))
            {
            }

            return max;
        }

        #endregion

        #endregion
    }
}
