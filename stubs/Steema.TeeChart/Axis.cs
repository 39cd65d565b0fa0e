// Stand-in for the TeeChart charting library: the axes keep the range, scale and labels the parts set, and
// convert between axis values and pixel positions from that range and the chart's size.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
    public delegate void GetAxisDrawLabelEventHandler(object sender, GetAxisDrawLabelEventArgs e);

    public class GetAxisDrawLabelEventArgs : EventArgs
    {
        public int X { get; set; }
        public int Y { get; set; }
        public string Text { get; set; }
    }

    public enum AxisLabelStyle { Auto, None, Value, Mark, Text }

    public enum AxisLabelAlign { Default, Opposite }

    public class Axes
    {
        public Axes(Chart chart)
        {
            Left = new Axis(false, false, chart);
            Right = new Axis(false, true, chart);
            Top = new Axis(true, true, chart);
            Bottom = new Axis(true, false, chart);
            Depth = new Axis(false, false, chart);
            DepthTop = new Axis(false, true, chart);
        }

        public Axis Left { get; private set; }
        public Axis Right { get; private set; }
        public Axis Top { get; private set; }
        public Axis Bottom { get; private set; }
        public Axis Depth { get; private set; }
        public Axis DepthTop { get; private set; }
        public CustomAxes Custom { get; } = new CustomAxes();
    }

    public class CustomAxes : List<Axis>
    {
        public new Axis Add(Axis axis) { base.Add(axis); return axis; }
    }

    public class Axis
    {
        double minimum, maximum;
        readonly bool otherSide;

        public Axis(bool horizontal, bool otherSide, Chart chart)
        {
            Horizontal = horizontal;
            this.otherSide = otherSide;
            Chart = chart;
        }

        public Chart Chart { get; private set; }
        public bool Horizontal { get; private set; }
        public bool Visible { get; set; } = true;
        public bool Logarithmic { get; set; }
        public double LogarithmicBase { get; set; } = 10;
        public bool AutomaticMinimum { get; set; } = true;
        public bool AutomaticMaximum { get; set; } = true;
        public bool Automatic { get { return AutomaticMinimum && AutomaticMaximum; } set { AutomaticMinimum = AutomaticMaximum = value; } }
        public double MaximumOffset { get; set; }
        public int MinorTickCount { get; set; } = 3;
        public double StartPosition { get; set; }
        public double EndPosition { get; set; } = 100;

        /// <summary>Pixel of the axis line: the plot area's bottom or left side, or the opposite side.</summary>
        public int Position
        {
            get { Rectangle r = Chart.ChartRect; return Horizontal ? (otherSide ? r.Top : r.Bottom) : (otherSide ? r.Right : r.Left); }
        }

        public ChartPen AxisPen { get; } = new ChartPen();
        public ChartPen Grid { get; } = new ChartPen(Color.Gray);
        public ChartPen MinorTicks { get; } = new ChartPen();
        public AxisLabels Labels { get; } = new AxisLabels();
        public Title Title { get; } = new Title();

        public event GetAxisDrawLabelEventHandler GetAxisDrawLabel;

        /// <summary>The set minimum, or the smallest value of the series on this axis while automatic.</summary>
        public double Minimum
        {
            get { return AutomaticMinimum && SeriesValues().Any() ? SeriesValues().Min() : minimum; }
            set { minimum = value; }
        }

        public double Maximum
        {
            get { return AutomaticMaximum && SeriesValues().Any() ? SeriesValues().Max() : maximum; }
            set { maximum = value; }
        }

        public void SetMinMax(double min, double max)
        {
            Automatic = false;
            minimum = min;
            maximum = max;
        }

        IEnumerable<double> SeriesValues()
        {
            return Chart.Series.Where(s => s.Active && (Horizontal ? s.GetHorizAxis : s.GetVertAxis) == this)
                .SelectMany(s => Horizontal ? s.XValues.Value : s.YValues.Value);
        }

        /// <summary>The range of this axis, by the names a horizontal (X) or vertical (Y) axis uses.</summary>
        public double MinXValue { get { return Minimum; } }
        public double MaxXValue { get { return Maximum; } }
        public double MinYValue { get { return Minimum; } }
        public double MaxYValue { get { return Maximum; } }

        /// <summary>Pixel where the axis starts: its left end, or its top end when vertical.</summary>
        public int IStartPos
        {
            get { Rectangle r = Chart.ChartRect; return Horizontal ? r.Left + (int)(r.Width * StartPosition / 100) : r.Top + (int)(r.Height * StartPosition / 100); }
        }

        public int IEndPos
        {
            get { Rectangle r = Chart.ChartRect; return Horizontal ? r.Left + (int)(r.Width * EndPosition / 100) : r.Top + (int)(r.Height * EndPosition / 100); }
        }

        double Scale(double v) { return Logarithmic ? Math.Log(v, LogarithmicBase) : v; }

        /// <summary>Value-to-pixel conversion for the axis range as it is now (the range is read once).</summary>
        internal Func<double, double> Mapper()
        {
            double min = Scale(Minimum), max = Scale(Maximum), start = IStartPos, end = IEndPos;
            return value =>
            {
                double f = max == min ? 0 : (Scale(value) - min) / (max - min);
                return start + (Horizontal ? f : 1 - f) * (end - start);
            };
        }

        /// <summary>Pixel position of an axis value.</summary>
        public int CalcPosValue(double value) { return (int)Math.Round(Mapper()(value)); }

        public int CalcXPosValue(double value) { return CalcPosValue(value); }

        public int CalcYPosValue(double value) { return CalcPosValue(value); }

        /// <summary>Axis value at a pixel position.</summary>
        public double CalcPosPoint(int pos)
        {
            double min = Scale(Minimum), max = Scale(Maximum);
            double f = IEndPos == IStartPos ? 0 : (double)(pos - IStartPos) / (IEndPos - IStartPos);
            if (!Horizontal) f = 1 - f;
            double v = min + f * (max - min);
            return Logarithmic ? Math.Pow(LogarithmicBase, v) : v;
        }

        /// <summary>
        /// Only the custom label items raise GetAxisDrawLabel in this stub, and no label text is
        /// drawn here; TeeChart raises it for every label it draws, automatic ones included.
        /// </summary>
        internal void RaiseDrawLabels()
        {
            if (GetAxisDrawLabel == null || !Visible) return;
            foreach (AxisLabelItem item in Labels.Items.ToArray())
            {
                int p = CalcPosValue(item.Value);
                GetAxisDrawLabel(this, new GetAxisDrawLabelEventArgs { X = Horizontal ? p : IStartPos, Y = Horizontal ? IEndPos : p, Text = item.Text });
            }
        }
    }

    public class AxisLabels
    {
        public bool Visible { get; set; } = true;
        public bool Exponent { get; set; }
        public int CustomSize { get; set; }
        public string ValueFormat { get; set; } = "#,##0.###";
        public AxisLabelStyle Style { get; set; }
        public AxisLabelAlign Align { get; set; }
        public Color Color { get; set; }
        public ChartFont Font { get; set; } = new ChartFont();
        public Bevel Bevel { get; } = new Bevel();
        public AxisLabelsItems Items { get; } = new AxisLabelsItems();
    }

    /// <summary>Custom labels: text shown at an axis value.</summary>
    public class AxisLabelsItems : List<AxisLabelItem>
    {
        public AxisLabelItem Add(double value) { return Add(value, value.ToString()); }

        public AxisLabelItem Add(double value, string text)
        {
            var item = new AxisLabelItem { Value = value, Text = text };
            Add(item);
            return item;
        }
    }

    public class AxisLabelItem
    {
        public double Value { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public ChartFont Font { get; set; } = new ChartFont();
    }
}
