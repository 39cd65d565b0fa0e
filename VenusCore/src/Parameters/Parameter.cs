/*
 * Holds the settings for one channel of one or more WAV recordings, and loads, copies and persists
 * them. LoadFile reads each file's header and fills in channel name, calibration, base time and
 * totals. It then fills in the analysis ranges and average counts for both Analysis and
 * GvAnalysis, and builds markers from memo chunks. Load(Parameter) copies another instance, while
 * GetSaveXml and SetLoadXml round-trip the state through XML elements whose names must match on
 * both sides. Property setters raise change notifications, and marker and band-line collection
 * changes are forwarded as notifications of this object.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;

using Drameza.CalculationModule;
using Drameza.CalculationModule.FFT;

using VenusCore;
using VenusCore.FileReader;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Project;
using VenusCore.Gears.Calibrator.AutoCalibrator;

namespace VenusCore.Gears.Parameters
{
	/// <summary>
	/// サウンド ファイル Wave かチャネル (1 ch, 2 ch)
	/// </summary>
	public class Parameter : Template
	{
		/// <summary>
		/// Reader for localized resource strings; ConvertCalcTypeOctFromGvDisplayName compares
		/// display names against its lookups.
		/// </summary>
		XMLFileRead m_xml = new XMLFileRead();		
		/// <summary>
		/// Set once in the constructor from the application language setting and passed to every
		/// resource lookup.
		/// </summary>
		bool isJapanease;

		public Parameter(int no)
		{
			// Files starts as an empty array, so the loops over files in IsLDC,
			// IsRestrictCtrlChunk and SetChunkMarker run with zero items instead of meeting null.
			No = no;
			Markers = new ObservableCollection<Marker>();
			BandLineVisibles = new ObservableCollection<bool>();

			// The handlers are attached to these two instances only; any code that replaces the
			// collections (Load, SetLoadXml) has to attach them again.
			Markers.CollectionChanged += Markers_CollectionChanged;
			BandLineVisibles.CollectionChanged += BandLineVisibles_CollectionChanged;

			Files = new WavFileInfo[0];
			IsSync = false;
			Visible = true;
			StatsTypeOct = CalcTypeOct.Leq;
			StatsTypeFft = CalcTypeFft.Lin;
			DisplayType = DisplayType.Time;
			
			// Only the exact value "J" selects the Japanese strings; any other value, including
			// null, selects the other language.
			this.isJapanease = ApplicationConfig.Instance.Language == "J" ? true : false;
		}

		/// <summary>
		/// Stores both rates and recomputes the octave, one-third-octave and FFT ranges for
		/// Analysis and GvAnalysis from the minimum and maximum of each rate list.
		/// </summary>
		public void SetSamplingRate(int samplingRate, int gvSamplingRate)
		{
			SamplingRate = samplingRate;
			GvSamplingRate = gvSamplingRate;

		    Analysis.PoaRangeOct = new PoaRange(Functions.GetPoaRateOct(SamplingRate).Min(), Functions.GetPoaRateOct(SamplingRate).Max());
		    Analysis.PoaRangeOct3rd = new PoaRange(Functions.GetPoaRateOneThirdOct(SamplingRate).Min(), Functions.GetPoaRateOneThirdOct(SamplingRate).Max());
		    // The FFT range depends on the current FrameLength, WindowType and OverlapLength, so
		    // it reflects their values at the time of this call and is not recomputed when they
		    // change later.
		    Analysis.PoaRangeFft = new PoaRange(Functions.GetPoaRateFFT(SamplingRate, Analysis.FrameLength, Analysis.WindowType, Analysis.OverlapLength).Min(), Functions.GetPoaRateFFT(SamplingRate, Analysis.FrameLength, Analysis.WindowType, Analysis.OverlapLength).Max());

		    GvAnalysis.PoaRangeOct = new PoaRange(Functions.GetPoaRateOctGv(GvSamplingRate).Min(), Functions.GetPoaRateOctGv(GvSamplingRate).Max());
		    GvAnalysis.PoaRangeOct3rd = new PoaRange(Functions.GetPoaRateOneThirdOctGv(GvSamplingRate).Min(), Functions.GetPoaRateOneThirdOctGv(GvSamplingRate).Max());
		    GvAnalysis.PoaRangeFft = new PoaRange(Functions.GetPoaRateFFT(GvSamplingRate, GvAnalysis.FrameLength, GvAnalysis.WindowType, GvAnalysis.OverlapLength).Min(), Functions.GetPoaRateFFT(GvSamplingRate, GvAnalysis.FrameLength, GvAnalysis.WindowType, GvAnalysis.OverlapLength).Max());
		}

		/// <summary>
		/// パラメータ データのディープ コピー
		/// </summary>
		/// <param name="source">データ源</param>
		public void Load(Parameter source)
		{
			// The base-class part is delegated to the Template overload first, so the sampling
			// rates compared below are this instance's after that call.
			Load((Template)source, true);

			// Parameter
			this.ch = source.ch;
			this.chName = source.chName;
			this.name = source.name;
			this.totalSec = source.totalSec;
			this.bps = source.bps;
			this.chNum = source.chNum;
			this.monitorSelectRange = source.monitorSelectRange;
			this.monitorDisplayRange = source.monitorDisplayRange;
			this.monitorIntersectionRange = source.monitorIntersectionRange;
			this.isSync = source.isSync;
			this.visible = source.visible;
			this.timeGraphCursor = source.timeGraphCursor;
			this.timeGraphCalcRange = source.timeGraphCalcRange;
			this.freqGraphCursorOct = source.freqGraphCursorOct;
			this.freqGraphCursorFft = source.freqGraphCursorFft;
			this.statsTypeOct = source.statsTypeOct;
			this.statsTypeFft = source.statsTypeFft;

			// Markers are cloned one by one so edits to this copy's markers do not reach the
			// source; the new collections need their handlers attached again just below.
			this.Markers = new ObservableCollection<Marker>(source.Markers.Select(x => (Marker)x.Clone()));
			this.BandLineVisibles = new ObservableCollection<bool>(source.BandLineVisibles);

			Markers.CollectionChanged += Markers_CollectionChanged;
			BandLineVisibles.CollectionChanged += BandLineVisibles_CollectionChanged;

			this.markerSort = source.markerSort;
			this.listPattern = source.listPattern;
			this.baseTime = source.baseTime;
			this.readMode = source.readMode;
			this.AllSamples = source.AllSamples;
			// Each WavFileInfo is cloned, but OrgFileChunks below is assigned by reference, so
			// both instances share the same chunk list.
			this.files = source.files.Select(x => (WavFileInfo)x.Clone()).ToArray();
			this.HashName = source.HashName;

			this.OrgFileChunks = source.OrgFileChunks;

			// With equal rates the source's ranges and average count stay valid and are copied.
			// Otherwise they are rebuilt for this rate, and when the rate is 0 or less the current
			// values are left untouched.
			if (SamplingRate == source.SamplingRate)
			{
				Analysis.PoaRangeOct = source.Analysis.PoaRangeOct;
				Analysis.PoaRangeOct3rd = source.Analysis.PoaRangeOct3rd;
				Analysis.PoaRangeFft = source.Analysis.PoaRangeFft;
				Analysis.AverageCount = source.Analysis.AverageCount;
			}
			else
			{
				if (SamplingRate > 0)
				{
				    Analysis.PoaRangeOct = new PoaRange(Functions.GetPoaRateOct(SamplingRate).Min(), Functions.GetPoaRateOct(SamplingRate).Max());
				    Analysis.PoaRangeOct3rd = new PoaRange(Functions.GetPoaRateOneThirdOct(SamplingRate).Min(), Functions.GetPoaRateOneThirdOct(SamplingRate).Max());
				    Analysis.PoaRangeFft = new PoaRange(Functions.GetPoaRateFFT(SamplingRate, Analysis.FrameLength, Analysis.WindowType, Analysis.OverlapLength).Min(), Functions.GetPoaRateFFT(SamplingRate, Analysis.FrameLength, Analysis.WindowType, Analysis.OverlapLength).Max());

					// The average count is computed with a rectangular window regardless of
					// Analysis.WindowType.
					Analysis.AverageCount = Functions.ToFFTFrame(SamplingRate, Analysis.FrameLength, WindowType.RECTANGLE, Analysis.OverlapLength, TotalSec);
				}
			}
			// Same rule as above for the Gv side: copy on equal rates, rebuild only when the Gv
			// rate is positive.
			if (GvSamplingRate == source.GvSamplingRate)
			{
				this.GvAnalysis.PoaRangeOct = source.GvAnalysis.PoaRangeOct;
				this.GvAnalysis.PoaRangeOct3rd = source.GvAnalysis.PoaRangeOct3rd;
				this.GvAnalysis.PoaRangeFft = source.GvAnalysis.PoaRangeFft;
				this.GvAnalysis.AverageCount = source.GvAnalysis.AverageCount;
			}
			else
			{
				if (GvSamplingRate > 0)
				{
				    GvAnalysis.PoaRangeOct = new PoaRange(Functions.GetPoaRateOctGv(GvSamplingRate).Min(), Functions.GetPoaRateOctGv(GvSamplingRate).Max());
				    GvAnalysis.PoaRangeOct3rd = new PoaRange(Functions.GetPoaRateOneThirdOctGv(GvSamplingRate).Min(), Functions.GetPoaRateOneThirdOctGv(GvSamplingRate).Max());
				    GvAnalysis.PoaRangeFft = new PoaRange(Functions.GetPoaRateFFT(GvSamplingRate, GvAnalysis.FrameLength, GvAnalysis.WindowType, GvAnalysis.OverlapLength).Min(), Functions.GetPoaRateFFT(GvSamplingRate, GvAnalysis.FrameLength, GvAnalysis.WindowType, GvAnalysis.OverlapLength).Max());

					GvAnalysis.AverageCount = Functions.ToFFTFrame(GvSamplingRate, GvAnalysis.FrameLength, WindowType.RECTANGLE, GvAnalysis.OverlapLength, TotalSec);
				}
			}

			// Rebuilt after both analysis blocks so that it wraps this instance rather than the
			// source's.
			AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(this);

			this.StatsTypeFft = source.StatsTypeFft;

		}

		/// <summary>
		/// Opens each path in order, takes per-file header data, and then checks that all files
		/// share one format; that check also sets SamplingRate, Bps, ChNum, TotalSec and
		/// TotalTicks. Only after that are the analysis ranges and average counts filled in,
		/// because they depend on those values. isTemplateLoaded means settings came from a
		/// template, and keeps the template's axis unit and limits its average counts.
		/// </summary>
		public void LoadFile(int ch, ReadMode mode, string[] path, string name, bool isTemplateLoaded = false)
		{
			Ch = ch;
			ReadMode = mode;
			Name = name;
			// A graph name is assigned only when none exists; for No = 2 it becomes
			// DefaultGraphName followed by 3.
			if (string.IsNullOrWhiteSpace(GraphName))
			{
				GraphName = string.Format(@"{0}{1}", Project.Project.DefaultGraphName, No + 1);
			}

			// Captured before the files are read, so the automatic calibration at the end still
			// runs when a file header supplied the calibration during the loop.
			var isEmptyCalibration = CalibrationValue.IsEmpty;

			// The lambda runs once per file when ToArray is reached, in path order, and its side
			// effects on this object happen in that order.
			var fileInfo = path.Select((x, i) =>
				{
					using (var fs = new WavFileReader(x))
					{
						var chunks = fs.ReadHeader();
						if (i == 0)
						{
							//サムネイル用
							this.OrgFileChunks = chunks;
						}
						var chMemolist = new List<String>(); ;
						// Only a header chunk whose trimmed ProductType equals this exact string
						// supplies channel memos; the first such chunk is used.
						var rionchunks = chunks.Where(item => item is DramezaChunk && (item as DramezaChunk).ProductType.Trim() == "VX-56WR");
						if (rionchunks.Any())
						{
							var drameza = rionchunks.First() as DramezaChunk;

							chMemolist = new List<String>() { drameza.Ch1Memo, drameza.Ch2Memo, drameza.Ch3Memo, drameza.Ch4Memo };

							// Ch indexes the four memo fields, so it must be 0 to 3 for such
							// files.
							this.ChName = chMemolist[Ch].Trim();

							var tmpchname = string.Empty;
							// Only a trimmed memo of exactly "X", "Y" or "Z" survives as the
							// channel name; any other text becomes empty. For example, " Y "
							// becomes "Y" and "Front" becomes "".
							this.ChName.ToMaybe().On(item =>
							{
								switch (item)
								{
									case "X":
									case "Y":
									case "Z":
										tmpchname = item;
										break;
									default:
										tmpchname = string.Empty;
										break;
								}
							});

							this.ChName = tmpchname;
							// For files carrying that chunk, the FFT statistics type is switched
							// to Max, overriding the constructor default of Lin.
							this.StatsTypeFft = CalcTypeFft.Max;
						}
						// The first file that yields a non-empty calibration wins; later files are
						// only read while the calibration is still empty.
						if (CalibrationValue.IsEmpty)
						{
							CalibrationValue = WavFileChunkPicker.GetCalibration(fs, ch);
						}
						if (!CalibrationValue.IsEmpty && isTemplateLoaded == false)
						{
							Axis.TimeAxisYUnit = CalibrationValue.Unit;
						}
						var time = WavFileChunkPicker.GetCreateDate(fs);
						// BaseTime comes from the first file's creation date unless it was already
						// set, for example by a template.
						if (BaseTime == default(DateTime))
						{
							BaseTime = time;
						}

						var file = new WavFileInfo
							{
								FileInfo = fs.File,
								SamplingRate = fs.FmtChunk.SamplingRate,
								Bps = fs.FmtChunk.BitPerSample,
								ChNum = fs.FmtChunk.ChannelCount,
								Length = fs.GetLength()
							};


						var total = fs.TotalTime;

						return new { fileInfo = file, total = total };
					}
				}).ToArray();

			// ToArray above has run the lambda for every path, so this only triggers for an empty
			// path array.
			if (fileInfo.Count() == 0)
			{
				throw new ArgumentException(string.Format(@"file not found path={0} groupname={1}", path, Name));
			}

			var files = fileInfo.Select(x => x.fileInfo).ToArray();
			// Sum of each file's full duration, before the 300-second limit that IsSameChunk may
			// apply to TotalSec.
			var totalSec = fileInfo.Sum(x => x.total);

			double sec;
			// In Tail mode the start time moves to the last 300 seconds. With 1000 s of files
			// BaseTime moves forward by 700 s, and with 120 s the shift is clamped to 0.
			if (ReadMode == ReadMode.Tail)
			{
				sec = totalSec - 300;
				if (sec < 0)
				{
					sec = 0;
				}
				BaseTime = BaseTime.AddSeconds(sec);
			}

			// Must run before the blocks below: it sets SamplingRate and TotalSec, which the range
			// and average computations read.
			IsSameChunk(files);


			// Ranges already set (from a template) are kept; only empty ones are derived from the
			// sampling rate.
			if (Analysis.PoaRangeOct.IsEmpty())
			{
				Analysis.PoaRangeOct = new PoaRange(Functions.GetPoaRateOct(SamplingRate).Min(), Functions.GetPoaRateOct(SamplingRate).Max());
			}
			if (Analysis.PoaRangeOct3rd.IsEmpty())
			{
				Analysis.PoaRangeOct3rd = new PoaRange(Functions.GetPoaRateOneThirdOct(SamplingRate).Min(), Functions.GetPoaRateOneThirdOct(SamplingRate).Max());
			}
			if (Analysis.PoaRangeFft.IsEmpty())
			{
				Analysis.PoaRangeFft = new PoaRange(Functions.GetPoaRateFFT(SamplingRate, Analysis.FrameLength, Analysis.WindowType, Analysis.OverlapLength).Min(), Functions.GetPoaRateFFT(SamplingRate, Analysis.FrameLength, Analysis.WindowType, Analysis.OverlapLength).Max());
			}

		    // Without a template the average count is the full frame count for TotalSec. With a
		    // template it is only lowered to fit the data: a template value of 100 with 40
		    // available frames becomes 40, while 200 available frames keep 100.
		    if (isTemplateLoaded == false)
			{
				Analysis.AverageCount = Functions.ToFFTFrame(SamplingRate, Analysis.FrameLength, WindowType.RECTANGLE, Analysis.OverlapLength, TotalSec);
			}
			else
			{
				var average = Functions.ToFFTFrame(SamplingRate, Analysis.FrameLength, WindowType.RECTANGLE, Analysis.OverlapLength, TotalSec);
				if (average < Analysis.AverageCount)
				{
					Analysis.AverageCount = average;
				}
			}

			if (GvAnalysis.PoaRangeOct.IsEmpty())
			{
				GvAnalysis.PoaRangeOct = new PoaRange(Functions.GetPoaRateOctGv(GvSamplingRate).Min(), Functions.GetPoaRateOctGv(GvSamplingRate).Max());
			}
			if (GvAnalysis.PoaRangeOct3rd.IsEmpty())
			{
				GvAnalysis.PoaRangeOct3rd = new PoaRange(Functions.GetPoaRateOneThirdOctGv(GvSamplingRate).Min(), Functions.GetPoaRateOneThirdOctGv(GvSamplingRate).Max());
			}
			if (GvAnalysis.PoaRangeFft.IsEmpty())
			{
				GvAnalysis.PoaRangeFft = new PoaRange(Functions.GetPoaRateFFT(GvSamplingRate, GvAnalysis.FrameLength, GvAnalysis.WindowType, GvAnalysis.OverlapLength).Min(), Functions.GetPoaRateFFT(GvSamplingRate, GvAnalysis.FrameLength, GvAnalysis.WindowType, GvAnalysis.OverlapLength).Max());
			}

		    // Same rule as the Analysis block above, using the Gv rate and Gv frame settings.
		    if (isTemplateLoaded == false)
			{
				GvAnalysis.AverageCount = Functions.ToFFTFrame(GvSamplingRate, GvAnalysis.FrameLength, WindowType.RECTANGLE, GvAnalysis.OverlapLength, TotalSec);
			}
			else
			{
				var average = Functions.ToFFTFrame(GvSamplingRate, GvAnalysis.FrameLength, WindowType.RECTANGLE, GvAnalysis.OverlapLength, TotalSec);
				if (average < GvAnalysis.AverageCount)
				{
					GvAnalysis.AverageCount = average;
				}
			}

			// Files must be set before SetChunkMarker, which reopens each file through this
			// property.
			Files = files;

			SetChunkMarker();
			// Runs the automatic calibrator on this channel alone when no calibration existed at
			// entry, then applies the resulting unit unless a template is in use.
			if (isEmptyCalibration)
			{
				AutoCalibrator.GetInstance().DoCalibrate(new Parameter[] { this });

				if (!CalibrationValue.IsEmpty && isTemplateLoaded == false)
				{
					Axis.TimeAxisYUnit = CalibrationValue.Unit;
				}
			}
		}

		/// <summary>
		/// Replaces all markers with one StoreDataMarker1 per memo record, reopening every file to
		/// read its memo chunk and byte rate.
		/// </summary>
		void SetChunkMarker()
		{
			var memochunk = Files.Select(f =>
			{
				using (var fs = new WavFileReader(f.FileInfo.FullName))
				{
					fs.ReadHeader();
					return new { MemoChunk = fs.MemoChunk, BytesPerSec = fs.FmtChunk.BytesPerSec, ChannelCount = fs.FmtChunk.ChannelCount };
				}
			}).ToArray();

			// Clearing first means markers from an earlier load, including user-added ones, are
			// dropped.
			Markers.Clear();

			foreach (var item in memochunk)
			{
				if (item.MemoChunk != null)
				{
					foreach (MemoChunk.MemoRecTimeFormat data in item.MemoChunk.Data)
					{
						// A record with Size, Head and DateTimeM all zero marks the end of the
						// chunk data and produces no marker.
						if (data.Size == 0 && data.Head == 0 && data.DateTimeM == 0)
						{
							// Chunk終端
							continue;
						}
						Marker marker = new Marker();
						marker.Type = MarkerType.StoreDataMarker1;
						// Byte offsets become ticks by dividing by bytes per second and
						// multiplying by 10,000,000. For example, Head 192000 and Size 480000 at
						// 96000 B/s give start 20,000,000 and end 70,000,000, that is 2 s to 7 s.
						long start = (long)Math.Round((((double)data.Head / (double)item.BytesPerSec) * TimeSpan.TicksPerSecond), 0, MidpointRounding.AwayFromZero);
						long end = (long)Math.Round((((double)data.Size / (double)item.BytesPerSec) * TimeSpan.TicksPerSecond + start), 0, MidpointRounding.AwayFromZero);
						marker.SelectRange = new SelectRange(start, end); //サンプリングレートが48khz以上に対応
						Markers.Add(marker);
					}
				}
			}
		}

		/// <summary>
		/// Throws ArgumentException when the files differ in bit depth, sampling rate or channel
		/// count. Afterwards, any monitor range still at its default value is set to cover 0
		/// through TotalTicks.
		/// </summary>
		public void IsSameChunk(WavFileInfo[] files)
		{
			if (files.Count() > 0)
			{
				if (IsSameChunk(files.Select(x => x.FileInfo.FullName)) == false)
				{
					throw new ArgumentException(string.Format(@"not same chunk files={0}", string.Join(",", files.Select(x => x.FileInfo.FullName).ToArray())));
				}
			}
			// default(SelectRange) stands for "not set yet", so a range restored from a template
			// or project file is kept.
			if (MonitorSelectRange == default(SelectRange))
			{
				MonitorSelectRange = new SelectRange(0, TotalTicks);
			}
			if (MonitorDisplayRange == default(SelectRange))
			{
				MonitorDisplayRange = new SelectRange(0, TotalTicks);
			}
		}

		/// <summary>
		/// Compares bit depth, sampling rate and channel count against the first file and returns
		/// false at the first mismatch. On success it stores the shared format and the combined
		/// length on this object.
		/// </summary>
		bool IsSameChunk(IEnumerable<string> files)
		{
			var file = files.Select(f =>
			{
				using (var fs = new WavFileReader(f))
				{
					fs.ReadHeader();
					return new
					{
						Bps = fs.FmtChunk.BitPerSample,
						SamplingRate = fs.FmtChunk.SamplingRate,
						ChannelCount = fs.FmtChunk.ChannelCount,
						TotalTime = fs.TotalTime,
						TotalSamples = fs.TotalSamples,
					};
				}
			}).ToArray();


			// Indexes the first file directly, so an empty sequence reaches this line only through
			// callers that pass at least one file.
			var filePrm = file[0];
			if (file.All(x => x.Bps == filePrm.Bps) == false)
			{
				return false;
			}
			if (file.All(x => x.SamplingRate == filePrm.SamplingRate) == false)
			{
				return false;
			}
			if (file.All(x => x.ChannelCount == filePrm.ChannelCount) == false)
			{
				return false;
			}
			AllSamples = file.Sum(x => x.TotalSamples);
			SamplingRate = filePrm.SamplingRate;
			Bps = filePrm.Bps;
			ChNum = filePrm.ChannelCount;
			double total = file.Sum(x => x.TotalTime);
			// Ticks are rounded up from the sample count. For example, 96,000,000 samples at 48000
			// Hz give 2000 s, or 20,000,000,000 ticks.
			long ticks = (long)Math.Ceiling(AllSamples / (double)SamplingRate * TimeSpan.TicksPerSecond);
			// Any mode other than All is capped at 300 seconds. In that example TotalSec becomes
			// 300 and TotalTicks 3,000,000,000, while AllSamples keeps the full count.
			if (ReadMode != ReadMode.All && ticks > 300 * TimeSpan.TicksPerSecond)
			{
				total = 300;
				ticks = (long)total * TimeSpan.TicksPerSecond;
			}
			TotalSec = total;
			TotalTicks = ticks;
			return true;
		}

		/// <summary>
		/// RestrictCtrl チャンクの有無を判定
		/// </summary>
		/// <returns></returns>
		public bool IsRestrictCtrlChunk()
		{
			// Returns false with no files; otherwise each file's header is read in turn and the
			// scan stops at the first file that has the chunk.
			if (files.Length == 0)
			{
				return false;
			}
			bool ret = false;
			foreach (var file in files)
			{
				var path = file.FileInfo.FullName;
				using (var fs = new WavFileReader(path))
				{
					fs.ReadHeader();
					ret = WavFileChunkPicker.IsRestrictCtrlChunk(fs);
					if (ret)
					{
						break;
					}
				}
			}


			return ret;
		}

		/// <summary>
		/// Writes the XML from GetSaveXml, creating the file or overwriting an existing one.
		/// </summary>
		public static void Save(string path, Parameter self, string projectFolder, bool isInWave)
		{
			XDocument file = GetSaveXml(self);

			using (var fs = new FileStream(path, FileMode.Create))
			{
				file.Save(fs);
			}
		}

		/// <summary>
		/// Reads the XML into self. When isInWave is set, it then rebases file and voice memo paths
		/// under dataFolder and rereads the first file's header from the new location.
		/// </summary>
		public static void Load(string path, Parameter self, string dataFolder, bool isInWave)
		{
			using (var fs = new FileStream(path, FileMode.Open))
			{
				var file = XDocument.Load(fs);
				SetLoadXml(self, file);

				// SetLoadXml already tried to read the header using the stored paths; after
				// rebasing it is read again at the new path.
				if(isInWave)
				{
					// チャンネル数分繰り返す
					foreach (var info in self.Files)
					{
						// パスからファイル名のトコだけ切り出してくる
						string fileName = new Uri(info.FileInfo.FullName).Segments.Select(x => System.Uri.UnescapeDataString(x)).Reverse().TakeWhile(x => x != "Wav" + '/').Reverse().Aggregate((x, y) => x + y);

						// ProjectからみたWavファイルの相対ファイルパスに変更
						info.FileInfo = new System.IO.FileInfo(Path.Combine(dataFolder, "Wav", fileName));
					}

					self.UpdateOrgFileChunks();

					// MemoはMarkerを使うのでMarkerをまわす
					foreach (var marker in self.Markers.Where(x => x.Type == MarkerType.VoiceMemo))
					{
						string path_memo = marker.VoiceMemoFilePath;

						// Only the file name is kept, so voice memo files are expected directly in
						// dataFolder/VoiceMemo.
						string fileName_memo = Path.Combine(dataFolder, "VoiceMemo", System.IO.Path.GetFileName(path_memo));
						marker.VoiceMemoFilePath = fileName_memo;
					}
				}
			}
		}

		/// <summary>
		/// Adds this class's elements to the root built by the Template version. Each name here
		/// must match an XPath in SetLoadXml, or the value will not load back.
		/// </summary>
		public static XDocument GetSaveXml(Parameter self)
		{
			var file = Template.GetSaveXml(self);

			var root = file.Root;
			// ChName, MonitorIntersectionRange, MonitorSelectRangeTemp, TimeGraphSelectRange and
			// the sampling rates held by this class are not among these elements.
			root.Add
			(
				new XElement("Ch", self.Ch),
				new XElement("Name", self.Name),
				new XElement("ChNum", self.ChNum),
				new XElement("Bps", self.Bps), 
				new XElement("TotalSec", self.TotalSec),
				new XElement("AllSamples", self.AllSamples),
				new XElement("MonitorSelectRangeStart", self.MonitorSelectRange.Start),
				new XElement("MonitorSelectRangeEnd", self.MonitorSelectRange.End),
				new XElement("MonitorDisplayRangeStart", self.MonitorDisplayRange.Start),
				new XElement("MonitorDisplayRangeEnd", self.MonitorDisplayRange.End),
				new XElement("IsSync", self.IsSync),
				new XElement("Visible", self.Visible),
				new XElement("TimeGraphCursor", 
					new XElement("X", self.TimeGraphCursor.X),
					new XElement("Y", self.TimeGraphCursor.Y)),
				new XElement("TimeGraphCalcRangeStart", self.TimeGraphCalcRange.Start),
				new XElement("TimeGraphCalcRangeEnd", self.TimeGraphCalcRange.End),
				new XElement("FreqGraphCursorOct", self.FreqGraphCursorOct),
				new XElement("FreqGraphCursorFft", self.FreqGraphCursorFft),
				new XElement("StatsTypeOct", self.StatsTypeOct),
				new XElement("StatsTypeFft", self.StatsTypeFft),
				new XElement("Markers", 
					self.Markers.Select(x => new XElement
					(
						"Marker",
						new XElement("Type", x.Type),
						new XElement("Comment", x.Comment),
						new XElement("SelectRangeStart", x.SelectRange.Start),
						new XElement("SelectRangeEnd", x.SelectRange.End),
						new XElement("VoiceMemoPath", x.VoiceMemoFilePath ?? string.Empty)
					))),
				new XElement("BandLineVisibles",
					self.BandLineVisibles.Select(x => new XElement("LineVisible", x))),
				new XElement("MarkerSort", self.MarkerSort),
				new XElement("ListPattern", self.ListPattern),
				new XElement("ReadMode", self.ReadMode),
				new XElement("BaseTime", self.BaseTime),
				new XElement("HashName", self.HashName),
				new XElement("Files",
					self.Files.Select(x => new XElement("Info",
						new XElement("FilePath", x.FileInfo.FullName),
						new XElement("ChNum", x.ChNum),
						new XElement("SamplingRate", x.SamplingRate),
						new XElement("Bps", x.Bps),
						new XElement("Length", x.Length))))
			);

			return file;
		}

		/// <summary>
		/// Fills self from XML written by GetSaveXml. A missing element mostly ends in a null
		/// reference or parse exception. Only HashName and a marker's VoiceMemoPath have fallbacks.
		/// </summary>
		public static void SetLoadXml(Parameter self, XDocument xml)
		{
			Template.SetLoadXml(self, xml);

			self.Ch = int.Parse(xml.XPathSelectElement(@"//Root/Ch").Value);
			self.Name = xml.XPathSelectElement(@"//Root/Name").Value;
			self.ChNum = int.Parse(xml.XPathSelectElement(@"//Root/ChNum").Value);
			self.Bps = short.Parse(xml.XPathSelectElement(@"//Root/Bps").Value);
			self.TotalSec = xml.XPathSelectElement(@"//Root/TotalSec").Value.ParseDouble();
			self.AllSamples = long.Parse(xml.XPathSelectElement(@"//Root/AllSamples").Value);
			var monitorStart = xml.XPathSelectElement(@"//Root/MonitorSelectRangeStart").Value.ParseLong();
			var monitorEnd = xml.XPathSelectElement(@"//Root/MonitorSelectRangeEnd").Value.ParseLong();
			self.MonitorSelectRange = new SelectRange(monitorStart, monitorEnd);

			var displayStart = xml.XPathSelectElement(@"//Root/MonitorDisplayRangeStart").Value.ParseLong();
			var displayEnd = xml.XPathSelectElement(@"//Root/MonitorDisplayRangeEnd").Value.ParseLong();

			self.MonitorDisplayRange = new SelectRange(displayStart, displayEnd);
			self.IsSync = bool.Parse(xml.XPathSelectElement(@"//Root/IsSync").Value);
			self.Visible = bool.Parse(xml.XPathSelectElement(@"//Root/Visible").Value);

			self.TimeGraphCursor = new TPoint
										{
											X = xml.XPathSelectElement(@"//Root/TimeGraphCursor/X").Value.ParseLong(),
											Y = xml.XPathSelectElement(@"//Root/TimeGraphCursor/Y").Value.ParseDouble()
										};

			var calcStart = xml.XPathSelectElement(@"//Root/TimeGraphCalcRangeStart").Value.ParseLong();
			var calcEnd = xml.XPathSelectElement(@"//Root/TimeGraphCalcRangeEnd").Value.ParseLong();

			// Goes through SetTimeGraphCalcRange so the change is notified like a normal
			// assignment.
			self.SetTimeGraphCalcRange(new SelectRange(calcStart, calcEnd));
			self.FreqGraphCursorOct = xml.XPathSelectElement(@"//Root/FreqGraphCursorOct").Value.ParseDouble();
			self.FreqGraphCursorFft = xml.XPathSelectElement(@"//Root/FreqGraphCursorFft").Value.ParseDouble();
			self.StatsTypeOct = xml.XPathSelectElement(@"//Root/StatsTypeOct").Value.EnumParse<CalcTypeOct>();
			self.StatsTypeFft = xml.XPathSelectElement(@"//Root/StatsTypeFft").Value.EnumParse<CalcTypeFft>();
			// Replacing Markers and BandLineVisibles drops the handlers attached to the old
			// collections, so they are attached again below.
			self.Markers = new ObservableCollection<Marker>(xml.XPathSelectElements(@"//Root/Markers/Marker").Select(x => new Marker
				{
					Type = x.Element("Type").Value.EnumParse<MarkerType>(),
					Comment = x.Element("Comment").Value,
					SelectRange = new SelectRange(x.Element("SelectRangeStart").Value.ParseLong(), x.Element("SelectRangeEnd").Value.ParseLong()),
					VoiceMemoFilePath = x.Element("VoiceMemoPath").ToMaybe().Select(e => (string)e).Return(string.Empty),
				}));
			self.BandLineVisibles = new ObservableCollection<bool>(xml.XPathSelectElements(@"//Root/BandLineVisibles/LineVisible").Select(x => bool.Parse(x.Value)));
			self.Markers.CollectionChanged += self.Markers_CollectionChanged;
			self.BandLineVisibles.CollectionChanged += self.BandLineVisibles_CollectionChanged;
			// Markers passed to the collection constructor raise no Add event, so
			// Markers_CollectionChanged never sees them; each one is subscribed here by hand.
			foreach (var marker in self.Markers)
			{
				marker.PropertyChanged += self.MarkerItem_PropertyChanged;
			}
			self.MarkerSort = int.Parse(xml.XPathSelectElement(@"//Root/MarkerSort").Value);
			self.ListPattern = int.Parse(xml.XPathSelectElement(@"//Root/ListPattern").Value);
			self.ReadMode = xml.XPathSelectElement(@"//Root/ReadMode").Value.EnumParse<ReadMode>();
			self.BaseTime = DateTime.Parse(xml.XPathSelectElement(@"//Root/BaseTime").Value);
			self.Files = xml.XPathSelectElements(@"//Root/Files/Info").Select(x => new WavFileInfo
				{
					FileInfo = new FileInfo(x.Element("FilePath").Value),
					SamplingRate = int.Parse(x.Element("SamplingRate").Value),
					ChNum = int.Parse(x.Element("ChNum").Value),
					Bps = short.Parse(x.Element("Bps").Value),
					Length = long.Parse(x.Element("Length").Value),
				}).ToArray();
			// Older files without HashName get the SHA-1 of the first file's name, or an empty
			// string when there are no files.
			self.HashName = xml.XPathSelectElement(@"//Root/HashName")
				.ToMaybe().Select(x => x.Value)
				.Return(() => self.Files.FirstOrNothing().Select(x => self.GetHash(x.FileInfo.Name)).Return(string.Empty));

			// A cursor outside the monitor range is moved to its start and keeps its Y. With a
			// range of 0 to 3,000,000,000 and X at 5,000,000,000, X becomes 0.
			if(!(self.timeGraphCursor.X >= self.MonitorSelectRange.Start && self.MonitorSelectRange.End >= self.timeGraphCursor.X))
			{
				self.timeGraphCursor = new TPoint(self.MonitorSelectRange.Start, self.timeGraphCursor.Y);
			}

			self.UpdateOrgFileChunks();
		}

		/// <summary>
		/// Rereads the first file's header into OrgFileChunks when that file exists; with no files
		/// or a missing file the previous chunks remain.
		/// </summary>
		void UpdateOrgFileChunks()
		{
			Files.Select(x => x.FileInfo.FullName).FirstOrNothing().On(x =>
			{
				if (File.Exists(x))
				{
					using (var fs = new WavFileReader(x))
					{
						this.OrgFileChunks = fs.ReadHeader();
					}
				}
			});
		}
		/// <summary>
		/// Recomputes the calibration from the Calibration settings. The order matters: volts per
		/// bit is taken from the old values before ValuePerVolt is replaced, and is used again to
		/// rebuild ValuePerBit.
		/// </summary>
		public void UpdateCalibration()
		{
			// ValuePerBit / ValuePerVolt gives volts per bit, which stays the same across the
			// update.
			var preValuePerBit = CalibrationValue.ValuePerBit / CalibrationValue.ValuePerVolt;
			if (Calibration.CalibrationType == CalibrationType.Sensitivity)
			{
				UpdateCalibrationSensitivity();
			}
			else
			{
				UpdateCalibrationSignal(preValuePerBit);
			}
			// The ratio is scaled by the range difference in dB. For example, measured 10 and
			// calibration 0 multiply ValuePerVolt by 10^(10/20), about 3.162; missing ranges count
			// as 0.
			CalibrationValue.ValuePerVolt *= Math.Pow(10, (Calibration.MeasuredRange.GetValueOrDefault() - Calibration.CalibratinRange.GetValueOrDefault()) / 20.0);
			CalibrationValue.ValuePerBit = CalibrationValue.ValuePerVolt * preValuePerBit;
			CalibrationValue.Unit = Calibration.Unit;
			CalibrationValue.DBRef = Calibration.ReferenceValue;			
			CalibrationValue.OffsetVolt = Calibration.OffsetVoltage.GetValueOrDefault();
			// The offset is stored both in volts and converted to units with the new ValuePerVolt,
			// with its sign reversed.
			CalibrationValue.OffsetValue = -CalibrationValue.OffsetVolt * CalibrationValue.ValuePerVolt;
		}

		/// <summary>
		/// Derives ValuePerVolt from a known calibration signal: vpb is volts per bit, and the AC
		/// RMS or DC average raw value times vpb gives the measured volts.
		/// </summary>
		void UpdateCalibrationSignal(double vpb)
		{
			var c = Calibration.CalibrationValue;
			// When the unit matches the dB constant, the value is turned into a linear one. For
			// example, reference 20e-6 and 94 give 20e-6 × 10^4.7, about 1.0024.
			if (Calibration.CalibrationUnit.Equals(UpdateCalibrationHelper.SignalUnitCaseOfdB, StringComparison.OrdinalIgnoreCase))
			{
				c = Calibration.ReferenceValue * Math.Pow(10, Calibration.CalibrationValue / 20);
			}
			var r = Calibration.SignalType == SignalType.AC ? Calibration.AValueRms : Calibration.AValueAve;
			r *= vpb;
			// For DC signals the offset voltage is taken off the measured volts before dividing;
			// for AC it is ignored.
			CalibrationValue.ValuePerVolt = c / (r - (Calibration.SignalType == SignalType.DC ? Calibration.OffsetVoltage.GetValueOrDefault() : 0));
		}

		/// <summary>
		/// Turns the sensitivity setting into units per volt. A dB value of -26 gives 1 /
		/// 10^(-1.3), about 19.95. With the volt-case constant, 50 gives 1000 / 50 = 20. Any other
		/// unit gives 1 / S.
		/// </summary>
		void UpdateCalibrationSensitivity()
		{
			if (Calibration.SensitivityUnit.Equals(UpdateCalibrationHelper.SensitivityUnitCaseOfdB, StringComparison.OrdinalIgnoreCase))
			{
				CalibrationValue.ValuePerVolt = 1 / Math.Pow(10, Calibration.SensitivityValue / 20);
			}
			else if (Calibration.SensitivityUnit.Equals(UpdateCalibrationHelper.SensitivityUnitCaseOfVolt, StringComparison.OrdinalIgnoreCase))
			{
				CalibrationValue.ValuePerVolt = 1000 / Calibration.SensitivityValue;
			}
			else
			{
				CalibrationValue.ValuePerVolt = 1 / Calibration.SensitivityValue;
			}
		}
		/// <summary>
		/// Band line changes are announced under the Markers property name, so listeners of Markers
		/// also refresh for them.
		/// </summary>
		void BandLineVisibles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			RaisePropertyChanged(() => Markers);
		}
		/// <summary>
		/// Announces the change, then moves item-level subscriptions so that property changes of
		/// any marker in the collection are re-raised on this object. Move changes no membership
		/// and needs no update.
		/// </summary>
		void Markers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			RaisePropertyChanged(() => Markers);
			switch (e.Action)
			{
				case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
				case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
				case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
				case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
					{
						// On Reset OldItems is null, so markers removed by Clear keep their
						// subscription.
						if (e.NewItems != null)
						{
							foreach (var item in e.NewItems)
							{
								(item as Marker).PropertyChanged += MarkerItem_PropertyChanged;
							}
						}
						if (e.OldItems != null)
						{
							foreach (var item in e.OldItems)
							{
								(item as Marker).PropertyChanged -= MarkerItem_PropertyChanged;
							}
						}
						break;
					}
			}
		}

		/// <summary>
		/// Forwards a marker's property name as this object's own notification, so a listener
		/// cannot tell which marker changed.
		/// </summary>
		void MarkerItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(e.PropertyName);
		}

		public string HashName { get; set; }

		/// <summary>
		/// Returns the SHA-1 of the UTF-8 text as 40 uppercase hexadecimal characters, two per
		/// byte.
		/// </summary>
		string GetHash(string text)
		{
			byte[] bs = System.Text.Encoding.UTF8.GetBytes(text);

			var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
			var bytes = sha1.ComputeHash(bs);

			var sb = new StringBuilder();
			for (var i = 0; i < bytes.Length; i++)
			{
				sb.AppendFormat("{0:X2}", bytes[i]);
			}

			var hash = sb.ToString();

			return hash;
		}

		#region LDC
		/// <summary>
		/// LDC の有無を判定
		/// </summary>
		/// <returns></returns>
		public bool IsLDC()
		{
			// Returns false with no files; otherwise each file's header is read in turn and the
			// scan stops at the first file that reports true.
			if (files.Length == 0)
			{
				return false;
			}
			bool ret = false;
			foreach (var file in files)
			{
				var path = file.FileInfo.FullName;
				using (var fs = new WavFileReader(path))
				{
					fs.ReadHeader();
					ret = WavFileChunkPicker.IsLDC(fs);
					if (ret)
					{
						break;
					}
				}
			}


			return ret;
		}
		#endregion

		/// <summary>
		/// For BandLevel and Spectrogram the frequency rule applies. Otherwise the unit is hidden
		/// only when GvAnalysis is enabled, its dimension is Vel and the time weighting is Hv.
		/// </summary>
		public bool TimeUnitVisible()
		{
			if (GvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel || GvAnalysis.TimeAnalysisType == TimeAnalysisType.Spectrogram)
			{
				return FreqUnitVisible();
			}

			return GvAnalysis.IsEnabled == false || GvAnalysis.Dimensional != Dimmention.Vel || !(GvAnalysis.TimeFrequencyWeighting == FrequencyWeightProcess.FrequencyWeighting.Hv);
		}

		/// <summary>
		/// Hidden only when GvAnalysis is enabled, its dimension is Vel and the frequency weighting
		/// is Hv; visible in every other case.
		/// </summary>
		public bool FreqUnitVisible()
		{
			return GvAnalysis.IsEnabled == false || GvAnalysis.Dimensional != Dimmention.Vel || !(GvAnalysis.FreqFrequencyWeighting == FrequencyWeightProcess.FrequencyWeighting.Hv);
		}

		/// <summary>
		/// Maps combo index 0, 1, 2 to Leq, Lmax, Lmin and throws for any other index;
		/// ConvertCalcTypeOctToComboValue is its inverse and must be kept in step.
		/// </summary>
		public CalcTypeOct ConvertCalcTypeOctFromGvValue(int comboValue)
		{
			switch (comboValue)
			{
				case 0:
					return CalcTypeOct.Leq;
				case 1:
					return CalcTypeOct.Lmax;
				case 2:
					return CalcTypeOct.Lmin;
				default:
					throw new ArgumentOutOfRangeException("comboValue");
			}
		}

		/// <summary>
		/// Compares against the localized resource strings for the current language, so a name in
		/// the other language, or any unmatched text, throws ArgumentException.
		/// </summary>
		public CalcTypeOct ConvertCalcTypeOctFromGvDisplayName(string dispName)
		{
			if (dispName == m_xml.GetXMLString("RESOURCE_BASIC_GVAVE", isJapanease))
			{
				return CalcTypeOct.Leq;
			}
			else if (dispName == m_xml.GetXMLString("RESOURCE_BASIC_GVMAX", isJapanease))
			{
				return CalcTypeOct.Lmax;
			}
			else if (dispName == m_xml.GetXMLString("RESOURCE_BASIC_GVMIN", isJapanease))
			{
				return CalcTypeOct.Lmin;
			}
			throw new ArgumentException("dispName");
		}

		/// <summary>
		/// Inverse of ConvertCalcTypeOctFromGvValue; any type other than Leq, Lmax or Lmin throws.
		/// </summary>
		public int ConvertCalcTypeOctToComboValue(CalcTypeOct value)
		{
			switch (value)
			{
				case Gears.Parameters.CalcTypeOct.Leq:
					return 0;
				case CalcTypeOct.Lmax:
					return 1;
				case CalcTypeOct.Lmin:
					return 2;
				default:
					throw new ArgumentOutOfRangeException("value");
			}
		}


		int ch;
		public int Ch
		{
			get { return ch; }
			set
			{
				if (ch != value)
				{
					ch = value;
					RaisePropertyChanged(() => Ch);
				}
			}
		}

		/// <summary>
		/// Unlike most properties here, changes to ChName raise no notification, so bound views do
		/// not refresh on their own.
		/// </summary>
		string chName;
		public string ChName
		{
			get { return chName; }
			set
			{
				if (chName != value)
				{
					chName = value;
				}
			}
		}


		string name;
		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
					RaisePropertyChanged(() => Name);
				}
			}
		}

		double totalSec;
		public double TotalSec
		{
			get { return totalSec; }
			set
			{
				if (totalSec != value)
				{
					totalSec = value;
					RaisePropertyChanged(() => TotalSec);
				}
			}
		}

		short bps;
		public short Bps
		{
			get { return bps; }
			set
			{
				if (bps != value)
				{
					bps = value;
					RaisePropertyChanged(() => Bps);
				}
			}
		}

		int chNum;
		public int ChNum
		{
			get { return chNum; }
			set
			{
				if (chNum != value)
				{
					chNum = value;
					RaisePropertyChanged(() => ChNum);
				}
			}
		}

		SelectRange monitorSelectRange;
		public SelectRange MonitorSelectRange
		{
			get { return monitorSelectRange; }
			set
			{
				if (monitorSelectRange != value)
				{
					monitorSelectRange = value;
					RaisePropertyChanged(() => MonitorSelectRange);
				}
			}
		}

		SelectRange monitorSelectRangeTemp;
		public SelectRange MonitorSelectRangeTemp
		{
			get { return monitorSelectRangeTemp; }
			set
			{
				if (monitorSelectRangeTemp != value)
				{
					monitorSelectRangeTemp = value;
					RaisePropertyChanged(() => MonitorSelectRangeTemp);
				}
			}
		}

		SelectRange monitorDisplayRange;
		public SelectRange MonitorDisplayRange
		{
			get { return monitorDisplayRange; }
			set
			{
				if (monitorDisplayRange != value)
				{
					monitorDisplayRange = value;
					RaisePropertyChanged(() => MonitorDisplayRange);
				}
			}
		}


		SelectRange monitorIntersectionRange;
		public SelectRange MonitorIntersectionRange
		{
			get { return monitorIntersectionRange; }
			set
			{
				if (monitorIntersectionRange != value)
				{
					monitorIntersectionRange = value;
					RaisePropertyChanged(() => MonitorIntersectionRange);
				}
			}
		}

		/// <summary>
		/// Plain storage with no change notification.
		/// </summary>
		SelectRange monitorMaximumRange;
		public SelectRange MonitorMaximumRange
		{
			get { return monitorMaximumRange; }
			set { monitorMaximumRange = value; }
		}


		bool isSync;
		public bool IsSync
		{
			get { return isSync; }
			set
			{
				if (isSync != value)
				{
					isSync = value;
					RaisePropertyChanged(() => IsSync);
				}
			}
		}


		bool visible;
		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible != value)
				{
					visible = value;
					RaisePropertyChanged(() => Visible);
				}
			}
		}

		TPoint timeGraphCursor;
		public TPoint TimeGraphCursor
		{
			get { return timeGraphCursor; }
			set
			{
				if (timeGraphCursor != value)
				{
					timeGraphCursor = value;
					RaisePropertyChanged(() => TimeGraphCursor);
				}
			}
		}

		SelectRange timeGraphCalcRange;
		public SelectRange TimeGraphCalcRange
		{
			get { return timeGraphCalcRange; }
			set { SetTimeGraphCalcRange(value); }
		}
		/// <summary>
		/// Changes the calculation range (the setter comes here too), and raises a notification only
		/// when the value differs.
		/// </summary>
		public void SetTimeGraphCalcRange(SelectRange range)
		{
			if (timeGraphCalcRange != range)
			{
				timeGraphCalcRange = range;
				RaisePropertyChanged(() => TimeGraphCalcRange);
			}
		}

		/// <summary>
		/// Resets the calculation range to its default when it extends past either end of the given
		/// range. A range of 10 to 50 checked against 0 to 40 is cleared; a range of 10 to 30 is
		/// kept.
		/// </summary>
		public void ClearTimeGraphCalcRange(SelectRange range)
		{
			if (timeGraphCalcRange.Start < range.Start || range.End < timeGraphCalcRange.End)
			{
				timeGraphCalcRange = new SelectRange();
				RaisePropertyChanged(() => TimeGraphCalcRange);
			}
		}


		SelectRange timeGraphSelectRange;
		public SelectRange TimeGraphSelectRange
		{
			get { return timeGraphSelectRange; }
			set
			{
				if (timeGraphSelectRange != value)
				{
					timeGraphSelectRange = value;
					RaisePropertyChanged(() => TimeGraphSelectRange);
				}
			}
		}


		double freqGraphCursorOct;
		public double FreqGraphCursorOct
		{
			get { return freqGraphCursorOct; }
			set
			{
				if (freqGraphCursorOct != value)
				{
					freqGraphCursorOct = value;
					RaisePropertyChanged(() => FreqGraphCursorOct);
				}
			}
		}

		double freqGraphCursorFft;
		public double FreqGraphCursorFft
		{
			get { return freqGraphCursorFft; }
			set
			{
				if (freqGraphCursorFft != value)
				{
					freqGraphCursorFft = value;
					RaisePropertyChanged(() => FreqGraphCursorFft);
				}
			}
		}

		CalcTypeOct statsTypeOct;
		public CalcTypeOct StatsTypeOct
		{
			get { return statsTypeOct; }
			set
			{
				if (statsTypeOct != value)
				{
					statsTypeOct = value;

					RaisePropertyChanged(() => StatsTypeOct);
				}
			}
		}
		CalcTypeFft statsTypeFft;
		public CalcTypeFft StatsTypeFft
		{
			get { return statsTypeFft; }
			set
			{
				if (statsTypeFft != value)
				{
					statsTypeFft = value;

					RaisePropertyChanged(() => StatsTypeFft);
				}
			}
		}

		/// <summary>
		/// The private setter is used only by Load and SetLoadXml, which also attach the collection
		/// handlers to each new instance.
		/// </summary>
		public ObservableCollection<Marker> Markers { get; private set; }
		public ObservableCollection<bool> BandLineVisibles { get; private set; }

		int markerSort;
		public int MarkerSort
		{
			get { return markerSort; }
			set
			{
				if (markerSort != value)
				{
					markerSort = value;
					RaisePropertyChanged(() => MarkerSort);
				}
			}
		}

		int listPattern;
		public int ListPattern
		{
			get { return listPattern; }
			set
			{
				if (listPattern != value)
				{
					listPattern = value;
					RaisePropertyChanged(() => ListPattern);
				}
			}
		}

		DateTime baseTime;
		public DateTime BaseTime
		{
			get { return baseTime; }
			set
			{
				if (baseTime != value)
				{
					baseTime = value;
					RaisePropertyChanged(() => BaseTime);
				}
			}
		}

		ReadMode readMode;
		public ReadMode ReadMode
		{
			get { return readMode; }
			set
			{
				if (readMode != value)
				{
					readMode = value;
					RaisePropertyChanged(() => ReadMode);
				}
			}
		}

		/// <summary>
		/// Header chunks of the first file, set by LoadFile, UpdateOrgFileChunks or a copy;
		/// Load(Parameter) shares the same list with its source.
		/// </summary>
		public IList<Chunk> OrgFileChunks { get; set; }

		/// <summary>
		/// The setter compares references, so assigning the same array again raises no
		/// notification.
		/// </summary>
		WavFileInfo[] files;
		public WavFileInfo[] Files
		{
			get { return files; }
			set
			{
				if (files != value)
				{
					files = value;
					RaisePropertyChanged(() => Files);
				}
			}
		}

		/// <summary>
		/// Total samples over all files as set by IsSameChunk; unlike TotalSec, it is not reduced
		/// by the 300-second limit.
		/// </summary>
		public long AllSamples { get; set;}

		/// <summary>
		/// Length in ticks of the span in use, possibly limited to 300 seconds; the default monitor
		/// ranges run from 0 to this value.
		/// </summary>
		public long TotalTicks { get; set; }

		public bool? OverLoadCache { get; set; }
	}
}
