// Stand-in for the Haskellable library: the Maybe monad (Just/Nothing) and its extension methods.
// The extension classes sit in the global namespace, as callers use them without a using line.
using System;
using System.Collections.Generic;
using Haskellable.Code.Monads.Maybe;

namespace Haskellable.Code.Monads.Maybe
{
    public interface IMaybe<T>
    {
        bool IsSomething { get; }
        bool IsNothing { get; }
        /// <summary>The value, or default(T) when nothing.</summary>
        T Return();
        /// <summary>The value, or defaultValue when nothing.</summary>
        T Return(T defaultValue);
    }

    public class Just<T> : IMaybe<T>
    {
        readonly T value;
        public Just(T value) { this.value = value; }
        public bool IsSomething { get { return true; } }
        public bool IsNothing { get { return false; } }
        public T Return() { return value; }
        public T Return(T defaultValue) { return value; }
    }

    public class Nothing<T> : IMaybe<T>
    {
        public bool IsSomething { get { return false; } }
        public bool IsNothing { get { return true; } }
        public T Return() { return default(T); }
        public T Return(T defaultValue) { return defaultValue; }
    }
}

public static class MaybeApplicative
{
    /// <summary>Nothing for null, otherwise Just the value.</summary>
    public static IMaybe<T> ToMaybe<T>(this T self)
    {
        return self == null ? (IMaybe<T>)new Nothing<T>() : new Just<T>(self);
    }

    public static IMaybe<T> ToMaybe<T>(this IMaybe<T> self)
    {
        return self;
    }

    /// <summary>Just the value when it is a T, otherwise Nothing.</summary>
    public static IMaybe<T> ToMaybeAs<T>(this object self) where T : class
    {
        return (self as T).ToMaybe();
    }

    public static IMaybe<T> ToMaybeAs<T>(this T self) where T : class
    {
        return self.ToMaybe();
    }

    public static IMaybe<T> FirstOrNothing<T>(this IEnumerable<T> self)
    {
        foreach (var x in self) return new Just<T>(x);
        return new Nothing<T>();
    }

    public static IMaybe<T> FirstOrNothing<T>(this IEnumerable<T> self, Func<T, bool> predicate)
    {
        foreach (var x in self) if (predicate(x)) return new Just<T>(x);
        return new Nothing<T>();
    }

    public static T Return<T>(this IMaybe<T> self, T defaultValue)
    {
        return self.Return(defaultValue);
    }

    /// <summary>The value, or the result of f when nothing (f runs only then).</summary>
    public static T Return<T>(this IMaybe<T> self, Func<T> f)
    {
        return self.IsSomething ? self.Return() : f();
    }

    public static IMaybe<T> Where<T>(this IMaybe<T> self, Func<T, bool> predicate)
    {
        return self.IsSomething && predicate(self.Return()) ? self : new Nothing<T>();
    }

    /// <summary>Runs action on the value when there is one; returns self for chaining.</summary>
    public static IMaybe<T> On<T>(this IMaybe<T> self, Action<T> action)
    {
        if (self.IsSomething) action(self.Return());
        return self;
    }

    /// <summary>Runs action when there is nothing; returns self for chaining.</summary>
    public static IMaybe<T> Or<T>(this IMaybe<T> self, Action action)
    {
        if (self.IsNothing) action();
        return self;
    }

    public static IEnumerable<T> Concat<T>(this IMaybe<T> self, IMaybe<T> other)
    {
        return AsEnumerable(self).Concat(other);
    }

    public static IEnumerable<T> Concat<T>(this IEnumerable<T> self, IMaybe<T> other)
    {
        foreach (var x in self) yield return x;
        foreach (var x in AsEnumerable(other)) yield return x;
    }

    static IEnumerable<T> AsEnumerable<T>(IMaybe<T> m)
    {
        if (m.IsSomething) yield return m.Return();
    }
}

public static class MaybeFunctor
{
    /// <summary>Maps the value; a null result becomes Nothing.</summary>
    public static IMaybe<U> Select<T, U>(this IMaybe<T> self, Func<T, U> f)
    {
        return self.IsSomething ? f(self.Return()).ToMaybe() : new Nothing<U>();
    }

    public static IMaybe<V> SelectMany<T, U, V>(this IMaybe<T> self, Func<T, IMaybe<U>> f, Func<T, U, V> selector)
    {
        if (self.IsNothing) return new Nothing<V>();
        var t = self.Return();
        return f(t).Select(u => selector(t, u));
    }
}
