/*
 * Wraps a Windows API Code Pack save dialog in one of two modes, chosen at construction. In wave
 * mode it filters for .wav files and shows six info labels filled from the header of the selected
 * existing file. In text mode it offers a CSV/TSV choice and a Shift-JIS/UTF-8 choice. The
 * constructor builds the dialog and attaches its events, and ShowDialog runs it. While the dialog
 * is open, SelectionChanged refreshes the labels in wave mode only, and FileOk stores the text
 * options, completes the path and passes it to FileSaveProc. Dispose detaches the events and drops
 * the dialog.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.IO;
using System.ComponentModel;
using VenusCore.Gears.FileReader;
using Microsoft.WindowsAPICodePack.Dialogs.Controls;
using VenusCore.Gears;
using VenusCore.Gears.Parameters;
using VenusCommon;

namespace VenusDialogController
{
    /// <summary>
    /// イベントハンドラの匿名デリゲートが変数名等で動かない問題で匿名じゃないメソッドにしている部分があります。
    /// </summary>
    public class ExtendSaveFileDialogForWin7: ExtendSaveFileDialogBase
    {
        /// <summary>
        /// The single dialog instance. Dispose sets it to null, which is why DefaultFileName
        /// reaches it through a maybe-style wrapper.
        /// </summary>
        CommonSaveFileDialog m_SaveFileDialog;

        /// <summary>
        /// Fixed by the constructor. It decides which controls, filters and handlers exist, and
        /// FileOk checks it again.
        /// </summary>
        bool isWave;

        /// <summary>
        /// Created only by AddSaveFileDialogCustomControls, so it stays null in wave mode; FileOk
        /// reads it only when isWave is false.
        /// </summary>
        public CommonFileDialogRadioButtonList typeSeparate;
        public CommonFileDialogRadioButtonList typeEncode;

		#region プロパティ

        public override string DefaultFileName
		{
			get
            {
                // Falls back to an empty string when the dialog has already been released.
                return m_SaveFileDialog.ToMaybe().Select(x => x.DefaultFileName).Return("");
            }
			set
			{
                m_SaveFileDialog.ToMaybe().On(x => x.DefaultFileName = value);
			}
		}
		#endregion

        #region コンストラクタ

        /// <summary>
        /// The dialog must exist before either setup method runs, because both add filters,
        /// controls and handlers to it.
        /// </summary>
        internal ExtendSaveFileDialogForWin7(bool isWave=true)
        {
            this.isWave = isWave;
            m_SaveFileDialog = new CommonSaveFileDialog();

            if (this.isWave)
            {
                SetupWave();
            }
            else
            {
                SetupText();
            }
        }

        /// <summary>
        /// Text mode accepts any file type and sets an empty default extension, so FileOk appends
        /// the extension itself.
        /// </summary>
        private void SetupText()
        {
            //ファイル種類
            CommonFileDialogFilter filter = new CommonFileDialogFilter(m_Xml.GetXMLString("FileTypeAll", m_IsJapanese), "*.*");
            m_SaveFileDialog.Filters.Add(filter);
            AddSaveFileDialogCustomControls(m_SaveFileDialog);
            m_SaveFileDialog.DefaultExtension = "";
            // Both modes start in the folder stored in the application settings.
            m_SaveFileDialog.DefaultDirectory = Core.Instance.Project.AppSetting.ResumeOpenFileFolderPath;
            m_SaveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(SaveFileDialog_FileOk);
        }
        /// <summary>
        /// Wave mode is the only mode that subscribes SelectionChanged, so the header labels are
        /// filled only here.
        /// </summary>
        private void SetupWave()
        {
            //ファイル種類
            CommonFileDialogFilter filter = new CommonFileDialogFilter(m_Xml.GetXMLString("FileTypeWave", m_IsJapanese), "*.wav, *.wave");
            m_SaveFileDialog.Filters.Add(filter);
            // The info labels must be added before the dialog is shown; SelectionChanged later
            // finds them by name.
            AddOpenFileDialogCustomControls(m_SaveFileDialog);
            m_SaveFileDialog.DefaultExtension = ".wav";
            m_SaveFileDialog.DefaultDirectory = Core.Instance.Project.AppSetting.ResumeOpenFileFolderPath;
            //ファイル選択を変更したら
            m_SaveFileDialog.SelectionChanged += new EventHandler(SaveFileDialog_SelectionChanged);
            m_SaveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(SaveFileDialog_FileOk);
        }
        #endregion

		#region イベント
        private void SaveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            bool returnValue = false;
            // Index 0 of each radio list gives code page 932, which matches the "Shift-JIS" item,
            // and a comma separator; any other index gives UTF-8 and a tab. This mapping depends
            // on the item order set in AddSaveFileDialogCustomControls.
            if (!isWave)
            {
                //オプション
                Option[KEY_ENCODE] = this.typeEncode.SelectedIndex.ToGuards().When(0, Encoding.GetEncoding(932)).Return(Encoding.UTF8);
                Option[KEY_SEPARETE] = this.typeSeparate.SelectedIndex.ToGuards().When(0, ',').Return('\t');
            }

            //選択ファイルパス取得
            string path = null;
            try
            {
                path = m_SaveFileDialog.SelectionFilePath;
                // If the name has no extension, one is added to match the separator choice. For
                // example, "data" becomes "data.csv" or "data.tsv", while "data.txt" is left as it
                // is.
                if (!isWave && Path.GetFileNameWithoutExtension(path) == Path.GetFileName(path))
                {
                    path += this.typeSeparate.SelectedIndex.ToGuards().When(0, ".csv").Return(".tsv");
                }
            }
            catch (Exception ex)
            {
                this.TraceLog(ex);
                returnValue = true;
            }

            //ファイル存在チェックと取得結果メッセージ処理
            string errorMessage = string.Empty;

            // A true result cancels the FileOk event, which keeps the dialog open so the user can
            // choose again.
            returnValue = FileSaveProc(path, ref errorMessage);
            //取得結果メッセージ処理
            if (returnValue)
            {
                e.Cancel = true;
            }
            // Any message from FileSaveProc is shown whether or not the dialog closes.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                System.Windows.Forms.MessageBox.Show(null,
                                    
                                    errorMessage,
                                    m_Xml.GetXMLString("MESSAGE_TITLE_OPEN_ERROR", m_IsJapanese),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation,
                                    MessageBoxDefaultButton.Button1);
            }
        }

        private void SaveFileDialog_SelectionChanged(object sender, EventArgs e)
        {

            // Becomes true when the path cannot be read, the file does not exist, or its header
            // cannot be parsed; in any of these cases every label is cleared.
            bool returnValue = false;
            //ファイル選択された場所を取得
            string path = null;
            try
            {
                path = m_SaveFileDialog.SelectionFilePath;
            }
            catch (Exception)
            {
                returnValue = true;
            }
            //選択したファイルのヘッダ処理
            WavFileReader wavFileReader = null;
            if (!returnValue && path != null)
            {
                if (!File.Exists(path))
                {
                    returnValue = true;
                }
                if (!returnValue)
                {
                    returnValue = !ReadWavFileReader(path, ref wavFileReader);
                }
            }

            if (!returnValue)
            {
                //選択したファイルヘッダの解析処理
                short ch = GetChannelCount(wavFileReader);

                // Collects the indexes, from 0 to ch-1, of channels whose calibration chunk is not
                // empty. For example, with ch = 2 and calibration only on channel 1, the result is
                // {1} and the label shows the "present" text.
                var caliCh = from i in Enumerable.Range(0, ch)
                             where !WavFileChunkPicker.GetCalibration(wavFileReader, i).IsEmpty
                             select i;

                var calibration = caliCh.Any();
                // DispFormatDecimal 0 puts a period before the tenths of a second, giving
                // "12:34:56.7"; any other value gives a comma, "12:34:56,7". The date part is
                // formatted by the configured date format.
                string inclusionDateTime = Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 0 ?
                    WavFileChunkPicker.GetCreateDate(wavFileReader).ConvertDispFormatDate(Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + WavFileChunkPicker.GetCreateDate(wavFileReader).ToString(" HH:mm:ss.f") :
                    WavFileChunkPicker.GetCreateDate(wavFileReader).ConvertDispFormatDate(Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + WavFileChunkPicker.GetCreateDate(wavFileReader).ToString(" HH:mm:ss,f");

                // Each label shows its fixed heading, a line break and the value, so the dialog
                // layout stays two lines per label.
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_SAMPLING], m_LabelTextSampling, GetSamplingRate(wavFileReader).ToString() + " Hz");
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_CHANNEL], m_LabelTextChannel, GetChannelCount(wavFileReader).ToString() + " CH");
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_MEASURING], m_LabelTextMeasuring, WavFileChunkPicker.GetProductType(wavFileReader));
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_INCLUSIONDATETIME], m_LabelTextInclusionDateTime, inclusionDateTime);
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_INCLUSIONTIME], m_LabelTextInclusionTime, GetInclusionTime(wavFileReader));
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_CALIBRATE], m_LabelTextCalibrate, calibration ? m_LabelTextCalibrateAri : m_LabelTextCalibrateNashi);
            }
            else
            {
                // Clearing leaves only the headings, so no values from an earlier file remain
                // visible.
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_SAMPLING], m_LabelTextSampling, string.Empty);
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_CHANNEL], m_LabelTextChannel, string.Empty);
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_MEASURING], m_LabelTextMeasuring, string.Empty);
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_INCLUSIONDATETIME], m_LabelTextInclusionDateTime, string.Empty);
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_INCLUSIONTIME], m_LabelTextInclusionTime, string.Empty);
                SetLabelText(m_SaveFileDialog.Controls[CTL_NAME_LBL_CALIBRATE], m_LabelTextCalibrate, string.Empty);
            }
        }

		#endregion

		#region メソッド
        /// <summary>
        /// コントロールのテキストを変更します
        /// </summary>
        /// <param name="control"></param>
        /// <param name="lblText"></param>
        /// <param name="text"></param>
        void SetLabelText(DialogControl control,string lblText,string text)
        {
            // A control that is missing or is not a label is silently ignored.
            var lbl = control as CommonFileDialogLabel;
            if (lbl == null)
            {
                return;
            }
            lbl.Text = lblText + Environment.NewLine + text;
            // Changing Text alone does not update a dialog that is already open; this call pushes
            // the new text to the shown window.
            m_SaveFileDialog.ApplyControlPropertyChange("Text", lbl);
        }
        /// <summary>
        /// 読み込みダイアログのカスタムコントロール(ラベル)を追加します
        /// </summary>
        /// <param name="openDialog"></param>
        private void AddOpenFileDialogCustomControls(CommonFileDialog openDialog)
        {
            //サンプリング周波数
            CommonFileDialogLabel combobox_SamplingRate = new CommonFileDialogLabel(m_LabelTextSampling + Environment.NewLine);
            combobox_SamplingRate.Name = CTL_NAME_LBL_SAMPLING;
            openDialog.Controls.Add(combobox_SamplingRate);
            //Ch数
            CommonFileDialogLabel combobox_ChCount = new CommonFileDialogLabel(m_LabelTextChannel + Environment.NewLine);
            combobox_ChCount.Name = CTL_NAME_LBL_CHANNEL;
            openDialog.Controls.Add(combobox_ChCount);
            //計測装置
            CommonFileDialogLabel combobox_ProductTYpe = new CommonFileDialogLabel(m_LabelTextMeasuring + Environment.NewLine);
            combobox_ProductTYpe.Name = CTL_NAME_LBL_MEASURING;
            openDialog.Controls.Add(combobox_ProductTYpe);
            //データ取込日時
            CommonFileDialogLabel combobox_InclusionDateTime = new CommonFileDialogLabel(m_LabelTextInclusionDateTime + Environment.NewLine);
            combobox_InclusionDateTime.Name = CTL_NAME_LBL_INCLUSIONDATETIME;
            openDialog.Controls.Add(combobox_InclusionDateTime);
            //データ取込時間
            CommonFileDialogLabel combobox_InclusionTime = new CommonFileDialogLabel(m_LabelTextInclusionTime + Environment.NewLine);
            combobox_InclusionTime.Name = CTL_NAME_LBL_INCLUSIONTIME;
            openDialog.Controls.Add(combobox_InclusionTime);
            //校正値有無
            CommonFileDialogLabel combobox_Clear = new CommonFileDialogLabel(m_LabelTextCalibrate + Environment.NewLine);
            combobox_Clear.Name = CTL_NAME_LBL_CALIBRATE;
            openDialog.Controls.Add(combobox_Clear);
        }

        private void AddSaveFileDialogCustomControls(CommonFileDialog openDialog)
        {
            //セパレート名前と選択
            typeSeparate = new CommonFileDialogRadioButtonList();
            typeSeparate.Text = "asdf";
            typeSeparate.Name = "tttt";
            typeSeparate.Items.Add(new CommonFileDialogRadioButtonListItem("CSV"));
            typeSeparate.Items.Add(new CommonFileDialogRadioButtonListItem("TSV"));
            typeSeparate.SelectedIndex = 0;

            typeEncode = new CommonFileDialogRadioButtonList();
            typeEncode.Text = "asdf";
            typeEncode.Name = "eeee";
            typeEncode.Items.Add(new CommonFileDialogRadioButtonListItem("Shift-JIS"));
            typeEncode.Items.Add(new CommonFileDialogRadioButtonListItem("UTF-8"));
            typeEncode.SelectedIndex = 0;

            //セパレート名前と選択
            var groupBox = new CommonFileDialogGroupBox(m_Xml.GetXMLString("lblTextType", true));
            groupBox.Items.Add(typeSeparate);
            openDialog.Controls.Add(groupBox);

            //セパレート名前と選択
            var groupBoxOnCode = new CommonFileDialogGroupBox(m_Xml.GetXMLString("lblStringType", true));
            groupBoxOnCode.Items.Add(typeEncode);
            openDialog.Controls.Add(groupBoxOnCode);
        }
		#endregion

        #region Win7固有メソッド
        /// <summary>
        /// The window argument must not be null, because its Handle is read. Any result other than
        /// Cancel or Ok returns DialogResult.None.
        /// </summary>
        public override DialogResult ShowDialog(IWin32Window w)
        {
            DialogResult result = DialogResult.None;
            CommonFileDialogResult showDialogResult = CommonFileDialogResult.None;
            // ファイル読み込みダイアログ表示
            showDialogResult = m_SaveFileDialog.ShowDialog(w.Handle);

            // 表示結果判定
            switch (showDialogResult)
            {
                case CommonFileDialogResult.Cancel:
                    // キャンセルボタン押下時
                    result = DialogResult.Cancel;
                    break;
                case CommonFileDialogResult.Ok:
                    // 決定ボタン押下時
                    result = DialogResult.OK;
                    break;
            }

            // 戻り値を返す
            return result;
        }
        public override void Dispose()
        {
            if (m_SaveFileDialog != null)
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method. The handlers are named methods so that they can be removed this way.
                m_SaveFileDialog.SelectionChanged -= new EventHandler(SaveFileDialog_SelectionChanged);
                m_SaveFileDialog.FileOk -= new System.ComponentModel.CancelEventHandler(SaveFileDialog_FileOk);
                m_SaveFileDialog.Dispose();
                // Setting the field to null makes a second Dispose call do nothing.
                m_SaveFileDialog = null;
            }
        }
        #endregion
    }
}
