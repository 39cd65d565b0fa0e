/*
 * A modal dialog that asks for a template name, checks it, and hands it back to the caller through
 * SaveTemplateName with DialogResult.OK. The save click rejects the name in this order: blank,
 * characters illegal in file names, a settings-file path over 255 characters, and a
 * case-insensitive clash with an existing template. On load, the icon is copied from the owner,
 * and the designer placeholder texts are replaced with localized strings looked up by control
 * name.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.Parameters;

namespace Venus.Views
{
    /// <summary>
    /// テンプレート保存名称画面
    /// </summary>
    public partial class SaveTemplate : Form
    {
        /// <summary>
        /// XML文字列読込クラス
        /// </summary>
        private XMLFileRead m_xml = new XMLFileRead();

        /// <summary>
        /// 保存した名称
        /// </summary>
        public string SaveTemplateName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SaveTemplate()
        {
            this.InitializeComponent();
            this.txtTemplateName.Focus();
        }

        /// <summary>
        /// テンプレート保存ボタン押下処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">イベント</param>
        private void btnSaveTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                // A blank or whitespace-only name returns with no message, so the dialog stays
                // open.
                var templateName = this.txtTemplateName.Text;
                if (String.IsNullOrWhiteSpace(templateName))
                {
                    return;
                }

                var invalidFileName = Path.GetInvalidFileNameChars();
                // The set of illegal characters comes from the OS. The literal list passed to the
                // message below is only display text for the user.
                if (invalidFileName.Any(c => this.txtTemplateName.Text.Contains(c)))
                {
                    // 無効なファイル名を含んでいる場合はメッセージを表示して終了
                    var message = string.Format(
                        this.m_xml.GetXMLString("MESSAGE_TEXT_PROJECTNAME_ERROR", true),
                        m_xml.GetXMLString(this.grpSaveTemplate.Name, true), @"\ / : * ? "" < > |");
                    // These lookups pass true as the language flag, while msgSaveTemplate below
                    // follows the user's setting.
                    MessageBox.Show(this, message, this.m_xml.GetXMLString("MESSAGE_TITLE_COMMON", true), 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The name becomes a folder under WorkDirectory. For example, a 200-character work
                // directory plus a 40-character name gives 200+1+40+1+22 = 264 characters, which
                // is rejected.
                var templatePath = Path.Combine(
                    ApplicationConfig.Instance.WorkDirectory, txtTemplateName.Text,
                    "ApplicationSetting.xml");
                if (templatePath.Length > 255)
                {
                    // パスが255文字を超える場合はエラーとして処理を終了
                    MessageBox.Show(
                        this, this.m_xml.GetXMLString("MESSAGE_TEXT_PATH_TOO_LONG_ERROR", true),
                        this.m_xml.GetXMLString("MESSAGE_TITLE_COMMON", true),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // テンプレート名とテンプレートフォルダ名が同じものが存在している場合
                var isOverlap = Core.Instance.Project.GetTemplateNames()
                    .Any(x => x.Equals(templateName, StringComparison.OrdinalIgnoreCase));
                // The comparison ignores case, so "Graph" clashes with an existing "graph".
                if (isOverlap)
                {
                    var message = m_xml.GetXMLString("msgSaveTemplate", VenusSettingData.GetInstance().IsJapanease);
                    MessageBox.Show(
                        message, m_xml.GetXMLString("MESSAGE_TITLE_COMMON", true),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // テンプレートの名前を保存
                this.SaveTemplateName = this.txtTemplateName.Text;
                // Setting DialogResult closes a modal dialog. SaveTemplateName is assigned first,
                // so the caller can read it after ShowDialog returns OK.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // A failure is logged, and the dialog stays open with no result set.
                this.TraceLog(ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// キャンセルボタン押下処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The designer already gives this button DialogResult.Cancel and makes it the
                // form's CancelButton, so Esc ends the dialog the same way.
                this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 画面レイアウトロード処理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SaveTemplate_Load(object sender, EventArgs e)
        {
            try
            {
                // 装飾を親画面と同じにする
                if (this.Owner != null)
                {
                    // Without an owner, the form keeps its default icon.
                    this.Icon = this.Owner.Icon;
                }
                // 表示言語を設定ファイルから抜いてくる
                this.SettingLangage();
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 表示言語設定
        /// </summary>
        private void SettingLangage()
        {
            // 表示言語設定
            bool isJapanease = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;

            // Each control's Name is the lookup key, so renaming a control in the designer changes
            // which string it shows.
            this.lblTitle.Text = m_xml.GetXMLString(this.lblTitle.Name, isJapanease);
            this.grpSaveTemplate.Text = m_xml.GetXMLString(this.grpSaveTemplate.Name, isJapanease);
            this.btnSaveTemplate.Text = m_xml.GetXMLString(this.btnSaveTemplate.Name, isJapanease);
            this.btnCancel.Text = m_xml.GetXMLString(this.btnCancel.Name, isJapanease);
            string title = m_xml.GetXMLString("WindowTitleSaveTemplate", isJapanease);

            this.Text = title;
        }
    }
}
