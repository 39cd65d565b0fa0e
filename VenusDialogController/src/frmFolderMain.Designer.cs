namespace VenusDialogController
{
    partial class frmFolderMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblFolderSelect = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tvwFolders = new Infragistics.Win.UltraWinTree.UltraTree();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkWave = new System.Windows.Forms.CheckBox();
            this.lblTextType = new System.Windows.Forms.Label();
            this.cmbTextType = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkCache = new System.Windows.Forms.CheckBox();
            this.lblStringType = new System.Windows.Forms.Label();
            this.cmbStringType = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblProjectName = new System.Windows.Forms.Label();
            this.txtProjectName = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnFolderSave = new System.Windows.Forms.Button();
            this.btnFolderNew = new System.Windows.Forms.Button();
            this.btnFolderOpen = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlTop.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvwFolders)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblFolderSelect);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(427, 41);
            this.pnlTop.TabIndex = 1;
            // 
            // lblFolderSelect
            // 
            this.lblFolderSelect.Location = new System.Drawing.Point(13, 13);
            this.lblFolderSelect.Name = "lblFolderSelect";
            this.lblFolderSelect.Size = new System.Drawing.Size(373, 22);
            this.lblFolderSelect.TabIndex = 0;
            this.lblFolderSelect.Text = "label1";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.tvwFolders, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel4, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 41);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(427, 486);
            this.tableLayoutPanel2.TabIndex = 10;
            // 
            // tvwFolders
            // 
            this.tvwFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwFolders.HideSelection = false;
            this.tvwFolders.Location = new System.Drawing.Point(10, 0);
            this.tvwFolders.Margin = new System.Windows.Forms.Padding(10, 0, 15, 0);
            this.tvwFolders.Name = "tvwFolders";
            this.tvwFolders.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
            this.tvwFolders.Size = new System.Drawing.Size(408, 344);
            this.tvwFolders.StyleLibraryName = "DialogLibrary";
            this.tvwFolders.TabIndex = 0;
            this.tvwFolders.UseAppStyling = false;
            this.tvwFolders.AfterLabelEdit += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.tvwFolders_AfterLabelEdit);
            this.tvwFolders.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.tvwFolders_AfterSelect);
            this.tvwFolders.BeforeLabelEdit += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.tvwFolders_BeforeLabelEdit);
            this.tvwFolders.BeforeExpand += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.tvwFolders_BeforeExpand);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 347);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(427, 100);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chkWave);
            this.panel2.Controls.Add(this.lblTextType);
            this.panel2.Controls.Add(this.cmbTextType);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 33);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(421, 27);
            this.panel2.TabIndex = 7;
            // 
            // chkWave
            // 
            this.chkWave.AutoSize = true;
            this.chkWave.Location = new System.Drawing.Point(5, 5);
            this.chkWave.Name = "chkWave";
            this.chkWave.Size = new System.Drawing.Size(94, 16);
            this.chkWave.TabIndex = 9;
            this.chkWave.Text = "chkWaveSave";
            this.chkWave.UseVisualStyleBackColor = true;
            // 
            // lblTextType
            // 
            this.lblTextType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTextType.AutoSize = true;
            this.lblTextType.Location = new System.Drawing.Point(279, 5);
            this.lblTextType.Name = "lblTextType";
            this.lblTextType.Size = new System.Drawing.Size(65, 12);
            this.lblTextType.TabIndex = 8;
            this.lblTextType.Text = "テキスト形式";
            // 
            // cmbTextType
            // 
            this.cmbTextType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTextType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTextType.FormattingEnabled = true;
            this.cmbTextType.Location = new System.Drawing.Point(350, 2);
            this.cmbTextType.Name = "cmbTextType";
            this.cmbTextType.Size = new System.Drawing.Size(65, 20);
            this.cmbTextType.TabIndex = 7;
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.chkCache);
            this.panel3.Controls.Add(this.lblStringType);
            this.panel3.Controls.Add(this.cmbStringType);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 66);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(421, 31);
            this.panel3.TabIndex = 8;
            // 
            // chkCache
            // 
            this.chkCache.AutoSize = true;
            this.chkCache.Location = new System.Drawing.Point(5, 6);
            this.chkCache.Name = "chkCache";
            this.chkCache.Size = new System.Drawing.Size(99, 16);
            this.chkCache.TabIndex = 11;
            this.chkCache.Text = "chkCacheSave";
            this.chkCache.UseVisualStyleBackColor = true;
            // 
            // lblStringType
            // 
            this.lblStringType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStringType.AutoSize = true;
            this.lblStringType.Location = new System.Drawing.Point(180, 5);
            this.lblStringType.Name = "lblStringType";
            this.lblStringType.Size = new System.Drawing.Size(56, 12);
            this.lblStringType.TabIndex = 10;
            this.lblStringType.Text = "文字コード";
            // 
            // cmbStringType
            // 
            this.cmbStringType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbStringType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStringType.FormattingEnabled = true;
            this.cmbStringType.Location = new System.Drawing.Point(242, 2);
            this.cmbStringType.Name = "cmbStringType";
            this.cmbStringType.Size = new System.Drawing.Size(173, 20);
            this.cmbStringType.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.lblProjectName);
            this.panel1.Controls.Add(this.txtProjectName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(421, 24);
            this.panel1.TabIndex = 9;
            // 
            // lblProjectName
            // 
            this.lblProjectName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProjectName.AutoSize = true;
            this.lblProjectName.Location = new System.Drawing.Point(3, 5);
            this.lblProjectName.Name = "lblProjectName";
            this.lblProjectName.Size = new System.Drawing.Size(68, 12);
            this.lblProjectName.TabIndex = 5;
            this.lblProjectName.Text = "プロジェクト名";
            this.lblProjectName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtProjectName
            // 
            this.txtProjectName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProjectName.Location = new System.Drawing.Point(82, 2);
            this.txtProjectName.Name = "txtProjectName";
            this.txtProjectName.Size = new System.Drawing.Size(333, 19);
            this.txtProjectName.TabIndex = 4;
            this.txtProjectName.MaxLength = 50;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.Controls.Add(this.btnFolderSave);
            this.panel4.Controls.Add(this.btnFolderNew);
            this.panel4.Controls.Add(this.btnFolderOpen);
            this.panel4.Controls.Add(this.btnCancel);
            this.panel4.Location = new System.Drawing.Point(6, 453);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(424, 30);
            this.panel4.TabIndex = 11;
            // 
            // btnFolderSave
            // 
            this.btnFolderSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderSave.Location = new System.Drawing.Point(209, -1);
            this.btnFolderSave.Name = "btnFolderSave";
            this.btnFolderSave.Size = new System.Drawing.Size(98, 32);
            this.btnFolderSave.TabIndex = 7;
            this.btnFolderSave.Text = "btnFolderSave";
            this.btnFolderSave.UseVisualStyleBackColor = true;
            this.btnFolderSave.Click += new System.EventHandler(this.btnFolderSave_Click);
            // 
            // btnFolderNew
            // 
            this.btnFolderNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderNew.Location = new System.Drawing.Point(68, -1);
            this.btnFolderNew.Name = "btnFolderNew";
            this.btnFolderNew.Size = new System.Drawing.Size(129, 32);
            this.btnFolderNew.TabIndex = 5;
            this.btnFolderNew.Text = "btnFolderNew";
            this.btnFolderNew.UseVisualStyleBackColor = true;
            this.btnFolderNew.Click += new System.EventHandler(this.btnFolderNew_Click);
            // 
            // btnFolderOpen
            // 
            this.btnFolderOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderOpen.Location = new System.Drawing.Point(209, -1);
            this.btnFolderOpen.Name = "btnFolderOpen";
            this.btnFolderOpen.Size = new System.Drawing.Size(98, 32);
            this.btnFolderOpen.TabIndex = 6;
            this.btnFolderOpen.Text = "btnFolderOpen";
            this.btnFolderOpen.UseVisualStyleBackColor = true;
            this.btnFolderOpen.Click += new System.EventHandler(this.btnFolderOpen_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(319, -1);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(98, 32);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmFolderMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 527);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.pnlTop);
            this.Name = "frmFolderMain";
            this.Text = "frmFolderMain";
            this.Load += new System.EventHandler(this.frmFolderMain_Load);
            this.pnlTop.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tvwFolders)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblFolderSelect;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox chkWave;
        private System.Windows.Forms.Label lblTextType;
        private System.Windows.Forms.ComboBox cmbTextType;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chkCache;
        private System.Windows.Forms.Label lblStringType;
        private System.Windows.Forms.ComboBox cmbStringType;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblProjectName;
        private System.Windows.Forms.TextBox txtProjectName;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnFolderSave;
        private System.Windows.Forms.Button btnFolderNew;
        private System.Windows.Forms.Button btnFolderOpen;
        private System.Windows.Forms.Button btnCancel;
        #region uisave
        private Infragistics.Win.UltraWinTree.UltraTree tvwFolders;
        #endregion
    }
}
