/*
 * Shows a modal progress window for a ProgressCluster. The cluster's StartProgress event is turned
 * into a ShowProgress call on the owner's thread. ShowProgress opens the dialog only if it is not
 * already open and the cluster is running. While the dialog is open, a 100 ms timer polls the
 * cluster for progress, label, cancel visibility and remaining time. The timer closes the dialog
 * once the cluster stops running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VenusCore.Gears.Contexts;

namespace Venus.Views
{
    /// <summary>
    /// ProgressCluster の処理中に進捗を表示するダイアログ
    /// (StartProgress で表示し、処理が無くなれば閉じる)
    /// </summary>
    public class ProgressDialog : Form
    {
        private readonly ProgressCluster cluster;
        private readonly Form owner;
        private readonly Label lblMsg = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly ProgressBar progressBar1 = new ProgressBar { Dock = DockStyle.Top, Maximum = 100 };
        private readonly Label lblRemainingTime = new Label { Dock = DockStyle.Top, Height = 24 };
        private readonly Button btnCancel = new Button { Dock = DockStyle.Bottom };
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly VenusCore.FileReader.XMLFileRead xml = new VenusCore.FileReader.XMLFileRead();
        private string label;

        public ProgressDialog(ProgressCluster cluster, Form owner)
        {
            this.cluster = cluster;
            this.owner = owner;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no control box the user cannot close the window; only UpdateProgress closes it.
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(400, 110);
            this.btnCancel.Text = new VenusCore.FileReader.XMLFileRead().GetXMLString("btnCancel", true);
            this.Controls.AddRange(new Control[] { this.lblRemainingTime, this.progressBar1, this.lblMsg, this.btnCancel });
            this.btnCancel.Click += (s, e) => this.cluster.Cancel();
            this.timer.Tick += (s, e) => this.UpdateProgress();
            // BeginInvoke queues ShowProgress on the owner's thread and returns at once, so
            // whoever raises StartProgress is not held while the modal dialog is open.
            this.cluster.StartProgress += (s, e) => this.owner.BeginInvoke(new MethodInvoker(this.ShowProgress));
        }

        private void ShowProgress()
        {
            // This prevents a second ShowDialog while the dialog is already open, and ignores a
            // start event that arrives after the work has ended.
            if (this.Visible || !this.cluster.IsRunning())
            {
                return;
            }
            this.timer.Start();
            // ShowDialog blocks until UpdateProgress sets DialogResult; the timer is started first
            // so its ticks run in the dialog's message loop.
            this.ShowDialog(this.owner);
        }

        private void UpdateProgress()
        {
            if (!this.cluster.IsRunning())
            {
                this.timer.Stop();
                this.DialogResult = DialogResult.OK;
                return;
            }
            double rate = this.cluster.GetProgress();
            // NaN shows as 0; a rate of 0.456 gives 45, and anything at or above 1 is held at 100,
            // the bar's Maximum.
            this.progressBar1.Value = double.IsNaN(rate) ? 0 : Math.Min(100, (int)(rate * 100));
            // The jobs' labels are keys of the language files; a label given as text is shown as it is.
            if (this.label != this.cluster.GetLabel())
            {
                this.label = this.cluster.GetLabel();
                this.lblMsg.Text = this.xml.GetXMLString(this.label) ?? this.label;
            }
            this.btnCancel.Visible = this.cluster.GetCancelVisible();
            TimeSpan ts = this.cluster.GetRemainTime();
            // Under a minute only seconds are shown, for example 42s; from 60 s on the format is
            // hours:minutes:seconds.
            this.lblRemainingTime.Text = string.Format("{0}%  {1}", this.progressBar1.Value, ts.ToString(ts.TotalSeconds >= 60 ? "hh':'mm':'ss" : "ss's'"));
        }
    }
}
