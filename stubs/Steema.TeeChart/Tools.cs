// Stand-in for the TeeChart charting library: the chart tools (colour band, cursor, annotation) keep the
// positions the parts set and follow the mouse as the user drags them, raising the tools' events.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart.Tools
{
    public delegate void ColorLineToolOnDragEventHandler(object sender);

    public enum CursorToolStyles { Horizontal, Vertical, Both }

    public enum SnapStyle { None, Horizontal, Vertical, Both }

    public class Tool : TeeBase
    {
        public Tool() { }

        /// <summary>A tool made with a chart is added to its tools.</summary>
        public Tool(Chart c) { c.Tools.Add(this); }

        public bool Active { get; set; } = true;

        protected virtual void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c) { }

        internal void DoMouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c) { MouseEvent(kind, e, ref c); }
    }

    public class ToolsCollection : List<Tool>
    {
        readonly Chart chart;
        internal ToolsCollection(Chart chart) { this.chart = chart; }

        public new Tool Add(Tool tool) { tool.Chart = chart; base.Add(tool); return tool; }
    }

    /// <summary>One edge line of a colour band; the user drags it with the mouse.</summary>
    public class ColorLine
    {
        internal bool Dragging;
        /// <summary>An inactive line cannot be dragged.</summary>
        public bool Active { get; set; } = true;
        public bool AllowDrag { get; set; } = true;
        public event EventHandler DragLine;
        public event ColorLineToolOnDragEventHandler EndDragLine;
        internal void RaiseDrag() { DragLine?.Invoke(this, EventArgs.Empty); }
        internal void RaiseEndDrag() { EndDragLine?.Invoke(this); }
    }

    /// <summary>A band over an axis range from Start to End.</summary>
    public class ColorBand : Tool
    {
        public ColorBand() { }
        public ColorBand(Chart c) : base(c) { }

        public Axis Axis { get; set; }
        public double Start { get; set; }
        public double End { get; set; }
        public ChartPen Pen { get; } = new ChartPen();
        public ChartBrush Brush { get; } = new ChartBrush();
        public int Transparency { get; set; }
        public bool DrawBehind { get; set; } = true;
        public bool ResizeStart { get; set; }
        public bool ResizeEnd { get; set; }
        public ColorLine StartLine { get; } = new ColorLine();
        public ColorLine EndLine { get; } = new ColorLine();

        /// <summary>Drags an edge line that the press caught (within 3 pixels).</summary>
        protected override void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
        {
            if (Axis == null) return;
            int pos = Axis.Horizontal ? e.X : e.Y;
            if (kind == MouseEventKinds.Down && e.Button == MouseButtons.Left)
            {
                StartLine.Dragging = StartLine.Active && StartLine.AllowDrag && Math.Abs(pos - Axis.CalcPosValue(Start)) <= 3;
                EndLine.Dragging = !StartLine.Dragging && EndLine.Active && EndLine.AllowDrag && Math.Abs(pos - Axis.CalcPosValue(End)) <= 3;
            }
            else if (kind == MouseEventKinds.Move && (StartLine.Dragging || EndLine.Dragging))
            {
                if (StartLine.Dragging) Start = Axis.CalcPosPoint(pos); else End = Axis.CalcPosPoint(pos);
                (StartLine.Dragging ? StartLine : EndLine).RaiseDrag();
            }
            else if (kind == MouseEventKinds.Up && (StartLine.Dragging || EndLine.Dragging))
            {
                ColorLine line = StartLine.Dragging ? StartLine : EndLine;
                StartLine.Dragging = EndLine.Dragging = false;
                line.RaiseEndDrag();
            }
        }
    }

    /// <summary>A cursor line at XValue (and YValue); the user drags it unless its click tolerance is negative.</summary>
    public class CursorTool : Tool
    {
        bool dragging;

        public CursorTool() { }
        public CursorTool(Chart c) : base(c) { }

        public CursorToolStyles Style { get; set; } = CursorToolStyles.Both;
        public ChartPen Pen { get; } = new ChartPen();
        public Series Series { get; set; }
        public bool Snap { get; set; }
        public SnapStyle SnapStyle { get; set; }
        public int CursorClickTolerance { get; set; } = 3;
        public double XValue { get; set; }
        public double YValue { get; set; }

        protected override void MouseEvent(MouseEventKinds kind, MouseEventArgs e, ref Cursor c)
        {
            Axis h = Chart.Axes.Bottom;
            if (kind == MouseEventKinds.Down)
                dragging = e.Button == MouseButtons.Left && Style != CursorToolStyles.Horizontal && Math.Abs(e.X - h.CalcPosValue(XValue)) <= CursorClickTolerance;
            else if (kind == MouseEventKinds.Move && dragging)
                XValue = h.CalcPosPoint(e.X);
            else if (kind == MouseEventKinds.Up)
                dragging = false;
        }
    }

    public class Callout
    {
        public int XPosition { get; set; }
        public int YPosition { get; set; }
        public int Transparency { get; set; }
        public ChartPen Arrow { get; } = new ChartPen();
        public ArrowHeadStyles ArrowHead { get; set; }
        public ArrowHeadDirection ArrowHeadDirection { get; set; }
        public int ArrowHeadSize { get; set; }
    }

    /// <summary>A text box on the chart that the user can edit in place.</summary>
    public class Annotation : Tool
    {
        private TextBox edit;

        public Annotation() { }
        public Annotation(Chart c) : base(c) { }

        public string Text { get; set; } = "";
        public bool AllowEdit { get; set; } = true;
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Callout Callout { get; } = new Callout();

        /// <summary>Opens a text box over the annotation, on the chart's control.</summary>
        public void StartEdit()
        {
            EndEdit();
            edit = new TextBox { Multiline = true, Text = Text, Bounds = new Rectangle(Left, Top, Width, Height) };
            Chart.Parent.Controls.Add(edit);
            edit.Focus();
        }

        public void EndEdit()
        {
            if (edit == null) return;
            Text = edit.Text;
            edit.Parent?.Controls.Remove(edit);
            edit.Dispose();
            edit = null;
        }
    }
}
