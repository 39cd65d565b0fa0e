/*
 * Builds a save-file dialog in one of two modes, chosen once in the constructor. Wave mode adds
 * labels that describe the currently selected WAV file, and text mode adds drop-downs for the
 * field separator and the character encoding. SetupWave or SetupText creates the dialog in
 * m_SaveFileDialog and then builds its extra controls through SetLayout or SetLayoutText. In wave
 * mode, each file-name change runs SaveFileDialog_EventFileNameChanged, which reads the file and
 * rewrites the label texts. ShowDialog runs the dialog and restores the working directory; on OK,
 * SaveFileDialog_FileOk passes the chosen path, plus the separator and encoding in text mode, to
 * the base class's FileSaveProc.
 */
using System;
using System.Linq;

namespace VenusDialogController
{
  /// <summary>
  /// The constructor is the only place that creates the dialog and sets the mode, so
  /// m_SaveFileDialog exists before any other member runs and the mode never changes afterwards.
  /// </summary>
  public
  class ExtendSaveFileDialogForWinXP : ExtendSaveFileDialogBase
  {
    /// <summary>
    /// Only SetLayout creates the six info labels, so they exist only in wave mode and stay null in
    /// text mode; this is why Dispose checks each one.
    /// </summary>
    private System.Windows.Forms.Label m_LblSamplingRate;
    private System.Windows.Forms.Label m_LblChannel;
    private System.Windows.Forms.Label m_LblMeasuring;
    private System.Windows.Forms.Label m_LblInclusionDateTime;
    private System.Windows.Forms.Label m_LblInclusionTime;
    private System.Windows.Forms.Label m_LblCalibrate;
    /// <summary>
    /// Both setup paths create and configure this extended common dialog, and every other member
    /// reads or writes through it.
    /// </summary>
    private FileDialogExtenders.FileDialogControlBase m_SaveFileDialog;
    /// <summary>
    /// Set once by the constructor: true selects the WAV info labels, while false selects the
    /// text-export drop-downs and makes SaveFileDialog_FileOk read them.
    /// </summary>
    private System.Boolean isWave;
    /// <summary>
    /// Only SetLayoutText creates these combo boxes, so they are null in wave mode; their
    /// SelectedIndex values drive the separator, the encoding and the appended extension in
    /// SaveFileDialog_FileOk.
    /// </summary>
    private System.Windows.Forms.ComboBox typeSeparate;
    private System.Windows.Forms.ComboBox typeEncode;

    public override
    string DefaultFileName
    {
      get
      {
        // Reads the dialog's file name, with Return supplying an empty string when
        // m_SaveFileDialog is null.
        return (this.m_SaveFileDialog.ToMaybe().Select(tmp0 => tmp0.FileDlgFileName)).Return("");
      }
      set
      {
        // Writes only when the dialog exists; with no dialog the value is dropped and nothing is
        // thrown.
        this.m_SaveFileDialog.ToMaybe().On(tmp0 => { tmp0.FileDlgFileName = value; });
      }
    }

    internal
    ExtendSaveFileDialogForWinXP(System.Boolean isWave = true)
    {
      this.isWave = isWave;
      // isWave defaults to true, so a call with no argument builds the WAV variant.
      if (isWave) 
      {
        this.SetupWave();
      }
      else 
      {
        this.SetupText();
      }
    }

    private
    void SetupText()
    {
      this.m_SaveFileDialog = new FileDialogExtenders.FileDialogControlBase();
      this.m_SaveFileDialog.FileDlgType = Win32Types.FileDialogType.SaveFileDlg;
      this.m_SaveFileDialog.FileDlgDefaultViewMode = Win32Types.FolderViewMode.Details;
      this.m_SaveFileDialog.FileDlgCheckFileExists = false;
      this.m_SaveFileDialog.BackColor = System.Drawing.SystemColors.Control;
      this.m_SaveFileDialog.FileDlgStartLocation = FileDialogExtenders.AddonWindowLocation.Bottom;
      this.m_SaveFileDialog.Size = new System.Drawing.Size(400, 100);
      // A single all-files filter whose caption comes from the localized XML strings; with no
      // default extension, SaveFileDialog_FileOk appends one based on the separator choice.
      this.m_SaveFileDialog.FileDlgFilter = String.Format("{0}|*.*", this.m_Xml.GetXMLString("FileTypeAll", this.m_IsJapanese));
      this.m_SaveFileDialog.FileDlgDefaultExt = "";
      // The dialog starts in the folder stored in the application settings.
      this.m_SaveFileDialog.FileDlgInitialDirectory = VenusCommon.Core.Instance.Project.AppSetting.ResumeOpenFileFolderPath;
      this.SetLayoutText();
    }

