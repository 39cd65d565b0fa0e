namespace Venus.Views
{
    partial class FileInfoDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnOK_FID = new System.Windows.Forms.Button();
            this.lblFileNameFID = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.lblSavePathFID = new System.Windows.Forms.Label();
            this.txtSavePath = new System.Windows.Forms.TextBox();
            this.lblChannelNoFID = new System.Windows.Forms.Label();
            this.txtChannelNo = new System.Windows.Forms.TextBox();
            this.tabFileinfo = new System.Windows.Forms.TabControl();
            this.tabBasic = new System.Windows.Forms.TabPage();
            this.pnlBasic = new System.Windows.Forms.Panel();
            this.txtPausetimes = new System.Windows.Forms.TextBox();
            this.lblPausetimes = new System.Windows.Forms.Label();
            this.txtDeviceChannel = new System.Windows.Forms.TextBox();
            this.lblDeviceChannel = new System.Windows.Forms.Label();
            this.txtOverLoad = new System.Windows.Forms.TextBox();
            this.lblOverLoadFID = new System.Windows.Forms.Label();
            this.txtLPF = new System.Windows.Forms.TextBox();
            this.lblLPF_FID = new System.Windows.Forms.Label();
            this.txtInputRange = new System.Windows.Forms.TextBox();
            this.lblInputRangeFID = new System.Windows.Forms.Label();
            this.txtInputType = new System.Windows.Forms.TextBox();
            this.lblInputTypeFID = new System.Windows.Forms.Label();
            this.txtHPF = new System.Windows.Forms.TextBox();
            this.lblHPF_FID = new System.Windows.Forms.Label();
            this.txtCalibrationInfo = new System.Windows.Forms.TextBox();
            this.lblCalibrationInfoFID = new System.Windows.Forms.Label();
            this.txtInclusionTime = new System.Windows.Forms.TextBox();
            this.lblInclusionTimeFID = new System.Windows.Forms.Label();
            this.txtInclusionDateTime = new System.Windows.Forms.TextBox();
            this.lblInclusionDateTimeFID = new System.Windows.Forms.Label();
            this.txtFrequencyRatio = new System.Windows.Forms.TextBox();
            this.lblFrequencyRatioFID = new System.Windows.Forms.Label();
            this.txtFrequencyRange = new System.Windows.Forms.TextBox();
            this.lblFrequencyRangeFID = new System.Windows.Forms.Label();
            this.txtBitLength = new System.Windows.Forms.TextBox();
            this.lblBitLengthFID = new System.Windows.Forms.Label();
            this.txtDeviceIndex = new System.Windows.Forms.TextBox();
            this.lblDeviceIndexFID = new System.Windows.Forms.Label();
            this.txtSerialNo = new System.Windows.Forms.TextBox();
            this.lblSerialNoFID = new System.Windows.Forms.Label();
            this.txtProductName = new System.Windows.Forms.TextBox();
            this.lblProductNameFID = new System.Windows.Forms.Label();
            this.txtSamplingFrequency = new System.Windows.Forms.TextBox();
            this.lblSamplingFrequencyFID = new System.Windows.Forms.Label();
            this.txtValuePerBit = new System.Windows.Forms.TextBox();
            this.lblValuePerBit = new System.Windows.Forms.Label();
            this.txtValuePerVolt = new System.Windows.Forms.TextBox();
            this.lblValuePerVolt = new System.Windows.Forms.Label();
            this.txtdBReference = new System.Windows.Forms.TextBox();
            this.lbldBReference = new System.Windows.Forms.Label();
            this.txtValuePerBitOffset = new System.Windows.Forms.TextBox();
            this.lblValuePerBitOffset = new System.Windows.Forms.Label();
            this.tabTrigger = new System.Windows.Forms.TabPage();
            this.pnlTrigger = new System.Windows.Forms.Panel();
            this.txtPreTime = new System.Windows.Forms.TextBox();
            this.lblPreTimeFID = new System.Windows.Forms.Label();
            this.txtTriggerLevel = new System.Windows.Forms.TextBox();
            this.lblTriggerLevel = new System.Windows.Forms.Label();
            this.txtTriggerChannel = new System.Windows.Forms.TextBox();
            this.lblTriggerChannel = new System.Windows.Forms.Label();
            this.txtTriggerTimes = new System.Windows.Forms.TextBox();
            this.lblTriggerTimes = new System.Windows.Forms.Label();
            this.txtTriggerMode = new System.Windows.Forms.TextBox();
            this.lblTriggerMode = new System.Windows.Forms.Label();
            this.txtInclusionMode = new System.Windows.Forms.TextBox();
            this.lblInclusionModeFID = new System.Windows.Forms.Label();
            this.txtEditFlg = new System.Windows.Forms.TextBox();
            this.lblEditFlg = new System.Windows.Forms.Label();
            this.tabFileinfo.SuspendLayout();
            this.tabBasic.SuspendLayout();
            this.pnlBasic.SuspendLayout();
            this.tabTrigger.SuspendLayout();
            this.pnlTrigger.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK_FID
            // 
            this.btnOK_FID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK_FID.Location = new System.Drawing.Point(601, 415);
            this.btnOK_FID.Name = "btnOK_FID";
            this.btnOK_FID.Size = new System.Drawing.Size(75, 26);
            this.btnOK_FID.TabIndex = 0;
            this.btnOK_FID.TabStop = false;
            this.btnOK_FID.Text = "btnOK_FID";
            this.btnOK_FID.UseVisualStyleBackColor = true;
            this.btnOK_FID.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblFileNameFID
            // 
            this.lblFileNameFID.Location = new System.Drawing.Point(12, 14);
            this.lblFileNameFID.Name = "lblFileNameFID";
            this.lblFileNameFID.Size = new System.Drawing.Size(104, 19);
            this.lblFileNameFID.TabIndex = 1;
            this.lblFileNameFID.Text = "lblFileNameFID";
            this.lblFileNameFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFileName
            // 
            this.txtFileName.BackColor = System.Drawing.Color.White;
            this.txtFileName.Location = new System.Drawing.Point(122, 14);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.Size = new System.Drawing.Size(278, 19);
            this.txtFileName.TabIndex = 2;
            this.txtFileName.TabStop = false;
            // 
            // lblSavePathFID
            // 
            this.lblSavePathFID.Location = new System.Drawing.Point(12, 45);
            this.lblSavePathFID.Name = "lblSavePathFID";
            this.lblSavePathFID.Size = new System.Drawing.Size(104, 19);
            this.lblSavePathFID.TabIndex = 3;
            this.lblSavePathFID.Text = "lblSavePathFID";
            this.lblSavePathFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSavePath
            // 
            this.txtSavePath.BackColor = System.Drawing.Color.White;
            this.txtSavePath.Location = new System.Drawing.Point(122, 45);
            this.txtSavePath.Name = "txtSavePath";
            this.txtSavePath.ReadOnly = true;
            this.txtSavePath.Size = new System.Drawing.Size(510, 19);
            this.txtSavePath.TabIndex = 4;
            this.txtSavePath.TabStop = false;
            // 
            // lblChannelNoFID
            // 
            this.lblChannelNoFID.Location = new System.Drawing.Point(406, 14);
            this.lblChannelNoFID.Name = "lblChannelNoFID";
            this.lblChannelNoFID.Size = new System.Drawing.Size(104, 19);
            this.lblChannelNoFID.TabIndex = 5;
            this.lblChannelNoFID.Text = "lblChannelNoFID";
            this.lblChannelNoFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtChannelNo
            // 
            this.txtChannelNo.BackColor = System.Drawing.Color.White;
            this.txtChannelNo.Location = new System.Drawing.Point(520, 14);
            this.txtChannelNo.Name = "txtChannelNo";
            this.txtChannelNo.ReadOnly = true;
            this.txtChannelNo.Size = new System.Drawing.Size(112, 19);
            this.txtChannelNo.TabIndex = 6;
            this.txtChannelNo.TabStop = false;
            this.txtChannelNo.Text = "1";
            this.txtChannelNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tabFileinfo
            // 
            this.tabFileinfo.Controls.Add(this.tabBasic);
            this.tabFileinfo.Controls.Add(this.tabTrigger);
            this.tabFileinfo.Location = new System.Drawing.Point(8, 67);
            this.tabFileinfo.Name = "tabFileinfo";
            this.tabFileinfo.SelectedIndex = 0;
            this.tabFileinfo.Size = new System.Drawing.Size(672, 342);
            this.tabFileinfo.TabIndex = 41;
            // 
            // tabBasic
            // 
            this.tabBasic.Controls.Add(this.pnlBasic);
            this.tabBasic.Location = new System.Drawing.Point(4, 22);
            this.tabBasic.Name = "tabBasic";
            this.tabBasic.Padding = new System.Windows.Forms.Padding(3);
            this.tabBasic.Size = new System.Drawing.Size(664, 316);
            this.tabBasic.TabIndex = 0;
            this.tabBasic.Text = "tabPage1";
            this.tabBasic.UseVisualStyleBackColor = true;
            // 
            // pnlBasic
            // 
            this.pnlBasic.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBasic.Controls.Add(this.txtPausetimes);
            this.pnlBasic.Controls.Add(this.lblPausetimes);
            this.pnlBasic.Controls.Add(this.txtDeviceChannel);
            this.pnlBasic.Controls.Add(this.lblDeviceChannel);
            this.pnlBasic.Controls.Add(this.txtOverLoad);
            this.pnlBasic.Controls.Add(this.lblOverLoadFID);
            this.pnlBasic.Controls.Add(this.txtLPF);
            this.pnlBasic.Controls.Add(this.lblLPF_FID);
            this.pnlBasic.Controls.Add(this.txtInputRange);
            this.pnlBasic.Controls.Add(this.lblInputRangeFID);
            this.pnlBasic.Controls.Add(this.txtInputType);
            this.pnlBasic.Controls.Add(this.lblInputTypeFID);
            this.pnlBasic.Controls.Add(this.txtHPF);
            this.pnlBasic.Controls.Add(this.lblHPF_FID);
            this.pnlBasic.Controls.Add(this.txtCalibrationInfo);
            this.pnlBasic.Controls.Add(this.lblCalibrationInfoFID);
            this.pnlBasic.Controls.Add(this.txtInclusionTime);
            this.pnlBasic.Controls.Add(this.lblInclusionTimeFID);
            this.pnlBasic.Controls.Add(this.txtInclusionDateTime);
            this.pnlBasic.Controls.Add(this.lblInclusionDateTimeFID);
            this.pnlBasic.Controls.Add(this.txtFrequencyRatio);
            this.pnlBasic.Controls.Add(this.lblFrequencyRatioFID);
            this.pnlBasic.Controls.Add(this.txtFrequencyRange);
            this.pnlBasic.Controls.Add(this.lblFrequencyRangeFID);
            this.pnlBasic.Controls.Add(this.txtBitLength);
            this.pnlBasic.Controls.Add(this.lblBitLengthFID);
            this.pnlBasic.Controls.Add(this.txtDeviceIndex);
            this.pnlBasic.Controls.Add(this.lblDeviceIndexFID);
            this.pnlBasic.Controls.Add(this.txtSerialNo);
            this.pnlBasic.Controls.Add(this.lblSerialNoFID);
            this.pnlBasic.Controls.Add(this.txtProductName);
            this.pnlBasic.Controls.Add(this.lblProductNameFID);
            this.pnlBasic.Controls.Add(this.txtSamplingFrequency);
            this.pnlBasic.Controls.Add(this.lblSamplingFrequencyFID);
            this.pnlBasic.Controls.Add(this.txtValuePerBit);
            this.pnlBasic.Controls.Add(this.lblValuePerBit);
            this.pnlBasic.Controls.Add(this.txtValuePerVolt);
            this.pnlBasic.Controls.Add(this.lblValuePerVolt);
            this.pnlBasic.Controls.Add(this.txtdBReference);
            this.pnlBasic.Controls.Add(this.lbldBReference);
            this.pnlBasic.Controls.Add(this.txtValuePerBitOffset);
            this.pnlBasic.Controls.Add(this.lblValuePerBitOffset);
            this.pnlBasic.Controls.Add(this.txtEditFlg);
            this.pnlBasic.Controls.Add(this.lblEditFlg);
            this.pnlBasic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBasic.Location = new System.Drawing.Point(3, 3);
            this.pnlBasic.Name = "pnlBasic";
            this.pnlBasic.Size = new System.Drawing.Size(658, 310);
            this.pnlBasic.TabIndex = 1;
            // 
            // txtEditFlg
            // 
            this.txtEditFlg.BackColor = System.Drawing.Color.White;
            this.txtEditFlg.Location = new System.Drawing.Point(494, 244);
            this.txtEditFlg.Name = "txtEditFlg";
            this.txtEditFlg.ReadOnly = true;
            this.txtEditFlg.Size = new System.Drawing.Size(148, 19);
            this.txtEditFlg.TabIndex = 80;
            this.txtEditFlg.TabStop = false;
            this.txtEditFlg.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblEditFlg
            // 
            this.lblEditFlg.Location = new System.Drawing.Point(349, 244);
            this.lblEditFlg.Name = "lblEditFlg";
            this.lblEditFlg.Size = new System.Drawing.Size(139, 19);
            this.lblEditFlg.TabIndex = 79;
            this.lblEditFlg.Text = "lblEditFlg";
            this.lblEditFlg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPausetimes
            // 
            this.txtPausetimes.BackColor = System.Drawing.Color.White;
            this.txtPausetimes.Location = new System.Drawing.Point(494, 194);
            this.txtPausetimes.Name = "txtPausetimes";
            this.txtPausetimes.ReadOnly = true;
            this.txtPausetimes.Size = new System.Drawing.Size(148, 19);
            this.txtPausetimes.TabIndex = 78;
            this.txtPausetimes.TabStop = false;
            this.txtPausetimes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblPausetimes
            // 
            this.lblPausetimes.Location = new System.Drawing.Point(349, 194);
            this.lblPausetimes.Name = "lblPausetimes";
            this.lblPausetimes.Size = new System.Drawing.Size(139, 19);
            this.lblPausetimes.TabIndex = 77;
            this.lblPausetimes.Text = "lblPausetimes";
            this.lblPausetimes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDeviceChannel
            // 
            this.txtDeviceChannel.BackColor = System.Drawing.Color.White;
            this.txtDeviceChannel.Location = new System.Drawing.Point(168, 94);
            this.txtDeviceChannel.Name = "txtDeviceChannel";
            this.txtDeviceChannel.ReadOnly = true;
            this.txtDeviceChannel.Size = new System.Drawing.Size(148, 19);
            this.txtDeviceChannel.TabIndex = 76;
            this.txtDeviceChannel.TabStop = false;
            this.txtDeviceChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblDeviceChannel
            // 
            this.lblDeviceChannel.Location = new System.Drawing.Point(7, 94);
            this.lblDeviceChannel.Name = "lblDeviceChannel";
            this.lblDeviceChannel.Size = new System.Drawing.Size(155, 19);
            this.lblDeviceChannel.TabIndex = 75;
            this.lblDeviceChannel.Text = "lblDeviceChannel";
            this.lblDeviceChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtOverLoad
            // 
            this.txtOverLoad.BackColor = System.Drawing.Color.White;
            this.txtOverLoad.Location = new System.Drawing.Point(494, 219);
            this.txtOverLoad.Name = "txtOverLoad";
            this.txtOverLoad.ReadOnly = true;
            this.txtOverLoad.Size = new System.Drawing.Size(148, 19);
            this.txtOverLoad.TabIndex = 74;
            this.txtOverLoad.TabStop = false;
            this.txtOverLoad.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblOverLoadFID
            // 
            this.lblOverLoadFID.Location = new System.Drawing.Point(349, 219);
            this.lblOverLoadFID.Name = "lblOverLoadFID";
            this.lblOverLoadFID.Size = new System.Drawing.Size(139, 19);
            this.lblOverLoadFID.TabIndex = 73;
            this.lblOverLoadFID.Text = "lblOverLoadFID";
            this.lblOverLoadFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtLPF
            // 
            this.txtLPF.BackColor = System.Drawing.Color.White;
            this.txtLPF.Location = new System.Drawing.Point(494, 94);
            this.txtLPF.Name = "txtLPF";
            this.txtLPF.ReadOnly = true;
            this.txtLPF.Size = new System.Drawing.Size(148, 19);
            this.txtLPF.TabIndex = 72;
            this.txtLPF.TabStop = false;
            this.txtLPF.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblLPF_FID
            // 
            this.lblLPF_FID.Location = new System.Drawing.Point(349, 94);
            this.lblLPF_FID.Name = "lblLPF_FID";
            this.lblLPF_FID.Size = new System.Drawing.Size(139, 19);
            this.lblLPF_FID.TabIndex = 71;
            this.lblLPF_FID.Text = "lblLPF_FID";
            this.lblLPF_FID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtInputRange
            // 
            this.txtInputRange.BackColor = System.Drawing.Color.White;
            this.txtInputRange.Location = new System.Drawing.Point(494, 169);
            this.txtInputRange.Name = "txtInputRange";
            this.txtInputRange.ReadOnly = true;
            this.txtInputRange.Size = new System.Drawing.Size(148, 19);
            this.txtInputRange.TabIndex = 70;
            this.txtInputRange.TabStop = false;
            this.txtInputRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblInputRangeFID
            // 
            this.lblInputRangeFID.Location = new System.Drawing.Point(349, 169);
            this.lblInputRangeFID.Name = "lblInputRangeFID";
            this.lblInputRangeFID.Size = new System.Drawing.Size(139, 19);
            this.lblInputRangeFID.TabIndex = 69;
            this.lblInputRangeFID.Text = "lblInputRangeFID";
            this.lblInputRangeFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtInputType
            // 
            this.txtInputType.BackColor = System.Drawing.Color.White;
            this.txtInputType.Location = new System.Drawing.Point(494, 144);
            this.txtInputType.Name = "txtInputType";
            this.txtInputType.ReadOnly = true;
            this.txtInputType.Size = new System.Drawing.Size(148, 19);
            this.txtInputType.TabIndex = 68;
            this.txtInputType.TabStop = false;
            this.txtInputType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblInputTypeFID
            // 
            this.lblInputTypeFID.Location = new System.Drawing.Point(349, 144);
            this.lblInputTypeFID.Name = "lblInputTypeFID";
            this.lblInputTypeFID.Size = new System.Drawing.Size(139, 19);
            this.lblInputTypeFID.TabIndex = 67;
            this.lblInputTypeFID.Text = "lblInputTypeFID";
            this.lblInputTypeFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtHPF
            // 
            this.txtHPF.BackColor = System.Drawing.Color.White;
            this.txtHPF.Location = new System.Drawing.Point(494, 69);
            this.txtHPF.Name = "txtHPF";
            this.txtHPF.ReadOnly = true;
            this.txtHPF.Size = new System.Drawing.Size(148, 19);
            this.txtHPF.TabIndex = 62;
            this.txtHPF.TabStop = false;
            this.txtHPF.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblHPF_FID
            // 
            this.lblHPF_FID.Location = new System.Drawing.Point(349, 69);
            this.lblHPF_FID.Name = "lblHPF_FID";
            this.lblHPF_FID.Size = new System.Drawing.Size(139, 19);
            this.lblHPF_FID.TabIndex = 61;
            this.lblHPF_FID.Text = "lblHPF_FID";
            this.lblHPF_FID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCalibrationInfo
            // 
            this.txtCalibrationInfo.BackColor = System.Drawing.Color.White;
            this.txtCalibrationInfo.Location = new System.Drawing.Point(494, 19);
            this.txtCalibrationInfo.Name = "txtCalibrationInfo";
            this.txtCalibrationInfo.ReadOnly = true;
            this.txtCalibrationInfo.Size = new System.Drawing.Size(148, 19);
            this.txtCalibrationInfo.TabIndex = 60;
            this.txtCalibrationInfo.TabStop = false;
            this.txtCalibrationInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblCalibrationInfoFID
            // 
            this.lblCalibrationInfoFID.Location = new System.Drawing.Point(349, 19);
            this.lblCalibrationInfoFID.Name = "lblCalibrationInfoFID";
            this.lblCalibrationInfoFID.Size = new System.Drawing.Size(139, 19);
            this.lblCalibrationInfoFID.TabIndex = 59;
            this.lblCalibrationInfoFID.Text = "lblCalibrationInfoFID";
            this.lblCalibrationInfoFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtInclusionTime
            // 
            this.txtInclusionTime.BackColor = System.Drawing.Color.White;
            this.txtInclusionTime.Location = new System.Drawing.Point(168, 244);
            this.txtInclusionTime.Name = "txtInclusionTime";
            this.txtInclusionTime.ReadOnly = true;
            this.txtInclusionTime.Size = new System.Drawing.Size(148, 19);
            this.txtInclusionTime.TabIndex = 58;
            this.txtInclusionTime.TabStop = false;
            this.txtInclusionTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblInclusionTimeFID
            // 
            this.lblInclusionTimeFID.Location = new System.Drawing.Point(7, 244);
            this.lblInclusionTimeFID.Name = "lblInclusionTimeFID";
            this.lblInclusionTimeFID.Size = new System.Drawing.Size(155, 19);
            this.lblInclusionTimeFID.TabIndex = 57;
            this.lblInclusionTimeFID.Text = "lblInclusionTimeFID";
            this.lblInclusionTimeFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtInclusionDateTime
            // 
            this.txtInclusionDateTime.BackColor = System.Drawing.Color.White;
            this.txtInclusionDateTime.Location = new System.Drawing.Point(168, 219);
            this.txtInclusionDateTime.Name = "txtInclusionDateTime";
            this.txtInclusionDateTime.ReadOnly = true;
            this.txtInclusionDateTime.Size = new System.Drawing.Size(148, 19);
            this.txtInclusionDateTime.TabIndex = 56;
            this.txtInclusionDateTime.TabStop = false;
            this.txtInclusionDateTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblInclusionDateTimeFID
            // 
            this.lblInclusionDateTimeFID.Location = new System.Drawing.Point(7, 219);
            this.lblInclusionDateTimeFID.Name = "lblInclusionDateTimeFID";
            this.lblInclusionDateTimeFID.Size = new System.Drawing.Size(155, 19);
            this.lblInclusionDateTimeFID.TabIndex = 55;
            this.lblInclusionDateTimeFID.Text = "lblInclusionDateTimeFID";
            this.lblInclusionDateTimeFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFrequencyRatio
            // 
            this.txtFrequencyRatio.BackColor = System.Drawing.Color.White;
            this.txtFrequencyRatio.Location = new System.Drawing.Point(168, 194);
            this.txtFrequencyRatio.Name = "txtFrequencyRatio";
            this.txtFrequencyRatio.ReadOnly = true;
            this.txtFrequencyRatio.Size = new System.Drawing.Size(148, 19);
            this.txtFrequencyRatio.TabIndex = 54;
            this.txtFrequencyRatio.TabStop = false;
            this.txtFrequencyRatio.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblFrequencyRatioFID
            // 
            this.lblFrequencyRatioFID.Location = new System.Drawing.Point(7, 194);
            this.lblFrequencyRatioFID.Name = "lblFrequencyRatioFID";
            this.lblFrequencyRatioFID.Size = new System.Drawing.Size(155, 19);
            this.lblFrequencyRatioFID.TabIndex = 53;
            this.lblFrequencyRatioFID.Text = "lblFrequencyRatioFID";
            this.lblFrequencyRatioFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFrequencyRange
            // 
            this.txtFrequencyRange.BackColor = System.Drawing.Color.White;
            this.txtFrequencyRange.Location = new System.Drawing.Point(168, 169);
            this.txtFrequencyRange.Name = "txtFrequencyRange";
            this.txtFrequencyRange.ReadOnly = true;
            this.txtFrequencyRange.Size = new System.Drawing.Size(148, 19);
            this.txtFrequencyRange.TabIndex = 52;
            this.txtFrequencyRange.TabStop = false;
            this.txtFrequencyRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblFrequencyRangeFID
            // 
            this.lblFrequencyRangeFID.Location = new System.Drawing.Point(7, 169);
            this.lblFrequencyRangeFID.Name = "lblFrequencyRangeFID";
            this.lblFrequencyRangeFID.Size = new System.Drawing.Size(155, 19);
            this.lblFrequencyRangeFID.TabIndex = 51;
            this.lblFrequencyRangeFID.Text = "lblFrequencyRangeFID";
            this.lblFrequencyRangeFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtBitLength
            // 
            this.txtBitLength.BackColor = System.Drawing.Color.White;
            this.txtBitLength.Location = new System.Drawing.Point(168, 119);
            this.txtBitLength.Name = "txtBitLength";
            this.txtBitLength.ReadOnly = true;
            this.txtBitLength.Size = new System.Drawing.Size(148, 19);
            this.txtBitLength.TabIndex = 50;
            this.txtBitLength.TabStop = false;
            this.txtBitLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblBitLengthFID
            // 
            this.lblBitLengthFID.Location = new System.Drawing.Point(7, 119);
            this.lblBitLengthFID.Name = "lblBitLengthFID";
            this.lblBitLengthFID.Size = new System.Drawing.Size(155, 19);
            this.lblBitLengthFID.TabIndex = 49;
            this.lblBitLengthFID.Text = "lblBitLengthFID";
            this.lblBitLengthFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDeviceIndex
            // 
            this.txtDeviceIndex.BackColor = System.Drawing.Color.White;
            this.txtDeviceIndex.Location = new System.Drawing.Point(168, 69);
            this.txtDeviceIndex.Name = "txtDeviceIndex";
            this.txtDeviceIndex.ReadOnly = true;
            this.txtDeviceIndex.Size = new System.Drawing.Size(148, 19);
            this.txtDeviceIndex.TabIndex = 48;
            this.txtDeviceIndex.TabStop = false;
            this.txtDeviceIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblDeviceIndexFID
            // 
            this.lblDeviceIndexFID.Location = new System.Drawing.Point(7, 69);
            this.lblDeviceIndexFID.Name = "lblDeviceIndexFID";
            this.lblDeviceIndexFID.Size = new System.Drawing.Size(155, 19);
            this.lblDeviceIndexFID.TabIndex = 47;
            this.lblDeviceIndexFID.Text = "lblDeviceIndexFID";
            this.lblDeviceIndexFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSerialNo
            // 
            this.txtSerialNo.BackColor = System.Drawing.Color.White;
            this.txtSerialNo.Location = new System.Drawing.Point(168, 44);
            this.txtSerialNo.Name = "txtSerialNo";
            this.txtSerialNo.ReadOnly = true;
            this.txtSerialNo.Size = new System.Drawing.Size(148, 19);
            this.txtSerialNo.TabIndex = 46;
            this.txtSerialNo.TabStop = false;
            this.txtSerialNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblSerialNoFID
            // 
            this.lblSerialNoFID.Location = new System.Drawing.Point(7, 44);
            this.lblSerialNoFID.Name = "lblSerialNoFID";
            this.lblSerialNoFID.Size = new System.Drawing.Size(155, 19);
            this.lblSerialNoFID.TabIndex = 45;
            this.lblSerialNoFID.Text = "lblSerialNoFID";
            this.lblSerialNoFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtProductName
            // 
            this.txtProductName.BackColor = System.Drawing.Color.White;
            this.txtProductName.Location = new System.Drawing.Point(168, 19);
            this.txtProductName.Name = "txtProductName";
            this.txtProductName.ReadOnly = true;
            this.txtProductName.Size = new System.Drawing.Size(148, 19);
            this.txtProductName.TabIndex = 44;
            this.txtProductName.TabStop = false;
            this.txtProductName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblProductNameFID
            // 
            this.lblProductNameFID.Location = new System.Drawing.Point(7, 19);
            this.lblProductNameFID.Name = "lblProductNameFID";
            this.lblProductNameFID.Size = new System.Drawing.Size(155, 19);
            this.lblProductNameFID.TabIndex = 43;
            this.lblProductNameFID.Text = "lblProductNameFID";
            this.lblProductNameFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSamplingFrequency
            // 
            this.txtSamplingFrequency.BackColor = System.Drawing.Color.White;
            this.txtSamplingFrequency.Location = new System.Drawing.Point(168, 144);
            this.txtSamplingFrequency.Name = "txtSamplingFrequency";
            this.txtSamplingFrequency.ReadOnly = true;
            this.txtSamplingFrequency.Size = new System.Drawing.Size(148, 19);
            this.txtSamplingFrequency.TabIndex = 42;
            this.txtSamplingFrequency.TabStop = false;
            this.txtSamplingFrequency.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblSamplingFrequencyFID
            // 
            this.lblSamplingFrequencyFID.Location = new System.Drawing.Point(7, 144);
            this.lblSamplingFrequencyFID.Name = "lblSamplingFrequencyFID";
            this.lblSamplingFrequencyFID.Size = new System.Drawing.Size(155, 19);
            this.lblSamplingFrequencyFID.TabIndex = 41;
            this.lblSamplingFrequencyFID.Text = "lblSamplingFrequencyFID";
            this.lblSamplingFrequencyFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtValuePerBit
            // 
            this.txtValuePerBit.BackColor = System.Drawing.Color.White;
            this.txtValuePerBit.Location = new System.Drawing.Point(494, 44);
            this.txtValuePerBit.Name = "txtValuePerBit";
            this.txtValuePerBit.ReadOnly = true;
            this.txtValuePerBit.Size = new System.Drawing.Size(148, 19);
            this.txtValuePerBit.TabIndex = 80;
            this.txtValuePerBit.TabStop = false;
            this.txtValuePerBit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblValuePerBit
            // 
            this.lblValuePerBit.Location = new System.Drawing.Point(349, 44);
            this.lblValuePerBit.Name = "lblValuePerBit";
            this.lblValuePerBit.Size = new System.Drawing.Size(139, 19);
            this.lblValuePerBit.TabIndex = 79;
            this.lblValuePerBit.Text = "Value/Bit";
            this.lblValuePerBit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtValuePerVolt
            // 
            this.txtValuePerVolt.BackColor = System.Drawing.Color.White;
            this.txtValuePerVolt.Location = new System.Drawing.Point(494, 69);
            this.txtValuePerVolt.Name = "txtValuePerVolt";
            this.txtValuePerVolt.ReadOnly = true;
            this.txtValuePerVolt.Size = new System.Drawing.Size(148, 19);
            this.txtValuePerVolt.TabIndex = 82;
            this.txtValuePerVolt.TabStop = false;
            this.txtValuePerVolt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblValuePerVolt
            // 
            this.lblValuePerVolt.Location = new System.Drawing.Point(349, 69);
            this.lblValuePerVolt.Name = "lblValuePerVolt";
            this.lblValuePerVolt.Size = new System.Drawing.Size(139, 19);
            this.lblValuePerVolt.TabIndex = 81;
            this.lblValuePerVolt.Text = "Value/Volt";
            this.lblValuePerVolt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtdBReference
            // 
            this.txtdBReference.BackColor = System.Drawing.Color.White;
            this.txtdBReference.Location = new System.Drawing.Point(494, 119);
            this.txtdBReference.Name = "txtdBReference";
            this.txtdBReference.ReadOnly = true;
            this.txtdBReference.Size = new System.Drawing.Size(148, 19);
            this.txtdBReference.TabIndex = 84;
            this.txtdBReference.TabStop = false;
            this.txtdBReference.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lbldBReference
            // 
            this.lbldBReference.Location = new System.Drawing.Point(349, 119);
            this.lbldBReference.Name = "lbldBReference";
            this.lbldBReference.Size = new System.Drawing.Size(139, 19);
            this.lbldBReference.TabIndex = 83;
            this.lbldBReference.Text = "dBReference";
            this.lbldBReference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtValuePerBitOffset
            // 
            this.txtValuePerBitOffset.BackColor = System.Drawing.Color.White;
            this.txtValuePerBitOffset.Location = new System.Drawing.Point(494, 94);
            this.txtValuePerBitOffset.Name = "txtValuePerBitOffset";
            this.txtValuePerBitOffset.ReadOnly = true;
            this.txtValuePerBitOffset.Size = new System.Drawing.Size(148, 19);
            this.txtValuePerBitOffset.TabIndex = 86;
            this.txtValuePerBitOffset.TabStop = false;
            this.txtValuePerBitOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblValuePerBitOffset
            // 
            this.lblValuePerBitOffset.Location = new System.Drawing.Point(349, 94);
            this.lblValuePerBitOffset.Name = "lblValuePerBitOffset";
            this.lblValuePerBitOffset.Size = new System.Drawing.Size(139, 19);
            this.lblValuePerBitOffset.TabIndex = 85;
            this.lblValuePerBitOffset.Text = "Offset Value";
            this.lblValuePerBitOffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabTrigger
            // 
            this.tabTrigger.Controls.Add(this.pnlTrigger);
            this.tabTrigger.Location = new System.Drawing.Point(4, 22);
            this.tabTrigger.Name = "tabTrigger";
            this.tabTrigger.Padding = new System.Windows.Forms.Padding(3);
            this.tabTrigger.Size = new System.Drawing.Size(664, 316);
            this.tabTrigger.TabIndex = 1;
            this.tabTrigger.Text = "tabPage2";
            this.tabTrigger.UseVisualStyleBackColor = true;
            // 
            // pnlTrigger
            // 
            this.pnlTrigger.BackColor = System.Drawing.SystemColors.Control;
            this.pnlTrigger.Controls.Add(this.txtPreTime);
            this.pnlTrigger.Controls.Add(this.lblPreTimeFID);
            this.pnlTrigger.Controls.Add(this.txtTriggerLevel);
            this.pnlTrigger.Controls.Add(this.lblTriggerLevel);
            this.pnlTrigger.Controls.Add(this.txtTriggerChannel);
            this.pnlTrigger.Controls.Add(this.lblTriggerChannel);
            this.pnlTrigger.Controls.Add(this.txtTriggerTimes);
            this.pnlTrigger.Controls.Add(this.lblTriggerTimes);
            this.pnlTrigger.Controls.Add(this.txtTriggerMode);
            this.pnlTrigger.Controls.Add(this.lblTriggerMode);
            this.pnlTrigger.Controls.Add(this.txtInclusionMode);
            this.pnlTrigger.Controls.Add(this.lblInclusionModeFID);
            this.pnlTrigger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTrigger.Location = new System.Drawing.Point(3, 3);
            this.pnlTrigger.Name = "pnlTrigger";
            this.pnlTrigger.Size = new System.Drawing.Size(658, 310);
            this.pnlTrigger.TabIndex = 0;
            // 
            // txtPreTime
            // 
            this.txtPreTime.BackColor = System.Drawing.Color.White;
            this.txtPreTime.Location = new System.Drawing.Point(152, 181);
            this.txtPreTime.Name = "txtPreTime";
            this.txtPreTime.ReadOnly = true;
            this.txtPreTime.Size = new System.Drawing.Size(148, 19);
            this.txtPreTime.TabIndex = 76;
            this.txtPreTime.TabStop = false;
            this.txtPreTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblPreTimeFID
            // 
            this.lblPreTimeFID.Location = new System.Drawing.Point(7, 181);
            this.lblPreTimeFID.Name = "lblPreTimeFID";
            this.lblPreTimeFID.Size = new System.Drawing.Size(139, 19);
            this.lblPreTimeFID.TabIndex = 75;
            this.lblPreTimeFID.Text = "lblPreTimeFID";
            this.lblPreTimeFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTriggerLevel
            // 
            this.txtTriggerLevel.BackColor = System.Drawing.Color.White;
            this.txtTriggerLevel.Location = new System.Drawing.Point(152, 145);
            this.txtTriggerLevel.Name = "txtTriggerLevel";
            this.txtTriggerLevel.ReadOnly = true;
            this.txtTriggerLevel.Size = new System.Drawing.Size(148, 19);
            this.txtTriggerLevel.TabIndex = 74;
            this.txtTriggerLevel.TabStop = false;
            this.txtTriggerLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblTriggerLevel
            // 
            this.lblTriggerLevel.Location = new System.Drawing.Point(7, 145);
            this.lblTriggerLevel.Name = "lblTriggerLevel";
            this.lblTriggerLevel.Size = new System.Drawing.Size(139, 19);
            this.lblTriggerLevel.TabIndex = 73;
            this.lblTriggerLevel.Text = "lblTriggerLevel";
            this.lblTriggerLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTriggerChannel
            // 
            this.txtTriggerChannel.BackColor = System.Drawing.Color.White;
            this.txtTriggerChannel.Location = new System.Drawing.Point(152, 114);
            this.txtTriggerChannel.Name = "txtTriggerChannel";
            this.txtTriggerChannel.ReadOnly = true;
            this.txtTriggerChannel.Size = new System.Drawing.Size(148, 19);
            this.txtTriggerChannel.TabIndex = 72;
            this.txtTriggerChannel.TabStop = false;
            this.txtTriggerChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblTriggerChannel
            // 
            this.lblTriggerChannel.Location = new System.Drawing.Point(7, 114);
            this.lblTriggerChannel.Name = "lblTriggerChannel";
            this.lblTriggerChannel.Size = new System.Drawing.Size(139, 19);
            this.lblTriggerChannel.TabIndex = 71;
            this.lblTriggerChannel.Text = "lblTriggerChannel";
            this.lblTriggerChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTriggerTimes
            // 
            this.txtTriggerTimes.BackColor = System.Drawing.Color.White;
            this.txtTriggerTimes.Location = new System.Drawing.Point(152, 82);
            this.txtTriggerTimes.Name = "txtTriggerTimes";
            this.txtTriggerTimes.ReadOnly = true;
            this.txtTriggerTimes.Size = new System.Drawing.Size(148, 19);
            this.txtTriggerTimes.TabIndex = 70;
            this.txtTriggerTimes.TabStop = false;
            this.txtTriggerTimes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblTriggerTimes
            // 
            this.lblTriggerTimes.Location = new System.Drawing.Point(7, 82);
            this.lblTriggerTimes.Name = "lblTriggerTimes";
            this.lblTriggerTimes.Size = new System.Drawing.Size(139, 19);
            this.lblTriggerTimes.TabIndex = 69;
            this.lblTriggerTimes.Text = "lblTriggerTimes";
            this.lblTriggerTimes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTriggerMode
            // 
            this.txtTriggerMode.BackColor = System.Drawing.Color.White;
            this.txtTriggerMode.Location = new System.Drawing.Point(152, 49);
            this.txtTriggerMode.Name = "txtTriggerMode";
            this.txtTriggerMode.ReadOnly = true;
            this.txtTriggerMode.Size = new System.Drawing.Size(148, 19);
            this.txtTriggerMode.TabIndex = 68;
            this.txtTriggerMode.TabStop = false;
            this.txtTriggerMode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblTriggerMode
            // 
            this.lblTriggerMode.Location = new System.Drawing.Point(7, 49);
            this.lblTriggerMode.Name = "lblTriggerMode";
            this.lblTriggerMode.Size = new System.Drawing.Size(139, 19);
            this.lblTriggerMode.TabIndex = 67;
            this.lblTriggerMode.Text = "lblTriggerMode";
            this.lblTriggerMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtInclusionMode
            // 
            this.txtInclusionMode.BackColor = System.Drawing.Color.White;
            this.txtInclusionMode.Location = new System.Drawing.Point(152, 19);
            this.txtInclusionMode.Name = "txtInclusionMode";
            this.txtInclusionMode.ReadOnly = true;
            this.txtInclusionMode.Size = new System.Drawing.Size(148, 19);
            this.txtInclusionMode.TabIndex = 66;
            this.txtInclusionMode.TabStop = false;
            this.txtInclusionMode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblInclusionModeFID
            // 
            this.lblInclusionModeFID.Location = new System.Drawing.Point(7, 19);
            this.lblInclusionModeFID.Name = "lblInclusionModeFID";
            this.lblInclusionModeFID.Size = new System.Drawing.Size(139, 19);
            this.lblInclusionModeFID.TabIndex = 65;
            this.lblInclusionModeFID.Text = "lblInclusionModeFID";
            this.lblInclusionModeFID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FileInfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 453);
            this.Controls.Add(this.tabFileinfo);
            this.Controls.Add(this.txtChannelNo);
            this.Controls.Add(this.lblChannelNoFID);
            this.Controls.Add(this.txtSavePath);
            this.Controls.Add(this.lblSavePathFID);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.lblFileNameFID);
            this.Controls.Add(this.btnOK_FID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileInfoDialog";
            this.Text = "FileInfoDialog";
            this.Load += new System.EventHandler(this.FileInfoDialog_Load);
            this.tabFileinfo.ResumeLayout(false);
            this.tabBasic.ResumeLayout(false);
            this.pnlBasic.ResumeLayout(false);
            this.pnlBasic.PerformLayout();
            this.tabTrigger.ResumeLayout(false);
            this.pnlTrigger.ResumeLayout(false);
            this.pnlTrigger.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOK_FID;
        private System.Windows.Forms.Label lblFileNameFID;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label lblSavePathFID;
        private System.Windows.Forms.TextBox txtSavePath;
        private System.Windows.Forms.Label lblChannelNoFID;
        private System.Windows.Forms.TextBox txtChannelNo;
        private System.Windows.Forms.TabControl tabFileinfo;
        private System.Windows.Forms.TabPage tabBasic;
        private System.Windows.Forms.Panel pnlBasic;
        private System.Windows.Forms.TextBox txtOverLoad;
        private System.Windows.Forms.Label lblOverLoadFID;
        private System.Windows.Forms.TextBox txtLPF;
        private System.Windows.Forms.Label lblLPF_FID;
        private System.Windows.Forms.TextBox txtInputRange;
        private System.Windows.Forms.Label lblInputRangeFID;
        private System.Windows.Forms.TextBox txtInputType;
        private System.Windows.Forms.Label lblInputTypeFID;
        private System.Windows.Forms.TextBox txtHPF;
        private System.Windows.Forms.Label lblHPF_FID;
        private System.Windows.Forms.TextBox txtCalibrationInfo;
        private System.Windows.Forms.Label lblCalibrationInfoFID;
        private System.Windows.Forms.TextBox txtInclusionTime;
        private System.Windows.Forms.Label lblInclusionTimeFID;
        private System.Windows.Forms.TextBox txtInclusionDateTime;
        private System.Windows.Forms.Label lblInclusionDateTimeFID;
        private System.Windows.Forms.TextBox txtFrequencyRatio;
        private System.Windows.Forms.Label lblFrequencyRatioFID;
        private System.Windows.Forms.TextBox txtFrequencyRange;
        private System.Windows.Forms.Label lblFrequencyRangeFID;
        private System.Windows.Forms.TextBox txtBitLength;
        private System.Windows.Forms.Label lblBitLengthFID;
        private System.Windows.Forms.TextBox txtDeviceIndex;
        private System.Windows.Forms.Label lblDeviceIndexFID;
        private System.Windows.Forms.TextBox txtSerialNo;
        private System.Windows.Forms.Label lblSerialNoFID;
        private System.Windows.Forms.TextBox txtProductName;
        private System.Windows.Forms.Label lblProductNameFID;
        private System.Windows.Forms.TextBox txtSamplingFrequency;
        private System.Windows.Forms.Label lblSamplingFrequencyFID;
        private System.Windows.Forms.TabPage tabTrigger;
        private System.Windows.Forms.Panel pnlTrigger;
        private System.Windows.Forms.TextBox txtInclusionMode;
        private System.Windows.Forms.Label lblInclusionModeFID;
        private System.Windows.Forms.TextBox txtPausetimes;
        private System.Windows.Forms.Label lblPausetimes;
        private System.Windows.Forms.TextBox txtDeviceChannel;
        private System.Windows.Forms.Label lblDeviceChannel;
        private System.Windows.Forms.TextBox txtPreTime;
        private System.Windows.Forms.Label lblPreTimeFID;
        private System.Windows.Forms.TextBox txtTriggerLevel;
        private System.Windows.Forms.Label lblTriggerLevel;
        private System.Windows.Forms.TextBox txtTriggerChannel;
        private System.Windows.Forms.Label lblTriggerChannel;
        private System.Windows.Forms.TextBox txtTriggerTimes;
        private System.Windows.Forms.Label lblTriggerTimes;
        private System.Windows.Forms.TextBox txtTriggerMode;
        private System.Windows.Forms.Label lblTriggerMode;
        private System.Windows.Forms.TextBox txtValuePerBit;
        private System.Windows.Forms.Label lblValuePerBit;
        private System.Windows.Forms.TextBox txtValuePerVolt;
        private System.Windows.Forms.Label lblValuePerVolt;
        private System.Windows.Forms.TextBox txtdBReference;
        private System.Windows.Forms.Label lbldBReference;
        private System.Windows.Forms.TextBox txtValuePerBitOffset;
        private System.Windows.Forms.Label lblValuePerBitOffset;
        private System.Windows.Forms.TextBox txtEditFlg;
        private System.Windows.Forms.Label lblEditFlg;
    }
}
