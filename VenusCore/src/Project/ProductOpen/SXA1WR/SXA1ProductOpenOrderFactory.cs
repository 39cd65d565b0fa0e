/*
 * Builds a file-open order from a recording folder path by running the injected conversions in a
 * fixed order and stopping at the first one that fails. The folder becomes units, the units are
 * narrowed to those with waveforms, and those become wave files. Markers are read from the same
 * input path and attached to every file. On success, Right holds an additional open order that
 * reads all data and sorts files with the injected sorter. On failure, Left holds that step's
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Haskellable.Code.Monads.Either;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// SXA1WR の収録フォルダからファイルオープン命令を作る。
    /// フォルダ → Unit → 波形のある Unit → 波形ファイルの順に変換し、最初に失敗した変換のエラーを返す。
    /// </summary>
    public class SXA1ProductOpenOrderFactory : IOpenOrderFactory<string>
    {
        private IFuncWithError<string, IEnumerable<string>> convertToUnit;
        private IFuncWithError<IEnumerable<string>, IEnumerable<string>> filterByWave;
        private IFuncWithError<string, IEnumerable<IMarker>> convertToMarker;
        private IFuncWithError<IEnumerable<string>, IEnumerable<string>> convertToWave;
        private IStringSort fileSort;

        public SXA1ProductOpenOrderFactory(IFuncWithError<string, IEnumerable<string>> convertToUnit, IFuncWithError<IEnumerable<string>, IEnumerable<string>> filterByWave, IFuncWithError<string, IEnumerable<IMarker>> convertToMarker, IFuncWithError<IEnumerable<string>, IEnumerable<string>> convertToWave, IStringSort fileSort)
        {
            this.convertToUnit = convertToUnit;
            this.filterByWave = filterByWave;
            this.convertToMarker = convertToMarker;
            this.convertToWave = convertToWave;
            this.fileSort = fileSort;
        }

        public IEither<Exception, IOpenFileOrder> Make(string input)
        {
            // Each result is checked before the next step runs, so later converters never receive
            // the output of a failed step.
            var units = convertToUnit.ToEither(input);
            if (units.IsLeft) return units.Left.ToLeft<Exception, IOpenFileOrder>();
            var enables = filterByWave.ToEither(units.Right);
            if (enables.IsLeft) return enables.Left.ToLeft<Exception, IOpenFileOrder>();
            var waves = convertToWave.ToEither(enables.Right);
            if (waves.IsLeft) return waves.Left.ToLeft<Exception, IOpenFileOrder>();
            // Markers are read from the input folder, not per unit, and only after all file steps
            // succeed, so a marker error is returned only when the file steps worked.
            var markers = convertToMarker.ToEither(input);
            if (markers.IsLeft) return markers.Left.ToLeft<Exception, IOpenFileOrder>();

            // An additional order, as the command line makes, so that Project.LoadFile hands the
            // markers on to the channels.
            IOpenFileOrder order = new AdditionalOpenFileOrder
            {
                ReadMode = ReadMode.All,
                FileSort = fileSort,
                FileAndMarkers = waves.Right.Select(f => new OrderedFileAndMarkers { FilePath = f, Markers = markers.Right }).ToArray(),
            };
            return order.ToRight<Exception, IOpenFileOrder>();
        }
    }
}
