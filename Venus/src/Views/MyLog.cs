/*
 * Passes view error messages to TraceLog, called on the MyLog type.
 */
using VenusCore.Gears;

namespace Venus.Views
{
    /// <summary>
    /// 画面処理のエラーログ出力
    /// </summary>
    internal static class MyLog
    {
        public static void Error(string message)
        {
            typeof(MyLog).TraceLog(message);
        }
    }
}
