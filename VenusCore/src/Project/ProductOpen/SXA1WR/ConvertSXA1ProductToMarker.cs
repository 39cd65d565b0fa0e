using Haskellable.Code.Monads.Maybe;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
	public class ConvertSXA1ProductToMarker : IConvertTo<string, IEnumerable<IMarker>>
	{
		ISqliteToMarkersFactory factory;
		Action notifyError;

		public ConvertSXA1ProductToMarker(ISqliteToMarkersFactory factory, Action notifyError)
		{
			this.factory = factory;
			this.notifyError = notifyError;
		}

		/// <summary>
		/// Only the first .mkr file in the folder is read; a folder without one yields no markers
		/// and raises no error.
		/// </summary>
		public IEnumerable<IMarker> Func(string input)
		{
			var files = from file in Directory.GetFiles(input)
									where Path.GetExtension(file).Equals(".mkr", StringComparison.OrdinalIgnoreCase)
									select file;

			var mkrFile = files.FirstOrNothing();

			if (mkrFile.IsNothing)
			{
				return Enumerable.Empty<IMarker>();
			}

			var memoPath = Path.Combine(input, "VoiceMemo");

			var markersResult = from file in mkrFile
													select new { file, memoPath } into a
													let markers = factory.Make(a.file, a.memoPath)
													select markers;


			// Non-memo markers are always kept; a voice-memo marker is kept only when its audio
			// file exists.
			var existsMarkers = from markers in markersResult
													let result = from marker in markers
																			 where marker is IVoiceMemoMarker == false || File.Exists((marker as IVoiceMemoMarker).VoiceMemoFilePath)
																			 select marker
													select result;

			// Yields a value only when no marker was dropped, so that counts can be compared after
			// both sequences are materialised.
			var r = from markers in markersResult
							from existMarkers in existsMarkers
							select new { markers, existMarkers } into a
							select new { a, markersArray = a.markers.ToArray() } into a
							select new { a, existMarkersArray = a.a.existMarkers.ToArray() } into a
							where a.a.markersArray.Length == a.existMarkersArray.Length
							select 1;

			// The error callback fires once when any voice-memo marker was dropped; the surviving
			// markers are still returned.
			r.Or(notifyError);

			return existsMarkers.Return(Enumerable.Empty<IMarker>).ToArray();
		}
	}
}
