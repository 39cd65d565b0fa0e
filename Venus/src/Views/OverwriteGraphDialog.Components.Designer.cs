namespace Venus.Views
{
    public partial class OverwriteGraphDialog : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.tlpGraphMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlGraphHeader = new System.Windows.Forms.Panel();
            this.picIntegralDifferential = new System.Windows.Forms.PictureBox();
            this.picFreqWeight = new System.Windows.Forms.PictureBox();
            this.picLPF = new System.Windows.Forms.PictureBox();
            this.picHPF = new System.Windows.Forms.PictureBox();
            this.pnlGraph = new System.Windows.Forms.Panel();
            this.tChartDiff = new Steema.TeeChart.TChart();
            this.lblCautionAddGraph = new System.Windows.Forms.Label();
            this.tclList = new System.Windows.Forms.TabControl();
            this.tpgA = new System.Windows.Forms.TabPage();
            this.dgvGraphA = new VenusGraphController.UserControllers.CommonControls.View.CustomDataGridView();
            this.dgvGraphA_Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphA_Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphA_Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphA_Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphA_Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpgB = new System.Windows.Forms.TabPage();
            this.dgvGraphB = new VenusGraphController.UserControllers.CommonControls.View.CustomDataGridView();
            this.dgvGraphB_Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphB_Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphB_Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphB_Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphB_Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tpgDiff = new System.Windows.Forms.TabPage();
            this.dgvGraphDiff = new VenusGraphController.UserControllers.CommonControls.View.CustomDataGridView();
            this.dgvGraphDiff_Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphDiff_Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphDiff_Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphDiff_Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvGraphDiff_Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            this.tlpAnalysisInfo = new System.Windows.Forms.TableLayoutPanel();
            this.cboFrequencyRange = new System.Windows.Forms.ComboBox();
            this.lblFrequencyRange = new System.Windows.Forms.Label();
            this.pnlFrequencyRange = new System.Windows.Forms.Panel();
            this.tlpFrequencyRange = new System.Windows.Forms.TableLayoutPanel();
            this.lblFrequencyUpper = new System.Windows.Forms.Label();
            this.lblFrequencyLower = new System.Windows.Forms.Label();
            this.chkLogDisp = new System.Windows.Forms.CheckBox();
            this.txtFrequencyLower = new System.Windows.Forms.TextBox();
            this.txtFrequencyUpper = new System.Windows.Forms.TextBox();
            this.lblLowerUnit = new System.Windows.Forms.Label();
            this.lblUpperUnit = new System.Windows.Forms.Label();
            this.cmbABReverse = new System.Windows.Forms.ComboBox();
            this.tlpGraphInfoB = new System.Windows.Forms.TableLayoutPanel();
            this.btnClearB = new System.Windows.Forms.Button();
            this.pnlGraphInfoB = new System.Windows.Forms.Panel();
            this.lblEndDateB = new System.Windows.Forms.Label();
            this.lblStartDateB = new System.Windows.Forms.Label();
            this.pbxRangeB = new System.Windows.Forms.PictureBox();
            this.lblCurrentXB = new System.Windows.Forms.Label();
            this.pbxCurrentB = new System.Windows.Forms.PictureBox();
            this.lblFrequencyWB = new System.Windows.Forms.Label();
            this.lblCalcTypeB = new System.Windows.Forms.Label();
            this.lblGraphNameB = new System.Windows.Forms.Label();
            this.lblCtlNameB = new System.Windows.Forms.Label();
            this.lblLineB = new System.Windows.Forms.Label();
            this.tlpGraphInfoA = new System.Windows.Forms.TableLayoutPanel();
            this.pnlGraphInfoA = new System.Windows.Forms.Panel();
            this.lblEndDateA = new System.Windows.Forms.Label();
            this.lblStartDateA = new System.Windows.Forms.Label();
            this.pbxRangeA = new System.Windows.Forms.PictureBox();
            this.lblCurrentXA = new System.Windows.Forms.Label();
            this.pbxCurrentA = new System.Windows.Forms.PictureBox();
            this.lblFrequencyWA = new System.Windows.Forms.Label();
            this.lblCalcTypeA = new System.Windows.Forms.Label();
            this.lblGraphNameA = new System.Windows.Forms.Label();
            this.lblCtlNameA = new System.Windows.Forms.Label();
            this.btnClearA = new System.Windows.Forms.Button();
            this.lblLineA = new System.Windows.Forms.Label();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlMain.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.tlpGraphMain.SuspendLayout();
            this.pnlGraphHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIntegralDifferential)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFreqWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLPF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHPF)).BeginInit();
            this.pnlGraph.SuspendLayout();
            this.tclList.SuspendLayout();
            this.tpgA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGraphA)).BeginInit();
            this.tpgB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGraphB)).BeginInit();
            this.tpgDiff.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGraphDiff)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.tlpHeader.SuspendLayout();
            this.tlpAnalysisInfo.SuspendLayout();
            this.pnlFrequencyRange.SuspendLayout();
            this.tlpFrequencyRange.SuspendLayout();
            this.tlpGraphInfoB.SuspendLayout();
            this.pnlGraphInfoB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRangeB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCurrentB)).BeginInit();
            this.tlpGraphInfoA.SuspendLayout();
            this.pnlGraphInfoA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxRangeA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCurrentA)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMain.Controls.Add(this.pnlBody);
            this.pnlMain.Controls.Add(this.pnlFooter);
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Location = new System.Drawing.Point(12, 12);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(913, 499);
            this.pnlMain.TabIndex = 48;
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.tlpGraphMain);
            this.pnlBody.Controls.Add(this.tclList);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 111);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(913, 378);
            this.pnlBody.TabIndex = 50;
            // 
            // tlpGraphMain
            // 
            this.tlpGraphMain.ColumnCount = 1;
            this.tlpGraphMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGraphMain.Controls.Add(this.pnlGraphHeader, 0, 0);
            this.tlpGraphMain.Controls.Add(this.pnlGraph, 0, 1);
            this.tlpGraphMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpGraphMain.Location = new System.Drawing.Point(0, 0);
            this.tlpGraphMain.Name = "tlpGraphMain";
            this.tlpGraphMain.RowCount = 2;
            this.tlpGraphMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpGraphMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGraphMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpGraphMain.Size = new System.Drawing.Size(666, 378);
            this.tlpGraphMain.TabIndex = 8;
            // 
            // pnlGraphHeader
            // 
            this.pnlGraphHeader.Controls.Add(this.picIntegralDifferential);
            this.pnlGraphHeader.Controls.Add(this.picFreqWeight);
            this.pnlGraphHeader.Controls.Add(this.picLPF);
            this.pnlGraphHeader.Controls.Add(this.picHPF);
            this.pnlGraphHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGraphHeader.Location = new System.Drawing.Point(3, 3);
            this.pnlGraphHeader.Name = "pnlGraphHeader";
            this.pnlGraphHeader.Size = new System.Drawing.Size(660, 34);
            this.pnlGraphHeader.TabIndex = 7;
            // 
            // picIntegralDifferential
            // 
            this.picIntegralDifferential.Location = new System.Drawing.Point(270, 3);
            this.picIntegralDifferential.Name = "picIntegralDifferential";
            this.picIntegralDifferential.Size = new System.Drawing.Size(28, 28);
            this.picIntegralDifferential.TabIndex = 0;
            this.picIntegralDifferential.TabStop = false;
            // 
            // picFreqWeight
            // 
            this.picFreqWeight.Location = new System.Drawing.Point(236, 3);
            this.picFreqWeight.Name = "picFreqWeight";
            this.picFreqWeight.Size = new System.Drawing.Size(28, 28);
            this.picFreqWeight.TabIndex = 0;
            this.picFreqWeight.TabStop = false;
            // 
            // picLPF
            // 
            this.picLPF.Location = new System.Drawing.Point(130, 3);
            this.picLPF.Name = "picLPF";
            this.picLPF.Size = new System.Drawing.Size(100, 28);
            this.picLPF.TabIndex = 0;
            this.picLPF.TabStop = false;
            // 
            // picHPF
            // 
            this.picHPF.Location = new System.Drawing.Point(24, 3);
            this.picHPF.Name = "picHPF";
            this.picHPF.Size = new System.Drawing.Size(100, 28);
            this.picHPF.TabIndex = 0;
            this.picHPF.TabStop = false;
            // 
            // pnlGraph
            // 
            this.pnlGraph.Controls.Add(this.tChartDiff);
            this.pnlGraph.Controls.Add(this.lblCautionAddGraph);
            this.pnlGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGraph.Location = new System.Drawing.Point(3, 43);
            this.pnlGraph.Name = "pnlGraph";
            this.pnlGraph.Size = new System.Drawing.Size(660, 332);
            this.pnlGraph.TabIndex = 8;
            // 
            // tChartDiff
            // 
            this.tChartDiff.Aspect.View3D = false;
            this.tChartDiff.Axes.Bottom.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.Bottom.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.Bottom.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.Bottom.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.Bottom.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.Bottom.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.Bottom.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.Bottom.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.Bottom.Title.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.Bottom.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.Depth.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.Depth.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.Depth.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.Depth.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.Depth.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.Depth.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.Depth.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.Depth.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.Depth.Title.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.Depth.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.DepthTop.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.DepthTop.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.DepthTop.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.DepthTop.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.DepthTop.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.DepthTop.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.DepthTop.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.DepthTop.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.DepthTop.Title.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.DepthTop.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.Left.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.Left.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.Left.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.Left.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.Left.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.Left.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.Left.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.Left.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.Left.Title.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.Left.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.Right.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.Right.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.Right.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.Right.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.Right.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.Right.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.Right.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.Right.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.Right.Title.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.Right.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.Top.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.Top.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.Top.Labels.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.Top.Labels.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.Top.Labels.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Axes.Top.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Axes.Top.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Axes.Top.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Axes.Top.Title.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Axes.Top.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Cursor = System.Windows.Forms.Cursors.Default;
            this.tChartDiff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tChartDiff.Footer.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Footer.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Footer.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Footer.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Footer.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Header.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Header.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Header.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Header.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Header.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Header.Visible = false;
            this.tChartDiff.Legend.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Legend.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Legend.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Legend.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Legend.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Legend.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Legend.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Legend.Title.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Legend.Title.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Legend.Title.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.Legend.Visible = false;
            this.tChartDiff.Location = new System.Drawing.Point(0, 0);
            this.tChartDiff.Name = "tChartDiff";
            this.tChartDiff.Panel.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Panel.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Panel.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Panel.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Size = new System.Drawing.Size(660, 332);
            this.tChartDiff.SubFooter.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.SubFooter.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.SubFooter.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.SubFooter.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.SubFooter.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.SubHeader.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.SubHeader.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.SubHeader.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.SubHeader.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.SubHeader.Font.Name = "ＭＳ Ｐゴシック";
            this.tChartDiff.TabIndex = 6;
            this.tChartDiff.Walls.Back.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Walls.Back.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Walls.Back.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Walls.Back.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Walls.Bottom.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Walls.Bottom.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Walls.Bottom.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Walls.Bottom.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Walls.Left.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Walls.Left.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Walls.Left.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Walls.Left.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Walls.Right.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tChartDiff.Walls.Right.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.tChartDiff.Walls.Right.Bevel.StringColorOne = "FFFFFFFF";
            this.tChartDiff.Walls.Right.Bevel.StringColorTwo = "FF808080";
            this.tChartDiff.Zoom.Allow = false;
            this.tChartDiff.AfterDraw += new Steema.TeeChart.PaintChartEventHandler(this.tChartDiff_AfterDraw);
            this.tChartDiff.Click += new System.EventHandler(this.tChartDiff_Click);
            this.tChartDiff.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tChartDiff_PreviewKeyDown);
            this.tChartDiff.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tChartDiff_KeyDown);
            this.tChartDiff.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tChartDiff_KeyUp);
            // 
            // lblCautionAddGraph
            // 
            this.lblCautionAddGraph.AutoSize = true;
            this.lblCautionAddGraph.Location = new System.Drawing.Point(899, 0);
            this.lblCautionAddGraph.Name = "lblCautionAddGraph";
            this.lblCautionAddGraph.Size = new System.Drawing.Size(0, 12);
            this.lblCautionAddGraph.TabIndex = 49;
            // 
            // tclList
            // 
            this.tclList.Controls.Add(this.tpgA);
            this.tclList.Controls.Add(this.tpgB);
            this.tclList.Controls.Add(this.tpgDiff);
            this.tclList.Dock = System.Windows.Forms.DockStyle.Right;
            this.tclList.Location = new System.Drawing.Point(666, 0);
            this.tclList.Name = "tclList";
            this.tclList.SelectedIndex = 0;
            this.tclList.Size = new System.Drawing.Size(247, 378);
            this.tclList.TabIndex = 7;
            // 
            // tpgA
            // 
            this.tpgA.Controls.Add(this.dgvGraphA);
            this.tpgA.Location = new System.Drawing.Point(4, 22);
            this.tpgA.Name = "tpgA";
            this.tpgA.Padding = new System.Windows.Forms.Padding(3);
            this.tpgA.Size = new System.Drawing.Size(239, 352);
            this.tpgA.TabIndex = 0;
            this.tpgA.Text = "tpgA";
            this.tpgA.UseVisualStyleBackColor = true;
            // 
            // dgvGraphA
            // 
            this.dgvGraphA.AllowUserToAddRows = false;
            this.dgvGraphA.AllowUserToDeleteRows = false;
            this.dgvGraphA.AllowUserToResizeColumns = false;
            this.dgvGraphA.AllowUserToResizeRows = false;
            this.dgvGraphA.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGraphA.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvGraphA_Column1,
            this.dgvGraphA_Column2,
            this.dgvGraphA_Column3,
            this.dgvGraphA_Column4,
            this.dgvGraphA_Column5});
            this.dgvGraphA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGraphA.Location = new System.Drawing.Point(3, 3);
            this.dgvGraphA.Margin = new System.Windows.Forms.Padding(0);
            this.dgvGraphA.MultiSelect = false;
            this.dgvGraphA.Name = "dgvGraphA";
            this.dgvGraphA.RowHeadersVisible = false;
            this.dgvGraphA.RowTemplate.Height = 21;
            this.dgvGraphA.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvGraphA.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGraphA.Size = new System.Drawing.Size(233, 346);
            this.dgvGraphA.TabIndex = 1;
            this.dgvGraphA.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dgvGraph_CellToolTipTextNeeded);
            this.dgvGraphA.SelectionChanged += new System.EventHandler(this.dgvGraph_SelectionChanged);
            this.dgvGraphA.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dgvGraph_PreviewKeyDown);
            this.dgvGraphA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvGraph_KeyDown);
            // 
            // dgvGraphA_Column1
            // 
            this.dgvGraphA_Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvGraphA_Column1.DataPropertyName = COL_ITEM;
            this.dgvGraphA_Column1.HeaderText = "Column1";
            this.dgvGraphA_Column1.Name = "dgvGraphA_Column1";
            this.dgvGraphA_Column1.ReadOnly = true;
            this.dgvGraphA_Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphA_Column1.Width = 55;
            // 
            // dgvGraphA_Column2
            // 
            this.dgvGraphA_Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvGraphA_Column2.DataPropertyName = COL_VALUE;
            this.dgvGraphA_Column2.HeaderText = "Column2";
            this.dgvGraphA_Column2.Name = "dgvGraphA_Column2";
            this.dgvGraphA_Column2.ReadOnly = true;
            this.dgvGraphA_Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvGraphA_Column3
            // 
            this.dgvGraphA_Column3.DataPropertyName = COL_HIDE_ITEM;
            this.dgvGraphA_Column3.HeaderText = "Column3";
            this.dgvGraphA_Column3.Name = "dgvGraphA_Column3";
            this.dgvGraphA_Column3.ReadOnly = true;
            this.dgvGraphA_Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphA_Column3.Visible = false;
            // 
            // dgvGraphA_Column4
            // 
            this.dgvGraphA_Column4.DataPropertyName = COL_HIDE_VALUE;
            this.dgvGraphA_Column4.HeaderText = "Column4";
            this.dgvGraphA_Column4.Name = "dgvGraphA_Column4";
            this.dgvGraphA_Column4.ReadOnly = true;
            this.dgvGraphA_Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphA_Column4.Visible = false;
            // 
            // dgvGraphA_Column5
            // 
            this.dgvGraphA_Column5.DataPropertyName = COL_HIDE_INDEX;
            this.dgvGraphA_Column5.HeaderText = "Column5";
            this.dgvGraphA_Column5.Name = "dgvGraphA_Column5";
            this.dgvGraphA_Column5.ReadOnly = true;
            this.dgvGraphA_Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphA_Column5.Visible = false;
            // 
            // tpgB
            // 
            this.tpgB.Controls.Add(this.dgvGraphB);
            this.tpgB.Location = new System.Drawing.Point(4, 22);
            this.tpgB.Name = "tpgB";
            this.tpgB.Padding = new System.Windows.Forms.Padding(3);
            this.tpgB.Size = new System.Drawing.Size(239, 352);
            this.tpgB.TabIndex = 1;
            this.tpgB.Text = "tpgB";
            this.tpgB.UseVisualStyleBackColor = true;
            // 
            // dgvGraphB
            // 
            this.dgvGraphB.AllowUserToAddRows = false;
            this.dgvGraphB.AllowUserToDeleteRows = false;
            this.dgvGraphB.AllowUserToResizeColumns = false;
            this.dgvGraphB.AllowUserToResizeRows = false;
            this.dgvGraphB.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGraphB.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvGraphB_Column1,
            this.dgvGraphB_Column2,
            this.dgvGraphB_Column3,
            this.dgvGraphB_Column4,
            this.dgvGraphB_Column5});
            this.dgvGraphB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGraphB.Location = new System.Drawing.Point(3, 3);
            this.dgvGraphB.Margin = new System.Windows.Forms.Padding(0);
            this.dgvGraphB.MultiSelect = false;
            this.dgvGraphB.Name = "dgvGraphB";
            this.dgvGraphB.RowHeadersVisible = false;
            this.dgvGraphB.RowTemplate.Height = 21;
            this.dgvGraphB.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvGraphB.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGraphB.Size = new System.Drawing.Size(233, 346);
            this.dgvGraphB.TabIndex = 2;
            this.dgvGraphB.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dgvGraph_CellToolTipTextNeeded);
            this.dgvGraphB.SelectionChanged += new System.EventHandler(this.dgvGraph_SelectionChanged);
            this.dgvGraphB.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dgvGraph_PreviewKeyDown);
            this.dgvGraphB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvGraph_KeyDown);
            // 
            // dgvGraphB_Column1
            // 
            this.dgvGraphB_Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvGraphB_Column1.DataPropertyName = COL_ITEM;
            this.dgvGraphB_Column1.HeaderText = "Column1";
            this.dgvGraphB_Column1.Name = "dgvGraphB_Column1";
            this.dgvGraphB_Column1.ReadOnly = true;
            this.dgvGraphB_Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphB_Column1.Width = 55;
            // 
            // dgvGraphB_Column2
            // 
            this.dgvGraphB_Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvGraphB_Column2.DataPropertyName = COL_VALUE;
            this.dgvGraphB_Column2.HeaderText = "Column2";
            this.dgvGraphB_Column2.Name = "dgvGraphB_Column2";
            this.dgvGraphB_Column2.ReadOnly = true;
            this.dgvGraphB_Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvGraphB_Column3
            // 
            this.dgvGraphB_Column3.DataPropertyName = COL_HIDE_ITEM;
            this.dgvGraphB_Column3.HeaderText = "Column3";
            this.dgvGraphB_Column3.Name = "dgvGraphB_Column3";
            this.dgvGraphB_Column3.ReadOnly = true;
            this.dgvGraphB_Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphB_Column3.Visible = false;
            // 
            // dgvGraphB_Column4
            // 
            this.dgvGraphB_Column4.DataPropertyName = COL_HIDE_VALUE;
            this.dgvGraphB_Column4.HeaderText = "Column4";
            this.dgvGraphB_Column4.Name = "dgvGraphB_Column4";
            this.dgvGraphB_Column4.ReadOnly = true;
            this.dgvGraphB_Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphB_Column4.Visible = false;
            // 
            // dgvGraphB_Column5
            // 
            this.dgvGraphB_Column5.DataPropertyName = COL_HIDE_INDEX;
            this.dgvGraphB_Column5.HeaderText = "Column5";
            this.dgvGraphB_Column5.Name = "dgvGraphB_Column5";
            this.dgvGraphB_Column5.ReadOnly = true;
            this.dgvGraphB_Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphB_Column5.Visible = false;
            // 
            // tpgDiff
            // 
            this.tpgDiff.Controls.Add(this.dgvGraphDiff);
            this.tpgDiff.Location = new System.Drawing.Point(4, 22);
            this.tpgDiff.Name = "tpgDiff";
            this.tpgDiff.Padding = new System.Windows.Forms.Padding(3);
            this.tpgDiff.Size = new System.Drawing.Size(239, 352);
            this.tpgDiff.TabIndex = 2;
            this.tpgDiff.Text = "tpgDiff";
            this.tpgDiff.UseVisualStyleBackColor = true;
            // 
            // dgvGraphDiff
            // 
            this.dgvGraphDiff.AllowUserToAddRows = false;
            this.dgvGraphDiff.AllowUserToDeleteRows = false;
            this.dgvGraphDiff.AllowUserToResizeColumns = false;
            this.dgvGraphDiff.AllowUserToResizeRows = false;
            this.dgvGraphDiff.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGraphDiff.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvGraphDiff_Column1,
            this.dgvGraphDiff_Column2,
            this.dgvGraphDiff_Column3,
            this.dgvGraphDiff_Column4,
            this.dgvGraphDiff_Column5});
            this.dgvGraphDiff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvGraphDiff.Location = new System.Drawing.Point(3, 3);
            this.dgvGraphDiff.Margin = new System.Windows.Forms.Padding(0);
            this.dgvGraphDiff.MultiSelect = false;
            this.dgvGraphDiff.Name = "dgvGraphDiff";
            this.dgvGraphDiff.RowHeadersVisible = false;
            this.dgvGraphDiff.RowTemplate.Height = 21;
            this.dgvGraphDiff.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvGraphDiff.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGraphDiff.Size = new System.Drawing.Size(233, 346);
            this.dgvGraphDiff.TabIndex = 2;
            this.dgvGraphDiff.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dgvGraph_CellToolTipTextNeeded);
            this.dgvGraphDiff.SelectionChanged += new System.EventHandler(this.dgvGraph_SelectionChanged);
            this.dgvGraphDiff.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dgvGraph_PreviewKeyDown);
            this.dgvGraphDiff.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvGraph_KeyDown);
            // 
            // dgvGraphDiff_Column1
            // 
            this.dgvGraphDiff_Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dgvGraphDiff_Column1.DataPropertyName = COL_ITEM;
            this.dgvGraphDiff_Column1.HeaderText = "Column1";
            this.dgvGraphDiff_Column1.Name = "dgvGraphDiff_Column1";
            this.dgvGraphDiff_Column1.ReadOnly = true;
            this.dgvGraphDiff_Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphDiff_Column1.Width = 55;
            // 
            // dgvGraphDiff_Column2
            // 
            this.dgvGraphDiff_Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvGraphDiff_Column2.DataPropertyName = COL_VALUE;
            this.dgvGraphDiff_Column2.HeaderText = "Column2";
            this.dgvGraphDiff_Column2.Name = "dgvGraphDiff_Column2";
            this.dgvGraphDiff_Column2.ReadOnly = true;
            this.dgvGraphDiff_Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvGraphDiff_Column3
            // 
            this.dgvGraphDiff_Column3.DataPropertyName = COL_HIDE_ITEM;
            this.dgvGraphDiff_Column3.HeaderText = "Column3";
            this.dgvGraphDiff_Column3.Name = "dgvGraphDiff_Column3";
            this.dgvGraphDiff_Column3.ReadOnly = true;
            this.dgvGraphDiff_Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphDiff_Column3.Visible = false;
            // 
            // dgvGraphDiff_Column4
            // 
            this.dgvGraphDiff_Column4.DataPropertyName = COL_HIDE_VALUE;
            this.dgvGraphDiff_Column4.HeaderText = "Column4";
            this.dgvGraphDiff_Column4.Name = "dgvGraphDiff_Column4";
            this.dgvGraphDiff_Column4.ReadOnly = true;
            this.dgvGraphDiff_Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dgvGraphDiff_Column4.Visible = false;
            // 
            // dgvGraphDiff_Column5
            // 
            this.dgvGraphDiff_Column5.DataPropertyName = COL_HIDE_INDEX;
            this.dgvGraphDiff_Column5.HeaderText = "Column5";
            this.dgvGraphDiff_Column5.Name = "dgvGraphDiff_Column5";
            this.dgvGraphDiff_Column5.ReadOnly = true;
            this.dgvGraphDiff_Column5.Visible = false;
            // 
            // pnlFooter
            // 
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 489);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(913, 10);
            this.pnlFooter.TabIndex = 49;
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.tlpHeader);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(913, 111);
            this.pnlHeader.TabIndex = 48;
            // 
            // tlpHeader
            // 
            this.tlpHeader.ColumnCount = 1;
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHeader.Controls.Add(this.tlpAnalysisInfo, 0, 3);
            this.tlpHeader.Controls.Add(this.tlpGraphInfoB, 0, 1);
            this.tlpHeader.Controls.Add(this.tlpGraphInfoA, 0, 0);
            this.tlpHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHeader.Location = new System.Drawing.Point(0, 0);
            this.tlpHeader.Name = "tlpHeader";
            this.tlpHeader.RowCount = 4;
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 88.88889F));
            this.tlpHeader.Size = new System.Drawing.Size(913, 111);
            this.tlpHeader.TabIndex = 0;
            // 
            // tlpAnalysisInfo
            // 
            this.tlpAnalysisInfo.ColumnCount = 3;
            this.tlpAnalysisInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tlpAnalysisInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11.35006F));
            this.tlpAnalysisInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.73357F));
            this.tlpAnalysisInfo.Controls.Add(this.cboFrequencyRange, 1, 0);
            this.tlpAnalysisInfo.Controls.Add(this.lblFrequencyRange, 0, 0);
            this.tlpAnalysisInfo.Controls.Add(this.pnlFrequencyRange, 2, 0);
            this.tlpAnalysisInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAnalysisInfo.Location = new System.Drawing.Point(3, 72);
            this.tlpAnalysisInfo.Name = "tlpAnalysisInfo";
            this.tlpAnalysisInfo.RowCount = 1;
            this.tlpAnalysisInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAnalysisInfo.Size = new System.Drawing.Size(907, 36);
            this.tlpAnalysisInfo.TabIndex = 3;
            // 
            // cboFrequencyRange
            // 
            this.cboFrequencyRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cboFrequencyRange.FormattingEnabled = true;
            this.cboFrequencyRange.Location = new System.Drawing.Point(93, 8);
            this.cboFrequencyRange.Name = "cboFrequencyRange";
            this.cboFrequencyRange.Size = new System.Drawing.Size(96, 20);
            this.cboFrequencyRange.TabIndex = 2;
            // 
            // lblFrequencyRange
            // 
            this.lblFrequencyRange.AutoSize = true;
            this.lblFrequencyRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFrequencyRange.Location = new System.Drawing.Point(3, 0);
            this.lblFrequencyRange.Name = "lblFrequencyRange";
            this.lblFrequencyRange.Size = new System.Drawing.Size(84, 36);
            this.lblFrequencyRange.TabIndex = 5;
            this.lblFrequencyRange.Text = "lblFrequencyRange";
            this.lblFrequencyRange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlFrequencyRange
            // 
            this.pnlFrequencyRange.Controls.Add(this.tlpFrequencyRange);
            this.pnlFrequencyRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFrequencyRange.Location = new System.Drawing.Point(195, 3);
            this.pnlFrequencyRange.Name = "pnlFrequencyRange";
            this.pnlFrequencyRange.Size = new System.Drawing.Size(709, 30);
            this.pnlFrequencyRange.TabIndex = 6;
            // 
            // tlpFrequencyRange
            // 
            this.tlpFrequencyRange.ColumnCount = 9;
            this.tlpFrequencyRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpFrequencyRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.59245F));
            this.tlpFrequencyRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.29111F));
            this.tlpFrequencyRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpFrequencyRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.59245F));
            this.tlpFrequencyRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.29111F));
            this.tlpFrequencyRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpFrequencyRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.23289F));
            this.tlpFrequencyRange.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.tlpFrequencyRange.Controls.Add(this.lblFrequencyUpper, 4, 0);
            this.tlpFrequencyRange.Controls.Add(this.lblFrequencyLower, 1, 0);
            this.tlpFrequencyRange.Controls.Add(this.chkLogDisp, 7, 0);
            this.tlpFrequencyRange.Controls.Add(this.txtFrequencyLower, 2, 0);
            this.tlpFrequencyRange.Controls.Add(this.txtFrequencyUpper, 5, 0);
            this.tlpFrequencyRange.Controls.Add(this.lblLowerUnit, 3, 0);
            this.tlpFrequencyRange.Controls.Add(this.lblUpperUnit, 6, 0);
            this.tlpFrequencyRange.Controls.Add(this.cmbABReverse, 8, 0);
            this.tlpFrequencyRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFrequencyRange.Location = new System.Drawing.Point(0, 0);
            this.tlpFrequencyRange.Name = "tlpFrequencyRange";
            this.tlpFrequencyRange.RowCount = 1;
            this.tlpFrequencyRange.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFrequencyRange.Size = new System.Drawing.Size(709, 30);
            this.tlpFrequencyRange.TabIndex = 0;
            // 
            // lblFrequencyUpper
            // 
            this.lblFrequencyUpper.AutoSize = true;
            this.lblFrequencyUpper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFrequencyUpper.Location = new System.Drawing.Point(233, 0);
            this.lblFrequencyUpper.Name = "lblFrequencyUpper";
            this.lblFrequencyUpper.Size = new System.Drawing.Size(60, 30);
            this.lblFrequencyUpper.TabIndex = 7;
            this.lblFrequencyUpper.Text = "lblFrequencyUpper";
            this.lblFrequencyUpper.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFrequencyLower
            // 
            this.lblFrequencyLower.AutoSize = true;
            this.lblFrequencyLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFrequencyLower.Location = new System.Drawing.Point(23, 0);
            this.lblFrequencyLower.Name = "lblFrequencyLower";
            this.lblFrequencyLower.Size = new System.Drawing.Size(60, 30);
            this.lblFrequencyLower.TabIndex = 6;
            this.lblFrequencyLower.Text = "lblFrequencyLower";
            this.lblFrequencyLower.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkLogDisp
            // 
            this.chkLogDisp.AutoSize = true;
            this.chkLogDisp.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkLogDisp.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkLogDisp.Location = new System.Drawing.Point(443, 3);
            this.chkLogDisp.Name = "chkLogDisp";
            this.chkLogDisp.Size = new System.Drawing.Size(83, 24);
            this.chkLogDisp.TabIndex = 5;
            this.chkLogDisp.Text = "chkLogDisp";
            this.chkLogDisp.UseVisualStyleBackColor = true;
            // 
            // txtFrequencyLower
            // 
            this.txtFrequencyLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFrequencyLower.Location = new System.Drawing.Point(89, 3);
            this.txtFrequencyLower.Name = "txtFrequencyLower";
            this.txtFrequencyLower.Size = new System.Drawing.Size(108, 19);
            this.txtFrequencyLower.TabIndex = 3;
            this.txtFrequencyLower.Validating += new System.ComponentModel.CancelEventHandler(this.txtFrequencyLower_Validating);
            this.txtFrequencyLower.Validated += new System.EventHandler(this.txtFrequencyLower_Validated);
            this.txtFrequencyLower.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFrequencyLower_KeyDown);
            // 
            // txtFrequencyUpper
            // 
            this.txtFrequencyUpper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFrequencyUpper.Location = new System.Drawing.Point(299, 3);
            this.txtFrequencyUpper.Name = "txtFrequencyUpper";
            this.txtFrequencyUpper.Size = new System.Drawing.Size(108, 19);
            this.txtFrequencyUpper.TabIndex = 4;
            this.txtFrequencyUpper.Validating += new System.ComponentModel.CancelEventHandler(this.txtFrequencyUpper_Validating);
            this.txtFrequencyUpper.Validated += new System.EventHandler(this.txtFrequencyUpper_Validated);
            this.txtFrequencyUpper.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFrequencyUpper_KeyDown);
            // 
            // lblLowerUnit
            // 
            this.lblLowerUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLowerUnit.Location = new System.Drawing.Point(203, 0);
            this.lblLowerUnit.Name = "lblLowerUnit";
            this.lblLowerUnit.Size = new System.Drawing.Size(24, 30);
            this.lblLowerUnit.TabIndex = 13;
            this.lblLowerUnit.Text = "Hz";
            this.lblLowerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUpperUnit
            // 
            this.lblUpperUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUpperUnit.Location = new System.Drawing.Point(413, 0);
            this.lblUpperUnit.Name = "lblUpperUnit";
            this.lblUpperUnit.Size = new System.Drawing.Size(24, 30);
            this.lblUpperUnit.TabIndex = 14;
            this.lblUpperUnit.Text = "Hz";
            this.lblUpperUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbABReverse
            // 
            this.cmbABReverse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbABReverse.FormattingEnabled = true;
            this.cmbABReverse.Location = new System.Drawing.Point(534, 3);
            this.cmbABReverse.Name = "cmbABReverse";
            this.cmbABReverse.Size = new System.Drawing.Size(97, 20);
            this.cmbABReverse.TabIndex = 15;
            // 
            // tlpGraphInfoB
            // 
            this.tlpGraphInfoB.ColumnCount = 4;
            this.tlpGraphInfoB.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.tlpGraphInfoB.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpGraphInfoB.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGraphInfoB.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpGraphInfoB.Controls.Add(this.btnClearB, 3, 0);
            this.tlpGraphInfoB.Controls.Add(this.pnlGraphInfoB, 2, 0);
            this.tlpGraphInfoB.Controls.Add(this.lblCtlNameB, 0, 0);
            this.tlpGraphInfoB.Controls.Add(this.lblLineB, 1, 0);
            this.tlpGraphInfoB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpGraphInfoB.Location = new System.Drawing.Point(3, 35);
            this.tlpGraphInfoB.Name = "tlpGraphInfoB";
            this.tlpGraphInfoB.RowCount = 1;
            this.tlpGraphInfoB.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGraphInfoB.Size = new System.Drawing.Size(907, 26);
            this.tlpGraphInfoB.TabIndex = 1;
            // 
            // btnClearB
            // 
            this.btnClearB.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClearB.Location = new System.Drawing.Point(795, 3);
            this.btnClearB.Name = "btnClearB";
            this.btnClearB.Size = new System.Drawing.Size(103, 20);
            this.btnClearB.TabIndex = 1;
            this.btnClearB.Text = "btnClearB";
            this.btnClearB.UseVisualStyleBackColor = true;
            this.btnClearB.Click += new System.EventHandler(this.btnClearB_Click);
            // 
            // pnlGraphInfoB
            // 
            this.pnlGraphInfoB.Controls.Add(this.lblEndDateB);
            this.pnlGraphInfoB.Controls.Add(this.lblStartDateB);
            this.pnlGraphInfoB.Controls.Add(this.pbxRangeB);
            this.pnlGraphInfoB.Controls.Add(this.lblCurrentXB);
            this.pnlGraphInfoB.Controls.Add(this.pbxCurrentB);
            this.pnlGraphInfoB.Controls.Add(this.lblFrequencyWB);
            this.pnlGraphInfoB.Controls.Add(this.lblCalcTypeB);
            this.pnlGraphInfoB.Controls.Add(this.lblGraphNameB);
            this.pnlGraphInfoB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGraphInfoB.Location = new System.Drawing.Point(117, 3);
            this.pnlGraphInfoB.Name = "pnlGraphInfoB";
            this.pnlGraphInfoB.Size = new System.Drawing.Size(667, 20);
            this.pnlGraphInfoB.TabIndex = 0;
            // 
            // lblEndDateB
            // 
            this.lblEndDateB.BackColor = System.Drawing.SystemColors.Window;
            this.lblEndDateB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblEndDateB.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblEndDateB.Location = new System.Drawing.Point(529, 0);
            this.lblEndDateB.Name = "lblEndDateB";
            this.lblEndDateB.Size = new System.Drawing.Size(100, 20);
            this.lblEndDateB.TabIndex = 54;
            this.lblEndDateB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStartDateB
            // 
            this.lblStartDateB.BackColor = System.Drawing.SystemColors.Window;
            this.lblStartDateB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStartDateB.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStartDateB.Location = new System.Drawing.Point(429, 0);
            this.lblStartDateB.Name = "lblStartDateB";
            this.lblStartDateB.Size = new System.Drawing.Size(100, 20);
            this.lblStartDateB.TabIndex = 53;
            this.lblStartDateB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbxRangeB
            // 
            this.pbxRangeB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxRangeB.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbxRangeB.Location = new System.Drawing.Point(397, 0);
            this.pbxRangeB.Name = "pbxRangeB";
            this.pbxRangeB.Size = new System.Drawing.Size(32, 20);
            this.pbxRangeB.TabIndex = 47;
            this.pbxRangeB.TabStop = false;
            // 
            // lblCurrentXB
            // 
            this.lblCurrentXB.BackColor = System.Drawing.SystemColors.Window;
            this.lblCurrentXB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCurrentXB.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCurrentXB.Location = new System.Drawing.Point(297, 0);
            this.lblCurrentXB.Name = "lblCurrentXB";
            this.lblCurrentXB.Size = new System.Drawing.Size(100, 20);
            this.lblCurrentXB.TabIndex = 52;
            this.lblCurrentXB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbxCurrentB
            // 
            this.pbxCurrentB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxCurrentB.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbxCurrentB.Location = new System.Drawing.Point(265, 0);
            this.pbxCurrentB.Name = "pbxCurrentB";
            this.pbxCurrentB.Size = new System.Drawing.Size(32, 20);
            this.pbxCurrentB.TabIndex = 44;
            this.pbxCurrentB.TabStop = false;
            // 
            // lblFrequencyWB
            // 
            this.lblFrequencyWB.BackColor = System.Drawing.SystemColors.Window;
            this.lblFrequencyWB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFrequencyWB.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblFrequencyWB.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFrequencyWB.Location = new System.Drawing.Point(190, 0);
            this.lblFrequencyWB.Name = "lblFrequencyWB";
            this.lblFrequencyWB.Size = new System.Drawing.Size(75, 20);
            this.lblFrequencyWB.TabIndex = 43;
            this.lblFrequencyWB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalcTypeB
            // 
            this.lblCalcTypeB.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalcTypeB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCalcTypeB.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCalcTypeB.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCalcTypeB.Location = new System.Drawing.Point(90, 0);
            this.lblCalcTypeB.Name = "lblCalcTypeB";
            this.lblCalcTypeB.Size = new System.Drawing.Size(100, 20);
            this.lblCalcTypeB.TabIndex = 42;
            this.lblCalcTypeB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGraphNameB
            // 
            this.lblGraphNameB.AutoEllipsis = true;
            this.lblGraphNameB.BackColor = System.Drawing.SystemColors.Window;
            this.lblGraphNameB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblGraphNameB.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblGraphNameB.Location = new System.Drawing.Point(0, 0);
            this.lblGraphNameB.Name = "lblGraphNameB";
            this.lblGraphNameB.Size = new System.Drawing.Size(90, 20);
            this.lblGraphNameB.TabIndex = 50;
            this.lblGraphNameB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCtlNameB
            // 
            this.lblCtlNameB.AutoSize = true;
            this.lblCtlNameB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCtlNameB.Location = new System.Drawing.Point(3, 0);
            this.lblCtlNameB.Name = "lblCtlNameB";
            this.lblCtlNameB.Size = new System.Drawing.Size(48, 26);
            this.lblCtlNameB.TabIndex = 1;
            this.lblCtlNameB.Text = "lblCtlNameB";
            this.lblCtlNameB.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLineB
            // 
            this.lblLineB.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblLineB.Location = new System.Drawing.Point(57, 12);
            this.lblLineB.Name = "lblLineB";
            this.lblLineB.Size = new System.Drawing.Size(54, 2);
            this.lblLineB.TabIndex = 2;
            // 
            // tlpGraphInfoA
            // 
            this.tlpGraphInfoA.ColumnCount = 4;
            this.tlpGraphInfoA.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.tlpGraphInfoA.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpGraphInfoA.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGraphInfoA.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpGraphInfoA.Controls.Add(this.pnlGraphInfoA, 2, 0);
            this.tlpGraphInfoA.Controls.Add(this.lblCtlNameA, 0, 0);
            this.tlpGraphInfoA.Controls.Add(this.btnClearA, 3, 0);
            this.tlpGraphInfoA.Controls.Add(this.lblLineA, 1, 0);
            this.tlpGraphInfoA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpGraphInfoA.Location = new System.Drawing.Point(3, 3);
            this.tlpGraphInfoA.Name = "tlpGraphInfoA";
            this.tlpGraphInfoA.RowCount = 1;
            this.tlpGraphInfoA.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGraphInfoA.Size = new System.Drawing.Size(907, 26);
            this.tlpGraphInfoA.TabIndex = 0;
            // 
            // pnlGraphInfoA
            // 
            this.pnlGraphInfoA.Controls.Add(this.lblEndDateA);
            this.pnlGraphInfoA.Controls.Add(this.lblStartDateA);
            this.pnlGraphInfoA.Controls.Add(this.pbxRangeA);
            this.pnlGraphInfoA.Controls.Add(this.lblCurrentXA);
            this.pnlGraphInfoA.Controls.Add(this.pbxCurrentA);
            this.pnlGraphInfoA.Controls.Add(this.lblFrequencyWA);
            this.pnlGraphInfoA.Controls.Add(this.lblCalcTypeA);
            this.pnlGraphInfoA.Controls.Add(this.lblGraphNameA);
            this.pnlGraphInfoA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGraphInfoA.Location = new System.Drawing.Point(117, 3);
            this.pnlGraphInfoA.Name = "pnlGraphInfoA";
            this.pnlGraphInfoA.Size = new System.Drawing.Size(667, 20);
            this.pnlGraphInfoA.TabIndex = 0;
            // 
            // lblEndDateA
            // 
            this.lblEndDateA.BackColor = System.Drawing.SystemColors.Window;
            this.lblEndDateA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblEndDateA.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblEndDateA.Location = new System.Drawing.Point(529, 0);
            this.lblEndDateA.Name = "lblEndDateA";
            this.lblEndDateA.Size = new System.Drawing.Size(100, 20);
            this.lblEndDateA.TabIndex = 53;
            this.lblEndDateA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStartDateA
            // 
            this.lblStartDateA.BackColor = System.Drawing.SystemColors.Window;
            this.lblStartDateA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStartDateA.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStartDateA.Location = new System.Drawing.Point(429, 0);
            this.lblStartDateA.Name = "lblStartDateA";
            this.lblStartDateA.Size = new System.Drawing.Size(100, 20);
            this.lblStartDateA.TabIndex = 52;
            this.lblStartDateA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbxRangeA
            // 
            this.pbxRangeA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxRangeA.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbxRangeA.Location = new System.Drawing.Point(397, 0);
            this.pbxRangeA.Name = "pbxRangeA";
            this.pbxRangeA.Size = new System.Drawing.Size(32, 20);
            this.pbxRangeA.TabIndex = 47;
            this.pbxRangeA.TabStop = false;
            // 
            // lblCurrentXA
            // 
            this.lblCurrentXA.BackColor = System.Drawing.SystemColors.Window;
            this.lblCurrentXA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCurrentXA.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCurrentXA.Location = new System.Drawing.Point(297, 0);
            this.lblCurrentXA.Name = "lblCurrentXA";
            this.lblCurrentXA.Size = new System.Drawing.Size(100, 20);
            this.lblCurrentXA.TabIndex = 51;
            this.lblCurrentXA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbxCurrentA
            // 
            this.pbxCurrentA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxCurrentA.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbxCurrentA.Location = new System.Drawing.Point(265, 0);
            this.pbxCurrentA.Name = "pbxCurrentA";
            this.pbxCurrentA.Size = new System.Drawing.Size(32, 20);
            this.pbxCurrentA.TabIndex = 44;
            this.pbxCurrentA.TabStop = false;
            // 
            // lblFrequencyWA
            // 
            this.lblFrequencyWA.BackColor = System.Drawing.SystemColors.Window;
            this.lblFrequencyWA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFrequencyWA.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblFrequencyWA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFrequencyWA.Location = new System.Drawing.Point(190, 0);
            this.lblFrequencyWA.Name = "lblFrequencyWA";
            this.lblFrequencyWA.Size = new System.Drawing.Size(75, 20);
            this.lblFrequencyWA.TabIndex = 43;
            this.lblFrequencyWA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalcTypeA
            // 
            this.lblCalcTypeA.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalcTypeA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCalcTypeA.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCalcTypeA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCalcTypeA.Location = new System.Drawing.Point(90, 0);
            this.lblCalcTypeA.Name = "lblCalcTypeA";
            this.lblCalcTypeA.Size = new System.Drawing.Size(100, 20);
            this.lblCalcTypeA.TabIndex = 42;
            this.lblCalcTypeA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGraphNameA
            // 
            this.lblGraphNameA.AutoEllipsis = true;
            this.lblGraphNameA.BackColor = System.Drawing.SystemColors.Window;
            this.lblGraphNameA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblGraphNameA.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblGraphNameA.Location = new System.Drawing.Point(0, 0);
            this.lblGraphNameA.Name = "lblGraphNameA";
            this.lblGraphNameA.Size = new System.Drawing.Size(90, 20);
            this.lblGraphNameA.TabIndex = 50;
            this.lblGraphNameA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCtlNameA
            // 
            this.lblCtlNameA.AutoSize = true;
            this.lblCtlNameA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCtlNameA.Location = new System.Drawing.Point(3, 0);
            this.lblCtlNameA.Name = "lblCtlNameA";
            this.lblCtlNameA.Size = new System.Drawing.Size(48, 26);
            this.lblCtlNameA.TabIndex = 1;
            this.lblCtlNameA.Text = "lblCtlNameA";
            this.lblCtlNameA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClearA
            // 
            this.btnClearA.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClearA.Location = new System.Drawing.Point(795, 3);
            this.btnClearA.Name = "btnClearA";
            this.btnClearA.Size = new System.Drawing.Size(103, 20);
            this.btnClearA.TabIndex = 0;
            this.btnClearA.Text = "btnClearA";
            this.btnClearA.UseVisualStyleBackColor = true;
            this.btnClearA.Click += new System.EventHandler(this.btnClearA_Click);
            // 
            // lblLineA
            // 
            this.lblLineA.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblLineA.Location = new System.Drawing.Point(57, 12);
            this.lblLineA.Name = "lblLineA";
            this.lblLineA.Size = new System.Drawing.Size(54, 2);
            this.lblLineA.TabIndex = 2;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn1.DataPropertyName = COL_ITEM;
            this.dataGridViewTextBoxColumn1.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = COL_VALUE;
            this.dataGridViewTextBoxColumn2.HeaderText = "Column2";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = COL_HIDE_ITEM;
            this.dataGridViewTextBoxColumn3.HeaderText = "Column3";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Visible = false;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = COL_HIDE_VALUE;
            this.dataGridViewTextBoxColumn4.HeaderText = "Column4";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.Visible = false;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn5.DataPropertyName = COL_ITEM;
            this.dataGridViewTextBoxColumn5.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn6.DataPropertyName = COL_VALUE;
            this.dataGridViewTextBoxColumn6.HeaderText = "Column2";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.DataPropertyName = COL_HIDE_ITEM;
            this.dataGridViewTextBoxColumn7.HeaderText = "Column3";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn7.Visible = false;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.DataPropertyName = COL_HIDE_VALUE;
            this.dataGridViewTextBoxColumn8.HeaderText = "Column4";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn8.Visible = false;
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn9.DataPropertyName = COL_ITEM;
            this.dataGridViewTextBoxColumn9.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn10
            // 
            this.dataGridViewTextBoxColumn10.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn10.DataPropertyName = COL_VALUE;
            this.dataGridViewTextBoxColumn10.HeaderText = "Column2";
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.ReadOnly = true;
            this.dataGridViewTextBoxColumn10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn11
            // 
            this.dataGridViewTextBoxColumn11.DataPropertyName = COL_HIDE_ITEM;
            this.dataGridViewTextBoxColumn11.HeaderText = "Column3";
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.ReadOnly = true;
            this.dataGridViewTextBoxColumn11.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn11.Visible = false;
            // 
            // dataGridViewTextBoxColumn12
            // 
            this.dataGridViewTextBoxColumn12.DataPropertyName = COL_HIDE_VALUE;
            this.dataGridViewTextBoxColumn12.HeaderText = "Column4";
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            this.dataGridViewTextBoxColumn12.ReadOnly = true;
            this.dataGridViewTextBoxColumn12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn12.Visible = false;
            // 
            // OverwriteGraphDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(937, 523);
            this.Controls.Add(this.pnlMain);
            this.Name = "OverwriteGraphDialog";
            this.Text = "OverwriteGraph";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OverwriteGraphDialog_FormClosed);
            this.Load += new System.EventHandler(this.OverwriteGraphDialog_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.tlpGraphMain.ResumeLayout(false);
            this.pnlGraphHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picIntegralDifferential)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFreqWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLPF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHPF)).EndInit();
            this.pnlGraph.ResumeLayout(false);
            this.pnlGraph.PerformLayout();
            this.tclList.ResumeLayout(false);
            this.tpgA.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGraphA)).EndInit();
            this.tpgB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGraphB)).EndInit();
            this.tpgDiff.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGraphDiff)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.tlpHeader.ResumeLayout(false);
            this.tlpAnalysisInfo.ResumeLayout(false);
            this.tlpAnalysisInfo.PerformLayout();
            this.pnlFrequencyRange.ResumeLayout(false);
            this.tlpFrequencyRange.ResumeLayout(false);
            this.tlpFrequencyRange.PerformLayout();
            this.tlpGraphInfoB.ResumeLayout(false);
            this.tlpGraphInfoB.PerformLayout();
            this.pnlGraphInfoB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxRangeB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCurrentB)).EndInit();
            this.tlpGraphInfoA.ResumeLayout(false);
            this.tlpGraphInfoA.PerformLayout();
            this.pnlGraphInfoA.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxRangeA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCurrentA)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
