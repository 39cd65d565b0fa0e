/*
 * Builds a level-over-time context for the selected monitor range. It reads the header of the
 * cached level data, picks a decimation level from the range length, and extends the range end to
 * a sample boundary at that level's rate. It then has the cache make the data and maps each point
 * to a calibrated dB value. It returns null if the range is zero, if data can't be made, or if a
 * cancel happens while points are copied.
 */
using System.Collections.Generic;
using System.Linq;

using Drameza.CalculationModule;

using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.ContextMaker.Level.Interface;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;


namespace VenusCore.Gears.ContextMaker.Level
{
    public class LevelTimeDataFactory : DataFactory<ILevelTimeContext>
    {
        public override ILevelTimeContext Make(ICalcParameter prm)
        {
            var mId = prm.MonitorSelectRange;
            if (mId.IsZero) return null;

            cacheData = new LevelData(prm);

            cacheData.AnalyzeProgress += (s, e) =>
            {
                SetAnalyzeProgress(e.Progress);
            };

            cacheData.CalcProgress += (s, e) =>
            {
                SetCalcProgress(e.Progress);
            };


            var calcOrder = new CalcOrder
            {
                Start = prm.MonitorSelectRange.Start,
                End = prm.MonitorSelectRange.End,
                ReadMode = prm.ReadMode,
                Files = prm.Files,
            };

            cacheData.ReadHeader();
            //読み込む区間によって使うcacheDataのレベルが異なる。
            //それに伴ってcalcStart, calcEndも変わるので、
            //cacheDataが変わったら、必ずStart, Endを再計算するように調整する。
            var order0 = Reorder(calcOrder, prm.SamplingRate / ((LevelData)cacheData).GetRatio(), cacheData.GetChacheHead());

            var mbkNo = 0;
            MbkFilter.GetMbkNo(prm.SamplingRate, order0.Start, order0.End, cacheData.GetRatio(), out mbkNo);

            var mbkRatios = MbkFilter.GetMbkRatio(prm.SamplingRate / ((LevelData)cacheData).GetRatio()).ToArray();

            // Recomputed with the chosen level's rate so that End lines up with that level's
            // sample grid.
            calcOrder = Reorder(calcOrder, mbkRatios[mbkNo], cacheData.GetChacheHead());

            if (!cacheData.MakeData(calcOrder)) return null;

            var data = ((LevelData)cacheData).GetData<TPoint>(mbkNo, calcOrder, (x, y) =>
            {
                var p = prm.IntegralDifferential;
                if (p == IntegralDifferentialFilter.IntegralDifferential.Integral1 || p == IntegralDifferentialFilter.IntegralDifferential.Integral2)
                {
                    // Adds 20*log10(1000), which is 60 dB, for the integral modes only.
                    y += 20d * System.Math.Log10(1000);
                }

                return new TPoint
                {
                    X = x,
                    Y = Calibrator.Calibrator.ConvertdB(prm.MagType, From.Level, prm.IsdBToTime, y),
                };
            });

            var tempPoints = new List<TPoint>();
            foreach (var point in data)
            {
                // Checked before each point is copied, so a cancel abandons the partial list.
                if (isCancel) return null;
                tempPoints.Add(point);
            }

            return new LevelContext
            {
                Data = tempPoints.ToArray(),
            };
        }


        /// <summary>
        /// Converts End to a sample index at rate r, then back to ticks for the next index. End
        /// moves to the boundary after the sample that contains it, and Start stays the same.
        /// </summary>
        private CalcOrder Reorder(CalcOrder order, double r, long relativeTicks)
        {
            var endIndex = TicksConverter.TicksToIndex(order.End, r, false, relativeTicks);
            var ticks = TicksConverter.IndexToTicks(endIndex + 1, r, false, relativeTicks);

            return new CalcOrder
            {
                Start = order.Start,
                Files = order.Files,
                ReadMode = order.ReadMode,
                End = ticks,
            };
        }


        protected override void SetProgressRatio()
        {
            analyzeProgressRatio = 0.395;
            calcProgressRatio = 0;
            makeImageProgressRatio = 0;
        }
    }
}
