/*
 * Three internal contracts track analysis parameters between runs. The validator compares two
 * parameter sets and, for each of the analyze, calc and cursor stages, returns a MakeType. The
 * changed-context asks the same three questions from a single set and records sets through
 * SetLastParameter with a ReadMask. The history stores, removes and looks up sets by ReadMask, and
 * returns its lookups as an IMaybe.
 */
using Haskellable.Code.Monads.Maybe;
using VenusCore.Gears.Calc.Interface;

namespace VenusCore.Gears.Contexts
{
    interface IParameterChangedContext
    {
        MakeType IsChangeParameterAnalyze(ICalcParameter prm);
        MakeType IsChangeParameterCalc(ICalcParameter prm);
        MakeType IsChangeParameterCursor(ICalcParameter prm);
        void SetLastParameter(ICalcParameter prm, ReadMask mask);
    }

    interface IParameterChangedValidator
    {
        MakeType IsChangeParameterAnalyze(ICalcParameter x, ICalcParameter y);
        MakeType IsChangeParameterCalc(ICalcParameter x, ICalcParameter y);
        MakeType IsChangeParameterCursor(ICalcParameter x, ICalcParameter y);
    }

    interface IParameterHistoryContext
    {
        /// <returns>prmが履歴にある場合はNothing、違う場合はJust、該当の履歴がなければNothing</returns>
        IMaybe<ICalcParameter> GetLastPrm(ICalcParameter prm, ReadMask mask);

        void SetLastParameter(ICalcParameter prm, ReadMask mask);

        void RemoveLastParameter(ICalcParameter prm, ReadMask mask);

        /// <summary>
        /// 全ての履歴を削除します。
        /// </summary>
        void Clear();
    }
}
