/*
 * Builds the fixed set of SXA1WR converters once per instance. A project header maker reading
 * through an ini reader factory drives the unit conversion, and the wave filter and wave converter
 * are created without dependencies. The marker converter is built over a marker store factory
 * together with an error action.
 */
using System;
using System.Collections.Generic;
using VenusCore.Gears.FileReader;
using Haskellable.Code.Monads.Maybe;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// SXA1WRの点を作るコンバーター工場
    /// </summary>
    public class OpenOrderFactoryConverters : IOpenOrderFactoryConverters
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="messageTable"></param>
        /// <param name="notifyError"></param>
        public OpenOrderFactoryConverters(Func<string,string> messageTable, Action<Exception> notifyError)
        {

            var makeProjectHeader = new MakeSXA1WRProjectHeader(new IniReaderFactory());
            ConvertToUnit = new FilterToSXA1ProductByHeader(makeProjectHeader);          
            FilterByWave = new FilterToSXA1ProductByWave();

            var markerStoreFactory = new SqliteToMarkersFactory(new MarkerStoreFactory());
            // The message is looked up in messageTable under the SXA1WR_OPEN_ERROR_MEMO_FILE key
            // each time the action runs, not at construction, and the resulting exception is
            // passed to notifyError rather than thrown.
            var messageUnknownProduct = new Action(() => 
                notifyError(new Exception(messageTable("SXA1WR_OPEN_ERROR_MEMO_FILE"))));

            ConvertToMarker = new ConvertSXA1ProductToMarker(markerStoreFactory, messageUnknownProduct);
            ConvertToWave = new ConvertSXA1ProductToWaves();
        }

        /// <summary>
        /// Uses a no-op error handler, so any error reported through the marker converter is
        /// silently dropped.
        /// </summary>
        public OpenOrderFactoryConverters(Func<string, string> messageTable)
            : this(messageTable, x => { })
        {
            
        }

        /// <summary>
        /// パスから単位ファイルに変換する変換
        /// </summary>
        public IConvertTo<string, IEnumerable<string>> ConvertToUnit { get; private set; }
        /// <summary>
        /// 単位ファイルからWaveファイルにフィルターする変換
        /// </summary>
        public IConvertTo<IEnumerable<string>, IEnumerable<string>> FilterByWave { get; private set; }
        /// <summary>
        /// 単位ファイルからマーカーに変換する変換
        /// </summary>
        public IConvertTo<string, IEnumerable<IMarker>> ConvertToMarker { get; private set; }
        /// <summary>
        /// 単位ファイルからwaveに変換する変換
        /// </summary>
        public IConvertTo<IEnumerable<string>, IEnumerable<string>> ConvertToWave { get; private set; }
    }
}
