/*
 * Runs a list of Progress jobs in parallel behind a progress dialog and reports whether they
 * completed or were cancelled. On Load, Loop starts on a background thread: it runs every job's
 * Method through Parallel.ForEach and, on its own thread, polls every 100 ms to show the job with
 * the longest remaining time. The isCancel flag is shared between the cancel dialog, failing jobs
 * and the poll loop, which passes the cancel on to every job. When the work ends, callback gets
 * isCancel on the UI thread, and then End closes the form. Jobs should be added with AddProgress
 * before the form loads, since Loop starts iterating the list then.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using VenusCore.Gears;

namespace Venus.Views
{
    public partial class ProgressFrm : Form
    {
        /// <summary>
        /// Set by a confirmed CancelProc or by a failing job, and read by the poll loop on each
        /// tick.
        /// </summary>
        public bool isCancel = false; //true : Cancel , false : Complete
        public bool isAllowCancel = true;
        /// <summary>
        /// ErrString is filled only for type 2 (non-IO exceptions).
        /// </summary>
        public int isErrType = 0; //0 : Normal, 1 : IO Exception, 2 : General
        public string ErrString = "";

        List<Venus.Views.Progress> progress;
        bool isEnd = false;
        VenusCore.FileReader.XMLFileRead m_xml = new VenusCore.FileReader.XMLFileRead();

        /// <summary>
        /// Picks the title and cancel-message keys. Values outside 0–2 keep the designer title and
        /// give an empty confirmation message.
        /// </summary>
        int m_Type = 0; // 0:ファイル読込,1:分析,2:プロジェクト読込
        readonly Action<bool> callback;
        public ProgressFrm(Boolean AllowCancel , int type , Action<bool> callback)
        {
            InitializeComponent();

            this.callback = callback;

            progress = new List<Venus.Views.Progress>();

            btnCancel.Visible = AllowCancel;
            isAllowCancel = AllowCancel;
            switch (type)
            {
                case 0:
                    this.Text = m_xml.GetXMLString("titleFileReading", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease);
                    break;
                case 1:
                    this.Text = m_xml.GetXMLString("titleAnalysis", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease);
                    break;
                case 2:
                    this.Text = m_xml.GetXMLString("titleProjectOpen", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease);
                    break;

            }
            m_Type = type;
            // Hooked here so that every close, including the title-bar button, passes through the
            // cancel check.
            FormClosing += ProgressFrm_FormClosing;
        }

        void ProgressFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing before End has run counts as a cancel request. The close is held back; if
            // the user confirms, which sets isCancel, the worker closes the form through End.
            if (!isEnd)
            {
                CancelProc();
                e.Cancel = true;
            }
        }

        public void AddProgress(Venus.Views.Progress p) {
            progress.Add(p);
        }

        private void ProgressFrm_Load(object sender, EventArgs e)
        {
            btnCancel.Text = m_xml.GetXMLString("btnCancel", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease);
            // Loop runs off the UI thread so the dialog stays responsive. Every control update it
            // makes goes through Invoke.
            Task.Factory.StartNew(Loop);
        }

        void Loop() {
            var t = Task.Factory.StartNew(() => {
                // Jobs run concurrently, so lblMsg shows whichever job set its label last.
                Parallel.ForEach(progress, prg => {
                    try {
                        SetLabel(prg.Label);
                        prg.Method();
                    } catch (System.IO.IOException ex) {
                        this.TraceLog(ex);
                        // Each flag write is marshalled to the UI thread. The poll loop then sees
                        // isCancel and cancels the remaining jobs.
                        this.Invoke(new Action(() => { isErrType = 1; }));
                        this.Invoke(new Action(() => { isCancel = true; }));
                        prg.Cancel();
                    } catch (Exception ex) {
                        this.TraceLog(ex);
                        this.Invoke(new Action(() => { isErrType = 2; }));
                        this.Invoke(new Action(() => { ErrString = ex.ToString(); }));
                        this.Invoke(new Action(() => { isCancel = true; }));
                        prg.Cancel();
                    }
                });
            });

            // Wait(0) returns at once, so the Sleep sets the 100 ms poll interval. A cancel breaks
            // out without waiting for running jobs to return.
            while (!t.Wait(0)) {
                System.Threading.Thread.Sleep(100);
                if (isCancel) {
                    progress.ForEach(p => {
                        p.Cancel();
                    });
                    break;
                }
                var tss = progress.Select(p =>
                    new { per = p.GetProgress(), time = p.GetTimeLeft() }
                ).ToArray();
                // The slowest job drives the display. For example, jobs at 0.4 with 30 s left and
                // 0.9 with 5 s left give a bar value of 40 and "30秒".
                var v = tss.OrderByDescending(l => l.time).First();
                SetValue((int)(v.per * 100), v.time);
            }
            GC.Collect();
            // Runs before End, so isEnd is still false while the callback executes.
            this.Invoke(this.callback, new object[] { isCancel });
            GC.Collect();
            End();
            return;
        }

        /**
         ラベル変更
         */
        void SetLabel(String v)
        {

            this.Invoke(new Action(() =>
            {
                lblMsg.Text = v;
            }));

        }

        /**
         進行状況更新
         */
        void SetValue(int v , TimeSpan ts)
        {
            // Caps overshoot: a fraction of 1.02 becomes 102, which is stored and shown as 100.
            if (v > progressBar1.Maximum)
                v = progressBar1.Maximum;
            this.Invoke(new Action(() =>
            {
                this.progressBar1.Value = v;
            }));
            this.Invoke(new Action(() =>
            {
                this.lblPercentDisp.Text = String.Format("{0}%" , progressBar1.Value) ;
            }));
            #region
            // 90 s shows "00時間01分"; 45 s shows "45秒".
            if (ts.TotalSeconds >= 60)
            {
                this.Invoke(new Action(() =>
                {
                        this.lblRemainingTime.Text = ts.ToString("hh'時間'mm'分'");
                }));
            }
            else
            {
                this.Invoke(new Action(() =>
                {
                     this.lblRemainingTime.Text = ts.ToString("ss'秒'");
                }));
                
            }
            #endregion
        }

        /**
         終了
         **/
        void End()
        {
            // isEnd must be true before Close, or FormClosing would cancel this close and ask the
            // user again.
            this.Invoke(new Action(() =>
            {
                isEnd = true;
            }));
            this.Invoke(new Action(() =>
            {
                this.Close();
            }));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelProc();
        }

        void CancelProc()
        {
            string strMsg = "";

            switch (m_Type)
            {
                case 0:
                    strMsg = m_xml.GetXMLString("MESSAGE_TEXT_FILELOAD_CANCEL", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease);
                    break;

                case 1:
                    strMsg = m_xml.GetXMLString("MESSAGE_TEXT_ANALYZE_CANCEL", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease);
                    break;

                case 2:
                    strMsg = m_xml.GetXMLString("MESSAGE_TEXT_PROJECTLOAD_CANCEL", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease);
                    break;

            }

            // OK only raises the flag and leaves the form open. Loop notices it within about 100
            // ms, cancels the jobs and closes the form itself.
            if (VenusCommon.MsgBox.Show(strMsg, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, "") == System.Windows.Forms.DialogResult.OK)
            {
                isCancel = true;

            }
        }
    }

}
