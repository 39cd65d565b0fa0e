/*
 * Trims a file-open order to the files this form can display, and detaches a tile's graph from
 * synchronization. Each path is checked on its own; any failure shows every reason in one message
 * box and cancels the whole open. Otherwise the order's marker entries for those paths are
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VenusCore.Gears;
using Infragistics.Win.Misc;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Interface;
using VenusCommon.Controllers;
using VenusGraphController.UserControllers;

namespace Venus.Views
{
    public partial class VenusMain : Form
    {
        /// <summary>
        /// 選択されたファイルから表示可能ファイル以外を除いたリストを取得
        /// </summary>
        /// <param name="list2"></param>
        /// <returns></returns>
        private IEnumerable<VenusCore.Gears.Project.ProductOpen.OrderedFileAndMarkers> FilteredSuportedFiles(VenusCore.Gears.Project.ProductOpen.IOpenFileOrder list2)
        {
            var open = list2.FilePathList()
                .Select(item => new { item, res = CanOpenFilesWithReason(new string[] { item }) })
                .Select(a => new { res = a.res, item = a.item });

            // True when at least one path cannot be opened.
            var anyUnsupported = open.Any(x => !x.res.Item1);

            if (anyUnsupported)
            {
                // Each reason is followed by a newline, so failures A and B give "A\nB\n".
                var msg = open.Where(x => !x.res.Item1).Foldl(string.Empty, (ac, a) => ac + a.res.Item2 + Environment.NewLine);
                MsgBox.Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                // An empty array rather than null, so callers can enumerate the result without a
                // null check.
                return new VenusCore.Gears.Project.ProductOpen.OrderedFileAndMarkers[0];
            }

            // Entries are paired to paths by exact string match. Output follows path order, and
            // duplicate entries for one path all pass through.
            var res = open.SelectMany(item => list2.FileAndMarkers, (item, fam) => new { item, fam })
                          .Where(a => a.item.res.Item1).Where(a => a.fam.FilePath.Equals(a.item.item))
                          .Select(a => a.fam);

            return res.ToArray();
        }

        /// <summary>
        /// タイルのグラフコントロールを同期用のリストから削除
        /// </summary>
        /// <param name="tile"></param>
        private void RemoveSyncControl(UltraTile tile)
        {
            // Only the tile's first child is examined.
            var ctrl = tile.Controls[0] as TileMainGraph;
            if (ctrl == null) { return; }
            var gc = ctrl.GraphControl as ISyncGraphControl;
            if (gc != null) { VenusSynchro.Instance.Remove(gc); }
        }
    }
}
