/*
 * Draws a fixed-layout filter response sketch scaled to the control's client area. A sloped or
 * flat high-pass segment sits on the left and a low-pass segment on the right, with connecting
 * plateau lines, vertical guides, arrowed axes and optional frequency labels. Every coordinate is
 * a fraction of the current width or height, so resizing just rescales the picture. Each property
 * setter and OnResize calls Invalidate, so OnPaint always redraws from the four stored values.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using VenusCore.Gears.Parameters;
using System.Drawing.Drawing2D;

namespace VenusGraphController.UserControllers
{
    public class AnalysisFilterGraph : UserControl
    {
        /// <summary>
        /// Disposed in Dispose only when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>Hpf 주파수</summary>
        double hpfFreq;
        /// <summary>Lpf 주파수</summary>
        double lpfFreq;
        /// <summary>Hpf 타입</summary>
        int hpfType;
        /// <summary>Lpf 타입</summary>
        int lpfType;

        /// <summary>
        /// Drives only the label under the left guide; a value of zero or less hides that label.
        /// </summary>
        public double HpfFreq
        {
            get { return hpfFreq; }
            set { hpfFreq = value; Invalidate(); }
        }

        public double LpfFreq
        {
            get { return lpfFreq; }
            set { lpfFreq = value; Invalidate(); }
        }
        /// <summary>
        /// Stored as a position in Enum.GetValues order, which sorts by underlying value. The
        /// getter maps that position back to a member, and the default position 0 reads back as the
        /// first member.
        /// </summary>
        public Attenuation HpfType
        {
            get { return (Attenuation)Enum.GetValues(typeof(Attenuation)).GetValue(hpfType); }
            // Array.IndexOf finds the member's position in the sorted values array. OnPaint uses
            // that position as a slope step count.
            set { hpfType = Array.IndexOf(Enum.GetValues(typeof(Attenuation)), value); Invalidate(); }
        }
        public Attenuation LpfType
        {
            get { return (Attenuation)Enum.GetValues(typeof(Attenuation)).GetValue(lpfType); }
            set { lpfType = Array.IndexOf(Enum.GetValues(typeof(Attenuation)), value); Invalidate(); }
        }

        /// <summary>ToolTip 컨트롤</summary>
        ToolTip tip;

        /// <summary>Dispoes resources used for the control</summary>
        /// <param name="disposing">Whether managed/unmanaged resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components before the base control cleans up its
            // own handle and children.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialize Component

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisFilterGraph));
            SuspendLayout();
            // 
            // AnalysisFilterGraph
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "AnalysisFilterGraph";
            Size = new System.Drawing.Size(330, 150);
            ResumeLayout(false);
        }
        #endregion

        public AnalysisFilterGraph()
        {
            InitializeComponent();
            // Buffering avoids flicker, since every property change and resize triggers a full
            // repaint.
            DoubleBuffered = true;
        }

        /// <summary>Overrides the OnPaintBackground function to set the brush to a transparent background.</summary>
        /// <param name="e">Contains event data.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            e.Graphics.FillRectangle(Brushes.Transparent, this.ClientRectangle);
        }

        /// <summary>OnResize 처리</summary>
        /// <param name="e">이벤트 인자</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }
        /// <summary>Paint 처리</summary>
        /// <param name="e">이벤트 인자</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            //graph
            int borderWidth = 0;
            // Doubles as the arrowed axis pen width and as the pixel gap between the bottom axis
            // and the frequency labels.
            int textHeight = 6;
            int penWidth = 4;
            int graphWidth = 2;
            //graph (x, y)left and bottom margin
            double marginWidthRate = 0.2;
            double marginHeightRate = 0.2;
            //graph (left, top)titleMargin
            double titleMarginWidthRate = 0.1; // Left Position
            double titleMarginHeightRate = 0.1; // Height Position
            //graph (x, y) width and height
            double graphRectHeightRate = 0.4;
            double graphRectWidthRate = 0.4;
            //Filter area
            double selectAreaWidthRate = 0.6;
            double selectAreaHeightRate = 0.4;
            // Fraction of each side region used for the slope end points; the rest is left as edge
            // margin.
            double atenuationMarginRate = 0.9;

            using (var borderPen = new Pen(Color.Black, borderWidth))
            using (var axisPen = new Pen(Color.Black, textHeight))
            using (var hpfPen = new Pen(Color.Blue, penWidth))
            using (var lpfPen = new Pen(Color.Red, penWidth))
            using (var lowerShelbyPen = new Pen(Color.Purple, penWidth))
            using (var graphPen = new Pen(Color.Black, graphWidth))
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                // The arrow goes on each axis's end point: the right end of the bottom axis and
                // the top end of the left axis.
                axisPen.EndCap = LineCap.ArrowAnchor;                

                //HPF
                double hpfY0 = ClientRectangle.Height * graphRectHeightRate;
                double hpfX0 = ClientRectangle.Width * graphRectWidthRate;
                // For db6 the end point stays at plateau height, so the HPF line is drawn flat to
                // the left margin. For other types it drops to the bottom axis.
                double hpfY1 = HpfType == Attenuation.db6 ? hpfY0 
                    : ClientRectangle.Height * (1f - marginHeightRate);
                double hpfSelectionArea = graphRectWidthRate - titleMarginWidthRate;
                double hpfAtenuationRectArea = hpfSelectionArea * atenuationMarginRate;
                double nonLinearSelectionAreaHPF = hpfSelectionArea * selectAreaHeightRate;
                double hpfAtenuationRectMarginSize = (hpfAtenuationRectArea - nonLinearSelectionAreaHPF) / 3; 
                // For the default 330x150 size, the side region is 0.3 wide, its steep part is
                // 0.12 and each step is (0.27-0.12)/3 = 0.05. Position 1 ends at 0.22 (x = 72.6)
                // and position 2 at 0.27 (x = 89.1). All run from (132, 60) down to y = 120, so
                // higher positions give a steeper, shorter slope.
                double lowerShelbyStartPosition = HpfType == Attenuation.db6 ? titleMarginWidthRate 
                    : titleMarginWidthRate + nonLinearSelectionAreaHPF + hpfAtenuationRectMarginSize * (hpfType - 1);
                double hpfXPosition = ClientRectangle.Width * lowerShelbyStartPosition;
                //draw
                e.Graphics.DrawLine(lpfPen, (float)hpfX0, (float)hpfY0, (float)hpfXPosition, (float)hpfY1);

                //LPF
                double lpfY0 = ClientRectangle.Height * graphRectHeightRate;
                double lpfX0 = ClientRectangle.Width * selectAreaWidthRate;
                double lpfY1 = LpfType == Attenuation.db6 ? lpfY0
                    : ClientRectangle.Height * (1f - marginHeightRate);
                double upperShelbySelectAreaMargin = 1.0 - titleMarginHeightRate - selectAreaWidthRate;
                double upperShelbySelectArea = upperShelbySelectAreaMargin * atenuationMarginRate;
                double nonLinearSelectionAreaLPF = upperShelbySelectAreaMargin * selectAreaHeightRate;
                double lpfAtenuationRectMarginSize = (upperShelbySelectArea - nonLinearSelectionAreaLPF) / 3;
                // This mirrors the HPF case, measured leftward from the 0.9 edge. At 330 wide,
                // position 1 ends at 0.78 (x = 257.4) and db6 ends flat at 0.9 (x = 297). The line
                // always starts at (198, 60).
                double upperShelbyStartPosition = LpfType == Attenuation.db6 ? 1f - titleMarginHeightRate
                    : (1.0 - titleMarginHeightRate - nonLinearSelectionAreaLPF) - lpfAtenuationRectMarginSize * (lpfType - 1);
                double lpfXPosition = ClientRectangle.Width * upperShelbyStartPosition;
                //draw
                e.Graphics.DrawLine(hpfPen, (float)lpfX0, (float)lpfY0, (float)lpfXPosition, (float)lpfY1);

                //String Message ViewPort HPF
                if (HpfFreq > 0.0)
                {
                    // Formats to one decimal place; for example, 50 becomes "50.0 Hz".
                    string hpfString = string.Format("{0:0.0} Hz", HpfFreq);
                    SizeF hpfstringSize = e.Graphics.MeasureString(hpfString, Font);
                    // Subtracting the measured width right-aligns the label so it ends exactly at
                    // the left vertical guide.
                    double hpfStringPosition = (ClientRectangle.Width * graphRectWidthRate) - hpfstringSize.Width;
                    double hpfStringYPosition = (ClientRectangle.Height * (1f - marginHeightRate)) + textHeight;
                    e.Graphics.DrawString(hpfString, Font, Brushes.Black, (float)hpfStringPosition, (float)hpfStringYPosition);
                }

                //String Message ViewPort LPF
                if (LpfFreq > 0.0)
                {
                    string lpfString = string.Format("{0:0.0} Hz", LpfFreq);
                    SizeF lpfstringSize = e.Graphics.MeasureString(lpfString, Font);
                    // Left-aligned at the right vertical guide, so the two labels sit on either
                    // side of the gap between the guides.
                    double lpfStringPosition = (ClientRectangle.Width * selectAreaWidthRate);
                    double lpfStringYPosition = (ClientRectangle.Height * (1f - marginHeightRate)) + textHeight;
                    e.Graphics.DrawString(lpfString, Font, Brushes.Black, (float)lpfStringPosition, (float)lpfStringYPosition);
                }
                //bottom and hpf right Axis Graph
                double bottomHpfY0 = ClientRectangle.Height * graphRectHeightRate;
                double bottomHpfY1 = ClientRectangle.Height * (1 - marginHeightRate); ;
                double HpfX0 = ClientRectangle.Width * graphRectWidthRate;
                // The vertical guide at the HPF corner runs from plateau height (y = 60) to the
                // bottom axis (y = 120) at the default size.
                e.Graphics.DrawLine(graphPen, (float)HpfX0, (float)bottomHpfY0, (float)HpfX0, (float)bottomHpfY1);
                //bottom and lpf left Axis Graph
                double bottomLpfY0 = ClientRectangle.Height * graphRectHeightRate;
                double bottomLpfY1 = ClientRectangle.Height * (1 - marginHeightRate); ;
                double bottomLpfX0 = ClientRectangle.Width * selectAreaWidthRate;
                e.Graphics.DrawLine(graphPen, (float)bottomLpfX0, (float)bottomLpfY0, (float)bottomLpfX0, (float)bottomLpfY1);
                //left Axis Graph
                double graphLeftY0 = ClientRectangle.Height * graphRectHeightRate;
                double graphLeftX0 = ClientRectangle.Width * titleMarginWidthRate;
                double graphLeftX1 = ClientRectangle.Width * graphRectWidthRate;
                // The left plateau runs from the left margin to the HPF corner, overlapping the
                // flat HPF line when its type is db6.
                e.Graphics.DrawLine(hpfPen, (float)graphLeftX0, (float)graphLeftY0, (float)graphLeftX1, (float)graphLeftY0);
                //right Axis Graph
                double graphRightY0 = ClientRectangle.Height * graphRectHeightRate;
                double graphRightX0 = ClientRectangle.Width * graphRectWidthRate;
                double graphRightX1 = ClientRectangle.Width * selectAreaWidthRate;
                // This middle plateau joins the two corners and is drawn whatever the filter types
                // are.
                e.Graphics.DrawLine(lowerShelbyPen, (float)graphRightX0, (float)graphRightY0, (float)graphRightX1, (float)graphRightY0);
                //top Axis Graph
                double graphTopY0 = ClientRectangle.Height * graphRectHeightRate;
                double graphTopX0 = ClientRectangle.Width * selectAreaWidthRate;
                double graphTopX1 = ClientRectangle.Width * (1 - titleMarginHeightRate);
                // This right plateau ends at the same 0.9 width fraction that the db6 LPF line
                // reaches.
                e.Graphics.DrawLine(lpfPen, (float)graphTopX0, (float)graphTopY0, (float)graphTopX1, (float)graphTopY0);
                //bottom Axis Graph
                double bottomGraphY0 = ClientRectangle.Height * (1f - marginHeightRate);
                double bottomGraphX0 = ClientRectangle.Width * titleMarginWidthRate;
                double bottomGraphX1 = ClientRectangle.Width * (1 - titleMarginHeightRate);
                // Shares the left-margin start with the vertical axis below, so both axes meet at
                // the origin corner.
                e.Graphics.DrawLine(axisPen, (float)bottomGraphX0, (float)bottomGraphY0, (float)bottomGraphX1, (float)bottomGraphY0);
                //left and bottom Axis Graph
                double Y00 = (ClientRectangle.Height * (1 - marginHeightRate)) + (textHeight) / 2;
                double Y10 = ClientRectangle.Height * marginWidthRate;
                double X00 = ClientRectangle.Width * titleMarginWidthRate;
                e.Graphics.DrawLine(axisPen, (float)X00, (float)Y00, (float)X00, (float)Y10);


                // A zero border width skips the frame. A positive width insets the rectangle by
                // half the width so the stroke stays inside the client area.
                if (borderWidth > 0)
                    e.Graphics.DrawRectangle(borderPen, ClientRectangle.Left + borderWidth / 2, ClientRectangle.Top + borderWidth / 2, ClientRectangle.Width - borderWidth, ClientRectangle.Height - borderWidth);
            }
        }
    }
}
