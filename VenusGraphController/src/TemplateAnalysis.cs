/*
 * Shows one template's graph name, a use or not-use choice for its calibration, and an analysis
 * settings pane bound to the template's parameter. The combo box is filled before its selection is
 * set, and its change handler is attached only afterwards, so the initial selection raises
 * nothing. User changes are passed on through ChangeCalibrationInfo with this control's index, and
 * SetCalibrationInfoIndex copies another combo's choice without raising the event again.
 */
using System;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using VenusCore.Gears.Parameters;
using VenusGraphController.UserControllers.Settings;

namespace VenusGraphController.UserControllers
{
    public partial class TemplateAnalysis : UserControl
    {
        /// <summary>
        /// Sent unchanged with ChangeCalibrationInfo so listeners can tell which template's combo
        /// changed.
        /// </summary>
        private int m_Index;
        public Parameter m_Parameter;

        private XMLFileRead m_xml = new XMLFileRead();
        public TemplateAnalysis(int index, Parameter parameter)
        {
            InitializeComponent();
            //多言語対応の設定
            displayLangageSetting();
            m_Parameter = parameter;
            m_Index = index;
            
            // When calibration values are present, the combo starts at index 1, the second item
            // added by displayLangageSetting; otherwise only the message label shows.
            if (!((Template)parameter).CalibrationValue.IsEmpty)
            {
                lblMsg.Visible = false;
                cboCalibrationInfo.Visible = true;
                cboCalibrationInfo.SelectedIndex = 1;
                cboCalibrationInfo.SelectedIndexChanged += new EventHandler(cboCalibrationInfo_SelectedIndexChanged);
            }
            else
            {
                lblMsg.Visible = true;
                cboCalibrationInfo.Visible = false;
            }
            lblGraphName.Text = ((Template)m_Parameter).GraphName;

            HaspInfo haspKey = HaspInfo.Instance();
            this.analyzeSetting1.ChangeMode(haspKey.IsHaspKey);
            this.analyzeSetting1.SetParameter(new SettingManager(m_Parameter));
            ((Template)this.analyzeSetting1.Setting.View).Analysis.IsTemplateMode = true;
        }

        void cboCalibrationInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChangeCalibrationInfo(sender, m_Index);
        }

        public delegate void ChangeCalibrationInfoEventHandler(object sender, Int32 index);

        public event ChangeCalibrationInfoEventHandler ChangeCalibrationInfo;

        public void OnChangeCalibrationInfo(object sender, Int32 index)
        {
            if (this.ChangeCalibrationInfo != null)
            {
                ChangeCalibrationInfo(sender, index);
            }
        }

        public void EnableAnalysisPane(bool enable)
        {
            this.analyzeSetting1.EnableControl = enable;
        }

        public void SetCalibrationInfoIndex(object sender)
        {
            // Removing a newly built delegate works because delegates for the same method and
            // target compare equal.
            this.cboCalibrationInfo.SelectedIndexChanged -= new EventHandler(cboCalibrationInfo_SelectedIndexChanged);
            // sender must be a ComboBox, and the handler is detached around this line so the
            // copied change is not reported back as a user change.
            this.cboCalibrationInfo.SelectedIndex = ((ComboBox)sender).SelectedIndex;
            this.cboCalibrationInfo.SelectedIndexChanged += new EventHandler(cboCalibrationInfo_SelectedIndexChanged);
        }
        public void displayLangageSetting()
        {
            // Item order matters: index 0 is the not-use text and index 1 the use text, and the
            // constructor relies on this.
            bool isJapanease = VenusSettingData.GetInstance().IsJapanease;
            //校正情報ラベル
            this.lblCalibrationInfo.Text = m_xml.GetXMLString("lblCalibration", isJapanease);
            //校正情報のコンボボックス
            this.cboCalibrationInfo.Items.Add(m_xml.GetXMLString("RESOURCE_BASIC_NOT_USE", isJapanease));
            this.cboCalibrationInfo.Items.Add(m_xml.GetXMLString("RESOURCE_BASIC_USE", isJapanease));
            this.lblMsg.Text = m_xml.GetXMLString("RESOURCE_BASIC_NOT_USE", isJapanease);
        }

        public void AnalyzeViewControls()
        {
            this.analyzeSetting1.ViewControls();
        }
    }
}
