/*
 * Builds the cursor value for the linear time graph. It picks a cache level for the monitored
 * range, maps the cursor's X to a sample range at that level, and reads that range from a
 * LinearData cache. Each point becomes a TPoint whose Y is passed through MagType.ConvertdB. Only
 * the first point is kept, and a zero range or an uncached start gives null.
 */
using System;
using System.Linq;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.ContextMaker.Linear.Interface;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;

namespace VenusCore.Gears.ContextMaker.Linear
{
    public class LinearCursorDataFactory : DataFactory<ILinearCursorContext>
    {
        public override ILinearCursorContext Make(ICalcParameter prm)
        {
            #region データの作成
            isCancel = false;

            var monitorSelectRange = prm.MonitorSelectRange;
            if (monitorSelectRange.IsZero) return null;

            var mbk = 0;
            // GetMbkNo writes the chosen level into mbk through the out argument, from the
            // sampling rate and the monitor range; the initial 0 is overwritten.
            MbkFilter.GetMbkNo(prm.SamplingRate, prm.MonitorSelectRange.Start, prm.MonitorSelectRange.End, 1, out mbk);
            cacheData = new LinearData(prm);
            // Forwards the cache's progress to this factory's progress reporting while data is
            // read.
            cacheData.CalcProgress += (s, e) => SetCalcProgress(e.Progress);

            // Maps the cursor's X to a sample range at level mbk, passing 1 as GetMbkNo was given
            // above.
            var selRange = (cacheData as LinearData).PointToRange(prm.TimeGraphCursor.X, 1, mbk);
            // Only the start point is checked, given as both ends; if it is not cached, nothing is
            // read and null is returned.
            if (!cacheData.ExistsCache(selRange.Start, selRange.Start))
                return null;

            var order = new CalcOrder
            {
                Start = selRange.Start,
                End = selRange.End,
                Files = prm.Files,
                ReadMode = prm.ReadMode,
            };

            var data = (cacheData as LinearData).GetData(mbk, order,
                (x, y ) =>
                {
                    {
                        var integral = prm.IntegralDifferential;
                        // The negated pair is true only for Integral1 or Integral2, and then y is
                        // scaled by 1000. This matches the 60 dB offset that LevelCalcDataFactory
                        // applies for the same settings.
                        if (!(integral != Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral1 
                            && integral != Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral2))
                        {
                            y *= 1000.0;
                        }
                    }
                    return new Calculations.Actions.TPoint
                    {
                        X = x,
                        Y = prm.MagType.ConvertdB(From.Wave, prm.IsdBToTime, y)
                    };
                }
                );


            #endregion
            return new LinearCursorContext
            {
                CursorData = data.FirstOrDefault()
            };
        }

        protected override void SetProgressRatio()
        {
            analyzeProgressRatio = 0.0;
            // Weight of the calculation phase in the overall progress; the other two phases are
            // zero.
            calcProgressRatio = 6.328;
            makeImageProgressRatio = 0.0;
        }

    }
}
