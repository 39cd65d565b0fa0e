/*
 * Builds octave time-series data for a selected monitor range. It computes band levels over time
 * and splits the flat point stream into an overall series, a POA series and one series per band.
 * Make wires an OctaveData source to this factory's progress setters and extends the range end so
 * it covers whole steps. It then runs the calculation and reshapes the points into an OctContext.
 * GetSelectTimes only asks for the time points of the selection, and UpdatePoa reruns Make to
 * refresh the POA series of existing band data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.Calc;
using VenusCore.Gears.Calc.Interface;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Calculations;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.ContextMaker.Main;
using VenusCore.Gears.ContextMaker.Oct.Interface;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Data;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using static Drameza.CalculationModule.IntegralDifferentialFilter; 


namespace VenusCore.Gears.ContextMaker.Oct
{
	/// <summary>
	/// オクターブの時間データを作成するクラス。
	/// </summary>
	public class OctTimeDataFactory : DataFactory<IOctTimeContext>
	{
		public override IOctTimeContext Make(ICalcParameter prm) {
			// Cleared first so an earlier Cancel does not stop this run; a Cancel during the loop
			// below makes Make return null.
			isCancel = false;
			cacheData = new OctaveData( prm );
			cacheData.AnalyzeProgress += ( s , e ) => SetAnalyzeProgress(e.Progress);
			cacheData.CalcProgress += ( s, e ) => SetCalcProgress(e.Progress);
			var order = new CalcOrder() { Start = prm.MonitorSelectRange.Start, End = prm.MonitorSelectRange.End, ReadMode = prm.ReadMode, Files = prm.Files };

			//データ計算

			cacheData.ReadHeader();
			var data = (OctaveData)cacheData;
			// The first realignment uses the decimated rate to find how many filter stages the
			// range needs (maxCalcCount). The second realigns End using the GetMbkRatio entry at
			// that stage.
			var timeReorder = Reorder(order, prm.SamplingRate / data.GetRatio(), cacheData.GetChacheHead());
			int maxCalcCount = 0;
			MbkFilter.GetMbkNo( prm.SamplingRate, timeReorder.Start, timeReorder.End, cacheData.GetRatio(), out maxCalcCount );
			var cutOffs = MbkFilter.GetMbkRatio( prm.SamplingRate / data.GetRatio() ).ToArray();
			var order2 = Reorder(order, cutOffs[maxCalcCount], cacheData.GetChacheHead());
			// A failed calculation yields null, which UpdatePoa checks for.
			if ( !cacheData.MakeData(order2) ) { return null; }

			var points = data.GetData(maxCalcCount, order2, (x, y, z) => new TPoint3D() { X = x, Y = y, Z = z });
			var bandPoints = data.Freq.Select( x => new List<TPoint>() ).ToArray();

			var overall = new List<TPoint>();
			var poa = new List<TPoint>();
			var poaBuff = new double[data.Freq.Length];
			long count = 0;
			// Points arrive in groups of Freq.Length + 1: the first is the overall level, and the
			// rest are bands in Freq order. With 3 bands, c is 4, so counts 0, 4 and 8 are overall
			// and counts 1 to 3 fill bands 0 to 2.
			var c = data.Freq.Length+1;
			foreach(var point in points) {
				if (isCancel) return null;
				var i = count % c;
				if ( i == 0 ) {
					//オーバーオールの値計算
					var z = point.Z;
					// For single or double integration, 20·log10(1000) = 60 dB is added before dB
					// conversion; the band and POA values get the same offset.
					if ( prm.IntegralDifferential == IntegralDifferential.Integral1
					  || prm.IntegralDifferential == IntegralDifferential.Integral2 )
						z += 20 * Math.Log10( 1000 );

					overall.Add( new TPoint() { X = point.X, Y = Calibrator.Calibrator.ConvertdB( prm.MagType , From.Level , prm.IsdBToFreq , z ) } );
				} else {
					//バンド数値の保存
					var z = point.Z;
					if ( prm.IntegralDifferential == IntegralDifferential.Integral1
					  || prm.IntegralDifferential == IntegralDifferential.Integral2 )
						z += 20 * Math.Log10( 1000 );

					bandPoints[i - 1].Add( new TPoint() { X = point.X, Y = Calibrator.Calibrator.ConvertdB( prm.MagType , From.Level , prm.IsdBToFreq , z ) } );

					// The POA buffer holds the raw level, because the offset and conversion are
					// applied to the POA result instead.
					poaBuff[i - 1] = point.Z;
				}
				count++;
				// After the last band of a group the count is a multiple of c. POA is then
				// computed once from that group's bands and takes the X of the last band point.
				if ( count % c == 0 ) {
					//POA計算
					var p = Functions.GetPoa( poaBuff, prm.PoaLower, prm.PoaUpper );
					if ( prm.IntegralDifferential == IntegralDifferential.Integral1
					  || prm.IntegralDifferential == IntegralDifferential.Integral2 )
						p += 20 * Math.Log10( 1000 );

					p = Calibrator.Calibrator.ConvertdB( prm.MagType , From.Level , prm.IsdBToFreq , p );
					poa.Add( new TPoint() { X = point.X, Y = p } );
				}
			}

			// Order is overall at index 0, POA at index 1, then one array per band; UpdatePoa
			// relies on index 1.
			var context = new OctContext() {
				BandData = new[] { overall.ToArray(), poa.ToArray() }.Concat( bandPoints.Select( x => x.ToArray() ) ).ToArray(),
				Freq = data.Freq
			};

			return context;
		}

		/// <summary>
		/// Moves End to the tick of the index after the one holding End at rate r, relative to
		/// relativeTicks. Start, files and read mode are kept.
		/// </summary>
		private CalcOrder Reorder(CalcOrder order, double r , long relativeTicks) {
			var i = TicksConverter.TicksToIndex(order.End, r , false, relativeTicks);
			var oe = TicksConverter.IndexToTicks(i + 1, r, false , relativeTicks);
			return new CalcOrder() { Start = order.Start, Files = order.Files, ReadMode = order.ReadMode, End = oe };
		}

        /// <summary>
        /// スペクトログラムオクターブでの選択範囲のTicksが表示できるかを判定する(外部から計算用のTicksを切り出すときに使用)
        /// </summary>
        /// <param name="prm">現在の計算用のパラメータ</param>
		public IEnumerable<long> GetSelectTimes(ICalcParameter prm) {
			// A new OctaveData is used without reading a header or calculating, and the range is
			// not realigned as in Make.
			var data = new OctaveData(prm);
			var order = new CalcOrder() { Start = prm.MonitorSelectRange.Start, End = prm.MonitorSelectRange.End, ReadMode = prm.ReadMode, Files = prm.Files };
			int calcCount = 0;
			MbkFilter.GetMbkNo( prm.SamplingRate, order.Start, order.End, data.GetRatio(), out calcCount );
			var result= data.GetTimes( calcCount, order );
			return result;
		}

		/// <summary>
		/// POA値を設定する。
		/// </summary>
		public void UpdatePoa(ICalcParameter prm , TPoint[][] bandData) {
			if ( bandData == null ) return;
			//オクターブの計算とPOAの計算は重い。
			var context = Make( prm );
			if ( context == null ) return;
			bandData[1] = context.BandData[1];
		}

		protected override void SetProgressRatio() {
			// Only analysis has weight, so Progress equals analysis progress; the value matters
			// only relative to the zero weights.
			analyzeProgressRatio =4.251;
			calcProgressRatio = 0.0;
			makeImageProgressRatio = 0.0;
		}
	}
}
