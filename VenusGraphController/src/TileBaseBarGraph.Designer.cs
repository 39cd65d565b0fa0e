namespace VenusGraphController.UserControllers {
    partial class TileBaseBarGraph {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCursorY = new System.Windows.Forms.Label();
            this.lblCursorX = new VenusGraphController.UserControllers.FrequencyTextBox();
            this.pbxCurrent = new System.Windows.Forms.PictureBox();
            this.cmbCalcType = new System.Windows.Forms.ComboBox();
            this.lblAnalysisCharacteristic = new System.Windows.Forms.Label();
            this.lblAnalysisType = new System.Windows.Forms.Label();
            this.panelGraph = new System.Windows.Forms.Panel();
            this.tChart = new Steema.TeeChart.TChart();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCurrent)).BeginInit();
            this.panelGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelGraph, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(486, 219);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblCursorY);
            this.panel1.Controls.Add(this.lblCursorX);
            this.panel1.Controls.Add(this.pbxCurrent);
            this.panel1.Controls.Add(this.cmbCalcType);
            this.panel1.Controls.Add(this.lblAnalysisCharacteristic);
            this.panel1.Controls.Add(this.lblAnalysisType);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(486, 21);
            this.panel1.TabIndex = 0;
            // 
            // lblCursorY
            // 
            this.lblCursorY.BackColor = System.Drawing.SystemColors.Window;
            this.lblCursorY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCursorY.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCursorY.Location = new System.Drawing.Point(359, 0);
            this.lblCursorY.Name = "lblCursorY";
            this.lblCursorY.Size = new System.Drawing.Size(82, 21);
            this.lblCursorY.TabIndex = 19;
            this.lblCursorY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCursorX
            // 
            this.lblCursorX.BackColor = System.Drawing.SystemColors.Window;
            this.lblCursorX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCursorX.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCursorX.IsEnableOaPoa = true;
            this.lblCursorX.Location = new System.Drawing.Point(277, 0);
            this.lblCursorX.Name = "lblCursorX";
            this.lblCursorX.ReadOnly = true;
            this.lblCursorX.Size = new System.Drawing.Size(82, 21);
            this.lblCursorX.TabIndex = 18;
            this.lblCursorX.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.lblCursorX.Leave += new System.EventHandler(this.lblCursorX_Leave);
            this.lblCursorX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lblCursorX_KeyDown);
            // 
            // pbxCurrent
            // 
            this.pbxCurrent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxCurrent.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbxCurrent.Location = new System.Drawing.Point(245, 0);
            this.pbxCurrent.Margin = new System.Windows.Forms.Padding(0);
            this.pbxCurrent.Name = "pbxCurrent";
            this.pbxCurrent.Size = new System.Drawing.Size(32, 21);
            this.pbxCurrent.TabIndex = 17;
            this.pbxCurrent.TabStop = false;
            // 
            // cmbCalcType
            // 
            this.cmbCalcType.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmbCalcType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCalcType.FormattingEnabled = true;
            this.cmbCalcType.Location = new System.Drawing.Point(160, 0);
            this.cmbCalcType.Margin = new System.Windows.Forms.Padding(0);
            this.cmbCalcType.Name = "cmbCalcType";
            this.cmbCalcType.Size = new System.Drawing.Size(85, 20);
            this.cmbCalcType.TabIndex = 20;
            // 
            // lblAnalysisCharacteristic
            // 
            this.lblAnalysisCharacteristic.BackColor = System.Drawing.SystemColors.Window;
            this.lblAnalysisCharacteristic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAnalysisCharacteristic.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblAnalysisCharacteristic.Location = new System.Drawing.Point(75, 0);
            this.lblAnalysisCharacteristic.Name = "lblAnalysisCharacteristic";
            this.lblAnalysisCharacteristic.Size = new System.Drawing.Size(85, 21);
            this.lblAnalysisCharacteristic.TabIndex = 21;
            this.lblAnalysisCharacteristic.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAnalysisType
            // 
            this.lblAnalysisType.BackColor = System.Drawing.SystemColors.Window;
            this.lblAnalysisType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAnalysisType.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblAnalysisType.Location = new System.Drawing.Point(0, 0);
            this.lblAnalysisType.Margin = new System.Windows.Forms.Padding(0);
            this.lblAnalysisType.Name = "lblAnalysisType";
            this.lblAnalysisType.Size = new System.Drawing.Size(75, 21);
            this.lblAnalysisType.TabIndex = 16;
            this.lblAnalysisType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelGraph
            // 
            this.panelGraph.Controls.Add(this.tChart);
            this.panelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGraph.Location = new System.Drawing.Point(3, 24);
            this.panelGraph.Name = "panelGraph";
            this.panelGraph.Size = new System.Drawing.Size(480, 192);
            this.panelGraph.TabIndex = 22;
            // 
            // tChart
            // 
            this.tChart.Aspect.View3D = false;
            this.tChart.Axes.Bottom.Labels.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.Bottom.Labels.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.Bottom.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.Bottom.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.Bottom.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.Bottom.Title.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.Bottom.Title.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.Bottom.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.Bottom.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.Bottom.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.Depth.Labels.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.Depth.Labels.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.Depth.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.Depth.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.Depth.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.Depth.Title.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.Depth.Title.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.Depth.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.Depth.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.Depth.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.DepthTop.Labels.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.DepthTop.Labels.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.DepthTop.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.DepthTop.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.DepthTop.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.DepthTop.Title.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.DepthTop.Title.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.DepthTop.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.DepthTop.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.DepthTop.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.Left.Labels.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.Left.Labels.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.Left.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.Left.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.Left.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.Left.Title.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.Left.Title.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.Left.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.Left.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.Left.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.Right.Labels.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.Right.Labels.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.Right.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.Right.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.Right.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.Right.Title.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.Right.Title.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.Right.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.Right.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.Right.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.Top.Labels.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.Top.Labels.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.Top.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.Top.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.Top.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Axes.Top.Title.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Axes.Top.Title.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Axes.Top.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Axes.Top.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart.Axes.Top.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tChart.Footer.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Footer.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Footer.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Footer.Bevel.StringColorTwo = "FF808080";
            this.tChart.Footer.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Header.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Header.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Header.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Header.Bevel.StringColorTwo = "FF808080";
            this.tChart.Header.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Header.Visible = false;
            this.tChart.Legend.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Legend.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Legend.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Legend.Bevel.StringColorTwo = "FF808080";
            this.tChart.Legend.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Legend.Title.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Legend.Title.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Legend.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Legend.Title.Bevel.StringColorTwo = "FF808080";
            this.tChart.Legend.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.Legend.Visible = false;
            this.tChart.Location = new System.Drawing.Point(0, 0);
            this.tChart.Margin = new System.Windows.Forms.Padding(0);
            this.tChart.Name = "tChart";
            this.tChart.Panel.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Panel.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Panel.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Panel.Bevel.StringColorTwo = "FF808080";
            this.tChart.Size = new System.Drawing.Size(480, 192);
            this.tChart.SubFooter.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.SubFooter.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.SubFooter.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.SubFooter.Bevel.StringColorTwo = "FF808080";
            this.tChart.SubFooter.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.SubHeader.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.SubHeader.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.SubHeader.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.SubHeader.Bevel.StringColorTwo = "FF808080";
            this.tChart.SubHeader.Font.Name = "ＭＳ Ｐゴシック";
            this.tChart.TabIndex = 1;
            this.tChart.Walls.Back.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Walls.Back.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Walls.Back.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Walls.Back.Bevel.StringColorTwo = "FF808080";
            this.tChart.Walls.Bottom.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Walls.Bottom.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Walls.Bottom.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Walls.Bottom.Bevel.StringColorTwo = "FF808080";
            this.tChart.Walls.Left.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Walls.Left.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Walls.Left.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Walls.Left.Bevel.StringColorTwo = "FF808080";
            this.tChart.Walls.Right.Bevel.ColorOne = System.Drawing.Color.White;
            this.tChart.Walls.Right.Bevel.ColorTwo = System.Drawing.Color.Gray;
            this.tChart.Walls.Right.Bevel.StringColorOne = "FFFFFFFF";
            this.tChart.Walls.Right.Bevel.StringColorTwo = "FF808080";
            this.tChart.Zoom.Allow = false;
            this.tChart.AfterDraw += new Steema.TeeChart.PaintChartEventHandler(this.tChart_AfterDraw);
            this.tChart.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tChart_PreviewKeyDown);
            this.tChart.Click += new System.EventHandler(this.tChart_Click);
            this.tChart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tChart_KeyDown);
            this.tChart.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tChart_KeyUp);
            this.tChart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tChart_MouseDown);
            this.tChart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tChart_MouseMove);
            this.tChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tChart_MouseUp);
            // 
            // TileBaseBarGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TileBaseBarGraph";
            this.Size = new System.Drawing.Size(486, 219);
            this.Load += new System.EventHandler(this.TileBaseBarGraph_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxCurrent)).EndInit();
            this.panelGraph.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.Label lblAnalysisType;
        protected System.Windows.Forms.PictureBox pbxCurrent;
        protected System.Windows.Forms.Label lblCursorY;
        protected FrequencyTextBox lblCursorX;
        protected Steema.TeeChart.TChart tChart;
        protected System.Windows.Forms.ComboBox cmbCalcType;
        protected System.Windows.Forms.Label lblAnalysisCharacteristic;
        private System.Windows.Forms.Panel panelGraph;
    }
}
