// Stand-in for the Haskellable library: ForEach over any sequence (also over pairs, as two arguments).
using System;
using System.Collections.Generic;

public static class EnumerableExtension
{
    public static void ForEach<T>(this IEnumerable<T> self, Action<T> action)
    {
        foreach (var x in self) action(x);
    }

    public static void ForEach<T1, T2>(this IEnumerable<Tuple<T1, T2>> self, Action<T1, T2> action)
    {
        foreach (var x in self) action(x.Item1, x.Item2);
    }
}
