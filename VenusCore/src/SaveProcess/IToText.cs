using System;

namespace VenusCore.Gears.SaveProcess
{
    /// <summary>
    /// Writes processed data to a tshort text file in a fixed order: the setting block, the calc
    /// block, and then the data lines taken from MakeSource. Cancel asks for a running export to
    /// stop, and GetProgress reports how far it has got.
    /// </summary>
    interface IToText
    {
        /// <summary>
        /// 設定情報編集
        /// </summary>
        /// <param name="builder">tshortファイル書き込む</param>
        /// <returns>設定情報の行数</returns>
        int MakeSettingBlockLines(System.IO.StreamWriter builder);

        /// <summary>
        /// 演算情報編集
        /// </summary>
        /// <param name="builder">tshortファイル書き込む</param>
        /// <returns>演算情報の行数</returns>
        int MakeCalcBlockLines(System.IO.StreamWriter builder);
        
        /// <summary>
        /// Builds the measurement data as pairs of a label and the values that go with it. The
        /// sequence is consumed through an enumerator passed to MakeTshortLines.
        /// </summary>
        System.Collections.Generic.IEnumerable<Tuple<string, System.Collections.Generic.IEnumerable<string>>> MakeSource();

        /// <summary>
        /// 2020/05/06 リファクタリング192番 カウントアップ役を分離
        /// </summary>
        /// <param name="builder">tshortファイル書き込む</param>
        /// <param name="lineCount">行数</param>
        /// <param name="source">測定データ</param>
        /// <returns>処理結果</returns>
        bool MakeTshortLines
        (
              System.IO.StreamWriter builder
            , int lineCount
            , System.Collections.Generic.IEnumerator<Tuple<string, System.Collections.Generic.IEnumerable<string>>> source
        );

        /// <summary>
        /// キャンセルフラグ
        /// </summary>
        void Cancel();

        /// <summary>
        /// 進捗率を取得します
        /// </summary>
        /// <returns>進捗率</returns>
        double GetProgress();
    }
}
