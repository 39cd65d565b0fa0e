/*
 * Default behaviour shared by the modes: joining the window title, returning the version title
 * unchanged, adding no 35 ms row and an optional time-weighting conversion. Derived modes override
 * only what differs and must say which analyses and which file mixes they allow.
 */
using System;
using System.Data;
using System.Linq;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.ModeManager
{
    /// <summary>
    /// IAS70Mode の共通部分。モード毎のクラスはこれを継承し、異なる部分だけをオーバーライドする。
    /// </summary>
    public abstract class AS70ModeBase : IAS70Mode
    {
        /// <summary>[時間重み特性] メイン画面用の変換処理（未設定なら変換しない）</summary>
        protected Func<TimeWeighting, TimeWeighting> FilterTimeWeightingMain { get; set; }

        /// <summary>メインタイトル、プロジェクト名、Trial/Viewer 表示を空白区切りでつなぐ。</summary>
        public virtual string GetTitleMain(string strTitleMain, string strProjectName, string strTrial)
        {
            // Null or empty parts are dropped before joining, so ("Title", "", "Trial") gives
            // "Title Trial" with no double space.
            return string.Join(" ", new[] { strTitleMain, strProjectName, strTrial }.Where(s => !string.IsNullOrEmpty(s)));
        }

        public virtual string GetVirsionTitle(string virsionTitle)
        {
            return virsionTitle;
        }

        /// <summary>35ms の行は TA1 モードだけが追加する。</summary>
        public virtual void AddTimeWeighting35ms(DataTable table)
        {
            // The base version leaves the table unchanged.
            return;
        }

        public TimeWeighting FilterTimeWeighting(TimeWeighting timeWeighting)
        {
            // With no conversion set, the value passes through unchanged.
            return FilterTimeWeightingMain == null ? timeWeighting : FilterTimeWeightingMain(timeWeighting);
        }

        public abstract bool EnableAnalysis { get; }
        public abstract bool EnableGvAnalysis { get; }
        public abstract bool AvailableWAVs(int notGvFileCount, int gvFileCount);
        public abstract bool AvailableSettings(int notGvFileCount, int gvFileCount);
    }
}
