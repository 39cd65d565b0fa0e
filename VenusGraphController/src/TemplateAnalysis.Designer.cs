using VenusGraphController.Controllers;

namespace VenusGraphController.UserControllers
{
    partial class TemplateAnalysis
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCalibrationInfo = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblGraphName = new System.Windows.Forms.Label();
            this.cboCalibrationInfo = new VenusGraphController.Controllers.ColorItemComboBox();
            this.analyzeSetting1 = new VenusGraphController.UserControllers.Settings.AnalyzeSetting();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.analyzeSetting1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblGraphName, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(220, 362);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblCalibrationInfo);
            this.panel1.Controls.Add(this.cboCalibrationInfo);
            this.panel1.Controls.Add(this.lblMsg);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(214, 26);
            this.panel1.TabIndex = 0;
            // 
            // lblCalibrationInfo
            // 
            this.lblCalibrationInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCalibrationInfo.Location = new System.Drawing.Point(7, 3);
            this.lblCalibrationInfo.Name = "lblCalibrationInfo";
            this.lblCalibrationInfo.Size = new System.Drawing.Size(80, 20);
            this.lblCalibrationInfo.TabIndex = 3;
            this.lblCalibrationInfo.Text = "校正情報";
            this.lblCalibrationInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold);
            this.lblMsg.ForeColor = System.Drawing.Color.Red;
            this.lblMsg.Location = new System.Drawing.Point(89, 3);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(117, 20);
            this.lblMsg.TabIndex = 2;
            this.lblMsg.Text = "使用しない";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMsg.Visible = false;
            // 
            // lblGraphName
            // 
            this.lblGraphName.AutoSize = true;
            this.lblGraphName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGraphName.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblGraphName.Location = new System.Drawing.Point(3, 0);
            this.lblGraphName.Name = "lblGraphName";
            this.lblGraphName.Size = new System.Drawing.Size(214, 20);
            this.lblGraphName.TabIndex = 2;
            this.lblGraphName.Text = "label1";
            // 
            // cboCalibrationInfo
            // 
            this.cboCalibrationInfo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboCalibrationInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCalibrationInfo.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.cboCalibrationInfo.Location = new System.Drawing.Point(89, 3);
            this.cboCalibrationInfo.Name = "cboCalibrationInfo";
            this.cboCalibrationInfo.Size = new System.Drawing.Size(117, 20);
            this.cboCalibrationInfo.TabIndex = 1;
            // 
            // analyzeSetting1
            // 
            this.analyzeSetting1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analyzeSetting1.Location = new System.Drawing.Point(0, 52);
            this.analyzeSetting1.Margin = new System.Windows.Forms.Padding(0);
            this.analyzeSetting1.Name = "analyzeSetting1";
            this.analyzeSetting1.Size = new System.Drawing.Size(220, 310);
            this.analyzeSetting1.TabIndex = 1;
            // 
            // TemplateAnalysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TemplateAnalysis";
            this.Size = new System.Drawing.Size(220, 362);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private ColorItemComboBox cboCalibrationInfo;
        private System.Windows.Forms.Label lblMsg;
        private Settings.AnalyzeSetting analyzeSetting1;
        private System.Windows.Forms.Label lblCalibrationInfo;
        private System.Windows.Forms.Label lblGraphName;

    }
}
