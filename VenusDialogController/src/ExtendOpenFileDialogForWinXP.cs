/*
 * Builds a panel of six caption labels and, when asked for, a read-range combo box, and hands the
 * panel to a native open-file dialog that lists only .wav and .wave files. Whenever the selection
 * changes, the labels are refilled from the chunks of the last selected wave file, or reset to
 * their bare captions. ShowDialog stores the already-open paths and runs the dialog. It then
 * restores the current directory and, if the dialog returned true, runs the confirm step. That
 * step turns the combo index into a ReadMode and passes the paths to the inherited FileOpenProc,
 * whose error flag decides between OK and Cancel. Captions, the XML string source and the language
 * flag are inherited and are read both at construction and on every refresh.
 */
namespace VenusDialogController
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using VenusCore.FileReader;
    using VenusCore.Gears;
    using VenusCore.Gears.FileReader;
    using VenusCore.Gears.Project;
    using VenusCore.Gears.Parameters;
    using VenusCommon;
    using System.Drawing;
    using ExtensibleDialogs;


    /// <summary>
    /// An open-file dialog with a panel showing the selected wave file's details, plus an optional
    /// combo box for the read range.
    /// </summary>
    public class ExtendOpenFileDialogForWinXP : ExtendOpenFileDialogBase
    {
        /// <summary>
        /// Created at the end of the constructor, once the panel is laid out, and disposed last in
        /// Dispose.
        /// </summary>
        private ExtensibleDialogs.OpenFileDialog m_OpenFileDialog;
        /// <summary>
        /// Stays null when IsExistsReadMode is false at construction, which is why Dispose checks
        /// it before disposing.
        /// </summary>
        private ComboBox m_CmbReadMode;
        private Label m_LblSamplingRate;
        private Label m_LblChannel;
        private Label m_LblMeasuring;
        private Label m_LblInclusionDateTime;
        private Label m_LblInclusionTime;
        private Label m_LblCalibrate;

        /// <summary>
        /// Read twice: in the constructor to decide whether the combo box is built, and in the
        /// confirm step to decide whether its selection overrides ReadMode.All.
        /// </summary>
        public bool IsExistsReadMode { get; set; }

        internal ExtendOpenFileDialogForWinXP(bool isExistsReadMode, bool isMultiSelect)
        {
            // This must be set before the panel is built, because it decides whether the read-mode
            // combo box is created.
            IsExistsReadMode = isExistsReadMode;

            // Outer host handed to the dialog; the flow panel inside it fills it completely.
            Panel ctlPanel = new Panel();
            ctlPanel.BorderStyle = BorderStyle.None;
            // Layout is suspended while the controls are added and resumed once, with
            // ResumeLayout(false) followed by PerformLayout after all of them are in place.
            ctlPanel.SuspendLayout();

            // Refer: http://stackoverflow.com/questions/4470550/how-to-horizontally-align-elements-in-flowlayoutpanel
            FlowLayoutPanel pnl = new FlowLayoutPanel();
            pnl.Dock = DockStyle.Fill;
            pnl.FlowDirection = FlowDirection.LeftToRight;
            // Wrapping lets the labels move to the next row when the dialog's panel is too narrow
            // to hold them on one line.
            pnl.WrapContents = true;

            ctlPanel.Controls.Add(pnl);

            m_LblSamplingRate = new Label();
            m_LblSamplingRate.AutoSize = true;
            m_LblSamplingRate.Name = CTL_NAME_LBL_SAMPLING;
            // Each label starts with its caption alone, the same text the selection handler
            // restores when there is nothing to show.
            m_LblSamplingRate.Text = m_LabelTextSampling;
            pnl.Controls.Add(m_LblSamplingRate);

            m_LblChannel = new Label();
            m_LblChannel.AutoSize = true;
            m_LblChannel.Name = CTL_NAME_LBL_CHANNEL;
            m_LblChannel.Text = m_LabelTextChannel;
            pnl.Controls.Add(m_LblChannel);

            m_LblMeasuring = new Label();
            m_LblMeasuring.AutoSize = true;
            m_LblMeasuring.Name = CTL_NAME_LBL_MEASURING;
            m_LblMeasuring.Text = m_LabelTextMeasuring;
            pnl.Controls.Add(m_LblMeasuring);

            m_LblInclusionDateTime = new Label();
            m_LblInclusionDateTime.AutoSize = true;
            m_LblInclusionDateTime.Name = CTL_NAME_LBL_INCLUSIONDATETIME;
            m_LblInclusionDateTime.Text = m_LabelTextInclusionDateTime;
            pnl.Controls.Add(m_LblInclusionDateTime);

            m_LblInclusionTime = new Label();
            m_LblInclusionTime.AutoSize = true;
            m_LblInclusionTime.Name = CTL_NAME_LBL_INCLUSIONTIME;
            m_LblInclusionTime.Text = m_LabelTextInclusionTime;
            pnl.Controls.Add(m_LblInclusionTime);

            m_LblCalibrate = new Label();
            m_LblCalibrate.AutoSize = true;
            m_LblCalibrate.Name = CTL_NAME_LBL_CALIBRATE;
            m_LblCalibrate.Text = m_LabelTextCalibrate;
            pnl.Controls.Add(m_LblCalibrate);
            // The flow break after the calibration label places the read-mode combo box on its own
            // line.
            pnl.SetFlowBreak(m_LblCalibrate, true);

            if (IsExistsReadMode)
            {
                m_CmbReadMode = new ComboBox();
                m_CmbReadMode.Name = CTL_NAME_CMB_READMODE;
                m_CmbReadMode.DropDownStyle = ComboBoxStyle.DropDownList;
                // The item positions matter: the confirm step maps index 0, 1 and 2 to the first,
                // second and third values that Enum.GetValues returns for ReadMode, and those come
                // in ascending numeric order.
                m_CmbReadMode.Items.Add(m_Xml.GetXMLString(M_FILETYPE_ALL, m_IsJapanese));
                m_CmbReadMode.Items.Add(m_Xml.GetXMLString(M_FILETYPE_HEAD5, m_IsJapanese));
                m_CmbReadMode.Items.Add(m_Xml.GetXMLString(M_FILETYPE_END5, m_IsJapanese));
                // Selects the first entry, read all, so a selection always exists when the dialog
                // opens.
                m_CmbReadMode.SelectedIndex = 0;

                pnl.Controls.Add(m_CmbReadMode);
            }

            // 縦型で長いラベルを配置すると、右のフォームが表示されなくなる問題対応
            Font font = new Font(m_LblSamplingRate.Font.FontFamily, 9f, FontStyle.Regular);
            // One 9-point regular Font in the sampling label's family is shared by all six labels;
            // the combo box keeps its default font.
            m_LblSamplingRate.Font = font;
            m_LblChannel.Font = font;
            m_LblMeasuring.Font = font;
            m_LblInclusionDateTime.Font = font;
            m_LblInclusionTime.Font = font;
            m_LblCalibrate.Font = font;

            ctlPanel.ResumeLayout(false);
            ctlPanel.PerformLayout();

            // A separate reader is used only for the filter caption, and it is called with a fixed
            // true flag instead of m_IsJapanese.
            VenusCore.FileReader.XMLFileRead xmlRead = new VenusCore.FileReader.XMLFileRead();

            // The filter uses NUL-separated pairs ending in a double NUL, in the Win32 filter
            // format, so ".wav" and ".wave" files are both listed.
            this.m_OpenFileDialog = new ExtensibleDialogs.OpenFileDialog("wav",
                                                   "",
                                                   xmlRead.GetXMLString("FileWave", true) + "(*.wav;*.wave)\0*.wav;*.wave\0\0",
                                                   ctlPanel,
                                                   isMultiSelect);
            // イベント追加

            this.m_OpenFileDialog.SelectionChanged += new 
                ExtensibleDialogs.OpenFileDialog.SelectionChangedHandler(OpenFileDialog_SelectionChanged);
        }

        /// <summary>
        /// 音ファイル情報の選択時パネル更新
        /// </summary>
        /// <param name="path"></param>
        private void OpenFileDialog_SelectionChanged(string path)
        {
            // This flag is true when there is nothing to show: no selection, a
            // missing file, or a read failure. In those cases the labels fall back to their
            // captions alone.
            bool rIsNothingToShow = false;

            // The whole selection is fetched from the dialog on each change.
            string[] rPaths = this.m_OpenFileDialog.SelectionFileNames;
            WavFileReader rWavFileReader = null;


            // ピック
            if (!rIsNothingToShow)
            {
                // An empty selection array leaves the labels with their captions only.
                if (!(rPaths.Length > 0))
                {
                    rIsNothingToShow = true;
                }
                else
                {
                    // With several files selected, only the last one is described.
                    string rFileName = rPaths[rPaths.Length - 1];
                    // File.Exists is false for a folder path, so a highlighted folder also clears
                    // the details.
                    if ( !System.IO.File.Exists(rFileName))
                    {
                        rIsNothingToShow = true;
                    }
                    
                    if (!rIsNothingToShow)
                    {
                        // ReadWavFileReader fills rWavFileReader through ref, and its negated
                        // result becomes the nothing-to-show flag.
                        rIsNothingToShow = !ReadWavFileReader(rFileName, ref rWavFileReader);
                    }
                    
                }
            }

            if (!rIsNothingToShow)
            {
                // With 0 channels the range below is empty, Any yields false, and calibration is
                // shown as absent. With 2 channels, indices 0 and 1 are checked.
                short RchNum = GetChannelCount(rWavFileReader);
                // Calibration counts as present when any channel index from 0 to the channel count
                // minus 1 has a non-empty calibration.
                var ids = Enumerable.Range(0, RchNum);

                // Any stops at the first channel whose calibration is not empty.
                bool hascal = ids.Any(ch => !WavFileChunkPicker.GetCalibration(rWavFileReader, ch).IsEmpty);

                // A DispFormatDecimal of 0 puts a period before the tenths of a second, and any
                // other value uses a comma, for example " 12:34:56.7" versus " 12:34:56,7".
                string rCreateDate =
                    (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 0) ?
                    Extends.ConvertDispFormatDate(WavFileChunkPicker.GetCreateDate(rWavFileReader),
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + WavFileChunkPicker.GetCreateDate(rWavFileReader).ToString(" HH:mm:ss.f") :
                    Extends.ConvertDispFormatDate(WavFileChunkPicker.GetCreateDate(rWavFileReader),
                    VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + WavFileChunkPicker.GetCreateDate(rWavFileReader).ToString(" HH:mm:ss,f");

                // 表示
                m_LblSamplingRate.Text =        m_LabelTextSampling +           GetSamplingRate(rWavFileReader).ToString() + @" Hz";

                // The channel count is read from the reader again here instead of reusing RchNum.
                m_LblChannel.Text =             m_LabelTextChannel +            GetChannelCount(rWavFileReader).ToString() + @" CH";

                m_LblMeasuring.Text =           m_LabelTextMeasuring +  WavFileChunkPicker.GetProductType(rWavFileReader);

                // The date part follows DispFormatDate through ConvertDispFormatDate, and the time
                // part with tenths of a second is appended to it.
                m_LblInclusionDateTime.Text =   m_LabelTextInclusionDateTime +  rCreateDate;
                m_LblInclusionTime.Text =       m_LabelTextInclusionTime +      GetInclusionTime(rWavFileReader);
                // Chooses between the two calibration wordings according to hascal.
                m_LblCalibrate.Text =           m_LabelTextCalibrate +  (hascal ? m_LabelTextCalibrateAri : m_LabelTextCalibrateNashi);
            }
            else
            {
                // Resetting every label keeps values from a previously selected file from staying
                // on screen.
                m_LblSamplingRate.Text =        m_LabelTextSampling;
                m_LblChannel.Text =             m_LabelTextChannel;
                m_LblMeasuring.Text =           m_LabelTextMeasuring;
                m_LblInclusionDateTime.Text =   m_LabelTextInclusionDateTime;
                m_LblInclusionTime.Text =       m_LabelTextInclusionTime;
                m_LblCalibrate.Text =           m_LabelTextCalibrate;
            }
        }

        /// <summary>
        /// ファイル選択確定時の処理
        /// </summary>
        /// <returns>Cancel→true, Ok→false</returns>
        private bool OpenFileDialog_FileOk()
        {
            // The selection is read again at confirmation, so the files acted on are the ones
            // highlighted when the dialog closed.
            string[] rPaths = this.m_OpenFileDialog.SelectionFileNames;

            // ファイル未選択判定
            if (rPaths.Length <= 0)
            {
                // The message box has no owner window. Returning true afterwards makes ShowDialog
                // report Cancel.
                MessageBox.Show(null,
                        m_Xml.GetXMLString("MsgNotFileSelect", m_IsJapanese),
                        m_Xml.GetXMLString("MESSAGE_TITLE_OPEN_ERROR", m_IsJapanese),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1
                );
                return true;
            }

            // 読み込みモード(コンボボックスの並びはReadModeの並び)
            ReadMode rMode = ReadMode.All;
            if (IsExistsReadMode)
            {
                // For example, SelectedIndex 2 takes the third ReadMode value in ascending numeric
                // order. If the combo items and the enum fall out of step, the wrong range is
                // read.
                rMode = (ReadMode)Enum.GetValues(typeof(ReadMode)).GetValue(m_CmbReadMode.SelectedIndex);
            }

            // ファイルを開く
            string rOutputInfo = string.Empty;
            // A true result means an error. rOutputInfo is filled through ref and may stay empty.
            bool rIsError = FileOpenProc(rPaths, rMode, ref rOutputInfo);

            // メッセージの表示
            if (!rIsError && !String.IsNullOrEmpty(rOutputInfo))
            {
                // Output text is shown as a warning only after a successful open; after an error
                // it is not displayed here.
                VenusCommon.MsgBox.Show(rOutputInfo, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
            }
            return rIsError;
        }

        /// <summary>
        /// WAVファイル情報表示フォーム、表示処理実行メソッド
        /// </summary>
        /// <param name="w"></param>
        /// <param name="openedFilePath"></param>
        public override DialogResult ShowDialog(IWin32Window w, string[] openedFilePath)
        {
            // ret values:
            // OK		ファイル選択
            // Cancel	キャンセル
            SetOpenedFilePaths(openedFilePath);

            // Every branch below overwrites None, so the method never returns it.
            DialogResult rResult = DialogResult.None;
            // The current directory is saved first because the native dialog can change it. It is
            // restored right after the dialog closes, before the result is evaluated.
            string rCdPath = System.IO.Directory.GetCurrentDirectory();

            // The dialog is parented to the caller's window handle. A false result skips the
            // confirm step entirely and yields Cancel.
            bool rRetCreateDialog = m_OpenFileDialog.Show(w.Handle);

            // カレントパス再設定(ネットワーク認証エラー対応)
            System.IO.Directory.SetCurrentDirectory(rCdPath);

            if (rRetCreateDialog)
            {
                // Cancel→true, Ok→false
                if (!OpenFileDialog_FileOk())
                {
                    // OK is returned only when FileOpenProc reported no error.
                    rResult = DialogResult.OK;
                }
                else
                {
                    rResult = DialogResult.Cancel;
                }
            }
            else
            {
                rResult = DialogResult.Cancel;
            }

            return rResult;
        }

        /// <summary>
        /// The labels and combo box are disposed one by one, and the native dialog is disposed
        /// after them.
        /// </summary>
        public override void Dispose()
        {
            // The combo box is created only when read mode was requested, so it can be null here.
            if (this.m_CmbReadMode != null)
            {
                this.m_CmbReadMode.Dispose();
            }
            if (this.m_LblSamplingRate != null)
            {
                this.m_LblSamplingRate.Dispose();
            }
            if (this.m_LblChannel != null)
            {
                this.m_LblChannel.Dispose();
            }
            if (this.m_LblMeasuring != null)
            {
                this.m_LblMeasuring.Dispose();
            }
            if (this.m_LblInclusionDateTime != null)
            {
                this.m_LblInclusionDateTime.Dispose();
            }
            if (this.m_LblInclusionTime != null)
            {
                this.m_LblInclusionTime.Dispose();
            }
            if (this.m_LblCalibrate != null)
            {
                this.m_LblCalibrate.Dispose();
            }

            if (this.m_OpenFileDialog != null)
            {
                this.m_OpenFileDialog.Dispose();
            }
        }
    }

}
