/*
 * Reports overrange when any value in the data is at least the threshold that the injected
 * function returns for 12.6. The function decides how that constant maps onto the data's scale.
 * Empty data is never overrange.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.FileReader
{
    /// <summary>
    /// LDCが指標としている変換値どうしがMaxに近い場合のオーバーレンジを判定するクラスです。
    /// </summary>
    public class LDCJudgeOverRange : IJudgeOverRange
    {
        /// <summary>Leq換算におけるオーバーレンジ値</summary>
        private const double LDC_OVER_RANGE = 12.6;

        private Func<double, double> func;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="func">LDCに入っている変換値を線レベルに変換して返す。</param>
        public LDCJudgeOverRange(Func<double, double> func)
        {
            this.func = func;
        }

        /// <summary>
        /// データがオーバーレンジしているかを判定する。
        /// </summary>
        /// <param name="data">データ。</param>
        /// <returns>オーバーレンジしているか。</returns>
        public bool IsOver(IEnumerable<double> data)
        {
            // The threshold is computed again for each element until one matches; Any stops at the
            // first hit.
            return data.Any(x => x >= this.func(LDC_OVER_RANGE));
        }
    }
}
