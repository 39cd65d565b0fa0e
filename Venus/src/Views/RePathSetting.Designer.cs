namespace Venus.Views
{
    partial class RePathSetting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnFileSpecifying = new System.Windows.Forms.Button();
            this.btnNotSpecifying = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblListTitle = new System.Windows.Forms.Label();
            this.lblSplitter = new System.Windows.Forms.Label();
            this.lstNotFoundFiles = new System.Windows.Forms.ListView();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblDescription.Location = new System.Drawing.Point(12, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(618, 77);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "label1";
            // 
            // btnFileSpecifying
            // 
            this.btnFileSpecifying.AutoSize = true;
            this.btnFileSpecifying.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnFileSpecifying.Location = new System.Drawing.Point(458, 3);
            this.btnFileSpecifying.Name = "btnFileSpecifying";
            this.btnFileSpecifying.Size = new System.Drawing.Size(83, 22);
            this.btnFileSpecifying.TabIndex = 1;
            this.btnFileSpecifying.Text = "ファイルの指定";
            this.btnFileSpecifying.UseVisualStyleBackColor = true;
            this.btnFileSpecifying.Click += new System.EventHandler(this.btnFileSpecifying_Click);
            // 
            // btnNotSpecifying
            // 
            this.btnNotSpecifying.AutoSize = true;
            this.btnNotSpecifying.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnNotSpecifying.Location = new System.Drawing.Point(547, 3);
            this.btnNotSpecifying.Name = "btnNotSpecifying";
            this.btnNotSpecifying.Size = new System.Drawing.Size(68, 22);
            this.btnNotSpecifying.TabIndex = 2;
            this.btnNotSpecifying.Text = "指定しない";
            this.btnNotSpecifying.UseVisualStyleBackColor = true;
            this.btnNotSpecifying.Click += new System.EventHandler(this.btnNotSpecifying_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnNotSpecifying);
            this.flowLayoutPanel1.Controls.Add(this.btnFileSpecifying);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 335);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(618, 33);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // lblListTitle
            // 
            this.lblListTitle.AutoSize = true;
            this.lblListTitle.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblListTitle.Location = new System.Drawing.Point(12, 117);
            this.lblListTitle.Name = "lblListTitle";
            this.lblListTitle.Size = new System.Drawing.Size(43, 15);
            this.lblListTitle.TabIndex = 5;
            this.lblListTitle.Text = "label1";
            // 
            // lblSplitter
            // 
            this.lblSplitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSplitter.Location = new System.Drawing.Point(12, 100);
            this.lblSplitter.Name = "lblSplitter";
            this.lblSplitter.Size = new System.Drawing.Size(618, 2);
            this.lblSplitter.TabIndex = 6;
            // 
            // lstNotFoundFiles
            // 
            this.lstNotFoundFiles.Location = new System.Drawing.Point(12, 135);
            this.lstNotFoundFiles.Name = "lstNotFoundFiles";
            this.lstNotFoundFiles.Size = new System.Drawing.Size(618, 194);
            this.lstNotFoundFiles.TabIndex = 7;
            this.lstNotFoundFiles.UseCompatibleStateImageBehavior = false;
            // 
            // RePathSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(642, 380);
            this.Controls.Add(this.lstNotFoundFiles);
            this.Controls.Add(this.lblSplitter);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblListTitle);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RePathSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RePathSetting";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RePathSetting_FormClosing);
            this.Load += new System.EventHandler(this.RePathSetting_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnFileSpecifying;
        private System.Windows.Forms.Button btnNotSpecifying;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label lblListTitle;
        private System.Windows.Forms.Label lblSplitter;
        private System.Windows.Forms.ListView lstNotFoundFiles;
    }
}
