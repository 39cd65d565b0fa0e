/*
 * Mode for the TA1 variant of the product. It turns "AS-70" in the main and version titles into
 * "AS-70TA1" and adds a 35 ms time-weighting row to a table, with its label taken from the XML
 * string table. Analysis is enabled and variation analysis is disabled. WAV display and settings
 * both require at least one file without variation analysis and no file with it: counts (2, 0)
 * give true, while (2, 1) and (0, 0) give false.
 */
using System;
using System.Data;

using VenusCore.Gears.Parameters;
using VenusCore.FileReader;

namespace VenusCore.Gears.ModeManager
{
    /// <summary>
    /// TA1 モードクラスです。
    /// </summary>
    public class TA1Mode : AS70ModeBase
    {
        // 文字列テーブル（XMLファイル語句読み込みクラス）
        private XMLFileRead stringTable = new XMLFileRead();

        /// <summary>
        /// モード名です。
        /// </summary>
        private const string MODE_NAME = "TA1";

        #region --- パブリックメソッド ---

        /// <summary>
        /// 再生ウィンドウのメインタイトルを得る。
        /// </summary>
        /// <param name="strTitleMain">再生ウィンドウのメインタイトル。</param>
        /// <param name="strProjectName">プロジェクト名。</param>
        /// <returns>現在のモードを考慮した再生ウィンドウのメインタイトル。</returns>
        public override string GetTitleMain(string strTitleMain, string strProjectName, string strTrial)
        {
            // "AS-70" → "AS-70TA1"
            strTitleMain = strTitleMain.Replace("AS-70", "AS-70" + MODE_NAME);

            // Every "AS-70" in the title is replaced, so "AS-70 Viewer" becomes "AS-70TA1 Viewer";
            // the base class then combines it with the project name and trial text.
            return base.GetTitleMain(strTitleMain, strProjectName, strTrial);
        }

        /// <summary>
        /// バージョンタイトルを得る。
        /// </summary>
        /// <param name="virsionTitle">バージョンタイトル。</param>
        /// <returns>現在のモードを考慮したバージョンタイトル。</returns>
        public override string GetVirsionTitle(string virsionTitle)
        {
            // Uses the same substitution as the main title but returns it directly, without
            // passing through the base class.
            return virsionTitle.Replace("AS-70", "AS-70" + MODE_NAME);
        }

        /// <summary>
        /// TimeWeightingのテーブルにMs35情報を追加します。
        /// </summary>
        /// <param name="table">テーブル。</param>
        public override void AddTimeWeighting35ms(DataTable table)
        {
            // The row holds the enum value and its localized label, in that order, so the table
            // needs two matching columns.
            table.Rows.Add(new object[] { TimeWeighting.Ms35, this.stringTable.GetXMLString("RESOURCE_BASIC_TIME_35MS", true) });
        }

        /// <summary>
        /// 解析の有効・無効を取得する。
        /// </summary>
        public override bool EnableAnalysis
        {
            // Analysis is always available in this mode.
            get { return true; }
        }

        /// <summary>
        /// 変動解析の有効・無効を取得する。
        /// </summary>
        public override bool EnableGvAnalysis
        {
            // Variation analysis is always off in this mode, whatever the file counts.
            get { return false; }
        }

        /// <summary>
        /// WAV表示の有効・無効を取得する。
        /// </summary>
        /// <param name="notGvFileCount">ひとつも変動解析がとられていないファイル数。</param>
        /// <param name="gvFileCount">変動解析がとられたファイル数。</param>
        /// <returns>有効・無効。</returns>
        public override bool AvailableWAVs(int notGvFileCount, int gvFileCount)
        {
            // ひとつも変動解析がとられていないファイルが1つでもあり、かつ
            // 変動解析がとられたファイルがひとつもなければ有効、それ以外は無効
            return (notGvFileCount > 0) && (gvFileCount == 0);
        }

        /// <summary>
        /// 設定の有効・無効を取得する。
        /// </summary>
        /// <param name="notGvFileCount">ひとつも変動解析がとられていないファイル数。</param>
        /// <param name="gvFileCount">変動解析がとられたファイル数。</param>
        /// <returns>有効・無効。</returns>
        public override bool AvailableSettings(int notGvFileCount, int gvFileCount)
        {
            // ひとつも変動解析がとられていないファイルが1つでもあり、かつ
            // 変動解析がとられたファイルがひとつもなければ有効、それ以外は無効
            return (notGvFileCount > 0) && (gvFileCount == 0);
        }

        #endregion
    }
}
