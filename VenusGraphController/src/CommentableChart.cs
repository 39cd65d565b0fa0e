/*
 * A TeeChart time chart that turns mouse and key input into range, cursor and comment events. A
 * left press that misses every comment starts a drag; on release a zero-width drag counts as a
 * click and moves the cursor, while any other span, converted from pixels to bottom-axis values,
 * becomes either a new comment marker (comment mode) or the selecting range. Two ColorBands show
 * the selecting and the selected range, a CursorTool shows the cursor, and CommentBands hold the
 * markers. Arrow keys ask a handler to move the cursor, then report it like a click; Delete
 * removes the selected comment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart;
using Steema.TeeChart.Tools;
using VenusCore.Gears.Calculations.Actions;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// 時間グラフ用チャート。マウスのドラッグで選択範囲(マーカーモードではコメント)を作り、
    /// クリックでカーソルを置き、左右キーでカーソル移動を通知する。
    /// 選択中範囲(SelectingRange)と演算範囲(SelectedRange)は別々の帯で表示する。
    /// </summary>
    public class CommentableChart : TChart
    {
        /// <summary>
        /// Carries the marker of the comment band that has just become selected.
        /// </summary>
        public class SelectCommentEventArgs : EventArgs
        {
            public Marker Marker { get; private set; }
            public SelectCommentEventArgs(Marker marker) { Marker = marker; }
        }

        public event EventHandler<RangeChangeEventArgs<SelectRange>> ChangeSelectingRange;
        public event EventHandler<RangeChangeEventArgs<SelectRange>> AddCommentRange;
        public event EventHandler<RangeChangeEventArgs<SelectRange>> RemoveCommentRange;
        public event EventHandler<RangeChangeEventArgs<TPoint>> ChangeCursor;
        public event EventHandler<GEventArgs<Keys, int>> CursorMoving;
        public event EventHandler<SelectCommentEventArgs> SelectComment;

        /// <summary>
        /// Light blue band for the range being picked; the orange band below shows the confirmed
        /// calculation range.
        /// </summary>
        private readonly ColorBand selecting;
        private readonly ColorBand selected;
        private readonly CursorTool cursor;
        /// <summary>
        /// One band per comment marker, in the order added; Delete and ClearComment remove them
        /// from both this list and the chart tools.
        /// </summary>
        private readonly List<CommentBand> comments = new List<CommentBand>();
        private readonly List<ColorBand> markerBars = new List<ColorBand>();
        /// <summary>
        /// Pixel X where the current left drag started, or -1 when no drag is in progress.
        /// </summary>
        private int dragStartX = -1;

        public CommentableChart()
        {
            selecting = new ColorBand(Chart) { Axis = Axes.Bottom, Transparency = 70 };
            selecting.Brush.Color = Color.LightSkyBlue;
            selected = new ColorBand(Chart) { Axis = Axes.Bottom, Transparency = 50 };
            selected.Brush.Color = Color.Orange;
            cursor = new CursorTool(Chart) { Style = CursorToolStyles.Vertical, CursorClickTolerance = -1 };
            cursor.Pen.Color = Color.Red;
        }

        public ChannelContext channelContext { get; set; }
        public bool IsCommentMode { get; set; }
        public MarkerType CommentType { get; set; }
        public bool IsSmallSize { get; set; }

        /// <summary>十字カーソルにするか(縦線のみか)</summary>
        public bool IsCursorBoth
        {
            get { return cursor.Style == CursorToolStyles.Both; }
            set { cursor.Style = value ? CursorToolStyles.Both : CursorToolStyles.Vertical; }
        }

        /// <summary>
        /// Last position given to SetCursorPos; with a vertical-only cursor a click keeps CursorY
        /// unchanged.
        /// </summary>
        public long CursorX { get; private set; }
        public double CursorY { get; private set; }

        /// <summary>
        /// The band's double ends are truncated to long.
        /// </summary>
        public SelectRange SelectingRange { get { return new SelectRange((long)selecting.Start, (long)selecting.End); } }
        public SelectRange SelectedRange { get { return new SelectRange((long)selected.Start, (long)selected.End); } }

        /// <summary>
        /// Only moves the band and repaints; no ChangeSelectingRange is raised from here.
        /// </summary>
        public void SetSelectiongRange(SelectRange range)
        {
            selecting.Start = range.Start;
            selecting.End = range.End;
            Invalidate();
        }

        public void SetSelectRange(SelectRange range)
        {
            selected.Start = range.Start;
            selected.End = range.End;
            Invalidate();
        }

        /// <summary>選択中範囲を演算範囲に確定する</summary>
        public void SelectRange()
        {
            SetSelectRange(SelectingRange);
        }

        public void ClearSelecting()
        {
            // The band stays in the chart, collapsed to the range 0–0.
            SetSelectiongRange(new SelectRange(0, 0));
        }

        public void SetCursorPos(long x, double y, bool refresh)
        {
            CursorX = x;
            CursorY = y;
            cursor.XValue = x;
            cursor.YValue = y;
            // Pass refresh false to batch several updates before one repaint.
            if (refresh) Invalidate();
        }

        /// <summary>
        /// Creates a selectable, movable band that copies this chart's context and size flag at
        /// this moment, so later changes to them don't reach existing comments; it always returns
        /// true.
        /// </summary>
        public bool AddComment(Marker marker, bool isCreated)
        {
            var band = new CommentBand(Chart) { channelContext = channelContext, CanSelect = true, IsMovable = true, IsComment = true, IsSmallSize = IsSmallSize };
            band.Start = marker.SelectRange.Start;
            band.End = marker.SelectRange.End;
            band.Marker = marker;
            band.IsCreated = isCreated;
            band.SelectedChanged += (s, e) => { if (band.IsSelected && SelectComment != null) SelectComment(this, new SelectCommentEventArgs(band.Marker)); };
            band.ChangeRange += (s, e) =>
            {
                // Moving an edge writes the new range back into the marker, then reports it with
                // the marker and which edge moved.
                band.Marker.SelectRange = e.Range;
                if (ChangeSelectingRange != null) ChangeSelectingRange(this, new RangeChangeEventArgs<SelectRange>(e.Range, band.Marker, e.IsLeftSide));
            };
            comments.Add(band);
            Invalidate();
            return true;
        }

        /// <summary>
        /// 他のグラフで端を動かしたマーカーの反映。動かしていない側の端が一致するコメントがあれば
        /// その範囲を更新して false、なければ新しいコメントとして追加して true を返す。
        /// </summary>
        public bool AddComment(Marker marker, bool isLeftSide, bool isCreated)
        {
            // A match needs the same marker type and the edge that did not move equal. Example:
            // isLeftSide true, incoming 100–300: an existing 80–300 comment matches and becomes
            // 100–300 (returns false); an existing 80–250 does not, and a new comment is added
            // (returns true).
            var same = comments.FirstOrDefault(c => c.Marker.Type == marker.Type &&
                (isLeftSide ? c.Marker.SelectRange.End == marker.SelectRange.End : c.Marker.SelectRange.Start == marker.SelectRange.Start));
            if (same == null) return AddComment(marker, isCreated);
            // The existing band keeps its own Marker object; only its range is overwritten, the
            // incoming marker is not stored.
            same.Marker.SelectRange = marker.SelectRange;
            same.Start = marker.SelectRange.Start;
            same.End = marker.SelectRange.End;
            Invalidate();
            return false;
        }

        public void SetSelectComment(Marker marker)
        {
            // Selects every band whose Marker equals the given one; other bands' selection is left
            // as it is.
            foreach (var band in comments.Where(c => c.Marker == marker)) band.IsSelected = true;
        }

        public void ClearComment()
        {
            foreach (var band in comments)
            {
                // Each band is taken off the chart and disposed before the list is emptied.
                Tools.Remove(band);
                band.Dispose();
            }
            comments.Clear();
            Invalidate();
        }

        public void AddMarkerColorBar(Marker marker)
        {
            // Marker bars are plain, non-selectable bands kept apart from comments, so
            // ClearComment does not remove them.
            var bar = new ColorBand(Chart) { Axis = Axes.Bottom, Start = marker.SelectRange.Start, End = marker.SelectRange.End, Transparency = 60 };
            bar.Brush.Color = Color.MediumPurple;
            markerBars.Add(bar);
        }

        public void ClearMarkerColorBar()
        {
            foreach (var bar in markerBars) Tools.Remove(bar);
            markerBars.Clear();
        }

        /// <summary>演算範囲の帯を選択中の帯より前に描くよう並べ替える</summary>
        public void SortColorBand()
        {
            // Re-inserts the selected band directly after the selecting band in the tool list,
            // whatever tools were added between them.
            Tools.Remove(selected);
            Tools.Insert(Tools.IndexOf(selecting) + 1, selected);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press on an existing comment does not start a drag, leaving the band to handle its
            // own move.
            if (e.Button == MouseButtons.Left && !comments.Any(c => c.IsHitTest(e.X))) dragStartX = e.X;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // In comment mode the selecting band is not drawn during the drag; the span appears
            // only as a comment on release.
            if (dragStartX < 0 || e.Button != MouseButtons.Left || IsCommentMode) return;
            SetSelectiongRange(PixelRange(dragStartX, e.X));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releases that follow no started drag, such as a press on a comment, are ignored.
            if (dragStartX < 0) return;
            var start = dragStartX;
            // Cleared before any event is raised so a handler can't see a stale drag.
            dragStartX = -1;
            if (start == e.X)
            {
                // A cross cursor takes Y from the click; a vertical one keeps the previous Y.
                var y = IsCursorBoth ? Axes.Left.CalcPosPoint(e.Y) : CursorY;
                // The pixel X is converted to a bottom-axis value and truncated to long.
                SetCursorPos((long)Axes.Bottom.CalcPosPoint(e.X), y, true);
                if (ChangeCursor != null) ChangeCursor(this, new RangeChangeEventArgs<TPoint>(new TPoint(CursorX, CursorY)));
                return;
            }
            var range = PixelRange(start, e.X);
            if (IsCommentMode)
            {
                // The marker takes the current CommentType; listeners hear of it only after its
                // band exists.
                var marker = new Marker { SelectRange = range, Type = CommentType };
                AddComment(marker, true);
                if (AddCommentRange != null) AddCommentRange(this, new RangeChangeEventArgs<SelectRange>(range, marker));
            }
            else
            {
                SetSelectiongRange(range);
                if (ChangeSelectingRange != null) ChangeSelectingRange(this, new RangeChangeEventArgs<SelectRange>(range));
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Makes the arrow keys reach OnKeyDown instead of moving focus between controls.
            return keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Up and Down move the frequency of the two-way cursor, so they count only with it.
            if ((e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || IsCursorBoth && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)) && CursorMoving != null)
            {
                // Step count is 10 with Shift held, 1 otherwise.
                CursorMoving(this, new GEventArgs<Keys, int>(e.KeyCode, e.Shift ? 10 : 1));
                // The handler has put the cursor on its next point; it is reported as a click's is.
                if (ChangeCursor != null) ChangeCursor(this, new RangeChangeEventArgs<TPoint>(new TPoint(CursorX, CursorY)));
            }
            else if (e.KeyCode == Keys.Delete)
            {
                // Only the first selected band that is not being edited is removed per key press.
                var band = comments.FirstOrDefault(c => c.IsSelected && !c.IsEditing);
                if (band == null) return;
                comments.Remove(band);
                Tools.Remove(band);
                band.Dispose();
                Invalidate();
                // Raised after the band is disposed, using the marker it held.
                if (RemoveCommentRange != null) RemoveCommentRange(this, new RangeChangeEventArgs<SelectRange>(band.Marker.SelectRange, band.Marker));
            }
        }

        /// <summary>
        /// Orders the two pixels before converting, so a right-to-left drag gives the same range as
        /// left-to-right. Example: pixels 300 and 120 become CalcPosPoint(120) to
        /// CalcPosPoint(300), each truncated to long.
        /// </summary>
        private SelectRange PixelRange(int x1, int x2)
        {
            var a = (long)Axes.Bottom.CalcPosPoint(Math.Min(x1, x2));
            var b = (long)Axes.Bottom.CalcPosPoint(Math.Max(x1, x2));
            return new SelectRange(a, b);
        }
    }
}
