/*
 * Reads wave data for a monitor display and converts each block to doubles, either pushed through
 * the base class's Drive pipeline by Calc or pulled lazily one sample at a time by GetData.
 * InitData must run before CreateBuff, DeleteBuff, Calc, GetData or Dispose, since each of them
 * uses func00, which InitData builds. Both paths trim each converted block to its valid length.
 */
namespace VenusCore.Gears.Calc
{
	using System.Collections.Generic;
	using System.Linq;
	using VenusCore.Gears.Calc.Interface;
	using VenusCore.Gears.Calculations.Actions;
	using VenusCore.Gears.ContextMaker.ApproachZone;

	/// <summary>
	/// モニタ値を取得するための専用クラス
	/// </summary>
	public class MonitorCalc : Calculation<double[]>
	{
		TypeConvertProcessAction func00;

		public MonitorCalc()
			: base(new DummyCalcApproachZone())
		{
		}

		protected override void InitData()
		{
			// Built from the parameter's Bps, ChNum and Ch and from OneReadLength, so it must be
			// rebuilt if those values change.
			func00 = new TypeConvertProcessAction(parameter.Bps, parameter.ChNum, parameter.Ch, OneReadLength);
		}

		protected override void CreateBuff()
		{
			func00.InitBuff();
		}

		protected override void DeleteBuff()
		{
			func00.DeleteBuff();
		}

		protected override void Calc(IApproachZoneCalcOrder order)
		{
			// Conversion runs first and RaiseReadedData last, so each block that is raised has
			// already been converted and trimmed.
			var rollAct = func00.Join(
				new DelegateRollAction(RaiseReadedData)
			);

			Drive(rollAct, order.Start, order.End, order.Files, order.ReadMode);
		}

		/// <summary>
		/// ソートは行わない
		/// 1サンプルのデータ列をIEnumerableでDoubleで返す
		/// </summary>
		/// <param name="order">計算命令</param>
		/// <returns>1サンプル値</returns>
		public IEnumerable<double> GetData(ICalcOrder order)
		{
			using (var r = new WavReadAction(order.Files, wavReadSize, order.Start, order.End, order.ReadMode))
			{
				foreach (var wavData in r.GetData())
				{
					// Breaking out ends the enumeration early, and the using block still disposes
					// the reader.
					if (isCancel) break;

					Progress = r.Progress;
					var dataObj = func00.Func(wavData);

					// The cast throws if func00 returns anything other than Output<double[]>.
					var d = (Output<double[]>)dataObj;

					//trimする
					var values = d.data;
					// The buffer can be longer than its valid count; with Length 1024 and size
					// 300, only the first 300 values are yielded.
					if (d.data.Length != d.size)
					{
						values = d.data.Take(d.size).ToArray();
					}

					foreach (var val in values) yield return val;
				}
			}
		}

		protected override object RaiseReadedData(object arg)
		{
			var d = (Output<double[]>)arg;

			var values = d.data;
			if (d.data.Length != d.size)
			{
				values = d.data.Take(d.size).ToArray();
			}

			OnReadedData(values);
			// Returns null because nothing is chained after this action.
			return null;
		}

		public override void Dispose()
		{
			func00.Dispose();
		}
	}
}
