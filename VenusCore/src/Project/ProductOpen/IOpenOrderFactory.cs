using System;
using Haskellable.Code.Monads.Either;

namespace VenusCore.Gears.Project.ProductOpen
{
    /// <summary>
    /// ファイルオープンを行うための指示データ
    /// </summary>
    /// <typeparam name="TInput">処理対象のデータ型</typeparam>
    public interface IOpenOrderFactory<TInput>
    {
        /// <summary>
        /// ファイルオープン指示のデータを生成する
        /// </summary>
        /// <returns>
        /// ファイルオープン指示データ
        /// ※　ファイルオープンの指示に失敗した時は例外が返信される
        /// </returns>
        IEither<Exception, IOpenFileOrder> Make(TInput input);
    }
}
