using System;
using System.Data;
using VenusCore.Gears.Parameters;
using System.Windows;


namespace VenusCore.Gears.ModeManager
{
    /// <summary>
    /// AS-70の動作モード
    /// </summary>
    public enum AS70ModeType
    {
        /// <summary>
        /// 通常モード
        /// </summary>
        Normal,

        /// <summary>
        /// TAモード
        /// </summary>
        TA1,

        /// <summary>
        /// GVのみモード
        /// </summary>
        GVOnly,

        /// <summary>
        /// AS-70及びGVの両方ON
        /// </summary>
        AS70GV
    }

    /// <summary>
    /// 新しいモード（3モード）を追加する毎にIAS70Modeを実装したクラスを
    /// 追加する必要がある。
    /// </summary>
    public interface IAS70Mode
    {
        /// <summary>
        /// 動作タイトルを取得する。
        /// </summary>
        /// <param name="strTitleMain">NV-70 -</param>
        /// <param name="strProjectName">プロジェクトファイル名</param>
        /// <param name="strTrial">(Trial)</param>
        /// <returns>プロジェクト名（Trialも）を含んだタイトル</returns>
        string GetTitleMain(string strTitleMain, string strProjectName, string strTrial);
        /// <summary>
        /// Returns the version title text for this mode.
        /// </summary>
        string GetVirsionTitle(string virsionTitle);
        /// <summary>
        /// Lets the mode change the time weighting table in place.
        /// </summary>
        void AddTimeWeighting35ms(DataTable table);
        /// <summary>
        /// Maps a requested time weighting to the one this mode uses.
        /// </summary>
        TimeWeighting FilterTimeWeighting(TimeWeighting timeWeighting);
        /// <summary>
        /// Mode switches for normal analysis and for GV analysis, checked separately.
        /// </summary>
        Boolean EnableAnalysis { get; }
        Boolean EnableGvAnalysis { get; }
        /// <summary>
        /// WAVファイルが開けるかどうか
        /// </summary>
        /// <param name="notGvFileCount">AS-70用WAVファイル数</param>
        /// <param name="gvFileCount">GV用WAVファイル数</param>
        /// <returns>開けるかどうか</returns>
        bool AvailableWAVs(Int32 notGvFileCount, Int32 gvFileCount);
        /// <summary>
        /// Takes the same two file counts as AvailableWAVs but checks whether the settings are
        /// available.
        /// </summary>
        bool AvailableSettings(int notGvFileCount, int gvFileCount);
    }
}
