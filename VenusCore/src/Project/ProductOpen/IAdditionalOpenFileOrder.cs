namespace VenusCore.Gears.Project.ProductOpen
{
    /// <summary>
    /// 追加収録のファイルを開く指示。プロジェクトを置き換えず、チャンネルを追加する。
    /// </summary>
    public interface IAdditionalOpenFileOrder : IOpenFileOrder
    {
    }
}
