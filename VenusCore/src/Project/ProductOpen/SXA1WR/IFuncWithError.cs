using System;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    /// 変換と検証をラップしたインターフェース
    /// </summary>
    /// <typeparam name="Tin">入力型</typeparam>
    /// <typeparam name="Tout">出力型</typeparam>
    public interface IFuncWithError<Tin, Tout>
    {
        /// <summary>
        /// 異常発生情報
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// 変換処理結果の検証関数
        /// </summary>
        Func<Tout,bool> Predicate { get; }

        /// <summary>
        /// ここから関数が呼び出される
        /// </summary>
        IConvertTo<Tin, Tout> Converter { get; }
    }
}
