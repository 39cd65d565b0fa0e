/*
 * Builds monitor points in three steps. It rejects a zero select range, creates MonitorData with
 * its progress events forwarded to this factory, and runs MakeData over the whole span from tick 0
 * to TotalTicks. It then reads only the display range back as TPoints whose Y values pass through
 * Calibrator.ConvertdB. It returns null for a zero range, a failed MakeData or a cancellation.
 */
namespace VenusCore.Gears.ContextMaker.Monitor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calculations.Actions;
    using Calibrator;
    using Contexts;
    using Data;
    using Main;
    using MarkerDB;
    using Monitor.Interface;
    using Calc;
	using Calc.Interface;
	using Calculations;
	using Parameters;

	public class MonitorTimeDataFactory : DataFactory<IMonitorTimeContext>
	{
		public override IMonitorTimeContext Make(ICalcParameter prm)
		{
			isCancel = false;

			var range = prm.MonitorSelectRange;
			if (range.IsZero) return null;

			cacheData = new MonitorData(prm);
			cacheData.AnalyzeProgress += (s, e) => SetAnalyzeProgress(e.Progress);
			cacheData.CalcProgress += (s, e) => SetCalcProgress(e.Progress);

			var order = new CalcOrder
			{
				Start = 0,
				End = prm.TotalTicks,
				Files = prm.Files,
				ReadMode = prm.ReadMode,
			};
			if (!cacheData.MakeData(order)) return null;

			// The same order object is reused, now narrowed to the display range for reading
			// points back.
			order.Start = prm.MonitorDisplayRange.Start;
			order.End = prm.MonitorDisplayRange.End;
			var ms = 0;
			// ms comes from MbkFilter.GetMbkNo for the sampling rate and display range, and it is
			// passed to GetData.
			MbkFilter.GetMbkNo(prm.SamplingRate, order.Start, order.End, 1, out ms);

			var points = ((MonitorData)cacheData).GetData<TPoint>(ms, order, (x, y) => new TPoint { X = x, Y = Calibrator.ConvertdB(prm.MagType, From.Wave, prm.IsdBToTime, y) });

			var ps = new List<TPoint>();
			foreach (var p in points)
			{
				// Cancellation is checked between points, so a cancel discards the points
				// collected so far.
				if (isCancel) return null;
				ps.Add(p);
			}

			return new MonitorContext
			{
				Data = ps.ToArray(),
			};
		}

		protected override void SetProgressRatio()
		{
			// Only the analysis stage drives progress; the calc and image stages are weighted
			// zero.
			analyzeProgressRatio = 1.1;
			calcProgressRatio = 0.0;
			makeImageProgressRatio = 0.0;
		}
	}
}
