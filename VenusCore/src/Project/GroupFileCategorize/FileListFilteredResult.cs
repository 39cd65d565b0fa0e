/*
 * Splits a sequence into a filtered part and a remaining part. New starts with nothing filtered
 * and the whole list remaining, and Merge then swaps in a new filtered part, rebuilding what
 * remains from both earlier parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace VenusCore.Gears.Project.GroupFileCategorize
{
    public class FileListFilteredResult<T> : IListFilteredResult<T>
    {
        public FileListFilteredResult(IEnumerable<T> filtered, IEnumerable<T> remains)
        {
            Filtered = filtered;
            Remains = remains;
        }

        public IEnumerable<T> Filtered { get; set; }
        public IEnumerable<T> Remains { get; set; }
    }

	public class FileListFilteredResult
	{
        public static IListFilteredResult<T> New<T>(IEnumerable<T> list)
        {
            return new FileListFilteredResult<T>(Enumerable.Empty<T>(), list);
        }
	}

    public static class FileListFilteredResultExtention
    {
        /// <summary>各IListFilteredResult間の結合</summary>
        public static IListFilteredResult<T> Merge<T>(this IListFilteredResult<T> @this, IEnumerable<T> filtered)
        {
            // Items equal to any new filtered item are dropped from the old Filtered and Remains
            // together. For example, Filtered {a} and Remains {b, c} merged with {b} gives
            // Filtered {b} and Remains {a, c}.
            var remains =
                from item in @this.Filtered.Concat(@this.Remains)
                where !filtered.Contains(item)
                select item;

            return new FileListFilteredResult<T>(filtered, remains.ToArray());
        }
    }
}
