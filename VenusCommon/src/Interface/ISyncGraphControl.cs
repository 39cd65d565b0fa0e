using System;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace VenusCommon.Interface
{

	/// <summary>
	/// 複数の表示部品同期するインターフェイスを実装する
	/// </summary>
	public interface ISyncGraphControl
	{
		#region === プロパティ ===

		/// <summary>
		/// Identifies one control, so a broadcasting control can tell itself apart from the others.
		/// </summary>
		Guid UniqueID { get; set; }

		ChannelContext ChContext { get; set; }

		/// <summary>
		/// 同期するかどうか
		/// </summary>
		bool IsSync { get; }
		#endregion

		#region === 関数 ===

		/// <summary>
		/// モニタ同期
		/// </summary>
		/// <param name="start"></param>
		/// <param name="end"></param>
		/// <param name="baseTime"></param>
		void SyncMonitorSelectRange(long start, long end, DateTime baseTime);

		/// <summary>
		/// 分析画面の同期
		/// </summary>
		/// <param name="start"></param>
		/// <param name="end"></param>
		/// <param name="baseTime"></param>
		/// <param name="isFirstSync"></param>
		void SyncIntersectionRange(long start, long end, DateTime baseTime, bool isFirstSync);

		/// <summary>
		/// グラフを更新する
		/// </summary>
		void UpdateGraph();
		#endregion
	}
}
