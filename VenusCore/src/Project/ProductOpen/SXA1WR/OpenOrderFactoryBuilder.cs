/*
 * Wraps the four converters from an IOpenOrderFactoryConverters in error-reporting functions and
 * hands them, with an SXA1WR file sorter, to the SXA1 open order factory. The constructor looks up
 * each error message once through messageTable and pairs it with a check on the converter's
 * result; Build makes a new factory from the stored properties on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// SXA1ファイルオープン命令作成ビルダクラス
    /// </summary>
    public class OpenOrderFactoryBuilder : IOpenOrderFactoryBuilder
    {
        /// <summary>
        /// 各変換処理の再インスタンスと依存の注入を行います
        /// </summary>
        /// <param name="converters">変換処理を保持したコンバータクラスのインスタンス</param>
        /// <param name="messageTable">メッセージに関する言語変換プロパティ等を保持したクラスのインスタンス</param>
        public OpenOrderFactoryBuilder(IOpenOrderFactoryConverters converters,Func<string,string> messageTable)
        {
            // Unit list conversion and wave filtering report the same message, and both count an
            // empty result as a failure.
            ConvertToUnit = FuncWithError.New( converters.ConvertToUnit, messageTable("SXA1WR_OPEN_ERROR_NOT_FOUND_ENABLE_UNIT"), x => x.Any());
            FilterByWave = FuncWithError.New(converters.FilterByWave, messageTable("SXA1WR_OPEN_ERROR_NOT_FOUND_ENABLE_UNIT"), x => x.Any());
            // The marker check always passes, so an empty marker list is not treated as an error.
            ConvertToMarker = FuncWithError.New(converters.ConvertToMarker, messageTable("SXA1WR_OPEN_ERROR_MEMO_FILE"), x => true);
            // Wave conversion reports the general error message when its result is empty.
            ConvertToWave = FuncWithError.New(converters.ConvertToWave, messageTable("SXA1WR_OPEN_ERROR_ANY"), x => x.Any());
            FileSort = new SXA1WRFileSort();
        }

        /// <summary>
        /// 解析対象のUnit名リストを取得する関数のプロパティ
        /// </summary>
        public IFuncWithError<string, IEnumerable<string>> ConvertToUnit { get; private set; }

        /// <summary>
        /// 指定Unit名群から有効なUnit名のみを取得する関数のプロパティ
        /// </summary>
        public IFuncWithError<IEnumerable<string>, IEnumerable<string>> FilterByWave { get; private set; }


        /// <summary>
        /// ドロップされた.memoファイルからメモ情報を取得する関数のプロパティ
        /// </summary>
        public IFuncWithError<string, IEnumerable<IMarker>> ConvertToMarker { get; private set; }

        /// <summary>
        /// ドロップされたファイルからSXA1ファイルを取得する関数のプロパティ
        /// </summary>
        public IFuncWithError<IEnumerable<string>, IEnumerable<string>> ConvertToWave { get; private set; }

        /// <summary>
        /// .memoファイルもしくはSXA1ファイルを指定パスを基にソートさせるプロパティ
        /// </summary>
        public IStringSort FileSort { get; private set; }

        /// <summary>
        /// ファイルオープン命令を構築させる。
        /// </summary>
        /// <returns>SXA1WR形式のファイルオープン命令のインスタンス</returns>
        public IOpenOrderFactory<string> Build()
        {
            // Each call returns a new factory, but all of them share the wrapped functions and
            // sorter built in the constructor.
            return new SXA1ProductOpenOrderFactory(ConvertToUnit, FilterByWave, ConvertToMarker, ConvertToWave, FileSort);
        }
    }
}
