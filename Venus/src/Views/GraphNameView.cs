/*
 * Builds a dialog for entering a graph name from a model and a caller's validate function. The
 * constructor copies the model's message and initial name into the controls. OK runs validate on
 * the typed text. Only when validate's first item is true is the text written back to
 * model.InputName and the dialog closed with OK. Otherwise its second item is shown and the dialog
 * stays open. Cancel closes it without touching the model.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VenusCommon;

namespace Venus.Views
{
    /// <summary>
    /// グラフ名入力ダイアログのモデル
    /// </summary>
    public class GraphNameViewModel : IGraphNameViewModel
    {
        public string Message { get; set; }
        public string InputName { get; set; }
    }

    /// <summary>
    /// グラフ名入力ダイアログ。OK 時に validate で名前を確かめ、不可ならそのメッセージを出して入力に戻る
    /// </summary>
    public class GraphNameView : Form
    {
        private readonly IGraphNameViewModel model;
        /// <summary>
        /// Item1 tells whether the name is accepted; Item2 is the message shown when it is not.
        /// </summary>
        private readonly Func<string, Tuple<bool, string>> validate;
        private readonly TextBox txtName = new TextBox { Dock = DockStyle.Top };

        public GraphNameView(IGraphNameViewModel model, Func<string, Tuple<bool, string>> validate)
        {
            this.model = model;
            this.validate = validate;
            var lblMessage = new Label { Dock = DockStyle.Top, Height = 40, Text = model.Message };
            var btnOk = new Button { Dock = DockStyle.Bottom, Text = "OK" };
            var btnCancel = new Button { Dock = DockStyle.Bottom, Text = "Cancel", DialogResult = DialogResult.Cancel };
            this.txtName.Text = model.InputName;
            btnOk.Click += this.btnOk_Click;
            this.Controls.AddRange(new Control[] { this.txtName, lblMessage, btnOk, btnCancel });
            // Enter triggers the same validation as clicking OK, and Escape cancels.
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 130);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            var result = this.validate(this.txtName.Text);
            if (!result.Item1)
            {
                MsgBox.Show(result.Item2, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                // Returning without setting DialogResult keeps the dialog open so the name can be
                // corrected.
                return;
            }
            this.model.InputName = this.txtName.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
