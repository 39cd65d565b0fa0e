/*
 * Defines one contract in two forms, taking one input or two inputs. Each form computes three
 * things from the same arguments: an axis range, the spacing between auxiliary lines in the output
 * type, and a sequence of axis-value labels.
 */
using System.Collections.Generic;
using VenusCore.Gears.Modules.AxisValues;

namespace VenusCore.Gears.Modules.Tonal.Calculator
{
    /// <summary>
    /// 下記の3つの値を算出する。
    /// 1. 軸レンジ
    /// 2. 軸補助線の間隔
    /// 3. 軸補助ラベル
    /// </summary>
    /// <typeparam name="TIN">入力データ</typeparam>
    /// <typeparam name="TOUT">出力</typeparam>
    public interface IRangeCalculator<TIN, TOUT>
    {
        IAxisRange<TOUT> CalcRange        (TIN arg);
        TOUT             CalcAdditionalLineInterval(TIN arg);
        IEnumerable<IAxisValue> CalcAdditionlLabels(TIN arg);
    }
    /// <summary>
    /// This is the two-input form; its members match the single-input form above one for one.
    /// </summary>
    public interface IRangeCalculator<TIN1,TIN2, TOUT>
    {
        IAxisRange<TOUT> CalcRange(TIN1 arg1,TIN2 arg2);
        TOUT CalcAdditionalLineInterval(TIN1 arg1,TIN2 arg2);
        IEnumerable<IAxisValue> CalcAdditionlLabels(TIN1 arg1,TIN2 arg2);
    }
}
