/*
 * Decides what must be rebuilt when calculation parameters change by pairing a parameter history
 * with a validator. Each check looks up the last parameters stored under the same key and mask and
 * asks the validator to compare them with the new ones. Return supplies MakeType.ALL as the
 * fallback result. SetLastParameter must be called after a run so later checks have a baseline.
 */
using System.Linq;
using Haskellable.Code.Monads.Maybe;
using VenusCore.Gears.Calc.Interface;

namespace VenusCore.Gears.Contexts
{
	class DelegateParameterChangedContext : IParameterChangedContext
	{
		//パラメータキャッシュ
		private IParameterHistoryContext context;
		// 同値性を判定する機能
		private IParameterChangedValidator validator;

		public DelegateParameterChangedContext(IParameterHistoryContext context , IParameterChangedValidator validator) {
			this.context = context;
			this.validator = validator;
		}

		public void SetLastParameter(ICalcParameter prm , ReadMask mask)
		{
			context.SetLastParameter(prm , mask);
		}

		public MakeType IsChangeParameterAnalyze(ICalcParameter prm)
		{
			// Select passes the stored parameters first and the new ones second to the validator
			// for the analysis mask; the two methods below follow the same pattern.
			var result = context.GetLastPrm(prm , ReadMask.Analyze)
				.Select(lastPrm => validator.IsChangeParameterAnalyze(lastPrm,prm));

			return result.Return(MakeType.ALL);
		}

		public MakeType IsChangeParameterCalc(ICalcParameter prm)
		{
			var result = context.GetLastPrm(prm , ReadMask.Calc)
				.Select(lastPrm => validator.IsChangeParameterCalc(lastPrm , prm));

			return result.Return(MakeType.ALL);
		}

		public MakeType IsChangeParameterCursor(ICalcParameter prm)
		{
			var result = context.GetLastPrm(prm , ReadMask.Cursor)
				.Select(lastPrm => validator.IsChangeParameterCursor(lastPrm , prm));

			return result.Return(MakeType.ALL);
		}
	}
}
