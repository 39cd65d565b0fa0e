/*
 * Builds the version dialog in code: the window title and product name come from the language XML,
 * and the version comes from Application.ProductVersion. The OK button returns DialogResult.OK and
 * is the accept button, so Enter also closes the dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using VenusCore.FileReader;

namespace Venus.Views
{
    /// <summary>
    /// バージョン情報ダイアログ
    /// </summary>
    public class Version : Form
    {
        public Version()
        {
            var xml = new XMLFileRead();
            this.Text = xml.GetXMLString("menuHelpVersion", true);
            var lblVersion = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = string.Format("{0}  {1}", xml.GetXMLString("WindowTitleMain", true), Application.ProductVersion),
            };
            var btnOK = new Button { Dock = DockStyle.Bottom, Text = "OK", DialogResult = DialogResult.OK };
            // The Fill label is added before the Bottom button, so the label takes only the space
            // the button leaves.
            this.Controls.AddRange(new Control[] { lblVersion, btnOK });
            this.AcceptButton = btnOK;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(320, 120);
        }
    }
}