    private
    void SetupWave()
    {
      this.m_SaveFileDialog = new FileDialogExtenders.FileDialogControlBase();
      this.m_SaveFileDialog.FileDlgType = Win32Types.FileDialogType.SaveFileDlg;
      this.m_SaveFileDialog.FileDlgDefaultViewMode = Win32Types.FolderViewMode.Details;
      this.m_SaveFileDialog.FileDlgCheckFileExists = false;
      this.m_SaveFileDialog.BackColor = System.Drawing.SystemColors.Control;
      this.m_SaveFileDialog.FileDlgStartLocation = FileDialogExtenders.AddonWindowLocation.Bottom;
      this.m_SaveFileDialog.Size = new System.Drawing.Size(400, 100);
      // Only .wav and .wave files are listed, and FileDlgDefaultExt supplies wav as the default
      // extension.
      this.m_SaveFileDialog.FileDlgFilter = String.Format("{0}|*.wav;*.wave", this.m_Xml.GetXMLString("FileTypeWave", this.m_IsJapanese));
      this.m_SaveFileDialog.FileDlgDefaultExt = "wav";
      // Only wave mode subscribes, so only this mode refreshes the info labels when the selected
      // file changes.
      this.m_SaveFileDialog.EventFileNameChanged += new FileDialogExtenders.FileDialogControlBase.PathChangedEventHandler(this.SaveFileDialog_EventFileNameChanged);
      this.m_SaveFileDialog.FileDlgInitialDirectory = VenusCommon.Core.Instance.Project.AppSetting.ResumeOpenFileFolderPath;
      // Must run after the dialog is created, because SetLayout adds its panel to
      // m_SaveFileDialog.Controls.
      this.SetLayout();
    }

