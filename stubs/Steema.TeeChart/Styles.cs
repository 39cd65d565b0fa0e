// Stand-in for the TeeChart charting library: the series keep the points (X/Y values) and the colour the parts give them,
// with the look settings they set, so that a graph's computed values can be read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
    public enum TreatNullsStyle { Ignore, DoNotPaint, Skip }

    public enum PointerStyles { Rectangle, Circle, Triangle }

    public enum DrawAllPointsStyle { Ignore, MinMax }

    public enum ValueListOrder { None, Ascending, Descending }

    public enum ShapeStyles { Rectangle, Circle }

    public enum ShapeXYStyles { Pixels, Axis, AxisOrigin, Rectangle }

    public enum ArrowHeadStyles { None, Line, Solid }

    public enum ArrowHeadDirection { None, FromPoint, ToPoint }

    /// <summary>One list of values of a series (its X or its Y values).</summary>
    public class ValueList
    {
        double[] value = new double[0];

        public int Count { get; private set; }
        public string DataMember { get; set; }
        /// <summary>
        /// Only stored: points keep the order they were added in, whereas TeeChart keeps a value
        /// list whose Order is Ascending sorted as points are added.
        /// </summary>
        public ValueListOrder Order { get; set; }

        /// <summary>The values themselves, as an array exactly Count long.</summary>
        public double[] Value
        {
            get { if (value.Length != Count) Array.Resize(ref value, Count); return value; }
        }

        public double this[int index] { get { return value[index]; } }
        public double First { get { return value[0]; } }
        public double Last { get { return value[Count - 1]; } }

        internal void Add(double v)
        {
            if (Count == value.Length) Array.Resize(ref value, Math.Max(16, Count * 2));
            value[Count++] = v;
        }

        internal void Clear() { value = new double[0]; Count = 0; }
    }

    public class Series : TeeBase
    {
        public ValueList XValues { get; } = new ValueList { DataMember = "X" };
        public ValueList YValues => mandatory;
        public ValueList mandatory = new ValueList { DataMember = "Y" };

        bool active = true;

        public string Title { get; set; }
        public bool Active { get { return active; } set { active = value; RefreshSeries(); } }
        public bool Visible { get { return Active; } set { Active = value; } }
        public Color Color { get; set; } = Color.Red;
        public bool ColorEach { get; set; }
        public bool ShowInLegend { get; set; } = true;
        public int ZOrder { get; set; }
        public object Tag { get; set; }
        public Axis CustomHorizAxis { get; set; }
        public ChartBrush bBrush { get; } = new ChartBrush();
        public SeriesMarks Marks { get; } = new SeriesMarks();

        internal Axis GetHorizAxis { get { return CustomHorizAxis ?? Chart.Axes.Bottom; } }
        /// <summary>
        /// The vertical axis is always Left in this stub; TeeChart also lets a series use the right
        /// axis or a custom vertical axis.
        /// </summary>
        internal Axis GetVertAxis { get { return Chart.Axes.Left; } }

        public int Count { get { return mandatory.Count; } }

        public SeriesXYPoint this[int index] { get { return new SeriesXYPoint { X = XValues[index], Y = mandatory[index] }; } }

        /// <summary>Index of the first point inside the horizontal axis range, or -1.</summary>
        public int FirstDisplayedIndex() { return Displayed().DefaultIfEmpty(-1).First(); }

        public int LastDisplayedIndex() { return Displayed().DefaultIfEmpty(-1).Last(); }

        IEnumerable<int> Displayed()
        {
            double min = GetHorizAxis.Minimum, max = GetHorizAxis.Maximum;
            return Enumerable.Range(0, Count).Where(i => XValues[i] >= min && XValues[i] <= max);
        }

        public int Add(double x, double y)
        {
            AddPoint(x, y);
            RefreshSeries();
            return Count - 1;
        }

        void AddPoint(double x, double y)
        {
            XValues.Add(x);
            mandatory.Add(y);
        }

        public void Add(Array x, Array y)
        {
            for (int i = 0; i < x.Length; i++) AddPoint(Convert.ToDouble(x.GetValue(i)), Convert.ToDouble(y.GetValue(i)));
            RefreshSeries();
        }

        /// <summary>Adds a point per item, reading X and Y from the members named by the value lists' DataMember.</summary>
        public void Add(IEnumerable source)
        {
            foreach (object item in source) AddPoint(Member(item, XValues.DataMember), Member(item, mandatory.DataMember));
            RefreshSeries();
        }

        static double Member(object item, string name)
        {
            var t = item.GetType();
            var p = t.GetProperty(name);
            return Convert.ToDouble(p != null ? p.GetValue(item, null) : t.GetField(name).GetValue(item));
        }

        public void Clear()
        {
            XValues.Clear();
            mandatory.Clear();
            RefreshSeries();
        }

        /// <summary>Repaints the chart showing the series (called on each change of its points or state).</summary>
        public void RefreshSeries() { Chart?.Parent.Invalidate(); }
    }

    public class SeriesXYPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class SeriesMarks
    {
        public bool Visible { get; set; }
    }

    public class SeriesPointer
    {
        public PointerStyles Style { get; set; }
        public int HorizSize { get; set; } = 4;
        public int VertSize { get; set; } = 4;
        public bool Dark3D { get; set; } = true;
        public bool Draw3D { get; set; } = true;
        public ChartBrush Brush { get; } = new ChartBrush();
    }

    public class BaseLine : Series
    {
        public ChartPen LinePen { get; } = new ChartPen();
        public TreatNullsStyle TreatNulls { get; set; }
    }

    public class CustomPoint : BaseLine
    {
        public SeriesPointer Pointer { get; } = new SeriesPointer();
    }

    public class Line : CustomPoint { }

    public class Points : CustomPoint { }

    public class FastLine : BaseLine
    {
        public bool DrawAllPoints { get; set; } = true;
        public DrawAllPointsStyle DrawAllPointsStyle { get; set; }
        public bool TreatNaNAsNull { get; set; }
    }

    public class Bar : Series
    {
        public int BarWidthPercent { get; set; } = 70;
        public double Origin { get; set; }
        public bool UseOrigin { get; set; }
    }

    /// <summary>A rectangle from (X0, Y0) to (X1, Y1).</summary>
    public class Shape : Series
    {
        public ShapeStyles Style { get; set; }
        public ShapeXYStyles XYStyle { get; set; }
        public double X0 { get; set; }
        public double Y0 { get; set; }
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public ChartPen Pen { get; } = new ChartPen();
        public ChartBrush Brush { get; } = new ChartBrush();
    }

    public class Custom3DPalette : Series
    {
        public ChartPen Pen { get; } = new ChartPen();
    }

    /// <summary>A grid of coloured cells; here filled from a bitmap.</summary>
    public class ColorGrid : Custom3DPalette
    {
        public bool IrregularGrid { get; set; }
        public Bitmap Bitmap { get; set; }
    }
}
