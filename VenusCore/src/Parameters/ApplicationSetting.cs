/*
 * Holds the application's user settings as bindable properties and persists them to and from one
 * XML file. Each scalar setter stores its value and raises PropertyChanged, and the constructor
 * forwards change events from three child parameter objects, so a listener on this object also
 * sees their changes. Load reads the file in two styles: top-level and child values are required
 * and throw if missing or malformed, while OptionParameter values fall back to defaults. Save
 * writes the same element names that Load reads, so a saved file can be read back directly. Load
 * finishes by copying the loaded AnalysisDistance into StartupAnalysisDistance.
 */
namespace VenusCore.Gears.Parameters {
    using System;
    using System.Linq;
    using Microsoft.Practices.Prism.ViewModel;
    using Haskellable.Code.Monads.Maybe;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using System.IO;

    /// <summary>
    /// アプリケーションの設定を定義します
    /// </summary>
    public class ApplicationSetting : NotificationObject {
        /// <summary>
        /// 最大ボリューム
        /// </summary>
        public const int MAX_VOLUME = 80;

        /// <summary>
        /// 最小ボリューム
        /// </summary>
        public const int MIN_VOLUME = 0;

        /// <summary>
        /// Backing fields for the notifying properties below; they are written only through the
        /// setters so that every change raises PropertyChanged.
        /// </summary>
        private bool isInProjectWave;
        private bool isInProjectCache;
        private GraphSize graphSize;
        private int selectedMarker;
        private byte playAudioCursorFPS;
        private string resumeOpenFileFolderPath;
        private string resumeOpenProjectFolderPath;
        /// <summary>
        /// Starts as Nothing, so StartupAnalysisDistance reads as AnalysisDistance.Auto until a
        /// value is assigned, either directly or at the end of Load.
        /// </summary>
        private IMaybe<AnalysisDistance> startupAnalysisDistance = new Nothing<AnalysisDistance>();

        /// <summary>
        /// initialize instance
        /// </summary>
        public ApplicationSetting() {
            // The child objects are created once here and their setters are private, so the event
            // subscriptions below stay attached for the lifetime of this instance.
            this.DialogInfo = new DialogInfoParameter();
            this.InfoTextOutputDialog = new InfoTextOutputDialogParameter();
            this.InfoWindow = new InfoWindowParameter();
            this.OptionParameter = new OptionParameter();

            // InfoWindow の規定値
            this.InfoWindow.VolumeNum = ApplicationSetting.MAX_VOLUME / 2;
            // These defaults are assigned before the handlers are attached below, so they raise no
            // relayed events; a successful Load overwrites both.
            this.InfoWindow.VenusVersion = "1.1.0000";

            // 再生中の波形カーソルの規定値
            this.PlayAudioCursorFPS = 4;

            // OptionParameter is not subscribed because it exposes no change event, so edits to
            // its properties raise no notification here.
            this.DialogInfo.PropertyChanged += this.Relay_PropertyChanged;
            this.InfoTextOutputDialog.PropertyChanged += this.Relay_PropertyChanged;
            this.InfoWindow.PropertyChanged += this.Relay_PropertyChanged;
        }

        /// <summary>
        /// Re-raises the child's property name unchanged, so a listener on this object gets the
        /// child's name and cannot tell which child sent it.
        /// </summary>
        private void Relay_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            this.RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// ファイルを開いて離した時に、波形をプロジェクトフォルダに保存するかどうか
        /// </summary>
        public bool IsInProjectWave {
            get {
                return this.isInProjectWave;
            }
            set {
                this.isInProjectWave = value;
                this.RaisePropertyChanged(() => this.IsInProjectWave);
            }
        }

        /// <summary>
        /// 抽出結果をプロジェクトフォルダに保存するかどうか
        /// </summary>
        public bool IsInProjectCache {
            get {
                return this.isInProjectCache;
            }
            set {
                this.isInProjectCache = value;
                this.RaisePropertyChanged(() => this.IsInProjectCache);
            }
        }

