using System;
using VenusCore.Gears.Parameters;

namespace VenusCommon.Interface
{
	/// <summary>
	/// Adds the time-graph operations, each zoom and calculation step split into pre, cancel and
	/// commit so every synced graph can take part.
	/// </summary>
	public interface ISyncTimeGraphControl : ISyncGraphControl
	{

		#region === 関数 ===

		/// <summary>
		/// 計測 グラフ カーソル
		/// </summary>
		/// <param name="xValue"></param>
		/// <param name="yValue"></param>
		/// <param name="baseTime"></param>
		void SyncTimeGraphCursor(long xValue, double yValue, DateTime baseTime);

		/// <summary>
		/// 計測 グラフ カーソル GVのカーソル位置
		/// </summary>
		/// <param name="xValue"></param>
		/// <param name="yValue"></param>
		/// <param name="baseTime"></param>
		void SyncTimeGraphCursorGv(long xValue, double yValue, DateTime baseTime);


		/// <summary>
		/// 計算処理の前処理の同期
		/// </summary>
		void SyncProcCalcPre();

		/// <summary>
		/// 計算処理のキャンセルの同期
		/// </summary>
		void SyncProcCalcCancel();

		/// <summary>
		/// 計算処理の同期
		/// </summary>
		void SyncProcCalc();


		/// <summary>
		/// ズームの前処理の同期
		/// </summary>
		/// <param name="sync"></param>
		void SyncProcZoomPre(bool sync = false);

		/// <summary>
		/// ズームのキャンセルの同期
		/// </summary>
		/// <param name="sync"></param>
		void SyncProcZoomCancel(bool sync = false);

		/// <summary>
		/// ズームの同期
		/// </summary>
		void SyncProcZoom();


		/// <summary>
		/// ズーム取り消しの前処理の同期
		/// </summary>
		/// <param name="sync"></param>
		void SyncProcZoomUndoPre(bool sync = false);

		/// <summary>
		/// ズーム取り消しのキャンセルの同期
		/// </summary>
		/// <param name="sync"></param>
		void SyncProcZoomUndoCancel(bool sync = false);

		/// <summary>
		/// ズーム取り消しの同期
		/// </summary>
		void SyncProcZoomUndo();

		/// <summary>
		/// ユーザーマーカーの更新.
		/// </summary>
		/// <param name="marker"></param>
		/// <param name="isLeftSide"></param>
		/// <param name="basetime"></param>
		void SyncUserMarker(Marker marker, bool isLeftSide, DateTime basetime);

		/// <summary>
		/// 選択範囲の同期.
		/// </summary>
		/// <param name="startTicks"></param>
		/// <param name="endTicks"></param>
		/// <param name="baseTime"></param>
		void SyncSelectionRange(long startTicks, long endTicks, DateTime baseTime);
		#endregion
	}
}
