using System.Collections.Generic;

namespace VenusCore.Gears.Project
{
    /// <summary>
    /// グループファイル情報を表現するインターフェースです。
    /// </summary>
    public interface IGroupFileInfo
    {
        /// <summary>
        /// グループファイルが存在するフォルダのパス 任意の処理に反映させる為使用する
        /// </summary>
        string FilePath { get; }

        /// <summary>
        /// グループファイル名を取得します ファイル名の取得で便利
        /// </summary>
        string GrpName { get; }

        /// <summary>
        /// 1つに連結された出力済グループファイルを構成する出力前の粒度の指定ファイルを取得します
        /// </summary>
        IEnumerable<string> GrpFiles { get; }
    }
}