    private
    void SaveFileDialog_EventFileNameChanged(
    System.Windows.Forms.IWin32Window sender,
    System.String filePath)
    {
      { var _break = false;
      VenusCore.Gears.FileReader.WavFileReader fileReader = null;
      // If the path is missing on disk or ReadWavFileReader cannot open it, _break is set; the
      // update block is then skipped and control falls through to reset every label to its bare
      // caption.
      if (filePath != null) 
      {
        if (!System.IO.File.Exists(filePath)) 
          _break = true;
        if (!_break && !ReadWavFileReader(filePath, ref fileReader)) 
          _break = true;
      }
      if (!_break) 
      {
        var channelCount = GetChannelCount(fileReader);
        // Calibration counts as present if any channel in 0..channelCount-1 has a non-empty
        // calibration; with zero channels the range is empty, Any yields false and the Nashi text
        // is chosen.
        var isExistCalibrate = System.Linq.Enumerable.Range(0, channelCount).Any(
        ch => !VenusCore.Gears.FileReader.WavFileChunkPicker.GetCalibration(fileReader, ch).IsEmpty);
        // A DispFormatDecimal of 0 puts a dot before the tenths digit, and any other value puts a
        // comma; a file created at 14:05:09.37 shows the converted date followed by 14:05:09.3 or
        // 14:05:09,3, since f keeps only the tenths.
        var createTime = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 0 ? VenusCore.Gears.Parameters.Extends.ConvertDispFormatDate(VenusCore.Gears.FileReader.WavFileChunkPicker.GetCreateDate(fileReader), VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + VenusCore.Gears.FileReader.WavFileChunkPicker.GetCreateDate(fileReader).ToString(" HH:mm:ss.f") : VenusCore.Gears.Parameters.Extends.ConvertDispFormatDate(VenusCore.Gears.FileReader.WavFileChunkPicker.GetCreateDate(fileReader), VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + VenusCore.Gears.FileReader.WavFileChunkPicker.GetCreateDate(fileReader).ToString(" HH:mm:ss,f");
        
        // Each label keeps its caption prefix and appends the value read from the file, such as
        // 48000 Hz or 2 CH.
        this.m_LblSamplingRate.Text = this.m_LabelTextSampling + GetSamplingRate(fileReader).ToString() + " Hz";
        this.m_LblChannel.Text = this.m_LabelTextChannel + GetChannelCount(fileReader).ToString() + " CH";
        this.m_LblMeasuring.Text = this.m_LabelTextMeasuring + VenusCore.Gears.FileReader.WavFileChunkPicker.GetProductType(fileReader);
        this.m_LblInclusionDateTime.Text = this.m_LabelTextInclusionDateTime + createTime;
        this.m_LblInclusionTime.Text = this.m_LabelTextInclusionTime + GetInclusionTime(fileReader);
        this.m_LblCalibrate.Text = this.m_LabelTextCalibrate + (isExistCalibrate ? this.m_LabelTextCalibrateAri : this.m_LabelTextCalibrateNashi);
        // Returning here means the caption reset below runs only on the failure path.
        return;
      } }
      this.m_LblSamplingRate.Text = this.m_LabelTextSampling;
      this.m_LblChannel.Text = this.m_LabelTextChannel;
      this.m_LblMeasuring.Text = this.m_LabelTextMeasuring;
      this.m_LblInclusionDateTime.Text = this.m_LabelTextInclusionDateTime;
      this.m_LblInclusionTime.Text = this.m_LabelTextInclusionTime;
      this.m_LblCalibrate.Text = this.m_LabelTextCalibrate;
    }

    private
    void SetLayout()
    {
      // A borderless panel filling the dialog's add-on area holds a left-to-right wrapping flow
      // panel, so the six labels sit in a row and wrap to the available width.
      var pnl = new System.Windows.Forms.Panel();
      pnl.BorderStyle = System.Windows.Forms.BorderStyle.None;
      pnl.Dock = System.Windows.Forms.DockStyle.Fill;
      // Layout stays suspended while the children are added and is resumed once at the end, rather
      // than recalculated for each label.
      pnl.SuspendLayout();
      
      var flp = new System.Windows.Forms.FlowLayoutPanel();
      flp.Dock = System.Windows.Forms.DockStyle.Fill;
      flp.FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight;
      flp.WrapContents = true;
      pnl.Controls.Add(flp);

      this.m_LblSamplingRate = new System.Windows.Forms.Label();
      this.m_LblSamplingRate.AutoSize = true;
      // Control names come from the CTL_NAME_LBL_ constants, and each label starts with only its
      // caption until a file is selected.
      this.m_LblSamplingRate.Name = CTL_NAME_LBL_SAMPLING;
      this.m_LblSamplingRate.Text = this.m_LabelTextSampling;
      flp.Controls.Add(this.m_LblSamplingRate);
      
      this.m_LblChannel = new System.Windows.Forms.Label();
      this.m_LblChannel.AutoSize = true;
      this.m_LblChannel.Name = CTL_NAME_LBL_CHANNEL;
      this.m_LblChannel.Text = this.m_LabelTextChannel;
      flp.Controls.Add(this.m_LblChannel);

      this.m_LblMeasuring = new System.Windows.Forms.Label();
      this.m_LblMeasuring.AutoSize = true;
      this.m_LblMeasuring.Name = CTL_NAME_LBL_MEASURING;
      this.m_LblMeasuring.Text = this.m_LabelTextMeasuring;
      flp.Controls.Add(this.m_LblMeasuring);
      
      this.m_LblInclusionDateTime = new System.Windows.Forms.Label();
      this.m_LblInclusionDateTime.AutoSize = true;
      this.m_LblInclusionDateTime.Name = CTL_NAME_LBL_INCLUSIONDATETIME;
      this.m_LblInclusionDateTime.Text = this.m_LabelTextInclusionDateTime;
      flp.Controls.Add(this.m_LblInclusionDateTime);
            
      this.m_LblInclusionTime = new System.Windows.Forms.Label();
      this.m_LblInclusionTime.AutoSize = true;
      this.m_LblInclusionTime.Name = CTL_NAME_LBL_INCLUSIONTIME;
      this.m_LblInclusionTime.Text = this.m_LabelTextInclusionTime;
      flp.Controls.Add(this.m_LblInclusionTime);
      
      this.m_LblCalibrate = new System.Windows.Forms.Label();
      this.m_LblCalibrate.AutoSize = true;
      this.m_LblCalibrate.Name = CTL_NAME_LBL_CALIBRATE;
      this.m_LblCalibrate.Text = this.m_LabelTextCalibrate;
      flp.Controls.Add(this.m_LblCalibrate);
      
      flp.SetFlowBreak(this.m_LblCalibrate, true);
      
      // One 12-point font, built from the family of the default label font, is shared by all six
      // labels.
      var f = new System.Drawing.Font(this.m_LblSamplingRate.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular);
      this.m_LblSamplingRate.Font = f;
      this.m_LblChannel.Font = f;
      this.m_LblMeasuring.Font = f;
      this.m_LblInclusionDateTime.Font = f;
      this.m_LblInclusionTime.Font = f;
      this.m_LblCalibrate.Font = f;
      // ResumeLayout(false) skips the immediate layout pass, and PerformLayout then applies the
      // pending layout once.
      pnl.ResumeLayout(false);
      pnl.PerformLayout();

      this.m_SaveFileDialog.Controls.Add(pnl);
    }

    private
    void SetLayoutText()
    {
      // A two-column table docked to the right. Column 0 takes the remaining width for the
      // captions and column 1 auto-sizes to the combo boxes; two auto-sized rows hold the caption
      // and box pairs, and the third row, sized by percent, absorbs any spare height.
      var tbl = new System.Windows.Forms.TableLayoutPanel();
      tbl.AutoSize = true;
      tbl.Dock = System.Windows.Forms.DockStyle.Right;
      tbl.ColumnCount = 2;
      tbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100));
      tbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
      tbl.RowCount = 3;
      tbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
      tbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
      tbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100));
      tbl.SuspendLayout();
      // The table is attached to the dialog before its children are added, with layout suspended
      // until ResumeLayout at the end.
      this.m_SaveFileDialog.Controls.Add(tbl);
      
