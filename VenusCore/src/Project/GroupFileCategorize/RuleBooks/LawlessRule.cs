/*
 * Category rule that keeps at most one file. Both overloads return the first of the given files,
 * or an empty sequence when there are none.
 */
using Haskellable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
	public class LawlessRule : ICategorizeWeekRule<string>, ICategorizePairedRule<string>, ICategorizeRule
	{
		public IEnumerable<string> Get(IEnumerable<string> files)
		{
			return files
				.ToMaybe()
				.Where(list => list.Count()>0)
				.Select(list => list.Take(1))
				.Return(Enumerable.Empty<string>())
				;
		}

		public IEnumerable<string> Get(string file, IEnumerable<string> files)
		{
			return files
				.ToMaybe()
				.Where(list => list.Count()>0)
				.Select(list => list.Take(1))
				.Return(Enumerable.Empty<string>())
				;
		}
	}
}