        /// <summary>
        /// アプリケーションウィンドウの大きさ
        /// </summary>
        public GraphSize GraphSize {
            get {
                return this.graphSize;
            }
            set {
                this.graphSize = value;
                this.RaisePropertyChanged(() => this.GraphSize);
            }
        }

        /// <summary>
        /// 音声波形上で選択中のマーカ
        /// </summary>
        public int SelectedMarker {
            get {
                return this.selectedMarker;
            }
            set {
                this.selectedMarker = value;
                this.RaisePropertyChanged(() => this.SelectedMarker);
            }
        }

        /// <summary>
        /// 再生カーソルを動かすためのFPS
        /// </summary>
        public byte PlayAudioCursorFPS {
            get {
                return this.playAudioCursorFPS;
            }
            set {
                this.playAudioCursorFPS = value;
                this.RaisePropertyChanged(() => this.PlayAudioCursorFPS);
            }
        }

        /// <summary>
        /// ダイアログの表示に必要なパラメータ
        /// </summary>
        public DialogInfoParameter DialogInfo { get; private set; }

        /// <summary>
        /// ファイル抽出履歴ダイアログの表示に必要なパラメータ
        /// </summary>
        public InfoTextOutputDialogParameter InfoTextOutputDialog { get; private set; }

        /// <summary>
        /// 情報ウィンドウの表示に必要なパラメータ
        /// </summary>
        public InfoWindowParameter InfoWindow { get; private set; }

        /// <summary>
        /// オプションのパラメータ
        /// </summary>
        public OptionParameter OptionParameter { get; private set; }

        /// <summary>
        /// 起動時の抽出距離
        /// </summary>
        public AnalysisDistance StartupAnalysisDistance {
            get {
                // Return supplies AnalysisDistance.Auto while the backing Maybe is still Nothing.
                return this.startupAnalysisDistance.Return(AnalysisDistance.Auto);
            }
            set {
                // Unlike the other properties, this setter raises no PropertyChanged.
                this.startupAnalysisDistance = value.ToMaybe();
            }
        }

        /// <summary>
        /// ファイルを開くダイアログが最後に開いたフォルダです
        /// </summary>
        public String ResumeOpenFileFolderPath {
            get {
                return this.resumeOpenFileFolderPath;
            }
            set {
                this.resumeOpenFileFolderPath = value;
                this.RaisePropertyChanged(() => this.ResumeOpenFileFolderPath);
            }
        }

        /// <summary>
        /// プロジェクトを開くダイアログが最後に開いたフォルダです
        /// </summary>
        public String ResumeOpenProjectFolderPath {
            get {
                return this.resumeOpenProjectFolderPath;
            }
            set {
                this.resumeOpenProjectFolderPath = value;
                this.RaisePropertyChanged(() => this.ResumeOpenProjectFolderPath);
            }
        }

        /// <summary>
        /// フィルを選択して対象のXMLファイルを読み込み
        /// </summary>
        /// <param name="filePath"></param>
        public void Load(string filePath) {
            XDocument doc;
            // Prohibiting DTDs makes a file that declares one fail with an XmlException. A null
            // resolver stops external resources from being fetched. Whitespace-only nodes are
            // dropped while parsing.
            XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, IgnoreWhitespace = true };
            // The reader and file handle are released as soon as the whole document is in memory;
            // every value below is then read from doc.
            using (XmlReader reader = XmlReader.Create(filePath, readerSettings)) {
                doc = XDocument.Load(reader);
            }
            // XPathSelectElement returns null when the element is absent, so taking .Value on a
            // missing required element throws a NullReferenceException and Load stops part-way,
            // with the earlier properties already changed.
            this.GraphSize = doc.XPathSelectElement("//ApplicationSetting/GraphSize").Value.EnumParse<GraphSize>();
            // byte.Parse throws an OverflowException for anything above 255, so a file holding
            // "300" cannot be loaded.
            this.PlayAudioCursorFPS = byte.Parse(doc.XPathSelectElement("//ApplicationSetting/PlayAudioCursorFPS").Value);
            this.SelectedMarker = int.Parse(doc.XPathSelectElement("//ApplicationSetting/SelectedMarker").Value);
            this.IsInProjectWave = bool.Parse(doc.XPathSelectElement("//ApplicationSetting/IsInProjectWave").Value);
            this.IsInProjectCache = bool.Parse(doc.XPathSelectElement("//ApplicationSetting/IsInProjectCache").Value);
            this.ResumeOpenFileFolderPath = doc.XPathSelectElement("//ApplicationSetting/ResumeOpenFileFolderPath").Value;
            this.ResumeOpenProjectFolderPath = doc.XPathSelectElement("//ApplicationSetting/ResumeOpenProjectFolderPath").Value;

