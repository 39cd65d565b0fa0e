/*
 * Builds a preview tile: a header with a calibration caption and a use/not-use selector, and below
 * it a disabled TileMainGraph of the line-and-bar type whose frame is drawn from the given
 * parameter. The selector is shown only when the parameter has a calibration value; changes to it
 * raise ChangeCalibrationInfo with the constructor's index, while SelectComboItem changes it
 * silently.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabControl;


using VenusCommon;

using VenusCore.FileReader;
using VenusCore.Gears.Parameters;


using VenusGraphController.Controllers;
using static VenusCommon.Controllers.VenusInfo;

namespace VenusGraphController.UserControllers
{
    public partial class TemplateGraph : UserControl
    {
        /// <summary>
        /// 校正情報利用有り無し変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="index"></param>
        public delegate void ChangeCalibrationInfoEventHandler(Object sender, int index);
        /// <summary>
        /// Carries the constructor's index rather than the selected item, so a listener holding
        /// several tiles can tell which one changed and read the selection from the sender.
        /// </summary>
        public event ChangeCalibrationInfoEventHandler ChangeCalibrationInfo;
        public void OnChangeCalibrationInfo(Object sender, int index)
        {
            if (ChangeCalibrationInfo != null)
            {
                ChangeCalibrationInfo(sender, index);
            }
        }

        VenusCore.FileReader.XMLFileRead m_xml = new VenusCore.FileReader.XMLFileRead();

        /// <summary>
        /// テンプレートグラフ
        /// </summary>
        /// <param name="index">インデックス</param>
        /// <param name="parameter">テンプレートパラメータ</param>
        public TemplateGraph(int index,VenusCore.Gears.Parameters.Parameter parameter)
        {
            this.InitializeComponent();

            this.Dock = DockStyle.Fill;

            // Must run before SelectedIndex is set below, because it adds the combo's two items,
            // index 0 for not using calibration and index 1 for using it; setting index 1 on an
            // empty list would fail.
            displayLangageSetting();

            m_Index = index;
            if (parameter != null)
            {
                if (!((Template)parameter).CalibrationValue.IsEmpty)
                {
                    this.lbl.Visible = false;
                    this.cmb.Visible = true;
                    // The first selection is made before the handler is attached, so it does not
                    // raise ChangeCalibrationInfo.
                    this.cmb.SelectedIndex = 1;

                    this.cmb.SelectedIndexChanged += new EventHandler(cmb_SelectedIndexChanged);
                }
                else
                {
                    this.lbl.Visible = true;
                    this.cmb.Visible = false;
                }
            }
            else
            {
                // Without a parameter the whole header is hidden and no graph frame is made,
                // leaving an empty disabled graph.
                this.panelcmb.Visible = false;
            }

            TileMainGraph main = new TileMainGraph();
            main.Dock = DockStyle.Fill;
            main.Enabled = false;
            main.SettingGraphTypeControl(GraphTypeKey.LineAndBar, false);

            // The cast relies on SettingGraphTypeControl having created a baseline bar graph for
            // LineAndBar.
            TileBaseLineBarGraph barGraph = (TileBaseLineBarGraph)main.GraphControl;

            if (parameter != null)
            {
                barGraph.MakeGraphFrame(parameter);     //グラフ枠作成
            }

            barGraph.IsVisibleDockManager = false;

            this.tableLayoutPanel1.Controls.Add(main, 0, 1);
        }

        /// <summary>
        /// 画面言語対応
        /// </summary>
        private void displayLangageSetting()
        {

            txt.Text = m_xml.GetXMLString("lblCalibration", true);          //校正情報"
            cmb.Items.Add(m_xml.GetXMLString("RESOURCE_BASIC_NOT_USE", true));   // "使用しない";
            cmb.Items.Add(m_xml.GetXMLString("RESOURCE_BASIC_USE", true));      // "使用する";
            lbl.Text = m_xml.GetXMLString("RESOURCE_BASIC_NOT_USE", true);   // "使用しない";
                        
        }

        int m_Index;

        void cmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChangeCalibrationInfo(sender, m_Index);
        }

        public void SelectComboItem(int index)
        {
            // Detaching and reattaching keeps this selection from raising ChangeCalibrationInfo;
            // removal works with a new delegate because delegates for the same method and target
            // compare equal. After the call the handler is attached even if the constructor never
            // attached it.
            this.cmb.SelectedIndexChanged -= new EventHandler(cmb_SelectedIndexChanged);
            this.cmb.SelectedIndex = index;
            this.cmb.SelectedIndexChanged += new EventHandler(cmb_SelectedIndexChanged);
        }

    }
}
