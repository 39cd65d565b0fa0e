namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
    /// <summary>
    /// ルールブックに並べるルールの共通型。弱いルールとペアルールはルールブックが型で振り分ける。
    /// </summary>
    public interface ICategorizeRule
    {
    }
}
