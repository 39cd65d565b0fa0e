using VenusCommon.Controllers;
using VenusCommon;
using VenusCore.Gears;

namespace Venus.Views
{
    partial class SaveTemplate
    {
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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSaveTemplate = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.grpSaveTemplate = new System.Windows.Forms.GroupBox();
            this.txtTemplateName = new System.Windows.Forms.TextBox();
            this.grpSaveTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(306, 153);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(116, 33);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSaveTemplate
            // 
            this.btnSaveTemplate.Location = new System.Drawing.Point(166, 153);
            this.btnSaveTemplate.Name = "btnSaveTemplate";
            this.btnSaveTemplate.Size = new System.Drawing.Size(116, 33);
            this.btnSaveTemplate.TabIndex = 2;
            this.btnSaveTemplate.Text = "btnSaveTemplate";
            this.btnSaveTemplate.UseVisualStyleBackColor = true;
            this.btnSaveTemplate.Click += new System.EventHandler(this.btnSaveTemplate_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTitle.Location = new System.Drawing.Point(13, 13);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(424, 37);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "現在の設定をテンプレートとして設定します。\r\nテンプレートの読み込みによって、簡単にグラフの再設定をすることができます。";
            // 
            // grpSaveTemplate
            // 
            this.grpSaveTemplate.Controls.Add(this.txtTemplateName);
            this.grpSaveTemplate.Location = new System.Drawing.Point(16, 54);
            this.grpSaveTemplate.Name = "grpSaveTemplate";
            this.grpSaveTemplate.Size = new System.Drawing.Size(406, 82);
            this.grpSaveTemplate.TabIndex = 1;
            this.grpSaveTemplate.TabStop = false;
            this.grpSaveTemplate.Text = "テンプレートの名前";
            // 
            // txtTemplateName
            // 
            this.txtTemplateName.Location = new System.Drawing.Point(16, 35);
            this.txtTemplateName.MaxLength = 50;
            this.txtTemplateName.Name = "txtTemplateName";
            this.txtTemplateName.Size = new System.Drawing.Size(372, 19);
            this.txtTemplateName.TabIndex = 0;
            // 
            // SaveTemplate
            // 
            this.AcceptButton = this.btnSaveTemplate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(434, 198);
            this.Controls.Add(this.grpSaveTemplate);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnSaveTemplate);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveTemplate";
            this.Load += new System.EventHandler(this.SaveTemplate_Load);
            this.grpSaveTemplate.ResumeLayout(false);
            this.grpSaveTemplate.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSaveTemplate;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.GroupBox grpSaveTemplate;
        private System.Windows.Forms.TextBox txtTemplateName;
    }
}
