/*
 * Turns command-line arguments that name folders into open-file orders for SXA1WR projects. Each
 * public method builds a new factory from the stored message table and error subscriber. It keeps
 * only arguments that are existing directories and calls Make on each one, using only the Right
 * results. GetFileList merges every folder's files into one order, Read passes each folder's order
 * to the callback, and CanRead only checks whether any folder works.
 */
namespace VenusCore.Gears.Project.CommandLine
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Haskellable.Code.Monads.Either;
    using Haskellable.Code.Monads.Maybe;
    using VenusCore.Gears.Project.ProductOpen;
    using VenusCore.Gears.Project.ProductOpen.SXA1WR;
    using ErrorsMessageSubscriber = System.Action<System.Exception>;
    using GetMessageFunc = System.Func<string, string>;

    // ReSharper disable once ClassNeverInstantiated.Global
    public class ReadSXA1WRProject : IReadCommandLine
    {
        #region Constructors

        /// <summary>
        /// All three delegates are stored for later calls; only Read invokes callback.
        /// </summary>
        public ReadSXA1WRProject(GetMessageFunc messageTable, ErrorsMessageSubscriber notifyError,
            Action<IOpenFileOrder> callback)
        {
            this.messageTable = messageTable;
            this.notifyError = notifyError;
            this.callback = callback;
        }

        #endregion

        #region Public Methods

        public IOpenFileOrder GetFileList(IEnumerable<string> args)
        {
            var factoryDirector = new OpenOrderFactoryDirector(new OpenOrderFactoryBuilder(
                new OpenOrderFactoryConverters(this.messageTable, this.notifyError), this.messageTable));
            var factory = factoryDirector.Build();

            // The query is lazy, so Make runs only when it is enumerated; arguments that are files
            // or missing paths are skipped without any error.
            var orderList = from folder in args.Where(folder => Directory.Exists(folder))
                select factory.Make(folder);

            var folderOrders = from q in orderList
                where q.IsRight
                let fileandmark = from files in q select files.FileAndMarkers
                let fam = from f in fileandmark select f
                let list = fam.Return(default(Func<IEnumerable<OrderedFileAndMarkers>>)).ToArray()
                let order = (IOpenFileOrder)new AdditionalOpenFileOrder
                {
                    FileAndMarkers = list,
                    ReadMode = ReadMode.All,
                    FileSort = new SXA1WRFileSort()
                }
                select order;

            // The per-folder lists are joined into one order, so two folders with 3 and 2 files
            // give a single order of 5 entries; if the Maybe holds no value, Return yields null.
            fileList = (from orders in folderOrders.ToMaybe()
                    let fams = from fam in orders
                        from f in fam.FileAndMarkers
                        select f
                    let list = fams.ToArray()
                    let order = (IOpenFileOrder)new AdditionalOpenFileOrder
                    {
                        FileAndMarkers = list,
                        ReadMode = ReadMode.All,
                        FileSort = new SXA1WRFileSort()
                    }
                    select order)
                .Return(default(IOpenFileOrder));
            return fileList;
        }

        public void Read(IEnumerable<string> args)
        {
            var factoryDirector = new OpenOrderFactoryDirector(new OpenOrderFactoryBuilder(
                new OpenOrderFactoryConverters(this.messageTable, this.notifyError), this.messageTable));
            var factory = factoryDirector.Build();

            var orderList = from folder in args.Where(folder => Directory.Exists(folder))
                select factory.Make(folder);
            // ForEach forces the lazy query, and each Right order reaches the callback in argument
            // order, one call per folder.
            orderList.ForEach(q => q.OnRight(callback));
        }

        public bool CanRead(IEnumerable<string> args)
        {
            var factoryDirector = new OpenOrderFactoryDirector(new OpenOrderFactoryBuilder(
                new OpenOrderFactoryConverters(this.messageTable, _ => { }), this.messageTable));
            var factory = factoryDirector.Build();

            var orderList = from folder in args.Where(folder => Directory.Exists(folder))
                select factory.Make(folder);
            return orderList.Any(x => x.IsRight);
        }

        #endregion Public Methods

        #region Private Fields

        private readonly Action<IOpenFileOrder> callback;
        private readonly GetMessageFunc messageTable;
        private readonly ErrorsMessageSubscriber notifyError;
        /// <summary>
        /// Holds the last result of GetFileList; it is null until that method has run.
        /// </summary>
        private IOpenFileOrder fileList;

        #endregion Private Fields
    }
}
