/*
 * EnumParse converts text to an enum member and throws on unknown names; NullableParse returns
 * null for null, empty or whitespace text.
 */
using System;

namespace VenusCore.Gears.Parameters {
	/// <summary>
	/// バイナリファイルを処理するために必要
	/// </summary>
	public static class ParseExtends {
		public static T EnumParse<T>(this string val) {
			return (T)Enum.Parse(typeof(T), val);
		}
		public static T? NullableParse<T>(this string val, Func<string, T?> parse) where T : struct {
			if (!string.IsNullOrWhiteSpace(val)) {
				return parse(val);
			} else {
				return null;
			}
		}
	}
}
