namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// プロジェクトヘッダー情報
    /// </summary>
    public interface IProjectHeader
    {
        /// <summary>
        /// 製品タイプ情報
        /// </summary>
        string ProductType { get; }
    }
}
