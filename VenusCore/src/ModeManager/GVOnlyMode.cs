/*
 * A mode that shows "GV" instead of "AS-70" in its titles, turns off normal analysis, turns on GV
 * analysis, and accepts a file set only when it has at least one GV file and no other files.
 */
namespace VenusCore.Gears.ModeManager
{
    /// <summary>
    /// GVのみモード: 変動解析だけを行い、GV のファイルだけを受け付ける。
    /// </summary>
    public class GVOnlyMode : AS70ModeBase
    {
        public override string GetTitleMain(string strTitleMain, string strProjectName, string strTrial)
        {
            // The name is replaced before the base join, so the joined title carries "GV".
            return base.GetTitleMain(strTitleMain.Replace("AS-70", "GV"), strProjectName, strTrial);
        }

        public override string GetVirsionTitle(string virsionTitle)
        {
            return virsionTitle.Replace("AS-70", "GV");
        }

        public override bool EnableAnalysis { get { return false; } }

        public override bool EnableGvAnalysis { get { return true; } }

        public override bool AvailableWAVs(int notGvFileCount, int gvFileCount)
        {
            // For example, (0, 2) gives true, (1, 2) gives false and (0, 0) gives false.
            return gvFileCount > 0 && notGvFileCount == 0;
        }

        public override bool AvailableSettings(int notGvFileCount, int gvFileCount)
        {
            return gvFileCount > 0 && notGvFileCount == 0;
        }
    }
}