      var lbl = new System.Windows.Forms.Label();
      lbl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      lbl.AutoSize = true;
      lbl.Name = "";
      lbl.Text = this.m_Xml.GetXMLString("lblTextType", true);
      lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      tbl.Controls.Add(lbl);
      tbl.SetCellPosition(lbl, new System.Windows.Forms.TableLayoutPanelCellPosition(0, 0));
      
      this.typeSeparate = new System.Windows.Forms.ComboBox();
      this.typeSeparate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.typeSeparate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.typeSeparate.Text = "asdf";
      this.typeSeparate.Name = "tttt";
      // Index 0 is CSV and index 1 is TSV; SaveFileDialog_FileOk relies on this order to pick ','
      // or a tab, and .csv or .tsv.
      this.typeSeparate.Items.Add("CSV");
      this.typeSeparate.Items.Add("TSV");
      // Preselecting index 0 means a user who never opens the list gets CSV.
      this.typeSeparate.SelectedIndex = 0;
      tbl.Controls.Add(this.typeSeparate);
      tbl.SetCellPosition(this.typeSeparate, new System.Windows.Forms.TableLayoutPanelCellPosition(1, 0));
      
      var lbl2 = new System.Windows.Forms.Label();
      lbl2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      lbl2.AutoSize = true;
      lbl2.Name = "";
      lbl2.Text = this.m_Xml.GetXMLString("lblStringType", true);
      lbl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      tbl.Controls.Add(lbl2);
      tbl.SetCellPosition(lbl2, new System.Windows.Forms.TableLayoutPanelCellPosition(0, 1));
      
