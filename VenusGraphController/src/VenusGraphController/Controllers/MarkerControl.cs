/*
 * Draws colored horizontal bars on a TeeChart chart to mark X ranges, through a single shared
 * instance returned by GetInstance. AddMarker picks a color from the marker type and detail,
 * builds a two-point Line series at a height below the left axis maximum that depends on the type,
 * and adds it to the chart. Sound, over/under and stored-data markers each get their own height so
 * their bars stack downward; user-customize and comment markers add nothing. DeleteAllMarker
 * empties the points of Line series but keeps the series on the chart. Line width and vertical
 * spacing are shared properties that Dispose returns to their defaults.
 */
using System;
using System.Drawing;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;

namespace VenusGraphController.Controllers
{
    public class MarkerControl : IDisposable
    {
        #region 定義

        /// <summary>
        /// マークタイプ用定数群
        /// </summary>
        public enum MarkerType:int
        {
            /// <summary>
            /// Drawn in slot 0, the top bar, always green.
            /// </summary>
            Type_Sound = 0,         // 音源種別情報
            /// <summary>
            /// Drawn in slot 1, red or gray depending on the detail.
            /// </summary>
            Type_OverUnder,         // 上下限値判定用
            /// <summary>
            /// Drawn in slot 2 with the import colors.
            /// </summary>
            Type_StoredData,        // 格納データ情報
            /// <summary>
            /// Has import colors in GetMarkColor, but AddMarker adds no series for it.
            /// </summary>
            Type_UserCustomize,     // インポートデータ情報
            Type_Comment,           // ユーザー入力コメント
        };

        /// <summary>
        /// マーカーパターン情報定義
        /// </summary>
        public enum MarkerDetail : int
        {
            /// <summary>
            /// The sound color comes from the type alone, so this detail does not change it.
            /// </summary>
            Mark_Sound =0,          // 音源

            /// <summary>
            /// Over and Under colors apply only together with Type_OverUnder.
            /// </summary>
            Mark_Over,              // 上限値判定
            Mark_Under,             // 下限値判定

            /// <summary>
            /// Import1 to Import4 map to pink, light blue, orange and yellow for stored-data and
            /// user-customize types.
            /// </summary>
            Mark_Import1,           // インポートデータ調整１ 選択範囲指定
            Mark_Import2,           // インポートデータ調整２ 選択範囲指定
            Mark_Import3,           // インポートデータ調整３ 選択範囲指定
            Mark_Import4,           // インポートデータ調整４ 選択範囲指定

            /// <summary>
            /// Olive, under the same types as the import details.
            /// </summary>
            Mark_SelectRange,       // フィルタ用
        };
        #endregion
        #region フィールド

        /// <summary>
        /// インスタンス生成
        /// </summary>
        private static MarkerControl m_instance;
        #endregion
        #region プロパティ

        /// <summary>
        /// マーカー線太さ
        /// </summary>
        public int _lineWidth { get; set; }
        /// <summary>
        /// マーカー線の開始点(Y座標)＝GraphのYの最大値の位置ーAdjustStartYで横線を引く
        /// </summary>
        public Double _adjustStartY { get; set; }
        /// <summary>
        /// マーカー線をどれくらい離すか
        /// </summary>
        public double _adjustLineInterval { get; set; }
        #endregion
        #region インターフェースメソッド

        /// <summary>
        /// Dispose restores the constructor defaults instead of releasing anything, and m_instance
        /// is kept, so GetInstance keeps returning this object.
        /// </summary>
        public void Dispose()
        {
            _lineWidth = 5;
            _adjustStartY = 500;
            _adjustLineInterval = 1000;
        }

        #endregion
        #region メソッド

