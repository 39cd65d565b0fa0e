/*
 * Runs an action and turns any exception into a warning dialog, with its own message for a missing
 * file, then runs the optional callback.
 */
using System;
using System.Windows.Forms;

namespace VenusCommon
{
	/// <summary>
	/// Actionの拡張メソッド
	/// </summary>
	public static class ExtendAction
	{
		/// <summary>
		/// メッセージボックスエラー表示&引数で指定したActionを実行
		/// </summary>
		/// <param name="action"></param>
		/// <param name="ex_callback"></param>
		public static void ToShowException(this Action action, Action ex_callback = null)
		{
			try { action(); }
			catch(System.IO.FileNotFoundException) {
				// Caught before Exception so that a missing file gets its own message.
				MsgBox.Show("MESSAGE_TEXT_CATCH_FILENOTFOUND_EXCEPTION",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				if(ex_callback != null) { ex_callback(); }
			}
			catch(Exception) {
				MsgBox.Show("MESSAGE_TEXT_CATCH_EXCEPTION",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				if(ex_callback != null) { ex_callback(); }
			}
		}
	}
}
