/*
 * Shared helpers: trace lines stamped with local time and the sender's type name, a check that a
 * string can serve as a Windows file name, and reading a property name from a lambda.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;

namespace VenusCore.Gears
{
    /// <summary>
    /// 共通の拡張メソッド（トレースログ、プロパティ名の取得）
    /// </summary>
    public static class Extensions
    {
        /// <summary>呼び出し元の型名を付けてトレースに書く。</summary>
        public static void TraceLog(this object sender, string format, params object[] args)
        {
            // With no arguments the format is written as is, so a plain message containing braces
            // does not make string.Format throw.
            var message = args.Length == 0 ? format : string.Format(format, args);
            // A null sender gives empty brackets instead of a NullReferenceException.
            Trace.WriteLine(string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, sender == null ? "" : sender.GetType().Name, message));
        }

        public static void TraceLog(this object sender, Exception ex)
        {
            // The exception goes in as the single argument, so its full ToString text, with
            // message and stack trace, is written.
            TraceLog(sender, "{0}", ex);
        }

        public static void TraceLog(this Exception ex, object sender)
        {
            TraceLog(sender, "{0}", ex);
        }

        /// <summary>ファイル名に使える文字列か（使えない文字・予約されたデバイス名を含まない）。</summary>
        public static bool IsUseFileName(this string name)
        {
            if (name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || name.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                return false;
            // Only the part before the first dot is checked: "com1.txt" gives "COM1" and is
            // rejected, while "COM0" and "COM10" pass because of the digit and length tests.
            var stem = name.Split('.')[0].Trim().ToUpperInvariant();
            return !(stem == "CON" || stem == "PRN" || stem == "AUX" || stem == "NUL"
                || ((stem.StartsWith("COM") || stem.StartsWith("LPT")) && stem.Length == 4 && char.IsDigit(stem[3]) && stem[3] != '0'));
        }

        /// <summary>() => obj.Prop の形の式からプロパティ名を得る。</summary>
        public static string GetName<T>(Expression<Func<T>> property)
        {
            // A lambda body that is not a member access makes this cast throw
            // InvalidCastException.
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
