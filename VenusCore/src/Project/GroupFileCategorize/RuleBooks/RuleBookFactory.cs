/*
 * Builds rule books that group file paths, each pairing categorize rules with a function that
 * creates the group and one that orders files. Filter runs the weak rules first, then uses the
 * first remaining file as the key for the paired rules, and merges the survivors back into the
 * starting seed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VenusCore.Gears.Project.GroupFileCategorize.RuleBooks
{
	public class RuleBookFactory
	{
		public ICategorizeRuleBook<string, IGroupFileInfo> LawlessBook()
		{
			var rules = new[]{
				new LawlessRule()
			};

			// There is no reordering here: the identity function keeps the input order, and the
			// group is created directly from the files.
			return new CategorizeRuleBook<string, IGroupFileInfo>(rules, GroupFileInfo.New, x => x);
		}

		public ICategorizeRuleBook<string, IGroupFileInfo> OtherFileJoinRuleBook()
		{
			var rules = new[]{
				new OtherFileNameRule()
			};

			return new CategorizeRuleBook<string, IGroupFileInfo>(rules, files =>
			{
				// The group title is the first file's name without its extension, e.g.
				// "C:\d\scan01.csv" gives "scan01".
				var title = Path.GetFileNameWithoutExtension(files.First());
				return GroupFileInfo.New(files, title);
			}, sortFiles => sortFiles.OrderBy(x => x));
		}

		public ICategorizeRuleBook<string, IGroupFileInfo> DA21FileJoinRuleBook()
		{
			var rules = new ICategorizeRule[]{
				new ProductTypeJoinRule("DA-21"),
				new DA21FileNameRule(),
				new DA21FileSameDateRule(),
				new DA21FileNoSequenceRule()
			};

			return new CategorizeRuleBook<string, IGroupFileInfo>(rules, files =>
			{
				var title = Path.GetFileNameWithoutExtension(files.First());
				return GroupFileInfo.New(files, title);
			}, sortFiles => sortFiles.OrderBy(x => x));
		}

		public ICategorizeRuleBook<string, IGroupFileInfo> SX_A1WRFileJoinRuleBook()
		{
			// This uses the same name, date and sequence rules as the DA-21 book; only the product
			// type passed to the join rule differs.
			var rules = new ICategorizeRule[]{
				new ProductTypeJoinRule("SX-A1WR"),
				new DA21FileNameRule(),
				new DA21FileSameDateRule(),
				new DA21FileNoSequenceRule()
			};

			return new CategorizeRuleBook<string, IGroupFileInfo>(rules, files =>
			{
				var title = Path.GetFileNameWithoutExtension(files.First());
				return GroupFileInfo.New(files, title);
			}, sortFiles => sortFiles.OrderBy(x => x));
		}
	}

	public class CategorizeRuleBook<T, Tout> : ICategorizeRuleBook<T, Tout>
	{
		private IEnumerable<ICategorizeRule> rules;

		public CategorizeRuleBook(IEnumerable<ICategorizeRule> rules, Func<IEnumerable<T>, Tout> createFunc, Func<IEnumerable<T>, IEnumerable<T>> sortFunc)
		{
			this.rules = rules;
			this.Create = createFunc;
			this.Sort = sortFunc;
		}

		public IListFilteredResult<T> Filter(IEnumerable<T> files)
		{
			var seed = FileListFilteredResult.New(files);
			// Each weak rule narrows the previous result's remains, and WeekFilter sorts after
			// every step, so the order of the rules matters.
			var weekResult = rules.OfType<ICategorizeWeekRule<T>>().Aggregate(seed, WeekFilter);

			// The first weak-stage survivor becomes the key that every paired rule compares
			// against; paired results are not sorted again.
			var r = from pair in weekResult.Remains.FirstOrNothing()
							select new { pair, rules = rules.OfType<ICategorizePairedRule<T>>() } into a
							select new { a, res = FileListFilteredResult.New(weekResult.Remains) } into a
							select new { a, result = a.a.rules.Aggregate(a.res, (acc, rule) => this.StrongFillter(acc, rule, a.a.pair)) } into a
							select new { a, mixedResult = seed.Merge(a.result.Remains) } into a
							select a.mixedResult;

			// When no file survives the weak rules, the seed is returned unchanged.
			return r.Return(() => seed);
		}

		private IListFilteredResult<T> StrongFillter(IListFilteredResult<T> acc, ICategorizePairedRule<T> rule, T pair)
		{
			var resultFiles = rule.Get(pair, acc.Remains).ToArray();
			return FileListFilteredResult.New(resultFiles);
		}

		private IListFilteredResult<T> WeekFilter(IListFilteredResult<T> acc, ICategorizeWeekRule<T> rule)
		{
			var resultFiles = rule.Get(acc.Remains).ToArray();
			return FileListFilteredResult.New(Sort(resultFiles));
		}

		public Func<IEnumerable<T>, Tout> Create { get; set; }

		public Func<IEnumerable<T>, IEnumerable<T>> Sort { get; set; }
	}
}
