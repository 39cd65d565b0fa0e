/*
 * Builds a per-channel processing chain: type conversion, IntegralDifferentialFilterAction,
 * ArbitraryFilterAction with high-pass and low-pass cutoffs and attenuations, and then
 * FrequencyWeightProcessAction. Each block is trimmed to its valid size and handed to
 * readedFirstDelegate together with the channel number.
 */
using System;
using System.Linq;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Parameters;

namespace VenusCore.Gears.Calculations
{
	public class LinearCalculator : Calculator<double[]>
	{
		TypeConvertProcessAction func00;
		IntegralDifferentialFilterAction func01;
		ArbitraryFilterAction func02;
		FrequencyWeightProcessAction func03;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="p">解析条件</param>
		/// <param name="buffSize">バッファサイズ</param>
		/// <param name="readedDelegate">データ読み込み後の処理デリゲート</param>
		public LinearCalculator(Parameter p, int buffSize, Action<int, double[]> readedDelegate)
			: base(p, buffSize, readedDelegate)
		{ }

		/// <summary>
		/// 実際の計算アクションを構築する
		/// </summary>
		protected override void BuildAction()
		{
			func00 = new TypeConvertProcessAction(p.Bps, p.ChNum, p.Ch, buffSize);

			func01 = new IntegralDifferentialFilterAction(p.SamplingRate, buffSize, p.Analysis.IntegralDifferential);

			func02 = new ArbitraryFilterAction(p.SamplingRate, buffSize,
				p.Analysis.HPFCutOff, p.Analysis.HPFAttenuation,
				p.Analysis.LPFCutOff, p.Analysis.LPFAttenuation);

			func03 = new FrequencyWeightProcessAction(p.SamplingRate, buffSize, p.Analysis.TimeFrequencyWeighting);

			// Registering actions with AddAction is separate from the Join chain below, which sets
			// the order that data flows through them.
			AddAction(func00);
			AddAction(func01);
			AddAction(func02);
			AddAction(func03);

			funcs = func00.Join(
				func01.Join(
				func02.Join(
				func03.Join(
				new DelegateRollAction(RaiseReadedData))
				)));
		}

		private object RaiseReadedData(object arg)
		{
			var d = (Output<double[]>)arg;

			var values = d.data;
			// Drops the unused tail, so with Length 1024 and size 300 the delegate receives 300
			// values.
			if (d.data.Length != d.size)
			{
				values = d.data.Take(d.size).ToArray();
			}

			// Passes p.Ch so that a delegate shared by several calculators can tell which channel
			// the values belong to.
			readedFirstDelegate(p.Ch, values);
			return null;
		}
	}
}
