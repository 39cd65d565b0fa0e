/*
 * An AS70ModeBase variant that shows "AS-70 + GV" in place of "AS-70" in its titles and turns on
 * both analysis flags. It allows WAV linking and settings whatever file counts are passed in. For
 * the main screen's time weighting it installs a handler in the constructor that maps the 35 ms
 * weighting to Fast and passes every other weighting through unchanged.
 */
using System;
using VenusCore.Gears.ModeManager;

using Drameza.CalculationModule;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.ModeManager
{
    #region AS70GVModeクラス
    /// <summary>
    /// AS70GVモードクラス
    /// </summary>
    public class AS70GVMode : AS70ModeBase
    {

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AS70GVMode()
            : base()
        {
            // The handler is assigned in the constructor, so it is in place for any member that
            // reads FilterTimeWeightingMain after construction.
            this.FilterTimeWeightingMain = this.FilterTimeWeightingMain_handle;
        }

        /// <summary>
        ///   [時間重み特性] メイン画面用の変換処理
        /// </summary>
        private TimeWeighting FilterTimeWeightingMain_handle(TimeWeighting arg) {

            //  35msはFastに置き換える
            if (arg == TimeWeighting.Ms35) {
                arg = TimeWeighting.F;
            }
            // Every weighting other than Ms35 is returned as given.
            return arg;
        }
        #endregion コンストラクタ

        /// <summary>
        /// メインの「動作モード」に見せるテキストを取得する
        /// </summary>
        public override string GetTitleMain(string strTitleMain, string strProjectName, string strTrial)
        {
            // The mode name is replaced before the base formatting runs, and every occurrence is
            // replaced; for example, "AS-70 Setup" becomes "AS-70 + GV Setup", while a title
            // without "AS-70" is passed on unchanged.
            return base.GetTitleMain(strTitleMain.Replace("AS-70", "AS-70 + GV"), strProjectName, strTrial);
        }

        /// <summary>
        /// 「モード」例文字列からモード表示用の文字列を生成する
        /// </summary>
        /// <remarks>
        /// 通常、「モード」例文字列 + ・・・・・ に準拠するので、モード文字部分を置換する実装
        /// 異なる場合はオーバーライドする
        /// </remarks>
        public override string GetVirsionTitle(string virsionTitle)
        {
            // Uses the same plain substring replacement as GetTitleMain, so a title without
            // "AS-70" comes back unchanged.
            return virsionTitle.Replace("AS-70", "AS-70 + GV");
        }

        #region EnableAnalysis
        /// <summary>EnableAnalysis取得</summary>
        public override Boolean EnableAnalysis { get { return (Boolean)true; } }

        /// <summary>EnableGvAnalysis取得</summary>
        public override Boolean EnableGvAnalysis { get { return (Boolean)true; } }
        #endregion EnableAnalysis

        #region Available情報
        /// <summary>
        /// 音声データリンク設定许可
        /// 戻り値
        ///   強制許可　true
        /// </summary>
        public override Boolean AvailableWAVs(int notGvFileCount, int gvFileCount)
        {
            // Both file counts are ignored.
            return true;
        }
        /// <summary>
        /// 各種設定許可
        /// 戻り値
        ///   強制許可　true
        /// </summary>
        public override Boolean AvailableSettings(int notGvFileCount, int gvFileCount)
        {
            // Both file counts are ignored here too.
            return true;
        }
        #endregion Available情報

    }
    #endregion AS70GVModeクラス
}
