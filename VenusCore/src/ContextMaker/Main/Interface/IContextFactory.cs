/*
 * A generic contract that turns an ICalcParameter into a bundle of three result views: time axis,
 * cursor and calculated values. Make builds that bundle and Cancel is a separate entry point.
 * IProgress reports progress as a double.
 */
using System;
using VenusCore.Gears.Calc.Interface;

namespace VenusCore.Gears.ContextMaker.Main.Interface
{
    /// <summary>
    /// Contextを生成するファクトリです。
    /// </summary>
    /// <typeparam name="TTimeContext">解析結果（時間軸）を表現します。</typeparam>
    /// <typeparam name="TCursorContext">解析結果（カーソル）を表現します。</typeparam>
    /// <typeparam name="TCalcContext">検討値を表現します。</typeparam>
    public interface IContextFactory<TTimeContext, TCursorContext, TCalcContext>
    {
        IContext<TTimeContext, TCursorContext, TCalcContext> Make(ICalcParameter prm);
        void Cancel();
    }

    public interface IContext<TTimeContext, TCursorContext, TCalcContext>
    {
        TTimeContext TimeContext { get; }
        TCursorContext CursorContext { get; }
        TCalcContext CalcContext { get; }

    }

    public interface IProgress
    {
        double Progress { get; }
    }
}
