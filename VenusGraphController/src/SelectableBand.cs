/*
 * Lets the user select, move and resize a shaded range on a chart's bottom axis, and reports the
 * finished range as whole numbers. Chart mouse events come through MouseEvent to private Down,
 * Move and Up handlers, which share the press point and the moving and sizing flags across one
 * drag. Edge resizing goes through the base tool's start and end lines, while a body drag shifts
 * both ends together. Each finished change is clamped into the channel's monitor range by
 * AjustColorBand before ChangeRange is raised, and selecting one band deselects the other bands on
 * the same chart.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart.Tools;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using Cursor = System.Windows.Forms.Cursor;

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// 平均化処理範囲設定クラス
    /// </summary>
    public class SelectableBand : ColorBand
    {
        /// <summary>
        /// Horizontal travel in pixels that must be exceeded before a press inside the band becomes
        /// a move; at zero, any nonzero travel starts one.
        /// </summary>
        private const int DRAG_WIDTH = 0;
        /// <summary>
        /// Pixel width inside each end that counts as an edge: for ends at pixels 100 and 200, the
        /// edges are 100–102 and 198–200 and the interior is 102–198.
        /// </summary>
        private const int DRAG_EDGE = 2;
        /// <summary>
        /// Last pointer position in a drag; each move step measures its shift from here and then
        /// replaces it.
        /// </summary>
        private System.Drawing.Point moveStartPoint;        // 移動開始座標
        private bool isMoving;                              // 移動フラグ
        /// <summary>
        /// Set once the pointer crosses an edge during a press, and it blocks a body move until
        /// MouseUp clears it.
        /// </summary>
        private bool isSizing;                              // サイズ変更フラグ

        public SelectableBand(Steema.TeeChart.Chart c) : base(c)
        {
            this.Axis = c.Axes.Bottom;
            this.Pen.Width = 1;
            this.Pen.Color = Color.Gray;
            this.Pen.Transparency = 50;
            this.Pen.Visible = true;
            // Releasing a dragged edge line ends here, so a resize is clamped and reported the
            // same way as a body move.
            this.StartLine.EndDragLine += StartLine_EndDragLine;
            this.EndLine.EndDragLine += EndLine_EndDragLine;
        }

        private void EndLine_EndDragLine(object sender)
        {
            this.AjustColorBand();
            // The casts truncate toward zero, so a band from 10.7 to 20.9 is reported as 10 to 20.
            RaiseChangeRange(new SelectRange((long)(new double[] { this.Start, this.End }).Min(), (long)(new double[] { this.Start, this.End }).Max()));
        }

        private void StartLine_EndDragLine(object sender)
        {
            this.AjustColorBand();
            RaiseChangeRange(new SelectRange((long)(new double[] { this.Start, this.End }).Min(), (long)(new double[] { this.Start, this.End }).Max()));
        }

        /// <summary>
        /// マウスイベント
        /// </summary>
        /// <param name="kind">マウスイベント種類</param>
        /// <param name="e">マウスイベント引数</param>
        /// <param name="c">cursor</param>
        protected override void MouseEvent(Steema.TeeChart.MouseEventKinds kind, System.Windows.Forms.MouseEventArgs e, ref Cursor c)
        {
            switch (kind)
            {
                case Steema.TeeChart.MouseEventKinds.Down: this.MouseDown(e); break;
                case Steema.TeeChart.MouseEventKinds.Move: this.MouseMove(e); break;
                case Steema.TeeChart.MouseEventKinds.Up: this.MouseUp(e); break;
            }
            // The base handler runs after these, so its line dragging still works unless a move
            // has turned AllowDrag off.
            base.MouseEvent(kind, e, ref c);
        }

        public bool IsHitTest(int pos)
        {
            // Compares in axis values, so the check includes both ends and does not depend on
            // which of Start and End is larger.
            double target = this.Axis.CalcPosPoint(pos);
            double start = (new double[] { this.Start, this.End }).Min();
            double end = (new double[] { this.Start, this.End }).Max();
            return start <= target && target <= end;
        }

        public bool IsHitTestWithoutEdge(int pos)
        {
            // Compares in pixels, so the edge margin stays two pixels whatever the axis scale.
            int start = this.Axis.CalcPosValue((new double[] { this.Start, this.End }).Min());
            int end = this.Axis.CalcPosValue((new double[] { this.Start, this.End }).Max());
            return start + DRAG_EDGE <= pos && pos <= end - DRAG_EDGE;
        }

        public bool IsHitTestEdge(int pos)
        {
            int start = this.Axis.CalcPosValue((new double[] { this.Start, this.End }).Min());
            int end = this.Axis.CalcPosValue((new double[] { this.Start, this.End }).Max());
            bool isFirstEdge = (start <= pos && pos <= start + DRAG_EDGE);
            bool isEndEdge = (end - DRAG_EDGE <= pos && pos <= end);
            return isFirstEdge || isEndEdge;
        }

        private void MouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            if (this.IsSmallSize) return;

            // A release inside the band selects it, without the on-chart check that MouseDown
            // applies.
            if (this.IsHitTest(e.X))
            {
                this.IsSelected = true;
            }
            if (this.isMoving)
            {
                this.AjustColorBand();
                RaiseChangeRange(new SelectRange((long)(new double[] { this.Start, this.End }).Min(), (long)(new double[] { this.Start, this.End }).Max()));
            }
            this.isSizing = false;
            this.isMoving = false;
            this.StartLine.AllowDrag = true;
            this.EndLine.AllowDrag = true;
        }





        private void MouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            if (this.IsSmallSize) return;

            // An edge hit turns the drag into a resize for the rest of the press, because isSizing
            // is cleared only on release.
            if (!(this.isMoving) && this.IsHitTestEdge(e.X))
            {
                this.moveStartPoint = e.Location;
                this.isSizing = true;
            }
            // The press point must lie in the band, and the current point must be in the interior
            // and on the plot area, so a drag that starts outside the band does not grab it.
            if (this.IsMovable && !(this.isMoving) && !(this.isSizing) && this.IsHitTest(this.moveStartPoint.X) && this.IsHitTestWithoutEdge(e.X) && DRAG_WIDTH < Math.Abs(e.X - this.moveStartPoint.X) && IsOnChart(e))
            {
                this.isMoving = true;
                // Disabling line drag keeps the base tool from also moving an edge line during a
                // body move.
                this.StartLine.AllowDrag = false;
                this.EndLine.AllowDrag = false;
            }
            if (this.isMoving)
            {
                // The shift is measured in axis values between the last and current pointer: if
                // they map to 10.0 and 12.5, a band at 20–30 becomes 22.5–32.5.
                double d = this.Axis.CalcPosPoint(e.X) - this.Axis.CalcPosPoint(this.moveStartPoint.X);
                this.Start = this.Start + d;
                this.End = this.End + d;
                this.AjustColorBand();
                this.moveStartPoint = e.Location;
            }
        }


        private void MouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
            if (this.IsSmallSize) return;

            // Selection follows each press, so a press outside the band or off the plot area
            // deselects it.
            this.IsSelected = IsHitTest(e.X) && this.IsOnChart(e);
            this.moveStartPoint = e.Location;
        }

        /// <summary>
        /// Puts Start at or below End and keeps the band inside channelContext's monitor range, so
        /// channelContext must be set before any drag ends.
        /// </summary>
        private void AjustColorBand()
        {
            double[] range = new double[] { this.Start, this.End };
            this.Start = range.Min();
            this.End = range.Max();

            // A band past one end is first slid back with its width kept, and the last checks trim
            // it if it is wider than the range: with a range of 0–100, -10–20 becomes 0–30 and
            // 90–120 becomes 70–100, while -10–150 slides to 0–160, then to -60–100, and is
            // trimmed to 0–100.
            double width = this.End - this.Start;
            //長さが同じまましっぽを探す
            if (channelContext.Parameter.MonitorSelectRange.Start > this.Start)
            {
                this.Start = channelContext.Parameter.MonitorSelectRange.Start;
                this.End = this.Start + width;
            }
            if (channelContext.Parameter.MonitorSelectRange.End < this.End)
            {
                this.End = channelContext.Parameter.MonitorSelectRange.End;
                this.Start = this.End - width;
            }

            if (this.Start < channelContext.Parameter.MonitorSelectRange.Start)
            {
                this.Start = channelContext.Parameter.MonitorSelectRange.Start;
            }
            if (this.End > channelContext.Parameter.MonitorSelectRange.End)
            {
                this.End = channelContext.Parameter.MonitorSelectRange.End;
            }
        }

        /// <summary>
        /// True only when the pointer maps inside both the bottom and left axis limits, ends
        /// included.
        /// </summary>
        private bool IsOnChart(System.Windows.Forms.MouseEventArgs e)
        {
            double x = this.Chart.Axes.Bottom.CalcPosPoint(e.X);
            double y = this.Chart.Axes.Left.CalcPosPoint(e.Y);
            if (x < this.Chart.Axes.Bottom.Minimum) return false;
            if (this.Chart.Axes.Bottom.Maximum < x) return false;
            if (y < this.Chart.Axes.Left.Minimum) return false;
            if (this.Chart.Axes.Left.Maximum < y) return false;
            return true;
        }

        #region Property 選択状態
        public event EventHandler SelectedChanged;
        protected void RaiseSelectedChanged()
        {
            if (SelectedChanged != null) this.SelectedChanged(this, EventArgs.Empty);
            OnSelectedChanged();
        }

        private bool isSelected = false;
        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                // Other bands are cleared before this one is judged, so asking to select a band
                // whose CanSelect is false leaves no band selected.
                if (value) SelectChange(this.Chart.Tools, this);
                bool selected = value && CanSelect;
                if (this.isSelected != selected)
                {
                    this.isSelected = selected;
                    this.Pen.Width = selected ? 2 : 1;
                }
                // Raised on every assignment, even when the state does not change.
                RaiseSelectedChanged();
            }
        }
        #endregion

        #region Property チャンネルコンテキスト

        public ChannelContext channelContext { get; set; }

        #endregion

        //IsSelectと違い、この値はコードから変更されるものではない
        #region Property 選択可能フラグ
        public bool CanSelect { get; set; }
        #endregion

        #region Property 移動可能フラグ
        /// <summary>
        /// Gates only the start of a body move; edge dragging through the lines does not depend on
        /// it.
        /// </summary>
        public bool IsMovable { get; set; }
        #endregion

        #region Property コメントフラグ
        public bool IsComment { get; set; }
        #endregion

        #region Property 枠サイズ小フラグ
        public bool IsSmallSize { get; set; }
        #endregion

        #region Property 文字列編集のためのパネル編集フラグ
        public virtual bool IsEditing
        {
            get { return false; }
        }
        #endregion

        #region Private static Method 選択状態変更
        private static void SelectChange(ToolsCollection tools, SelectableBand band)
        {
            foreach (object obj in (tools))
            {
                if (obj is SelectableBand)
                {
                    // The reference comparison skips the band being selected, and each cleared
                    // band raises its own SelectedChanged.
                    if ((band != obj)) ((SelectableBand)obj).IsSelected = false;
                }
            }
        }
        #endregion

        #region 期間選択

        /// <summary>
        /// 期間変更時
        /// </summary>
        public event EventHandler<RangeChangeEventArgs<SelectRange>> ChangeRange;

        /// <summary>
        /// 期間変更イベント発火
        /// </summary>
        protected virtual void RaiseChangeRange(SelectRange range)
        {
            if (this.ChangeRange != null)
            {
                this.ChangeRange(this, new RangeChangeEventArgs<SelectRange>(range, null, true));
            }
        }

        /// <summary>
        /// 選択イベント発火
        /// </summary>
        protected virtual void OnSelectedChanged()
        {
        }
        #endregion
    }
}
