/*
 * Lets the user choose a save type, tick loaded graphs in a grid, and save them as text files, as
 * a WAV file, or through SaveAs60 for type 2. Choosing a type sets FileFormatType, and each later
 * step switches on it: the title, the grid columns, the rows built from the project's loaded
 * channel contexts, the row rules and the OK action. Each row keeps its ChannelContext in a hidden
 * column, and GetSelectedContext reads the ticks back from the grid each time it is enumerated.
 * Each tick runs SelectedChange, which enables OK and either limits which rows may be ticked
 * together or shows the periodic calculation options. The save calls take callbacks that show a
 * completion message and close the form on the UI thread.
 */
using Infragistics.Win.UltraWinGrid;
using Drameza.CalculationModule;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using VenusCommon;
using VenusCommon.Controllers;
using VenusCore;
using VenusCore.FileReader;
using VenusCore.Gears.Contexts;
using VenusCore.Gears.Parameters;
using VenusDialogController;

namespace Venus.Views
{

    
    /// <summary>
    /// All saving starts inside this form. OK itself never closes it, so the form closes only
    /// through Cancel or through a save callback that reports the save was not cancelled.
    /// </summary>
    public class FileFormatSelectDialog : Form
    {
        /// <summary>
        /// Key of the hidden column that holds each row's ChannelContext. Only the text and WAV
        /// headers add this column, so the plain header built for any other FileFormatType has no
        /// column under this key.
        /// </summary>
        private const string GRID_COLUMN_NAME_CONTEXT = "Context";

                /// <summary>
                /// Container for designer components. It is disposed together with the form in
                /// Dispose.
                /// </summary>
                private IContainer components = null;
        
