/*
 * Holds the read mode, the ordered file entries and a string sorter for opening product files, and
 * extracts the entries' file paths as an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.Project.ProductOpen.SXA1WR;
using Haskellable.Code.Monads.Maybe;

namespace VenusCore.Gears.Project.ProductOpen
{
	public class OpenFileOrder : IOpenFileOrder
	{
		public OpenFileOrder()
		{
			FileSort = new FileSort();
		}

		public ReadMode ReadMode { get; set; }

		public IEnumerable<OrderedFileAndMarkers> FileAndMarkers { get; set; }

		public IStringSort FileSort { get; set; }

		public IEnumerable<string> FilePathList()
		{
			// Entries with an empty FilePath are dropped; when the Maybe built from FileAndMarkers
			// holds no value, the result is default(string[]), which is null.
			var result = from list in FileAndMarkers.ToMaybe()
									 select new { list, file = from f in list where f.FilePath.Count() > 0 select f.FilePath } into a
									 select new { a, arrayfile = a.file.ToArray() } into a
									 select a.arrayfile;

			return result.Return(() => default(string[]));
		}
	}
}
