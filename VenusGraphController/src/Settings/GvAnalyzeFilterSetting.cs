/*
 * Edits the HPF and LPF settings of the GvAnalysis parameters held in Setting.View. Each side has
 * a frequency text box and an attenuation combo box, a preset pulldown fills both sides at once,
 * and a graph mirrors the current values. User actions go through the event handlers, which clamp
 * values with adaptWithinRange and write them to Setting.View, and PropertyChanged and
 * ViewControls then copy Setting.View back into the controls. Handlers are detached with DelEvent
 * and reattached with SetEvent around programmatic updates, and disableEventCounter counts the
 * nesting so only the outermost SetEvent reattaches. The workingObje field marks which control is
 * driving an update, so nested refreshes and preset application do not overwrite it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using VenusCommon;
using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.Parameters;
using VenusGraphController.Controllers;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// Setting.View holds the values being edited and Setting.Org the baseline. Every handler
    /// writes to View, while Org is only read, for the red change markers and by RestFilterValue.
    /// </summary>
    public class GvAnalyzeFilterSetting : SettingBase
    {
        private const int GV_SAMPLING_RATE = 2000;
        /// <summary>
        /// Inclusive bounds that adaptWithinRange applies to any frequency whose attenuation is not
        /// None. Values inside them pass through unchanged, and values outside snap to a bound, or
        /// to HPF_LPF_EXTRA_VALUE under db12.
        /// </summary>
        const double HPF_LPF_MIN = 1;
        const double HPF_LPF_MAX = 800;
        /// <summary>
        /// The one value below HPF_LPF_MIN that adaptWithinRange accepts, and only with db12. It is
        /// also the text boxes' MinValue, and the default HPF when db12 is chosen after None in
        /// Manual mode.
        /// </summary>
        const double HPF_LPF_EXTRA_VALUE = 0.5;
        
        /// <summary>
        /// Nesting depth of DelEvent calls. SetEvent reattaches handlers only when EnableEvent
        /// brings it back to zero, so an inner DelEvent/SetEvent pair leaves an outer detachment in
        /// place.
        /// </summary>
        uint disableEventCounter = 0;
        /// <summary>
        /// Transparent overlay that InitControl creates in front of the group box contents. It is
        /// null until InitControl runs, so EnableControl must not be used before that.
        /// </summary>
        OpacityAndTransparencyLabel mOpacityLabel = null;
        /// <summary>
        /// Attenuation each combo box held when it gained focus, recorded by the Enter handlers and
        /// refreshed after each change. While it is null, the change handlers skip their
        /// None-to-value defaulting.
        /// </summary>
        private Attenuation? beforeHPFAtternuation;
        private Attenuation? beforeLPFAtternuation;
        /// <summary>
        /// コントロールが自動的に操作した時のオブジェクトオブジェクト
        /// </summary>
        private object workingObje = null;

        /// <summary>
        /// Disposes the designer component container when disposing explicitly, then lets the base
        /// class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox1 = new VenusGraphController.UserControllers.FilterTextBox();
            this.textBox2 = new VenusGraphController.UserControllers.FilterTextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.analysisFilterGraph1 = new VenusGraphController.UserControllers.AnalysisFilterGraph();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(359, 629);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.comboBox4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.textBox1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBox2, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.comboBox1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.comboBox2, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.analysisFilterGraph1, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.comboBox3, 1, 7);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(4, 19);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 194F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(351, 606);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // comboBox4
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.comboBox4, 2);
            this.comboBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Location = new System.Drawing.Point(4, 4);
            this.comboBox4.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(343, 23);
            this.comboBox4.TabIndex = 13;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label6, 2);
            this.label6.Dock = System.Windows.Forms.DockStyle.Right;
            this.label6.Location = new System.Drawing.Point(304, 157);
            this.label6.Margin = new System.Windows.Forms.Padding(4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 17);
            this.label6.TabIndex = 11;
            this.label6.Text = "label6";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(4, 35);
            this.label1.Margin = new System.Windows.Forms.Padding(4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(4, 65);
            this.label2.Margin = new System.Windows.Forms.Padding(4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 23);
            this.label2.TabIndex = 1;
            this.label2.Text = "label2";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(4, 96);
            this.label3.Margin = new System.Windows.Forms.Padding(4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 22);
            this.label3.TabIndex = 2;
            this.label3.Text = "label3";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(4, 126);
            this.label4.Margin = new System.Windows.Forms.Padding(4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 23);
            this.label4.TabIndex = 3;
            this.label4.Text = "label4";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(55, 35);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(292, 22);
            this.textBox1.TabIndex = 4;
            this.textBox1.CustomNumericFormat = "####0.####";
            this.textBox1.MaxValue = HPF_LPF_MAX;
            this.textBox1.MinValue = HPF_LPF_EXTRA_VALUE;
            this.textBox1.ErrorMessageId = "MESSAGETEXT_FILTER_PARAMTER_ERROR"; ;
            this.textBox1.ExcludeValue = "SBR B 1";
            // 
            // textBox2
            // 
            this.textBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox2.Location = new System.Drawing.Point(55, 96);
            this.textBox2.Margin = new System.Windows.Forms.Padding(4);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(292, 22);
            this.textBox2.TabIndex = 5;
            this.textBox2.CustomNumericFormat = "####0.####";
            this.textBox2.MaxValue = HPF_LPF_MAX;
            this.textBox2.MinValue = HPF_LPF_EXTRA_VALUE;
            this.textBox2.ErrorMessageId = "MESSAGETEXT_FILTER_PARAMTER_ERROR"; ;
            this.textBox2.ExcludeValue = "SBR B 80";
            // 
            // comboBox1
            // 
            this.comboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(55, 65);
            this.comboBox1.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(292, 23);
            this.comboBox1.TabIndex = 6;
            // 
            // comboBox2
            // 
            this.comboBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(55, 126);
            this.comboBox2.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(292, 23);
            this.comboBox2.TabIndex = 7;
            // 
            // analysisFilterGraph1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.analysisFilterGraph1, 2);
            this.analysisFilterGraph1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisFilterGraph1.HpfFreq = 0;
            this.analysisFilterGraph1.HpfType = VenusCore.Gears.Parameters.Attenuation.None;
            this.analysisFilterGraph1.Location = new System.Drawing.Point(5, 183);
            this.analysisFilterGraph1.LpfFreq = 0;
            this.analysisFilterGraph1.LpfType = VenusCore.Gears.Parameters.Attenuation.None;
            this.analysisFilterGraph1.Margin = new System.Windows.Forms.Padding(5);
            this.analysisFilterGraph1.Name = "analysisFilterGraph1";
            this.analysisFilterGraph1.Size = new System.Drawing.Size(341, 209);
            this.analysisFilterGraph1.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(4, 401);
            this.label5.Margin = new System.Windows.Forms.Padding(4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(43, 23);
            this.label5.TabIndex = 9;
            this.label5.Text = "label5";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox3
            // 
            this.comboBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(55, 401);
            this.comboBox3.Margin = new System.Windows.Forms.Padding(4);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(292, 23);
            this.comboBox3.TabIndex = 10;
            // 
            // GvAnalyzeFilterSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "GvAnalyzeFilterSetting";
            this.Size = new System.Drawing.Size(359, 629);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Designer container; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Roles as used below: textBox1 and comboBox1 hold the HPF frequency and attenuation,
        /// textBox2 and comboBox2 the LPF ones, comboBox4 is the preset pulldown and
        /// analysisFilterGraph1 the plot, while InitControl hides comboBox3 and label5.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private FilterTextBox textBox1;
        private FilterTextBox textBox2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox comboBox2;
        private AnalysisFilterGraph analysisFilterGraph1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBox4;

        /// <summary>
        /// 表示更新イベントを受け取らないようにする
        /// </summary>
        private void DisableEvent()
        {
            ++disableEventCounter;
        }

        /// <summary>
        /// 表示更新イベントを受け取るようにする
        /// </summary>
        /// <returns>受け取る場合は <c>true</c></returns>
        private bool EnableEvent()
        {
            // The counter never drops below zero. A SetEvent with the counter already at zero
            // therefore returns true and attaches the handlers again, so each SetEvent must follow
            // a DelEvent.
            if (0 < disableEventCounter) --disableEventCounter;

            return disableEventCounter == 0;
        }

        /// <summary>
        /// Hidden from the designer property grid. Reading or writing it toggles the overlay built
        /// by InitControl, where false shows the overlay.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public bool EnableControl
        {
            get
            {
                return !mOpacityLabel.Visible;
            }
            set
            {
                mOpacityLabel.Visible = !value;
            }
        }

        /// <summary>
        /// Builds only the designer controls; the combo box tables, initial selections and overlay
        /// are set up in InitControl.
        /// </summary>
        public GvAnalyzeFilterSetting()
        {
            InitializeComponent();
        }

        protected override void InitControl()
        {
            // DataSource guards each table so it is built once. Repeated InitControl calls keep
            // the existing rows, including any None row that ResolveHPFAttenuation added to
            // comboBox1.
            if (comboBox1.DataSource == null)
            {
                // The HPF table starts without a None row; ResolveHPFAttenuation adds one only
                // while the stored HPF attenuation is None.
                DataTable dt = new DataTable();
                dt.Columns.Add("Value").DataType = typeof(Attenuation);
                dt.Columns.Add("Display");
                dt.Rows.Add(Attenuation.db6, xml.GetXMLString("RESOURCE_BASIC_DB_OCT_6", true));
                dt.Rows.Add(Attenuation.db12, xml.GetXMLString("RESOURCE_BASIC_DB_OCT_12", true));
                dt.Rows.Add(Attenuation.db18, xml.GetXMLString("RESOURCE_BASIC_DB_OCT_18", true));
                dt.Rows.Add(Attenuation.db24, xml.GetXMLString("RESOURCE_BASIC_DB_OCT_24", true));
                comboBox1.ValueMember = "Value";
                comboBox1.DisplayMember = "Display";
                comboBox1.DataSource = dt;
            }
            if (comboBox2.DataSource == null)
            {
                // The LPF table lists None first, which HpfLpfPulldownChanged relies on when it
                // sets SelectedIndex 0 for Manual and HPF05.
                DataTable dt = new DataTable();
                dt.Columns.Add("Value").DataType = typeof(Attenuation);
                dt.Columns.Add("Display");
                dt.Rows.Add(Attenuation.None, xml.GetXMLString("RESOURCE_BASIC_NONE", true));
                dt.Rows.Add(Attenuation.db6, xml.GetXMLString("RESOURCE_BASIC_DB_OCT_6", true));
                dt.Rows.Add(Attenuation.db12, xml.GetXMLString("RESOURCE_BASIC_DB_OCT_12", true));
                dt.Rows.Add(Attenuation.db18, xml.GetXMLString("RESOURCE_BASIC_DB_OCT_18", true));
                dt.Rows.Add(Attenuation.db24, xml.GetXMLString("RESOURCE_BASIC_DB_OCT_24", true));
                comboBox2.ValueMember = "Value";
                comboBox2.DisplayMember = "Display";
                comboBox2.DataSource = dt;
            }
            if(comboBox4.DataSource == null)
            {
                // Preset texts pass through ConvertDispFormatDecimal so their decimal mark follows
                // the display setting. InitializeControl converts them again when that setting
                // changes.
                DataTable dt = new DataTable();
                dt.Columns.Add("Value").DataType = typeof(HPF_LPF_Pulldown);
                dt.Columns.Add("Display");
                dt.Rows.Add(HPF_LPF_Pulldown.Manual, ConvertDispFormatDecimal(xml.GetXMLString("RESOURCE_BASIC_GV_FILTER_MANUAL", true)));
                dt.Rows.Add(HPF_LPF_Pulldown.HPF05, ConvertDispFormatDecimal(xml.GetXMLString("RESOURCE_BASIC_GV_FILTER_05", true)));
                dt.Rows.Add(HPF_LPF_Pulldown.HPF1LPF80, ConvertDispFormatDecimal(xml.GetXMLString("RESOURCE_BASIC_GV_FILTER_10080", true)));
                dt.Rows.Add(HPF_LPF_Pulldown.HPF1LPF315, ConvertDispFormatDecimal(xml.GetXMLString("RESOURCE_BASIC_GV_FILTER_10315", true)));
                dt.Rows.Add(HPF_LPF_Pulldown.HPF4LPF315, ConvertDispFormatDecimal(xml.GetXMLString("RESOURCE_BASIC_GV_FILTER_40315", true)));
                dt.Rows.Add(HPF_LPF_Pulldown.HPF4_5LPF250, ConvertDispFormatDecimal(xml.GetXMLString("RESOURCE_BASIC_GV_FILTER_45250", true)));
                dt.Rows.Add(HPF_LPF_Pulldown.HPF4LPF200, ConvertDispFormatDecimal(xml.GetXMLString("RESOURCE_BASIC_GV_FILTER_40200", true)));
                dt.Rows.Add(HPF_LPF_Pulldown.SBRA, ConvertDispFormatDecimal(xml.GetXMLString("RESOURCE_BASIC_GV_FILTER_SBRA", true)));
                dt.Rows.Add(HPF_LPF_Pulldown.SBRB, ConvertDispFormatDecimal(xml.GetXMLString("RESOURCE_BASIC_GV_FILTER_SBRB", true)));
                comboBox4.ValueMember = "Value";
                comboBox4.DisplayMember = "Display";
                comboBox4.DataSource = dt;
            }

            // Handlers are detached while the initial selections are assigned. Otherwise assigning
            // SelectedValue would run the change handlers, which write Manual back into the
            // pulldown setting.
            try
            {
                DelEvent();
                // Must run before comboBox1's value is set, because a stored None can be selected
                // only after its row exists.
                ResolveHPFAttenuation();
                // The tables store their enum columns as Int32, so each lookup value is the number.
                comboBox4.SelectedValue = (int)((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown;
                comboBox1.SelectedValue = (int)((Template)Setting.View).GvAnalysis.HPFAttenuation;
                comboBox2.SelectedValue = (int)((Template)Setting.View).GvAnalysis.LPFAttenuation;

            }
            finally
            {
                SetEvent();
            }
            // The texts are empty for a frequency of 0 and carry the SBRB prefix under that
            // preset; see HpfString.
            textBox1.Text = HpfString();
            textBox2.Text = LpfString();

            //カテゴリマスタから連動している場合は編集不能にする
            if (mOpacityLabel != null) 
            {
                // Any previous overlay is disposed and replaced, so repeated InitControl calls
                // leave only one.
                this.Controls.Remove(mOpacityLabel);
                mOpacityLabel.Dispose();
                mOpacityLabel = null;
            }
            // Opacity 0 with transparency keeps the overlay invisible even while it is shown. It
            // sits in front of the group box contents and starts hidden, so the controls start
            // editable.
            mOpacityLabel = new OpacityAndTransparencyLabel();
            groupBox1.Controls.Add(mOpacityLabel);
            mOpacityLabel.Opacity = 0;
            mOpacityLabel.AllowTransparency = true;
            mOpacityLabel.BringToFront();
            mOpacityLabel.Visible = false;

            // The comboBox3 row is hidden together with its label5 caption.
            comboBox3.Visible = false;
            label5.Visible = false;

        }

        protected override void SetEvent()
        {
            // Leaves handlers detached while an outer DelEvent is still pending.
            if (!EnableEvent()) return;

            // These subscriptions mirror DelEvent one for one. A handler added here must also be
            // removed there, or nested refreshes will stack duplicate subscriptions.
            this.textBox1.NumericAdjustRange += new EventHandler<FilterTextBox.ReviseEventArgs>(this.textBox1_NumericAdjustRange);
            this.textBox2.NumericAdjustRange += new EventHandler<FilterTextBox.ReviseEventArgs>(this.textBox2_NumericAdjustRange);
            this.textBox1.Leave += new EventHandler(this.textBox1_Leave);
            this.textBox2.Leave += new EventHandler(this.textBox2_Leave);
            this.comboBox1.Enter += new EventHandler(this.comboBox1_Enter);
            this.comboBox2.Enter += new EventHandler(this.comboBox2_Enter);
            this.comboBox1.SelectedValueChanged += new EventHandler(this.comboBox1_SelectedValueChanged);
            this.comboBox2.SelectedValueChanged += new EventHandler(this.comboBox2_SelectedValueChanged);
            this.comboBox4.SelectedValueChanged += new EventHandler(this.comboBox4_SelectedValueChanged);
            
            // Each label is registered with a predicate that is true when the View value differs
            // from Org.
            SetModEvent(label1, () => ((Template)Setting.View).GvAnalysis.HPF != ((Template)Setting.Org).GvAnalysis.HPF);
            SetModEvent(label2, () => ((Template)Setting.View).GvAnalysis.HPFAttenuation != ((Template)Setting.Org).GvAnalysis.HPFAttenuation);
            SetModEvent(label3, () => ((Template)Setting.View).GvAnalysis.LPF != ((Template)Setting.Org).GvAnalysis.LPF);
            SetModEvent(label4, () => ((Template)Setting.View).GvAnalysis.LPFAttenuation != ((Template)Setting.Org).GvAnalysis.LPFAttenuation);

            // True when the two nullable values differ or exactly one of them is null.
            SetModEvent(label5, () =>
            {
                IntegralDifferential? viewIntegralDifferential = ((Template)Setting.View).GvAnalysis.IntegralDifferential;
                IntegralDifferential? orgIntegralDifferential = ((Template)Setting.Org).GvAnalysis.IntegralDifferential;
                return (viewIntegralDifferential != orgIntegralDifferential) || (viewIntegralDifferential == null ^ orgIntegralDifferential == null);
            });


        }
        /// <summary>
        /// Recolors labels 1 to 4 directly: red when changed, the system text color otherwise. The
        /// HPF and LPF labels also turn red when only one of View and Org uses SBRB, because the
        /// frequencies alone cannot tell SBRB (1 and 80) from HPF1LPF80, which stores the same
        /// numbers.
        /// </summary>
        protected void ChangeItemCollorAll()
        {
            Action<Tuple<Control, Func<bool>>> action = item => { item.Item1.ForeColor = item.Item2() ? Color.Red : SystemColors.ControlText; };
            action(new Tuple<Control, Func<bool>>(label1, () =>
                (((Template)Setting.View).GvAnalysis.HPF != ((Template)Setting.Org).GvAnalysis.HPF || (((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB) != (((Template)Setting.Org).GvAnalysis.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB))
            ));
            action(new Tuple<Control, Func<bool>>(label2, () => ((Template)Setting.View).GvAnalysis.HPFAttenuation != ((Template)Setting.Org).GvAnalysis.HPFAttenuation));
            action(new Tuple<Control, Func<bool>>(label3, () => (((Template)Setting.View).GvAnalysis.LPF != ((Template)Setting.Org).GvAnalysis.LPF || (((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB) != (((Template)Setting.Org).GvAnalysis.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB))));
            action(new Tuple<Control, Func<bool>>(label4, () => ((Template)Setting.View).GvAnalysis.LPFAttenuation != ((Template)Setting.Org).GvAnalysis.LPFAttenuation));
        }

        /// <summary>
        /// Increments the nesting count before detaching, so every call must be balanced by a
        /// SetEvent, as the try/finally blocks in InitControl and ViewControls do.
        /// </summary>
        protected override void DelEvent()
        {
            DisableEvent();
            this.textBox1.NumericAdjustRange -= new EventHandler<FilterTextBox.ReviseEventArgs>(this.textBox1_NumericAdjustRange);
            this.textBox2.NumericAdjustRange -= new EventHandler<FilterTextBox.ReviseEventArgs>(this.textBox2_NumericAdjustRange);
            this.textBox1.Leave -= new EventHandler(this.textBox1_Leave);
            this.textBox2.Leave -= new EventHandler(this.textBox2_Leave);
            this.comboBox1.Enter -= new EventHandler(this.comboBox1_Enter);
            this.comboBox2.Enter -= new EventHandler(this.comboBox2_Enter);
            this.comboBox1.SelectedValueChanged -= new EventHandler(this.comboBox1_SelectedValueChanged);
            this.comboBox2.SelectedValueChanged -= new EventHandler(this.comboBox2_SelectedValueChanged);
            this.comboBox4.SelectedValueChanged -= new EventHandler(this.comboBox4_SelectedValueChanged);
            
        }

        /// <summary>
        /// 周波数とフィルター特性の値をConfigの状態に戻します
        /// </summary>
        private void RestFilterValue()
        {
            // workingObje holds whatever is driving the current update: this string marker,
            // textBox1, textBox2 or comboBox4, and null when idle. Any ViewControls call made
            // while the marker is set returns at once. The controls are therefore refreshed once
            // at the end, after all six values are copied from Org.
            workingObje = "RestFilterValue";
            ((Template)Setting.View).GvAnalysis.HPF = ((Template)Setting.Org).GvAnalysis.HPF;
            ((Template)Setting.View).GvAnalysis.LPF = ((Template)Setting.Org).GvAnalysis.LPF;
            ((Template)Setting.View).GvAnalysis.HPFAttenuation = ((Template)Setting.Org).GvAnalysis.HPFAttenuation;
            ((Template)Setting.View).GvAnalysis.LPFAttenuation = ((Template)Setting.Org).GvAnalysis.LPFAttenuation;
            ((Template)Setting.View).GvAnalysis.IntegralDifferential = ((Template)Setting.Org).GvAnalysis.IntegralDifferential;
            ((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown = ((Template)Setting.Org).GvAnalysis.HPF_LPF_Pulldown;
            workingObje = null;
            ViewControls();
        }
        /// <summary>
        /// フィルター特性が"なし"の場合はoff表記にします。
        /// </summary>
        /// <param name="filterValue"></param>
        /// <param name="attenuation"></param>
        /// <returns>ConvertFilterValue</returns>
        private string ConvertFilterValue(string filterValue, Attenuation attenuation)
        {
            // Returns "off" for None whatever the text; otherwise returns the text, with null
            // turned into an empty string.
            if (attenuation == Attenuation.None)
            {
                return "off";
            }
            return filterValue ?? string.Empty;
        }
        /// <summary>
        /// 表示書式=小数点の場合は小数記号をピリオドに、小数記号をカンマの場合はを小数記号をカンマに変換する
        /// </summary>
        /// <param name="str"></param>
        /// <returns>ConvertDispFormatDecimal</returns>
        private string ConvertDispFormatDecimal(string str)
        {
            // Setting 1 selects a comma decimal mark and any other value a period. For example,
            // "4.5" becomes "4,5" under 1, and "4,5" becomes "4.5" otherwise. Every period or
            // comma in the string is replaced, not just the decimal mark.
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 1)
            {
                str = str.Replace('.', ',');
            }
            else
            {
                str = str.Replace(',', '.');
            }
            return str;
        }
        /// <summary>
        /// Supplies the corrected value FilterTextBox asks for. Text that fails to parse is left
        /// alone unless it is empty. Empty text parses as 0, so it is revised to 0.5 under db12 and
        /// to 1 under db6. Text such as "SBR B 1" is never revised here.
        /// </summary>
        private void textBox1_NumericAdjustRange(object sender, FilterTextBox.ReviseEventArgs e)
        {
            var textBox = (sender as TextBox);
            double parsedValue;
            if (double.TryParse(textBox.Text, out parsedValue) || string.IsNullOrEmpty(textBox.Text))
            {
                e.RevisedValue = adaptWithinRange(parsedValue, ((Template)Setting.View).GvAnalysis.HPFAttenuation);
                // IsRevised is set only when clamping changed the number.
                e.IsRevised = e.RevisedValue != parsedValue;
            }
        }
        /// <summary>
        /// Same as textBox1_NumericAdjustRange, but clamps against the stored LPF attenuation.
        /// </summary>
        private void textBox2_NumericAdjustRange(object sender, FilterTextBox.ReviseEventArgs e)
        {
            var textBox = (sender as TextBox);
            double parsedValue;
            if (double.TryParse(textBox.Text, out parsedValue) || string.IsNullOrEmpty(textBox.Text))
            {
                e.RevisedValue = adaptWithinRange(parsedValue, ((Template)Setting.View).GvAnalysis.LPFAttenuation);
                e.IsRevised = e.RevisedValue != parsedValue;
            }
        }
        /// <summary>
        /// 値がフィルタ減衰毎の設定範囲からはみ出している場合、範囲内の値に修正して返す
        /// 修正策 - 現状の設定値から一番近い値(同じ距離の場合はより大きい値)を返す
        /// </summary>
        /// <param name="value"></param>
        /// <param name="attenuation"></param>
        /// <returns></returns>
        private double adaptWithinRange(double value, Attenuation attenuation)
        {
            // なしの場合はいかなる場合も有効とする
            if(attenuation == Attenuation.None)
            {
                // None accepts any input and stores 0, which HpfString and LpfString show as empty
                // text.
                return 0;
            }
            // 設定可能な値の範囲は1～800HZ
            var selectValue = value;
            if (selectValue < HPF_LPF_MIN || HPF_LPF_MAX < selectValue)
            {
                // 設定値が異常な値の場合は設定可能な最大値から現状の設定値との距離が最も近いものを返す
                if (attenuation != Attenuation.db12 || selectValue != HPF_LPF_EXTRA_VALUE)
                {
                    // An out-of-range value snaps to the nearest candidate, and db12 adds 0.5 as a
                    // candidate. Ties go to the larger candidate: under db12, 0.75 is 0.25 from
                    // both 0.5 and 1 and becomes 1, while 0.7 becomes 0.5. Likewise 900 becomes
                    // 800, and -3 under db6 becomes 1.
                    var excludeValues = (attenuation == Attenuation.db12)
                        ? new double[] { HPF_LPF_EXTRA_VALUE, HPF_LPF_MIN, HPF_LPF_MAX }
                        : new double[] { HPF_LPF_MIN, HPF_LPF_MAX };

                    var parseValue = excludeValues
                        .Select(x => new { Value = x, Difference = Math.Abs(x - selectValue) })
                        .OrderBy(x => x.Difference)
                        .ThenByDescending(x => x.Value)
                        .First();

                    return parseValue.Value;
                }
            }
            // Reached for in-range values, and for exactly 0.5 under db12.
            return value;
        }
        /// <summary>
        /// Commits the HPF text when focus leaves; invalid text first restores all filter values
        /// from Org. An unchanged "SBR B 1" under SBRB keeps the preset and stores 1. Any other
        /// text, or any edit while SBRB is selected, switches the pulldown to Manual and stores the
        /// parsed number, so typing 2 under HPF1LPF80 gives Manual with HPF 2.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            if (textBox1.IsItemInvalid)
            {
                RestFilterValue();
                comboBox1.Enabled = false;
                comboBox2.Enabled = false;
            }

            // Set before writing so that HpfLpfPulldownChanged, which runs only when workingObje
            // is null, cannot re-apply a preset during the refresh. ViewControls still refreshes,
            // because the value is not comboBox4.
            workingObje = textBox1;
            if (((HPF_LPF_Pulldown)comboBox4.SelectedValue == HPF_LPF_Pulldown.SBRB) && (textBox1.Text == "SBR B 1"))
            {
                ((Template)Setting.View).GvAnalysis.HPF = 1;
            }
            else
            {
                double textValue = 0;
                // A failed parse leaves 0, and that 0 is what gets stored as the HPF.
                double.TryParse(textBox1.Text, out textValue);
                if (((Template)Setting.View).GvAnalysis.HPF != textValue
                    || (HPF_LPF_Pulldown)comboBox4.SelectedValue == HPF_LPF_Pulldown.SBRB)
                {
                    ((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown = HPF_LPF_Pulldown.Manual;
                    ((Template)Setting.View).GvAnalysis.HPF = textValue;
                    ViewControls();
                }
            }

            workingObje = null;
            comboBox1.Enabled = true;
            comboBox2.Enabled = true;
        }
        /// <summary>
        /// LPF mirror of textBox1_Leave; here the unchanged SBRB text is "SBR B 80" and stores 80.
        /// </summary>
        private void textBox2_Leave(object sender, EventArgs e)
        {
            if (textBox2.IsItemInvalid)
            {
                RestFilterValue();
                comboBox1.Enabled = false;
                comboBox2.Enabled = false;
            }
            workingObje = textBox2;
            if (((HPF_LPF_Pulldown)comboBox4.SelectedValue == HPF_LPF_Pulldown.SBRB) && (textBox2.Text == "SBR B 80"))
            {
                ((Template)Setting.View).GvAnalysis.LPF = 80;
            }
            else
            {
                double textValue = 0;
                double.TryParse(textBox2.Text, out textValue);
                if (((Template)Setting.View).GvAnalysis.LPF != textValue
                    || (HPF_LPF_Pulldown)comboBox4.SelectedValue == HPF_LPF_Pulldown.SBRB)
                {
                    ((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown = HPF_LPF_Pulldown.Manual;
                    ((Template)Setting.View).GvAnalysis.LPF = textValue;
                    ViewControls();
                }
            }

            workingObje = null;
            comboBox1.Enabled = true;
            comboBox2.Enabled = true;
        }

        /// <summary>
        /// Records the attenuation before the user picks a new one; comboBox1_SelectedValueChanged
        /// uses it to detect a change away from None.
        /// </summary>
        private void comboBox1_Enter(object sender, EventArgs e)
        {
            var obje = sender as ComboBox;
            beforeHPFAtternuation = (Attenuation)obje.SelectedValue;
        }

        /// <summary>
        /// Records the LPF attenuation before a new pick, for comboBox2_SelectedValueChanged.
        /// </summary>
        private void comboBox2_Enter(object sender, EventArgs e)
        {
            var obje = sender as ComboBox;
            beforeLPFAtternuation = (Attenuation)obje.SelectedValue;
        }

        /// <summary>
        /// Applies a new HPF attenuation: switches the pulldown to Manual, stores the attenuation,
        /// and stores the frequency clamped for it. Nothing happens while the parameters report
        /// IsFilterInitialize.
        /// </summary>
        private void comboBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            if (((Template)Setting.View).GvAnalysis.IsFilterInitialize)
                return;

            var obje = sender as ComboBox;
            Attenuation Value = (Attenuation)obje.SelectedValue;

            var hpfValue = ((Template)Setting.View).GvAnalysis.HPF;

            // In Manual mode, leaving None picks a default before clamping: 0.5 for db12, 1
            // otherwise. Without a None start, the old frequency is clamped instead; for example,
            // 0.5 under db12 becomes 1 when db6 is chosen.
            if (beforeHPFAtternuation != null)
            {
                // 切り替え前がなしの場合は減衰に応じてデフォルト値へ
                if ((HPF_LPF_Pulldown)comboBox4.SelectedValue == HPF_LPF_Pulldown.Manual
                    && beforeHPFAtternuation == Attenuation.None)
                {
                    if (Value == Attenuation.db12)
                        hpfValue = HPF_LPF_EXTRA_VALUE;
                    else
                        hpfValue = HPF_LPF_MIN;
                }
            }

            // 値を減衰毎の範囲内に調整
            hpfValue = adaptWithinRange(hpfValue, Value);

            ((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown = HPF_LPF_Pulldown.Manual;
            ((Template)Setting.View).GvAnalysis.HPFAttenuation = Value;
            ((Template)Setting.View).GvAnalysis.HPF = hpfValue;
            // Updated here as well as on Enter, so successive changes within one focus compare
            // against the latest choice.
            beforeHPFAtternuation = Value;
        }


        /// <summary>
        /// LPF counterpart of comboBox1_SelectedValueChanged; here hpfValue holds the LPF
        /// frequency.
        /// </summary>
        private void comboBox2_SelectedValueChanged(object sender, EventArgs e)
        {
            if (((Template)Setting.View).GvAnalysis.IsFilterInitialize)
                return;

            var obje = sender as ComboBox;
            Attenuation Value = (Attenuation)obje.SelectedValue;

            var hpfValue = ((Template)Setting.View).GvAnalysis.LPF;

            // In Manual mode, leaving None for any attenuation starts the LPF at 800. Choosing
            // None instead stores 0 through adaptWithinRange.
            if (beforeLPFAtternuation != null)
            {
                if ((HPF_LPF_Pulldown)comboBox4.SelectedValue == HPF_LPF_Pulldown.Manual
                    && beforeLPFAtternuation == Attenuation.None
                    && Value != Attenuation.None)
                {
                    hpfValue = HPF_LPF_MAX;
                }
            }
            // The LPF text box is editable only while an attenuation other than None is selected.
            textBox2.Enabled = (Value == Attenuation.None) ? false : true;
            // 値を減衰毎の範囲内に調整
            hpfValue = adaptWithinRange(hpfValue, Value);

            ((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown = HPF_LPF_Pulldown.Manual;
            ((Template)Setting.View).GvAnalysis.LPFAttenuation = Value;
            ((Template)Setting.View).GvAnalysis.LPF = hpfValue;
            beforeLPFAtternuation = Value;
        }

        /// <summary>
        /// Maps the selected number to IntegralDifferential, with int.MaxValue giving null.
        /// </summary>
        private void comboBox3_SelectedValueChanged(object sender, EventArgs e)
        {
            #region 微分積分処理
            var obje = sender as ComboBox;
            int Value = (int)obje.SelectedValue;

            ((Template)Setting.View).GvAnalysis.IntegralDifferential =
                (Value == int.MaxValue) ? null : (IntegralDifferential?)Value;
            #endregion

        }
        /// <summary>
        /// Forwards every preset change, whether made by the user or in code, to
        /// HpfLpfPulldownChanged.
        /// </summary>
        private void comboBox4_SelectedValueChanged(object sender, EventArgs e)
        {
            var obje = sender as ComboBox;
            HpfLpfPulldownChanged(obje);
        }
        /// <summary>
        /// プルダウンのフィルタ特性を切り替えた場合の処理
        /// </summary>
        /// <param name="HpfLpfPulldown"></param>
        private void HpfLpfPulldownChanged(ComboBox HpfLpfPulldown)
        {
            // Runs only when nothing else is driving an update, so a refresh started from a text
            // box cannot re-apply a preset. Setting workingObje to comboBox4 makes ViewControls
            // skip its refresh while the preset writes its own values.
            if (workingObje == null)
            {
                workingObje = comboBox4;
                var selectValue = (HPF_LPF_Pulldown)HpfLpfPulldown.SelectedValue;
                var HPFTextBox = string.Empty;
                var LPFTextBox = string.Empty;
                // Each preset yields an HPF text and an LPF text. Manual is handled like HPF05:
                // HPF 0.5, an empty LPF text, and the LPF combo box moved to its first row, None.
                // A value outside the cases leaves both texts empty, so only the pulldown value is
                // stored.
                switch (selectValue)
                {
                    case HPF_LPF_Pulldown.Manual:
                    case HPF_LPF_Pulldown.HPF05:
                        HPFTextBox = "0.5";
                        comboBox2.SelectedIndex = 0;
                        break;
                    case HPF_LPF_Pulldown.HPF1LPF80:
                        HPFTextBox = "1";
                        LPFTextBox = "80";
                        break;
                    case HPF_LPF_Pulldown.HPF1LPF315:
                        HPFTextBox = "1";
                        LPFTextBox = "315";
                        break;
                    case HPF_LPF_Pulldown.HPF4LPF315:
                        HPFTextBox = "4";
                        LPFTextBox = "315";
                        break;
                    case HPF_LPF_Pulldown.HPF4_5LPF250:
                        HPFTextBox = "4.5";
                        LPFTextBox = "250";
                        break;
                    case HPF_LPF_Pulldown.HPF4LPF200:
                        HPFTextBox = "4";
                        LPFTextBox = "200";
                        break;

                    case HPF_LPF_Pulldown.SBRA:
                        HPFTextBox = "1";
                        LPFTextBox = "100";
                        break;
                    case HPF_LPF_Pulldown.SBRB:
                        HPFTextBox = "SBR B 1";
                        LPFTextBox = "SBR B 80";
                        break;
                    default:
                        break;
                }
                // Converted so the text boxes show the decimal mark of the display setting; the
                // SBRB texts contain neither mark.
                HPFTextBox = ConvertDispFormatDecimal(HPFTextBox);
                LPFTextBox = ConvertDispFormatDecimal(LPFTextBox);
                if (!string.IsNullOrEmpty(HPFTextBox))
                {
                    textBox1.Text = HPFTextBox;
                    textBox2.Text = LPFTextBox;
                    textBox1.Text = HPFTextBox;
                    textBox2.Text = LPFTextBox;
                    // Numbers are read back culture-independently after a comma becomes a period,
                    // so "4,5" and "4.5" both give 4.5, and the empty LPF text of Manual and HPF05
                    // gives 0. HPF attenuation becomes db12, and LPF becomes db12, or None for
                    // Manual and HPF05.
                    if (selectValue != HPF_LPF_Pulldown.SBRB)
                    {
                        double dou1 = 0;
                        double dou2 = 0;
                        double.TryParse(HPFTextBox.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dou1);
                        double.TryParse(LPFTextBox.Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dou2);
                        ((Template)Setting.View).GvAnalysis.HPF = dou1;
                        ((Template)Setting.View).GvAnalysis.LPF = dou2;
                        ((Template)Setting.View).GvAnalysis.HPFAttenuation = Attenuation.db12;
                        if (selectValue != HPF_LPF_Pulldown.HPF05 && selectValue != HPF_LPF_Pulldown.Manual)
                        {
                            ((Template)Setting.View).GvAnalysis.LPFAttenuation = Attenuation.db12;
                        }
                        else
                        {
                            ((Template)Setting.View).GvAnalysis.LPFAttenuation = Attenuation.None;
                        }
                    }
                    else
                    {
                        ((Template)Setting.View).GvAnalysis.HPF = 1;
                        ((Template)Setting.View).GvAnalysis.LPF = 80;
                        ((Template)Setting.View).GvAnalysis.HPFAttenuation = Attenuation.db24;
                        ((Template)Setting.View).GvAnalysis.LPFAttenuation = Attenuation.db24;
                    }
                    // SBRB is stored as 1 and 80 with db24 on both sides. The None row of
                    // comboBox1 is fixed up before its value is selected. The graph is set here
                    // directly because ViewControls skips while workingObje is comboBox4.
                    ResolveHPFAttenuation();
                    comboBox1.SelectedValue = (int)((Template)Setting.View).GvAnalysis.HPFAttenuation;
                    comboBox2.SelectedValue = (int)((Template)Setting.View).GvAnalysis.LPFAttenuation;
                    analysisFilterGraph1.HpfFreq = ((Template)Setting.View).GvAnalysis.HPF;
                    analysisFilterGraph1.HpfType = ((Template)Setting.View).GvAnalysis.HPFAttenuation;
                    analysisFilterGraph1.LpfFreq = ((Template)Setting.View).GvAnalysis.LPF;
                    analysisFilterGraph1.LpfType = ((Template)Setting.View).GvAnalysis.LPFAttenuation;
                }

                ((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown = selectValue;
                workingObje = null;
            }
        }

        /// <summary>
        /// プロパティが変更された時
        /// </summary>
        /// <param name="name"></param>
        protected override void PropertyChanged(string name)
        {
            // Compares the changed name with View.GvAnalysis property names, each built by
            // Extensions.GetName from a property-access expression. HPF, HPFAttenuation, LPF,
            // LPFAttenuation and HPF_LPF_Pulldown refresh the controls, and DispFormatDecimal
            // rebuilds the preset texts through InitializeControl.
            if (name.Equals(Extensions.GetName(Expression.Lambda<Func<double>>(Expression.Property(
                    Expression.Property(Expression.Property(Expression.Property(Expression.Constant(this, typeof(GvAnalyzeFilterSetting)), typeof(SettingBase).GetMethod("get_Setting")), typeof(SettingManager).GetMethod("get_View")), typeof(Template).GetMethod("get_GvAnalysis", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)), typeof(IGvAnalysisParameter).GetMethod("get_HPF", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))))))
            {
                ViewControls();
            }
            else if (name.Equals(Extensions.GetName(Expression.Lambda<Func<Attenuation>>(Expression.Property(
                    Expression.Property(Expression.Property(Expression.Property(Expression.Constant(this, typeof(GvAnalyzeFilterSetting)), typeof(SettingBase).GetMethod("get_Setting")), typeof(SettingManager).GetMethod("get_View")), typeof(Template).GetMethod("get_GvAnalysis", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)), typeof(IGvAnalysisParameter).GetMethod("get_HPFAttenuation", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))))))
            {
                ViewControls();
            }
            else if (name.Equals(Extensions.GetName(Expression.Lambda<Func<double>>(Expression.Property(
                    Expression.Property(Expression.Property(Expression.Property(Expression.Constant(this, typeof(GvAnalyzeFilterSetting)), typeof(SettingBase).GetMethod("get_Setting")), typeof(SettingManager).GetMethod("get_View")), typeof(Template).GetMethod("get_GvAnalysis", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)), typeof(IGvAnalysisParameter).GetMethod("get_LPF", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))))))
            {
                ViewControls();
            }
            else if (name.Equals(Extensions.GetName(Expression.Lambda<Func<Attenuation>>(Expression.Property(
                    Expression.Property(Expression.Property(Expression.Property(Expression.Constant(this, typeof(GvAnalyzeFilterSetting)), typeof(SettingBase).GetMethod("get_Setting")), typeof(SettingManager).GetMethod("get_View")), typeof(Template).GetMethod("get_GvAnalysis", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)), typeof(IGvAnalysisParameter).GetMethod("get_LPFAttenuation", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))))))
            {
                ViewControls();
            }
            else if (name.Equals(Extensions.GetName(Expression.Lambda<Func<HPF_LPF_Pulldown>>(Expression.Property(
                    Expression.Property(Expression.Property(Expression.Property(Expression.Constant(this, typeof(GvAnalyzeFilterSetting)), typeof(SettingBase).GetMethod("get_Setting")), typeof(SettingManager).GetMethod("get_View")), typeof(Template).GetMethod("get_GvAnalysis", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)), typeof(IGvAnalysisParameter).GetMethod("get_HPF_LPF_Pulldown", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))))))
            {
                ViewControls();
            }
            else if (name.Equals(Extensions.GetName(Expression.Lambda<Func<int>>(Expression.Property(
                    Expression.Property(Expression.Property(Expression.Property(Expression.Constant(this, typeof(GvAnalyzeFilterSetting)), typeof(SettingBase).GetMethod("get_Setting")), typeof(SettingManager).GetMethod("get_View")), typeof(Template).GetMethod("get_GvAnalysis", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)), typeof(IGvAnalysisParameter).GetMethod("get_DispFormatDecimal", System.Reflection.BindingFlags.NonPublic
 | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))))))
            {
                // InitializeControl does not detach handlers, so a selection change it makes on
                // comboBox4 reaches comboBox4_SelectedValueChanged while that handler is attached.
                InitializeControl();
            }

            // Runs for every property name. A frequency box is editable only when its side is
            // enabled and has an attenuation other than None, and the pulldown only when both
            // sides are enabled.
            this.textBox1.Enabled = ((Template)Setting.View).GvAnalysis.HPFEnabled && (((Template)Setting.View).GvAnalysis.HPFAttenuation != Attenuation.None);
            this.textBox2.Enabled = ((Template)Setting.View).GvAnalysis.LPFEnabled && (((Template)Setting.View).GvAnalysis.LPFAttenuation != Attenuation.None);
            this.comboBox1.Enabled = ((Template)Setting.View).GvAnalysis.HPFEnabled;
            this.comboBox2.Enabled = ((Template)Setting.View).GvAnalysis.LPFEnabled;
            this.comboBox4.Enabled = ((Template)Setting.View).GvAnalysis.HPFEnabled && ((Template)Setting.View).GvAnalysis.LPFEnabled;

            // Labels are recolored after every change, including the SBRB comparison.
            ChangeItemCollorAll();
        }

        /// <summary>
        /// コントロールのビューを更新します
        /// </summary>
        public override void ViewControls()
        {
            // Handlers are detached first, so assigning texts and SelectedValue here does not
            // reach the change handlers. The finally block reattaches them on every path,
            // including the early return.
            try
            {
                DelEvent();

                // Reference comparison with the marker set by RestFilterValue; identical string
                // literals are interned, so the two match.
                if (workingObje == (object)"RestFilterValue")
                {
                    return;
                }
                // During HpfLpfPulldownChanged the preset code updates the controls itself.
                if (workingObje != comboBox4)
                {
                    textBox1.Text = HpfString();
                    textBox2.Text = LpfString();
                    // Adds or removes comboBox1's None row before selecting, so a stored None can
                    // be shown.
                    ResolveHPFAttenuation();
                    comboBox1.SelectedValue = (int)((Template)Setting.View).GvAnalysis.HPFAttenuation;
                    comboBox2.SelectedValue = (int)((Template)Setting.View).GvAnalysis.LPFAttenuation;


                    analysisFilterGraph1.HpfFreq = ((Template)Setting.View).GvAnalysis.HPF;
                    analysisFilterGraph1.HpfType = ((Template)Setting.View).GvAnalysis.HPFAttenuation;
                    analysisFilterGraph1.LpfFreq = ((Template)Setting.View).GvAnalysis.LPF;
                    analysisFilterGraph1.LpfType = ((Template)Setting.View).GvAnalysis.LPFAttenuation;

                    // When the stored preset differs from the pulldown, the pulldown is moved. For
                    // any preset but Manual, and only while workingObje is null, the preset values
                    // are also applied again through HpfLpfPulldownChanged, overwriting the
                    // frequencies and attenuations in Setting.View.
                    if ((HPF_LPF_Pulldown)comboBox4.SelectedValue != ((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown)
                    {
                        comboBox4.SelectedValue = (int)((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown;
                        if (((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown != HPF_LPF_Pulldown.Manual)
                        {
                            HpfLpfPulldownChanged(comboBox4);
                        }
                    }
                }
            }
            finally
            {
                SetEvent();
            }
        }

        /// <summary>
        /// Keeps comboBox1's None row present only while the stored HPF attenuation is None, so the
        /// user can pick None only when the setting already holds it.
        /// </summary>
        private void ResolveHPFAttenuation()
        {
            DataTable dt = comboBox1.DataSource as DataTable;

            // Rows removed earlier are Detached and skipped here; the cast reads the Value column
            // back as Attenuation.
            DataRow addRow = dt.AsEnumerable().Where(x => x.RowState != DataRowState.Detached).FirstOrDefault(x => (Attenuation)x["Value"] == Attenuation.None);
            if (((Template)Setting.View).GvAnalysis.HPFAttenuation == Attenuation.None &&
                addRow == null)
            {
                dt.Rows.Add(Attenuation.None, xml.GetXMLString("RESOURCE_BASIC_NONE", true));
                // The same table is assigned as DataSource again after the row change.
                comboBox1.DataSource = dt;
            }
            else if (((Template)Setting.View).GvAnalysis.HPFAttenuation != Attenuation.None &&
                addRow != null)
            {
                dt.Rows.Remove(addRow);
                comboBox1.DataSource = dt;
            }
        }

        /// <summary>
        /// Reapplies the stored preset selection and graph values. It then rewrites each preset's
        /// Display column (index 1) with the current decimal mark, for use after DispFormatDecimal
        /// changes.
        /// </summary>
        public void InitializeControl()
        {
            comboBox4.SelectedValue = (int)((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown;
            analysisFilterGraph1.HpfFreq = ((Template)Setting.View).GvAnalysis.HPF;
            analysisFilterGraph1.HpfType = ((Template)Setting.View).GvAnalysis.HPFAttenuation;
            analysisFilterGraph1.LpfFreq = ((Template)Setting.View).GvAnalysis.LPF;
            analysisFilterGraph1.LpfType = ((Template)Setting.View).GvAnalysis.LPFAttenuation;
            for (int i = 0; i < comboBox4.Items.Count; i++)
            {
                DataRowView item = comboBox4.Items[i] as DataRowView;
                item[1] = ConvertDispFormatDecimal(item[1] as string);
            }
        }

        /// <summary>
        /// Fills captions from the language resource; label5 gets no text.
        /// </summary>
        protected override void SetLang(XMLFileRead xml)
        {
            this.groupBox1.Text = xml.GetXMLString("gbAnalysisFilter", true);
            this.label1.Text = xml.GetXMLString("lbGvlHPFHz", true);
            this.label2.Text = xml.GetXMLString("lblHPFdB", true);
            this.label3.Text = xml.GetXMLString("lblGvLPFHz", true);
            this.label4.Text = xml.GetXMLString("lblLPFdB", true);
            this.label6.Text = xml.GetXMLString("lblGvFilterComment", true);


        }

        public void InitOnEnter()
        {

        }

        /// <summary>
        /// Builds the HPF text: 0 gives an empty string, and under SBRB the number gets a prefix.
        /// So 1 becomes "SBR B 1", the same string as textBox1's ExcludeValue and the one
        /// textBox1_Leave checks for.
        /// </summary>
        private string HpfString()
        {
            string current = (((Template)Setting.View).GvAnalysis.HPF == 0)
                ? string.Empty
                : ((Template)Setting.View).GvAnalysis.HPF.ToString();

            if (!string.IsNullOrWhiteSpace(current) &&
                ((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB)
            {
                current = "SBR B " + current;
            }

            return current;
        }

        /// <summary>
        /// Same for the LPF, where SBRB's 80 becomes "SBR B 80".
        /// </summary>
        private string LpfString()
        {
            string current = (((Template)Setting.View).GvAnalysis.LPF == 0)
                ? string.Empty
                : ((Template)Setting.View).GvAnalysis.LPF.ToString();

            if (!string.IsNullOrWhiteSpace(current) &&
                ((Template)Setting.View).GvAnalysis.HPF_LPF_Pulldown == HPF_LPF_Pulldown.SBRB)
            {
                current = "SBR B " + current;
            }

            return current;
        }
    }
}
