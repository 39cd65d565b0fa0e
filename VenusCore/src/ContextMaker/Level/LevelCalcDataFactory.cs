/*
 * Builds the level-graph context by running CalcLpLeqSingle over the time-graph calculation range
 * and copying its ten result sets into a LevelCalcContext. The offset applied depends on the
 * integral/differential setting. A zero range gives null instead of a context, so callers must
 * handle null.
 */
using System;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.ContextMaker.Level.Interface;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.Contexts;

namespace VenusCore.Gears.ContextMaker.Level
{
    public class LevelCalcDataFactory : DataFactory<ILevelCalcContext>
    {
        public override ILevelCalcContext Make(ICalcParameter prm)
        {
            // Cleared on each call, so a cancel set during an earlier Make does not carry over.
            isCancel = false;

            CalcLpLeqSingle calc;
            var range = prm.TimeGraphCalcRange;
            if (range.IsZero) return null;


            // A new calculator is made for every call, so no results are shared between calls.
            calc = new CalcLpLeqSingle();
            // The results are read from calc's fields after this call returns and are not
            // recalculated.
            calc.Calc(prm, prm.TimeGraphCalcRange.Start, prm.TimeGraphCalcRange.End);
            // Integral1 and Integral2 take the offset branch; every other setting keeps calc's
            // values as they are.
            var integral = prm.IntegralDifferential;
            // Unless the signal is integrated once or twice, the values are returned unchanged.
            if (integral != Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral1 
                && integral != Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral2)
            {
                return new LevelCalcContext
                {
                    leqValues = calc.leqValues, 
                    leValues = calc.leValues,
                    lpValues = calc.lpValues,
                    lmaxValues = calc.lmaxValues,
                    lminValues = calc.lminValues,
                    ln1Values = calc.ln1Values,
                    ln2Values = calc.ln2Values,
                    ln3Values = calc.ln3Values,
                    ln4Values = calc.ln4Values,
                    ln5Values = calc.ln5Values,
                };
            }
            else
            {
                // For a first or second integral, each value gets 20·log10(1000) = 60 dB added,
                // the dB form of the ×1000 scaling used for cursor values.
                return new LevelCalcContext
                {
                    leqValues = calc.leqValues + 20.0 * Math.Log10(1000.0),
                    leValues = calc.leValues + 20.0 * Math.Log10(1000.0),
                    lpValues = calc.lpValues + 20.0 * Math.Log10(1000.0),
                    lmaxValues = calc.lmaxValues + 20.0 * Math.Log10(1000.0),
                    lminValues = calc.lminValues + 20.0 * Math.Log10(1000.0),
                    ln1Values = calc.ln1Values + 20.0 * Math.Log10(1000.0),
                    ln2Values = calc.ln2Values + 20.0 * Math.Log10(1000.0),
                    ln3Values = calc.ln3Values + 20.0 * Math.Log10(1000.0),
                    ln4Values = calc.ln4Values + 20.0 * Math.Log10(1000.0),
                    ln5Values = calc.ln5Values + 20.0 * Math.Log10(1000.0),
                };
            }
        }


        /// <summary>
        /// Only the calculation phase gets a weight; the analysis and image phases are set to zero.
        /// </summary>
        protected override void SetProgressRatio()
        {
            analyzeProgressRatio = 0.0;
            calcProgressRatio = 0.89;
            makeImageProgressRatio = 0.0;
        }
    }


}
