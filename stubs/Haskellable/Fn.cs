// Stand-in for the Haskellable library: Fn.New / Act.New give a lambda its Func / Action type, so it
// can be stored in a var or extended (e.g. Fn.New(() => ...).ToExceptional()).
using System;

public static class Fn
{
    public static Func<R> New<R>(Func<R> f) { return f; }
    public static Func<T, R> New<T, R>(Func<T, R> f) { return f; }
    public static Func<T1, T2, R> New<T1, T2, R>(Func<T1, T2, R> f) { return f; }
}

public static class Act
{
    public static Action New(Action a) { return a; }
    public static Action<T> New<T>(Action<T> a) { return a; }
}
