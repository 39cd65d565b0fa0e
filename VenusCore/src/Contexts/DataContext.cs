namespace VenusCore.Gears.Contexts
{
    /// <summary>
    /// V-SIDにおけるデータを取り扱うデータ コンテキスト クラスの基本機能を提供します。
    /// </summary>
    public abstract class DataContext : BaseVM
    {
        /// <summary>
        /// DataContext クラスの新しいインスタンスを初期化します。
        /// </summary>
        protected DataContext() : base()
        {
        }
    }
}