        /// <summary>
        /// インスタンス取得メソッド
        /// </summary>
        /// <returns></returns>
        public static MarkerControl GetInstance()
        {
            if(m_instance == null)
            {
                // Created on first request; every later call returns the same object, so property
                // changes are seen by all callers.
                m_instance = new MarkerControl();
            }
            return m_instance;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private MarkerControl()
        {
            // マーカー線Defaultプロパティ設定
            _lineWidth = 5;
            // Defaults place the first bar 500 below the left axis maximum, with 1000 between
            // bars.
            _adjustStartY = 500;
            _adjustLineInterval = 1000;
        }

        /// <summary>
        /// マーク追加
        /// </summary>
        /// <param name="graph">グラフウィンドウ</param>
        /// <param name="markType">マークのタイプ</param>
        /// <param name="markDetail">マークの種別</param>
        /// <param name="valX_begin">時間開始範囲</param>
        /// <param name="valX_end">時間終端範囲</param>
        public void AddMarker(Chart graph, MarkerType markType, MarkerDetail markDetail, double valX_begin, double valX_end)
        {
            int markNumber = 0;

            // マーカーのタイプ判定後、座標格納用グラフに入れ込む
            switch(markType)
            {
                // 音源種別マーカーを描画する。
                case MarkerType.Type_Sound:
                    // With a left axis maximum of 10000 this bar sits at 9500; slot 1 gives 8500
                    // and slot 2 gives 7500.
                    markNumber = 0; //先頭から、0番目に追加
                    graph.Series.Add(CreateColorBar(graph, markNumber, GetMarkColor(markType, markDetail), valX_begin, valX_end));
                    break;
            
                // 上下限判定マーカーを描画する。
                case MarkerType.Type_OverUnder:
                    markNumber = 1; //先頭から、1番目に追加
                    graph.Series.Add(CreateColorBar(graph, markNumber, GetMarkColor(markType, markDetail), valX_begin, valX_end));
                    break;

                case MarkerType.Type_StoredData:        // 格納されているデータインポート時

                    markNumber = 2; //先頭から、2番目に追加
                    graph.Series.Add(CreateColorBar(graph, markNumber, GetMarkColor(markType, markDetail), valX_begin, valX_end));
                    break;

                case MarkerType.Type_UserCustomize:

                    // No series is added, so no bar appears for this type.
                    break;

                case MarkerType.Type_Comment:

                    break;
            }
        }

        public void DeleteAllMarker(Chart graph)
        {
            // The loop checks every series on the chart; Clear empties the
            // points of a Line series but leaves the series on the chart.
            for(int fChart = 0; fChart < graph.Series.Count; fChart++)
            {
                // 種別がマーカー(Line)の場合は削除
                if (graph.Series[fChart].GetType().Equals(typeof(Steema.TeeChart.Styles.Line)))
                {
                    // Each Line series is emptied, including Line series not created by AddMarker,
                    // while series of subclasses are skipped because the type must match exactly.
                    graph.Series[fChart].Clear();
                }
            }

        }
        #endregion
        #region privateメソッド

        /// <summary>
        /// MarkerDetailを判別しColorに変換して返却する
        /// </summary>
        /// <param name="markType"></param>
        /// <param name="markDetail"></param>
        /// <returns>Colorクラス</returns>
        private Color GetMarkColor( MarkerType markType,MarkerDetail markDetail)
        {
            Color retDetail = new Color();
            // Combinations not matched below, such as Type_OverUnder with Mark_Import1, stay
            // white.
            retDetail = Color.White;    // 該当なしはWhite

            // 音源種別
            if(markType == MarkerType.Type_Sound)
            {
                retDetail = Color.Green;
            }

            // 上下限判定用
            if (markType == MarkerType.Type_OverUnder)
            {
                switch (markDetail)
                {
                    case MarkerDetail.Mark_Over:
                        retDetail = Color.Red;
                        break;
                    case MarkerDetail.Mark_Under:
                        retDetail = Color.Gray;
                        break;
                }
            }
            // データインポート時使用
            if(markType == MarkerType.Type_StoredData || markType == MarkerType.Type_UserCustomize)
            {
                // Stored-data and user-customize markers share one color table.
                switch (markDetail)
                {
                    case MarkerDetail.Mark_Import1:
                        retDetail = Color.Pink;
                        break;
                    case MarkerDetail.Mark_Import2:
                        retDetail = Color.LightBlue;
                        break;
                    case MarkerDetail.Mark_Import3:
                        retDetail = Color.Orange;
                        break;
                    case MarkerDetail.Mark_Import4:
                        retDetail = Color.Yellow;
                        break;
                    case MarkerDetail.Mark_SelectRange:        // フィルタで使用
                        retDetail = Color.Olive;
                        break;
                }

            }
            return retDetail;
        }

        /// <summary>
        /// マーカーカラーバー生成
        /// </summary>
        /// <param name="graph">グラフウィンドウ</param>
        /// <param name="MarkIndex">上書きマーカー２番めの時に使用</param>
        /// <param name="BrushColor">マーカーカラー</param>
        /// <param name="valX_begin">表示開始点</param>
        /// <param name="valX_end">表示終端点</param>
        private Line CreateColorBar(Chart graph, int MarkIndex, Color BrushColor, double valX_begin, double valX_end)
        {
            // The height is fixed from the axis maximum at the time of the call; later axis
            // changes do not move an existing bar.
            double valY = (graph).Chart.Axes.Left.Maximum - _adjustStartY;        // 表示開始点決定

            // 線色
            Line lineSeries = new Line();
            lineSeries.Clear();                                 //リストをクリア
            lineSeries.Color = BrushColor;
            // With ColorEach off, the whole segment uses the single series color.
            lineSeries.ColorEach = false;
            lineSeries.LinePen.Color = BrushColor;
            lineSeries.TreatNulls = Steema.TeeChart.Styles.TreatNullsStyle.DoNotPaint;
            lineSeries.LinePen.Width = this._lineWidth;

            // ２本目以降のカラーバーは、間隔をあけて表示させるため
            valY -= (_adjustLineInterval * MarkIndex);

            // 配列に格納
            lineSeries.Add(valX_begin, valY);                   // 解析範囲左
            // Both points share valY, so the series draws one horizontal segment from valX_begin
            // to valX_end.
            lineSeries.Add(valX_end, valY);                     // 解析範囲右
            
            // 表示
            lineSeries.Visible = true;

            return lineSeries;
        }
        #endregion


    }
}
