// Stand-in for the Haskellable library: the Either monad (Left = failure, Right = value) and the
// ExceptionalEither that a function call turns into (a thrown exception becomes Left).
using System;
using Haskellable.Code.Monads.Either;
using Haskellable.Code.Monads.ExceptionalEither;

namespace Haskellable.Code.Monads.Either
{
    public interface IEither<L, R>
    {
        bool IsLeft { get; }
        bool IsRight { get; }
        L Left { get; }
        R Right { get; }
    }

    public class Either<L, R> : IEither<L, R>
    {
        public Either(bool isRight, L left, R right) { IsRight = isRight; Left = left; Right = right; }
        public bool IsLeft { get { return !IsRight; } }
        public bool IsRight { get; private set; }
        public L Left { get; private set; }
        public R Right { get; private set; }
    }
}

namespace Haskellable.Code.Monads.ExceptionalEither
{
    public interface IExceptionalEither<T> : IEither<Exception, T>
    {
    }

    public class ExceptionalEither<T> : Either<Exception, T>, IExceptionalEither<T>
    {
        public ExceptionalEither(bool isRight, Exception left, T right) : base(isRight, left, right) { }
    }
}

public static class EitherExtension
{
    public static IEither<L, R> ToLeft<L, R>(this L self)
    {
        return new Either<L, R>(false, self, default(R));
    }

    public static IEither<L, R> ToRight<L, R>(this R self)
    {
        return new Either<L, R>(true, default(L), self);
    }

    public static IEither<L, R> OnLeft<L, R>(this IEither<L, R> self, Action<L> action)
    {
        if (self.IsLeft) action(self.Left);
        return self;
    }

    public static IEither<L, R> OnRight<L, R>(this IEither<L, R> self, Action<R> action)
    {
        if (self.IsRight) action(self.Right);
        return self;
    }

    /// <summary>Maps a Right value; a Left passes through.</summary>
    public static IEither<L, R2> Select<L, R, R2>(this IEither<L, R> self, Func<R, R2> f)
    {
        return self.IsRight ? f(self.Right).ToRight<L, R2>() : self.Left.ToLeft<L, R2>();
    }

    /// <summary>The Right value, or the result of f for a Left (f runs only then).</summary>
    public static R Return<L, R>(this IEither<L, R> self, Func<R> f)
    {
        return self.IsRight ? self.Right : f();
    }

    /// <summary>Runs f now; its result is Right, an exception it throws is Left.</summary>
    public static IExceptionalEither<T> ToExceptional<T>(this Func<T> f)
    {
        try
        {
            return new ExceptionalEither<T>(true, null, f());
        }
        catch (Exception e)
        {
            return new ExceptionalEither<T>(false, e, default(T));
        }
    }
}
