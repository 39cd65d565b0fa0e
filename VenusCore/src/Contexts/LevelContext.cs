/*
 * Carries the computed TPoint array through the level-time context; disposing only drops the array
 * reference so the points can be collected.
 */
using System;
using VenusCore.Gears.ContextMaker.Level.Interface;
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.Contexts
{
    /// <summary>
    /// レベルデータコンテキスト
    /// </summary>
    public class LevelContext : ILevelTimeContext, IDisposable
    {
        /// <summary>
        /// 計算されたデータ
        /// </summary>
        public TPoint[] Data { get; set; }

        /// <summary>
        /// データ引き渡し用コンテキストを削除する
        /// </summary>
        public void Dispose()
        {
            this.Data = null;
        }

    }
}
