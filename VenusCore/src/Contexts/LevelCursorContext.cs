/*
 * Holds an optional cursor point. Dispose clears it back to null.
 */
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.Level.Interface;

namespace VenusCore.Gears.Contexts
{
    public class LevelCursorContext : ILevelCursorContext
    {
        /// <summary>
        /// カーソルデータを取得または設定します
        /// </summary>
        public TPoint? CursorData { get; set; }

        public void Dispose()
        {
            CursorData = null;
        }
    }
}