                /// <summary>
                /// Disposes the designer components only on an explicit Dispose, not from
                /// finalization, and then lets Form release its own controls.
                /// </summary>
                protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls, wires the event handlers that drive the rest of the class, and
        /// adds the controls to the form. Most label texts set here are replaced at construction by
        /// SettingLangage, and the title and memo texts are replaced by SettingTitle.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.lblFileFormatTitle = new System.Windows.Forms.Label();
            this.lblFileFormatMemo = new System.Windows.Forms.Label();
            this.lblSaveType = new System.Windows.Forms.Label();
            this.cmbSaveType = new System.Windows.Forms.ComboBox();
            this.lblGraph = new System.Windows.Forms.Label();
            this.chbCalcFile = new System.Windows.Forms.CheckBox();
            this.grpCalc = new System.Windows.Forms.GroupBox();
            this.cmbCalc = new System.Windows.Forms.ComboBox();
            this.txtCalc = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chbMultiOutput = new System.Windows.Forms.CheckBox();
            this.ultragridGraph = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblGvSaveFileCaution = new System.Windows.Forms.Label();
            this.grpCalc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultragridGraph)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFileFormatTitle
            // 
            this.lblFileFormatTitle.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblFileFormatTitle.Location = new System.Drawing.Point(12, 9);
            this.lblFileFormatTitle.Name = "lblFileFormatTitle";
            this.lblFileFormatTitle.Size = new System.Drawing.Size(412, 25);
            this.lblFileFormatTitle.TabIndex = 0;
            this.lblFileFormatTitle.Text = "テキストファイルとして保存";
            // 
            // lblFileFormatMemo
            // 
            this.lblFileFormatMemo.Location = new System.Drawing.Point(15, 38);
            this.lblFileFormatMemo.Name = "lblFileFormatMemo";
            this.lblFileFormatMemo.Size = new System.Drawing.Size(428, 33);
            this.lblFileFormatMemo.TabIndex = 1;
            this.lblFileFormatMemo.Text = "保存するグラフを１つ選択してください。\r\n逐次";
            // 
            // lblSaveType
            // 
            this.lblSaveType.AutoSize = true;
            this.lblSaveType.Location = new System.Drawing.Point(17, 85);
            this.lblSaveType.Name = "lblSaveType";
            this.lblSaveType.Size = new System.Drawing.Size(53, 12);
            this.lblSaveType.TabIndex = 3;
            this.lblSaveType.Text = "保存形式";
            // 
            // cmbSaveType
            // 
            this.cmbSaveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSaveType.FormattingEnabled = true;
            this.cmbSaveType.Location = new System.Drawing.Point(77, 85);
            this.cmbSaveType.Name = "cmbSaveType";
            this.cmbSaveType.Size = new System.Drawing.Size(241, 20);
            this.cmbSaveType.TabIndex = 4;
            this.cmbSaveType.SelectedIndexChanged += new System.EventHandler(this.CmbSaveType_SelectedIndexChanged);
            // 
            // lblGraph
            // 
            this.lblGraph.AutoSize = true;
            this.lblGraph.Location = new System.Drawing.Point(19, 139);
            this.lblGraph.Name = "lblGraph";
            this.lblGraph.Size = new System.Drawing.Size(54, 12);
            this.lblGraph.TabIndex = 5;
            this.lblGraph.Text = "グラフ選択";
            // 
            // chbCalcFile
            // 
            this.chbCalcFile.AutoSize = true;
            this.chbCalcFile.Location = new System.Drawing.Point(21, 345);
            this.chbCalcFile.Name = "chbCalcFile";
            this.chbCalcFile.Size = new System.Drawing.Size(140, 16);
            this.chbCalcFile.TabIndex = 7;
            this.chbCalcFile.Text = "逐次演算ファイルの作成";
            this.chbCalcFile.UseVisualStyleBackColor = true;
            this.chbCalcFile.CheckStateChanged += new System.EventHandler(this.ChbCalcFile_CheckStateChanged);
            // 
            // grpCalc
            // 
            this.grpCalc.Controls.Add(this.cmbCalc);
            this.grpCalc.Controls.Add(this.txtCalc);
            this.grpCalc.Location = new System.Drawing.Point(266, 345);
            this.grpCalc.Name = "grpCalc";
            this.grpCalc.Size = new System.Drawing.Size(177, 61);
            this.grpCalc.TabIndex = 8;
            this.grpCalc.TabStop = false;
            this.grpCalc.Text = "逐次演算処理";
            // 
            // cmbCalc
            // 
            this.cmbCalc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCalc.FormattingEnabled = true;
            this.cmbCalc.Location = new System.Drawing.Point(106, 29);
            this.cmbCalc.Name = "cmbCalc";
            this.cmbCalc.Size = new System.Drawing.Size(62, 20);
            this.cmbCalc.TabIndex = 1;
            this.cmbCalc.SelectedIndexChanged += new System.EventHandler(this.CmbCalc_SelectedIndexChanged);
            // 
            // txtCalc
            // 
            this.txtCalc.Location = new System.Drawing.Point(17, 30);
            this.txtCalc.Name = "txtCalc";
            this.txtCalc.Size = new System.Drawing.Size(55, 19);
            this.txtCalc.TabIndex = 0;
            this.txtCalc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtCalc_KeyPress);
            this.txtCalc.Leave += new System.EventHandler(this.TxtCalc_Leave);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(255, 431);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(82, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(361, 431);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // chbMultiOutput
            // 
            this.chbMultiOutput.AutoSize = true;
            this.chbMultiOutput.Location = new System.Drawing.Point(21, 110);
            this.chbMultiOutput.Name = "chbMultiOutput";
            this.chbMultiOutput.Size = new System.Drawing.Size(140, 16);
            this.chbMultiOutput.TabIndex = 11;
            this.chbMultiOutput.Text = "振幅波形、または、レベル波形の結果を並べて保存する";
            this.chbMultiOutput.UseVisualStyleBackColor = true;
            this.chbMultiOutput.CheckStateChanged += new System.EventHandler(this.ChbMultiOutput_CheckStateChanged);
            // 
            // ultragridGraph
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultragridGraph.DisplayLayout.Appearance = appearance1;
            this.ultragridGraph.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultragridGraph.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultragridGraph.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultragridGraph.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ultragridGraph.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultragridGraph.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ultragridGraph.DisplayLayout.MaxColScrollRegions = 1;
            this.ultragridGraph.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultragridGraph.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultragridGraph.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ultragridGraph.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.ultragridGraph.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.ultragridGraph.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultragridGraph.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultragridGraph.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ultragridGraph.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultragridGraph.DisplayLayout.Override.CellAppearance = appearance8;
            this.ultragridGraph.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultragridGraph.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ultragridGraph.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.ultragridGraph.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ultragridGraph.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.ultragridGraph.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ultragridGraph.DisplayLayout.Override.RowAppearance = appearance11;
            this.ultragridGraph.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultragridGraph.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ultragridGraph.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultragridGraph.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultragridGraph.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ultragridGraph.Location = new System.Drawing.Point(21, 155);
            this.ultragridGraph.Name = "ultragridGraph";
            this.ultragridGraph.Size = new System.Drawing.Size(422, 184);
            this.ultragridGraph.TabIndex = 11;
            this.ultragridGraph.Text = "ultraGrid1";
            this.ultragridGraph.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.UltragridGraph_CellChange);
            // 
            // lblGvSaveFileCaution
            // 
            this.lblGvSaveFileCaution.Location = new System.Drawing.Point(38, 375);
            this.lblGvSaveFileCaution.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGvSaveFileCaution.Name = "lblGvSaveFileCaution";
            this.lblGvSaveFileCaution.Size = new System.Drawing.Size(200, 100);
            this.lblGvSaveFileCaution.TabIndex = 12;
            this.lblGvSaveFileCaution.Text = "注意: 規格準拠のためには演算周期は30秒に設定します";
            // 
            // FileFormatSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 466);
            this.Controls.Add(this.ultragridGraph);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpCalc);
            this.Controls.Add(this.chbCalcFile);
            this.Controls.Add(this.lblGraph);
            this.Controls.Add(this.cmbSaveType);
            this.Controls.Add(this.lblSaveType);
            this.Controls.Add(this.lblFileFormatMemo);
            this.Controls.Add(this.lblFileFormatTitle);
            this.Controls.Add(this.chbMultiOutput);
            this.Controls.Add(this.lblGvSaveFileCaution);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileFormatSelectDialog";
            this.Load += new System.EventHandler(this.FileFormatSelectDialog_Load);
            this.grpCalc.ResumeLayout(false);
            this.grpCalc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultragridGraph)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFileFormatTitle;
        private System.Windows.Forms.Label lblFileFormatMemo;
        private System.Windows.Forms.Label lblSaveType;
        private System.Windows.Forms.ComboBox cmbSaveType;
        private System.Windows.Forms.Label lblGraph;
        private System.Windows.Forms.CheckBox chbCalcFile;
        private System.Windows.Forms.GroupBox grpCalc;
        private System.Windows.Forms.ComboBox cmbCalc;
        private System.Windows.Forms.TextBox txtCalc;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chbMultiOutput;
        /// <summary>
        /// The first grid column is the bool tick column in every header variant, which is why the
        /// tick is read as Cells[0] throughout.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid ultragridGraph;
        /// <summary>
        /// Red caution label. It is shown only by VisibleCalcWarning and hidden whenever
        /// VisibleCalc is given no list.
        /// </summary>
        private System.Windows.Forms.Label lblGvSaveFileCaution;

        /// <summary>
        /// Graph to pre-tick when the form loads. When it is null, the form opens with no save type
        /// chosen and the grid disabled.
        /// </summary>
        private ChannelContext loadcontext;
        /// <summary>
        /// Decides which save type Load selects for loadcontext: true picks index 1 (WAV), false
        /// picks index 0 (text).
        /// </summary>
        private bool loadisWave;

        /// <summary>
        /// 0 runs the text save, 1 the WAV save, 2 SaveAs60, and -1 means no type.
        /// SetFileFormatType sets it from the combo index, and the title, grid, selection and OK
        /// logic all switch on it.
        /// </summary>
        public int FileFormatType { get; set; }
        /// <summary>
        /// Lookup of localized strings by key and language flag, shared by every text set in this
        /// form.
        /// </summary>
        private VenusCore.FileReader.XMLFileRead msXml = new VenusCore.FileReader.XMLFileRead();
        /// <summary>
        /// Last save-type index that was applied. It starts at -1, so the first real choice always
        /// rebuilds the grid.
        /// </summary>
        private int selindex = -1;

        /// <summary>
        /// The context may be null. isWave matters only when a context is given.
        /// </summary>
        public FileFormatSelectDialog(ChannelContext context, bool isWave)
        {
            this.InitializeComponent();

            this.loadcontext = context;
            this.loadisWave = isWave;
            // The grid stays disabled until a save type is chosen, and OK stays disabled until a
            // graph is ticked.
            this.ultragridGraph.Enabled = false;
            // Removes the grid's own Escape key actions so the grid no longer handles Escape
            // itself.
            for (int i = 0; i < this.ultragridGraph.KeyActionMappings.Count; i++)
            {
                var mapping = this.ultragridGraph.KeyActionMappings[i];
                if (mapping.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    ultragridGraph.KeyActionMappings.Remove(i);
                }
            }
            // The periodic calculation group stays disabled until chbCalcFile is checked, through
            // ChbCalcFile_CheckStateChanged.
            grpCalc.Enabled = false;
            btnOK.Enabled = false;
            // Selecting the "sec" unit inside this call raises CmbCalc_SelectedIndexChanged, which
            // clamps the still-empty text box to "1" before the constructor writes "10" below.
            CreateComboList();
            SettingLangage();
            // Runs after SettingLangage because lblSaveType auto-sizes, so the combo is positioned
            // from the label's localized width.
            LayoutControl();
            VisibleCalc(false);
            // This value is not clamped until the box loses focus or the unit changes. With "sec"
            // it gives a 10-second period.
            txtCalc.Text = "10";
            lblGvSaveFileCaution.ForeColor = Color.Red;
        }

        private void LayoutControl()
        {
            // Places the combo 10 px to the right of the label and 4 px higher, so it lines up
            // beside the auto-sized label.
            cmbSaveType.Location = new Point(lblSaveType.Right + 10, lblSaveType.Location.Y - 4);
        }

        /// <summary>
        /// Returns true when no loaded G/V graph in the list breaks the WAV rule, including for an
        /// empty list. Null and unloaded contexts are skipped. On false it has already shown the
        /// message, so callers only need to stop.
        /// </summary>
        private bool CanSaveGvWaveGraph(IEnumerable<ChannelContext> contexts)
        {
            var canSave = true;
            foreach (var ctxt in contexts)
            {
                if (ctxt is null) continue;
                if (!ctxt.IsLoaded) continue;
                if (!ctxt.Parameter.GvAnalysis.IsEnabled) continue;
                // A graph with G/V analysis can be saved as WAV only if it is acceleration with
                // Z weighting, and its filter is either HPF05 or Manual with a 0.5
                // high-pass, 12 dB high-pass slope and 0 dB low-pass slope. One graph that fails
                // this blocks the whole save.
                if (ctxt.Parameter.GvAnalysis.Dimensional != Dimmention.Acc || ctxt.Parameter.GvAnalysis.TimeFrequencyWeighting != Drameza.CalculationModule.FrequencyWeightProcess.FrequencyWeighting.Z || (ctxt.Parameter.GvAnalysis.HPF_LPF_Pulldown != HPF_LPF_Pulldown.HPF05 && (ctxt.Parameter.GvAnalysis.HPF_LPF_Pulldown != HPF_LPF_Pulldown.Manual || ctxt.Parameter.GvAnalysis.HPF != 0.5 || ctxt.Parameter.GvAnalysis.HPFAttenuation != Attenuation.db12 || ctxt.Parameter.GvAnalysis.LPFAttenuation != Attenuation.None)))
                {
                    // The loop keeps going after a failing graph. The result stays false, and the
                    // message is shown once after the loop.
                    canSave = false;
                }
            }
            if (!canSave)
            {
                // The message key depends on whether a HASP key is present, so a different text is
                // shown when no key is found.
                var messageTextKey = HaspInfo.Instance().IsHaspKey ? "MESSAGETEXT_CANNOT_SAVE_GV_WAVE" : "MESSAGETEXT_CANNOT_SAVE_GV_WAVE_VIEWER";
                MsgBox.Show(messageTextKey, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
            }
            return canSave;
        }

        #region Event

        /// <summary>
        /// Only an IOException raised while this handler runs is caught here. Which save runs
        /// depends on FileFormatType, and the form stays open unless a completion callback closes
        /// it.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Any value other than 0, 1 or 2 does nothing and leaves the form open.
                switch (this.FileFormatType)
                {
                    case 0:
                        {
                            // ToArray fixes the selection once, because GetSelectedContext
                            // re-reads the grid each time it is enumerated and the saves below
                            // enumerate it more than once.
                            var ctxts = this.GetSelectedContext().ToArray();
                            if (ctxts.Length > 0)
                            {
                                if (!chbMultiOutput.Checked)
                                {
                                    this.SingleTextOut(ctxts);
                                }
                                else
                                {
                                    this.MultiTextOut(ctxts);
                                }
                            }
                            else
                            {
                                // With no loaded graph ticked, a localized prompt is shown and
                                // nothing is saved.
                                MessageBox.Show(this.msXml.GetXMLString("MESSAGE_TEXT_GRAPH_SELECT", VenusSettingData.GetInstance().IsJapanease));
                            }
                        }
                        break;
                    case 1:
                        {
                            var ctxts = this.GetSelectedContext().ToArray();
                            ExtendSaveFileDialogBase dlg = null;
                            // CanSaveGvWaveGraph has already shown its own message, so a false
                            // result just returns and the form stays open.
                            if (!this.CanSaveGvWaveGraph(ctxts)) return;
                            // The save dialog is disposed when this block ends, after SaveWav has
                            // been called with the chosen path.
                            using (var saveDialog = (dlg = ExtendSaveFileDialogBase.GetInstance(true)))
                            {
                                // The default name is only a "*.wav" pattern, so the user must
                                // type the actual file name.
                                saveDialog.DefaultFileName = "*.wav";
                                if (saveDialog.ShowDialog(this) == DialogResult.OK)
                                {
                                    // The callback may run off the UI thread.
                                    // EndInvoke(BeginInvoke(...)) makes it wait until the UI
                                    // thread has shown the completion message and closed the
                                    // dialog. Nothing is shown when the save is cancelled.
                                    VenusCommon.Core.Instance.Project.SaveWav(saveDialog.SelectedFilePath, ctxts, VenusCore.Gears.MTVV.EnumMTVV.NONE, Act.New((bool cancelFlg) => { if (!cancelFlg) { this.EndInvoke(this.BeginInvoke(new MethodInvoker(() => { MsgBox.Show("MESSAGE_TEXT_COMPLETE_SAVE_FILE", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, ""); this.Close(); }))); } }), VenusCommon.Core.Instance.Project.AppSetting.OptionParameter.IsDoNormalization);
                                }
                            }
                        }
                        break;
                    case 2:
                        {
                            var ctxts = this.GetSelectedContext().ToArray();
                            var aS60Save = new frmFolderMain();
                            aS60Save.DialogType = 4;
                            // The folder dialog is given the selected graph name that sorts last.
                            aS60Save.MaxGraphName = ctxts.Select(x => x.Parameter.GraphName).OrderByDescending(x => x).First();

                            // The folder dialog is modal. IsCancel and TargetFolderPath are read
                            // only after it closes.
                            aS60Save.ShowDialog(this);
                            if (!aS60Save.IsCancel)
                            {
                                // Writes the chosen folder to the console output. The saves below
                                // use the same path.
                                System.Console.WriteLine(aS60Save.TargetFolderPath);
                                foreach (var chContext in ctxts)
                                {
                                    // GetSelectedContext returned only loaded graphs when OK was
                                    // pressed, and this checks the state again just before each
                                    // save starts.
                                    if (chContext.IsLoaded)
                                    {
                                        // A fresh local for each graph keeps each task bound to
                                        // its own context.
                                        var target = chContext;
                                        // Each loaded graph is saved on its own background task.
                                        // The dialog does not wait for these tasks, and it does
                                        // not report when they finish.
                                        Task.Factory.StartNew(() => VenusCommon.Core.Instance.Project.SaveAs60(aS60Save.TargetFolderPath, target, VenusCommon.Core.Instance.Project.AppSetting.OptionParameter.IsDoNormalization));
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (IOException ex)
            {
                VenusCore.Gears.Extensions.TraceLog(this, ex);
                MsgBox.Show("MESSAGE_TEXT_IO_EXCEPTION", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
            }
        }

        /// <summary>
        /// Writes all selected graphs side by side into one file chosen in a save dialog.
        /// Option["SEPARETE"] must hold a boxed char, or the unboxing cast throws. The form closes
        /// only from the callback, and only when the save was not cancelled.
        /// </summary>
        private void MultiTextOut(IEnumerable<ChannelContext> ctxts)
        {
            var saveDialog = ExtendSaveFileDialogBase.GetInstance(false);
            if (saveDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The as cast yields null when the option is not an Encoding, and that null is
                // passed on to SaveMultiText.
                var encoding = saveDialog.Option["ENCODE"] as System.Text.Encoding;
                var sepChar = (char)saveDialog.Option["SEPARETE"];
                var path = saveDialog.SelectedFilePath;
                // Both localized calibration texts, with and without, are passed on, and the
                // completion callback shows the message and closes the form on the UI thread.
                VenusCommon.Core.Instance.Project.SaveMultiText(path, ctxts, this.msXml.GetXMLString("clmCalibrateAri", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), this.msXml.GetXMLString("clmCalibrateNashi", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), Act.New((bool cancelFlg) => { if (!cancelFlg) { this.EndInvoke(this.BeginInvoke(new MethodInvoker(() => { MsgBox.Show("MESSAGE_TEXT_COMPLETE_SAVE_FILE", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, ""); this.Close(); }))); } }), encoding, sepChar);
            }
        }

        /// <summary>
        /// Saves each selected graph into its own files under one folder picked in the folder
        /// dialog, optionally with a periodic calculation file. The steps run in this order: MTVV
        /// end check, example name, span, folder dialog, backup of an existing folder, MTVV start
        /// warning, then one SaveText call per graph.
        /// </summary>
        private void SingleTextOut(IEnumerable<ChannelContext> ctxts)
        {
            // The one-second end check applies only when a periodic calculation file is requested.
            // Plain text saves skip it.
            if (this.chbCalcFile.CheckState == CheckState.Checked)
            {
                foreach (var context in ctxts.Where((ChannelContext ctx) => ctx.Parameter.GvAnalysis.IsMTVVAnalysis))
                {
                    var v = context.Parameter.MonitorSelectRange;
                    // MonitorSelectRange is in 100 ns ticks, so 10000000 is one second. An MTVV
                    // graph whose range ends at or before 1 s stops the periodic calculation save
                    // before any folder dialog opens.
                    if (v.End <= 10000000)
                    {
                        MsgBox.Show("GvCalculationError", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation, "");
                        return;
                    }
                }
            }
            {
                // The folder dialog hands back TargetFolderPath, CharCode, SaveTextType and
                // IsCancel after it closes. MaxGraphName is set on it as the example name before
                // it is shown.
                var dlg = new frmFolderMain();
                dlg.DialogType = 3;
                {
                    // The example file name shown in the folder dialog comes from the selected
                    // graph whose name sorts last. Its analysis type decides the name pattern, and
                    // the Tlong_Lmax form is used only when a periodic calculation file is
                    // requested.
                    var ctxt = ctxts.OrderByDescending((ChannelContext x) => x.Parameter.GraphName).First();
                    // Any other analysis type leaves MaxGraphName unset, so the dialog shows no
                    // example name.
                    switch (ctxt.Parameter.AnalysisOrGvAnalysis.TimeAnalysisType)
                    {
                        case TimeAnalysisType.Wave:
                            // For a graph named "G1" this gives "G1\Time
                            // Graph\G1_Wave_Tshort_0000" on Windows.
                            dlg.MaxGraphName = Path.Combine(ctxt.Parameter.GraphName, "Time Graph", string.Format("{0}_Wave_Tshort_0000", ctxt.Parameter.GraphName));
                            break;
                        case TimeAnalysisType.Level:
                            // For "G1" with the periodic box checked this gives "G1\Time
                            // Graph\G1_Level_Tlong_Lmax_0000", and unchecked it gives "G1\Time
                            // Graph\G1_Level_Tshort_0000".
                            dlg.MaxGraphName = Path.Combine(ctxt.Parameter.GraphName, "Time Graph", chbCalcFile.Checked ? string.Format("{0}_Level_Tlong_Lmax_0000", ctxt.Parameter.GraphName) : string.Format("{0}_Level_Tshort_0000", ctxt.Parameter.GraphName));
                            break;
                        case TimeAnalysisType.BandLevel:
                            dlg.MaxGraphName = Path.Combine(ctxt.Parameter.GraphName, "Time Graph", chbCalcFile.Checked ? string.Format("{0}_BandLevel_Tlong_Lmax_0000", ctxt.Parameter.GraphName) : string.Format("{0}_BandLevel_Tshort_0000", ctxt.Parameter.GraphName));
                            break;
                        case TimeAnalysisType.Spectrogram:
                            dlg.MaxGraphName = Path.Combine(ctxt.Parameter.GraphName, "Time Graph", string.Format("{0}_Spectrogram_Tshort_0000", ctxt.Parameter.GraphName));
                            break;
                        default:
                            break;
                    }

                    // The span is passed on in milliseconds, and it stays 0 when no periodic
                    // calculation file is requested. For example, "30" with "sec" gives 30000, and
                    // "2" with "h" gives 7200000.
                    var span = 0L;
                    if (this.chbCalcFile.Checked)
                    {
                        switch (this.cmbCalc.Text)
                        {
                            case "ms":
                                // "ms" values are used as typed. For example, "150" gives a span
                                // of 150.
                                span = long.Parse(this.txtCalc.Text);
                                break;
                            case "sec":
                                span = long.Parse(this.txtCalc.Text) * 1000L;
                                break;
                            case "min":
                                span = long.Parse(this.txtCalc.Text) * 1000L * 60L;
                                break;
                            case "h":
                                span = long.Parse(this.txtCalc.Text) * 1000L * 60L * 60L;
                                break;
                            // An unknown unit text leaves the span at 0, the same as when no
                            // periodic file is requested.
                            default:
                                break;
                        }
                    }
                    // This captures the checkbox state before the folder dialog opens, because the
                    // save uses the choice made in this dialog.
                    var isLeqMode = this.chbCalcFile.CheckState == CheckState.Checked;
                    dlg.ShowDialog(this);
                    // Cancelling the folder dialog saves nothing and keeps this form open, so the
                    // ticks remain.
                    if (dlg.IsCancel) return;
                    // The extension follows the text type picked in the folder dialog: 0 gives
                    // .csv and 1 gives .tsv.
                    dlg.MaxGraphName = AddExtension(dlg.MaxGraphName, dlg.SaveTextType);
                    // An existing target folder is kept as "<folder>_bk" and an empty folder is
                    // created in its place. Any earlier backup is deleted first, because the move
                    // would fail if the backup folder already existed.
                    if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(dlg.TargetFolderPath))
                    {
                        // For a folder "out\G1" the backup becomes "out\G1_bk".
                        var bkpath = dlg.TargetFolderPath + "_bk";
                        // An IOException while moving or creating is only logged, and saving still
                        // continues into TargetFolderPath.
                        try
                        {
                            if (Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists(bkpath))
                            {
                                FileUtils.DeleteDirectory(bkpath);
                            }
                            Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(dlg.TargetFolderPath, bkpath);
                            Microsoft.VisualBasic.FileIO.FileSystem.CreateDirectory(dlg.TargetFolderPath);
                        }
                        catch (System.IO.IOException existsex)
                        {
                            VenusCore.Gears.Extensions.TraceLog(this, existsex);
                        }
                    }
                    // An MTVV graph whose range starts before one second still saves, but the
                    // warning is shown once, not once per graph.
                    foreach (var cc in ctxts.Where((ChannelContext ctx) => ctx.Parameter.GvAnalysis.IsMTVVAnalysis))
                    {
                        if (cc.Parameter.MonitorSelectRange.Start < 10000000)
                        {
                            MsgBox.Show("GvCalculationWarning", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, "");
                            break;
                        }
                    }
                    // The completion callback is attached only to the last graph, so the message
                    // and Close happen once. ctxts is an array from BtnOK_Click, so Last and the
                    // loop see the same items and the reference comparison holds.
                    var last = ctxts.Last();
                    foreach (var ctx in ctxts)
                    {
                        var target = ctx;
                        // The calibration text written to each file reflects whether that graph
                        // has a calibration value.
                        var calibrationStatus = string.Empty;
                        if (!target.Parameter.CalibrationValue.IsEmpty)
                        {
                            calibrationStatus = this.msXml.GetXMLString("clmCalibrateAri", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease);
                        }
                        else
                        {
                            calibrationStatus = this.msXml.GetXMLString("clmCalibrateNashi", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease);
                        }
                        // Graphs other than the last get an empty callback. A SaveTextType of 0
                        // gives a comma separator, and any other value gives a tab.
                        VenusCommon.Core.Instance.Project.SaveText(dlg.TargetFolderPath,
                            target,
                            isLeqMode,
                            span,
                            calibrationStatus, target != last ? new Action<bool>(c => { }) : Act.New((bool cancelFlg) => { if (!cancelFlg) { this.EndInvoke(this.BeginInvoke(new MethodInvoker(() => { MsgBox.Show("MESSAGE_TEXT_COMPLETE_SAVE_FILE", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk, ""); this.Close(); }))); } }),
                            dlg.CharCode, dlg.SaveTextType == 0 ? ',' : '\t');
                    }
                }
            }
        }

        /// <summary>
        /// For a type other than 0 or 1 this returns an empty string, not the bare name.
        /// </summary>
        private string AddExtension(string name, int saveFileType)
        {
            // For example, "G1\Time Graph\G1_Wave_Tshort_0000" with type 0 becomes the same path
            // ending in ".csv".
            var fileName = string.Empty;
            switch (saveFileType)
            {
                case 0:
                    fileName = string.Format("{0}.csv", name);
                    break;
                case 1:
                    fileName = string.Format("{0}.tsv", name);
                    break;
            }
            return fileName;
        }

        /// <summary>
        /// Closes the form without saving anything.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Function

        /// <summary>
        /// Each control's text is looked up with its Name as the key, so renaming a control in the
        /// designer changes which string it gets.
        /// </summary>
        private void SettingLangage()
        {
            var isJp = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
            this.Text = this.msXml.GetXMLString(this.Name, isJp);
            this.lblSaveType.Text = this.msXml.GetXMLString(this.lblSaveType.Name, isJp);
            this.lblGraph.Text = this.msXml.GetXMLString(this.lblGraph.Name, isJp);
            this.chbCalcFile.Text = this.msXml.GetXMLString(this.chbCalcFile.Name, isJp);
            this.grpCalc.Text = this.msXml.GetXMLString(this.grpCalc.Name, isJp);
            this.btnOK.Text = this.msXml.GetXMLString(this.btnOK.Name, isJp);
            this.btnCancel.Text = this.msXml.GetXMLString(this.btnCancel.Name, isJp);
            this.chbMultiOutput.Text = this.msXml.GetXMLString(this.chbMultiOutput.Name, true);
            this.lblGvSaveFileCaution.Text = this.msXml.GetXMLString(this.lblGvSaveFileCaution.Name, isJp);
        }

        /// <summary>
        /// The key is the label name plus the type digit. For example, text uses
        /// "lblFileFormatTitle0" and WAV uses "lblFileFormatTitle1", while -1 and other values use
        /// the bare name.
        /// </summary>
        private void SettingTitle()
        {
            var isJp = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
            switch (this.FileFormatType)
            {
                case 0:
                    this.lblFileFormatTitle.Text = this.msXml.GetXMLString(this.lblFileFormatTitle.Name + 0, isJp);
                    this.lblFileFormatMemo.Text = this.msXml.GetXMLString(this.lblFileFormatMemo.Name + 0, isJp);
                    break;
                case 1:
                    this.lblFileFormatTitle.Text = this.msXml.GetXMLString(this.lblFileFormatTitle.Name + 1, isJp);
                    this.lblFileFormatMemo.Text = this.msXml.GetXMLString(this.lblFileFormatMemo.Name + 1, isJp);
                    break;
                case 2:
                    this.lblFileFormatTitle.Text = this.msXml.GetXMLString(this.lblFileFormatTitle.Name + 2, isJp);
                    this.lblFileFormatMemo.Text = this.msXml.GetXMLString(this.lblFileFormatMemo.Name + 2, isJp);
                    break;
                default:
                    this.lblFileFormatTitle.Text = this.msXml.GetXMLString(this.lblFileFormatTitle.Name, isJp);
                    this.lblFileFormatMemo.Text = this.msXml.GetXMLString(this.lblFileFormatMemo.Name, isJp);
                    break;
            }
        }

        /// <summary>
        /// Shows or hides the periodic calculation controls. The caution label is judged only when
        /// a list is given and visible is true. Every other call hides it.
        /// </summary>
        private void VisibleCalc(bool visible, List<ChannelContext> list = null)
        {
            this.chbCalcFile.Visible = visible;
            this.grpCalc.Visible = visible;
            if (list != null)
            {
                if (visible)
                {
                    // If any selected graph has G/V analysis on and is not a spectrogram, the
                    // period defaults to 30 sec and the periodic calculation box is checked. This
                    // overrides whatever the user typed before.
                    var leqs = list.Where(item => item.Parameter.GvAnalysis.IsEnabled && item.Parameter.GvAnalysis.TimeAnalysisType != TimeAnalysisType.Spectrogram);
                    if (leqs.Any())
                    {
                        // Index 1 is "sec" from CreateComboList. If the index actually changes,
                        // CmbCalc_SelectedIndexChanged first clamps the old text, and "30" then
                        // replaces it.
                        this.cmbCalc.SelectedIndex = 1;
                        this.txtCalc.Text = @"30";
                        // Checking the box raises ChbCalcFile_CheckStateChanged, which enables
                        // grpCalc so the forced 30 sec can still be edited.
                        this.chbCalcFile.Checked = true;
                    }
                    // The red caution label is judged only on those G/V graphs.
                    VisibleCalcWarning(leqs.ToList());
                    return;
                }
            }
            // This is reached when the options are hidden or no list is given, and both hide the
            // caution label.
            VisibleCalcWarning(null);
        }

        private void VisibleCalcWarning(List<ChannelContext> list)
        {
            // VisibleCalc passes null whenever the options are hidden, so the caution never shows
            // without them.
            if (list == null)
            {
                lblGvSaveFileCaution.Visible = false;
                return;
            }

            // The 30-second caution appears only for ISO or DIN velocity level graphs with G/V
            // analysis on.
            bool is30Sec = list.Where(item => item.Parameter.GvAnalysis.IsEnabled).Where(
            item => item.Parameter.GvAnalysis.IsEnabled && (item.Parameter.GvAnalysis.Iso_Din == Standard.ISO || item.Parameter.GvAnalysis.Iso_Din == Standard.DIN)
            && item.Parameter.GvAnalysis.Dimensional == Dimmention.Vel && item.Parameter.GvAnalysis.TimeAnalysisType == TimeAnalysisType.Level).Any();

            lblGvSaveFileCaution.Visible = is30Sec;
        }

        private void CmbSaveType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing the same save type again does nothing, so the grid and the user's ticks
            // survive. Choosing a new type rebuilds the grid and clears all selections, which is
            // why OK is disabled again.
            if (selindex != cmbSaveType.SelectedIndex)
            {
                this.ultragridGraph.Enabled = true;
                // FileFormatType must be set first, because the title, header and data steps below
                // all switch on it.
                this.SetFileFormatType(this.cmbSaveType.SelectedIndex);
                this.SettingTitle();
                this.SettingGridHeader();
                this.SettingGridData();
                // The periodic options stay hidden until a tick re-evaluates them in
                // SelectedChangeText.
                this.VisibleCalc(false);
                this.btnOK.Enabled = false;
                // Recorded last, so reselecting this index later is ignored by the check above.
                selindex = cmbSaveType.SelectedIndex;
            }
        }

        /// <summary>
        /// Maps the combo index to FileFormatType. No selection (-1) and any index above 2 both
        /// give -1.
        /// </summary>
        private void SetFileFormatType(int setindex)
        {
            switch (setindex)
            {
                case 0:
                    this.FileFormatType = 0;
                    break;
                case 1:
                    this.FileFormatType = 1;
                    break;
                case 2:
                    this.FileFormatType = 2;
                    break;
                default:
                    this.FileFormatType = -1;
                    break;
            }
            // Side-by-side output is offered only for text saving. It is unchecked on every type
            // change so that its row locking never carries over to another type.
            this.chbMultiOutput.Visible = (setindex == 0);
            // If the box was checked, unchecking it raises ChbMultiOutput_CheckStateChanged over
            // the current rows. This runs before the grid is rebuilt, so that handler resets the
            // old rows.
            chbMultiOutput.Checked = false;

        }

        /// <summary>
        /// Fills the save-type combo with two localized entries, indices 0 and 1, and the period
        /// unit combo. An exception stops the filling and is swallowed, so either list may be left
        /// partly filled.
        /// </summary>
        private void CreateComboList()
        {
            try
            {
                VenusCommon.HaspInfo.Instance();
                var isJp = VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease;
                // The key is the combo name plus the index, e.g. "cmbSaveType0", so the entry at
                // index n maps to FileFormatType n.
                this.cmbSaveType.Items.Add(this.msXml.GetXMLString(this.cmbSaveType.Name + 0, isJp));
                this.cmbSaveType.Items.Add(this.msXml.GetXMLString(this.cmbSaveType.Name + 1, isJp));

                // These unit texts must match the cases in InputValueCheck and SingleTextOut
                // exactly, because both switch on cmbCalc.Text.
                cmbCalc.Items.Add(@"ms");
                cmbCalc.Items.Add(@"sec");
                cmbCalc.Items.Add(@"min");
                cmbCalc.Items.Add(@"h");
                // The unit defaults to "sec". Together with the "10" set in the constructor, this
                // gives a 10-second starting period.
                cmbCalc.SelectedIndex = 1;
            }
            catch { }
        }
        /// <summary>
        /// Only the Checked state enables the group. Indeterminate counts as unchecked.
        /// </summary>
        private void ChbCalcFile_CheckStateChanged(object sender, EventArgs e)
        {
            this.grpCalc.Enabled = this.chbCalcFile.CheckState == CheckState.Checked;
        }
        private void ChbMultiOutput_CheckStateChanged(object sender, EventArgs e)
        {
            foreach (var row in ultragridGraph.Rows)
            {
                // Switching side-by-side mode clears every tick. In that mode only rows without
                // G/V analysis whose type is TimeWave or Level can be ticked, and the periodic
                // calculation options are hidden.
                row.Cells[0].Value = false;
                if (chbMultiOutput.Checked)
                {
                    // This relies on the hidden Context column created by the text grid header.
                    var ctx = row.Cells[GRID_COLUMN_NAME_CONTEXT].Value as ChannelContext;
                    // The context comes from the hidden column, so this handler expects the text
                    // header. ctx is null if that cell does not hold a ChannelContext.
                    var notleq = !ctx.Parameter.GvAnalysis.IsEnabled;
                    if (notleq)
                    {
                        var timeType = ctx.Parameter.AnalysisOrGvAnalysis.TimeAnalysisType;
                        row.Activation = timeType.ToGuards().When(TimeAnalysisType.Wave, Activation.AllowEdit).When(TimeAnalysisType.Level, Activation.AllowEdit).Return(Activation.Disabled);
                    }
                    else
                    {
                        row.Activation = Activation.Disabled;
                    }
                }
                else
                {
                    row.Activation = Activation.AllowEdit;
                }
            }
            if (chbMultiOutput.Checked)
            {
                this.VisibleCalc(false);
            }
        }

        /// <summary>
        /// Type 0 gets the text columns and type 1 the WAV columns. Type 2 and -1 get the plain
        /// header, which has no Context column.
        /// </summary>
        private void SettingGridHeader()
        {
            switch (this.FileFormatType)
            {
                case 0:
                    this.CreateGridHeaderText();
                    break;
                case 1:
                    this.CreateGridHeaderWave();
                    break;
                default:
                    this.CreateGridHeader();
                    break;
            }
        }
        /// <summary>
        /// Only types 0 and 1 get rows, so the plain header stays empty.
        /// </summary>
        private void SettingGridData()
        {
            switch (this.FileFormatType)
            {
                case 0:
                    this.CreateGridDataText();
                    break;
                case 1:
                    this.CreateGridDataWave();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the five-column plain header with no Context column. Any exception is swallowed,
        /// so the grid may keep its previous source.
        /// </summary>
        private void CreateGridHeader()
        {
            try
            {
                var table = new DataTable();
                table = new DataTable();
                // Header captions are localized strings, so every other column in this class is
                // addressed by index, and only Context and HashName by key.
                table.Columns.Add(this.msXml.GetXMLString("clmSelect", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(bool));
                table.Columns.Add(this.msXml.GetXMLString("clmGraphName", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmTimeGraph", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmAnalyzeStartTime", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmAnalyzeEndTime", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Rows.Clear();
                table.AcceptChanges();
                this.ultragridGraph.DataSource = table;
                this.ultragridGraph.Refresh();
            }
            catch { }
        }

        /// <summary>
        /// The column order must match the indexes 0 to 8 that CreateGridDataText writes.
        /// </summary>
        private void CreateGridHeaderText()
        {
            try
            {
                var table = new DataTable();
                table = new DataTable();
                table.Columns.Add(this.msXml.GetXMLString("clmSelect", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(bool));
                table.Columns.Add(this.msXml.GetXMLString("clmGraphName", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmTimeGraph", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmAnalyzeStartTime", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmAnalyzeEndTime", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmFrequencyGraph", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmCursorTime", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmCalcStartTime", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmCalcEndTime", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(GRID_COLUMN_NAME_CONTEXT, typeof(ChannelContext));
                table.Rows.Clear();
                table.AcceptChanges();
                this.ultragridGraph.DataSource = table;
                this.ultragridGraph.Refresh();
                // The band exists only after DataSource is set, so the hidden flag is applied
                // after binding.
                this.ultragridGraph.DisplayLayout.Bands[0].Columns[GRID_COLUMN_NAME_CONTEXT].Hidden = true;
            }
            catch { }
        }

        /// <summary>
        /// The column order must match the indexes 0 to 6 that CreateGridDataWave writes. The
        /// HashName column is hidden there, not here.
        /// </summary>
        private void CreateGridHeaderWave()
        {
            try
            {
                var table = new DataTable();
                table = new DataTable();
                table.Columns.Add(this.msXml.GetXMLString("clmSelect", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(bool));
                table.Columns.Add(this.msXml.GetXMLString("clmGraphName", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmFilePath", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmChNo", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmAnalyzeStartTime", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add(this.msXml.GetXMLString("clmAnalyzeEndTime", VenusCommon.Controllers.VenusSettingData.GetInstance().IsJapanease), typeof(string));
                table.Columns.Add("HashName", typeof(string));
                table.Columns.Add(GRID_COLUMN_NAME_CONTEXT, typeof(ChannelContext));
                table.Rows.Clear();
                table.AcceptChanges();
                this.ultragridGraph.DataSource = table;
                this.ultragridGraph.Refresh();
                this.ultragridGraph.DisplayLayout.Bands[0].Columns[GRID_COLUMN_NAME_CONTEXT].Hidden = true;
            }
            catch { }
        }

        /// <summary>
        /// Formats a tick count in 100 ns units for the grid. DispFormatDecimal 0 puts "." before
        /// the milliseconds, and any other value puts ",".
        /// </summary>
        private string CreateDateTime(long ticks)
        {
            var result = string.Empty;
            // Mode 1 reads ChContexts[0], so it needs at least one channel context in the project.
            if (VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatTime == 1)
            {
                // Display mode 1 shows absolute time from the first channel's base time. Any other
                // mode shows elapsed time with a day count.
                var d_text = VenusCommon.Core.Instance.Project.ChContexts[0].Parameter.BaseTime.AddTicks(ticks);
                // The date part comes from ConvertDispFormatDate using DispFormatDate, and the
                // time part follows it. For example, five seconds after the base time gives the
                // base date followed by " 00:00:05.000" when the base time is midnight.
                result = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 0 ? d_text.ConvertDispFormatDate(VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + d_text.ToString(" HH:mm:ss.fff") : d_text.ConvertDispFormatDate(VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDate) + d_text.ToString(" HH:mm:ss,fff");
            }
            else
            {
                var d_text = new DateTime(ticks);
                // The "{0}" characters pass through DateTime formatting as literals and are then
                // filled with the whole days. For example, 25 h 1 min 1 s gives "1d 01:01:01.000".
                result = VenusCommon.Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 0 ? d_text.ToString("{0}HH:mm:ss.fff") : d_text.ToString("{0}HH:mm:ss,fff");
                var r_text = new TimeSpan(ticks);
                // TotalDays is truncated by the int cast, so 47 h gives "1d ".
                result = string.Format(result, (int)r_text.TotalDays + "d ");
            }
            return result;
        }

        /// <summary>
        /// Adds one row per loaded channel context, ordered by Parameter.No, with the tick cleared
        /// and every other cell read-only. Any exception is swallowed and stops the filling at that
        /// point.
        /// </summary>
        private void CreateGridDataText()
        {
            try
            {
                // Pins the tick column so it stays visible while the wide text grid scrolls
                // sideways.
                this.ultragridGraph.DisplayLayout.UseFixedHeaders = true;
                this.ultragridGraph.DisplayLayout.Bands[0].Columns[0].Header.Fixed = true;
                for (var count = 0; count < this.ultragridGraph.DisplayLayout.Bands[0].Columns.Count; count++)
                {
                    this.ultragridGraph.DisplayLayout.Bands[0].Columns[count].Header.FixedHeaderIndicator = FixedHeaderIndicator.Button;
                }
                if (this.ultragridGraph.DataSource != null)
                {
                    // Only loaded contexts are listed, so every row's context passes the IsLoaded
                    // check in GetSelectedContext.
                    var context = VenusCommon.Core.Instance.Project.ChContexts.Where((ChannelContext x) => x.IsLoaded).OrderBy((ChannelContext x) => x.Parameter.No).ToArray();
                    foreach (var pt in context)
                    {
                        var r = this.ultragridGraph.DisplayLayout.Bands[0].AddNew();
                        r.Cells[0].Value = false;
                        r.Cells[1].Value = pt.Parameter.GraphName.ToString();
                        // Holds the plain analysis type name. G/V graphs overwrite it below.
                        r.Cells[2].Value = pt.Parameter.AnalysisOrGvAnalysis.TimeAnalysisType.ToString();
                        if (pt.Parameter.GvAnalysis.IsEnabled)
                        {
                            // For a G/V graph this shows the localized dimension followed by the
                            // type, e.g. the acceleration text and then " Level".
                            r.Cells[2].Value = this.ConvertDimmentionToString(pt.Parameter.GvAnalysis.Dimensional) + " " + pt.Parameter.GvAnalysis.TimeAnalysisType.ToString();
                        }
                        r.Cells[3].Value = CreateDateTime(pt.Parameter.MonitorSelectRange.Start);
                        r.Cells[4].Value = CreateDateTime(pt.Parameter.MonitorSelectRange.End);
                        r.Cells[5].Value = pt.Parameter.AnalysisOrGvAnalysis.FreqAnalysisType.ToString();
                        r.Cells[6].Value = CreateDateTime(pt.Parameter.TimeGraphCursor.X);
                        r.Cells[7].Value = CreateDateTime(pt.Parameter.TimeGraphCalcRange.Start);
                        r.Cells[8].Value = CreateDateTime(pt.Parameter.TimeGraphCalcRange.End);
                        // Stored so GetContext and the selection logic can get back from a row to
                        // its graph.
                        r.Cells[GRID_COLUMN_NAME_CONTEXT].Value = pt;
                        
                        // Every cell after the tick column is made read-only, so only the tick can
                        // be edited.
                        for (var cellCount = 0; cellCount < r.Cells.Count - 1; cellCount++)
                        {
                            r.Cells[cellCount + 1].Activation = Activation.ActivateOnly;
                        }
                    }
                    if (this.ultragridGraph.Rows.Count > 0)
                    {
                        this.ultragridGraph.Rows.FilterRow.Activate();
                    }
                    this.ultragridGraph.Refresh();
                }
            }
            catch { }
        }

        /// <summary>
        /// Same row building as the text grid, but with source file, channel and hash columns. Only
        /// TimeWave rows stay editable.
        /// </summary>
        private void CreateGridDataWave()
        {
            try
            {
                this.ultragridGraph.DisplayLayout.UseFixedHeaders = true;
                this.ultragridGraph.DisplayLayout.Bands[0].Columns[0].Header.Fixed = true;
                for (var count = 0; count < this.ultragridGraph.DisplayLayout.Bands[0].Columns.Count; count++)
                {
                    this.ultragridGraph.DisplayLayout.Bands[0].Columns[count].Header.FixedHeaderIndicator = FixedHeaderIndicator.Button;
                    // HashName is kept only as data, so the column is hidden from view.
                    if (this.ultragridGraph.DisplayLayout.Bands[0].Columns[count].Key == "HashName")
                    {
                        this.ultragridGraph.DisplayLayout.Bands[0].Columns[count].Hidden = true;
                    }
                }
                if (this.ultragridGraph.DataSource != null)
                {
                    var context = VenusCommon.Core.Instance.Project.ChContexts.Where((ChannelContext x) => x.IsLoaded).OrderBy((ChannelContext x) => x.Parameter.No).ToArray();
                    foreach (var pt in context)
                    {
                        var r = this.ultragridGraph.DisplayLayout.Bands[0].AddNew();
                        r.Cells[0].Value = false;
                        r.Cells[1].Value = pt.Parameter.GraphName.ToString();
                        // Only the first source file path is shown for a graph.
                        r.Cells[2].Value = pt.Parameter.Files.Select(x => x.FileInfo.FullName).First();
                        // The channel is shown one-based, so Ch 0 appears as "1".
                        r.Cells[3].Value = (pt.Parameter.Ch + 1).ToString();
                        r.Cells[4].Value = CreateDateTime(pt.Parameter.MonitorSelectRange.Start);
                        r.Cells[5].Value = CreateDateTime(pt.Parameter.MonitorSelectRange.End);
                        // IsMatchSaveWave compares hashes through Parameter, not through this
                        // cell.
                        r.Cells[6].Value = pt.Parameter.HashName;
                        r.Cells[GRID_COLUMN_NAME_CONTEXT].Value = pt;
                        // Only TimeWave graphs can be ticked for WAV output. Other rows stay
                        // listed but disabled.
                        if (pt.Parameter.AnalysisOrGvAnalysis.TimeAnalysisType != TimeAnalysisType.Wave)
                        {
                            r.Activation = Activation.Disabled;
                        }
                        else
                        {
                            for (var cellCount = 0; cellCount < r.Cells.Count - 1; cellCount++)
                            {
                                r.Cells[cellCount + 1].Activation = Activation.ActivateOnly;
                            }
                        }
                    }
                    if (this.ultragridGraph.Rows.Count > 0)
                    {
                        this.ultragridGraph.Rows.FilterRow.Activate();
                    }
                    this.ultragridGraph.Refresh();
                }
            }
            catch { }
        }
        #endregion

        #region Control Event

        /// <summary>
        /// Builds the initial plain grid, then optionally selects a save type and pre-ticks the
        /// graph given to the constructor.
        /// </summary>
        private void FileFormatSelectDialog_Load(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                // The owner's icon is copied only when the form is shown with an owner.
                Icon = Owner.Icon;
            }

            // At load the save type index is still -1, so FileFormatType becomes -1 and a plain
            // header without a Context column is built.
            SetFileFormatType(this.cmbSaveType.SelectedIndex);
            this.SettingTitle();
            this.SettingGridHeader();
            this.SettingGridData();
            // Without a context the form opens with no save type chosen and the grid disabled.
            if (this.loadcontext != null)
            {
                // Setting the index raises CmbSaveType_SelectedIndexChanged, which rebuilds the
                // grid for that type before the rows are searched. The graph passed to the
                // constructor is then pre-ticked.
                this.cmbSaveType.SelectedIndex = this.loadisWave ? 1 : 0;
                // These rows come from the grid rebuilt by the index change above, so the Context
                // column exists here.
                foreach (var row in ultragridGraph.Rows)
                {
                    var ctx = row.Cells[GRID_COLUMN_NAME_CONTEXT].Value as ChannelContext;
                    if (ctx == this.loadcontext)
                    {
                        row.Cells[0].Value = true;
                        // Running the same logic as a user tick enables OK and updates the row
                        // rules and options for the pre-ticked graph.
                        this.SelectedChange();
                    }
                }
            }
        }

        #endregion

        #region Grid

        private IEnumerable<ChannelContext> GetSelectedContext()
        {
            // This returns only ticked rows whose graph is loaded, and it is re-evaluated on every
            // enumeration. The tick is read from the cell text, so it has to parse as a boolean.
            return this.ultragridGraph.Rows
                .Where(r => bool.Parse(r.Cells[0].Text))
                .Select(r => new { r, ctxt = GetContext(r) })
                .Where(a => a.ctxt.IsLoaded)
                .Select(a => a.ctxt);
        }

        /// <summary>
        /// Returns null when the cell does not hold a ChannelContext.
        /// </summary>
        private ChannelContext GetContext(UltraGridRow r)
        {
            return r.Cells[GRID_COLUMN_NAME_CONTEXT].Value as ChannelContext;
        }

        /// <summary>
        /// Each cell edit in the grid re-runs the selection logic.
        /// </summary>
        private void UltragridGraph_CellChange(object sender, CellEventArgs e)
        {
            SelectedChange();
        }

        private void SelectedChange()
        {
            // OK is enabled only while at least one loaded graph is ticked.
            this.btnOK.Enabled = this.GetSelectedContext().Any();
            // WAV uses its own row rules. Every other type, including -1 and 2, goes through the
            // text rules.
            if (FileFormatType == 1)
            {
                SelectedChangeWave();
            }
            else
            {
                SelectedChangeText();
            }
        }

        private void SelectedChangeText()
        {
            // The periodic calculation options are shown for Level, BandLevel, or G/V TimeWave
            // graphs, and never while side-by-side output is on.
            this.VisibleCalc(this.GetSelectedContext().Where(c => !chbMultiOutput.Checked).Where(c => c.Parameter.AnalysisOrGvAnalysis.TimeAnalysisType == TimeAnalysisType.Level
           || c.Parameter.AnalysisOrGvAnalysis.TimeAnalysisType == TimeAnalysisType.BandLevel
           || (c.Parameter.GvAnalysis.IsEnabled && c.Parameter.AnalysisOrGvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave))
                .Any(), GetSelectedContext().ToList());
            // Rows are narrowed only in side-by-side mode. Otherwise every row stays editable.
            if (chbMultiOutput.Checked)
            {
                UpdateActivationText(GetSelectedContext());
            }

        }

        private void UpdateActivationText(IEnumerable<ChannelContext> selectedList)
        {
            // A row stays editable in side-by-side mode only if it has no G/V analysis, is
            // TimeWave or Level, and matches the current selection.
            var results =
               ultragridGraph.Rows.Select(r => new { r, ctxt = GetContext(r) }).Select(a => new { item = a, isTarget = ((a.ctxt.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Wave || a.ctxt.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Level) && !a.ctxt.Parameter.GvAnalysis.IsEnabled) }).Select(a => new { target = a, isMatch = IsMatchSaveMultiText(selectedList, a.item.ctxt) }).Select(a => Tuple.Create(a.target.isTarget && a.isMatch, a.target.item.r));
            results.ForEach((bool isAct, UltraGridRow r) => { r.Activation = isAct ? Activation.AllowEdit : Activation.Disabled; });
        }

        private bool IsMatchSaveMultiText(IEnumerable<ChannelContext> selectedList, ChannelContext ctxt)
        {
            // With nothing ticked every row matches, and a ticked row always matches itself. Any
            // other row must match the first ticked graph on source hash, monitor range and time
            // analysis type. For Level graphs under Auto analysis distance it must also match on
            // time weighting.
            if (!selectedList.Any()) return true;
            if (selectedList.Any(c => c == ctxt)) return true;
            var ctx = selectedList.First();
            if (ctx.Parameter.HashName != ctxt.Parameter.HashName) return false;
            if (ctx.Parameter.MonitorSelectRange.Start != ctxt.Parameter.MonitorSelectRange.Start || ctx.Parameter.MonitorSelectRange.End != ctxt.Parameter.MonitorSelectRange.End) return false;
            if (ctx.Parameter.Analysis.TimeAnalysisType != ctxt.Parameter.Analysis.TimeAnalysisType) return false;
            if (ctxt.Parameter.Analysis.TimeAnalysisType == TimeAnalysisType.Level && VenusCommon.Core.Instance.Project.AppSetting.StartupAnalysisDistance == AnalysisDistance.Auto)
            {
                if (ctx.Parameter.Analysis.TimeWeighting != ctxt.Parameter.Analysis.TimeWeighting)
                    return false;
            }
            return true;
        }

        private void SelectedChangeWave()
        {
            UpdateActivationWave(GetSelectedContext());
        }

        private void UpdateActivationWave(IEnumerable<ChannelContext> selectedList)
        {
            // Only TimeWave rows are considered. With a selection, a row stays enabled only if it
            // is already ticked or shares the source hash with a ticked row while both are
            // synchronized.
            var results =
                ultragridGraph.Rows.Select(r => new { r, ctxt = GetContext(r) })
                .Select(a => new { item = a, isActivation = a.ctxt.Parameter.AnalysisOrGvAnalysis.TimeAnalysisType == TimeAnalysisType.Wave && IsMatchSaveWave(selectedList, a.ctxt) }).Select(a => Tuple.Create(a.isActivation, a.item.r));
            results
                .ForEach((bool isAct, UltraGridRow r) => { r.Activation = isAct ? Activation.AllowEdit : Activation.Disabled; });
        }
        private bool IsMatchSaveWave(IEnumerable<ChannelContext> selectedList, ChannelContext ctxt)
        {
            if (!selectedList.Any()) return true;
            if (selectedList.Any(c => c == ctxt)) return true;
            // For example, with graph A ticked, a graph B from the same source hash stays enabled
            // only if both A and B are synchronized, and an unsynchronized B is disabled.
            if (selectedList.Any(c => (c.Parameter.HashName == ctxt.Parameter.HashName) && ctxt.Parameter.IsSync && c.Parameter.IsSync)) return true;

            return false;
        }

        #endregion

        #region 関連プロパティ

        /// <summary>
        /// Changing the unit re-clamps the current text with the new unit's limits. For example,
        /// "500" with "ms" becomes 59 on switching to "sec".
        /// </summary>
        private void CmbCalc_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtCalc.Text = this.InputValueCheck().ToString();
        }

        /// <summary>
        /// Leaving the box clamps whatever was typed, so SingleTextOut reads a value already within
        /// the unit's range.
        /// </summary>
        private void TxtCalc_Leave(object sender, EventArgs e)
        {
            this.txtCalc.Text = this.InputValueCheck().ToString();
        }

        private int InputValueCheck()
        {
            // This converts the text to a number and clamps it per unit, then writes it back. An
            // empty box counts as 0 and so rises to the minimum.
            var value = string.IsNullOrEmpty(this.txtCalc.Text) ? 0 : Convert.ToInt32(this.txtCalc.Text);
            switch (this.cmbCalc.Text)
            {
                case "ms":
                    // For "ms" the lowest sampling rate among the ticked graphs sets the minimum.
                    // The upper limit is 999.
                    var ctxt = this.GetSelectedContext();
                    // MaxLength limits typing to three digits for "ms" and two for the other
                    // units, which matches each unit's upper limit.
                    this.txtCalc.MaxLength = 3;
                    // For example, "50" in Auto mode rises to 100, and "1500" would be cut to 999
                    // by the next line.
                    value = this.ToMinMillisecond(value, ctxt.Min(x => x.Parameter.SamplingRate));
                    value = value > 999 ? 999 : value;
                    break;
                case "sec":
                case "min":
                    this.txtCalc.MaxLength = 2;
                    // "sec" and "min" are limited to 1 to 59, and "h" to 1 to 24, so the period
                    // never reaches the next unit.
                    value = value < 1 ? 1 : value;
                    value = value > 59 ? 59 : value;
                    break;
                case "h":
                    this.txtCalc.MaxLength = 2;
                    value = value < 1 ? 1 : value;
                    value = value > 24 ? 24 : value;
                    break;
                default:
                    break;
            }
            return value;
        }

        private int ToMinMillisecond(int input, int samplingRate)
        {
            // In Raw mode the minimum is one sample period rounded up to whole milliseconds, so
            // 48000 Hz gives 1 ms and 500 Hz gives 2 ms. Otherwise the minimum is 100 ms.
            var min = VenusCommon.Core.Instance.Project.AppSetting.StartupAnalysisDistance == AnalysisDistance.Raw ? (int)System.Math.Ceiling(1d / samplingRate * 1000) : 100;
            // Values at or above the minimum pass unchanged, and the upper limit is applied by the
            // caller.
            if (input >= min) return input;
            return min;
        }

        private void TxtCalc_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the next control, which raises Leave and so clamps the value.
            // Other keys go through the unsigned integer key filter.
            if (e.KeyChar == '\r')
            {
                this.SelectNextControl(this.txtCalc, true, true, true, true);
            }
            else
            {
                VenusCommon.CommonFunction.GetInstance().CheckKeyPress_uint(ref e);
            }
        }

        /// <summary>
        /// Gives the localized dimension label used in the text grid's time graph column. An
        /// unknown value gives an empty string, which leaves only the type name after the space.
        /// </summary>
        public string ConvertDimmentionToString(Dimmention d)
        {
            switch (d)
            {
                case Dimmention.Acc:
                    return msXml.GetXMLString("RESOURCE_BASIC_ACC", true);
                case Dimmention.Vel:
                    return msXml.GetXMLString("RESOURCE_BASIC_VEL", true);
                case Dimmention.Disp:
                    return msXml.GetXMLString("RESOURCE_BASIC_DISP", true);
                default:
                    return String.Empty;
            }
        }
        #endregion
    }
}
