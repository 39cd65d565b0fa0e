/*
 * Lays out one TemplateGraph per template parameter in a table of equal cells, and passes each
 * graph's ChangeCalibrationInfo event outward with that graph's index. CreateTile clears and
 * disposes the previous graphs first, so calling it again rebuilds the layout.
 * SetCalibrationInfoIndex pushes a choice made elsewhere into one graph, chosen by index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VenusCore.Gears.Parameters;

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// テンプレートのグラフ一覧。テンプレートの各パラメータのグラフ(TemplateGraph)をグラフサイズに応じた列数で並べる。
    /// </summary>
    public class TemplateChild : UserControl
    {
        public delegate void ChangeCalibrationInfoEventHandler(object sender, int index);

        public event ChangeCalibrationInfoEventHandler ChangeCalibrationInfo;

        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill };
        private readonly List<TemplateGraph> tiles = new List<TemplateGraph>();

        public TemplateChild()
        {
            Controls.Add(table);
        }

        /// <summary>小さいグラフほど 1 行に多く並べる(小 3 列、中 2 列、大 1 列)</summary>
        public void CreateTile(Parameter[] parameters, GraphSize size)
        {
            ClearTile();
            // The size is cast to int: 0 gives 3 columns, 1 gives 2, and 2 or more gives 1.
            // Example: 5 parameters in 2 columns give rows = (5 + 1) / 2 = 3. Tiles fill row by
            // row, so tile 4 lands at column 0, row 2. An empty array still gives one row and no
            // tiles.
            int cols = Math.Max(1, 3 - (int)size);
            int rows = Math.Max(1, (parameters.Length + cols - 1) / cols);
            table.ColumnCount = cols;
            table.RowCount = rows;
            for (int c = 0; c < cols; c++) table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / cols));
            for (int r = 0; r < rows; r++) table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / rows));
            for (int i = 0; i < parameters.Length; i++)
            {
                var tile = new TemplateGraph(i, parameters[i]);
                tile.ChangeCalibrationInfo += (s, index) => { if (ChangeCalibrationInfo != null) ChangeCalibrationInfo(s, index); };
                tiles.Add(tile);
                table.Controls.Add(tile, i % cols, i / cols);
            }
        }

        public void ClearTile()
        {
            // Clear removes the tiles without disposing them, so they are disposed here. Clearing
            // the styles keeps repeated calls from adding more rows and columns.
            table.Controls.Clear();
            foreach (var tile in tiles) tile.Dispose();
            tiles.Clear();
            table.ColumnStyles.Clear();
            table.RowStyles.Clear();
        }

        /// <summary>他の画面で選んだ校正情報の使用/不使用を index 番目のグラフにも反映する</summary>
        public void SetCalibrationInfoIndex(object sender, int index)
        {
            // index must be valid in tiles; the indexer throws for any other value.
            tiles[index].SelectComboItem(((ComboBox)sender).SelectedIndex);
        }
    }
}
