namespace Venus.Views
{
    partial class GraphDeleteDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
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

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDeleteInfo = new System.Windows.Forms.Label();
            this.lblDelTargetFile = new System.Windows.Forms.Label();
            this.gbDelTargetFile = new System.Windows.Forms.GroupBox();
            this.txtDelTargetFile = new System.Windows.Forms.TextBox();
            this.lblDelTargetGraph = new System.Windows.Forms.Label();
            this.gbDelTargetGraph = new System.Windows.Forms.GroupBox();
            this.lstGraphName = new System.Windows.Forms.ListBox();
            this.btnDelCancel = new System.Windows.Forms.Button();
            this.btnDelExcute = new System.Windows.Forms.Button();
            this.gbDelTargetFile.SuspendLayout();
            this.gbDelTargetGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDeleteInfo
            // 
            this.lblDeleteInfo.AutoSize = true;
            this.lblDeleteInfo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblDeleteInfo.Location = new System.Drawing.Point(52, 28);
            this.lblDeleteInfo.Name = "lblDeleteInfo";
            this.lblDeleteInfo.Size = new System.Drawing.Size(90, 16);
            this.lblDeleteInfo.TabIndex = 0;
            this.lblDeleteInfo.Text = "lblDeleteInfo";
            // 
            // lblDelTargetFile
            // 
            this.lblDelTargetFile.AutoSize = true;
            this.lblDelTargetFile.Location = new System.Drawing.Point(53, 66);
            this.lblDelTargetFile.Name = "lblDelTargetFile";
            this.lblDelTargetFile.Size = new System.Drawing.Size(86, 12);
            this.lblDelTargetFile.TabIndex = 1;
            this.lblDelTargetFile.Text = "lblDelTargetFile";
            // 
            // gbDelTargetFile
            // 
            this.gbDelTargetFile.Controls.Add(this.txtDelTargetFile);
            this.gbDelTargetFile.Location = new System.Drawing.Point(55, 81);
            this.gbDelTargetFile.Name = "gbDelTargetFile";
            this.gbDelTargetFile.Size = new System.Drawing.Size(533, 52);
            this.gbDelTargetFile.TabIndex = 2;
            this.gbDelTargetFile.TabStop = false;
            // 
            // txtDelTargetFile
            // 
            this.txtDelTargetFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDelTargetFile.Location = new System.Drawing.Point(15, 23);
            this.txtDelTargetFile.Name = "txtDelTargetFile";
            this.txtDelTargetFile.ReadOnly = true;
            this.txtDelTargetFile.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtDelTargetFile.Size = new System.Drawing.Size(504, 12);
            this.txtDelTargetFile.TabIndex = 0;
            this.txtDelTargetFile.TabStop = false;
            // 
            // lblDelTargetGraph
            // 
            this.lblDelTargetGraph.AutoSize = true;
            this.lblDelTargetGraph.Location = new System.Drawing.Point(53, 146);
            this.lblDelTargetGraph.Name = "lblDelTargetGraph";
            this.lblDelTargetGraph.Size = new System.Drawing.Size(97, 12);
            this.lblDelTargetGraph.TabIndex = 3;
            this.lblDelTargetGraph.Text = "lblDelTargetGraph";
            // 
            // gbDelTargetGraph
            // 
            this.gbDelTargetGraph.Controls.Add(this.lstGraphName);
            this.gbDelTargetGraph.Location = new System.Drawing.Point(55, 161);
            this.gbDelTargetGraph.Name = "gbDelTargetGraph";
            this.gbDelTargetGraph.Size = new System.Drawing.Size(533, 183);
            this.gbDelTargetGraph.TabIndex = 4;
            this.gbDelTargetGraph.TabStop = false;
            // 
            // lstGraphName
            // 
            this.lstGraphName.FormattingEnabled = true;
            this.lstGraphName.ItemHeight = 12;
            this.lstGraphName.Location = new System.Drawing.Point(15, 18);
            this.lstGraphName.Name = "lstGraphName";
            this.lstGraphName.Size = new System.Drawing.Size(504, 148);
            this.lstGraphName.TabIndex = 0;
            // 
            // btnDelCancel
            // 
            this.btnDelCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDelCancel.Location = new System.Drawing.Point(502, 350);
            this.btnDelCancel.Name = "btnDelCancel";
            this.btnDelCancel.Size = new System.Drawing.Size(75, 23);
            this.btnDelCancel.TabIndex = 5;
            this.btnDelCancel.Text = "btnDelCancel";
            this.btnDelCancel.UseVisualStyleBackColor = true;
            this.btnDelCancel.Click += new System.EventHandler(this.btnDelCancel_Click);
            // 
            // btnDelExcute
            // 
            this.btnDelExcute.Location = new System.Drawing.Point(396, 350);
            this.btnDelExcute.Name = "btnDelExcute";
            this.btnDelExcute.Size = new System.Drawing.Size(75, 23);
            this.btnDelExcute.TabIndex = 6;
            this.btnDelExcute.Text = "btnDelExcute";
            this.btnDelExcute.UseVisualStyleBackColor = true;
            this.btnDelExcute.Click += new System.EventHandler(this.btnDelExcute_Click);
            // 
            // GraphDeleteDialog
            // 
            this.AcceptButton = this.btnDelExcute;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnDelCancel;
            this.ClientSize = new System.Drawing.Size(633, 385);
            this.Controls.Add(this.btnDelExcute);
            this.Controls.Add(this.btnDelCancel);
            this.Controls.Add(this.gbDelTargetGraph);
            this.Controls.Add(this.lblDelTargetGraph);
            this.Controls.Add(this.gbDelTargetFile);
            this.Controls.Add(this.lblDelTargetFile);
            this.Controls.Add(this.lblDeleteInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphDeleteDialog";
            this.Text = "GraphDeleteDialog";
            this.Load += new System.EventHandler(this.GraphDeleteDialog_Load);
            this.gbDelTargetFile.ResumeLayout(false);
            this.gbDelTargetFile.PerformLayout();
            this.gbDelTargetGraph.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDeleteInfo;
        private System.Windows.Forms.Label lblDelTargetFile;
        private System.Windows.Forms.GroupBox gbDelTargetFile;
        private System.Windows.Forms.TextBox txtDelTargetFile;
        private System.Windows.Forms.Label lblDelTargetGraph;
        private System.Windows.Forms.GroupBox gbDelTargetGraph;
        private System.Windows.Forms.Button btnDelCancel;
        private System.Windows.Forms.Button btnDelExcute;
        private System.Windows.Forms.ListBox lstGraphName;
    }
}