            // DialogInfoParameter
            this.DialogInfo.TimeRateN1 = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("TimeRateN1") select n).First().Value);
            this.DialogInfo.TimeRateN2 = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("TimeRateN2") select n).First().Value);
            this.DialogInfo.TimeRateN3 = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("TimeRateN3") select n).First().Value);
            this.DialogInfo.TimeRateN4 = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("TimeRateN4") select n).First().Value);
            this.DialogInfo.TimeRateN5 = Extends.ParseDouble((from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("TimeRateN5") select n).First().Value);
            this.DialogInfo.MarkerTypeNameIn01 = (from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("MarkerTypeNameIn01") select n).First().Value;
            this.DialogInfo.MarkerTypeNameIn02 = (from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("MarkerTypeNameIn02") select n).First().Value;
            this.DialogInfo.MarkerTypeNameIn03 = (from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("MarkerTypeNameIn03") select n).First().Value;
            this.DialogInfo.MarkerTypeNameIn04 = (from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("MarkerTypeNameIn04") select n).First().Value;
            this.DialogInfo.MarkerTypeNameIn05 = (from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("MarkerTypeNameIn05") select n).First().Value;
            this.DialogInfo.MarkerTypeNameIn06 = (from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("MarkerTypeNameIn06") select n).First().Value;
            this.DialogInfo.MarkerTypeNameIn07 = (from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("MarkerTypeNameIn07") select n).First().Value;
            this.DialogInfo.MarkerTypeNameIn08 = (from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("MarkerTypeNameIn08") select n).First().Value;
            this.DialogInfo.MarkerTypeNameIn09 = (from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("MarkerTypeNameIn09") select n).First().Value;
            this.DialogInfo.MarkerTypeNameIn10 = (from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("MarkerTypeNameIn10") select n).First().Value;
            this.DialogInfo.ColorBarPattern = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("ColorBarPattern") select n).First().Value);
            this.DialogInfo.DispFormatTime = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("DispFormatTime") select n).First().Value);
            this.DialogInfo.DispFormatDate = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("DispFormatDate") select n).First().Value);
            this.DialogInfo.DispFormatDecimal = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("DialogInfoParameter").Elements("DispFormatDecimal") select n).First().Value);

            // InfoTextOutputDialogParameter
            this.InfoTextOutputDialog.SelectedCode = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("InfoTextOutputDialogParameter").Elements("SelectedCode") select n).First().Value);
            this.InfoTextOutputDialog.SelectedType = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("InfoTextOutputDialogParameter").Elements("SelectedType") select n).First().Value);

            // InfoWindowParameter
            this.InfoWindow.VolumeNum = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("InfoWindowParameter").Elements("VolumeNum") select n).First().Value);
            this.InfoWindow.VenusVersion = (from n in doc.Elements("ApplicationSetting").Elements("InfoWindowParameter").Elements("VenusVersion") select n).First().Value;
            this.InfoWindow.TemplateCount = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("InfoWindowParameter").Elements("TemplateCount") select n).First().Value);
            this.InfoWindow.TemplateName = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("InfoWindowParameter").Elements("TemplateName") select n).First().Value);
            this.InfoWindow.TemplateName = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("InfoWindowParameter").Elements("TemplateName") select n).First().Value);
            this.InfoWindow.MarkerTypeSelect = int.Parse((from n in doc.Elements("ApplicationSetting").Elements("InfoWindowParameter").Elements("MarkerTypeSelect") select n).First().Value);

            // OptionParameter
            var options = from n in doc.Elements("ApplicationSetting").Elements("OptionParameter") select n;

            // Missing element gives 0 and unparsable text also gives 0 through ToInt, and that
            // integer is then cast to the enum. For example, "2" becomes (AnalysisDistance)2.
            this.OptionParameter.AnalysisDistance =
                (VenusCore.Gears.Parameters.AnalysisDistance)options.Elements("AnalysisDistance").FirstOrNothing()
                    .Select(x => this.ToInt(x.Value))
                    .Return(0);

            // The fallback true applies only when the element is absent. Text that is present but
            // unreadable goes through ToBool and becomes false.
            this.OptionParameter.IsOutputTshortWhenTlong =
                options.Elements("IsOutputTshortWhenTlong").FirstOrNothing()
                    .Select(x => this.ToBool(x.Value))
                    .Return(true);

            this.OptionParameter.IsOutputTshortWhenFreq =
                options.Elements("IsOutputTshortWhenFreq").FirstOrNothing()
                    .Select(x => this.ToBool(x.Value))
                    .Return(true);

            this.OptionParameter.IsDoNormalization =
                options.Elements("IsDoNormalization").FirstOrNothing()
                    .Select(x => this.ToBool(x.Value))
                    .Return(false);

            // ToInt turns bad text into 0, so a corrupt value gives 0 rather than the 60000
            // fallback.
            this.OptionParameter.OutputDivRowNum =
                options.Elements("OutputDivRowNum").FirstOrNothing()
                    .Select(x => this.ToInt(x.Value))
                    .Return(60000);

            this.OptionParameter.RegressionRange =
                (RegressionRange)options.Elements("RegressionRange").FirstOrNothing()
                    .Select(x => this.ToInt(x.Value))
                    .Return(0);

            this.OptionParameter.ToneSeekCriterion =
                (ToneSeekCriterion)options.Elements("ToneSeekCriterion").FirstOrNothing()
                    .Select(x => this.ToInt(x.Value))
                    .Return(0);

            // Runs after the option has been parsed, so the startup distance matches the value
            // just loaded.
            this.StartupAnalysisDistance = this.OptionParameter.AnalysisDistance;
        }

        /// <summary>
        /// Accepts both "true"/"false" (any case) and the integer form that Save writes. "1" fails
        /// bool.TryParse, ToInt gives 1, so the result is true. "0" gives false, and "abc" gives
        /// ToInt 0, so it is false as well.
        /// </summary>
        private bool ToBool(String v) {
            // old format.
            bool result = false;
            if (!bool.TryParse(v, out result))
                result = this.ToInt(v) != 0;
            return result;
        }

        /// <summary>
        /// TryParse sets result to 0 on failure, so empty, non-numeric or out-of-range text yields
        /// 0 instead of throwing.
        /// </summary>
        private int ToInt(String v) {
            int result = 0;
            int.TryParse(v, out result);
            return result;
        }

        /// <summary>
        /// ファイルを選択して保存
        /// </summary>
        /// <param name="filePath"></param>
        public void Save(string filePath) {
            // The whole tree is built in memory before the file is opened. Option booleans are
            // written as 1 or 0 and enums as their integer values, which ToBool and ToInt read
            // back. The other booleans are written as "true" or "false" for bool.Parse. A null
            // folder path becomes an empty element and comes back from Load as an empty string.
            XDocument doc = new XDocument(
               new XElement("ApplicationSetting",
               new XElement("GraphSize", this.GraphSize),
               new XElement("PlayAudioCursorFPS", this.PlayAudioCursorFPS),
               new XElement("SelectedMarker", this.SelectedMarker),
               new XElement("IsInProjectWave", this.IsInProjectWave),
               new XElement("IsInProjectCache", this.IsInProjectCache),
               new XElement("ResumeOpenFileFolderPath", this.ResumeOpenFileFolderPath),
               new XElement("ResumeOpenProjectFolderPath", this.ResumeOpenProjectFolderPath),
              new XElement("DialogInfoParameter",
                   new XElement("TimeRateN1", this.DialogInfo.TimeRateN1),
                   new XElement("TimeRateN2", this.DialogInfo.TimeRateN2),
                   new XElement("TimeRateN3", this.DialogInfo.TimeRateN3),
                   new XElement("TimeRateN4", this.DialogInfo.TimeRateN4),
                   new XElement("TimeRateN5", this.DialogInfo.TimeRateN5),
                   new XElement("MarkerTypeNameIn01", this.DialogInfo.MarkerTypeNameIn01),
                   new XElement("MarkerTypeNameIn02", this.DialogInfo.MarkerTypeNameIn02),
                   new XElement("MarkerTypeNameIn03", this.DialogInfo.MarkerTypeNameIn03),
                   new XElement("MarkerTypeNameIn04", this.DialogInfo.MarkerTypeNameIn04),
                   new XElement("MarkerTypeNameIn05", this.DialogInfo.MarkerTypeNameIn05),
                   new XElement("MarkerTypeNameIn06", this.DialogInfo.MarkerTypeNameIn06),
                   new XElement("MarkerTypeNameIn07", this.DialogInfo.MarkerTypeNameIn07),
                   new XElement("MarkerTypeNameIn08", this.DialogInfo.MarkerTypeNameIn08),
                   new XElement("MarkerTypeNameIn09", this.DialogInfo.MarkerTypeNameIn09),
                   new XElement("MarkerTypeNameIn10", this.DialogInfo.MarkerTypeNameIn10),
                   new XElement("ColorBarPattern", this.DialogInfo.ColorBarPattern),
                   new XElement("DispFormatTime", this.DialogInfo.DispFormatTime),
                   new XElement("DispFormatDate", this.DialogInfo.DispFormatDate),
                   new XElement("DispFormatDecimal", this.DialogInfo.DispFormatDecimal)
               ),
                new XElement("InfoTextOutputDialogParameter",
                   new XElement("SelectedCode", this.InfoTextOutputDialog.SelectedCode),
                   new XElement("SelectedType", this.InfoTextOutputDialog.SelectedType)
               ),
                new XElement("InfoWindowParameter",
                   new XElement("VolumeNum", this.InfoWindow.VolumeNum),
                   new XElement("VenusVersion", this.InfoWindow.VenusVersion),
                   new XElement("TemplateCount", this.InfoWindow.TemplateCount),
                   new XElement("TemplateName", this.InfoWindow.TemplateName),
                   new XElement("MarkerTypeSelect", this.InfoWindow.MarkerTypeSelect)
               ),
                new XElement("OptionParameter",
                   new XElement("AnalysisDistance", (int)this.OptionParameter.AnalysisDistance),
                   new XElement("IsOutputTshortWhenTlong", this.OptionParameter.IsOutputTshortWhenTlong ? 1 : 0),
                   new XElement("IsOutputTshortWhenFreq", this.OptionParameter.IsOutputTshortWhenFreq ? 1 : 0),
                   new XElement("IsDoNormalization", this.OptionParameter.IsDoNormalization ? 1 : 0),
                   new XElement("OutputDivRowNum", this.OptionParameter.OutputDivRowNum),
                   new XElement("RegressionRange", (int)this.OptionParameter.RegressionRange),
                   new XElement("ToneSeekCriterion", (int)this.OptionParameter.ToneSeekCriterion)
               )));

            // FileMode.Create replaces an existing file of the same name from the start, so no
            // stale content remains after the new document.
            using (FileStream stream = new FileStream(filePath, FileMode.Create)) {
                doc.Save(stream);
            }
        }
    }
}
