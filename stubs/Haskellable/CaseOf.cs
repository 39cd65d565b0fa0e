// Stand-in for the Haskellable library: type case-of (value.ToCaseOf().Match<Type, R>(...).Return(...)).
// A Match applies when the value is of its type; a later applying Match overrides an earlier one,
// so a case for a derived type written after its base type wins.
using System;
using Haskellable.Code;

namespace Haskellable.Code
{
    public interface ICaseOf<T>
    {
        ICaseOf<T, R> Match<TCase, R>(Func<TCase, R> f);
    }

    public interface ICaseOf<T, R>
    {
        ICaseOf<T, R> Match<TCase>(Func<TCase, R> f);
        R Return(R defaultValue);
        R Return(Func<T, R> f);
    }

    public class CaseOf<T> : ICaseOf<T>
    {
        readonly T value;
        public CaseOf(T value) { this.value = value; }
        public ICaseOf<T, R> Match<TCase, R>(Func<TCase, R> f) { return new CaseOf<T, R>(value).Match(f); }
    }

    public class CaseOf<T, R> : ICaseOf<T, R>
    {
        readonly T value;
        bool matched;
        R result;
        public CaseOf(T value) { this.value = value; }

        public ICaseOf<T, R> Match<TCase>(Func<TCase, R> f)
        {
            object o = value;
            if (o is TCase)
            {
                matched = true;
                result = f((TCase)o);
            }
            return this;
        }
        public R Return(R defaultValue) { return matched ? result : defaultValue; }
        public R Return(Func<T, R> f) { return matched ? result : f(value); }
    }
}

public static class CaseOfExtension
{
    public static ICaseOf<T> ToCaseOf<T>(this T self)
    {
        return new CaseOf<T>(self);
    }
}
