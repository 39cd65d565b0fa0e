namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// プロジェクトヘッダーの情報を生成
    /// </summary>
    /// <typeparam name="TTarget">生成元の型</typeparam>
    public interface IMakeProjectHeader<TTarget>
    {
        /// <summary>
        /// プロジェクトヘッダー情報を生成
        /// </summary>
        /// <param name="target">生成元</param>
        /// <returns>プロジェクトヘッダー情報</returns>
        IProjectHeader Make(TTarget target);
    }
}
