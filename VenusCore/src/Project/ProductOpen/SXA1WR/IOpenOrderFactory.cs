using System.Collections.Generic;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// 変換と検証を含めた一連の処理をして、プロダクトビューに
    /// 操作指示を作成する処理系のファクトリです。
    /// 活用ファイルは、IOpenOrderFactory
    /// </summary>
    public interface IOpenOrderFactoryBuilder
    {
        /// <summary>
        /// ファイル名から「単位」を検出する
        /// </summary>
        IFuncWithError<string, IEnumerable<string>> ConvertToUnit { get; }

        /// <summary>
        /// 読みこむデータを制限する
        /// </summary>
        IFuncWithError<IEnumerable<string>, IEnumerable<string>> FilterByWave { get; }

        /// <summary>
        /// 単位パス⇒マーカー変換
        /// </summary>
        IFuncWithError<string, IEnumerable<IMarker>> ConvertToMarker { get; }

        /// <summary>
        /// 取得した単位パスから、波形パスを取得する
        /// </summary>
        IFuncWithError<IEnumerable<string>, IEnumerable<string>> ConvertToWave { get; }

        /// <summary>
        /// ファイルリストのソート処理
        /// </summary>
        IStringSort FileSort { get; }

        /// <summary>
        /// ディレクターからビルド依頼あり
        /// </summary>
        /// <returns>ファイルオープン指示ファクトリ</returns>
        IOpenOrderFactory<string> Build();
    }

    /// <summary>
    /// 変換／検証を行う別プロダクトの処理役
    /// </summary>
    /// <remarks>
    /// 変換／検証を行うそれぞれの処理役
    /// </remarks>
    public interface IOpenOrderFactoryConverters
    {
        /// <summary>
        /// ファイル名⇒単位フォルダ変換
        /// </summary>
        IConvertTo<string, IEnumerable<string>> ConvertToUnit { get; }

        /// <summary>
        /// 単位パスから読み込むデータを特定つまり不要に取得したデータをふるいにかける
        /// </summary>
        IConvertTo<IEnumerable<string>, IEnumerable<string>> FilterByWave { get; }

        /// <summary>
        /// 単位  ⇒ マーカー 
        /// </summary>
        IConvertTo<string, IEnumerable<IMarker>> ConvertToMarker { get; }

        /// <summary>
        /// 渡された単位から読み込んでいいのか検証し、変換を開始する。
        /// </summary>
        IConvertTo<IEnumerable<string>, IEnumerable<string>> ConvertToWave { get; }
    }

    /// <summary>
    /// Director that assembles an IOpenOrderFactoryBuilder and returns the factory it produces.
    /// </summary>
    public interface IOpenOrderFactoryDirector
    {
        /// <summary>
        /// Returns the factory that turns a command-line path into an open order. Failures come
        /// back as the Left side of an IEither and are not thrown. Each step through an
        /// IFuncWithError is checked by its Predicate, and ErrorMessage reports any step whose
        /// result fails that check.
        /// </summary>
        IOpenOrderFactory<string> Build();
    }
}
