/*
 * Shows one template's GV analysis settings: a graph-name header, a calibration-info row, and an
 * embedded GvAnalyzeSetting bound to a new SettingManager over the given parameter. The
 * calibration row is either a use/not-use combo or a fixed message, depending on whether the
 * template has a calibration value. Combo changes are forwarded as ChangeCalibrationInfo together
 * with this template's index. SetCalibrationInfoIndex lets a container mirror another combo's
 * selection without raising that event again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Calibrator;
using VenusGraphController.Controllers;
using VenusGraphController.UserControllers.Settings;

namespace VenusGraphController.UserControllers
{
    public class TemplateGvAnalysis : UserControl
    {
        public delegate void ChangeCalibrationInfoEventHandler(object sender, int index);
        public event ChangeCalibrationInfoEventHandler ChangeCalibrationInfo;
        public void OnChangeCalibrationInfo(object sender, int index)
        {
            if (ChangeCalibrationInfo != null)
            {
                ChangeCalibrationInfo(sender, index);
            }
        }

        /// <summary>
        /// Passed with ChangeCalibrationInfo so the listener knows which template's combo changed.
        /// </summary>
        private int m_Index;
        public Parameter m_Parameter;
        private XMLFileRead m_xml = new XMLFileRead();

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private ColorItemComboBox cboCalibrationInfo;
        private Label lblMsg;
        private GvAnalyzeSetting gvAnalyzeSetting1;
        private Label lblCalibrationInfo;
        private Label lblGraphName;

        public TemplateGvAnalysis(int index, Parameter parameter)
        {

             InitializeComponent();
             // Needs the controls from InitializeComponent. It appends the two combo items, index
             // 0 for not-use and index 1 for use, so it runs once here.
             displayLangageSetting();

            m_Parameter = parameter;      
            m_Index = index;

            // The handler is attached only after SelectedIndex is set to 1, the use item, so the
            // initial selection does not raise ChangeCalibrationInfo.
            if (!(((Template)parameter).CalibrationValue.IsEmpty))
            {
                this.lblMsg.Visible = false;

                this.cboCalibrationInfo.Visible = true;
                this.cboCalibrationInfo.SelectedIndex = 1;

                this.cboCalibrationInfo.SelectedIndexChanged += new EventHandler(cboCalibrationInfo_SelectedIndexChanged);
            }
            else
            {
                // lblMsg sits at the same position and size as the combo and holds the not-use
                // text, so it takes the combo's place.
                this.lblMsg.Visible = true;

                this.cboCalibrationInfo.Visible = false;
            }


            // A GraphName of "A" gives the header "A GV".
            this.lblGraphName.Text = ((Template)m_Parameter).GraphName + " GV";

            HaspInfo HA = HaspInfo.Instance();
            // ChangeMode is applied before SetParameter runs the setting's hooks. The view's
            // GvAnalysis is flagged as template mode only after binding.
            gvAnalyzeSetting1.ChangeMode(HA.IsHaspKey);
            gvAnalyzeSetting1.SetParameter(new SettingManager(m_Parameter));
            ((Template)gvAnalyzeSetting1.Setting.View).GvAnalysis.IsTemplateMode = true;
     }
        private void cboCalibrationInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChangeCalibrationInfo(sender, m_Index);
        }

        public void SetCalibrationInfoIndex(object sender)
        {
            // Detaching first keeps the copied selection from raising ChangeCalibrationInfo back
            // to the listener.
            this.cboCalibrationInfo.SelectedIndexChanged -= new EventHandler(cboCalibrationInfo_SelectedIndexChanged);

            // The sender must be a ComboBox; its index is copied as is, so both combos need their
            // items in the same order.
            this.cboCalibrationInfo.SelectedIndex = ((ComboBox)sender).SelectedIndex;

            this.cboCalibrationInfo.SelectedIndexChanged += new EventHandler(cboCalibrationInfo_SelectedIndexChanged);
        }

        /// <summary>
        /// 多言語設定を行う
        /// </summary>
        public void displayLangageSetting()
        {
            bool isJapanease = VenusSettingData.GetInstance().IsJapanease;
            this.lblCalibrationInfo.Text = m_xml.GetXMLString("lblCalibration", isJapanease);
            this.cboCalibrationInfo.Items.Add(m_xml.GetXMLString("RESOURCE_BASIC_NOT_USE", isJapanease));
            this.cboCalibrationInfo.Items.Add(m_xml.GetXMLString("RESOURCE_BASIC_USE", isJapanease));
            // Uses the same key as combo item 0, so the message matches the not-use entry.
            this.lblMsg.Text= m_xml.GetXMLString("RESOURCE_BASIC_NOT_USE", isJapanease);
        }

        /// <summary>
        /// タブの種類に応じて共通画面の表示・非表示を切り替える
        /// </summary>
        public void GvAnalyzeViewControls()
        {
            gvAnalyzeSetting1.ViewControls();
        }
        /// <summary>
        /// 解析ペインの有効（＝入力可能）・無効（＝入力不可）を切り替える
        /// </summary>
        /// <param name="enable">trueの場合有効、falseの場合無効</param>
        public void EnableAnalysisPane(bool enable)
        {
            gvAnalyzeSetting1.EnableControl = enable;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout has three rows: a 20-pixel header, a 32-pixel calibration row, and the
        /// remaining height for the settings panel. The combo and lblMsg overlap at (89,3), and the
        /// constructor keeps only one of them visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCalibrationInfo = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblGraphName = new System.Windows.Forms.Label();
            this.cboCalibrationInfo = new VenusGraphController.Controllers.ColorItemComboBox();
            this.gvAnalyzeSetting1 = new VenusGraphController.UserControllers.Settings.GvAnalyzeSetting();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gvAnalyzeSetting1, 0, 2);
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
            // gvAnalyzeSetting1
            // 
            this.gvAnalyzeSetting1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvAnalyzeSetting1.Location = new System.Drawing.Point(0, 52);
            this.gvAnalyzeSetting1.Margin = new System.Windows.Forms.Padding(0);
            this.gvAnalyzeSetting1.Name = "analyzeSetting1";
            this.gvAnalyzeSetting1.Size = new System.Drawing.Size(220, 310);
            this.gvAnalyzeSetting1.TabIndex = 1;
            // 
            // TemplateGvAnalysis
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
    }
}
