/*
 * Confirmation dialog for deleting graphs. SettingDisplay fills it from the shared project: it
 * shows the first file path of the chosen channel and lists the graph names of every loaded
 * channel whose parameter has the same HashName. On load, the captions are replaced with strings
 * from XMLFileRead, chosen by the language setting. The two buttons close the dialog with
 * DialogResult Yes or Cancel for the caller to test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.Parameters;
using VenusCommon;
using VenusCommon.Controllers;

namespace Venus.Views
{
    public partial class GraphDeleteDialog : Form
    {
        /// <summary>
        /// Supplies the localized captions. It is looked up by control name and language flag.
        /// </summary>
        private XMLFileRead m_xml = new XMLFileRead();
        private int m_index = 0;

        public GraphDeleteDialog()
        {
            this.InitializeComponent();
        }

        #region イベント処理
        /// <summary>
        /// 画面ロード時
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void GraphDeleteDialog_Load(object sender, EventArgs e)
        {
            try
            {
                //親画面とアイコン合わせる
                if (this.Owner != null)
                    this.Icon = this.Owner.Icon;

                this.SettingLangage();                //言語設定---------------------------
            }
            catch (Exception exp)
            {
                // Failures are only printed, so the dialog still opens with its designer captions.
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// OKボタン押下時
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void btnDelExcute_Click(object sender, EventArgs e)
        {
            try
            {
                // Yes, not OK, is the result that confirms deletion. The Enter key also ends here,
                // because this button is the form's AcceptButton.
                this.DialogResult = DialogResult.Yes;

                this.Close();
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// キャンセルボタン押下時
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        private void btnDelCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // This button is also the form's CancelButton, so the Esc key ends here as well.
                this.DialogResult = DialogResult.Cancel;

                this.Close();
            }
            catch (Exception exp)
            {
                this.TraceLog(exp);
                Console.WriteLine(exp.Message);
            }
        }
        #endregion

        #region 言語設定
        /// <summary>
        /// 言語変更
        /// </summary>
        private void SettingLangage()
        {
            bool isJp = VenusSettingData.GetInstance().IsJapanease;         //言語取得（True:日本語）

            // The keys are the controls' Name values, so renaming a control in the designer
            // changes which string it gets. The title uses a fixed key instead.
            this.lblDeleteInfo.Text = this.m_xml.GetXMLString(this.lblDeleteInfo.Name, isJp);
            this.lblDelTargetFile.Text = this.m_xml.GetXMLString(this.lblDelTargetFile.Name, isJp);
            this.lblDelTargetGraph.Text = this.m_xml.GetXMLString(this.lblDelTargetGraph.Name, isJp);
            this.btnDelExcute.Text = this.m_xml.GetXMLString(this.btnDelExcute.Name, isJp);
            this.btnDelCancel.Text = this.m_xml.GetXMLString(this.btnDelCancel.Name, isJp);
            this.Text = this.m_xml.GetXMLString("WindowTitleGraphDelete", isJp);
        }
        #endregion

        #region パブリック処理
        /// <summary>
        /// 画面出力設定
        /// </summary>
        /// <param name="graphKey">グラフキー</param>
        /// <param name="index">データインデックス</param>
        public void SettingDisplay(string[] graphKey,int index)
        {
            // index must address a channel in ChContexts whose Parameter has at least one file;
            // otherwise the lookups below throw.
            this.m_index = index;

            // A null key array only clears the fields.
            if (graphKey == null)
            {
                this.txtDelTargetFile.Text = "";
                this.lstGraphName.Items.Clear();
                return;
            }

            // Cleared first so that repeated calls don't add to an earlier list.
            this.txtDelTargetFile.Text = "";
            this.lstGraphName.Items.Clear();

            //削除対象ファイル
            this.txtDelTargetFile.Text = Core.Instance.Project.ChContexts[index].Parameter.Files[0].FileInfo.FullName;

            //削除グラフ取得
            string id = Core.Instance.Project.ChContexts[index].Parameter.HashName;

            // The chosen channel is listed too when it is loaded. Each matching Parameter is cast
            // to Template, so one that isn't a Template throws, and equal graph names appear once
            // for each channel that has them.
            for (int i = 0; i < Core.Instance.Project.ChContexts.Length; i++)
            {
                if (Core.Instance.Project.ChContexts[i].IsLoaded && Core.Instance.Project.ChContexts[i].Parameter.HashName == id)
                    this.lstGraphName.Items.Add(((Template)Core.Instance.Project.ChContexts[i].Parameter).GraphName);
            }
        }
        #endregion
    }
}
