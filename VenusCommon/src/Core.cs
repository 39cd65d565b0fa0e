/*
 * Holds the application's shared state in one lazily created instance: the current project, an
 * optional parked backup project, the event aggregator and an XML text reader. The constructor
 * builds the first project, routes its text lookups to GetXMLString and loads stored settings.
 * Even when that loading fails, it fills in default marker names. BackUp parks the current project
 * and starts a fresh one; Restore discards the fresh one and brings the parked one back, and only
 * has something to return after BackUp. Culture derives number formatting from the project's
 * decimal-display setting, and SetCurrentThreadCulture applies it to the calling thread.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using VenusCommon.Controllers;
using VenusCore.Gears;
using VenusCore.Gears.Modules.EventAggregator;
using VenusCore.FileReader;
using VenusCore.Gears.Project;
using VenusCore.Gears.Parameters;

namespace VenusCommon {
    public class Core : IDisposable {

        #region === Accessor ===
        /// <summary>
        /// カルチャ情報
        /// </summary>
        public CultureInfo Culture {
            get {
                // The separators below are set on the returned object itself, with no copy made
                // first, so its NumberFormat must be writable.
                CultureInfo culture = ApplicationConfig.Instance.CultureInfo;
                // A DispFormatDecimal of 1 selects a comma for currency, number and percent
                // decimals, and any other value selects a point, so one and a half shows as 1,5 or
                // 1.5.
                bool isDecimalDispFormatP = (Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 1);
                if(isDecimalDispFormatP) {
                    culture.NumberFormat.CurrencyDecimalSeparator = ",";
                    culture.NumberFormat.NumberDecimalSeparator = ",";
                    culture.NumberFormat.PercentDecimalSeparator = ",";
                } else {
                    culture.NumberFormat.CurrencyDecimalSeparator = ".";
                    culture.NumberFormat.NumberDecimalSeparator = ".";
                    culture.NumberFormat.PercentDecimalSeparator = ".";
                }
                // Set on every read, whichever decimal separator was chosen.
                culture.NumberFormat.NegativeInfinitySymbol = "-∞";
                return culture;
            }
        }
        #endregion

        #region === フィールド ===
        /// <summary>
        /// Created on first access to Instance; the constructor is private, so Instance is the only
        /// way to obtain a Core.
        /// </summary>
        private static Core instance;
        /// <summary>
        /// Project parked by BackUp; null until the first BackUp and again after Restore.
        /// </summary>
        private VenusCore.Gears.Project.Project backUp;
        /// <summary>
        /// The live project returned by Project; BackUp and Restore both replace it.
        /// </summary>
        private VenusCore.Gears.Project.Project current;
        private XMLFileRead xml;
        #endregion

        #region === プロパティ ===
        /// <summary>
        /// 現在のプロジェクト
        /// </summary>
        public VenusCore.Gears.Project.Project Project {
            get { return this.current; }
        }

        /// <summary>
        /// イベントアグリゲータ
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }
        #endregion

        /// <summary>
        /// Creation runs the constructor, which loads settings and may throw; instance is assigned
        /// only after it returns, so a failed creation leaves it null and the next access tries
        /// again.
        /// </summary>
        public static Core Instance {
            get {
                if(null == instance) {
                    instance = new Core();
                }
                return instance;
            }
        }

        #region === コンストラクタ ===
        private Core() {
            try {
                // 汎用クラスの初期化
                this.xml = new XMLFileRead();
                this.EventAggregator = new EventAggregator();
                this.current = new VenusCore.Gears.Project.Project();
                // Gives the project the same text lookup as Core, so its resources follow the
                // language flag from VenusSettingData.
                this.current.GetXMLString = GetXMLString;
                // The saved application settings are read at start, as BackUp does for a new project.
                this.current.LoadAppSetting();
            } catch(Exception ex) {
                Extensions.TraceLog(this, ex);
                // The exception is logged and rethrown so Instance fails, but the finally block
                // runs before it leaves.
                throw ex;
            } finally {
                // Runs whether or not loading succeeded, so default marker names are filled in
                // even when stored settings could not be read.
                this.SetDefAppSetting();
            }
        }

        /// <summary>
        /// ユーザー情報が取得出来なかったら基本データをセットする
        /// </summary>
        private void SetDefAppSetting() {
            if(null == this.current) {
                Extensions.TraceLog(this, "this.current is null");
            }
            if(null == this.current.AppSetting) {
                Extensions.TraceLog(this, "this.current.AppSetting is null");
            }
            if(null == this.current.AppSetting.DialogInfo) {
                Extensions.TraceLog(this, "this.current.AppSetting.DialogInfo is null");
            }
            if(null == this.xml) {
                Extensions.TraceLog(this, "this.xml is null");
            }
            // Only the first name is tested; when it is empty, all ten names are overwritten,
            // including any already set. Each uses the defaultMarkerName resource as a format with
            // the slot number in {0}, so slot 10 gets that text with "10" in place of {0}.
            if(string.IsNullOrEmpty(this.current.AppSetting.DialogInfo.MarkerTypeNameIn01)) {
                this.current.AppSetting.DialogInfo.MarkerTypeNameIn01 = string.Format(this.xml.GetXMLString("defaultMarkerName"), "1");
                this.current.AppSetting.DialogInfo.MarkerTypeNameIn02 = string.Format(this.xml.GetXMLString("defaultMarkerName"), "2");
                this.current.AppSetting.DialogInfo.MarkerTypeNameIn03 = string.Format(this.xml.GetXMLString("defaultMarkerName"), "3");
                this.current.AppSetting.DialogInfo.MarkerTypeNameIn04 = string.Format(this.xml.GetXMLString("defaultMarkerName"), "4");
                this.current.AppSetting.DialogInfo.MarkerTypeNameIn05 = string.Format(this.xml.GetXMLString("defaultMarkerName"), "5");
                this.current.AppSetting.DialogInfo.MarkerTypeNameIn06 = string.Format(this.xml.GetXMLString("defaultMarkerName"), "6");
                this.current.AppSetting.DialogInfo.MarkerTypeNameIn07 = string.Format(this.xml.GetXMLString("defaultMarkerName"), "7");
                this.current.AppSetting.DialogInfo.MarkerTypeNameIn08 = string.Format(this.xml.GetXMLString("defaultMarkerName"), "8");
                this.current.AppSetting.DialogInfo.MarkerTypeNameIn09 = string.Format(this.xml.GetXMLString("defaultMarkerName"), "9");
                this.current.AppSetting.DialogInfo.MarkerTypeNameIn10 = string.Format(this.xml.GetXMLString("defaultMarkerName"), "10");
            }
        }
        #endregion

        #region === メソッド ===
        /// <summary>
        /// バックアップを取る
        /// </summary>
        public void BackUp() {
            // Only one backup is kept: an earlier one is disposed before the current project takes
            // its place.
            if(null != this.backUp) { this.backUp.Dispose(); }
            this.backUp = this.current;
            // The fresh project gets the same text lookup and stored settings as the one made in
            // the constructor, but SetDefAppSetting is not run for it.
            this.current = new VenusCore.Gears.Project.Project();
            this.current.GetXMLString = this.GetXMLString;
            this.Project.LoadAppSetting();
        }

        /// <summary>
        /// バックアップから復元する
        /// </summary>
        public void Restore() {
            // Discards the current project and reinstates the parked one; without a prior BackUp,
            // backUp is null, so Project returns null afterwards.
            if(null != this.current) { this.current.Dispose(); }
            this.current = this.backUp;
            this.backUp = null;
        }

        /// <summary>
        /// バックアップを削除する
        /// </summary>
        public void DeleteBackUp() {
            if(null != this.backUp) { this.backUp.Dispose(); }
        }

        /// <summary>
        /// xml参照中に例外が発生した場合プロダクトタイプに合わせて表示するリソースを切り替える
        /// </summary>
        /// <param name="xmlkey"></param>
        /// <returns></returns>
        public string GetXMLString(string xmlkey) {
            // Passes the language flag on every call so the reader picks the resource set for the
            // current language.
            return this.xml.GetXMLString(xmlkey, VenusSettingData.GetInstance().IsJapanease);
        }
        #endregion

        public void SetCurrentThreadCulture() {
            // The formatting culture and the UI culture of the calling thread both get the same
            // object; other threads keep theirs.
            Thread.CurrentThread.CurrentCulture =
                Thread.CurrentThread.CurrentUICulture = this.Culture;
        }
        #region === Interfaceの実装 ===

        public void Dispose() {
            // Disposes only the current project; a project parked by BackUp is left as it is.
            this.Project.Dispose();
        }
        #endregion
    }
}
