/*
 * A user control holding two grids in a SplitContainer, the time grid in the left panel and the
 * frequency grid in the right. The constructor switches off built-in cell tooltips, sizes rows to
 * the font, attaches one DataGridTooltipExtension per grid and collapses the right panel so only
 * the time grid shows at first. Selection, cell value and mouse-down events of the frequency grid
 * are forwarded to the control's public events. Its checkbox edits are committed as soon as they
 * are clicked, and Up and Down wrap around the rows. The COL_ constants match the designer's
 * column order, where the columns at indexes 4 and 5 are hidden.
 */
using System;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// GraphController画面で使用するグリッドコントロール
    /// </summary>
    public partial class ListGrid : UserControl
    {
        #region 定義
        /// <summary>
        /// チェックボックス表示列番号
        /// </summary>
        public const int COL_CHECKBOX = 0;
        /// <summary>
        /// 名称表示列番号
        /// </summary>
        public const int COL_ITEM = 1;
        /// <summary>
        /// 色表示列番号
        /// </summary>
        public const int COL_COLOR = 2;
        /// <summary>
        /// 値表示列番号
        /// </summary>
        public const int COL_VALUE = 3;
        /// <summary>
        /// 未使用の列（実表には存在しません）
        /// </summary>
        public const int COL_HIDE = 4;
        /// <summary>
        /// 単位表示列番号
        /// </summary>
        public const int COL_UNIT = 5;
        #endregion
        #region フィールド
        /// <summary>
        /// ツールチップ表示補助
        /// </summary>
        private DataGridTooltipExtension[] tooltipHelpers;
        #endregion
        #region イベント
        /// <summary>
        /// 選択状態変更イベント(Freq用)
        /// </summary>
        public event EventHandler SelectionChangedFreqGrid;
        /// <summary>
        /// セル値変更イベント(Freq用)
        /// </summary>
        public event DataGridViewCellEventHandler CellValueChangedFreqGrid;
        /// <summary>
        /// マウスダウンイベント(Freq用)
        /// </summary>
        public event MouseEventHandler MouseDownFreqGrid;
        #endregion
        #region プロパティ
        /// <summary>
        /// 時間表示リストグリッド
        /// </summary>
        public DataGridView TimeGrid { get { return dgvTime; } }
        /// <summary>
        /// 周波数表示リストグリッド
        /// </summary>
        public DataGridView FreqGrid { get { return dgvFreq; } }
        /// <summary>
        /// 分離コンテナ
        /// </summary>
        public SplitContainer SplitCtr { get { return spc; } }
        /// <summary>
        /// アクティブなグリッド
        /// </summary>
        public DataGridView ActiveGrid
        {
            get
            {
                // Visible also reflects the parent chain, so before the control is shown, or while
                // Panel1 is collapsed, this returns the frequency grid.
                return dgvTime.Visible ? dgvTime : dgvFreq;
            }
        }
        #endregion
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ(引数なし)
        /// </summary>
        public ListGrid()
        {
            InitializeComponent();

            // Both grids share these settings because either one can be the active grid.
            TimeGrid.ShowCellToolTips = FreqGrid.ShowCellToolTips = false;
            // Mono draws no cell text in a row less than 4 pixels taller than the text's line; the
            // labels' Japanese lines are the tallest.
            TimeGrid.RowTemplate.Height = FreqGrid.RowTemplate.Height = TextRenderer.MeasureText("Ag実", TimeGrid.Font).Height + 4;

            // The array holds a reference to each helper for as long as the control lives, in the
            // same order as the grids.
            this.tooltipHelpers = new DataGridTooltipExtension[]{
                new DataGridTooltipExtension(this.TimeGrid),
                new DataGridTooltipExtension(this.FreqGrid),
            };

            // With Panel2 collapsed the time grid fills the whole control.
            spc.Panel2Collapsed = true;
        }

        #endregion
        #region 画面イベント
        /// <summary>
        /// データナビゲータグリッド値変更時イベント
        /// </summary>
        private void dgvFreq_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView grid = (DataGridView)sender;

            // CurrentCellAddress.X is the column index and is -1 when there is no current cell, so
            // only the checkbox column, the one editable column in the frequency grid, is handled.
            if (grid.CurrentCellAddress.X == COL_CHECKBOX)      // チェックボックスの列の場合
            {
                // Committing here makes CellValueChanged fire on the click itself, which in turn
                // raises CellValueChangedFreqGrid without waiting for the cell to lose focus.
                if (grid.IsCurrentCellDirty)
                {
                    // データグリッドビュー中のチェックボックスは値がセルから
                    // データグリッドビューに集計されるタイミングが遅いため
                    // 強制的にセルからデータリストに値を集計する
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }
        // キー入力のプレビューを行う判定を変更
        private void dgvFreq_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // 上下矢印キーをプレビュー処理するように変更
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // Marking the arrows as input keys makes sure KeyDown is raised for them so the
                // wrap-around below can run.
                e.IsInputKey = true;
            }
        }

        // 上下矢印キーで先頭行から末尾行へ、末尾行から先頭行へと
        // ループしながら移動するように変更
        private void dgvFreq_KeyDown(object sender, KeyEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;

            // With no current cell the arrows are left to the grid's normal handling.
            if (grid.CurrentCell == null)
            {
                return;
            }
            // With 5 rows, Up on row 0 moves to row 4 in the same column; because users cannot add
            // rows, the last row is always a real data row.
            if (e.KeyCode == Keys.Up && grid.CurrentCell.RowIndex == 0)
            {
                grid.CurrentCell = grid[grid.CurrentCell.ColumnIndex, grid.Rows.Count - 1];
                // Handled stops the grid from also applying its own arrow movement after the jump.
                e.Handled = true;
                return;
            }
            else if (e.KeyCode == Keys.Down && grid.CurrentCell.RowIndex == grid.Rows.Count - 1)
            {
                // Down on the last row returns to row 0, again keeping the column.
                grid.CurrentCell = grid[grid.CurrentCell.ColumnIndex, 0];
                e.Handled = true;
                return;
            }
        }
        /// <summary>
        /// 選択状態変更時イベント
        /// </summary>
        private void dgvFreq_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChangedFreqGrid != null)
            {
                // The grid itself is passed as sender, so subscribers can cast it back to
                // DataGridView.
                SelectionChangedFreqGrid(sender, e);
            }
        }
        /// <summary>
        /// セル値変更時イベント
        /// </summary>
        private void dgvFreq_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (CellValueChangedFreqGrid != null)
            {
                // Fires for every column, including the checkbox column committed above.
                CellValueChangedFreqGrid(sender, e);
            }
        }
        /// <summary>
        /// マウスクリック時イベント
        /// </summary>
        private void dgvFreq_MouseDown(object sender, MouseEventArgs e)
        {
            if (MouseDownFreqGrid != null)
            {
                // Subscribers can use the mouse position to hit-test the frequency grid.
                MouseDownFreqGrid(sender, e);
            }
        }
        #endregion
    }
}
