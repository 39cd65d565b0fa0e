/*
 * Shows one label describing what is being set: the file names one per line, or the batch caption
 * in AllMode, followed by a line with the channel, the sampling rate and the base time. The batch
 * caption comes from SetLang and stays empty until a language is applied.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VenusCore.FileReader;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// 設定対象のファイル情報(ファイル名、チャンネル、サンプリング周波数、開始時刻)の表示。
    /// 一括設定(AllMode)では対象が複数なのでファイル名の代わりに一括設定の表示にする。
    /// </summary>
    public class FileInfoView : SettingBase
    {
        private readonly Label lblInfo = new Label { Dock = DockStyle.Fill, AutoEllipsis = true };
        private string allText = "";

        public FileInfoView()
        {
            Controls.Add(lblInfo);
        }

        public bool AllMode { get; set; }

        public override void ViewControls()
        {
            var p = Setting.View;
            // In AllMode the file list is not read, so there is no need for Files to name a single
            // target.
            var files = AllMode ? allText : string.Join(Environment.NewLine, p.Files.Select(f => f.FileInfo.Name));
            lblInfo.Text = string.Format("{0}{1}CH{2}  {3} Hz  {4}", files, Environment.NewLine, p.Ch, p.SamplingRate, p.BaseTime);
        }

        protected override void SetLang(XMLFileRead xml)
        {
            allText = xml.GetXMLString("lblBatchAll", true);
        }
    }
}
