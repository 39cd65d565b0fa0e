namespace VenusGraphController.UserControllers
{
	using Infragistics.Win;
	using Infragistics.Win.UltraWinEditors;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using VenusCommon;
	
	partial class MonitorControl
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
			VenusCommon.Controllers.VenusSynchro.Instance.Remove(this);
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
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.panelControl = new System.Windows.Forms.Panel();
			this.mdtxtEnd = new DateTimeTextBox();
			this.mdtxtStart = new DateTimeTextBox();
			this.ultraTrackBar1 = new UltraTrackBar();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnRiht = new System.Windows.Forms.Button();
			this.btnLeft = new System.Windows.Forms.Button();
			this.pbxRange = new System.Windows.Forms.PictureBox();
			this.cmbGaphInfo = new System.Windows.Forms.ComboBox();
			this.panelGraph = new System.Windows.Forms.Panel();
			this.tChart1 = new Steema.TeeChart.TChart();
			this.panelControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTrackBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxRange)).BeginInit();
			this.panelGraph.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelControl
			// 
			this.panelControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelControl.Controls.Add(this.mdtxtEnd);
			this.panelControl.Controls.Add(this.mdtxtStart);
			this.panelControl.Controls.Add(this.ultraTrackBar1);
			this.panelControl.Controls.Add(this.btnUpdate);
			this.panelControl.Controls.Add(this.btnRiht);
			this.panelControl.Controls.Add(this.btnLeft);
			this.panelControl.Controls.Add(this.pbxRange);
			this.panelControl.Controls.Add(this.cmbGaphInfo);
			this.panelControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl.Location = new System.Drawing.Point(0, 0);
			this.panelControl.Name = "panelControl";
			this.panelControl.Size = new System.Drawing.Size(894, 20);
			this.panelControl.TabIndex = 0;
			// 
			// mdtxtEnd
			// 
			this.mdtxtEnd.BaseTime = new System.DateTime(0L);
			this.mdtxtEnd.DisplayType = DateFormatType.Ymd;
			this.mdtxtEnd.SeparatorType = SeparatorType.Dot;
			this.mdtxtEnd.HidePromptOnLeave = true;
			this.mdtxtEnd.IsAbsoluteFormat = false;
			this.mdtxtEnd.Location = new System.Drawing.Point(347, -1);
			this.mdtxtEnd.Mask = null;
			this.mdtxtEnd.Name = "mdtxtEnd";
			this.mdtxtEnd.Size = new System.Drawing.Size(144, 19);
			this.mdtxtEnd.SimpleType = SimpleDisplayType.MonitorGraph;
			this.mdtxtEnd.TabIndex = 2;
			this.mdtxtEnd.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
			this.mdtxtEnd.ValidatingType = typeof(MaskFormatterR);
			// 
			// mdtxtStart
			// 
			this.mdtxtStart.BaseTime = new System.DateTime(0L);
			this.mdtxtStart.DisplayType = DateFormatType.Ymd;
			this.mdtxtStart.SeparatorType = SeparatorType.Dot;
			this.mdtxtStart.HidePromptOnLeave = true;
			this.mdtxtStart.IsAbsoluteFormat = false;
			this.mdtxtStart.Location = new System.Drawing.Point(204, -1);
			this.mdtxtStart.Mask = null;
			this.mdtxtStart.Name = "mdtxtStart";
			this.mdtxtStart.Size = new System.Drawing.Size(144, 19);
			this.mdtxtStart.SimpleType = SimpleDisplayType.MonitorGraph;
			this.mdtxtStart.TabIndex = 1;
			this.mdtxtStart.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
			this.mdtxtStart.ValidatingType = typeof(MaskFormatterR);
			// 
			// ultraTrackBar1
			// 
			appearance1.BackColor = System.Drawing.SystemColors.Control;
			appearance1.BackColor2 = System.Drawing.SystemColors.Control;
			this.ultraTrackBar1.Appearance = appearance1;
			this.ultraTrackBar1.BackColor = System.Drawing.SystemColors.Control;
			this.ultraTrackBar1.BackColorInternal = System.Drawing.Color.AliceBlue;
			this.ultraTrackBar1.LargeChange = 1;
			this.ultraTrackBar1.Location = new System.Drawing.Point(609, -2);
			this.ultraTrackBar1.MaxValue = 100;
			this.ultraTrackBar1.Name = "ultraTrackBar1";
			this.ultraTrackBar1.Size = new System.Drawing.Size(150, 22);
			this.ultraTrackBar1.TabIndex = 1;
			this.ultraTrackBar1.ViewStyle = Infragistics.Win.UltraWinEditors.TrackBarViewStyle.Office2007;
			this.ultraTrackBar1.ValueChanged += new System.EventHandler(this.ultraTrackBar1_ValueChanged);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Location = new System.Drawing.Point(557, -2);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(51, 23);
			this.btnUpdate.TabIndex = 21;
			this.btnUpdate.Text = "更新";
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// btnRiht
			// 
			this.btnRiht.Location = new System.Drawing.Point(521, -2);
			this.btnRiht.Name = "btnRiht";
			this.btnRiht.Size = new System.Drawing.Size(31, 23);
			this.btnRiht.TabIndex = 20;
			this.btnRiht.Text = ">";
			this.btnRiht.UseVisualStyleBackColor = true;
			this.btnRiht.Click += new System.EventHandler(this.btnRiht_Click);
			// 
			// btnLeft
			// 
			this.btnLeft.Location = new System.Drawing.Point(490, -2);
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.Size = new System.Drawing.Size(31, 23);
			this.btnLeft.TabIndex = 19;
			this.btnLeft.Text = "<";
			this.btnLeft.UseVisualStyleBackColor = true;
			this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
			// 
			// pbxRange
			// 
			this.pbxRange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbxRange.Location = new System.Drawing.Point(172, -1);
			this.pbxRange.Name = "pbxRange";
			this.pbxRange.Size = new System.Drawing.Size(32, 20);
			this.pbxRange.TabIndex = 16;
			this.pbxRange.TabStop = false;
			// 
			// cmbGaphInfo
			// 
			this.cmbGaphInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbGaphInfo.FormattingEnabled = true;
			this.cmbGaphInfo.Location = new System.Drawing.Point(0, -1);
			this.cmbGaphInfo.Name = "cmbGaphInfo";
			this.cmbGaphInfo.Size = new System.Drawing.Size(172, 20);
			this.cmbGaphInfo.TabIndex = 0;
			this.cmbGaphInfo.SelectedIndexChanged += new System.EventHandler(this.cmbGaphInfo_SelectedIndexChanged);
			// 
			// panelGraph
			//
			this.panelGraph.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelGraph.Controls.Add(this.tChart1);
			this.panelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelGraph.Location = new System.Drawing.Point(0, 20);
			this.panelGraph.Name = "panelGraph";
			this.panelGraph.Size = new System.Drawing.Size(894, 209);
			this.panelGraph.TabIndex = 1;
			// 
			// tChart1
			// 
			this.tChart1.Axes.Bottom.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.Bottom.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.Bottom.Labels.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.Bottom.Labels.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.Bottom.Labels.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.Bottom.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.Bottom.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.Bottom.Title.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.Bottom.Title.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.Bottom.Title.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.Depth.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.Depth.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.Depth.Labels.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.Depth.Labels.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.Depth.Labels.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.Depth.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.Depth.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.Depth.Title.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.Depth.Title.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.Depth.Title.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.DepthTop.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.DepthTop.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.DepthTop.Labels.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.DepthTop.Labels.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.DepthTop.Labels.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.DepthTop.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.DepthTop.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.DepthTop.Title.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.DepthTop.Title.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.DepthTop.Title.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.Left.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.Left.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.Left.Labels.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.Left.Labels.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.Left.Labels.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.Left.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.Left.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.Left.Title.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.Left.Title.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.Left.Title.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.Right.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.Right.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.Right.Labels.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.Right.Labels.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.Right.Labels.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.Right.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.Right.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.Right.Title.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.Right.Title.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.Right.Title.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.Top.Labels.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.Top.Labels.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.Top.Labels.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.Top.Labels.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.Top.Labels.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Axes.Top.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Axes.Top.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Axes.Top.Title.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Axes.Top.Title.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Axes.Top.Title.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tChart1.Footer.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Footer.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Footer.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Footer.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Footer.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Header.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Header.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Header.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Header.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Header.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Legend.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Legend.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Legend.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Legend.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Legend.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Legend.Title.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Legend.Title.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Legend.Title.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Legend.Title.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Legend.Title.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.Location = new System.Drawing.Point(0, 0);
			this.tChart1.Name = "tChart1";
			this.tChart1.Panel.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Panel.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Panel.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Panel.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Size = new System.Drawing.Size(892, 207);
			this.tChart1.SubFooter.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.SubFooter.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.SubFooter.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.SubFooter.Bevel.StringColorTwo = "FF808080";
			this.tChart1.SubFooter.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.SubHeader.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.SubHeader.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.SubHeader.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.SubHeader.Bevel.StringColorTwo = "FF808080";
			this.tChart1.SubHeader.Font.Name = "ＭＳ Ｐゴシック";
			this.tChart1.TabIndex = 0;
			this.tChart1.Walls.Back.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Walls.Back.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Walls.Back.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Walls.Back.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Walls.Bottom.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Walls.Bottom.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Walls.Bottom.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Walls.Bottom.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Walls.Left.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Walls.Left.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Walls.Left.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Walls.Left.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Walls.Right.Bevel.ColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.tChart1.Walls.Right.Bevel.ColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.tChart1.Walls.Right.Bevel.StringColorOne = "FFFFFFFF";
			this.tChart1.Walls.Right.Bevel.StringColorTwo = "FF808080";
			this.tChart1.Zoom.Allow = false;
			this.tChart1.MouseDown += tChart1_MouseDown;
			this.tChart1.MouseMove += tChart1_MouseMove;
			this.tChart1.MouseUp += tChart1_MouseUp;
			// 
			// MonitorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelGraph);
			this.Controls.Add(this.panelControl);
			this.Name = "MonitorControl";
			this.Size = new System.Drawing.Size(894, 229);
			this.Load += new System.EventHandler(this.MonitorControl_Load);
			this.panelControl.ResumeLayout(false);
			this.panelControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTrackBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbxRange)).EndInit();
			this.panelGraph.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel panelControl;
		private System.Windows.Forms.Panel panelGraph;
		private Steema.TeeChart.TChart tChart1;
		private System.Windows.Forms.Button btnRiht;
		private System.Windows.Forms.Button btnLeft;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.PictureBox pbxRange;
		private System.Windows.Forms.ComboBox cmbGaphInfo;
		private UltraTrackBar ultraTrackBar1;
		private DateTimeTextBox mdtxtEnd;
		private DateTimeTextBox mdtxtStart;
	}
}
