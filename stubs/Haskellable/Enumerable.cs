// Stand-in for the Haskellable library: ForEach over any sequence (also over pairs, as two
// arguments) and Foldl (a left fold from a seed).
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

    public static TAcc Foldl<T, TAcc>(this IEnumerable<T> self, TAcc seed, Func<TAcc, T, TAcc> f)
    {
        var acc = seed;
        foreach (var x in self) acc = f(acc, x);
        return acc;
    }
}
