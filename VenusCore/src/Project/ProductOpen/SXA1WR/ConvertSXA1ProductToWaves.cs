/*
 * Collects wave files from a set of measurement-unit folders. For each path that exists as a
 * directory, it looks at the immediate subfolders named Wave, Tacho or L_DC (case-insensitive) and
 * takes the files in them ending in .wav or .wave. Results from all units are flattened into one
 * sequence, and deeper subfolders are not searched. When no file is found, or the Maybe chain
 * yields nothing, an empty sequence is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Haskellable.Code;
using Haskellable.Code.Monads.Maybe;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    public class ConvertSXA1ProductToWaves
        : IConvertTo<
                IEnumerable<string>, // mUnits
                IEnumerable<string> // waves
            >
    {
        /// <summary>
        /// Example: with units U1 and U2, where U1 holds wave\a.WAV, Tacho\b.wave and Other\c.wav
        /// and U2 does not exist, U2 is skipped and Other is not a matching folder, so the result
        /// is a.WAV and b.wave.
        /// </summary>
        public IEnumerable<string> Func(IEnumerable<string> input)
        {
            // Units whose matching subfolders hold no matching files still pass the
            // waveFolders.Any check but add nothing; the later wr.Any check turns an all-empty
            // result into the Maybe's empty case.
            var result =
                input.ToMaybe()
                    .Select(
                        mUnits => 
                        new { 
                            mUnits, 
                            wr = 
                                mUnits
                                .Where(unit => System.IO.Directory.Exists(unit))
                                .Select(
                                    unit => 
                                    new 
                                    {
                                        name = unit,
                                        waveFolders = 
                                            System.IO.Directory
                                            .GetDirectories(unit)
                                            .Where(
                                                unitSub =>
                                                System.IO.Path.GetFileName(unitSub)
                                                .Equals("Wave", StringComparison.OrdinalIgnoreCase)
                                                ||
                                                System.IO.Path.GetFileName(unitSub)
                                                .Equals("Tacho", StringComparison.OrdinalIgnoreCase)
                                                ||
                                                System.IO.Path.GetFileName(unitSub)
                                                .Equals("L_DC", StringComparison.OrdinalIgnoreCase)
                                            )
                                    }
                                )
                                .Where(a => a.waveFolders.Any())
                                .Select(
                                    a => 
                                    new
                                    {
                                        data = a,
                                        wrFiles =
                                            a.waveFolders
                                            .SelectMany(
                                                folder => 
                                                System.IO.Directory.GetFiles(folder),
                                                (folder, file) => new 
                                                {
                                                    folder, file
                                                }
                                            )
                                            .Where(
                                                b => 
                                                System.IO.Path.GetExtension(b.file).Equals(".wav", StringComparison.OrdinalIgnoreCase)
                                                ||
                                                System.IO.Path.GetExtension(b.file).Equals(".wave", StringComparison.OrdinalIgnoreCase)
                                            )
                                            .Select(
                                                c => c.file
                                            )
                                    }
                                )
                                .Select(a => a.wrFiles)
                        }
                    )
                    .Select(
                        a => 
                        new
                        {
                            wr =
                                from x in a.wr
                                from y in x
                                select y,
                            data = a
                        }
                    )
                    .Where(
                        a => a.wr.Any()
                    )
                    .Select(
                        a => 
                        a.wr
                    );
            // The inner LINQ sequences are deferred, so directories are read when they are
            // enumerated, and enumerating the result again repeats the disk access; Return
            // supplies Enumerable.Empty when the chain has no value, so callers get an empty
            // sequence rather than no value.
            return result.Return(
                () =>
                Enumerable.Empty<string>()
                );
        }
    }
}