      this.typeEncode = new System.Windows.Forms.ComboBox();
      this.typeEncode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.typeEncode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
      this.typeEncode.Text = "asdf";
      this.typeEncode.Name = "eeee";
      // Index 0 is Shift-JIS and index 1 is UTF-8; SaveFileDialog_FileOk maps index 0 to code page
      // 932 and any other index to UTF-8, so reordering these items changes the encoding written.
      this.typeEncode.Items.Add("Shift-JIS");
      this.typeEncode.Items.Add("UTF-8");
      this.typeEncode.SelectedIndex = 0;
      tbl.Controls.Add(this.typeEncode);
      tbl.SetCellPosition(this.typeEncode, new System.Windows.Forms.TableLayoutPanelCellPosition(1, 1));
      
      tbl.ResumeLayout();
    }

    public override
    System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window w)
    {
      var dialogResult = System.Windows.Forms.DialogResult.None;
      // A file dialog can change the process working directory, so it is saved here and restored
      // after the dialog closes, before any save runs.
      var currentDirectry = System.IO.Directory.GetCurrentDirectory();

      dialogResult = this.m_SaveFileDialog.ShowDialog(w);

      System.IO.Directory.SetCurrentDirectory(currentDirectry);
      // On OK the save runs, and only when it returns true is the dialog opened again through a
      // recursive call; the result of that call is returned in place of this one.
      if (dialogResult == System.Windows.Forms.DialogResult.OK && this.SaveFileDialog_FileOk() == true) 
      {
        dialogResult = this.ShowDialog(w);
      }
      return dialogResult;
    }

    private
    System.Boolean SaveFileDialog_FileOk()
    {
      var isSuccess = false;

      // In text mode the separator and encoding choices are stored in Option under KEY_ENCODE and
      // KEY_SEPARETE before FileSaveProc is called.
      if (this.isWave == false) 
      {
        // Index 0 gives code page 932; any other index gives UTF-8.
        this.Option[KEY_ENCODE] = this.typeEncode.SelectedIndex.ToGuards().When(0, System.Text.Encoding.GetEncoding(932)).Return(System.Text.Encoding.UTF8);
        // Index 0 gives a comma; any other index gives a tab.
        this.Option[KEY_SEPARETE] = this.typeSeparate.SelectedIndex.ToGuards().When(0, ',').Return('\t');
      }
      
      var filePath = this.m_SaveFileDialog.FileDlgFileName;
      // A name without an extension makes both Path calls return the same string. For example,
      // report gives report and report, so .csv or .tsv is appended based on the separator, while
      // report.txt gives report and report.txt and is kept as typed. Wave mode skips this step.
      if (this.isWave == false && System.IO.Path.GetFileNameWithoutExtension(filePath) == System.IO.Path.GetFileName(filePath)) 
      {
        filePath += this.typeSeparate.SelectedIndex.ToGuards().When(0, ".csv").Return(".tsv");
      }
      
      var mes = string.Empty;
      // FileSaveProc performs the save and can fill mes; a non-empty mes is shown whether the save
      // succeeded or not.
      isSuccess = this.FileSaveProc(filePath, ref mes);
      if (!string.IsNullOrEmpty(mes)) 
      {
        // The message box has no owner window and uses the localized open-error title.
        System.Windows.Forms.MessageBox.Show(null, mes, this.m_Xml.GetXMLString("MESSAGE_TITLE_OPEN_ERROR", this.m_IsJapanese), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
      }
      
      return isSuccess;
    }

    public override
    void Dispose()
    {
      // Each label is null in text mode, so every dispose is guarded.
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
      if (this.m_SaveFileDialog != null) 
      {
        // The dialog is disposed last, after the labels it contains.
        this.m_SaveFileDialog.Dispose();
      }
    }
  }
}
