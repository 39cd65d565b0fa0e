/*
 * Builds the octave cursor context. It reads cached octave analysis data at the time-graph cursor,
 * converts each band level and a Poa value into display dB units, and returns them as a line plus
 * a bar. Progress events from the data object are passed on through this factory. Null is returned
 * when the monitor range is zero, when the cursor's interval is not cached, or when no data comes
 * back.
 */
namespace VenusCore.Gears.ContextMaker.Oct
{
    using System;
    using System.Linq;
    using static Drameza.CalculationModule.IntegralDifferentialFilter;
    using VenusCore.Gears.Calc.Interface;
    using VenusCore.Gears.Calculations;
    using VenusCore.Gears.Calculations.Actions;
    using VenusCore.Gears.Calibrator;
    using VenusCore.Gears.ContextMaker.Main;
    using VenusCore.Gears.ContextMaker.Oct.Interface;
    using VenusCore.Gears.Contexts;
    using VenusCore.Gears.Data;
    using VenusCore.Gears.Parameters;

	public class OctCursorDataFactory : DataFactory<IOctCursorContext>
	{
		public override IOctCursorContext Make(ICalcParameter prm)
		{
			// Each call clears the cancel flag left by a previous run.
			this.isCancel = false;
			var anlPrm = prm.MonitorSelectRange;
			if (anlPrm.IsZero)
			{
				return null;
			}

			var octaveData = new VenusCore.Gears.Data.OctaveData(prm);
			this.cacheData = octaveData;
			this.cacheData.CalcProgress += (s, e) =>
			{       // Calcで発生させたプログレスイベントを、このクラスのイベントでラップ
				this.SetCalcProgress(e.Progress);
			};

			int mbkNo = 0;
			var sRate = prm.SamplingRate;
			var sMark = prm.MonitorSelectRange.Start;
			MbkFilter.GetMbkNo(sRate, sMark, prm.MonitorSelectRange.End, this.cacheData.GetRatio(), out mbkNo);
			var freqInterval = octaveData.PointToRange(prm.TimeGraphCursor.X, 1, mbkNo);
			// Only data already in the cache is used; a missing interval gives null instead of
			// starting a fresh calculation.
			if (!this.cacheData.ExistsCache(freqInterval.Start, freqInterval.Start))
			{
				return null;
			}

			var order = new VenusCore.Gears.Calc.CalcOrder
			{
				Start = freqInterval.Start,
				End = freqInterval.End,
				Files = prm.Files,
				ReadMode = prm.ReadMode,
			};

			var data = octaveData.GetData<FPoint>(mbkNo, order, (x, t, v) => new FPoint { X = t, Y = v });

			// Element 0 is kept apart from the band values, and elements 1..Freq.Length pair with
			// Freq[0..Length-1], which the loop below relies on.
			var bufX = data.Take(octaveData.Freq.Length + 1).ToArray();
			if (bufX.Length == 0)
			{
				return null;
			}

			var src = bufX.Select(x => x.Y).Skip(1).ToArray();
			// Poa is taken from the raw band values before any offset or conversion, so the
			// integral offset has to be added to it separately below.
			var poa = Parameters.Functions.GetPoa(src, prm.PoaLower, prm.PoaUpper);

			for (int i = 0; i < bufX.Length; i++)
			{
				if (i > 0)
				{
					bufX[i].X = octaveData.Freq[i - 1];
				}

				if (prm.IntegralDifferential == IntegralDifferential.Integral1 || prm.IntegralDifferential == IntegralDifferential.Integral2)
				{
					// 20 * log10(1000) adds 60 dB in both integral modes.
					bufX[i].Y = bufX[i].Y + (20 * Math.Log10(1000));
				}

				bufX[i].Y = VenusCore.Gears.Calibrator.Calibrator.ConvertdB(prm.MagType, From.Level, prm.IsdBToFreq, bufX[i].Y);
			}

			var poaBar = new FPoint[2];
			poaBar[0].Y = bufX[0].Y;

			if (prm.IntegralDifferential == IntegralDifferential.Integral1 || prm.IntegralDifferential == IntegralDifferential.Integral2)
			{
				poa += 20 * Math.Log10(1000);
			}

			poaBar[1].Y = VenusCore.Gears.Calibrator.Calibrator.ConvertdB(prm.MagType, From.Level, prm.IsdBToFreq, poa);

			return new FreqOctCursorContext
			{
				Bar = poaBar,
				Line = bufX.Skip(1).ToArray(),
				Freq = octaveData.Freq,
			};
		}

		protected override void SetProgressRatio()
		{
			this.analyzeProgressRatio = 0.0;
			this.calcProgressRatio = 21.751; 
			this.makeImageProgressRatio = 0.0;
		}
	}
}
