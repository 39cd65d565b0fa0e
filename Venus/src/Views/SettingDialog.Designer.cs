namespace Venus.Views
{
    partial class SettingDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        /// 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingDialog));
            this.PnlBody = new System.Windows.Forms.Panel();
            this.gbDisplay = new System.Windows.Forms.GroupBox();
            this.gbOption = new System.Windows.Forms.GroupBox();
            this.pnlOption = new System.Windows.Forms.Panel();
            this.gbAnalysysDistance = new System.Windows.Forms.GroupBox();
            this.rbAuto = new System.Windows.Forms.RadioButton();
            this.rbRaw = new System.Windows.Forms.RadioButton();
            this.lblAnalysysChangeMessage = new System.Windows.Forms.Label();
            this.gbIsOutTShortOnTlong = new System.Windows.Forms.GroupBox();
            this.isLimitedTShortWhenTLong = new System.Windows.Forms.CheckBox();
            this.gbIsOutTShortOnFreq = new System.Windows.Forms.GroupBox();
            this.isLimitedTShortWhenFreq = new System.Windows.Forms.CheckBox();
            this.gbNormalize = new System.Windows.Forms.GroupBox();
            this.isDoNormalization = new System.Windows.Forms.CheckBox();
            this.gbOutputDivRowNum = new System.Windows.Forms.GroupBox();
            this.lblOutputDivRowNum = new System.Windows.Forms.Label();
            this.nudOutputDivRowNum = new System.Windows.Forms.NumericUpDown();
            this.gbTonalAudibility = new System.Windows.Forms.GroupBox();
            this.gbRegressionRange = new System.Windows.Forms.GroupBox();
            this.rbRegressionRange1 = new System.Windows.Forms.RadioButton();
            this.rbRegressionRange2 = new System.Windows.Forms.RadioButton();
            this.rbRegressionRange3 = new System.Windows.Forms.RadioButton();
            this.rbRegressionRange4 = new System.Windows.Forms.RadioButton();
            this.gbToneSeekCriterion = new System.Windows.Forms.GroupBox();
            this.rbToneSeekCriterion1 = new System.Windows.Forms.RadioButton();
            this.rbToneSeekCriterion2 = new System.Windows.Forms.RadioButton();
            this.rbToneSeekCriterion3 = new System.Windows.Forms.RadioButton();
            this.rbToneSeekCriterion4 = new System.Windows.Forms.RadioButton();
            this.lblMsg = new System.Windows.Forms.Label();
            this.gbDecimal = new System.Windows.Forms.GroupBox();
            this.rbDecimalCon = new System.Windows.Forms.RadioButton();
            this.rbDecimalDot = new System.Windows.Forms.RadioButton();
            this.gbDate = new System.Windows.Forms.GroupBox();
            this.rbMDY = new System.Windows.Forms.RadioButton();
            this.rbDMY = new System.Windows.Forms.RadioButton();
            this.rbYMD = new System.Windows.Forms.RadioButton();
            this.gbTime = new System.Windows.Forms.GroupBox();
            this.rbAbsTime = new System.Windows.Forms.RadioButton();
            this.rbSpanTime = new System.Windows.Forms.RadioButton();
            this.gbColorBar = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMaxNum = new System.Windows.Forms.Label();
            this.lblMinNum = new System.Windows.Forms.Label();
            this.rbColorPattern1 = new System.Windows.Forms.RadioButton();
            this.rbColorPattern2 = new System.Windows.Forms.RadioButton();
            this.rbColorPattern3 = new System.Windows.Forms.RadioButton();
            this.rbColorPattern4 = new System.Windows.Forms.RadioButton();
            this.upbColorPattern1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.upbColorPattern2 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.upbColorPattern3 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.upbColorPattern4 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.gbMarker = new System.Windows.Forms.GroupBox();
            this.dgvMarkerList = new System.Windows.Forms.DataGridView();
            this.gbCalc = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.nudLnSet1 = new System.Windows.Forms.NumericUpDown();
            this.lblLnSet1 = new System.Windows.Forms.Label();
            this.lblLnSet2 = new System.Windows.Forms.Label();
            this.lblLnSet3 = new System.Windows.Forms.Label();
            this.lblLnSet4 = new System.Windows.Forms.Label();
            this.lblLnSet5 = new System.Windows.Forms.Label();
            this.nudLnSet3 = new System.Windows.Forms.NumericUpDown();
            this.nudLnSet2 = new System.Windows.Forms.NumericUpDown();
            this.nudLnSet4 = new System.Windows.Forms.NumericUpDown();
            this.nudLnSet5 = new System.Windows.Forms.NumericUpDown();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolBtnCalc = new System.Windows.Forms.ToolStripButton();
            this.toolBtnMarker = new System.Windows.Forms.ToolStripButton();
            this.toolBtnColorBar = new System.Windows.Forms.ToolStripButton();
            this.toolBtnDisplay = new System.Windows.Forms.ToolStripButton();
            this.toolBtnOption = new System.Windows.Forms.ToolStripButton();
            this.btnSettingCancel = new System.Windows.Forms.Button();
            this.btnSettingRegist = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PnlBody.SuspendLayout();
            this.gbOption.SuspendLayout();
            this.pnlOption.SuspendLayout();
            this.gbTonalAudibility.SuspendLayout();
            this.gbDisplay.SuspendLayout();
            this.gbDecimal.SuspendLayout();
            this.gbDate.SuspendLayout();
            this.gbTime.SuspendLayout();
            this.gbColorBar.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.gbMarker.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMarkerList)).BeginInit();
            this.gbCalc.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLnSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLnSet3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLnSet2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLnSet4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLnSet5)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PnlBody
            // 
            this.PnlBody.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.PnlBody.Controls.Add(this.gbOption);
            this.PnlBody.Controls.Add(this.gbDisplay);
            this.PnlBody.Controls.Add(this.gbColorBar);
            this.PnlBody.Controls.Add(this.gbMarker);
            this.PnlBody.Controls.Add(this.gbCalc);
            this.PnlBody.Location = new System.Drawing.Point(0, 57);
            this.PnlBody.Name = "PnlBody";
            this.PnlBody.Size = new System.Drawing.Size(454, 274);
            this.PnlBody.TabIndex = 0;
            // 
            // gbDisplay
            // 
            this.gbDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gbDisplay.Controls.Add(this.lblMsg);
            this.gbDisplay.Controls.Add(this.gbDecimal);
            this.gbDisplay.Controls.Add(this.gbDate);
            this.gbDisplay.Controls.Add(this.gbTime);
            this.gbDisplay.Location = new System.Drawing.Point(50, 86);
            this.gbDisplay.Name = "gbDisplay";
            this.gbDisplay.Size = new System.Drawing.Size(374, 94);
            this.gbDisplay.TabIndex = 9;
            this.gbDisplay.TabStop = false;
            this.gbDisplay.Text = "gbDisplay";
            // 
            // gbOption
            // 
            this.gbOption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gbOption.Controls.Add(this.pnlOption);
            this.gbOption.Location = new System.Drawing.Point(50, 86);
            this.gbOption.Name = "gbOption";
            this.gbOption.Size = new System.Drawing.Size(374, 94);
            this.gbOption.TabIndex = 9;
            this.gbOption.TabStop = false;
            this.gbOption.Text = "gbOption";
            // 
            // pnlOption
            // 
            this.pnlOption.AutoScroll = true;
            this.pnlOption.AutoSize = true;
            this.pnlOption.Controls.Add(this.gbAnalysysDistance);
            this.pnlOption.Controls.Add(this.gbIsOutTShortOnTlong);
            this.pnlOption.Controls.Add(this.gbIsOutTShortOnFreq);
            this.pnlOption.Controls.Add(this.gbNormalize);
            this.pnlOption.Controls.Add(this.gbOutputDivRowNum);
            this.pnlOption.Controls.Add(this.gbTonalAudibility);
            this.pnlOption.Location = new System.Drawing.Point(12, 12);
            this.pnlOption.Name = "pnlOption";
            this.pnlOption.Size = new System.Drawing.Size(444, 362);
            this.pnlOption.TabIndex = 1;
            this.pnlOption.TabStop = false;
            this.pnlOption.Text = "pnlOption";
            // 
            // gbAnalysysDistance
            // 
            this.gbAnalysysDistance.Controls.Add(this.rbAuto);
            this.gbAnalysysDistance.Controls.Add(this.rbRaw);
            this.gbAnalysysDistance.Controls.Add(this.lblAnalysysChangeMessage);
            this.gbAnalysysDistance.Location = new System.Drawing.Point(23, 23);
            this.gbAnalysysDistance.Name = "gbAnalysysDistance";
            this.gbAnalysysDistance.Size = new System.Drawing.Size(380, 80);
            this.gbAnalysysDistance.TabIndex = 2;
            this.gbAnalysysDistance.TabStop = false;
            this.gbAnalysysDistance.Text = "gbAnalysysDistance";
            // 
            // rbAuto
            // 
            this.rbAuto.AutoSize = true;
            this.rbAuto.Location = new System.Drawing.Point(23, 23);
            this.rbAuto.Name = "rbAuto";
            this.rbAuto.Size = new System.Drawing.Size(80, 20);
            this.rbAuto.TabIndex = 0;
            this.rbAuto.TabStop = true;
            this.rbAuto.Text = "rbAuto";
            this.rbAuto.UseVisualStyleBackColor = true;
            this.rbAuto.CheckedChanged += new System.EventHandler(this.rbAuto_CheckedChanged);
            // 
            // rbRaw
            // 
            this.rbRaw.AutoSize = true;
            this.rbRaw.Location = new System.Drawing.Point(126, 23);
            this.rbRaw.Name = "rbRaw";
            this.rbRaw.Size = new System.Drawing.Size(80, 20);
            this.rbRaw.TabIndex = 0;
            this.rbRaw.TabStop = true;
            this.rbRaw.Text = "rbRaw";
            this.rbRaw.UseVisualStyleBackColor = true;
            this.rbRaw.CheckedChanged += new System.EventHandler(this.rbRaw_CheckedChanged);
            // 
            // lblAnalysysChangeMessage
            // 
            this.lblAnalysysChangeMessage.AutoSize = true;
            this.lblAnalysysChangeMessage.Location = new System.Drawing.Point(23, 52);
            this.lblAnalysysChangeMessage.Name = "lblAnalysysChangeMessage";
            this.lblAnalysysChangeMessage.Size = new System.Drawing.Size(320, 12);
            this.lblAnalysysChangeMessage.TabIndex = 2;
            this.lblAnalysysChangeMessage.Text = "lblAnalysysChangeMessage";
            this.lblAnalysysChangeMessage.Visible = true;
            // 
            // gbIsOutTShortOnTlong
            // 
            this.gbIsOutTShortOnTlong.Controls.Add(this.isLimitedTShortWhenTLong);
            this.gbIsOutTShortOnTlong.Location = new System.Drawing.Point(23, 115);
            this.gbIsOutTShortOnTlong.Name = "gbIsOutTShortOnTlong";
            this.gbIsOutTShortOnTlong.Size = new System.Drawing.Size(380, 46);
            this.gbIsOutTShortOnTlong.TabIndex = 2;
            this.gbIsOutTShortOnTlong.TabStop = false;
            this.gbIsOutTShortOnTlong.Text = "gbIsOutTShortOnTlong";
            // 
            // isLimitedTShortWhenTLong
            // 
            this.isLimitedTShortWhenTLong.AutoSize = true;
            this.isLimitedTShortWhenTLong.Location = new System.Drawing.Point(23, 23);
            this.isLimitedTShortWhenTLong.Name = "isLimitedTShortWhenTLong";
            this.isLimitedTShortWhenTLong.Size = new System.Drawing.Size(80, 20);
            this.isLimitedTShortWhenTLong.TabIndex = 0;
            this.isLimitedTShortWhenTLong.TabStop = true;
            this.isLimitedTShortWhenTLong.Text = "isLimitedTShortWhenTLong";
            this.isLimitedTShortWhenTLong.UseVisualStyleBackColor = true;
            this.isLimitedTShortWhenTLong.CheckedChanged += new System.EventHandler(this.isLimitedTShortWhenTLong_CheckedChanged);
            // 
            // gbIsOutTShortOnFreq
            // 
            this.gbIsOutTShortOnFreq.Controls.Add(this.isLimitedTShortWhenFreq);
            this.gbIsOutTShortOnFreq.Location = new System.Drawing.Point(23, 173);
            this.gbIsOutTShortOnFreq.Name = "gbIsOutTShortOnFreq";
            this.gbIsOutTShortOnFreq.Size = new System.Drawing.Size(380, 46);
            this.gbIsOutTShortOnFreq.TabIndex = 2;
            this.gbIsOutTShortOnFreq.TabStop = false;
            this.gbIsOutTShortOnFreq.Text = "gbIsOutTShortOnFreq";
            // 
            // isLimitedTShortWhenFreq
            // 
            this.isLimitedTShortWhenFreq.AutoSize = true;
            this.isLimitedTShortWhenFreq.Location = new System.Drawing.Point(23, 23);
            this.isLimitedTShortWhenFreq.Name = "isLimitedTShortWhenFreq";
            this.isLimitedTShortWhenFreq.Size = new System.Drawing.Size(80, 20);
            this.isLimitedTShortWhenFreq.TabIndex = 0;
            this.isLimitedTShortWhenFreq.TabStop = true;
            this.isLimitedTShortWhenFreq.Text = "isLimitedTShortWhenFreq";
            this.isLimitedTShortWhenFreq.UseVisualStyleBackColor = true;
            this.isLimitedTShortWhenFreq.CheckedChanged += new System.EventHandler(this.isLimitedTShortWhenFreq_CheckedChanged);
            // 
            // gbNormalize
            // 
            this.gbNormalize.Controls.Add(this.isDoNormalization);
            this.gbNormalize.Location = new System.Drawing.Point(23, 231);
            this.gbNormalize.Name = "gbNormalize";
            this.gbNormalize.Size = new System.Drawing.Size(380, 46);
            this.gbNormalize.TabIndex = 2;
            this.gbNormalize.TabStop = false;
            this.gbNormalize.Text = "gbNormalize";
            // 
            // isDoNormalization
            // 
            this.isDoNormalization.AutoSize = true;
            this.isDoNormalization.Location = new System.Drawing.Point(23, 23);
            this.isDoNormalization.Name = "isDoNormalization";
            this.isDoNormalization.Size = new System.Drawing.Size(80, 20);
            this.isDoNormalization.TabIndex = 0;
            this.isDoNormalization.TabStop = true;
            this.isDoNormalization.Text = "isDoNormalization";
            this.isDoNormalization.UseVisualStyleBackColor = true;
            this.isDoNormalization.CheckedChanged += new System.EventHandler(this.isLimitedTShortWhenTLong_CheckedChanged);
            // 
            // gbOutputDivRowNum
            // 
            this.gbOutputDivRowNum.Controls.Add(this.lblOutputDivRowNum);
            this.gbOutputDivRowNum.Controls.Add(this.nudOutputDivRowNum);
            this.gbOutputDivRowNum.Location = new System.Drawing.Point(23, 289);
            this.gbOutputDivRowNum.Name = "gbOutputDivRowNum";
            this.gbOutputDivRowNum.Size = new System.Drawing.Size(380, 68);
            this.gbOutputDivRowNum.TabIndex = 2;
            this.gbOutputDivRowNum.TabStop = false;
            this.gbOutputDivRowNum.Text = "gbOutputDivRowNum";
            // 
            // lblOutputDivRowNum
            // 
            this.lblOutputDivRowNum.AutoSize = true;
            this.lblOutputDivRowNum.Location = new System.Drawing.Point(23, 23);
            this.lblOutputDivRowNum.Name = "lblOutputDivRowNum";
            this.lblOutputDivRowNum.Size = new System.Drawing.Size(35, 12);
            this.lblOutputDivRowNum.TabIndex = 2;
            this.lblOutputDivRowNum.Text = "lblOutputDivRowNum";
            this.lblOutputDivRowNum.Visible = true;

            // 
            // nudOutputDivRowNum
            // 
            this.nudOutputDivRowNum.AutoSize = true;
            this.nudOutputDivRowNum.Location = new System.Drawing.Point(23, 42);
            this.nudOutputDivRowNum.Name = "nudOutputDivRowNum";
            this.nudOutputDivRowNum.Size = new System.Drawing.Size(120, 20);
            this.nudOutputDivRowNum.TabIndex = 0;
            this.nudOutputDivRowNum.TabStop = true;
            this.nudOutputDivRowNum.Text = "nudOutputDivRowNum";
            this.nudOutputDivRowNum.Maximum = int.MaxValue;
            this.nudOutputDivRowNum.Minimum = 60000;
            this.nudOutputDivRowNum.Value = this.nudOutputDivRowNum.Minimum;
            this.nudOutputDivRowNum.ValueChanged += new System.EventHandler(this.nudOutputDivRowNum_ValueChanged);
            // 
            // gbTonalAudibility
            // 
            this.gbTonalAudibility.AutoSize = true;
            this.gbTonalAudibility.Controls.Add(this.gbRegressionRange);
            this.gbTonalAudibility.Controls.Add(this.gbToneSeekCriterion);
            this.gbTonalAudibility.Location = new System.Drawing.Point(23, 368);
            this.gbTonalAudibility.Name = "gbTonalAudibility";
            this.gbTonalAudibility.Size = new System.Drawing.Size(380, 320);
            this.gbTonalAudibility.TabIndex = 2;
            this.gbTonalAudibility.TabStop = false;
            this.gbTonalAudibility.Text = "gbTonalAudibility";
            // 
            // gbRegressionRange
            // 
            this.gbRegressionRange.AutoSize = true;
            this.gbRegressionRange.Controls.Add(this.rbRegressionRange1);
            this.gbRegressionRange.Controls.Add(this.rbRegressionRange2);
            this.gbRegressionRange.Controls.Add(this.rbRegressionRange3);
            this.gbRegressionRange.Controls.Add(this.rbRegressionRange4);
            this.gbRegressionRange.Location = new System.Drawing.Point(23, 23);
            this.gbRegressionRange.Name = "gbRegressionRange";
            this.gbRegressionRange.Size = new System.Drawing.Size(334, 68);
            this.gbRegressionRange.TabIndex = 2;
            this.gbRegressionRange.TabStop = false;
            this.gbRegressionRange.Text = "gbRegressionRange";
            // 
            // rbRegressionRange1
            // 
            this.rbRegressionRange1.AutoSize = true;
            this.rbRegressionRange1.Location = new System.Drawing.Point(23, 23);
            this.rbRegressionRange1.Name = "rbRegressionRange1";
            this.rbRegressionRange1.Size = new System.Drawing.Size(80, 20);
            this.rbRegressionRange1.TabIndex = 0;
            this.rbRegressionRange1.TabStop = true;
            this.rbRegressionRange1.Text = "rbRegressionRange1";
            this.rbRegressionRange1.UseVisualStyleBackColor = true;
            this.rbRegressionRange1.CheckedChanged += new System.EventHandler(this.rbRegressionRange_CheckedChanged);
            // 
            // rbRegressionRange2
            // 
            this.rbRegressionRange2.AutoSize = true;
            this.rbRegressionRange2.Location = new System.Drawing.Point(23, 43);
            this.rbRegressionRange2.Name = "rbRegressionRange2";
            this.rbRegressionRange2.Size = new System.Drawing.Size(80, 20);
            this.rbRegressionRange2.TabIndex = 0;
            this.rbRegressionRange2.TabStop = true;
            this.rbRegressionRange2.Text = "rbRegressionRange2";
            this.rbRegressionRange2.UseVisualStyleBackColor = true;
            this.rbRegressionRange2.CheckedChanged += new System.EventHandler(this.rbRegressionRange_CheckedChanged);
            // 
            // rbRegressionRange3
            // 
            this.rbRegressionRange3.AutoSize = true;
            this.rbRegressionRange3.Location = new System.Drawing.Point(23, 63);
            this.rbRegressionRange3.Name = "rbRegressionRange3";
            this.rbRegressionRange3.Size = new System.Drawing.Size(80, 20);
            this.rbRegressionRange3.TabIndex = 0;
            this.rbRegressionRange3.TabStop = true;
            this.rbRegressionRange3.Text = "rbRegressionRange3";
            this.rbRegressionRange3.UseVisualStyleBackColor = true;
            this.rbRegressionRange3.CheckedChanged += new System.EventHandler(this.rbRegressionRange_CheckedChanged);
            // 
            // rbRegressionRange4
            // 
            this.rbRegressionRange4.AutoSize = true;
            this.rbRegressionRange4.Location = new System.Drawing.Point(23, 83);
            this.rbRegressionRange4.Name = "rbRegressionRange4";
            this.rbRegressionRange4.Size = new System.Drawing.Size(80, 20);
            this.rbRegressionRange4.TabIndex = 0;
            this.rbRegressionRange4.TabStop = true;
            this.rbRegressionRange4.Text = "rbRegressionRange4";
            this.rbRegressionRange4.UseVisualStyleBackColor = true;
            this.rbRegressionRange4.CheckedChanged += new System.EventHandler(this.rbRegressionRange_CheckedChanged);
            // 
            // gbToneSeekCriterion
            // 
            this.gbToneSeekCriterion.AutoSize = true;
            this.gbToneSeekCriterion.Controls.Add(this.rbToneSeekCriterion1);
            this.gbToneSeekCriterion.Controls.Add(this.rbToneSeekCriterion2);
            this.gbToneSeekCriterion.Controls.Add(this.rbToneSeekCriterion3);
            this.gbToneSeekCriterion.Controls.Add(this.rbToneSeekCriterion4);
            this.gbToneSeekCriterion.Location = new System.Drawing.Point(23, 153);
            this.gbToneSeekCriterion.Name = "gbToneSeekCriterion";
            this.gbToneSeekCriterion.Size = new System.Drawing.Size(334, 68);
            this.gbToneSeekCriterion.TabIndex = 2;
            this.gbToneSeekCriterion.TabStop = false;
            this.gbToneSeekCriterion.Text = "gbToneSeekCriterion";
            // 
            // rbToneSeekCriterion1
            // 
            this.rbToneSeekCriterion1.AutoSize = true;
            this.rbToneSeekCriterion1.Location = new System.Drawing.Point(23, 23);
            this.rbToneSeekCriterion1.Name = "rbToneSeekCriterion1";
            this.rbToneSeekCriterion1.Size = new System.Drawing.Size(80, 20);
            this.rbToneSeekCriterion1.TabIndex = 0;
            this.rbToneSeekCriterion1.TabStop = true;
            this.rbToneSeekCriterion1.Text = "rbToneSeekCriterion1";
            this.rbToneSeekCriterion1.UseVisualStyleBackColor = true;
            this.rbToneSeekCriterion1.CheckedChanged += new System.EventHandler(this.rbToneSeekCriterion_CheckedChanged);
            // 
            // rbToneSeekCriterion2
            // 
            this.rbToneSeekCriterion2.AutoSize = true;
            this.rbToneSeekCriterion2.Location = new System.Drawing.Point(23, 43);
            this.rbToneSeekCriterion2.Name = "rbToneSeekCriterion2";
            this.rbToneSeekCriterion2.Size = new System.Drawing.Size(80, 20);
            this.rbToneSeekCriterion2.TabIndex = 0;
            this.rbToneSeekCriterion2.TabStop = true;
            this.rbToneSeekCriterion2.Text = "rbToneSeekCriterion2";
            this.rbToneSeekCriterion2.UseVisualStyleBackColor = true;
            this.rbToneSeekCriterion2.CheckedChanged += new System.EventHandler(this.rbToneSeekCriterion_CheckedChanged);
            // 
            // rbToneSeekCriterion3
            // 
            this.rbToneSeekCriterion3.AutoSize = true;
            this.rbToneSeekCriterion3.Location = new System.Drawing.Point(23, 63);
            this.rbToneSeekCriterion3.Name = "rbToneSeekCriterion3";
            this.rbToneSeekCriterion3.Size = new System.Drawing.Size(80, 20);
            this.rbToneSeekCriterion3.TabIndex = 0;
            this.rbToneSeekCriterion3.TabStop = true;
            this.rbToneSeekCriterion3.Text = "rbToneSeekCriterion3";
            this.rbToneSeekCriterion3.UseVisualStyleBackColor = true;
            this.rbToneSeekCriterion3.CheckedChanged += new System.EventHandler(this.rbToneSeekCriterion_CheckedChanged);
            // 
            // rbToneSeekCriterion4
            // 
            this.rbToneSeekCriterion4.AutoSize = true;
            this.rbToneSeekCriterion4.Location = new System.Drawing.Point(23, 83);
            this.rbToneSeekCriterion4.Name = "rbToneSeekCriterion4";
            this.rbToneSeekCriterion4.Size = new System.Drawing.Size(80, 20);
            this.rbToneSeekCriterion4.TabIndex = 0;
            this.rbToneSeekCriterion4.TabStop = true;
            this.rbToneSeekCriterion4.Text = "rbToneSeekCriterion4";
            this.rbToneSeekCriterion4.UseVisualStyleBackColor = true;
            this.rbToneSeekCriterion4.CheckedChanged += new System.EventHandler(this.rbToneSeekCriterion_CheckedChanged);
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(38, 65);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(35, 12);
            this.lblMsg.TabIndex = 2;
            this.lblMsg.Text = "label1";
            this.lblMsg.Visible = false;
            // 
            // gbDecimal
            // 
            this.gbDecimal.Controls.Add(this.rbDecimalCon);
            this.gbDecimal.Controls.Add(this.rbDecimalDot);
            this.gbDecimal.Location = new System.Drawing.Point(23, 164);
            this.gbDecimal.Name = "gbDecimal";
            this.gbDecimal.Size = new System.Drawing.Size(270, 46);
            this.gbDecimal.TabIndex = 2;
            this.gbDecimal.TabStop = false;
            this.gbDecimal.Text = "gbDecimal";
            // 
            // rbDecimalCon
            // 
            this.rbDecimalCon.AutoSize = true;
            this.rbDecimalCon.Location = new System.Drawing.Point(147, 19);
            this.rbDecimalCon.Name = "rbDecimalCon";
            this.rbDecimalCon.Size = new System.Drawing.Size(94, 16);
            this.rbDecimalCon.TabIndex = 1;
            this.rbDecimalCon.TabStop = true;
            this.rbDecimalCon.Text = "rbDecimalCon";
            this.rbDecimalCon.UseVisualStyleBackColor = true;
            this.rbDecimalCon.CheckedChanged += new System.EventHandler(this.rbDecimal_CheckedChanged);
            // 
            // rbDecimalDot
            // 
            this.rbDecimalDot.AutoSize = true;
            this.rbDecimalDot.Location = new System.Drawing.Point(17, 19);
            this.rbDecimalDot.Name = "rbDecimalDot";
            this.rbDecimalDot.Size = new System.Drawing.Size(92, 16);
            this.rbDecimalDot.TabIndex = 0;
            this.rbDecimalDot.TabStop = true;
            this.rbDecimalDot.Text = "rbDecimalDot";
            this.rbDecimalDot.UseVisualStyleBackColor = true;
            this.rbDecimalDot.CheckedChanged += new System.EventHandler(this.rbDecimal_CheckedChanged);
            // 
            // gbDate
            // 
            this.gbDate.Controls.Add(this.rbMDY);
            this.gbDate.Controls.Add(this.rbDMY);
            this.gbDate.Controls.Add(this.rbYMD);
            this.gbDate.Location = new System.Drawing.Point(23, 94);
            this.gbDate.Name = "gbDate";
            this.gbDate.Size = new System.Drawing.Size(408, 46);
            this.gbDate.TabIndex = 1;
            this.gbDate.TabStop = false;
            this.gbDate.Text = "gbDate";
            // 
            // rbMDY
            // 
            this.rbMDY.AutoSize = true;
            this.rbMDY.Location = new System.Drawing.Point(277, 18);
            this.rbMDY.Name = "rbMDY";
            this.rbMDY.Size = new System.Drawing.Size(57, 16);
            this.rbMDY.TabIndex = 2;
            this.rbMDY.TabStop = true;
            this.rbMDY.Text = "rbMDY";
            this.rbMDY.UseVisualStyleBackColor = true;
            this.rbMDY.CheckedChanged += new System.EventHandler(this.rbDate_CheckedChanged);
            // 
            // rbDMY
            // 
            this.rbDMY.AutoSize = true;
            this.rbDMY.Location = new System.Drawing.Point(147, 19);
            this.rbDMY.Name = "rbDMY";
            this.rbDMY.Size = new System.Drawing.Size(57, 16);
            this.rbDMY.TabIndex = 1;
            this.rbDMY.TabStop = true;
            this.rbDMY.Text = "rbDMY";
            this.rbDMY.UseVisualStyleBackColor = true;
            this.rbDMY.CheckedChanged += new System.EventHandler(this.rbDate_CheckedChanged);
            // 
            // rbYMD
            // 
            this.rbYMD.AutoSize = true;
            this.rbYMD.Location = new System.Drawing.Point(17, 19);
            this.rbYMD.Name = "rbYMD";
            this.rbYMD.Size = new System.Drawing.Size(57, 16);
            this.rbYMD.TabIndex = 0;
            this.rbYMD.TabStop = true;
            this.rbYMD.Text = "rbYMD";
            this.rbYMD.UseVisualStyleBackColor = true;
            this.rbYMD.CheckedChanged += new System.EventHandler(this.rbDate_CheckedChanged);
            // 
            // gbTime
            // 
            this.gbTime.Controls.Add(this.rbAbsTime);
            this.gbTime.Controls.Add(this.rbSpanTime);
            this.gbTime.Location = new System.Drawing.Point(23, 27);
            this.gbTime.Name = "gbTime";
            this.gbTime.Size = new System.Drawing.Size(270, 46);
            this.gbTime.TabIndex = 0;
            this.gbTime.TabStop = false;
            this.gbTime.Text = "gbTime";
            // 
            // rbAbsTime
            // 
            this.rbAbsTime.AutoSize = true;
            this.rbAbsTime.Location = new System.Drawing.Point(147, 19);
            this.rbAbsTime.Name = "rbAbsTime";
            this.rbAbsTime.Size = new System.Drawing.Size(78, 16);
            this.rbAbsTime.TabIndex = 1;
            this.rbAbsTime.TabStop = true;
            this.rbAbsTime.Text = "rbAbsTime";
            this.rbAbsTime.UseVisualStyleBackColor = true;
            this.rbAbsTime.CheckedChanged += new System.EventHandler(this.rbTime_CheckedChanged);
            // 
            // rbSpanTime
            // 
            this.rbSpanTime.AutoSize = true;
            this.rbSpanTime.Location = new System.Drawing.Point(17, 19);
            this.rbSpanTime.Name = "rbSpanTime";
            this.rbSpanTime.Size = new System.Drawing.Size(83, 16);
            this.rbSpanTime.TabIndex = 0;
            this.rbSpanTime.TabStop = true;
            this.rbSpanTime.Text = "rbSpanTime";
            this.rbSpanTime.UseVisualStyleBackColor = true;
            this.rbSpanTime.CheckedChanged += new System.EventHandler(this.rbTime_CheckedChanged);
            // 
            // gbColorBar
            // 
            this.gbColorBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gbColorBar.Controls.Add(this.tableLayoutPanel3);
            this.gbColorBar.Location = new System.Drawing.Point(430, 65);
            this.gbColorBar.Name = "gbColorBar";
            this.gbColorBar.Size = new System.Drawing.Size(374, 94);
            this.gbColorBar.TabIndex = 8;
            this.gbColorBar.TabStop = false;
            this.gbColorBar.Text = "gbColorBar";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.48128F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69.51871F));
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.rbColorPattern1, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.rbColorPattern2, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.rbColorPattern3, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.rbColorPattern4, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.upbColorPattern1, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.upbColorPattern2, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.upbColorPattern3, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.upbColorPattern4, 1, 4);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(16, 18);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(374, 201);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.lblMaxNum, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblMinNum, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(117, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(254, 14);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // lblMaxNum
            // 
            this.lblMaxNum.AutoSize = true;
            this.lblMaxNum.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblMaxNum.Location = new System.Drawing.Point(190, 0);
            this.lblMaxNum.Name = "lblMaxNum";
            this.lblMaxNum.Size = new System.Drawing.Size(61, 14);
            this.lblMaxNum.TabIndex = 1;
            this.lblMaxNum.Text = "lblMaxNum";
            // 
            // lblMinNum
            // 
            this.lblMinNum.AutoSize = true;
            this.lblMinNum.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMinNum.Location = new System.Drawing.Point(3, 0);
            this.lblMinNum.Name = "lblMinNum";
            this.lblMinNum.Size = new System.Drawing.Size(58, 14);
            this.lblMinNum.TabIndex = 0;
            this.lblMinNum.Text = "lblMinNum";
            // 
            // rbColorPattern1
            // 
            this.rbColorPattern1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rbColorPattern1.AutoSize = true;
            this.rbColorPattern1.Location = new System.Drawing.Point(3, 34);
            this.rbColorPattern1.Name = "rbColorPattern1";
            this.rbColorPattern1.Size = new System.Drawing.Size(108, 16);
            this.rbColorPattern1.TabIndex = 3;
            this.rbColorPattern1.TabStop = true;
            this.rbColorPattern1.Text = "rbColorPattern1";
            this.rbColorPattern1.UseVisualStyleBackColor = true;
            this.rbColorPattern1.CheckedChanged += new System.EventHandler(this.rbColorPattern_CheckedChanged);
            // 
            // rbColorPattern2
            // 
            this.rbColorPattern2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rbColorPattern2.AutoSize = true;
            this.rbColorPattern2.Location = new System.Drawing.Point(3, 79);
            this.rbColorPattern2.Name = "rbColorPattern2";
            this.rbColorPattern2.Size = new System.Drawing.Size(108, 16);
            this.rbColorPattern2.TabIndex = 4;
            this.rbColorPattern2.TabStop = true;
            this.rbColorPattern2.Text = "rbColorPattern2";
            this.rbColorPattern2.UseVisualStyleBackColor = true;
            this.rbColorPattern2.CheckedChanged += new System.EventHandler(this.rbColorPattern_CheckedChanged);
            // 
            // rbColorPattern3
            // 
            this.rbColorPattern3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rbColorPattern3.AutoSize = true;
            this.rbColorPattern3.Location = new System.Drawing.Point(3, 124);
            this.rbColorPattern3.Name = "rbColorPattern3";
            this.rbColorPattern3.Size = new System.Drawing.Size(108, 16);
            this.rbColorPattern3.TabIndex = 5;
            this.rbColorPattern3.TabStop = true;
            this.rbColorPattern3.Text = "rbColorPattern3";
            this.rbColorPattern3.UseVisualStyleBackColor = true;
            this.rbColorPattern3.CheckedChanged += new System.EventHandler(this.rbColorPattern_CheckedChanged);
            // 
            // rbColorPattern4
            // 
            this.rbColorPattern4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rbColorPattern4.AutoSize = true;
            this.rbColorPattern4.Location = new System.Drawing.Point(3, 170);
            this.rbColorPattern4.Name = "rbColorPattern4";
            this.rbColorPattern4.Size = new System.Drawing.Size(108, 16);
            this.rbColorPattern4.TabIndex = 6;
            this.rbColorPattern4.TabStop = true;
            this.rbColorPattern4.Text = "rbColorPattern4";
            this.rbColorPattern4.UseVisualStyleBackColor = true;
            this.rbColorPattern4.CheckedChanged += new System.EventHandler(this.rbColorPattern_CheckedChanged);
            // 
            // upbColorPattern1
            // 
            this.upbColorPattern1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.upbColorPattern1.BorderShadowColor = System.Drawing.Color.Empty;
            this.upbColorPattern1.Location = new System.Drawing.Point(117, 34);
            this.upbColorPattern1.Name = "upbColorPattern1";
            this.upbColorPattern1.Size = new System.Drawing.Size(254, 16);
            this.upbColorPattern1.TabIndex = 7;
            // 
            // upbColorPattern2
            // 
            this.upbColorPattern2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.upbColorPattern2.BorderShadowColor = System.Drawing.Color.Empty;
            this.upbColorPattern2.Location = new System.Drawing.Point(117, 79);
            this.upbColorPattern2.Name = "upbColorPattern2";
            this.upbColorPattern2.Size = new System.Drawing.Size(254, 16);
            this.upbColorPattern2.TabIndex = 8;
            // 
            // upbColorPattern3
            // 
            this.upbColorPattern3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.upbColorPattern3.BorderShadowColor = System.Drawing.Color.Empty;
            this.upbColorPattern3.Location = new System.Drawing.Point(117, 124);
            this.upbColorPattern3.Name = "upbColorPattern3";
            this.upbColorPattern3.Size = new System.Drawing.Size(254, 16);
            this.upbColorPattern3.TabIndex = 9;
            // 
            // upbColorPattern4
            // 
            this.upbColorPattern4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.upbColorPattern4.BorderShadowColor = System.Drawing.Color.Empty;
            this.upbColorPattern4.Location = new System.Drawing.Point(117, 170);
            this.upbColorPattern4.Name = "upbColorPattern4";
            this.upbColorPattern4.Size = new System.Drawing.Size(254, 16);
            this.upbColorPattern4.TabIndex = 10;
            // 
            // gbMarker
            // 
            this.gbMarker.Controls.Add(this.dgvMarkerList);
            this.gbMarker.Location = new System.Drawing.Point(0, 0);
            this.gbMarker.Name = "gbMarker";
            this.gbMarker.Size = new System.Drawing.Size(454, 231);
            this.gbMarker.TabIndex = 7;
            this.gbMarker.TabStop = false;
            this.gbMarker.Text = "gbMarker";
            // 
            // dgvMarkerList
            // 
            this.dgvMarkerList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMarkerList.Location = new System.Drawing.Point(61, 13);
            this.dgvMarkerList.Name = "dgvMarkerList";
            this.dgvMarkerList.RowTemplate.Height = 21;
            this.dgvMarkerList.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvMarkerList.Size = new System.Drawing.Size(350, 213);
            this.dgvMarkerList.TabIndex = 0;
            // 
            // gbCalc
            // 
            this.gbCalc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.gbCalc.Controls.Add(this.tableLayoutPanel1);
            this.gbCalc.Location = new System.Drawing.Point(470, 6);
            this.gbCalc.Name = "gbCalc";
            this.gbCalc.Size = new System.Drawing.Size(374, 94);
            this.gbCalc.TabIndex = 0;
            this.gbCalc.TabStop = false;
            this.gbCalc.Text = "gbCalc";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.48128F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69.51871F));
            this.tableLayoutPanel1.Controls.Add(this.lblLnSet1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblLnSet2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblLnSet3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblLnSet4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblLnSet5, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.nudLnSet1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.nudLnSet2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.nudLnSet3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.nudLnSet4, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.nudLnSet5, 1, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(16, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(374, 206);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // nudLnSet1
            // 
            this.nudLnSet1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.nudLnSet1.Location = new System.Drawing.Point(184, 11);
            this.nudLnSet1.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudLnSet1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLnSet1.Name = "nudLnSet1";
            this.nudLnSet1.Size = new System.Drawing.Size(120, 19);
            this.nudLnSet1.TabIndex = 10;
            this.nudLnSet1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudLnSet1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLnSet1.Validated += new System.EventHandler(this.nudLnSet_Validated);
            // 
            // lblLnSet1
            // 
            this.lblLnSet1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLnSet1.AutoSize = true;
            this.lblLnSet1.Location = new System.Drawing.Point(3, 14);
            this.lblLnSet1.Name = "lblLnSet1";
            this.lblLnSet1.Size = new System.Drawing.Size(108, 12);
            this.lblLnSet1.TabIndex = 0;
            this.lblLnSet1.Text = "lblLnSet1";
            this.lblLnSet1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLnSet2
            // 
            this.lblLnSet2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLnSet2.AutoSize = true;
            this.lblLnSet2.Location = new System.Drawing.Point(3, 55);
            this.lblLnSet2.Name = "lblLnSet2";
            this.lblLnSet2.Size = new System.Drawing.Size(108, 12);
            this.lblLnSet2.TabIndex = 1;
            this.lblLnSet2.Text = "lblLnSet2";
            this.lblLnSet2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLnSet3
            // 
            this.lblLnSet3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLnSet3.AutoSize = true;
            this.lblLnSet3.Location = new System.Drawing.Point(3, 96);
            this.lblLnSet3.Name = "lblLnSet3";
            this.lblLnSet3.Size = new System.Drawing.Size(108, 12);
            this.lblLnSet3.TabIndex = 2;
            this.lblLnSet3.Text = "lblLnSet3";
            this.lblLnSet3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLnSet4
            // 
            this.lblLnSet4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLnSet4.AutoSize = true;
            this.lblLnSet4.Location = new System.Drawing.Point(3, 137);
            this.lblLnSet4.Name = "lblLnSet4";
            this.lblLnSet4.Size = new System.Drawing.Size(108, 12);
            this.lblLnSet4.TabIndex = 3;
            this.lblLnSet4.Text = "lblLnSet4";
            this.lblLnSet4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLnSet5
            // 
            this.lblLnSet5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLnSet5.AutoSize = true;
            this.lblLnSet5.Location = new System.Drawing.Point(3, 179);
            this.lblLnSet5.Name = "lblLnSet5";
            this.lblLnSet5.Size = new System.Drawing.Size(108, 12);
            this.lblLnSet5.TabIndex = 4;
            this.lblLnSet5.Text = "lblLnSet5";
            this.lblLnSet5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // nudLnSet3
            // 
            this.nudLnSet3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.nudLnSet3.Location = new System.Drawing.Point(184, 93);
            this.nudLnSet3.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudLnSet3.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLnSet3.Name = "nudLnSet3";
            this.nudLnSet3.Size = new System.Drawing.Size(120, 19);
            this.nudLnSet3.TabIndex = 12;
            this.nudLnSet3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudLnSet3.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLnSet3.Validated += new System.EventHandler(this.nudLnSet_Validated);
            // 
            // nudLnSet2
            // 
            this.nudLnSet2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.nudLnSet2.Location = new System.Drawing.Point(184, 52);
            this.nudLnSet2.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudLnSet2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLnSet2.Name = "nudLnSet2";
            this.nudLnSet2.Size = new System.Drawing.Size(120, 19);
            this.nudLnSet2.TabIndex = 11;
            this.nudLnSet2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudLnSet2.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLnSet2.Validated += new System.EventHandler(this.nudLnSet_Validated);
            // 
            // nudLnSet4
            // 
            this.nudLnSet4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.nudLnSet4.Location = new System.Drawing.Point(184, 134);
            this.nudLnSet4.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudLnSet4.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLnSet4.Name = "nudLnSet4";
            this.nudLnSet4.Size = new System.Drawing.Size(120, 19);
            this.nudLnSet4.TabIndex = 13;
            this.nudLnSet4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudLnSet4.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudLnSet4.Validated += new System.EventHandler(this.nudLnSet_Validated);
            // 
            // nudLnSet5
            // 
            this.nudLnSet5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.nudLnSet5.DecimalPlaces = 1;
            this.nudLnSet5.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudLnSet5.Location = new System.Drawing.Point(184, 175);
            this.nudLnSet5.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            65536});
            this.nudLnSet5.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.nudLnSet5.Name = "nudLnSet5";
            this.nudLnSet5.Size = new System.Drawing.Size(120, 19);
            this.nudLnSet5.TabIndex = 14;
            this.nudLnSet5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudLnSet5.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.nudLnSet5.Validated += new System.EventHandler(this.nudLnSet_Validated);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.toolStrip1);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(454, 57);
            this.pnlHeader.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBtnCalc,
            this.toolBtnMarker,
            this.toolBtnColorBar,
            this.toolBtnDisplay,
            this.toolBtnOption});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(454, 57);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolBtnCalc
            // 
            this.toolBtnCalc.CheckOnClick = true;
            this.toolBtnCalc.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnCalc.Image")));
            this.toolBtnCalc.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBtnCalc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBtnCalc.Name = "toolBtnCalc";
            this.toolBtnCalc.Size = new System.Drawing.Size(108, 54);
            this.toolBtnCalc.Text = "toolStripButton1";
            this.toolBtnCalc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolBtnCalc.Click += new System.EventHandler(this.toolBtnCalc_Click);
            // 
            // toolBtnMarker
            // 
            this.toolBtnMarker.CheckOnClick = true;
            this.toolBtnMarker.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnMarker.Image")));
            this.toolBtnMarker.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBtnMarker.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBtnMarker.Name = "toolBtnMarker";
            this.toolBtnMarker.Size = new System.Drawing.Size(108, 54);
            this.toolBtnMarker.Text = "toolStripButton2";
            this.toolBtnMarker.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolBtnMarker.Click += new System.EventHandler(this.toolBtnMarker_Click);
            // 
            // toolBtnColorBar
            // 
            this.toolBtnColorBar.CheckOnClick = true;
            this.toolBtnColorBar.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnColorBar.Image")));
            this.toolBtnColorBar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBtnColorBar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBtnColorBar.Name = "toolBtnColorBar";
            this.toolBtnColorBar.Size = new System.Drawing.Size(108, 54);
            this.toolBtnColorBar.Text = "toolStripButton3";
            this.toolBtnColorBar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolBtnColorBar.Click += new System.EventHandler(this.toolBtnColorBar_Click);
            // 
            // toolBtnDisplay
            // 
            this.toolBtnDisplay.CheckOnClick = true;
            this.toolBtnDisplay.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnDisplay.Image")));
            this.toolBtnDisplay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBtnDisplay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBtnDisplay.Name = "toolBtnDisplay";
            this.toolBtnDisplay.Size = new System.Drawing.Size(108, 38);
            this.toolBtnDisplay.Text = "toolStripButton4";
            this.toolBtnDisplay.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolBtnDisplay.Click += new System.EventHandler(this.toolBtnDisplay_Click);
            // 
            // toolBtnOption
            // 
            this.toolBtnOption.CheckOnClick = true;
            this.toolBtnOption.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnDisplay.Image")));
            this.toolBtnOption.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolBtnOption.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBtnOption.Name = "toolBtnOption";
            this.toolBtnOption.Size = new System.Drawing.Size(108, 54);
            this.toolBtnOption.Text = "toolBtnOption";
            this.toolBtnOption.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolBtnOption.Click += new System.EventHandler(this.toolBtnOption_Click);
            // 
            // btnSettingCancel
            // 
            this.btnSettingCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;

            this.btnSettingCancel.Location = new System.Drawing.Point(369, 4);
            this.btnSettingCancel.Name = "btnSettingCancel";
            this.btnSettingCancel.Size = new System.Drawing.Size(75, 23);
            this.btnSettingCancel.TabIndex = 3;
            this.btnSettingCancel.Text = "btnSettingCancel";
            this.btnSettingCancel.UseVisualStyleBackColor = true;
            this.btnSettingCancel.Click += new System.EventHandler(this.btnSettingCancel_Click);
            // 
            // btnSettingRegist
            // 
            this.btnSettingRegist.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnSettingRegist.Enabled = false;
            this.btnSettingRegist.Location = new System.Drawing.Point(278, 4);
            this.btnSettingRegist.Name = "btnSettingRegist";
            this.btnSettingRegist.Size = new System.Drawing.Size(75, 23);
            this.btnSettingRegist.TabIndex = 4;
            this.btnSettingRegist.Text = "btnSettingRegist";
            this.btnSettingRegist.UseVisualStyleBackColor = true;
            this.btnSettingRegist.Click += new System.EventHandler(this.btnSettingRegist_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSettingRegist);
            this.panel1.Controls.Add(this.btnSettingCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 287);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(454, 31);
            this.panel1.TabIndex = 6;

            // 
            // SettingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 318);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingDialog_FormClosing);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PnlBody);
            this.Controls.Add(this.pnlHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SettingDialog";
            this.Load += new System.EventHandler(this.SettingDialog_Load);
            this.PnlBody.ResumeLayout(false);
            this.pnlOption.ResumeLayout(false);
            this.pnlOption.PerformLayout();
            this.gbOption.ResumeLayout(false);
            this.gbOption.PerformLayout();
            this.gbAnalysysDistance.ResumeLayout(false);
            this.gbAnalysysDistance.PerformLayout();
            this.gbIsOutTShortOnTlong.ResumeLayout(false);
            this.gbIsOutTShortOnTlong.PerformLayout();
            this.gbIsOutTShortOnFreq.ResumeLayout(false);
            this.gbIsOutTShortOnFreq.PerformLayout();
            this.gbNormalize.ResumeLayout(false);
            this.gbNormalize.PerformLayout();
            this.gbTonalAudibility.ResumeLayout(false);
            this.gbTonalAudibility.PerformLayout();
            this.gbRegressionRange.ResumeLayout(false);
            this.gbRegressionRange.PerformLayout();
            this.gbToneSeekCriterion.ResumeLayout(false);
            this.gbToneSeekCriterion.PerformLayout();
            this.gbDisplay.ResumeLayout(false);
            this.gbDisplay.PerformLayout();
            this.gbDecimal.ResumeLayout(false);
            this.gbDecimal.PerformLayout();
            this.gbDate.ResumeLayout(false);
            this.gbDate.PerformLayout();
            this.gbTime.ResumeLayout(false);
            this.gbTime.PerformLayout();
            this.gbColorBar.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.gbMarker.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMarkerList)).EndInit();
            this.gbCalc.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLnSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLnSet3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLnSet2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLnSet4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLnSet5)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel PnlBody;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.GroupBox gbCalc;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolBtnCalc;
        private System.Windows.Forms.ToolStripButton toolBtnMarker;
        private System.Windows.Forms.ToolStripButton toolBtnColorBar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblLnSet1;
        private System.Windows.Forms.Label lblLnSet2;
        private System.Windows.Forms.Label lblLnSet3;
        private System.Windows.Forms.Label lblLnSet4;
        private System.Windows.Forms.Label lblLnSet5;
        private System.Windows.Forms.GroupBox gbColorBar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblMaxNum;
        private System.Windows.Forms.Label lblMinNum;
        private System.Windows.Forms.RadioButton rbColorPattern1;
        private System.Windows.Forms.RadioButton rbColorPattern2;
        private System.Windows.Forms.RadioButton rbColorPattern3;
        private System.Windows.Forms.RadioButton rbColorPattern4;
        private System.Windows.Forms.GroupBox gbMarker;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox upbColorPattern1;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox upbColorPattern2;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox upbColorPattern3;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox upbColorPattern4;
        private System.Windows.Forms.GroupBox gbDisplay;
        private System.Windows.Forms.GroupBox gbTime;
        private System.Windows.Forms.GroupBox gbDecimal;
        private System.Windows.Forms.RadioButton rbDecimalCon;
        private System.Windows.Forms.RadioButton rbDecimalDot;
        private System.Windows.Forms.GroupBox gbDate;
        private System.Windows.Forms.RadioButton rbMDY;
        private System.Windows.Forms.RadioButton rbDMY;
        private System.Windows.Forms.RadioButton rbYMD;
        private System.Windows.Forms.RadioButton rbAbsTime;
        private System.Windows.Forms.RadioButton rbSpanTime;
        private System.Windows.Forms.NumericUpDown nudLnSet1; 
        private System.Windows.Forms.NumericUpDown nudLnSet2; 
        private System.Windows.Forms.NumericUpDown nudLnSet3; 
        private System.Windows.Forms.NumericUpDown nudLnSet4; 
        private System.Windows.Forms.NumericUpDown nudLnSet5; 
        private System.Windows.Forms.DataGridView dgvMarkerList;
        private System.Windows.Forms.Button btnSettingCancel;
        private System.Windows.Forms.Button btnSettingRegist;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.ToolStripButton toolBtnDisplay;
        private System.Windows.Forms.ToolStripButton toolBtnOption;
        private System.Windows.Forms.GroupBox gbOption;
        private System.Windows.Forms.Panel pnlOption;
        private System.Windows.Forms.GroupBox gbAnalysysDistance;
        private System.Windows.Forms.RadioButton rbAuto;
        private System.Windows.Forms.RadioButton rbRaw;
        private System.Windows.Forms.Label lblAnalysysChangeMessage;
        private System.Windows.Forms.GroupBox gbIsOutTShortOnTlong;
        private System.Windows.Forms.CheckBox isLimitedTShortWhenTLong;
        private System.Windows.Forms.GroupBox gbIsOutTShortOnFreq;
        private System.Windows.Forms.CheckBox isLimitedTShortWhenFreq;
        private System.Windows.Forms.GroupBox gbNormalize;
        private System.Windows.Forms.CheckBox isDoNormalization;
        private System.Windows.Forms.GroupBox gbOutputDivRowNum;
        private System.Windows.Forms.Label lblOutputDivRowNum;
        private System.Windows.Forms.NumericUpDown nudOutputDivRowNum;
        private System.Windows.Forms.GroupBox gbTonalAudibility;
        private System.Windows.Forms.GroupBox gbRegressionRange;
        private System.Windows.Forms.RadioButton rbRegressionRange1;
        private System.Windows.Forms.RadioButton rbRegressionRange2;
        private System.Windows.Forms.RadioButton rbRegressionRange3;
        private System.Windows.Forms.RadioButton rbRegressionRange4;
        private System.Windows.Forms.GroupBox gbToneSeekCriterion;
        private System.Windows.Forms.RadioButton rbToneSeekCriterion1;
        private System.Windows.Forms.RadioButton rbToneSeekCriterion2;
        private System.Windows.Forms.RadioButton rbToneSeekCriterion3;
        private System.Windows.Forms.RadioButton rbToneSeekCriterion4;
    }
}
