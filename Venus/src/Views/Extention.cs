/*
 * Extension helpers that pass a present value to a selector, or return a given default when none
 * exists, for nullable structs and for reference types.
 */
using Venus.Views;
using System;
using Haskellable;
namespace Venus.Views
{
    public static class Extention
    {
        /// <summary>
        /// The default is an ordinary argument, so the caller evaluates it even when a value is
        /// present.
        /// </summary>
        public static Tout MatchWithNullable<T, Tout>(this Nullable<T> @this,
                    Func<T, Tout> select,
                    Tout def) where T : struct
        {
            if (@this.HasValue)
                return select(@this.Value);
            else
                return def;
        }

        public static Tout MatchOld<T, Tout>(this T @this,
                   Func<T, Tout> select,
                   Tout def) where T : class
        {
            return @this != null ? select(@this) : def;
        }
    }
}
