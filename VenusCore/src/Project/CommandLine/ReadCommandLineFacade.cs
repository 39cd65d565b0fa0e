/*
 * Routes command-line arguments to the registered readers whose CanRead accepts the whole argument
 * sequence. GetFileList reads 70-project matches at once and merges the file lists of SXA1WR and
 * WAV matches into one order. Read runs every matching reader, and CanRead only reports whether
 * any reader matches. Each public method rebuilds the match list from the same readers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears.Project.ProductOpen;
using VenusCore.Gears.Project.ProductOpen.SXA1WR;

namespace VenusCore.Gears.Project.CommandLine
{
  public class ReadCommandLineFacade : IReadCommandLine
  {
    private IEnumerable<IReadCommandLine> readers;
    /// <summary>
    /// Handed to Or, so it is only raised through the match chain, never called directly.
    /// </summary>
    private Action notAnyReadCallback;
    private IOpenFileOrder fileList;

    public ReadCommandLineFacade(IEnumerable<IReadCommandLine> readers, Action notAnyReadCallback)
    {
      this.readers = readers;
      this.notAnyReadCallback = notAnyReadCallback;
    }

    /// <summary>
    /// Example: if only a ReadWavFiles reader accepts the arguments, nothing is read directly and
    /// the returned order holds that reader's FileAndMarkers with ReadMode.All.
    /// </summary>
    public IOpenFileOrder GetFileList(IEnumerable<string> args)
    {
      if (args.Count() <= 0) return null;
      // The whole args sequence is passed as one line to every reader, and the matching pairs are
      // materialized with ToArray so later queries reuse them instead of calling CanRead again.
      var result = readers
        .ToMaybe()
        .SelectMany(rs => args.ToMaybe(), (rs, line) => new { rs, line })
        .Where(a => a.line.Count() > 0)
        .Select(a => new { a
          , res = a.rs.Where(r => r.CanRead(a.line))
          .Select(r => new { r, line = a.line })
        })
        .Select(a => new { a, impl = a.res.ToArray() })
        .Where(a => a.impl.Length > 0)
        .Select(a => a.impl);
      // The 70-project and SXA1WR/WAV groups are filtered separately from the same matches, so one
      // call can both read a 70 project and return a file order.
      var as70 = result
        .ToMaybe()
        .Where(q => q.Count() > 0)
        .Select(q => new { q, reader = q.Where(r => r.r is ReadAs70Project) })
        .Where(a => a.reader.Count() > 0)
        .Select(a => a.reader);
      var sxa1wr = result
        .ToMaybe()
        .Where(q => q.Count() > 0)
        .Select(q => new { q, reader = q.Where(r => r.r is ReadSXA1WRProject || r.r is ReadWavFiles) })
        .Where(a => a.reader.Count() > 0)
        .Select(a => a.reader);
      // ToArray forces each matching reader's GetFileList before the order is built, flattening
      // all their FileAndMarkers in reader order.
      var project = sxa1wr
        .ToMaybe()
        .Where(others => others.Count() > 0)
        .Select(others => new
        {
          others,
          orders = others
            .Select(reader => reader.r.GetFileList(reader.line)),
        })
        .Select(a => new
        {
          a,
          fileandmark = a.orders
            .SelectMany(files => files.FileAndMarkers, (files, x) => x)
        })
        .Select(a => new
        {
          a,
          list = a.fileandmark.ToArray(),
        })
        .Select(a => new
        {
          a,
          order = new AdditionalOpenFileOrder()
          {
            FileAndMarkers = a.list,
            ReadMode = ReadMode.All,
            FileSort = new SXA1WRFileSort(),
          }
        })
        .Select(a => a.order);
      // This side effect runs before the order is returned, so any 70 projects are already read
      // when the caller gets the result.
      as70
        .On(q => q.ForEach(a =>
        {
          a.r.Read(a.line);
        }));
      result
        .Or(notAnyReadCallback);
      // Null comes back both for empty arguments and when no SXA1WR or WAV reader matched.
      return project
        .Return(null);
    }

    public void Read(IEnumerable<string> args)
    {
      if (args.Count() <= 0) return;
      var result = readers
        .ToMaybe()
        .SelectMany(rs => args.ToMaybe(), (rs, line) => new { rs, line })
        .Where(a => a.line.Count() > 0)
        .Select(a => new { a
          , res = a.rs.Where(r => r.CanRead(a.line))
          .Select(r => new { r, line = a.line })
        })
        .Select(a => new { a, impl = a.res.ToArray() })
        .Where(a => a.impl.Length > 0)
        .Select(a => a.impl);
      result
        .On(q => q.ForEach(a =>
        {
          a.r.Read(a.line);
        }));
      result
        .Or(notAnyReadCallback);
    }

    public bool CanRead(IEnumerable<string> args)
    {
      // There is no early empty-args check here; the line-count filter turns empty input into
      // false.
      var result = readers
        .ToMaybe()
        .SelectMany(rs => args.ToMaybe(), (rs, line) => new { rs, line })
        .Where(a => a.line.Count() > 0)
        .Select(a => new { a, res = a.rs.Select(r => r.CanRead(a.line)) })
        .Where(a => a.res.Any(x => x == true))
        .Select(a => true);
      return result.IsSomething;
    }
  }
}
