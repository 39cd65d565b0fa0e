using MarkerDB;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// IMarkerStore実装オブジェクトファクトリ
    /// </summary>
    /// <typeparam name="TConnection">コネクションオブジェクトの型</typeparam>
    public interface IMarkerStoreFactory<TConnection>
    {
        /// <summary>
        /// IMarkerStore実装オブジェクトを生成
        /// </summary>
        /// <param name="connectionObject">コネクションオブジェクト</param>
        /// <returns>コネクションオブジェクトから生成された新しいオブジェクト</returns>
        IMarkerStore Make(TConnection connectionObject);
    }
}
