/*
 * Builds a linear time context from the monitor selection. LinearData reads the header and caches
 * samples for a range whose end is aligned by Reorder. MbkFilter picks an index into its ratio
 * table from a provisional range, and the cached values are calibrated into dB points. Progress
 * events from the cache are forwarded to the factory's progress setters, and isCancel is polled
 * while the points are collected.
 */
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.Linear.Interface;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.FileReader;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.ContextMaker.Linear
{
    public class LinearTimeDataFactory : DataFactory<ILinearTimeContext>
    {
        public override ILinearTimeContext Make(ICalcParameter prm)
        {
            isCancel = false;
            var ssRange = prm.MonitorSelectRange;
            // A zero selection returns null before any cache is created.
            if (ssRange.IsZero) return null;

            cacheData = new LinearData(prm);

            cacheData.AnalyzeProgress += (o, e) => SetAnalyzeProgress(e.Progress);
            cacheData.CalcProgress += (o, e) => SetCalcProgress(e.Progress);

            var ssStartSample = prm.MonitorSelectRange.Start;

            // With Gv enabled, no integral or differential filter, and a start at least one second
            // in (10,000,000 ticks), the read starts one second earlier so the cache holds that
            // lead-in. The matching test below restores the start before points are fetched, so
            // both conditions must stay identical.
            if (prm.GvIsEnabled
                && (prm.IntegralDifferential == IntegralDifferential.None ||
                    prm.IntegralDifferential == null)
                && prm.MonitorSelectRange.Start >= TimeSpan.FromSeconds(1.0).Ticks)
            {
                ssStartSample -= TimeSpan.FromSeconds(1.0).Ticks;
            }
            var ssOrder = new CalcOrder()
            {
                Start = ssStartSample,
                End = prm.MonitorSelectRange.End,
                ReadMode = prm.ReadMode,
                Files = prm.Files,
            };

            // キャッシュデータ作成
            cacheData.ReadHeader();
            var ratio = ((LinearData)cacheData).GetRatio();
            // This provisional order is aligned at the sampling rate divided by the cache ratio
            // and is used only to choose tmpMbk. The real order is then aligned with the ratio
            // MbkFilter returns for that index.
            var tmpOrder = Reorder(ssOrder, (prm.SamplingRate / ratio), cacheData.GetChacheHead());

            var tmpSel = prm.SamplingRate;
            var tmpMbk = 0;
            MbkFilter.GetMbkNo(tmpSel, tmpOrder.Start, tmpOrder.End, 1.0, out tmpMbk);
            var tmpRatio = MbkFilter.GetMbkRatio(tmpSel)
                            .ToArray();

            ssOrder = Reorder(ssOrder, tmpRatio[tmpMbk], cacheData.GetChacheHead());

            if (!cacheData.MakeData(ssOrder)) return null;

            if (prm.GvIsEnabled
                && (prm.IntegralDifferential == IntegralDifferential.None || prm.IntegralDifferential == null)
                && prm.MonitorSelectRange.Start >= TimeSpan.FromSeconds(1.0).Ticks)
            {
                ssOrder.Start += TimeSpan.FromSeconds(1.0).Ticks;
            }

            // Integral1 and Integral2 values are multiplied by 1000 before ConvertdB; every other
            // filter setting passes y unchanged.
            var ssData = ((LinearData)cacheData).GetData<TPoint>(tmpMbk, ssOrder, (x, y) => new TPoint()
            {
                X = x,
                Y = Calibrator.Calibrator.ConvertdB(
                    prm.MagType, From.Wave,
                    prm.IsdBToTime,
                    (prm.IntegralDifferential == IntegralDifferential.Integral1 ||
                     prm.IntegralDifferential == IntegralDifferential.Integral2 ?
                        y * 1000 :
                        y)),
            });

            // リストに取得。最終的にX、Yデータの配列に分解する。
            var s = new List<TPoint>();
            foreach (var item in ssData)
            {
                // Cancellation is checked once per point, so a cancel during collection discards
                // the partial list and returns null.
                if (isCancel) { return null; }
                s.Add(item);
            }

            return new LinearContext()
            {
                Data = s.ToArray(),
            };
        }

        /// <summary>
        /// Keeps Start, Files and ReadMode. End moves to the tick of the index after the one End
        /// maps to at rate r relative to the cache head, so the end sample lies inside the range.
        /// </summary>
        private CalcOrder Reorder(CalcOrder order, double r, long relativeTicks)
        {
            var ssIdx = TicksConverter.TicksToIndex(order.End, r, false, relativeTicks);
            var ssEnd = TicksConverter.IndexToTicks(
                ssIdx + 1,
                r, false, relativeTicks);

            return new CalcOrder()
            {
                Start = order.Start,
                Files = order.Files,
                ReadMode = order.ReadMode,
                End = ssEnd,
            };
        }

        protected override void SetProgressRatio()
        {
            // Only analyze progress carries weight (1.1); calc and image progress are weighted
            // zero.
            analyzeProgressRatio = 1.1;
            calcProgressRatio = 0.0;
            makeImageProgressRatio = 0.0;
        }
    }
}
