/*
 * Shows a Windows file-open dialog for wave files and adds labels that preview the chosen file's
 * sampling rate, channel count, product type, recording date, recording time and calibration
 * state. An optional combo box chooses the read mode. The constructor builds the dialog, adds the
 * custom controls and wires two handlers. SelectionChanged reads the first selected file and
 * refreshes the labels. FileOk opens the files through the base class, and an error cancels the
 * event so the dialog stays open. Dispose detaches both handlers before releasing the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VenusCore.FileReader;
using VenusCore.Gears;
using VenusCore.Gears.FileReader;
using VenusCore.Gears.Parameters;
using VenusCore.Gears.Project;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.WindowsAPICodePack.Dialogs.Controls;
using VenusCommon;

namespace VenusDialogController
{
    /// <summary>
    /// ファイルオープンダイアログ
    /// </summary>
    public class ExtendOpenFileDialogForWin7 : ExtendOpenFileDialogBase
    {
        /// <summary>
        /// オープンダイアログ
        /// </summary>
        private CommonOpenFileDialog m_OpenFileDialog = null;

        /// <summary>
        /// 読み込みモード
        /// </summary>
        public bool IsExistsReadMode { get; set; }

        /// <summary>
        /// ファイルオープンダイアログを初期化します。
        /// </summary>
        internal ExtendOpenFileDialogForWin7(bool isExistsReadMode, bool isMultiSelect)
        {
            // 読み込みモード
            IsExistsReadMode = isExistsReadMode;

            // オープンダイアログ
            m_OpenFileDialog = new CommonOpenFileDialog();
            // The filter caption comes from a local XMLFileRead called with true, not from the
            // base class's m_Xml and m_IsJapanese. The filter matches both .wave and .wav
            // extensions.
            XMLFileRead xml = new XMLFileRead();
            CommonFileDialogFilter xf = new CommonFileDialogFilter(
                            xml.GetXMLString("FileWave", true),
                            "*.wave, *.wav"
                        );
            m_OpenFileDialog.Filters.Add(xf);
            // EnsureFileExists makes the dialog itself reject names of files that do not exist
            // before FileOk runs.
            m_OpenFileDialog.Multiselect = isMultiSelect;
            m_OpenFileDialog.EnsureFileExists = true;
            // The dialog starts in the folder kept in the application settings.
            m_OpenFileDialog.DefaultDirectory = Core.Instance.Project.AppSetting.ResumeOpenFileFolderPath;

            // コントロールを設定
            AddOpenFileDialogCustomControls(m_OpenFileDialog);

            // イベントハンドラの設定
            m_OpenFileDialog.SelectionChanged += OpenFileDialog_SelectionChanged;
            // Both handlers are removed again in Dispose, which must run before this object is
            // dropped.
            m_OpenFileDialog.FileOk += OpenFileDialog_FileOk;
        }

        /// <summary>
        /// FileOkイベントハンドラ
        /// </summary>
        /// <param name="sender">OpenFileDialog</param>
        /// <param name="e">CancelEventArgs</param>
        private void OpenFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // isError and filePaths pass from step to step. Each later step runs only while no
            // earlier step has flagged an error.
            bool isError = false;
            string[] filePaths = null;
            try
            {
                // ファイルパスを取得
                filePaths = m_OpenFileDialog.SelectionFilePath;
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                isError = true;
            }

            // ファイル未選択判定
            if (!isError && filePaths.Length <= 0)
            {
                // An empty selection shows a warning and counts as an error, so the dialog is not
                // closed.
                MessageBox.Show(null,
                        m_Xml.GetXMLString("MsgNotFileSelect", m_IsJapanese),
                        m_Xml.GetXMLString("MESSAGE_TITLE_OPEN_ERROR", m_IsJapanese),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1
                );
                isError = true;
            }

            // 出力用文字列
            string outputInfo = string.Empty;

            // ファイルを開く
            if (!isError)
            {
                // Without the read-mode combo, every file is read in full (ReadMode.All).
                ReadMode mode = ReadMode.All;
                if (IsExistsReadMode)
                {
                    // The combo exists only when IsExistsReadMode was true at construction. The
                    // cast and the name lookup rely on AddOpenFileDialogCustomControls having
                    // added it.
                    CommonFileDialogComboBox combo = (CommonFileDialogComboBox)m_OpenFileDialog.Controls[CTL_NAME_CMB_READMODE];
                    // The combo's index is mapped to the ReadMode value at the same position in
                    // Enum.GetValues, which lists values by their underlying value. The combo
                    // items are added as all, head 5 and end 5, so reordering either list changes
                    // which mode is used.
                    mode = (ReadMode)Enum.GetValues(typeof(ReadMode)).GetValue(combo.SelectedIndex);
                }
                // FileOpenProc returns true on failure, and it may put a message for the user in
                // outputInfo.
                isError = FileOpenProc(filePaths, mode, ref outputInfo);
            }

            // Setting Cancel keeps the dialog open, so ShowDialog does not report OK for a
            // selection that failed to open.
            if (isError)
            {
                // 異常を検知場合、メッセージを表示せず終了
                e.Cancel = true;
                return;
            }

            // メッセージの表示
            if (!String.IsNullOrEmpty(outputInfo))
            {
                // 取得したメッセージ情報を表示する
                VenusCommon.MsgBox.Show(outputInfo, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
            }
        }

        /// <summary>
        /// SelectionChangedイベントハンドラ
        /// </summary>
        /// <param name="sender">OpenFileDialog</param>
        /// <param name="e">EventArgs</param>
        private void OpenFileDialog_SelectionChanged(object sender, EventArgs e)
        {
            // ラベルのデフォルト表示処理
            bool isError = false;
            // A failure to read the selection is ignored here without logging. It only clears the
            // preview labels.
            string[] filePaths = null;
            try
            {
                // ファイルパスを取得
                filePaths = m_OpenFileDialog.SelectionFilePath;
            }
            catch (Exception)
            {
                isError = true;
            }

            WavFileReader wavReader = null;
            // With several files selected, only the first one is previewed.
            if (!isError && filePaths.Length > 0)
            {
                // ファイルを保存
                string filePath = filePaths[0];

                // ファイルの存在確認
                if (!File.Exists(filePath))
                {
                    isError = true;
                }

                // ファイルの読み込み
                if (!isError)
                {
                    // ReadWavFileReader returns true on success and fills wavReader through ref,
                    // so its result is negated.
                    isError = !ReadWavFileReader(filePath, ref wavReader);
                }
            }
            if (!isError)
            {
                // チャンネル数を取得
                short channelCount = GetChannelCount(wavReader);

                // 校正係数判定
                bool hasCalibration = Enumerable.Range(0, channelCount).Any(ch => (WavFileChunkPicker.GetCalibration(wavReader, ch).IsEmpty == false));

                // 収録日時
                string strRecordDate = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 0
                    ? Extends.ConvertDispFormatDate(WavFileChunkPicker.GetCreateDate(wavReader), Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + WavFileChunkPicker.GetCreateDate(wavReader).ToString(" HH:mm:ss.f")
                    : Extends.ConvertDispFormatDate(WavFileChunkPicker.GetCreateDate(wavReader), Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + WavFileChunkPicker.GetCreateDate(wavReader).ToString(" HH:mm:ss,f");

                // 画面表示処理
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_SAMPLING], m_LabelTextSampling, GetSamplingRate(wavReader) + " Hz");
                // The channel count is read again here rather than reusing channelCount, which is
                // already held above.
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_CHANNEL], m_LabelTextChannel, GetChannelCount(wavReader) + " CH");
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_MEASURING], m_LabelTextMeasuring, WavFileChunkPicker.GetProductType(wavReader));
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_INCLUSIONDATETIME], m_LabelTextInclusionDateTime, strRecordDate);
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_INCLUSIONTIME], m_LabelTextInclusionTime, GetInclusionTime(wavReader));
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_CALIBRATE], m_LabelTextCalibrate, hasCalibration ? m_LabelTextCalibrateAri : m_LabelTextCalibrateNashi);
            }
            else
            {
                // Clearing writes only the heading followed by an empty value line. This keeps the
                // same layout as when the labels are first created.
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_SAMPLING], m_LabelTextSampling, String.Empty);
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_CHANNEL], m_LabelTextChannel, String.Empty);
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_MEASURING], m_LabelTextMeasuring, String.Empty);
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_INCLUSIONDATETIME], m_LabelTextInclusionDateTime, String.Empty);
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_INCLUSIONTIME], m_LabelTextInclusionTime, String.Empty);
                SetLabelText(m_OpenFileDialog.Controls[CTL_NAME_LBL_CALIBRATE], m_LabelTextCalibrate, String.Empty);
            }
        }

        /// <summary>
        /// ラベルのテキストを設定します。
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="lblText">先頭付加テキスト</param>
        /// <param name="text">表示したいテキスト</param>
        private void SetLabelText(DialogControl control, string lblText, string text)
        {
            // A missing or non-label control is skipped silently, so a wrong control name shows
            // nothing instead of failing.
            CommonFileDialogLabel label = control as CommonFileDialogLabel;
            if (label == null) return;
            // The text is the heading, a newline and the value. A value that contains no line
            // break keeps every label at two lines.
            label.Text = lblText + Environment.NewLine + text;
            // Changing Text alone does not update a dialog that is already on screen.
            // ApplyControlPropertyChange pushes the new text to the shown dialog.
            m_OpenFileDialog.ApplyControlPropertyChange("Text", label);
        }

        /// <summary>
        /// ダイアログにコントロールを追加します。
        /// </summary>
        /// <param name="openDialog">ダイアログ</param>
        private void AddOpenFileDialogCustomControls(CommonFileDialog openDialog)
        {
            // ラベルの追加
            CommonFileDialogLabel lblSampling = new CommonFileDialogLabel(m_LabelTextSampling + Environment.NewLine);
            // The Name set here is the key that the event handlers use in Controls[...] to find
            // this label again.
            lblSampling.Name = CTL_NAME_LBL_SAMPLING;
            openDialog.Controls.Add(lblSampling);
            CommonFileDialogLabel lblChannel = new CommonFileDialogLabel(m_LabelTextChannel + Environment.NewLine);
            lblChannel.Name = CTL_NAME_LBL_CHANNEL;
            openDialog.Controls.Add(lblChannel);
            CommonFileDialogLabel lblMeasuring = new CommonFileDialogLabel(m_LabelTextMeasuring + Environment.NewLine);
            lblMeasuring.Name = CTL_NAME_LBL_MEASURING;
            openDialog.Controls.Add(lblMeasuring);
            CommonFileDialogLabel lblInclusionDateTime = new CommonFileDialogLabel(m_LabelTextInclusionDateTime + Environment.NewLine);
            lblInclusionDateTime.Name = CTL_NAME_LBL_INCLUSIONDATETIME;
            openDialog.Controls.Add(lblInclusionDateTime);
            CommonFileDialogLabel lblInclusionTime = new CommonFileDialogLabel(m_LabelTextInclusionTime + Environment.NewLine);
            lblInclusionTime.Name = CTL_NAME_LBL_INCLUSIONTIME;
            openDialog.Controls.Add(lblInclusionTime);
            CommonFileDialogLabel lblCalibrate = new CommonFileDialogLabel(m_LabelTextCalibrate + Environment.NewLine);
            lblCalibrate.Name = CTL_NAME_LBL_CALIBRATE;
            openDialog.Controls.Add(lblCalibrate);

            // コンボボックスの追加
            if (IsExistsReadMode)
            {
                // The combo is added last and only in read-mode mode, which is why FileOk checks
                // IsExistsReadMode before looking it up.
                CommonFileDialogComboBox combo = new CommonFileDialogComboBox();
                combo.Name = CTL_NAME_CMB_READMODE;
                // リードモード
                combo.Items.Add(new CommonFileDialogComboBoxItem(m_Xml.GetXMLString(M_FILETYPE_ALL, m_IsJapanese)));
                combo.Items.Add(new CommonFileDialogComboBoxItem(m_Xml.GetXMLString(M_FILETYPE_HEAD5, m_IsJapanese)));
                combo.Items.Add(new CommonFileDialogComboBoxItem(m_Xml.GetXMLString(M_FILETYPE_END5, m_IsJapanese)));
                // Selecting index 0 by default means that, unless the user changes it, the first
                // ReadMode value from Enum.GetValues is used.
                combo.SelectedIndex = 0;
                openDialog.Controls.Add(combo);
            }
        }

        /// <summary>
        /// ダイアログを表示します。
        /// </summary>
        /// <param name="w">表示元</param>
        /// <param name="openedFilePath">オープン済みファイルパス</param>
        /// <returns>DialogResult</returns>
        public override DialogResult ShowDialog(IWin32Window w, string[] openedFilePath)
        {
            // オープン済みファイルパスリストをセット
            SetOpenedFilePaths(openedFilePath);

            // ダイアログを開く
            DialogResult ret = DialogResult.None;
            CommonFileDialogResult windowsDialogResult = CommonFileDialogResult.None;
            // The owner's Handle is read directly, so w must not be null.
            windowsDialogResult = m_OpenFileDialog.ShowDialog(w.Handle);

            // 返却値の出力
            switch (windowsDialogResult)
            {
                // Only Cancel and OK are translated. Any other native result leaves the return
                // value as DialogResult.None.
                case CommonFileDialogResult.Cancel:
                    ret = DialogResult.Cancel;
                    break;
                case CommonFileDialogResult.Ok:
                    ret = DialogResult.OK;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void Dispose()
        {
            // The null check and the reset make a second Dispose call do nothing.
            if (m_OpenFileDialog != null)
            {
                // The handlers are detached before the dialog is disposed, so that no event
                // reaches this object during or after the release.
                m_OpenFileDialog.SelectionChanged -= OpenFileDialog_SelectionChanged;
                m_OpenFileDialog.FileOk -= OpenFileDialog_FileOk;
                m_OpenFileDialog.Dispose();
                m_OpenFileDialog = null;
            }
        }
    }
}
