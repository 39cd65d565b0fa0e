/*
 * Carries computed waveform points between calculation steps; Dispose only drops the array
 * reference, so Data is null afterwards and the array can be collected.
 */
using System;
using VenusCore.Gears.ContextMaker.Linear.Interface;
using VenusCore.Gears.Calculations.Actions;

namespace VenusCore.Gears.Contexts
{
    /// <summary>
    /// 波形データコンテキスト
    /// </summary>
    public class LinearContext : ILinearTimeContext, IDisposable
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
