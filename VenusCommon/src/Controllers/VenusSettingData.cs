/*
 * Holds process-wide graph settings for the current project's channels in one shared object
 * obtained through GetInstance. RemakeSettingData fills the settingData list with graphData
 * entries built by initData, one per channel context starting at a given index, taken from
 * Core.Instance.Project. GetData, GetGraphData and SetData then read and replace entries by list
 * position. Graph keys of the form "CH<n>" are turned into positions by GetGraphNum, so the
 * key-based overloads depend on that format. Display and dialog flags are plain properties shared
 * through the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCommon.Project;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace VenusCommon.Controllers
{
    /// <summary>
    /// 設定データ
    /// </summary>
    public class VenusSettingData
    {
        #region transrate

        /// <summary>
        /// インスタンス
        /// </summary>
        private static VenusSettingData m_instance;

        /// <summary>
        /// Groups sample values for the X, Y and Z axes with a minimum and a maximum for each axis.
        /// </summary>
        public struct InputData
        {
            public double[] ValX;
            public double[] ValY;
            public double[] ValZ;
            public double MinX;
            public double MaxX;
            public double MinY;
            public double MaxY;
            public double MinZ;
            public double MaxZ;
        }

        /// <summary>
        /// 同期情報
        /// </summary>
        public struct SyncData
        {
            /// <summary>
            /// 同期フラグ
            /// </summary>
            public bool IsSyncGraph;
            /// <summary>
            /// 軸最小値
            /// </summary>
            public double AxesMinValue;
            /// <summary>
            /// 軸最大値
            /// </summary>
            public double AxesMaxValue;
            /// <summary>
            /// 反転機能の範囲開始地点
            /// </summary>
            public double SelectRangeStart;
            /// <summary>
            /// 反転機能の範囲終了地点
            /// </summary>
            public double SelectRangeEnd;
            /// <summary>
            /// カーソルX軸位置
            /// </summary>
            public double CursorXValue;
            /// <summary>
            /// カーソルY軸位置
            /// </summary>
            public double CursorYValue;
        }

        /// <summary>
        /// グラフデータ構造体
        /// </summary>
        public struct graphData
        {
            /// <summary>
            /// キー
            /// </summary>
            public string Key;

            /// <summary>
            /// 同期情報構造体
            /// </summary>
            public SyncData syncData;

            /// <summary>
            /// 校正情報が確定時に付加されているか
            /// </summary>
            public bool IsCalibraionInfo;

            /// <summary>
            /// 種類
            /// </summary>
            public int Graphtype;
        }

        #endregion

        #region Public Member Valiables
        /// <summary>
        /// 音圧レベル全チャンネル表示グラフのためのチャンネルデータの保管
        /// </summary>
        public VenusArrayList settingData = new VenusArrayList();
        #endregion

        #region プロパティ

        /// <summary>
        /// 日本語フラグ
        /// </summary>
        public bool IsJapanease
        {
            get;
            set;
        }

        /// <summary>
        /// wavファイル名
        /// </summary>
        public string WaveFileName
        {
            get;
            set;
        }

        /// <summary>
        /// グラフ上ダブルクリック時に任意グラフを取るため暫定レンジを
        /// 保持するためのパブリックフィールド
        /// if is_graph_range == true   入力感度対応部　処理しない
        /// if is_graph_range == false  入力感度対応部　処理する
        /// </summary>
        public Boolean IsGraphRage
        {
            get;
            set;
        }

        /// <summary>
        /// 選択チャンネル現在CHフィールド
        /// </summary>
        public ChannelContext activePanel
        {
            get;
            set;
        }

        /// <summary>
        /// 校正条件設定ダイアログ用フィールド
        /// </summary>
        public Boolean IsWizerd
        {
            get;
            set;
        }

        /// <summary>
        /// 音圧校正ダイアログ用フィールド
        /// </summary>
        public Boolean IsBatchWizerd
        {
            get;
            set;
        }

        /// <summary>
        /// 監視レンジの変化を知りたいフィールド
        /// </summary>
        public Boolean IsMonitorRange
        {
            get;
            set;
        }

        /// <summary>
        /// ユーザーマーカー一覧
        /// </summary>
        public Dictionary<int, string> UserMarkarList
        {
            get;
            set;
        }
        #endregion

        #region Public Method

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private VenusSettingData()
        {
            // UserMarkarList and activePanel are not assigned here, so both start as null until a
            // caller sets them.
            IsJapanease = false;
            WaveFileName = "";
            IsGraphRage = false;
            IsMonitorRange = false;
        }

        /// <summary>
        /// インスタンス取得
        /// </summary>
        /// <returns>取得したインスタンス</returns>
        public static VenusSettingData GetInstance()
        {
            // The object is created on the first call, and every later call returns it, so all
            // callers share settingData and the flags.
            if (m_instance == null)
            {
                m_instance = new VenusSettingData();
            }
            return m_instance;
        }

        /// <summary>
        /// settingData要素の活性状態を変更
        /// </summary>
        /// <param name="index">変更開始位置</param>
        public void RemakeSettingData(int index)
        {
            // An index of 0 rebuilds the list from scratch: it is cleared and an entry with an
            // empty key is put at position 0, so channel i lands at position i + 1. Any other
            // index appends the channels from that index onward without clearing. Example: with
            // three channel contexts and index 0, the list holds four entries, the empty-key entry
            // followed by keys "0", "1" and "2".
            if (index == 0)
            {
                settingData.Clear();
                settingData.Add(initData("", "", ""));
            }
            for (int i = index; i < Core.Instance.Project.ChContexts.Length; i++)
            {
                // The key is the channel context's array index as text, while the second argument
                // uses the parameter's Ch value plus one, so Ch 0 gives "CH1". The cast requires
                // each channel parameter to be a Template, or it throws InvalidCastException.
                settingData.Add(initData(i.ToString(), "CH" + (Core.Instance.Project.ChContexts[i].Parameter.Ch + 1).ToString(), ((Template)Core.Instance.Project.ChContexts[i].Parameter).SamplingRate.ToString()));
            }
        }

        /// <summary>
        /// グラフ情報を初期化
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="ch">チャネル</param>
        /// <param name="samplingrate">サンプリングレート</param>
        /// <returns>初期化後のグラフ情報</returns>
        private graphData initData(string key, string ch, string samplingrate)
        {
            // Each new entry has synchronisation on, range and cursor positions at zero, and graph
            // type 2, the same value GetGraphTypeKeyWithAnalyzeType returns by default.
            // IsCalibraionInfo keeps the struct default of false.
            graphData data = new graphData();
            data.Key = key;
            data.syncData = new SyncData();
            data.syncData.IsSyncGraph = true;
            // Both axis limits start at negative infinity rather than at a finite range, so code
            // reading them must handle that value before using it as an axis bound.
            data.syncData.AxesMinValue = double.NegativeInfinity;
            data.syncData.AxesMaxValue = double.NegativeInfinity;
            data.syncData.SelectRangeStart = 0;
            data.syncData.SelectRangeEnd = 0;
            data.syncData.CursorXValue = 0;
            data.syncData.CursorYValue = 0;
            data.Graphtype = 2;
            return data;
        }

        /// <summary>
        /// settingDataのデータを取得します。
        /// </summary>
        /// <param name="GraphNum">グラフ番号</param>
        /// <returns>settingData</returns>
        public graphData GetData(int GraphNum)
        {
            // Only a list with zero capacity yields an empty default graphData. Otherwise the
            // position goes straight to the list indexer, and the stored item is cast to
            // graphData.
            if (settingData.Capacity == 0)
            {
                return new graphData();
            }
            else
            {
                return (graphData)settingData[GraphNum];
            }
        }

        /// <summary>
        /// グラフ番号を取得
        /// </summary>
        /// <param name="GraphKey">グラフキー</param>
        /// <returns>番号</returns>
        public int GetGraphNum(string GraphKey)
        {
            int num = 0;
            // Every "CH" is stripped and the rest is parsed as a decimal integer, so "CH3" gives
            // 3. A key such as "CHA" makes Convert.ToInt32 throw FormatException, and a null key
            // throws from Replace.
            num = Convert.ToInt32(GraphKey.Replace("CH", string.Empty));
            return num;
        }

        /// <summary>
        /// settingDataに値をセットします。
        /// </summary>
        /// <param name="GraphNum">グラフ番号</param>
        /// <param name="set">抽出するサンプル位置</param>
        public void SetData(int GraphNum, graphData set)
        {
            // graphData is a struct, so changes made to a value returned by GetData or
            // GetGraphData take effect only after it is written back here.
            settingData[GraphNum] = set;
        }

        /// <summary>
        /// 現在表示するグラフかどうか
        /// </summary>
        /// <param name="GraphKey">グラフキー</param>
        /// <returns>true</returns>
        public bool IsCurrentGraph(string GraphKey)
        {
            // The key is converted with GetGraphNum first, so a malformed key throws before the
            // numeric overload runs.
            return IsCurrentGraph(GetGraphNum(GraphKey));
        }

        /// <summary>
        /// 現在表示するグラフかどうか
        /// </summary>
        /// <param name="GraphNum">グラフ番号</param>
        /// <returns>true</returns>
        public bool IsCurrentGraph(int GraphNum)
        {
            bool ret = false;
            return ret;
        }

        /// <summary>
        /// 存在チェック
        /// </summary>
        /// <param name="GraphKey">グラフキー</param>
        /// <returns>true: 存在する, false: 存在しない</returns>
        public bool IsExistsGraphData(string GraphKey)
        {
            // A null list gives false instead of an exception.
            if (settingData == null)
            {
                return false;
            }
            return settingData.Contains(GraphKey);
        }

        /// <summary>
        /// 存在チェック
        /// </summary>
        /// <param name="GraphNum">グラフ番号</param>
        /// <returns>true: 存在する, false: 存在しない</returns>
        public bool IsExistsGraphData(int GraphNum)
        {
            // The key is built as "CH" followed by the number, so 2 is looked up as "CH2".
            return settingData.Contains("CH" + Convert.ToString(GraphNum));
        }

        /// <summary>
        /// グラフデータを取得
        /// </summary>
        /// <param name="GraphKey">グラフキー</param>
        /// <returns>グラフデータ</returns>
        public graphData GetGraphData(string GraphKey)
        {
            // GetGraphNum turns "CH2" into 2, which is then used directly as the list position.
            return GetGraphData(this.GetGraphNum(GraphKey));
        }

        /// <summary>
        /// グラフデータを取得
        /// </summary>
        /// <param name="GraphNum">グラフ番号</param>
        /// <returns>グラフデータ</returns>
        public graphData GetGraphData(int GraphNum)
        {
            // There is no empty-list fallback as in GetData; the stored entry is cast to graphData
            // directly.
            return ((graphData)settingData[GraphNum]);
        }

        /// <summary>
        /// グラフの解析タイプから、設定ファイルのグラフタイプキーへ変換
        /// </summary>
        /// <param name="AnalyzeType">解析タイプ</param>
        /// <returns>設定ファイルのグラフタイプキー</returns>
        public int GetGraphTypeKeyWithAnalyzeType(string AnalyzeType)
        {
            // Any analysis type not listed keeps the default 2. Only the spectrogram label yields
            // 3, while the amplitude waveform, level waveform and band level labels give 2
            // explicitly. Matching is exact and case-sensitive, and a null argument matches no
            // case and also returns 2.
            int ret = 2;
            switch (AnalyzeType)
            {
                case "振幅波形":
                    ret = 2;
                    break;

                case "レベル波形":
                    ret = 2;
                    break;

                case "バンドレベル":
                    ret = 2;
                    break;

                case "スペクトログラム":
                    ret = 3;
                    break;
            }
            return ret;
        }
        #endregion
    }
}
