/*
 * Orders WAV-file sort items by unit directory, then by the start time taken from the file name,
 * then by a kind flag read from the file's header. ToItem builds these keys from a file path, and
 * any key it can't derive gets a fallback meant to sort late. Compare evaluates the checks in
 * order and returns the first non-zero result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Haskellable.Code.Monads.ExceptionalEither;
using Haskellable.Code.Monads.Maybe;
using VenusCore.Gears.FileReader;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    public class SXA1WRSortItemComparer : IComparer<ISXA1WRSortItem>
    {
        public int Compare(ISXA1WRSortItem x, ISXA1WRSortItem y)
        {
            IMaybe<ISXA1WRSortItem> mx = x.ToMaybe();
            IMaybe<ISXA1WRSortItem> my = y.ToMaybe();

            // A missing y puts x first (-1) and a missing x puts it last (1); these two checks
            // come before the key comparisons.
            IMaybe<int> fxyChecker = from _ in true.ToMaybe().Where(_ => my.IsNothing) select -1;
            IMaybe<int> fyxChecker = from _ in true.ToMaybe().Where(_ => mx.IsNothing) select 1;

            // Each key checker yields a value only when its comparison is non-zero, so an equal
            // key falls through to the next checker.
            IMaybe<int> pathChecker =
                from ix in mx
                from iy in my
                from xv in ix.UnitPath.ToMaybe()
                from yv in iy.UnitPath.ToMaybe()
                let res = xv.CompareTo(yv)
                where res != 0
                select res;

            IMaybe<int> timeChecker =
                from ix in mx
                from iy in my
                from xv in ix.StartTime.ToMaybe()
                from yv in iy.StartTime.ToMaybe()
                let res = xv.CompareTo(yv)
                where res != 0
                select res;

            IMaybe<int> kindChecker =
                from ix in mx
                from iy in my
                from xv in ix.Kind.ToMaybe()
                from yv in iy.Kind.ToMaybe()
                let res = xv.CompareTo(yv)
                where res != 0
                select res;

            // Concat keeps checker order, and FirstOrDefault returns 0 when every key is equal.
            return
                (fxyChecker.Concat(fyxChecker).Concat(pathChecker).Concat(timeChecker).Concat(kindChecker).FirstOrDefault());
        }

        public static SXA1WRSortItem ToItem(string filePath)
        {
            // The unit is the directory two levels above the file, e.g. a file at
            // root/unit/sub/file.wav gives root/unit.
            IMaybe<string> unitPath = from path in filePath.ToMaybe().Where(path => System.IO.File.Exists(path))
                                      select new { path = path, parent = System.IO.Path.GetDirectoryName(path) } into a
                                      select new { a, unit = System.IO.Path.GetDirectoryName(a.parent) } into a
                                      select a.unit;

            // The name without its extension must split on '_' into exactly five parts; parts 2
            // and 3 are joined and parsed as yyyyMMddHHmmss.
            IMaybe<DateTime> startTime = from path in filePath.ToMaybe().Where(path => System.IO.File.Exists(path))
                                         let name = System.IO.Path.GetFileNameWithoutExtension(path)
                                         let split = name.Split('_')
                                         where split.Length == 5
                                         let date = split[2]
                                         let time = split[3]
                                         let dateTime = ToDateTime(date + time)
                                         select dateTime;

            // If reading the header throws, the kind falls back to 2, which sorts after 0 and 1.
            IExceptionalEither<int> kind = Fn.New(() => ToKind(filePath)).ToExceptional();

            return new SXA1WRSortItem()
                       {
                           UnitPath = unitPath.Return('\uffff'.ToString()),
                           StartTime = startTime.Return(DateTime.MaxValue),
                           Kind = kind.Return(() => 2)
                       };
        }

        private static int ToKind(string path)
        {
            using (WavFileReader reader = new WavFileReader(path))
            {
                // The header must be read before the chunk check; a restrict-control chunk gives
                // kind 1, otherwise 0.
                reader.ReadHeader();
                return WavFileChunkPicker.IsRestrictCtrlChunk(reader) ? 1 : 0;
            }
        }

        public static DateTime ToDateTime(string dateString)
        {
            DateTime dateTime = DateTime.MaxValue;
            IMaybe<DateTime> time =
                from banana in dateString.ToMaybe()
                where DateTime.TryParseExact(banana, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateTime)
                select dateTime;
            // A string that doesn't match the exact format gives DateTime.MaxValue instead of
            // throwing.
            return time.Return(DateTime.MaxValue);
        }
    }
}
