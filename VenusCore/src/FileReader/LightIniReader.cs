/*
 * Reads "key=value" lines from a text file on demand and caches the pairs, with keys matched
 * case-insensitively. A cache miss rereads the file from the top and stops as soon as the
 * requested key has been cached. A key that is never found is cached as an empty string, so later
 * lookups do not reread the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.IO;

namespace VenusCore.Gears.FileReader {
	class LightIniReader : IIniReader {
		string filepath;
		Dictionary<string,string> cache;
		public LightIniReader(string filepath) {
			this.filepath = filepath;
			this.cache = new Dictionary<string,string>(StringComparer.OrdinalIgnoreCase);
		}

		public string GetValue(string key) {
			if (cache.ContainsKey(key)) {
				return cache[key];
			}
			using(var fs = new FileStream(this.filepath,FileMode.Open,FileAccess.Read))
			using(var sr = new StreamReader(fs))
			{
				var line = sr.ReadLine();
				while (line != null)
				{
                    (from m in line.ToMaybe()
                     select new { m, kv = m.Split('=') } into arg1
                     where arg1.kv.Length == 2
                     select arg1 into arg2
                     select new { arg2, v = arg2.kv.First() } into arg3
                     select new { arg3, v = arg3.arg2.kv.Skip(1).First() } into arg4
                     where !String.IsNullOrWhiteSpace(key)
                     select new { k = arg4.arg3.v, v = arg4.v }).On(a => cache[a.k] = a.v);

					// The query above stores only lines that split on '=' into exactly two parts,
					// with no trimming, so each pair read so far is cached even when it is not the
					// one requested.
					if (cache.ContainsKey(key)) {
						return cache[key];
					}
					line = sr.ReadLine();
				}
			}
			// Misses are remembered as empty strings, so a missing key and a key with an empty
			// value look the same to callers.
			return cache[key] = String.Empty;
		}
	}
}
