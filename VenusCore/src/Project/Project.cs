/*
 * Manages an analysis project made of channel contexts. It checks WAV files and groups them into
 * contexts, one per audio channel, and saves the project to a folder as per-graph settings XML,
 * copied WAV and voice-memo data and an .as70 index. It can reload that folder, and it also
 * handles templates, per-group cache folders, backups and text or WAV export. A new instance works
 * inside a GUID-named TempProject folder under the application path; Save and PreLoad point
 * ProjectPath at the target only while they run and restore it in finally, so cache helpers and
 * Dispose act on that working folder while OrgProjectPath records the last saved or loaded
 * location. Files enter through GetLoadFileInfo, then AddFile reserves free contexts with AddSlot
 * and fills them with LoadSlot. Contexts are told apart by Parameter.No, which fixes save order,
 * settings file names and template mapping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project.GroupFileCategorize;
using VenusCore.Gears.Project.GroupFileCategorize.RuleBooks;
using VenusCore.Gears.Project.ProductOpen;
using VenusCore.Gears.Project.ProductOpen.SXA1WR;
using VenusCore.Gears.Project.SaveProcess;
using VenusCore.Gears.SaveProcess;
using System.Runtime.InteropServices;
using Haskellable.Code.Monads.Either;
using System.Text;
using Haskellable.Code.Monads.Maybe;

namespace VenusCore.Gears.Project
{
	/// <summary>
	/// AutoDual generates a dual COM class interface, so the public members are reachable from COM
	/// clients as well as from .NET callers.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class Project : IDisposable
	{
		#region フィールド
		/// <summary>
		/// Copy of isTemplateLoaded taken by BackUp and written back by Restore, so a rolled-back
		/// edit also restores whether the next LoadFile passes template mode into
		/// Parameter.LoadFile.
		/// </summary>
		private bool isTemplateLoaded_Back;
		#endregion

		#region 定数
		/// <summary>
		/// Number of empty contexts a fresh project starts with; DeleteContext pads the array back
		/// up to this size and PreLoad's failure path rebuilds it.
		/// </summary>
		internal const int MIN_CONTEXT_SIZE = 4;

		/// <summary>AS-70ルートフォルダ名</summary>
		internal const string APPDATA_FOLDER = "AS-70";

		/// <summary>テンプレートフォルダ名</summary>
		internal const string TEMPLATES_FOLDER = "Templates";

		/// <summary>テンプレートファイル名</summary>
		internal const string TEMPLATE_FILENAME = "No.{0:d4}.xml";

		/// <summary>共有メモリファイル格納先フォルダ名</summary>
		internal const string SHARE_FOLDER = "tmp";

		/// <summary>設定ファイル格納先フォルダ名</summary>
		internal const string SETTING_FOLDER = "Settings";

		/// <summary>データファイル格納先フォルダ名</summary>
		internal const string DATA_FOLDER = "Data";

		/// <summary>WAVファイル格納先フォルダ名</summary>
		internal const string WAV_FOLDER = "Wav";

		/// <summary>ボイスメモファイル格納先フォルダ名</summary>
		internal const string VOICEMEMO_FOLDER = "VoiceMemo";

		/// <summary>キャッシュファイル格納先フォルダ名</summary>
		internal const string CACHE_FOLDER = "Cache";

		/// <summary>アプリケーション設定ファイル名</summary>
		internal const string APPSETTING_FILENAME = "ApplicationSetting.xml";

		/// <summary>グラフファイル格納先フォルダ名</summary>
		internal const string GRAPHSETTING = "GraphSetting";

		/// <summary>グラフファイル名</summary>
		internal const string GRAPHSETTING_FILENAME = "GraphSetting{0:d4}.xml";

		/// <summary>プロジェクトファイル拡張子</summary>
		public const string PROJECT_FILE_EXTENTION = ".as70";

		/// <summary>グラフ名の文字数</summary>
		public const int GRAPHNAME_LENGTH = 20;

		/// <summary>初期表示グラフ 略称</summary>
		public static string DefaultGraphName = "Graph";
		#endregion

		#region 初期化
		#region Project
		/// <summary>
		/// 初期化
		/// </summary>
		public Project()
		{
			// Must already be an empty array when Init runs, because Init disposes every element
			// of ChContexts.
			ChContexts = new ChannelContext[0];
			AppSetting = new ApplicationSetting();
			ProjectSetting = new ApplicationSetting();

			// 作成を終えるためにテンポラリを作る
			ProjectPath = Path.Combine(this.GetAppPath(), string.Format("TempProject{0}", System.Guid.NewGuid().ToString()));
			// Starts equal to the working folder; Save compares its target path against this to
			// decide whether it is overwriting.
			OrgProjectPath = ProjectPath;

			// Init builds the Settings, Data, Data/Wav and Data/Cache tree under the temporary
			// path, provided the path's parent folder exists.
			Init();

			// Four empty contexts numbered 0 to 3 give LoadFile free slots to fill before the
			// array has to grow.
			for (int i = 0; i < MIN_CONTEXT_SIZE; i++)
			{
				ChannelContext context = new ChannelContext(this, i);
				ChContexts = ChContexts.Concat(new ChannelContext[] { context }).ToArray();
			}
		} 
		#endregion
		#endregion

		#region プロパティ
		/// <summary>プロジェクト名</summary>
		public string Name { get; set; }

		/// <summary>プロジェクトディレクトリパス</summary>
		public string ProjectPath { get; private set; }

		/// <summary>プロジェクトディレクトリパス</summary>
		public string OrgProjectPath { get; private set; }

		/// <summary>テンプレートからファイルを読み込んだ場合のフラグ</summary>
		public bool isTemplateLoaded { get; set; }

		/// <summary>解析用チャンネル情報</summary>
		public ChannelContext[] ChContexts { get; private set; }

		/// <summary>アプリケーション設定</summary>
		public ApplicationSetting AppSetting { get; private set; }

		/// <summary>プロジェクト設定</summary>
		public ApplicationSetting ProjectSetting { get; private set; }

		/// <summary>レイヤ再生配置パラメータ</summary>
		public Parameter LayerParameter { get; set; }

		/// <summary>ロードされてないとき true</summary>
		public bool IsEmpty { get { return !this.ChContexts.Any(x => x.IsLoaded); } }

		/// <summary>選択したテンプレート名</summary>
		public static string BeforeSelectedTemplate { get; set; }

		/// <summary>
		/// XMLのファイルから文字列を取得するデリゲート
		/// </summary>
		public Func<string, string> GetXMLString { get; set; }

		/// <summary>
		/// グラフ数が制限を超えているかのフラグ
		/// </summary>
		public bool OverwriteGraphDialogIsFull { get; set; }
		#endregion

		#region メソッド
		#region GetShareDirectory
		/// <summary>
		/// 共有メモリのディレクトリ情報を取得
		/// </summary>
		/// <param name="directory"></param>
		/// <returns>0:正常、-1:エラー</returns>
		public int GetShareDirectory(ref DirectoryInfo directory)
		{
			// Returns -1 without touching the caller's DirectoryInfo when the tmp folder under the
			// application path is missing; the reference is replaced only on success.
			string path = Path.Combine(this.GetAppPath(), SHARE_FOLDER);
			if (!Directory.Exists(path))
				return -1;
			directory = new DirectoryInfo(path);
			return 0;
		}
		#endregion

		#region LoadFileInfo
		/// <summary>
		/// ロードファイルの情報を取り出し
		/// </summary>
		/// <param name="files"></param>
		/// <param name="sort"></param>
		/// <returns></returns>
		public static GroupFileInfo[] GetLoadFileInfo(string[] files, IStringSort sort)
		{
			// Every file is checked before grouping, so a single unsupported file throws
			// FormatException and nothing is categorized.
			WavFormatGate(files);
			RuleBookFactory factory = new RuleBookFactory();
			// The rule books are handed to the categorizer in this order; it turns the flat path
			// list into named file groups.
			GroupFileCategorizer<string, IGroupFileInfo> categorizer =
				new GroupFileCategorizer<string, IGroupFileInfo>(
					factory.SX_A1WRFileJoinRuleBook(), 
					factory.DA21FileJoinRuleBook(),
					factory.OtherFileJoinRuleBook(),
					factory.LawlessBook());
			IEnumerable<IGroupFileInfo> infoList = categorizer.Categorize(files);
			// Materialized so the sort runs once; the cast below yields null for any group info
			// that is not a GroupFileInfo.
			infoList = sort.Order(infoList).ToArray();
			return infoList.Select(x => x as GroupFileInfo).ToArray();
		}
		#endregion

		#region LoadData
		/// <summary>
		/// ファイルを開くプロジェクトを初期化する
		/// </summary>
		/// <param name="order">ファイルを開く順番と読み込み順</param>
		/// <returns>-1の時はエラー、それ以上の場合はチャンネル番号</returns>
		public int LoadFile(IOpenFileOrder order)
		{
			// The Maybe chain turns a non-empty FileAndMarkers list into an array of its file
			// paths and yields null when the list is empty.
			GroupFileInfo[] infos = GetLoadFileInfo(
					order.FileAndMarkers.ToMaybe().Where(fam => fam.Count() > 0)
						.Select(fam => new { fam, file = fam.Select(f => f.FilePath) })
						.Select(a => new { a, files = a.file.ToArray()})
						.Select(a => a.files).Return((string[])null), order.FileSort);

			// 複数
			int ch = -1;
			// Each group adds one or more contexts; ch keeps the result of the first group, so the
			// caller gets the first new channel index, and it stays -1 only when infos is empty.
			foreach (var info in infos)
			{
				int c = this.AddFile(order, info.GrpFiles.ToArray(), info.GrpName);
				if (ch == -1)
					ch = c;
			}
			// Cleared after loading because AddFile passes the flag into Parameter.LoadFile, so a
			// template set by LoadTemplate affects only the first load that follows it.
			this.isTemplateLoaded = false;
			return ch;
		}

		/// <summary>
		/// Builds contexts for the same grouped files but never adds them to ChContexts; their
		/// numbers start at the current array length.
		/// </summary>
		public ChannelContext[] LoadTempFile(IOpenFileOrder order)
		{
			GroupFileInfo[] infos = GetLoadFileInfo(
					order.FileAndMarkers.ToMaybe().Where(fam => fam.Count() > 0)
						.Select(fam => new { fam, file = fam.Select(f => f.FilePath) })
						.Select(a => new { a, files = a.file.ToArray() })
						.Select(a => a.files).Return((string[])null), order.FileSort);

			// SelectMany flattens the per-group channel arrays, so a stereo group followed by a
			// mono group yields three contexts.
			return infos
				.SelectMany(x => this.MakeTempChannel(order.ReadMode, x.GrpFiles.ToArray(), x.GrpName))
				.ToArray();
		}

		/// <summary>
		/// グラフ名の重複を避けるためのメソッド
		/// 名前の最後にアンダーバーをつける
		/// </summary>
		/// <param name="ctxt"></param>
		/// <param name="graphName"></param>
		/// <param name="counter"></param>
		/// <returns></returns>
		private string DuplicateNameAppendUnderBar(ChannelContext ctxt, string graphName, int counter = 0)
		{
			// counter underscores are appended to the original name: with Graph already taken, the
			// next level tries Graph_, then Graph__.
			string shortName = graphName + string.Join("", 
				Enumerable.Range(0, counter).Select(x => "_"));
			// Once the name plus underscores would exceed GRAPHNAME_LENGTH, a 20-character GUID
			// prefix replaces it; a 19-character name still fits with one underscore at 20, but
			// two underscores switch to a GUID.
			if (graphName.Length + counter > GRAPHNAME_LENGTH)
			{
				shortName = System.Guid.NewGuid().ToString().Substring(0, GRAPHNAME_LENGTH);
			}
			// Names are compared trimmed and case-insensitively, and ctxt itself is skipped, so a
			// context never clashes with its own current name.
			string trimName = shortName.Trim();
			// 被りチェック
			bool isDuplicateName = this.ChContexts.Where(x => x != ctxt).Select(x => x.Parameter.GraphName.Trim()).Any(
				name => name.Equals(trimName, StringComparison.OrdinalIgnoreCase));
			// Recursion restarts from graphName with one more underscore rather than from
			// shortName, so underscores are never appended to a GUID; a clashing GUID just
			// produces another one.
			if (isDuplicateName)
			{
				// アンダーバーを増やす
				shortName = DuplicateNameAppendUnderBar(ctxt, graphName, ++counter);
			}
			return shortName;
		}

		/// <summary>
		/// 一時ChContextを作る
		/// </summary>
		/// <param name="mode"></param>
		/// <param name="path"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		private ChannelContext[] MakeTempChannel(ReadMode mode, string[] path, string name)
		{
			int chCount = 0;
			// The group's channel count is taken from the header of path[0] alone.
			using (WavFileReader reader = new WavFileReader(path[0]))
			{
				reader.ReadHeader();
				chCount = reader.FmtChunk.ChannelCount;
			}
			int count = this.ChContexts.Count();
			// Numbers continue from the current array length; with six contexts, a stereo file
			// gives contexts 6 and 7.
			ChannelContext[] out_ctxt = Enumerable.Range(count, chCount)
				.Select(x => new ChannelContext(this, x)).ToArray();

			// One hash shared by every channel of the file marks them as coming from the same
			// load.
			string hashName = Guid.NewGuid().ToString();
			for (int i = 0; i < chCount; i++)
			{
				out_ctxt[i].Parameter.LoadFile(i, mode, path, name, false);
				out_ctxt[i].Parameter.HashName = hashName;
				// The duplicate check looks only at ChContexts, so these temporary contexts are
				// not compared with each other.
				out_ctxt[i].Parameter.GraphName = DuplicateNameAppendUnderBar(out_ctxt[i], out_ctxt[i].Parameter.GraphName, 0);
				out_ctxt[i].CreateContext();
			}
			return out_ctxt;
		}

		#endregion

		/// <summary>
		/// Throws FormatException carrying the path of the first file that fails a check; each
		/// reader is disposed before the next file is opened.
		/// </summary>
		private static void WavFormatGate(string[] files)
		{
			int[] format = { 16, 24 };
			// Accepted sampling rates are exactly the values of the SupportedRate enum, read as an
			// int array.
			int[] samprate = (int[])Enum.GetValues(typeof(SupportedRate));
			foreach (string file in files)
			{
				using (WavFileReader reader = new WavFileReader(file))
				{
					reader.ReadHeader();
					if (!format.Contains(reader.FmtChunk.BitPerSample))
						throw new FormatException(file);
					if (!samprate.Contains(reader.FmtChunk.SamplingRate))
						throw new FormatException(file);
					// The channel count must lie between 1 and 16 inclusive.
					if (16 < reader.FmtChunk.ChannelCount || reader.FmtChunk.ChannelCount < 1)
						throw new FormatException(file);
					// 4294967295 is the largest unsigned 32-bit value, so any file whose reported
					// length exceeds it is rejected.
					if (4294967295 < reader.GetLength())
						throw new FormatException(file);
				}
			}
		}

		#region AddFile
		/// <summary>
		/// プロジェクトにファイルを追加します
		/// </summary>
		/// <param name="order"></param>
		/// <param name="path">パス</param>
		/// <param name="name">ファイル名</param>
		/// <returns>追加したCTXTの幅</returns>
		private int AddFile(IOpenFileOrder order, string[] path, string name)
		{
			// 追加するためのスロットを作り出す
			int chNum = 0;
			// The channel count of path[0] decides how many slots the group needs.
			using (WavFileReader reader = new WavFileReader(path[0]))
			{
				reader.ReadHeader();
				chNum = reader.FmtChunk.ChannelCount;
			}
			// AddSlot guarantees at least chNum unloaded contexts, so each LoadSlot below finds a
			// free one.
			AddSlot(chNum);

			// ハッシュコードをとり、Parameterにデータを読み込ませていく
			string hashCode = Guid.NewGuid().ToString();
			Action<Parameter> updateParameter = null;
			// Each iteration builds a fresh delegate that LoadSlot runs immediately, so the
			// captured loop variable ch still holds this iteration's value when it is read.
			for (int ch = 0; ch < chNum; ch++)
			{
				updateParameter = (Parameter p) =>
				{
					p.LoadFile(ch, order.ReadMode, path, name, this.isTemplateLoaded);
					// Markers are added only when the order is an IAdditionalOpenFileOrder: the
					// first FileAndMarkers entry whose FilePath equals one of this parameter's
					// file paths and whose Markers is not null is converted with ToMarker against
					// the parameter's BaseTime.
					order.ToMaybeAs<IAdditionalOpenFileOrder>().On(addInfo =>
					{
						System.Collections.Generic.IEnumerable<Marker> markers = addInfo.FileAndMarkers
							.Where(x => p.Files.Any(n => n.FileInfo.FullName == x.FilePath))
							.Where(x => x.Markers != null)
							.FirstOrNothing()
							.Select(x => x.Markers.Select(m => this.ToMarker(m, p.BaseTime.Ticks)))
							.Return(Enumerable.Empty<Marker>);
						p.Markers.AddRange(markers);
					});
				};
				this.LoadSlot(ch, hashCode, updateParameter);
			}
			// Loaded count minus this file's channels equals the loaded count before the call; in
			// an empty project a stereo file gives 2 - 2 = 0, and a mono file after it gives 3 - 1
			// = 2.
			return this.ChContexts.Count(x => x.IsLoaded) - chNum;
		}

		/// <summary>
		/// 開放されているコンテキスト数を数え、指定したコンテキスト数と比較し、足りない場合はコンテキストを追加する
		/// </summary>
		/// <param name="chNum">必要なチャンネル数</param>
		private void AddSlot(int chNum)
		{
			// Only the shortfall is added: four contexts with one free and a stereo file needing
			// two add one context, numbered max No + 1.
			int restCount = this.ChContexts.Count(x => x.IsLoaded == false);
			if (restCount < chNum)
			{
				// Max throws on an empty array, so this expects at least one context to exist.
				int offset = this.ChContexts.Max(x => x.Parameter.No);
				this.ChContexts = this.ChContexts.Concat(Enumerable.Range(1, chNum - restCount)
					.Select(x => new ChannelContext(this, offset + x))).ToArray();
			}
		}

		/// <summary>
		/// コンテキストのロード
		/// </summary>
		/// <param name="ch"></param>
		/// <param name="fileId"></param>
		/// <param name="updateParameter"></param>
		private void LoadSlot(int ch, string fileId, Action<Parameter> updateParameter)
		{
			// 空いている場所にチャンネルを作る
			this.ChContexts.Where(x => x.IsLoaded == false).FirstOrNothing()
				.On(ctxt =>
				{
					// The caller's setup runs first, so the later steps see the files and name it
					// set; then the hash is applied, the name is de-duplicated and CreateContext
					// runs. If no context is free, nothing happens.
					updateParameter.Invoke(ctxt.Parameter);
					ctxt.Parameter.HashName = fileId;
					ctxt.Parameter.GraphName = DuplicateNameAppendUnderBar(ctxt, ctxt.Parameter.GraphName, 0);
					ctxt.CreateContext();
				});
		}
		#endregion

		/// <summary>
		/// Copies chContext's parameters into a free slot under graphName, renumbers so the copy
		/// sits right after the source, and returns the loaded count before the copy was added.
		/// </summary>
		public int DuplicateGraph(ChannelContext chContext, string graphName)
		{
			int chNum = 1;
			this.AddSlot(chNum);
			string fileId = Guid.NewGuid().ToString();
			this.LoadSlot(chContext.Parameter.Ch, fileId, p =>
			{
				// 時間解析データをコンテキストから複写して 各値を調整
				SelectRange range = p.TimeGraphCalcRange;
				// range was read from the fresh slot before Load copies the source over it, and
				// SetTimeGraphCalcRange puts it back afterwards, so the copy keeps the slot's own
				// analysis range rather than the source's.
				p.CalibrationValue.Bit = chContext.Parameter.CalibrationValue.Bit;
				
				// Load copies the whole source parameter; the lines after it reset what must not
				// carry over: statistics types, monitor range, user markers, sync and the name.
				p.Load(chContext.Parameter);
				p.StatsTypeOct = CalcTypeOct.Leq;
				p.StatsTypeFft = CalcTypeFft.Lin;

				// モニター範囲はコピーしない
				p.MonitorDisplayRange = new SelectRange();

				// ユーザーマーカーをはずす
				p.Markers.Where(x => IsUserMarker(x.Type)).ToArray().ForEach(x => p.Markers.Remove(x));

				// 同期外し
				p.IsSync = false;
				// 解析範囲を調整
				p.SetTimeGraphCalcRange(range);

				// 名前とファイルナンバー
				p.GraphName = graphName;

				// Gives the copy a number above every loaded context; DuplicateMove then replaces
				// it with the source's No + 1.
				p.No = this.ChContexts.Where(x => x.IsLoaded).Max(x => x.Parameter.No) + 1;
			});
			// The copy is found by graphName, so graphName is expected to be unused; otherwise
			// LoadSlot's duplicate check appends underscores and this lookup matches the graph
			// that already has the name.
			this.DuplicateMove(chContext, this.ChContexts.FirstOrDefault(x => x.Parameter.GraphName == graphName));
			return this.ChContexts.Count(x => x.IsLoaded) - chNum;
		}

		/// <summary>ユーザーマーカーかの判別</summary>
		private bool IsUserMarker(MarkerType markerType)
		{
			// The ten types UserMarker01 to UserMarker10 count as user markers; DuplicateGraph
			// strips these from the copy.
			return markerType == MarkerType.UserMarker01
				|| markerType == MarkerType.UserMarker02
				|| markerType == MarkerType.UserMarker03
				|| markerType == MarkerType.UserMarker04
				|| markerType == MarkerType.UserMarker05
				|| markerType == MarkerType.UserMarker06
				|| markerType == MarkerType.UserMarker07
				|| markerType == MarkerType.UserMarker08
				|| markerType == MarkerType.UserMarker09
				|| markerType == MarkerType.UserMarker10;
		}

		/// <summary>move 情報が src 情報の次にくるように番号のつけ直し</summary>
		/// <param name="src"></param>
		/// <param name="move"></param>
		private void DuplicateMove(ChannelContext src, ChannelContext move)
		{
			// With source No 2 and others at 3 and 4, those become 4 and 5 and the moved context
			// gets 3; the moved context is shifted by the loop too, but is then overwritten.
			int srcNo = src.Parameter.No;
			this.ChContexts.Where(x => x.Parameter.No > srcNo)
				.ForEach(c => c.Parameter.No += 1);
			move.Parameter.No = (srcNo + 1);
		}

		/// <summary>外部ファイルのマーカーをグラフのマーカーに変換</summary>
		/// <param name="marker"></param>
		/// <param name="basetime"></param>
		/// <returns></returns>
		private Marker ToMarker(IMarker marker, long basetime)
		{
			// Times are made relative to the graph by subtracting basetime ticks; a category named
			// Memo in any case becomes VoiceMemo and all others UserMarker01, and the memo path
			// stays empty unless the marker is an IVoiceMemoMarker.
			return new Marker()
			{
				Comment = marker.Comment,
				SelectRange = new SelectRange(marker.StartTime - basetime, marker.EndTime - basetime),
				Type = marker.Category.Name.Equals("Memo", StringComparison.OrdinalIgnoreCase) ? MarkerType.VoiceMemo : MarkerType.UserMarker01,
				VoiceMemoFilePath = marker.ToMaybeAs<IVoiceMemoMarker>().Select(m => m.VoiceMemoFilePath).Return(string.Empty)
			};
		}

		#region save
		/// <summary>
		/// 作成したデータをプロジェクトファイルに保存する
		/// </summary>
		/// <param name="path">プロジェクト名</param>
		/// <param name="isSaveWav">Waveデータ情報込みで保存かのフラグ</param>
		public void Save(string path, bool isSaveWav, bool isSaveCache = false, bool isOverride = false)
		{
			// Saving to the folder last saved or loaded always takes the overwrite path, which
			// first moves the existing content to a backup.
			if (!isOverride && path == this.OrgProjectPath)
				isOverride = true;

			// The application setting is written to the application path before any project
			// output.
			AppSetting.Save(Path.Combine(this.GetAppPath(), APPSETTING_FILENAME));
			// ProjectPath points at the target for the whole save, so CreateDirectory and the path
			// rewrites below act on it; finally restores the working folder.
			string srcPath = this.ProjectPath;
			this.ProjectPath = path;
			// The backup folder sits beside the target, with _bk appended to its name.
			string backupPath = this.ProjectPath + "_bk";

			// Records whether the target folder existed, so a failed save deletes the folder
			// itself only if this save created it.
			bool isNotDir = !Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(this.ProjectPath);
			bool isDeleteGarbageDataFolder = false;

			FileInfo[][] system_fileinfos = null;
			string[] blankfiles = null;
			try
			{
				// 上書きの場合はバックアップ
				if (isOverride)
				{
					// Overwrite moves Settings, Data and the .as70 file into the backup. This
					// frees the target for fresh output and gives the catch block something to
					// move back.
					Microsoft.VisualBasic.FileIO.FileSystem.CreateDirectory(backupPath);
					string xmlPath = Name + PROJECT_FILE_EXTENTION;

					Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(
						Path.Combine(this.ProjectPath, SETTING_FOLDER),
						Path.Combine(backupPath, SETTING_FOLDER), true);
					Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(
						Path.Combine(this.ProjectPath, DATA_FOLDER),
						Path.Combine(backupPath, DATA_FOLDER), true);
					Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(
						Path.Combine(this.ProjectPath, xmlPath),
						Path.Combine(backupPath, xmlPath), true);
				}

				// From here on a failure means partly written output exists in the target, and the
				// catch block removes it.
				isDeleteGarbageDataFolder = true;
				// 下位互換
				this.CreateDirectory();

				// Wav格納先ディレクトリパス
				string wavDataPath = Path.Combine(this.ProjectPath, DATA_FOLDER, WAV_FOLDER);

				#region Wavファイル扱い
				// ファイルの移動に失敗の場合にファイルパスをもとに戻す
				if (isSaveWav)
				{
					// Original FileInfo objects for every context, indexed by context position and
					// then by file, so the catch block can point parameters back at their source
					// files.
					system_fileinfos = new FileInfo[ChContexts.Length][];
					int _chcount = 0;
					foreach (ChannelContext ctxt in ChContexts)
					{
						system_fileinfos[_chcount] = new FileInfo[ctxt.Parameter.Files.Length];
						for (int i = 0; i < ctxt.Parameter.Files.Length; i++)
						{
							system_fileinfos[_chcount][i] = ctxt.Parameter.Files[i].FileInfo;
						}
						_chcount++;
					}

					// 同ファイルをコピーしている場合もあるので、ロードされているグラフを一意なグラフにする 
					var filteredContexts = ChContexts.Where(
						ctxt => ctxt.Parameter.Files.Any()
						).Select(ctxt => new
						{
							ctxt = ctxt,
							unique = ctxt.Parameter.Files.First().FileInfo.FullName.Select((c, i) => c + i.ToString()).Aggregate(0, (x, y) => x.GetHashCode() ^ y.GetHashCode()).ToString("X")
						}).ToArray();

					// ファイルコピー
					foreach (var set in filteredContexts)
					{
						// Each context's files go to Data/Wav/<unique>/, where unique is a hex
						// string computed from the first file's full path; contexts built from the
						// same file therefore share one folder.
						ChannelContext ctxt = set.ctxt;
						for (int i = 0; i < ctxt.Parameter.Files.Length; i++)
						{
							string srcfilePath = ctxt.Parameter.Files[i].FileInfo.FullName;
							// On overwrite, files that lived in the target's Data folder have just
							// been moved, so their paths are redirected into the backup folder.
							if (isOverride)
								srcfilePath = srcfilePath.Replace(this.ProjectPath, backupPath);
							string dstpath = Path.Combine(wavDataPath, set.unique, Path.GetFileName(srcfilePath));
							// Copying is skipped only when both source and destination exist, as
							// for a second context using an already copied file; the copy shows
							// its UI and throws if the user cancels.
							if( !File.Exists(srcfilePath) || !File.Exists(dstpath) )
								Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(
									srcfilePath, dstpath, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
						}
					}

					// ファイル情報の切り替え
					foreach (var set in filteredContexts)
					{
						// Parameters switch to the copied locations only after every copy has
						// succeeded.
						ChannelContext ctxt = set.ctxt;
						for (int i = 0; i < ctxt.Parameter.Files.Length; i++)
						{
							string wavfile = ctxt.Parameter.Files[i].FileInfo.FullName;
							string dstpath = Path.Combine(wavDataPath, set.unique, Path.GetFileName(wavfile));
							ctxt.Parameter.Files[i].FileInfo = new FileInfo(dstpath);
						}
					}
				}
				#endregion

				string voiceMemoDataPath = Path.Combine(this.ProjectPath, DATA_FOLDER, VOICEMEMO_FOLDER);

				#region ボイスメモファイル扱い
				if (isSaveWav)
				{
					// range is a lazy query that each loop below runs again; the loops rely on it
					// yielding the same markers in the same order every time.
					var range = ChContexts.SelectMany(ctxt => ctxt.Parameter.Markers, (ctxt, mrk) => new { ctxt, mrk })
						.Where(a => a.mrk.Type == MarkerType.VoiceMemo).Select(a => a.mrk);

					// blankfiles keeps each voice memo's original path, in enumeration order, for
					// the catch block to put back.
					blankfiles = new string[range.Count()];
					int _count = 0;
					foreach (var m in range)
					{
						blankfiles[_count] = m.VoiceMemoFilePath;
						_count++;
					}

					foreach (var m in range)
					{
						string filePath = m.VoiceMemoFilePath;
						// As with WAV files, memo paths under the target are redirected into the
						// backup on overwrite.
						if(isOverride)
							filePath = filePath.Replace(this.ProjectPath, backupPath);
						string dstPath = Path.Combine(voiceMemoDataPath, Path.GetFileName(filePath));
						if( !File.Exists(filePath) || !File.Exists(dstPath) )
							Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(
								filePath, dstPath, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
					}

					foreach (var m in range)
					{
						string fileName = m.VoiceMemoFilePath;
						string dstPath = Path.Combine(voiceMemoDataPath, Path.GetFileName(fileName));
						// All voice memo files end up directly in Data/VoiceMemo, keyed only by
						// file name.
						m.VoiceMemoFilePath = dstPath;
					}
				}
				#endregion

				#region アプリケーションの設定ファイル
				// The project name comes from the target folder name, and the two flags record
				// whether WAV data and cache are kept inside the project.
				this.Name = Path.GetFileName(this.ProjectPath);
				AppSetting.IsInProjectWave = isSaveWav;
				AppSetting.IsInProjectCache = isSaveCache;
				string filepath = Path.Combine(this.ProjectPath, SETTING_FOLDER, APPSETTING_FILENAME);
				AppSetting.Save(filepath);
				#endregion

				#region グラフのパラメータ保存

				// Graph settings are written in No order, one file per context, loaded or not; No
				// 3 gives GraphSetting0003.xml.
				var ctxts = ChContexts.OrderBy(x => x.Parameter.No).Select(
					x => new { 
						ctxt = x, 
						path = Path.Combine(this.ProjectPath, SETTING_FOLDER, string.Format(GRAPHSETTING_FILENAME, x.Parameter.No)) 
					}
				).ToArray();
				foreach (var ctxt in ctxts)
				{
					Parameter.Save(ctxt.path, ctxt.ctxt.Parameter, wavDataPath, AppSetting.IsInProjectWave);
				}

				// The .as70 index stores paths relative to the project folder; PreLoad resolves
				// them against the folder holding the index, and the GraphSettings order becomes
				// the context order on load.
				string xmlFile = Path.Combine(this.ProjectPath, string.Format("{0}{1}", this.Name, PROJECT_FILE_EXTENTION));
				using (FileStream stream = new FileStream(xmlFile, FileMode.Create))
				{
					//選択順でデータを書き込む
					XDocument document = new XDocument(
						new XElement("Root",
							new XElement("Name", Name),
							new XElement("VenusVersion", AppSetting.InfoWindow.VenusVersion),
							new XElement("CreateDate", DateTime.Now),
							new XElement("APPSettingPath", this.GetRelativePath(ProjectPath, filepath)),
							new XElement("GraphSettings",
										ctxts.Select(x => new XElement("Path", this.GetRelativePath(ProjectPath, x.path)))
							)
						)
					);
					document.Save(stream);
				}
				#endregion

				// Output is complete, so a later failure no longer deletes the newly written
				// folders.
				isDeleteGarbageDataFolder = false;

				if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(
					backupPath))
				{
					// A failed first attempt to remove the backup gets exactly one retry; an
					// exception from the retry goes to the outer catch.
					try
					{
						FileUtils.DeleteDirectory(backupPath);
					}
					catch
					{
						FileUtils.DeleteDirectory(backupPath);
					}
				}
				// OrgProjectPath moves to the new location only after a fully successful save.
				this.OrgProjectPath = path;
			}
			catch (Exception e)
			{
				// Rollback starts by giving parameters their original file locations back, using
				// the same indexing used to record them.
				if (system_fileinfos != null)
				{
					int chCount = 0;
					foreach (ChannelContext ctxt in ChContexts)
					{
						for (int i = 0; i < ctxt.Parameter.Files.Length; i++)
						{
							ctxt.Parameter.Files[i].FileInfo = system_fileinfos[chCount][i];
						}
						chCount++;
					}
				}

				// Voice memo paths are restored by position, matching the order in which
				// blankfiles was filled.
				if (blankfiles != null)
				{
					var range = ChContexts.SelectMany(ctxt => ctxt.Parameter.Markers, (ctxt, mrk) => new { ctxt, mrk })
						.Where(a => a.mrk.Type == MarkerType.VoiceMemo).Select(a => a.mrk);
					int _count = 0;
					foreach (Marker m in range)
					{
						m.VoiceMemoFilePath = blankfiles[_count];
						_count++;
					}
				}

				// アプリケーション設定
				string apppath = Path.Combine(srcPath, SETTING_FOLDER, APPSETTING_FILENAME);
				// The application setting is written to the Settings folder of the previous
				// ProjectPath.
				AppSetting.Save(apppath);

				// プロジェクトパスにすでに上書きを行っているはずなので
				# region プロジェクトパスのクリア
				string xmlFile = Name + PROJECT_FILE_EXTENTION;
				// Only output written by this save is removed, and the target folder itself is
				// deleted only if it did not exist beforehand.
				if (isDeleteGarbageDataFolder && Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(this.ProjectPath))
				{
					if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(Path.Combine(this.ProjectPath, SETTING_FOLDER)))
						FileUtils.DeleteDirectory(Path.Combine(this.ProjectPath, SETTING_FOLDER));
					if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(Path.Combine(this.ProjectPath, DATA_FOLDER)))
						FileUtils.DeleteDirectory(Path.Combine(this.ProjectPath, DATA_FOLDER));
					if (Microsoft.VisualBasic.FileIO.FileSystem.FileExists(Path.Combine(this.ProjectPath, xmlFile)))
						FileUtils.DeleteFile(Path.Combine(this.ProjectPath, xmlFile));
					if (isNotDir)
						FileUtils.DeleteDirectory(this.ProjectPath);
				}
				#endregion

				// バックアップからファイルデータを移動して復元
				if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(backupPath))
				{
					// Whatever reached the backup is moved back into the target, and then the
					// backup folder is removed.
					if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(Path.Combine(backupPath, SETTING_FOLDER)))
						Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(
							Path.Combine(backupPath, SETTING_FOLDER),
							Path.Combine(this.ProjectPath, SETTING_FOLDER), true);
					if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(Path.Combine(backupPath, DATA_FOLDER)))
						Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(
							Path.Combine(backupPath, DATA_FOLDER),
							Path.Combine(this.ProjectPath, DATA_FOLDER), true);
					if (Microsoft.VisualBasic.FileIO.FileSystem.FileExists(Path.Combine(backupPath, xmlFile)))
						Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(
							Path.Combine(backupPath, xmlFile),
							Path.Combine(this.ProjectPath, xmlFile), true);
					FileUtils.DeleteDirectory(backupPath);
				}
				throw e;
			}
			finally
			{
				// Runs on success and on failure, so outside Save ProjectPath is always the
				// working folder.
				this.ProjectPath = srcPath;
			}
		}


		#endregion

		#region Preload
		/// <summary>
		/// Loads a saved project from its .as70 file or from a folder containing one, rebuilds the
		/// contexts from the graph settings listed in the index, and returns true or throws.
		/// </summary>
		public bool PreLoad(string projectFilePath)
		{
			string srcPath = this.ProjectPath;

			try
			{
				// When the path lacks the .as70 extension it is searched as a folder and the first
				// *.as70 file found is used; ArgumentException is thrown if there is none.
				if (!Path.GetExtension(projectFilePath).Equals(PROJECT_FILE_EXTENTION, StringComparison.OrdinalIgnoreCase))
				{
					// そんなこと無いはずだけど念のため
					var firstDir = Directory.GetFiles(projectFilePath, string.Format("*{0}", PROJECT_FILE_EXTENTION)).FirstOrDefault();
					if (firstDir == null)
						throw new ArgumentException("as70 file notFound!");
					projectFilePath = firstDir;
				}
				// ProjectPath points at the project folder only until finally, so Init and
				// GetAbsolutePath work relative to it.
				this.ProjectPath = Path.GetDirectoryName(projectFilePath);

				// 初期化
				Init();

				// アプリケーションParameterのロード
				LoadAppSetting();

				// プロジェクトファイルを読み込んでプロジェクト設定とチャンネルParameterをロードしていく
				using (FileStream stream = new FileStream(projectFilePath, FileMode.Open))
				{
					XDocument document = XDocument.Load(stream);
					this.Name = document.XPathSelectElement(@"//Root/Name").Value;
					string apppath = this.GetAbsolutePath(ProjectPath, document.XPathSelectElement(@"//Root/APPSettingPath").Value);
					this.ProjectSetting.Load(apppath);

					// Graph size and selected marker come from the project's own setting and
					// overwrite the application-wide values.
					this.AppSetting.GraphSize = this.ProjectSetting.GraphSize;
					this.AppSetting.SelectedMarker = this.ProjectSetting.SelectedMarker;

					// Paths are resolved against the project folder; the query is lazy, so
					// ElementAt runs it again for each index.
					var parameterFiles = document.XPathSelectElements(@"//Root/GraphSettings/Path")
						.Select(x => this.GetAbsolutePath(ProjectPath, x.Value));
					string inDataPath = Path.Combine(this.ProjectPath, DATA_FOLDER);
					for (int i = 0; i < parameterFiles.Count(); i++)
					{
						string parameterFile = parameterFiles.ElementAt(i);
						// The file at position i in GraphSettings becomes a context created with
						// i.
						ChannelContext ctxt = new ChannelContext(this, i);
						Parameter.Load(parameterFile, ctxt.Parameter, inDataPath, ProjectSetting.IsInProjectWave);
						ChContexts = ChContexts.Concat(new ChannelContext[] { ctxt }).ToArray();
					}
				}
				// Only a successful load records the folder as OrgProjectPath, which Save later
				// treats as its overwrite target.
				this.OrgProjectPath = this.ProjectPath;
				return true;
			}
			catch (Exception e)
			{
				// On any failure the project is reset to four empty contexts with freshly loaded
				// application settings, and then the exception is rethrown.
				Extensions.TraceLog(this, e);
				this.Init();
				this.LoadAppSetting();

				for (int i = 0; i < MIN_CONTEXT_SIZE; i++)
				{
					ChannelContext context = new ChannelContext(this, i);
					ChContexts = ChContexts.Concat(new ChannelContext[] { context }).ToArray();
				}
				throw;
			}
			finally
			{
				this.ProjectPath = srcPath;
			}
		} 
		#endregion

		#region remove
		public void DeleteContext(ChannelContext ctxt)
		{
			// The context is removed before disposal, so the checks below see only the remaining
			// contexts.
			ChContexts = ChContexts.Where(x => x != ctxt).ToArray();
			ctxt.Dispose();
			// Whether any remaining context has a non-empty GraphName decides which branch runs.
			ChannelContext[] array = ChContexts.Where(x => x.Parameter.GraphName != "").ToArray();

			if (array.Length > 0)
			{
				// Pads to MIN_CONTEXT_SIZE with numbers after the current maximum; three left with
				// max No 3 gain one new context numbered 4.
				if (ChContexts.Length < MIN_CONTEXT_SIZE)
				{
					int restCount = MIN_CONTEXT_SIZE - ChContexts.Length;
					int no = ChContexts.Max(x => x.Parameter.No);
					ChContexts = ChContexts.Concat(Enumerable.Range(0, restCount)
						.Select(x => new ChannelContext(this, ++no))).ToArray();
				}
			}
			else
			{
				// With no named context left, every context is disposed and replaced by four fresh
				// ones numbered 0 to 3.
				foreach (ChannelContext chCtxt in ChContexts)
				{
					chCtxt.Dispose();
				}

				ChContexts = new ChannelContext[MIN_CONTEXT_SIZE];
				for (int j = 0; j < MIN_CONTEXT_SIZE; j++)
				{
					ChannelContext outCtxt = new ChannelContext(this, j);
					ChContexts[j] = outCtxt;
				}
			}
		}
		#endregion

		#region Load
		/// <summary>
		/// コンテキストのロード
		/// </summary>
		public void Load()
		{
			// CreateContext runs only for contexts already holding data; PreLoad fills parameters
			// without calling it.
			foreach (var ctxt in this.ChContexts)
			{
				if (ctxt.IsLoaded)
				{
					ctxt.CreateContext();
				}
			}
		} 
		#endregion

		#region テンプレート

		#region Save
		/// <summary>
		/// テンプレートを保存する
		/// </summary>
		/// <param name="name"></param>
		public void SaveTemplate(string name)
		{
			// Each template is a folder, created if missing, under Templates in the application
			// path, holding the application setting and one file per context.
			string path = Path.Combine(this.GetAppPath(), TEMPLATES_FOLDER, name);
			if (!System.IO.Directory.Exists(path))
				System.IO.Directory.CreateDirectory(path);

			this.AppSetting.Save(Path.Combine(path, APPSETTING_FILENAME));
			// Files are named from each context's No, so No 3 gives No.0003.xml; pathes[i] and
			// ChContexts[i] line up because both follow array order.
			string[] pathes = this.ChContexts.Select(x => Path.Combine(path, string.Format(TEMPLATE_FILENAME, x.Parameter.No))).ToArray();
			for (int i = 0; i < pathes.Length; i++)
				Template.Save(pathes[i], this.ChContexts[i].Parameter);
		}
		#endregion

		#region Load
		/// <summary>
		/// テンプレートロード
		/// </summary>
		/// <param name="name"></param>
		public IEnumerable<Parameter> GetTemplate(string name, out GraphSize graphsize)
		{
			// The application setting only supplies graphsize; parameters come from the No.*.xml
			// files.
			string path = Path.Combine(this.GetAppPath(), TEMPLATES_FOLDER, name);
			ApplicationSetting appset = new ApplicationSetting();
			appset.Load(Path.Combine(path, APPSETTING_FILENAME));
			graphsize = appset.GraphSize;
			// Parameters are created lazily, in the order Directory.GetFiles returns, and are
			// built again each time the result is enumerated.
			string[] pathes = Directory.GetFiles(path, "No.*.xml");
			return pathes.Select(x =>
			{
				Parameter p = new Parameter(0);
				Template.Load(x, p);
				return p;
			});
		}

		/// <summary>
		/// テンプレートロード
		/// </summary>
		/// <param name="name"></param>
		public void LoadTemplate(Parameter[] parameters, string name)
		{
			string path = Path.Combine(this.GetAppPath(), TEMPLATES_FOLDER, name);
			ApplicationSetting appset = new ApplicationSetting();
			appset.Load(Path.Combine(path, APPSETTING_FILENAME));
			this.AppSetting.GraphSize = appset.GraphSize;

			// The array grows when the template has more parameters than there are contexts, and
			// new contexts are numbered after the current maximum.
			int chCount = ChContexts.Count();
			if (chCount < parameters.Length)
			{
				int offset = this.ChContexts.Max(x => x.Parameter.No);
				this.ChContexts = this.ChContexts.Concat(Enumerable.Range(1, parameters.Length - chCount)
					.Select(x => new ChannelContext(this, offset + x))).ToArray();
			}

			// A copy sorted by No maps the template onto contexts, so parameter i goes to the
			// context with the i-th smallest No and gets No i.
			ChannelContext[] sortCtxts = this.ChContexts.ToArray();
			Array.Sort(sortCtxts, (ChannelContext x, ChannelContext y) => (x.Parameter.No - y.Parameter.No));

			int count = 0;
			foreach (Parameter p in parameters)
			{
				p.No = count;
				sortCtxts[count].Parameter.Load(p, false);
				count++;
			}
			// Makes the next LoadFile pass true into Parameter.LoadFile; LoadFile clears the flag
			// afterwards.
			this.isTemplateLoaded = true;
		}

		/// <summary>
		/// 保存済みテンプレート名の取得
		/// </summary>
		public string[] GetTemplateNames()
		{
			// Template names are the subfolder names; a missing Templates folder yields an empty
			// array.
			string path = Path.Combine(this.GetAppPath(), TEMPLATES_FOLDER);
			if (!Directory.Exists(path))
				return new string[0];
			return Directory.GetDirectories(path).Select(x => Path.GetFileName(x)).ToArray();
		}

		#endregion

		/// <summary>
		/// テンプレートを削除
		/// </summary>
		/// <param name="name"></param>
		public void DeleteTemplate(string name)
		{
			// Removes the template folder recursively; a missing folder is ignored.
			string path = Path.Combine(this.GetAppPath(), TEMPLATES_FOLDER, name);
			if (Directory.Exists(path))
			{
				Directory.Delete(path, true);
			}
		}
		#endregion

		#region extend
		/// <summary>
		/// path is treated as an output folder and created if absent; text is written in Shift_JIS
		/// unless charcode is given, and texttype, a comma by default, is passed to the writer.
		/// </summary>
		public void SaveText(string path, ChannelContext ctxt, bool isSuccessively, long successivelyTime, 
			string calibrateTxt, Action<bool> NotifyCompleteSave, System.Text.Encoding charcode = null, char texttype = ',')
		{
			// ファイルパスのディレクトリがなければつくる
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);

			// 文字コードの初期値
			Encoding enc = Encoding.GetEncoding("shift_jis");

			// 文字コード指定があれば上書き
			if (charcode != null)
				enc = charcode;

			SaveGraphToText savetext = new SaveGraphToText();
			savetext.Save(path, ctxt, this.AppSetting, isSuccessively, successivelyTime, enc, texttype,calibrateTxt, NotifyCompleteSave);
		}

		/// <summary>
		/// Registers a job with WaitEventManager.Cluster: the job writes the WAV and then, unless
		/// cancelled, the info file, and it reports IsCancel; the cancel action only sets IsCancel.
		/// </summary>
		public void SaveWav(string path, ChannelContext[] context, int volume, Action<bool> NotifyCompleteSave, bool isDoNormalization)
		{
			// An empty array is rejected, but unloaded contexts are dropped afterwards, so the job
			// can still receive none.
			if (context.Length == 0)
				throw new ArgumentException();
			ChannelContext[] ctxts = context.Where(x => x.IsLoaded).ToArray();
			var save = new SaveGraphToWav();
			var middleProc = new Func<bool>(() =>
			{
				// The normalization peak returned by Save is passed on to SaveInf.
				double dNormalizeMaxAmp = save.Save(path, ctxts, volume, isDoNormalization); // ファイル出力 

				// 中止した場合は書き出さない
				if (!save.IsCancel)
					save.SaveInf(path, ctxts, dNormalizeMaxAmp);	// 情報ファイル出力 

				return save.IsCancel;
			});

			WaitEventManager.Cluster.StartAdd(
				middleProc,
				new Func<double>(() => save.Progress),
				new Action(() =>
				{
					save.IsCancel = true;
				}),
				0.458,
				"MESSAGE_TEXT_UNDER_FILE_SAVE",
				new Action<bool>((c) => { }),
				NotifyCompleteSave,
				true);
		}

		public void SaveAs60(string path, ChannelContext ctxt, bool isDoNormalization)
		{
			SaveGraphToAs60 saveExe = new SaveGraphToAs60();
			saveExe.Save(path, ctxt, isDoNormalization);
		}

		/// <summary>
		/// 複数グラフをテキストに保存する
		/// </summary>
		public void SaveMultiText(string filePath, IEnumerable<ChannelContext> ctxts, string enableCaribText, string disableCaribText,
			Action<bool> callback, Encoding enc, char separete)
		{
			// 一時フォルダに書き出してから移動する
			string tempFolder = Path.GetTempPath();
			// The temporary folder under the system temp path is named from the current time to
			// the millisecond; the writer fills it, and the completion action moves its files to
			// the target folder.
			tempFolder = Path.Combine(tempFolder, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
			Directory.CreateDirectory(tempFolder);
			string tempFile = Path.Combine(tempFolder, Path.GetFileName(filePath));

			// When the first graph's time analysis type has no text converter, the method returns
			// before any job starts, and callback is never invoked.
			IToText toText = this.MakeToText(ctxts, separete);
			if (toText == null)
				return;

			SaveGraphToMultiText saveText = new SaveGraphToMultiText(tempFile, enc, this.AppSetting.OptionParameter.OutputDivRowNum, toText);
			WaitEventManager.Cluster.StartAdd(
				new Func<bool>(() =>
				{
					// The job always returns false; toText.Cancel is the hook used to cancel it.
					saveText.Save();
					return false;
				}),
				new Func<double>(toText.GetProgress),
				new Action(toText.Cancel),
				1d,
				"MESSAGE_TEXT_UNDER_FILE_SAVE",
				new Action<bool>(_ => { }),
				new Action<bool>(isCancel =>
				{
					bool isMoved = true;
					try
					{
						// Every file in the temporary folder is moved into the folder of filePath
						// under its own name; File.Move throws if a file with that name already
						// exists there.
						string folder = Path.GetDirectoryName(filePath);
						// When a move fails, the temporary folder is kept so the written files
						// are not lost, and the callback is told the save did not complete.
						Directory.GetFiles(tempFolder).ForEach(f => File.Move(f, Path.Combine(folder, Path.GetFileName(f))));
					}
					catch (Exception e)
					{
						Extensions.TraceLog(this, e);
						isMoved = false;
					}
					if (isMoved)
						FileUtils.DeleteDirectory(tempFolder);
					callback.Invoke(isCancel || !isMoved);
				}),
				true);
		}

		/// <summary>
		/// 先頭グラフの時間解析種別に合わせたテキスト変換を作る
		/// </summary>
		private IToText MakeToText(IEnumerable<ChannelContext> ctxts, char separete)
		{
			// First throws on an empty sequence; only graphs sharing the first graph's
			// TimeAnalysisType are exported, and any type other than Wave or Level yields null.
			ChannelContext first = ctxts.First();
			ChannelContext[] filter = ctxts
				.Where(x => x.Parameter.Analysis.TimeAnalysisType == first.Parameter.Analysis.TimeAnalysisType)
				.ToArray();
			return first.ToGuards()
				.Where(x => x.Parameter.Analysis.TimeAnalysisType)
				.When<TimeAnalysisType, IToText>(TimeAnalysisType.Wave, _ => new SaveGraphToMultiTextWave(filter, separete, this.AppSetting))
				.When<TimeAnalysisType, IToText>(TimeAnalysisType.Level, _ => new SaveGraphToMultiTextLevel(filter, separete, this.AppSetting))
				.Return((Func<TimeAnalysisType, IToText>)null);
		}
		#endregion

		#region fileProc
		/// <summary>
		/// Each folder is created only if missing, so repeated calls add nothing; if the parent of
		/// ProjectPath does not exist, no folder is created.
		/// </summary>
		private void CreateDirectory()
		{
			// ここのディレクトリはユーザーが選択したディレクトリパスをもとに生成されるので親ディレクトリが存在しないことの確認をとっておく
			if (!Directory.Exists(this.ProjectPath) && Directory.Exists(Path.GetDirectoryName(this.ProjectPath)))
			{
				Directory.CreateDirectory(this.ProjectPath);
			}

			// 以下の処理はプロジェクトパスを参考にしているため、プロジェクトパスが存在しなかったら行わない
			if (!Directory.Exists(Path.Combine(this.ProjectPath, SETTING_FOLDER)) && Directory.Exists(this.ProjectPath))
			{
				Directory.CreateDirectory(Path.Combine(this.ProjectPath, SETTING_FOLDER));
			}

			if (!Directory.Exists(Path.Combine(this.ProjectPath, DATA_FOLDER)) && Directory.Exists(this.ProjectPath))
			{
				Directory.CreateDirectory(Path.Combine(this.ProjectPath, DATA_FOLDER));
			}

			if (!Directory.Exists(Path.Combine(this.ProjectPath, DATA_FOLDER, WAV_FOLDER)) && Directory.Exists(this.ProjectPath))
			{
				Directory.CreateDirectory(Path.Combine(this.ProjectPath, DATA_FOLDER, WAV_FOLDER));
			}

			// 初期化でキャッシュフォルダも作成
			if (!Directory.Exists(Path.Combine(this.ProjectPath, DATA_FOLDER, CACHE_FOLDER)) && Directory.Exists(this.ProjectPath))
			{
				Directory.CreateDirectory(Path.Combine(this.ProjectPath, DATA_FOLDER, CACHE_FOLDER));
			}
		}

		/// <summary>
		/// プロジェクトファイルの初期化
		/// </summary>
		private void Init()
		{
			// Used by the constructor and PreLoad; it disposes every context and leaves the array
			// empty, so callers must add contexts afterwards.
			this.CreateDirectory();

			// CTXTの削除
			for (int i = 0; i < this.ChContexts.Length; ++i)
				ChContexts[i].Dispose();
			ChContexts = new ChannelContext[0];
		}

		/// <summary>
		/// アプリケーション設定をロード
		/// </summary>
		public void LoadAppSetting()
		{
			// アプリケーション設定ファイル読み込み
			string apppath = Path.Combine(this.GetAppPath(), APPSETTING_FILENAME);
			// A missing file leaves AppSetting unchanged.
			if (File.Exists(apppath))
			{
				AppSetting.Load(apppath);
			}
		}

		/// <summary>
		/// アプリケーション設定を保存
		/// </summary>
		public void SaveAppSetting()
		{
			string apppath = Path.Combine(this.GetAppPath(), APPSETTING_FILENAME);
			AppSetting.Save(apppath);
		}
		#endregion

		#region キャッシュ
		/// <summary>キャッシュファイルが存在するかを返す</summary>
		/// <param name="cacheName">キャッシュファイルの名前</param>
		/// <param name="grpName">AS50かそうでないかのグループ名</param>
		/// <returns>存在するかのフラグ</returns>
		public bool ExistsCache(string cacheName, string grpName)
		{
			// GetCachePath creates the group's cache folder, so even this check creates it as a
			// side effect.
			string fileName = GetCachePath(cacheName, grpName);
			return File.Exists(fileName);
		}


		/// <summary>キャッシュフォルダを取得 なければ作成する</summary>
		/// <param name="grpName"></param>
		/// <returns></returns>
		public string GetCacheFolder(string grpName)
		{
			// Cache folders live in the working folder's Data/Cache, one per group name.
			string path = Path.Combine(this.ProjectPath, DATA_FOLDER, CACHE_FOLDER, grpName);
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);
			return path;
		}

		public void MakeTempCacheFolder(string grpName)
		{
			string path = this.GetTempCacheFolder(grpName);
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);
		}

		public string GetTempCacheFolder(string grpName)
		{
			// Sibling of the group folder with _Temp appended; nothing is created here.
			string path = Path.Combine(this.ProjectPath, DATA_FOLDER, CACHE_FOLDER, grpName) + "_Temp";
			return path;
		}

		public string GetCachePath(string cacheName, string grpname)
		{
			// An existing file in the main folder wins; otherwise the path inside the _Temp folder
			// is used when that folder exists, else the main path.
			var path = GetCacheFolder(grpname);
			var temppath = GetTempCacheFolder(grpname);
			string ret = Path.Combine(path, cacheName);
			if (File.Exists(ret))
				return ret;
			if (Directory.Exists(temppath))
				return this.GetTempCachePath(cacheName, grpname);
			return ret;
		}

		public string GetTempCachePath(string cacheName, string grpname)
		{
			// Gives the same _Temp path as GetTempCacheFolder, but it also creates the main cache
			// folder.
			string path = this.GetCacheFolder(grpname);
			return Path.Combine(path + "_Temp", cacheName);
		}


		internal void ClearCache(string grpName, params Func<string, bool>[] where )
		{
			var cacheFolder = this.GetCacheFolder(grpName);
			// With no predicates every file is deleted; otherwise each predicate is applied to
			// bare file names and its matches are deleted. Subfolders are never touched.
			if (where.Length == 0)
			{
				foreach (string file in Directory.GetFiles(cacheFolder))
					File.Delete(file);
				return;
			}

			foreach (var func in where)
			{
				foreach (string file in
					Directory.GetFiles(cacheFolder).Where(p => func(Path.GetFileName(p))))
					File.Delete(file);
			}
		}

		internal void RenameCache( string grpName, params Func<string, bool>[] where )
		{
			// Files matching any predicate get _Back appended to their names; with no predicates
			// nothing is renamed.
			var cacheFolder = this.GetCacheFolder(grpName);
			foreach (var func in where)
			{
				foreach (string file in
					Directory.GetFiles(cacheFolder).Where( p => func( Path.GetFileName(p) ) ) )
				{
					string filePath = Path.Combine(cacheFolder, Path.GetFileName(file));
					if( File.Exists(filePath) )
						File.Move(filePath, filePath + "_Back");
				}
			}
		}
		#endregion

		#region BackUp

		public void BackUp()
		{
			// Snapshots the template flag and, for each context, copies Parameter into
			// ParameterBackUp before the context's own BackUp; Restore reverses both.
			isTemplateLoaded_Back = this.isTemplateLoaded;

			foreach (var ctxt in ChContexts)
			{
				ctxt.ParameterBackUp.Load(ctxt.Parameter);
				ctxt.BackUp();
			}
		}

		public void DeleteBackUp()
		{
			string path = Path.Combine(
					this.ProjectPath,
					DATA_FOLDER,
					CACHE_FOLDER);
			// The cache backup folder is Data/Cache with _ appended; a failure to delete it is
			// ignored.
			string backUpPath = path + "_";

			if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(
				backUpPath)
				)
			{
				try
				{
					FileUtils.DeleteDirectory(backUpPath);
				}
				catch
				{
					// 中身が消せなかった場合でも直接のアプリケーション実行に支障は起きない
				}
			}
		}

		public void Restore()
		{
			string path = Path.Combine(
					this.ProjectPath,
					DATA_FOLDER,
					CACHE_FOLDER);
			string backUpPath = path + "_";

			if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(
					backUpPath))
			{
				// Each file in a group folder of the backup replaces the same-named file in the
				// matching live cache group folder.
				foreach (DirectoryInfo dirPath in (new DirectoryInfo(backUpPath)).GetDirectories())
				{
					string backUpDir = Path.Combine(backUpPath, dirPath.Name);
					string dataDir = Path.Combine(path, dirPath.Name);
					foreach (FileInfo file in (new DirectoryInfo(backUpDir)).GetFiles())
					{
						string dataFile = Path.Combine(dataDir, file.Name);
						if (Microsoft.VisualBasic.FileIO.FileSystem.FileExists(dataFile))
							FileUtils.DeleteFile(dataFile);
						Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(file.FullName, dataFile);
					}
				}
			}

			//全てのチャンネルを戻す
			foreach (var ctxt in ChContexts)
			{
				// Parameters are reloaded from the snapshot before the context restores itself,
				// and only loaded contexts get their backup cache restored.
				ctxt.Parameter.Load(ctxt.ParameterBackUp);
				ctxt.Restore();
				if (ctxt.IsLoaded)
					DataContextController.RestoreBackupCache(ctxt);
			}
			this.isTemplateLoaded = this.isTemplateLoaded_Back;
		}

		public void BackUpAppSetting()
		{
			// The backup is the setting file name prefixed with _ in the application path;
			// RestoreAppSetting loads it, deletes it and saves it back as the main file.
			string path = Path.Combine(this.GetAppPath(), "_" + APPSETTING_FILENAME);
			AppSetting.Save(path);
		}

		public void DeleteBackUpAppSetting()
		{
			if (Microsoft.VisualBasic.FileIO.FileSystem.FileExists(Path.Combine(this.GetAppPath(), "_" + APPSETTING_FILENAME)))
				FileUtils.DeleteFile(Path.Combine(this.GetAppPath(), "_" + APPSETTING_FILENAME));
		}

		public void RestoreAppSetting()
		{
			string fromPath = Path.Combine(this.GetAppPath(), "_" + APPSETTING_FILENAME);
			AppSetting.Load(fromPath);
			FileUtils.DeleteFile(fromPath);
			AppSetting.Save(Path.Combine(this.GetAppPath(), APPSETTING_FILENAME));
		}

		#endregion

		#region Dispose

		public void Dispose()
		{
			// The cache is deleted unless the settings say it belongs to the project; the working
			// folder is deleted afterwards in either case.
			if (!AppSetting.IsInProjectCache)
			{
				string path = Path.Combine(
						this.ProjectPath,
						DATA_FOLDER,
						CACHE_FOLDER);
				this.DeleteDirectory(path);
			}

			foreach (ChannelContext ctxt in this.ChContexts)
			{
				ctxt.Dispose();
			}

			// Since Save and PreLoad both restore ProjectPath, this is the TempProject folder
			// created by the constructor.
			this.DeleteDirectory(this.ProjectPath);
			this.isTemplateLoaded = false;
		}

		public void DeleteDirectory(string directory)
		{
			// Retries for up to five seconds, sleeping 100 ms after each IOException; it stops
			// without error when time runs out and lets any other exception through.
			DateTime timeOut = DateTime.Now + new TimeSpan(0, 0, 5);
			while (DateTime.Now < timeOut)
			{
				if (!Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(directory))
					break;
				try
				{
					FileUtils.DeleteDirectory(directory);
				}
				catch (IOException e)
				{
					Extensions.TraceLog(this, e);
					System.Threading.Thread.Sleep(100);
					continue;
				}
				break;
			}
		}

		#endregion
		#endregion
	}
}
