/*
 * Builds a level cursor context that holds the calibrated level at the time-graph cursor position.
 * Make returns null when the monitor selection is zero or when the cache has no data at the
 * cursor. Otherwise it creates a LevelData from the parameters and picks mbkNo from the sampling
 * rate, the selection bounds and the data's ratio. It then turns the cursor X into a range, reads
 * that range through a point converter and keeps only the first point.
 */
using System;
using System.Linq;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.Level.Interface;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.ContextMaker.Level
{
    /// <summary>
    /// LevelCursorDataFactoryクラス
    /// </summary>
    public class LevelCursorDataFactory : DataFactory<ILevelCursorContext>
    {
        /// <summary>
        /// ILevelCursorContextを作成する
        /// </summary>
        /// <param name="prm">パラメータ</param>
        /// <returns>計算結果Context</returns>
        public override ILevelCursorContext Make(ICalcParameter prm)
        {
            // Cleared at the start of every call so that a flag left over from an earlier run does
            // not carry into this one.
            isCancel = false;

            SelectRange selectRange = prm.MonitorSelectRange;
            if (selectRange.IsZero) return null;
            cacheData = new LevelData(prm);
            // Forwards each progress report of the new LevelData to SetCalcProgress; the handler
            // is attached to a fresh instance on every call.
            cacheData.CalcProgress += (s, e) =>
            {
                SetCalcProgress(e.Progress);
            };

            int mbkNo = 0;
            // The out value replaces the initial 0 and is used both to build the range and to read
            // the data below.
            MbkFilter.GetMbkNo(prm.SamplingRate, prm.MonitorSelectRange.Start, prm.MonitorSelectRange.End, cacheData.GetRatio(), out mbkNo);

            SelectRange range = ((LevelData)cacheData).PointToRange(prm.TimeGraphCursor.X, 1, mbkNo);
            // Only range.Start is checked against the cache, passed as both bounds of the lookup.
            if (!cacheData.ExistsCache(range.Start, range.Start)) return null;

            CalcOrder order = new CalcOrder()
            {
                Start = range.Start,
                End = range.End,
                ReadMode = prm.ReadMode,
                Files = prm.Files,
            };

            var data = ((LevelData)cacheData).GetData(mbkNo, order, (x, y) =>
            {
                if (prm.IntegralDifferential == Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral1
                   || prm.IntegralDifferential == Drameza.CalculationModule.IntegralDifferentialFilter.IntegralDifferential.Integral2)
                {
                    // 20·log10(1000) = 60, so integrated input gains 60 dB before dB conversion,
                    // the same as scaling the linear amplitude by 1000.
                    y += 20 * Math.Log10(1000); //Velも1000倍する@20120924
                }

                return new TPoint()
                {
                    X = x,
                    Y = Calibrator.Calibrator.ConvertdB(prm.MagType, From.Level, prm.IsdBToTime, y),
                };
            });

            // If GetData yields no points, CursorData gets the default value of its type.
            return new LevelCursorContext()
            {
                CursorData = data.FirstOrDefault(),
            };
        }

        protected override void SetProgressRatio()
        {
            // Only the calculation phase gets a share of the progress (0.89); analysis and image
            // making get none.
            analyzeProgressRatio = 0.0;
            calcProgressRatio = 0.89;
            makeImageProgressRatio = 0.0;
        }
    }
}
