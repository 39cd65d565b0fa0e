namespace VenusGraphController.UserControllers
{
    partial class TemplateGraph
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelcmb = new System.Windows.Forms.Panel();
            this.cmb = new VenusGraphController.Controllers.ColorItemComboBox();
            this.txt = new System.Windows.Forms.TextBox();
            this.forcus = new System.Windows.Forms.TextBox();
            this.lbl = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelcmb.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panelcmb, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(538, 185);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panelcmb
            // 
            this.panelcmb.AutoSize = true;
            this.panelcmb.Controls.Add(this.cmb);
            this.panelcmb.Controls.Add(this.txt);
            this.panelcmb.Controls.Add(this.forcus);
            this.panelcmb.Controls.Add(this.lbl);
            this.panelcmb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelcmb.Location = new System.Drawing.Point(3, 3);
            this.panelcmb.Name = "panelcmb";
            this.panelcmb.Size = new System.Drawing.Size(532, 26);
            this.panelcmb.TabIndex = 0;
            // 
            // cmb
            // 
            this.cmb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb.FormattingEnabled = true;
            this.cmb.Location = new System.Drawing.Point(115, 3);
            this.cmb.Name = "cmb";
            this.cmb.Size = new System.Drawing.Size(121, 20);
            this.cmb.TabIndex = 2;
            // 
            // txt
            // 
            this.txt.BackColor = System.Drawing.SystemColors.Menu;
            this.txt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt.Location = new System.Drawing.Point(0, 4);
            this.txt.Name = "txt";
            this.txt.ReadOnly = true;
            this.txt.Size = new System.Drawing.Size(114, 19);
            this.txt.TabIndex = 1;
            this.txt.Text = "校正情報";
            this.txt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // forcus
            // 
            this.forcus.Location = new System.Drawing.Point(0, 0);
            this.forcus.Name = "forcus";
            this.forcus.ReadOnly = true;
            this.forcus.Size = new System.Drawing.Size(0, 19);
            this.forcus.TabIndex = 0;
            // 
            // lbl
            // 
            this.lbl.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl.ForeColor = System.Drawing.Color.Red;
            this.lbl.Location = new System.Drawing.Point(115, 3);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(121, 20);
            this.lbl.TabIndex = 3;
            this.lbl.Text = "label1";
            this.lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl.Visible = false;
            // 
            // TemplateGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TemplateGraph";
            this.Size = new System.Drawing.Size(538, 185);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelcmb.ResumeLayout(false);
            this.panelcmb.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panelcmb;
        private System.Windows.Forms.TextBox forcus;
        private System.Windows.Forms.TextBox txt;
        private VenusGraphController.Controllers.ColorItemComboBox cmb;
        private System.Windows.Forms.Label lbl;
    }
}
