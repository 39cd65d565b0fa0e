/*
 * Holds one time, cursor and calc context together as settable properties for any three context
 * types; the constructor stores the given values without checking them.
 */
using VenusCore.Gears.ContextMaker.Main.Interface;

namespace VenusCore.Gears.ContextMaker.Main
{
    public class DContext<TTimeContext, TCursorContext, TCalcContext> : IContext<TTimeContext, TCursorContext, TCalcContext>
    {
        public DContext(TTimeContext time, TCursorContext cursor, TCalcContext calc)
        {
            TimeContext = time;
            CursorContext = cursor;
            CalcContext = calc;
        }

        public TTimeContext TimeContext { get; set; }
        public TCursorContext CursorContext { get; set; }
        public TCalcContext CalcContext { get; set; }
    }
}
