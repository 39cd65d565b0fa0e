/*
 * Builds one template graph's settings column: the graph name, a use or do-not-use calibration
 * choice, and a time-axis settings panel filling the rest. When the template has no calibration
 * value, a red message takes the place of the choice. Captions are read in the language chosen in
 * the shared settings. A user change of the choice raises ChangeCalibrationInfo with this panel's
 * index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using VenusCore.Gears.Parameters;
using VenusGraphController.Controllers;
using VenusGraphController.UserControllers.Settings;

namespace VenusGraphController.UserControllers
{
    /// <summary>
    /// テンプレートのグラフ軸設定パネル。グラフ名、校正情報の使用/不使用、時間グラフの軸設定を表示する。
    /// </summary>
    public class TemplateAxis : UserControl
    {
        private readonly int m_Index;
        private readonly Parameter m_Parameter;
        private readonly XMLFileRead m_xml = new XMLFileRead();
        private readonly Label lblGraphName = new Label { Dock = DockStyle.Top };
        private readonly Label lblCalibrationInfo = new Label { Dock = DockStyle.Top };
        private readonly ColorItemComboBox cboCalibrationInfo = new ColorItemComboBox { Dock = DockStyle.Top, DrawMode = DrawMode.OwnerDrawFixed, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label lblMsg = new Label { Dock = DockStyle.Top, ForeColor = Color.Red };
        private readonly AxisTimeSetting axisSetting1 = new AxisTimeSetting { Dock = DockStyle.Fill };

        public delegate void ChangeCalibrationInfoEventHandler(object sender, int index);

        public event ChangeCalibrationInfoEventHandler ChangeCalibrationInfo;

        public TemplateAxis(int index, Parameter parameter)
        {
            m_Index = index;
            m_Parameter = parameter;
            // Docking starts from the last control added, so the graph name sits at the top,
            // followed by the calibration caption, the combo and the message. The Fill axis panel,
            // added first, takes the rest.
            Controls.AddRange(new Control[] { axisSetting1, lblMsg, cboCalibrationInfo, lblCalibrationInfo, lblGraphName });

            bool isJapanease = VenusSettingData.GetInstance().IsJapanease;
            lblCalibrationInfo.Text = m_xml.GetXMLString("lblCalibration", isJapanease);
            // 0 は使用しない、1 は使用する
            cboCalibrationInfo.Items.Add(m_xml.GetXMLString("RESOURCE_BASIC_NOT_USE", isJapanease));
            cboCalibrationInfo.Items.Add(m_xml.GetXMLString("RESOURCE_BASIC_USE", isJapanease));
            // The message reuses the "not use" caption.
            lblMsg.Text = m_xml.GetXMLString("RESOURCE_BASIC_NOT_USE", isJapanease);

            // 校正値があるときだけ選べる
            bool hasCalibration = !((Template)parameter).CalibrationValue.IsEmpty;
            lblMsg.Visible = !hasCalibration;
            cboCalibrationInfo.Visible = hasCalibration;
            if (hasCalibration)
            {
                // "Use" is selected before the handler is attached, so the first selection raises
                // nothing. Without a calibration value the handler is never attached, and the
                // hidden combo never notifies.
                cboCalibrationInfo.SelectedIndex = 1;
                cboCalibrationInfo.SelectedIndexChanged += cboCalibrationInfo_SelectedIndexChanged;
            }
            lblGraphName.Text = ((Template)parameter).GraphName;
            // The axis panel gets its own SettingManager around the same parameter.
            axisSetting1.SetParameter(new SettingManager(parameter));
        }

        private void cboCalibrationInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo is passed as the sender so listeners can read its SelectedIndex and hand
            // it to other panels' SetCalibrationInfoIndex.
            if (ChangeCalibrationInfo != null)
                ChangeCalibrationInfo(sender, m_Index);
        }

        public void EnableAxisPane(bool enable)
        {
            axisSetting1.EnableControl = enable;
        }

        public void AxisViewControls()
        {
            axisSetting1.ViewControls();
        }

        public void AxisSetCalibrationValue()
        {
            axisSetting1.SetCalibrationValue(m_Parameter);
        }

        /// <summary>
        /// 他の画面の校正情報の選択を反映する(ここからは通知しない)
        /// </summary>
        public void SetCalibrationInfoIndex(object sender)
        {
            cboCalibrationInfo.SelectedIndexChanged -= cboCalibrationInfo_SelectedIndexChanged;
            // sender must be a ComboBox whose index fits this combo's two items; otherwise the
            // cast or the assignment throws.
            cboCalibrationInfo.SelectedIndex = ((ComboBox)sender).SelectedIndex;
            cboCalibrationInfo.SelectedIndexChanged += cboCalibrationInfo_SelectedIndexChanged;
        }
    }
}
