// Stand-in for the Haskellable library: guards (value.ToGuards().When(...).Return(...)), the first
// matching When gives the result, Return gives the fallback.
using System;
using System.Collections.Generic;
using Haskellable.Code.Guards;

namespace Haskellable.Code.Guards
{
    public interface IGuards<T>
    {
        /// <summary>Maps the guarded value before any When.</summary>
        IGuards<U> Where<U>(Func<T, U> f);
        IGuards<T, R> When<R>(T value, R result);
        IGuards<T, R> When<R>(T value, Func<T, R> f);
        IGuards<T, R> When<R>(Func<T, bool> predicate, R result);
        IGuards<T, R> When<R>(Func<T, bool> predicate, Func<T, R> f);
    }

    public interface IGuards<T, R>
    {
        IGuards<T, R> When(T value, R result);
        IGuards<T, R> When(T value, Func<T, R> f);
        IGuards<T, R> When(Func<T, bool> predicate, R result);
        IGuards<T, R> When(Func<T, bool> predicate, Func<T, R> f);
        R Return(R defaultValue);
        /// <summary>The matched result, else f(value); a null f gives default(R).</summary>
        R Return(Func<T, R> f);
    }

    public class Guards<T> : IGuards<T>
    {
        readonly T value;
        public Guards(T value) { this.value = value; }

        public IGuards<U> Where<U>(Func<T, U> f) { return new Guards<U>(f(value)); }
        public IGuards<T, R> When<R>(T match, R result) { return new Guards<T, R>(value).When(match, result); }
        public IGuards<T, R> When<R>(T match, Func<T, R> f) { return new Guards<T, R>(value).When(match, f); }
        public IGuards<T, R> When<R>(Func<T, bool> predicate, R result) { return new Guards<T, R>(value).When(predicate, result); }
        public IGuards<T, R> When<R>(Func<T, bool> predicate, Func<T, R> f) { return new Guards<T, R>(value).When(predicate, f); }
    }

    public class Guards<T, R> : IGuards<T, R>
    {
        readonly T value;
        bool matched;
        R result;
        public Guards(T value) { this.value = value; }

        public IGuards<T, R> When(T match, R r) { return When(v => EqualityComparer<T>.Default.Equals(v, match), _ => r); }
        public IGuards<T, R> When(T match, Func<T, R> f) { return When(v => EqualityComparer<T>.Default.Equals(v, match), f); }
        public IGuards<T, R> When(Func<T, bool> predicate, R r) { return When(predicate, _ => r); }
        public IGuards<T, R> When(Func<T, bool> predicate, Func<T, R> f)
        {
            if (!matched && predicate(value))
            {
                matched = true;
                result = f(value);
            }
            return this;
        }
        public R Return(R defaultValue) { return matched ? result : defaultValue; }
        public R Return(Func<T, R> f) { return matched ? result : f == null ? default(R) : f(value); }
    }
}

public static class GuardsExtension
{
    public static IGuards<T> ToGuards<T>(this T self)
    {
        return new Guards<T>(self);
    }

    public static IGuards<T, R> When<T, R>(this IGuards<T> self, T value, Func<T, R> f)
    {
        return self.When<R>(value, f);
    }

    public static IGuards<T, R> When<T, R>(this IGuards<T, R> self, T value, Func<T, R> f)
    {
        return self.When(value, f);
    }
}
