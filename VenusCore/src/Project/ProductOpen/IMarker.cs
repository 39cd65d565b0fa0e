using MarkerDB.Model;

namespace VenusCore.Gears.Project.ProductOpen
{
    /// <summary>
    /// プロダクトビューのマーカーモデル
    /// </summary>
    public interface IMarker
    {
        /// <summary>
        /// マーカー名
        /// </summary>
        string Name { get; }

        /// <summary>
        /// マーカー開始時間
        /// </summary>
        long StartTime { get; }

        /// <summary>
        /// マーカー終了時間
        /// </summary>
        long EndTime { get; }

        /// <summary>
        /// マーカーコメント
        /// </summary>
        string Comment { get; }

        /// <summary>
        /// マーカーカテゴリ
        /// </summary>
        ICategory Category { get; }
    }

}
