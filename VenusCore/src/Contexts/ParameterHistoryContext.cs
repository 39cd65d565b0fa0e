/*
 * Keeps the last calculation parameters for each channel, hash name and read mask in a dictionary
 * so later calls can compare new parameters against them. Storing replaces any earlier entry for
 * the same key, and lookups wrap the result in a Maybe. Entries can be removed one at a time or
 * all at once.
 */
using System;
using System.Collections.Generic;
using Haskellable.Code.Monads.Maybe;
using VenusCore.Gears.Calc.Interface;

namespace VenusCore.Gears.Contexts
{
	using ITuple = Tuple< int, string, ReadMask >;

	/// <summary>
	/// 前回呼び出し分と今回呼び出し分の同値性を保持する機能を提供するクラス。
	/// </summary>
	class ParameterHistoryContext : IParameterHistoryContext
	{
		/// <summary>
		/// Tuple keys compare by value, so different parameter objects with the same Ch and
		/// HashName share one entry per mask.
		/// </summary>
		IDictionary<ITuple, ICalcParameter> prmHistory = new Dictionary<ITuple, ICalcParameter>();

		/// <summary>
		/// 前回呼び出し分のパラメータを取り出す
		/// </summary>
		public IMaybe<ICalcParameter> GetLastPrm(ICalcParameter prm , ReadMask mask) {
			var key = Tuple.Create(prm.Ch, prm.HashName , mask);
			if (prmHistory.ContainsKey(key)) {
				return prmHistory[key].ToMaybe();
			}
			// A missing key gives a Maybe built from null instead of throwing.
			return ((ICalcParameter)null).ToMaybe();
		}

		public void SetLastParameter(ICalcParameter prm , ReadMask mask) {
			var key = Tuple.Create(prm.Ch, prm.HashName , mask);
			prmHistory[key] = prm;
		}

		public void RemoveLastParameter(ICalcParameter prm , ReadMask mask) {
			var key = Tuple.Create(prm.Ch, prm.HashName , mask);
			if (prmHistory.ContainsKey(key)) {
				prmHistory.Remove(key);
			}
		}

		public void Clear() {
			this.prmHistory.Clear();
		}

	}
}
