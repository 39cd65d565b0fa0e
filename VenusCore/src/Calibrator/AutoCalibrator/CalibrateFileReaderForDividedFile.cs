/*
 * Finds the calibration .inf file for a divided data file, meaning one whose name ends in an
 * underscore, an optional ST and four digits before the extension.
 */
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Haskellable.Code.Monads.Maybe;

namespace VenusCore.Gears.Calibrator.AutoCalibrator
{
	public class CalibrateFileReaderForDividedFile : CalibrateFileReader
	{
		public CalibrateFileReaderForDividedFile(ICalibrateValueValidater validater)
			: base(validater)
		{
			this.validater = validater;
		}

		/// <summary>
		/// Strips the numbered suffix and looks for a .inf file in the same folder. For
		/// C:\d\run_ST0012.dat, group 1 is run, so it checks C:\d\run.inf. When the name does not
		/// match or that file is absent, inffile stays empty and the method returns false.
		/// </summary>
		protected override bool IsExsistsCalibrateFile(string fullname, out string inffile)
		{
			string pattern = @"(.+)(_(ST)?[0-9]{4})[.](\w+)";
			inffile = string.Empty;
			var r = fullname.ToMaybe()
				.Select(filename => new { filename, regex = new Regex(pattern) })
				.Select(a => new { a, name = Path.GetFileName(a.filename) })
				.Where(a => a.a.regex.IsMatch(a.name))
				.Select(a => new { a, match = a.a.regex.Match(a.name).Groups[1].Value })
				.Select(a => new { a, target = Path.Combine(Path.GetDirectoryName(a.a.a.filename), a.match)})
				.Select(a => new { a, inf = string.Format("{0}.inf", a.target) })
				.Where(a => File.Exists(a.inf))
				.Select(a => a.inf);
			if (r.IsSomething)
				inffile = r.Return();

			return r.IsSomething;
		}
	}
}
