/*
 * Recognises command-line arguments that name an as70 file or a folder holding one, and turns the
 * first such argument into a read request. CanRead, GetFileList and Read each run the same query
 * over the arguments, so they agree on which path is chosen. CanRead reports whether such a path
 * exists, GetFileList wraps it in a single-entry file order, and Read hands it to the callback.
 * When the reader is built with isFullVer false, the query is empty from the start, so nothing is
 * readable and no callback runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VenusCore.Gears.Project.ProductOpen;
using Haskellable.Code.Monads.Maybe;

namespace VenusCore.Gears.Project.CommandLine
{
    public class ReadAs70Project : IReadCommandLine
    {

        public ReadAs70Project(bool isFullVer, Action<string> callback)
        {
            this.isFullVer = isFullVer;
            this.callback = callback;
        }
       
        /// <summary>
        /// データ読み出しコール
        /// </summary>
        private readonly Action<string> callback;
        /// <summary>
        /// フル用のバージョンか？
        /// </summary>
        private readonly bool isFullVer;
        /// <summary>
        /// Holds the last order built by GetFileList; it is replaced on every call.
        /// </summary>
        private IOpenFileOrder fileList;

        /// <summary>
        /// ファイル一覧を取り出す
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public IOpenFileOrder GetFileList(IEnumerable<string> args)
        {
            // Argument order is kept, so for args {"a.txt", a folder holding x.as70, "b.AS70"} the
            // folder is chosen over the later file; any path that matches neither test is skipped.
            var projectPath =
                from ls in args.ToMaybe().Where(x => isFullVer)
                select new
                {
                    all = ls,
                    projects = ls.Where(path => this.IsAs70File(path) || this.IsAs70Project(path))
                } into a
                where a.projects.Count() > 0
                select new
                {
                    all = a.all,
                    first = a.projects.First()
                }
                into a
                select a.first;

            var fileList = new OpenFileOrder()
            {
                ReadMode = ReadMode.All,
                FileAndMarkers = new OrderedFileAndMarkers[]
                {
                    new OrderedFileAndMarkers()
                    {
                        // With no matching argument the single entry still exists, but its path
                        // falls back to null; ReadMode.All and null markers are fixed.
                        FilePath = projectPath.Return(null as string),
                        Markers = null
                    }
                }
            };

            this.fileList = fileList;

            return fileList;
        }

        /// <summary>
        /// 読み込み処理
        /// </summary>
        /// <param name="args"></param>
        public void Read(IEnumerable<string> args)
        {
            var projectPath =
                from ls in args.ToMaybe().Where(x => isFullVer)
                select new
                { 
                    all = ls,
                    projects = ls.Where(path => this.IsAs70File(path) || this.IsAs70Project(path))
                } into a
                where a.projects.Count() > 0
                select new 
                { 
                    all = a.all,
                    first = a.projects.First() 
                }
                into a
                select a.first;

            // The callback runs only when a matching path was found, and at most once per call.
            projectPath.On(callback);
        }

        /// <summary>
        /// 複合ファイルかどうか
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool IsAs70Project(string path)
        {
            // Only the folder's top level is searched, and this EndsWith check is case-sensitive,
            // unlike IsAs70File, so a folder holding only X.AS70 is not counted.
            var projectPath =
                from folder in path.ToMaybe().Where(x => Directory.Exists(x))
                select new
                {
                    folder,
                    files = Directory.GetFiles(folder).Where(@file => @file.EndsWith(".as70"))
                } into a
                where a.files.Count() > 0
                select true;

            return projectPath.IsSomething;
        }

        /// <summary>
        /// as70単体ファイルかどうか
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool IsAs70File(string path)
        {
            return path.EndsWith(".as70", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 読み込めるかどうか
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool CanRead(IEnumerable<string> args)
        {
            var projectPath =
                from ls in args.ToMaybe().Where(x => isFullVer)
                select new
                {
                    all = ls,
                    projects = ls.Where(path => this.IsAs70File(path) || this.IsAs70Project(path))
                } into a
                where a.projects.Count() > 0
                select new
                {
                    all = a.all,
                    first = a.projects.First()
                }
                into a
                select a.first;

            return projectPath.IsSomething;
        }
    }
}
