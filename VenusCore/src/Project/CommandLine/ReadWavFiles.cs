/*
 * Picks out the command-line arguments that end in .wav or .wave, in any letter case. It goes on
 * only when at least one such file exists and the canOpenFiles delegate accepts them. GetFileList
 * turns them into an open order, Read hands them to the callback, and CanRead reports whether that
 * would happen. All three repeat the same filter chain, so a change to the accepted extensions
 * must be made in each one.
 */
using System.Linq;
using System;
using System.Collections.Generic;

using VenusCore.Gears.Project.ProductOpen;
using FileAndMarkers = VenusCore.Gears.Project.ProductOpen.OrderedFileAndMarkers;

namespace VenusCore.Gears.Project.CommandLine {
    /// <summary>
    /// wavファイルをコマンドラインで受け取るクラス
    /// </summary>
    public class ReadWavFiles : IReadCommandLine {
        /// <summary>
        /// Both delegates are stored as given; canOpenFiles is the gate checked after filtering by
        /// extension, and callback receives the accepted names in Read.
        /// </summary>
        public ReadWavFiles(Func<IEnumerable<string>, bool> canOpenFiles, Action<IEnumerable<string>> callback) {
            this.canOpenFiles = canOpenFiles;
            this.callback = callback;
        }
        #region IReadCommandLine メンバ

        public IOpenFileOrder GetFileList(IEnumerable<string> args) {
            var fileList = args.ToMaybe()
                .Select(xs => new { all = xs, files = xs.Where(x => x.EndsWith(".wav", StringComparison.OrdinalIgnoreCase) || (x.EndsWith(".wave", StringComparison.OrdinalIgnoreCase)))})
                .Where(a => a.files.Count() > 0)
                .Where(a => canOpenFiles(a.files))
                .Select(a => a.files);    //IMaybe<IEnumerable<string>>

            var ofaf = fileList.Where(@file => @file.Count() > 0)   //IMaybe<IEnumerable<string>>
                .Select(@file => new { source = @file,
                                       ofm = @file.Select(fname => new FileAndMarkers() {
                                        FilePath = fname,
                                        Markers = null
                                      })
                    })// IMaybe<{IEnumerable<string>, IEnumerable<OrderedFileAndMarkers>}> a
                .Select(a => new { a, result = a.ofm.ToArray()})
                .Select(a => a.result); //IMaybe<OrderedFileAndMarkers[]>

            var sort = new FileSort();

            // ReadMode.All and a new FileSort are set on every call; only FileAndMarkers depends
            // on the filtered files.
            var result = new OpenFileOrder() {
                                    FileAndMarkers = ofaf.Return(),
                                    ReadMode = ReadMode.All,
                                    FileSort = sort
                                };

            // The field is overwritten on each call, so it holds the most recent result.
            this.fileList = result;
            return this.fileList;
        }
        
        public void Read(IEnumerable<string> args) {

            var fileList = args.ToMaybe()
                .Select(xs => new {
                    all = xs,
                    files = xs.Where(x => x.EndsWith(".wav", StringComparison.OrdinalIgnoreCase) || (x.EndsWith(".wave", StringComparison.OrdinalIgnoreCase)))
                })
                .Where(a => a.files.Count() > 0)
                .Where(a => canOpenFiles(a.files))
                .Select(a => a.files);    //IMaybe<IEnumerable<string>>

            // The callback runs only when the chain produced a value.
            fileList.On(callback);
        }

        public bool CanRead(IEnumerable<string> args) {
            var fileList = args.ToMaybe()
                .Select(xs => new {
                    all = xs,
                    files = xs.Where(x => x.EndsWith(".wav", StringComparison.OrdinalIgnoreCase) || (x.EndsWith(".wave", StringComparison.OrdinalIgnoreCase)))
                })
                .Where(a => a.files.Count() > 0)
                .Where(a => canOpenFiles(a.files))
                .Select(a => a.files);    //IMaybe<IEnumerable<string>>

            // Uses the same test that decides whether Read calls the callback.
            return fileList.IsSomething;
        }

        #endregion

        private Func<IEnumerable<string>, bool> canOpenFiles;
        private Action<IEnumerable<string>> callback;
        private IOpenFileOrder fileList;
    }
}
