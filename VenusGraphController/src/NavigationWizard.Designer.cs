namespace VenusGraphController.UserControllers
{
    partial class NavigationWizard
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.utpWizard01 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tlpNaviControl01 = new System.Windows.Forms.TableLayoutPanel();
            this.btnWizardCancel = new System.Windows.Forms.Button();
            this.btnWizardStart = new System.Windows.Forms.Button();
            this.utpWizard02 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tlpNaviControl02 = new System.Windows.Forms.TableLayoutPanel();
            this.btnWizardNext2 = new System.Windows.Forms.Button();
            this.btnFileOpen = new System.Windows.Forms.Button();
            this.btnWizardEnd2 = new System.Windows.Forms.Button();
            this.utpWizard03 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tlpNaviControl03 = new System.Windows.Forms.TableLayoutPanel();
            this.btnWizardEnd3 = new System.Windows.Forms.Button();
            this.btnWizardReturn3 = new System.Windows.Forms.Button();
            this.btnWizardNext3 = new System.Windows.Forms.Button();
            this.utpWizard04 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tlpNaviControl04 = new System.Windows.Forms.TableLayoutPanel();
            this.btnWizardEnd4 = new System.Windows.Forms.Button();
            this.btnWizardReturn4 = new System.Windows.Forms.Button();
            this.btnWizardNext4 = new System.Windows.Forms.Button();
            this.utpWizard05 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tlpNaviControl05 = new System.Windows.Forms.TableLayoutPanel();
            this.btnWizardEnd5 = new System.Windows.Forms.Button();
            this.btnWizardReturn5 = new System.Windows.Forms.Button();
            this.btnWizardNext5 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblNaviRemark = new System.Windows.Forms.Label();
            this.lblNaviTitle = new System.Windows.Forms.Label();
            this.pnlNavigation = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblWizardStart = new System.Windows.Forms.Label();
            this.lblFileOpen = new System.Windows.Forms.Label();
            this.lblWizardCalibrate = new System.Windows.Forms.Label();
            this.lblAnlyze = new System.Windows.Forms.Label();
            this.lblGraphAxis = new System.Windows.Forms.Label();
            this.lblWizardComp = new System.Windows.Forms.Label();
            this.lblWizardStartAdvance = new System.Windows.Forms.Label();
            this.lblFileOpenAdvance = new System.Windows.Forms.Label();
            this.lblCalibrateAdvance = new System.Windows.Forms.Label();
            this.lblAnlyzeAdvance = new System.Windows.Forms.Label();
            this.lblGraphAxisAdvance = new System.Windows.Forms.Label();
            this.utpWizard06 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.tlpNaviControl06 = new System.Windows.Forms.TableLayoutPanel();
            this.btnWizardEnd6 = new System.Windows.Forms.Button();
            this.btnWizardReturn6 = new System.Windows.Forms.Button();
            this.btnWizardSave = new System.Windows.Forms.Button();
            this.utcWizard = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.utpWizard01.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tlpNaviControl01.SuspendLayout();
            this.utpWizard02.SuspendLayout();
            this.tlpNaviControl02.SuspendLayout();
            this.utpWizard03.SuspendLayout();
            this.tlpNaviControl03.SuspendLayout();
            this.utpWizard04.SuspendLayout();
            this.tlpNaviControl04.SuspendLayout();
            this.utpWizard05.SuspendLayout();
            this.tlpNaviControl05.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pnlNavigation.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.utpWizard06.SuspendLayout();
            this.tlpNaviControl06.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utcWizard)).BeginInit();
            this.utcWizard.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // utpWizard01
            // 
            this.utpWizard01.Controls.Add(this.panel1);
            this.utpWizard01.Location = new System.Drawing.Point(-10000, -10000);
            this.utpWizard01.Name = "utpWizard01";
            this.utpWizard01.Size = new System.Drawing.Size(978, 143);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tlpNaviControl01);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(725, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(253, 143);
            this.panel1.TabIndex = 3;
            // 
            // tlpNaviControl01
            // 
            this.tlpNaviControl01.ColumnCount = 2;
            this.tlpNaviControl01.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpNaviControl01.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpNaviControl01.Controls.Add(this.btnWizardCancel, 1, 0);
            this.tlpNaviControl01.Controls.Add(this.btnWizardStart, 0, 0);
            this.tlpNaviControl01.Dock = System.Windows.Forms.DockStyle.Right;
            this.tlpNaviControl01.Location = new System.Drawing.Point(0, 0);
            this.tlpNaviControl01.Name = "tlpNaviControl01";
            this.tlpNaviControl01.RowCount = 1;
            this.tlpNaviControl01.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNaviControl01.Size = new System.Drawing.Size(253, 143);
            this.tlpNaviControl01.TabIndex = 3;
            // 
            // btnWizardCancel
            // 
            this.btnWizardCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardCancel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardCancel.Location = new System.Drawing.Point(136, 51);
            this.btnWizardCancel.Name = "btnWizardCancel";
            this.btnWizardCancel.Size = new System.Drawing.Size(106, 40);
            this.btnWizardCancel.TabIndex = 1;
            this.btnWizardCancel.Text = "btnWizardCancel";
            this.btnWizardCancel.UseVisualStyleBackColor = true;
            this.btnWizardCancel.Click += new System.EventHandler(this.btnWizardCancel_Click);
            // 
            // btnWizardStart
            // 
            this.btnWizardStart.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardStart.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardStart.Location = new System.Drawing.Point(10, 51);
            this.btnWizardStart.Name = "btnWizardStart";
            this.btnWizardStart.Size = new System.Drawing.Size(106, 40);
            this.btnWizardStart.TabIndex = 0;
            this.btnWizardStart.Text = "btnWizardStart";
            this.btnWizardStart.UseVisualStyleBackColor = true;
            this.btnWizardStart.Click += new System.EventHandler(this.btnWizardStart_Click);
            // 
            // utpWizard02
            // 
            this.utpWizard02.Controls.Add(this.tlpNaviControl02);
            this.utpWizard02.Controls.Add(this.panel2);
            this.utpWizard02.Controls.Add(this.pnlNavigation);
            this.utpWizard02.Location = new System.Drawing.Point(0, 0);
            this.utpWizard02.Name = "utpWizard02";
            this.utpWizard02.Size = new System.Drawing.Size(978, 143);
            // 
            // tlpNaviControl02
            // 
            this.tlpNaviControl02.ColumnCount = 4;
            this.tlpNaviControl02.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNaviControl02.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl02.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl02.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl02.Controls.Add(this.btnWizardNext2, 0, 0);
            this.tlpNaviControl02.Controls.Add(this.btnFileOpen, 0, 0);
            this.tlpNaviControl02.Controls.Add(this.btnWizardEnd2, 3, 0);
            this.tlpNaviControl02.Dock = System.Windows.Forms.DockStyle.Right;
            this.tlpNaviControl02.Location = new System.Drawing.Point(553, 0);
            this.tlpNaviControl02.Name = "tlpNaviControl02";
            this.tlpNaviControl02.RowCount = 1;
            this.tlpNaviControl02.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNaviControl02.Size = new System.Drawing.Size(425, 103);
            this.tlpNaviControl02.TabIndex = 3;
            // 
            // btnWizardNext2
            // 
            this.btnWizardNext2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardNext2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardNext2.Location = new System.Drawing.Point(137, 31);
            this.btnWizardNext2.Name = "btnWizardNext2";
            this.btnWizardNext2.Size = new System.Drawing.Size(75, 40);
            this.btnWizardNext2.TabIndex = 2;
            this.btnWizardNext2.Text = "btnWizardNext2";
            this.btnWizardNext2.UseVisualStyleBackColor = true;
            this.btnWizardNext2.Click += new System.EventHandler(this.btnWizardNext2_Click);
            // 
            // btnFileOpen
            // 
            this.btnFileOpen.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnFileOpen.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnFileOpen.Location = new System.Drawing.Point(3, 31);
            this.btnFileOpen.Name = "btnFileOpen";
            this.btnFileOpen.Size = new System.Drawing.Size(118, 40);
            this.btnFileOpen.TabIndex = 1;
            this.btnFileOpen.Text = "btnFileOpen";
            this.btnFileOpen.UseVisualStyleBackColor = true;
            this.btnFileOpen.Click += new System.EventHandler(this.btnFileOpen_Click);
            // 
            // btnWizardEnd2
            // 
            this.btnWizardEnd2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardEnd2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardEnd2.Location = new System.Drawing.Point(337, 31);
            this.btnWizardEnd2.Name = "btnWizardEnd2";
            this.btnWizardEnd2.Size = new System.Drawing.Size(75, 40);
            this.btnWizardEnd2.TabIndex = 3;
            this.btnWizardEnd2.Text = "btnWizardEnd2";
            this.btnWizardEnd2.UseVisualStyleBackColor = true;
            this.btnWizardEnd2.Click += new System.EventHandler(this.btnWizardEnd2_Click);
            // 
            // utpWizard03
            // 
            this.utpWizard03.Controls.Add(this.tlpNaviControl03);
            this.utpWizard03.Location = new System.Drawing.Point(-10000, -10000);
            this.utpWizard03.Name = "utpWizard03";
            this.utpWizard03.Size = new System.Drawing.Size(978, 143);
            // 
            // tlpNaviControl03
            // 
            this.tlpNaviControl03.ColumnCount = 3;
            this.tlpNaviControl03.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl03.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl03.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl03.Controls.Add(this.btnWizardEnd3, 0, 0);
            this.tlpNaviControl03.Controls.Add(this.btnWizardReturn3, 0, 0);
            this.tlpNaviControl03.Controls.Add(this.btnWizardNext3, 0, 0);
            this.tlpNaviControl03.Dock = System.Windows.Forms.DockStyle.Right;
            this.tlpNaviControl03.Location = new System.Drawing.Point(680, 0);
            this.tlpNaviControl03.Name = "tlpNaviControl03";
            this.tlpNaviControl03.RowCount = 1;
            this.tlpNaviControl03.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNaviControl03.Size = new System.Drawing.Size(298, 143);
            this.tlpNaviControl03.TabIndex = 3;
            // 
            // btnWizardEnd3
            // 
            this.btnWizardEnd3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardEnd3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardEnd3.Location = new System.Drawing.Point(212, 51);
            this.btnWizardEnd3.Name = "btnWizardEnd3";
            this.btnWizardEnd3.Size = new System.Drawing.Size(75, 40);
            this.btnWizardEnd3.TabIndex = 3;
            this.btnWizardEnd3.Text = "btnWizardEnd3";
            this.btnWizardEnd3.UseVisualStyleBackColor = true;
            this.btnWizardEnd3.Click += new System.EventHandler(this.btnWizardEnd3_Click);
            // 
            // btnWizardReturn3
            // 
            this.btnWizardReturn3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardReturn3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardReturn3.Location = new System.Drawing.Point(112, 51);
            this.btnWizardReturn3.Name = "btnWizardReturn3";
            this.btnWizardReturn3.Size = new System.Drawing.Size(75, 40);
            this.btnWizardReturn3.TabIndex = 2;
            this.btnWizardReturn3.Text = "btnWizardReturn3";
            this.btnWizardReturn3.UseVisualStyleBackColor = true;
            this.btnWizardReturn3.Click += new System.EventHandler(this.btnWizardReturn3_Click);
            // 
            // btnWizardNext3
            // 
            this.btnWizardNext3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardNext3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardNext3.Location = new System.Drawing.Point(12, 51);
            this.btnWizardNext3.Name = "btnWizardNext3";
            this.btnWizardNext3.Size = new System.Drawing.Size(75, 40);
            this.btnWizardNext3.TabIndex = 1;
            this.btnWizardNext3.Text = "btnWizardNext3";
            this.btnWizardNext3.UseVisualStyleBackColor = true;
            this.btnWizardNext3.Click += new System.EventHandler(this.btnWizardNext3_Click);
            // 
            // utpWizard04
            // 
            this.utpWizard04.Controls.Add(this.tlpNaviControl04);
            this.utpWizard04.Location = new System.Drawing.Point(-10000, -10000);
            this.utpWizard04.Name = "utpWizard04";
            this.utpWizard04.Size = new System.Drawing.Size(978, 143);
            // 
            // tlpNaviControl04
            // 
            this.tlpNaviControl04.ColumnCount = 3;
            this.tlpNaviControl04.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl04.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl04.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl04.Controls.Add(this.btnWizardEnd4, 0, 0);
            this.tlpNaviControl04.Controls.Add(this.btnWizardReturn4, 0, 0);
            this.tlpNaviControl04.Controls.Add(this.btnWizardNext4, 0, 0);
            this.tlpNaviControl04.Dock = System.Windows.Forms.DockStyle.Right;
            this.tlpNaviControl04.Location = new System.Drawing.Point(680, 0);
            this.tlpNaviControl04.Name = "tlpNaviControl04";
            this.tlpNaviControl04.RowCount = 1;
            this.tlpNaviControl04.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNaviControl04.Size = new System.Drawing.Size(298, 143);
            this.tlpNaviControl04.TabIndex = 3;
            // 
            // btnWizardEnd4
            // 
            this.btnWizardEnd4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardEnd4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardEnd4.Location = new System.Drawing.Point(212, 51);
            this.btnWizardEnd4.Name = "btnWizardEnd4";
            this.btnWizardEnd4.Size = new System.Drawing.Size(75, 40);
            this.btnWizardEnd4.TabIndex = 3;
            this.btnWizardEnd4.Text = "btnWizardEnd4";
            this.btnWizardEnd4.UseVisualStyleBackColor = true;
            this.btnWizardEnd4.Click += new System.EventHandler(this.btnWizardEnd4_Click);
            // 
            // btnWizardReturn4
            // 
            this.btnWizardReturn4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardReturn4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardReturn4.Location = new System.Drawing.Point(112, 51);
            this.btnWizardReturn4.Name = "btnWizardReturn4";
            this.btnWizardReturn4.Size = new System.Drawing.Size(75, 40);
            this.btnWizardReturn4.TabIndex = 2;
            this.btnWizardReturn4.Text = "btnWizardReturn4";
            this.btnWizardReturn4.UseVisualStyleBackColor = true;
            this.btnWizardReturn4.Click += new System.EventHandler(this.btnWizardReturn4_Click);
            // 
            // btnWizardNext4
            // 
            this.btnWizardNext4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardNext4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardNext4.Location = new System.Drawing.Point(12, 51);
            this.btnWizardNext4.Name = "btnWizardNext4";
            this.btnWizardNext4.Size = new System.Drawing.Size(75, 40);
            this.btnWizardNext4.TabIndex = 1;
            this.btnWizardNext4.Text = "btnWizardNext4";
            this.btnWizardNext4.UseVisualStyleBackColor = true;
            this.btnWizardNext4.Click += new System.EventHandler(this.btnWizardNext4_Click);
            // 
            // utpWizard05
            // 
            this.utpWizard05.Controls.Add(this.tlpNaviControl05);
            this.utpWizard05.Location = new System.Drawing.Point(-10000, -10000);
            this.utpWizard05.Name = "utpWizard05";
            this.utpWizard05.Size = new System.Drawing.Size(978, 143);
            // 
            // tlpNaviControl05
            // 
            this.tlpNaviControl05.ColumnCount = 3;
            this.tlpNaviControl05.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl05.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl05.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl05.Controls.Add(this.btnWizardEnd5, 0, 0);
            this.tlpNaviControl05.Controls.Add(this.btnWizardReturn5, 0, 0);
            this.tlpNaviControl05.Controls.Add(this.btnWizardNext5, 0, 0);
            this.tlpNaviControl05.Dock = System.Windows.Forms.DockStyle.Right;
            this.tlpNaviControl05.Location = new System.Drawing.Point(680, 0);
            this.tlpNaviControl05.Name = "tlpNaviControl05";
            this.tlpNaviControl05.RowCount = 1;
            this.tlpNaviControl05.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNaviControl05.Size = new System.Drawing.Size(298, 143);
            this.tlpNaviControl05.TabIndex = 3;
            // 
            // btnWizardEnd5
            // 
            this.btnWizardEnd5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardEnd5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardEnd5.Location = new System.Drawing.Point(212, 51);
            this.btnWizardEnd5.Name = "btnWizardEnd5";
            this.btnWizardEnd5.Size = new System.Drawing.Size(75, 40);
            this.btnWizardEnd5.TabIndex = 3;
            this.btnWizardEnd5.Text = "btnWizardEnd5";
            this.btnWizardEnd5.UseVisualStyleBackColor = true;
            this.btnWizardEnd5.Click += new System.EventHandler(this.btnWizardEnd5_Click);
            // 
            // btnWizardReturn5
            // 
            this.btnWizardReturn5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardReturn5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardReturn5.Location = new System.Drawing.Point(112, 51);
            this.btnWizardReturn5.Name = "btnWizardReturn5";
            this.btnWizardReturn5.Size = new System.Drawing.Size(75, 40);
            this.btnWizardReturn5.TabIndex = 2;
            this.btnWizardReturn5.Text = "btnWizardReturn5";
            this.btnWizardReturn5.UseVisualStyleBackColor = true;
            this.btnWizardReturn5.Click += new System.EventHandler(this.btnWizardReturn5_Click);
            // 
            // btnWizardNext5
            // 
            this.btnWizardNext5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardNext5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardNext5.Location = new System.Drawing.Point(12, 51);
            this.btnWizardNext5.Name = "btnWizardNext5";
            this.btnWizardNext5.Size = new System.Drawing.Size(75, 40);
            this.btnWizardNext5.TabIndex = 1;
            this.btnWizardNext5.Text = "btnWizardNext5";
            this.btnWizardNext5.UseVisualStyleBackColor = true;
            this.btnWizardNext5.Click += new System.EventHandler(this.btnWizardNext5_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tableLayoutPanel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(978, 103);
            this.panel2.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 584F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblNaviTitle, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.98058F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.01942F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(978, 103);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.lblNaviRemark, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(51, 37);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(924, 63);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // lblNaviRemark
            // 
            this.lblNaviRemark.AutoSize = true;
            this.lblNaviRemark.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblNaviRemark.Location = new System.Drawing.Point(44, 0);
            this.lblNaviRemark.Name = "lblNaviRemark";
            this.lblNaviRemark.Size = new System.Drawing.Size(131, 21);
            this.lblNaviRemark.TabIndex = 0;
            this.lblNaviRemark.Text = "lblNaviRemark";
            // 
            // lblNaviTitle
            // 
            this.lblNaviTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNaviTitle.Font = new System.Drawing.Font("MS UI Gothic", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblNaviTitle.Location = new System.Drawing.Point(51, 0);
            this.lblNaviTitle.Name = "lblNaviTitle";
            this.lblNaviTitle.Size = new System.Drawing.Size(924, 34);
            this.lblNaviTitle.TabIndex = 1;
            this.lblNaviTitle.Text = "lblNaviTitle";
            this.lblNaviTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlNavigation
            // 
            this.pnlNavigation.Controls.Add(this.tableLayoutPanel3);
            this.pnlNavigation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlNavigation.Location = new System.Drawing.Point(0, 103);
            this.pnlNavigation.Name = "pnlNavigation";
            this.pnlNavigation.Size = new System.Drawing.Size(978, 40);
            this.pnlNavigation.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 13;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.lblWizardStart, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblFileOpen, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblWizardCalibrate, 5, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblAnlyze, 7, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblGraphAxis, 9, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblWizardComp, 11, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblWizardStartAdvance, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblFileOpenAdvance, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblCalibrateAdvance, 6, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblAnlyzeAdvance, 8, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblGraphAxisAdvance, 10, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(978, 40);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // lblWizardStart
            // 
            this.lblWizardStart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWizardStart.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWizardStart.Location = new System.Drawing.Point(153, 0);
            this.lblWizardStart.Name = "lblWizardStart";
            this.lblWizardStart.Size = new System.Drawing.Size(54, 40);
            this.lblWizardStart.TabIndex = 0;
            this.lblWizardStart.Text = "lblWizardStart";
            this.lblWizardStart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFileOpen
            // 
            this.lblFileOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileOpen.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblFileOpen.Location = new System.Drawing.Point(233, 0);
            this.lblFileOpen.Name = "lblFileOpen";
            this.lblFileOpen.Size = new System.Drawing.Size(124, 40);
            this.lblFileOpen.TabIndex = 1;
            this.lblFileOpen.Text = "lblFileOpen";
            this.lblFileOpen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWizardCalibrate
            // 
            this.lblWizardCalibrate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWizardCalibrate.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWizardCalibrate.Location = new System.Drawing.Point(383, 0);
            this.lblWizardCalibrate.Name = "lblWizardCalibrate";
            this.lblWizardCalibrate.Size = new System.Drawing.Size(54, 40);
            this.lblWizardCalibrate.TabIndex = 2;
            this.lblWizardCalibrate.Text = "lblCalibrate";
            this.lblWizardCalibrate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAnlyze
            // 
            this.lblAnlyze.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAnlyze.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAnlyze.Location = new System.Drawing.Point(463, 0);
            this.lblAnlyze.Name = "lblAnlyze";
            this.lblAnlyze.Size = new System.Drawing.Size(84, 40);
            this.lblAnlyze.TabIndex = 3;
            this.lblAnlyze.Text = "lblAnlyze";
            this.lblAnlyze.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGraphAxis
            // 
            this.lblGraphAxis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGraphAxis.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGraphAxis.Location = new System.Drawing.Point(573, 0);
            this.lblGraphAxis.Name = "lblGraphAxis";
            this.lblGraphAxis.Size = new System.Drawing.Size(104, 40);
            this.lblGraphAxis.TabIndex = 4;
            this.lblGraphAxis.Text = "lblGraphAxis";
            this.lblGraphAxis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWizardComp
            // 
            this.lblWizardComp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWizardComp.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWizardComp.Location = new System.Drawing.Point(703, 0);
            this.lblWizardComp.Name = "lblWizardComp";
            this.lblWizardComp.Size = new System.Drawing.Size(134, 40);
            this.lblWizardComp.TabIndex = 5;
            this.lblWizardComp.Text = "lblWizardComp";
            this.lblWizardComp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblWizardStartAdvance
            // 
            this.lblWizardStartAdvance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWizardStartAdvance.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblWizardStartAdvance.Location = new System.Drawing.Point(213, 0);
            this.lblWizardStartAdvance.Name = "lblWizardStartAdvance";
            this.lblWizardStartAdvance.Size = new System.Drawing.Size(14, 40);
            this.lblWizardStartAdvance.TabIndex = 6;
            this.lblWizardStartAdvance.Text = "→";
            this.lblWizardStartAdvance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFileOpenAdvance
            // 
            this.lblFileOpenAdvance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileOpenAdvance.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblFileOpenAdvance.Location = new System.Drawing.Point(363, 0);
            this.lblFileOpenAdvance.Name = "lblFileOpenAdvance";
            this.lblFileOpenAdvance.Size = new System.Drawing.Size(14, 40);
            this.lblFileOpenAdvance.TabIndex = 7;
            this.lblFileOpenAdvance.Text = "→";
            this.lblFileOpenAdvance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCalibrateAdvance
            // 
            this.lblCalibrateAdvance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCalibrateAdvance.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCalibrateAdvance.Location = new System.Drawing.Point(443, 0);
            this.lblCalibrateAdvance.Name = "lblCalibrateAdvance";
            this.lblCalibrateAdvance.Size = new System.Drawing.Size(14, 40);
            this.lblCalibrateAdvance.TabIndex = 8;
            this.lblCalibrateAdvance.Text = "→";
            this.lblCalibrateAdvance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAnlyzeAdvance
            // 
            this.lblAnlyzeAdvance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAnlyzeAdvance.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblAnlyzeAdvance.Location = new System.Drawing.Point(553, 0);
            this.lblAnlyzeAdvance.Name = "lblAnlyzeAdvance";
            this.lblAnlyzeAdvance.Size = new System.Drawing.Size(14, 40);
            this.lblAnlyzeAdvance.TabIndex = 9;
            this.lblAnlyzeAdvance.Text = "→";
            this.lblAnlyzeAdvance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGraphAxisAdvance
            // 
            this.lblGraphAxisAdvance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGraphAxisAdvance.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGraphAxisAdvance.Location = new System.Drawing.Point(683, 0);
            this.lblGraphAxisAdvance.Name = "lblGraphAxisAdvance";
            this.lblGraphAxisAdvance.Size = new System.Drawing.Size(14, 40);
            this.lblGraphAxisAdvance.TabIndex = 10;
            this.lblGraphAxisAdvance.Text = "→";
            this.lblGraphAxisAdvance.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // utpWizard06
            // 
            this.utpWizard06.Controls.Add(this.tlpNaviControl06);
            this.utpWizard06.Location = new System.Drawing.Point(-10000, -10000);
            this.utpWizard06.Name = "utpWizard06";
            this.utpWizard06.Size = new System.Drawing.Size(978, 143);
            // 
            // tlpNaviControl06
            // 
            this.tlpNaviControl06.ColumnCount = 3;
            this.tlpNaviControl06.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl06.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl06.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpNaviControl06.Controls.Add(this.btnWizardEnd6, 0, 0);
            this.tlpNaviControl06.Controls.Add(this.btnWizardReturn6, 0, 0);
            this.tlpNaviControl06.Controls.Add(this.btnWizardSave, 0, 0);
            this.tlpNaviControl06.Dock = System.Windows.Forms.DockStyle.Right;
            this.tlpNaviControl06.Location = new System.Drawing.Point(680, 0);
            this.tlpNaviControl06.Name = "tlpNaviControl06";
            this.tlpNaviControl06.RowCount = 1;
            this.tlpNaviControl06.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNaviControl06.Size = new System.Drawing.Size(298, 143);
            this.tlpNaviControl06.TabIndex = 3;
            // 
            // btnWizardEnd6
            // 
            this.btnWizardEnd6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardEnd6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardEnd6.Location = new System.Drawing.Point(212, 51);
            this.btnWizardEnd6.Name = "btnWizardEnd6";
            this.btnWizardEnd6.Size = new System.Drawing.Size(75, 40);
            this.btnWizardEnd6.TabIndex = 3;
            this.btnWizardEnd6.Text = "btnWizardEnd6";
            this.btnWizardEnd6.UseVisualStyleBackColor = true;
            this.btnWizardEnd6.Click += new System.EventHandler(this.btnWizardEnd6_Click);
            // 
            // btnWizardReturn6
            // 
            this.btnWizardReturn6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardReturn6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardReturn6.Location = new System.Drawing.Point(112, 51);
            this.btnWizardReturn6.Name = "btnWizardReturn6";
            this.btnWizardReturn6.Size = new System.Drawing.Size(75, 40);
            this.btnWizardReturn6.TabIndex = 2;
            this.btnWizardReturn6.Text = "btnWizardReturn6";
            this.btnWizardReturn6.UseVisualStyleBackColor = true;
            this.btnWizardReturn6.Click += new System.EventHandler(this.btnWizardReturn6_Click);
            // 
            // btnWizardSave
            // 
            this.btnWizardSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnWizardSave.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnWizardSave.Location = new System.Drawing.Point(12, 51);
            this.btnWizardSave.Name = "btnWizardSave";
            this.btnWizardSave.Size = new System.Drawing.Size(75, 40);
            this.btnWizardSave.TabIndex = 1;
            this.btnWizardSave.Text = "btnWizardSave";
            this.btnWizardSave.UseVisualStyleBackColor = true;
            this.btnWizardSave.Click += new System.EventHandler(this.btnWizardSave_Click);
            // 
            // utcWizard
            // 
            this.utcWizard.Controls.Add(this.ultraTabSharedControlsPage1);
            this.utcWizard.Controls.Add(this.utpWizard01);
            this.utcWizard.Controls.Add(this.utpWizard02);
            this.utcWizard.Controls.Add(this.utpWizard03);
            this.utcWizard.Controls.Add(this.utpWizard04);
            this.utcWizard.Controls.Add(this.utpWizard05);
            this.utcWizard.Controls.Add(this.utpWizard06);
            this.utcWizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.utcWizard.Location = new System.Drawing.Point(0, 0);
            this.utcWizard.Name = "utcWizard";
            this.utcWizard.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.panel2,
            this.pnlNavigation});
            this.utcWizard.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.utcWizard.Size = new System.Drawing.Size(978, 143);
            this.utcWizard.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            this.utcWizard.TabIndex = 0;
            ultraTab1.TabPage = this.utpWizard01;
            ultraTab1.Text = "タブ1";
            ultraTab2.TabPage = this.utpWizard02;
            ultraTab2.Text = "タブ2";
            ultraTab3.TabPage = this.utpWizard03;
            ultraTab3.Text = "タブ3";
            ultraTab4.TabPage = this.utpWizard04;
            ultraTab4.Text = "タブ4";
            ultraTab5.TabPage = this.utpWizard05;
            ultraTab5.Text = "タブ5";
            ultraTab6.TabPage = this.utpWizard06;
            ultraTab6.Text = "タブ6";
            this.utcWizard.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this.panel2);
            this.ultraTabSharedControlsPage1.Controls.Add(this.pnlNavigation);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(978, 143);
            // 
            // NavigationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.utcWizard);
            this.Name = "NavigationWizard";
            this.Size = new System.Drawing.Size(978, 143);
            this.Load += new System.EventHandler(this.NavigationWizard_Load);
            this.utpWizard01.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tlpNaviControl01.ResumeLayout(false);
            this.utpWizard02.ResumeLayout(false);
            this.tlpNaviControl02.ResumeLayout(false);
            this.utpWizard03.ResumeLayout(false);
            this.tlpNaviControl03.ResumeLayout(false);
            this.utpWizard04.ResumeLayout(false);
            this.tlpNaviControl04.ResumeLayout(false);
            this.utpWizard05.ResumeLayout(false);
            this.tlpNaviControl05.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.pnlNavigation.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.utpWizard06.ResumeLayout(false);
            this.tlpNaviControl06.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utcWizard)).EndInit();
            this.utcWizard.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTabControl.UltraTabControl utcWizard;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlNavigation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblNaviTitle;
        private System.Windows.Forms.Label lblNaviRemark;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label lblWizardStart;
        private System.Windows.Forms.Label lblFileOpen;
        private System.Windows.Forms.Label lblWizardCalibrate;
        private System.Windows.Forms.Label lblAnlyze;
        private System.Windows.Forms.Label lblGraphAxis;
        private System.Windows.Forms.Label lblWizardComp;
        private System.Windows.Forms.Label lblWizardStartAdvance;
        private System.Windows.Forms.Label lblFileOpenAdvance;
        private System.Windows.Forms.Label lblCalibrateAdvance;
        private System.Windows.Forms.Label lblAnlyzeAdvance;
        private System.Windows.Forms.Label lblGraphAxisAdvance;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl utpWizard01;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl utpWizard02;
        private System.Windows.Forms.TableLayoutPanel tlpNaviControl02;
        private System.Windows.Forms.Button btnWizardEnd2;
        private System.Windows.Forms.Button btnWizardNext2;
        private System.Windows.Forms.Button btnFileOpen;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl utpWizard03;
        private System.Windows.Forms.TableLayoutPanel tlpNaviControl03;
        private System.Windows.Forms.Button btnWizardEnd3;
        private System.Windows.Forms.Button btnWizardReturn3;
        private System.Windows.Forms.Button btnWizardNext3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl utpWizard04;
        private System.Windows.Forms.TableLayoutPanel tlpNaviControl04;
        private System.Windows.Forms.Button btnWizardEnd4;
        private System.Windows.Forms.Button btnWizardReturn4;
        private System.Windows.Forms.Button btnWizardNext4;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl utpWizard05;
        private System.Windows.Forms.TableLayoutPanel tlpNaviControl05;
        private System.Windows.Forms.Button btnWizardEnd5;
        private System.Windows.Forms.Button btnWizardReturn5;
        private System.Windows.Forms.Button btnWizardNext5;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl utpWizard06;
        private System.Windows.Forms.TableLayoutPanel tlpNaviControl06;
        private System.Windows.Forms.Button btnWizardEnd6;
        private System.Windows.Forms.Button btnWizardReturn6;
        private System.Windows.Forms.Button btnWizardSave;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tlpNaviControl01;
        private System.Windows.Forms.Button btnWizardCancel;
        private System.Windows.Forms.Button btnWizardStart;
    }
}
