/*
 * Shows message boxes whose caption and text are looked up by key in the XML resources, falling
 * back to the key itself when no text is found.
 */
using System;
using VenusCore.FileReader;
using System.Windows.Forms;

namespace VenusCommon
{
	/// <summary>
	/// MessageBoxの拡張メソッド
	/// </summary>
	public static class MsgBox
	{
		/// <summary>
		/// One reader shared by both methods, created when the class is first used.
		/// </summary>
		private static XMLFileRead xml = new XMLFileRead();

		/// <summary>
		/// テキストキーで引数で指定されたメッセージを表示する
		/// </summary>
		/// <param name="textKey"></param>
		/// <param name="buttons"></param>
		/// <param name="icon"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static DialogResult Show(
			string textKey,
			MessageBoxButtons buttons = MessageBoxButtons.OK,
			MessageBoxIcon icon = MessageBoxIcon.Information,
			string message = "")
		{
			var caption = xml.GetXMLString("MESSAGE_TITLE_COMMON");
			var text = xml.GetXMLString(textKey);
			if(string.IsNullOrWhiteSpace(text)) { text = textKey; }
			// An extra message goes on its own line below the looked-up text.
			if(!string.IsNullOrWhiteSpace(message)) { text = String.Format("{0}{1}{2}", text, Environment.NewLine, message); }
			return MessageBox.Show(text, caption, buttons, icon);
		}

		/// <summary>
		/// テキストキーで引数で指定されたメッセージを表示する
		/// string型が存在したらフォーマットをかける
		/// </summary>
		/// <param name="textKey"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public static DialogResult ShowFormat(
			string textKey,
			params object[] args)
		{
			string format = xml.GetXMLString(textKey);
			string msg;
			if(string.IsNullOrWhiteSpace(format)) {
				msg = textKey;
			} else {
				// The formatted text is passed to Show as a key; when no resource has that text as
				// its key, Show displays the text itself.
				msg = string.Format(format, args);
			}
			return MsgBox.Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
