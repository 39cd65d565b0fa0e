/*
 * A WinForms control that edits the signal calibration held in Setting.View.Calibration: AC/DC
 * type, unit, calibration value and unit, and reference value and unit. Handlers attached by
 * SetEvent write user edits into that model. PropertyChanged reacts to model changes by calling
 * ViewControls, which copies the model back into the controls and lets SwitchView choose
 * visibility, enabled and read-only states by device and by whether a measurement exists. button1
 * asks subscribers for a calibration range and passes SelectRange as the callback that stores it.
 */
using System;
using System.Windows.Forms;
using VenusCommon;
using VenusCore.Gears;
using VenusCore.Gears.Parameters;
using VenusCore.FileReader;
using System.Data;


namespace VenusGraphController.UserControllers.Settings
{
    public class CalibrationSignalSetting : CalibrationSensitivitySetting
    {
        public CalibrationSignalSetting()
        {
            InitializeComponent();

            this.textBox3.IsIndexNumber = true;

            button1.Visible = true;
            // The click wraps SelectRange in the event args so a subscriber can pass back the
            // chosen path, channel and sample span; with no subscriber attached the click does
            // nothing.
            button1.Click += (s, e) =>
            {
                var request = new RangeSelectEventArgs(SelectRange);
                if (this.CalibrationRangeRequest != null)
                    this.CalibrationRangeRequest(this, request);
            };

            this.textBox1.MaxLength = 8;
            this.textBox3.MinValue = 0;

            // cmbCalibrationValue stays null until this runs, and SetEvent, DelEvent and
            // SwitchView all dereference it, so it must be built here in the constructor.
            InitCmbCalibrationValue();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cmbCalibrationValue;
        /// <summary>
        /// Two-row list behind comboBox1: row 0 is the dB resource string and row 1 mirrors
        /// Calibration.Unit; PropertyChanged rewrites row 1 in place.
        /// </summary>
        private System.Data.DataTable unitSource;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CalibrationSignalSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CalibrationSignalSetting";
            this.Size = new System.Drawing.Size(356, 400);
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Builds a fixed two-entry list (1 and 10) for microphone calibration, using a comma
        /// decimal separator in the captions whenever DispFormatDecimal is nonzero. The combo
        /// copies textBox2's size and tab index and is put in textBox2's own table cell, so the two
        /// overlap and SwitchView shows only one at a time.
        /// </summary>
        private void InitCmbCalibrationValue()
        {
            var table = new DataTable();
            table.Columns.Add("Value", typeof(Double));
            table.Columns.Add("Display", typeof(String));
            if (Core.Instance.Project.AppSetting.DialogInfo.DispFormatDecimal == 0)
            {
                table.Rows.Add(1D, "1.0...E+0");
                table.Rows.Add(10D, "10.0...E+0");
            }
            else
            {
                table.Rows.Add(1D, "1,0...E+0");
                table.Rows.Add(10D, "10,0...E+0");
            }
            cmbCalibrationValue = new System.Windows.Forms.ComboBox();
            cmbCalibrationValue.DataSource = table;
            cmbCalibrationValue.DisplayMember = "Display";
            cmbCalibrationValue.ValueMember = "Value";
            cmbCalibrationValue.Size = textBox2.Size;
            cmbCalibrationValue.TabIndex = textBox2.TabIndex;
            cmbCalibrationValue.DropDownStyle = ComboBoxStyle.DropDownList;
            tableLayoutPanel2.Controls.Add(cmbCalibrationValue);
            tableLayoutPanel2.SetCellPosition(cmbCalibrationValue, tableLayoutPanel2.GetCellPosition(textBox2));
        }

        /// <summary>
        /// Stores the picked range as a new CalibrationRangeObject, replacing the whole Range
        /// instead of editing the existing one.
        /// </summary>
        private void SelectRange(String[] path, int ch, long start, long end)
        {
            Setting.View.Calibration.Range = new CalibrationRangeObject() { Path = path, Ch = ch, Start = start, End = end };
        }

        /// <summary>
        /// Rebuilds the unit list from scratch each time. ViewControls relies on index 0 being the
        /// dB entry when it sets textBox2.IsIndexNumber.
        /// </summary>
        protected override void UpdateParam()
        {
            this.unitSource = new System.Data.DataTable();
            this.unitSource.Columns.Add("Value").DataType = typeof(String);
            this.unitSource.Rows.Add(xml.GetXMLString("RESOURCE_BASIC_DB", true));
            this.unitSource.Rows.Add(Setting.View.Calibration.Unit);


            comboBox1.DisplayMember = "Value";
            comboBox1.ValueMember = "Value";
            // DataSource is assigned after DisplayMember and ValueMember, so the list binds with
            // its column names already set.
            comboBox1.DataSource = this.unitSource;

        }

        /// <summary>
        /// Each subscription here has a matching removal in DelEvent. Removing with a new delegate
        /// still works because delegates to the same method on the same object compare equal.
        /// Calling SetEvent twice without DelEvent in between would subscribe each handler twice.
        /// </summary>
        protected override void SetEvent()
        {
            this.radioButton1.Click += new System.EventHandler(radioButton_Click);
            this.radioButton2.Click += new System.EventHandler(radioButton_Click);
            this.textBox1.Leave += new System.EventHandler(textBox1_Leave);
            this.cmbCalibrationValue.SelectedIndexChanged += new System.EventHandler(cmbCalibrationValue_SelectedIndexChanged);
            this.textBox2.Leave += new System.EventHandler(textBox2_Leave);
            this.textBox3.Leave += new System.EventHandler(textBox3_Leave);
            this.comboBox1.SelectedValueChanged += new System.EventHandler(comboBox1_SelectedValueChanged);
            this.textBox5.Leave += new System.EventHandler(textBox5_Leave);
        }
        #region Events
        public delegate void ChangeButtonEnableEventHandler(bool enable);

        /// <summary>
        /// Raised with false after the user confirms a signal-type change that discards an existing
        /// measurement.
        /// </summary>
        public event ChangeButtonEnableEventHandler ChangeButtonEnable;

        public event System.EventHandler<RangeSelectEventArgs> CalibrationRangeRequest;

        private void OnChangeButtonEnable(bool enable)
        {
            if (ChangeButtonEnable != null)
                ChangeButtonEnable(enable);
        }


        /// <summary>
        /// Invoked without a null check once a signal-type change is confirmed, so it must be
        /// assigned before the user can reach that prompt.
        /// </summary>
        public System.Action SetDefaultValue;
        private void radioButton_Click(object sender, System.EventArgs e)
        {

            //若有動, 才彈出話視窗
            var isChange = false;
            // It counts as a change only when the clicked button differs from the stored type;
            // clicking the already-selected type does nothing.
            if (((RadioButton)sender == radioButton1 && Setting.View.Calibration.SignalType != SignalType.AC) ||
                ((RadioButton)sender == radioButton2 && Setting.View.Calibration.SignalType != SignalType.DC))
            {
                isChange = true;
            }

            if (isChange)
            {

                // A measurement counts as existing when a Range is set or both AValueAve and
                // AValueRms are numbers; only then does the user have to confirm.
                if (Setting.View.Calibration.Range != null || (!double.IsNaN(Setting.View.Calibration.AValueAve) && !double.IsNaN(Setting.View.Calibration.AValueRms)))
                {
                    var result = MsgBox.Show("MESSAGE_TEXT_OHER_CALIBLATION_SIGNAL_CHANGE",
                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                        System.Windows.Forms.MessageBoxIcon.Warning,
                        string.Empty);

                    // On cancel the handlers are detached while ViewControls resets the radio
                    // buttons from the unchanged model, so restoring them cannot trigger
                    // radioButton_Click again.
                    if (DialogResult.Cancel == result)
                    {
                        DelEvent();
                        ViewControls();
                        SetEvent();
                        return;
                    }

                    // Order matters: the button is disabled and the new type stored before
                    // SetDefaultValue runs, so any defaults it applies see the new type.
                    OnChangeButtonEnable(false);
                    SetSignalType();

                    SetDefaultValue();
                }
                else
                {
                    SetSignalType();
                }
            }
        }

        /// <summary>
        /// Reads the type from the radio buttons, not from the sender. Switching to DC while the
        /// calibration unit is the dB string also sets Unit to the EU string, the same rule
        /// comboBox1_SelectedValueChanged applies.
        /// </summary>
        private void SetSignalType()
        {
            if (radioButton1.Checked)
            {
                Setting.View.Calibration.SignalType = SignalType.AC;
            }
            else
            {
                Setting.View.Calibration.SignalType = SignalType.DC;

                //VA01 電壓範圍轉換
                if (Setting.View.Calibration.SignalType == SignalType.DC &&
                    Setting.View.Calibration.CalibrationUnit == xml.GetXMLString("RESOURCE_BASIC_DB", true))
                {
                    Setting.View.Calibration.Unit = xml.GetXMLString("RESOURCE_BASIC_EU", true);
                }
            }
        }

        protected override void DelEvent()
        {
            this.radioButton1.Click -= new System.EventHandler(radioButton_Click);
            this.radioButton2.Click -= new System.EventHandler(radioButton_Click);
            this.textBox1.Leave -= new System.EventHandler(textBox1_Leave);
            this.textBox2.Leave -= new System.EventHandler(textBox2_Leave);
            this.cmbCalibrationValue.SelectedIndexChanged -= new System.EventHandler(cmbCalibrationValue_SelectedIndexChanged);
            this.textBox3.Leave -= new System.EventHandler(textBox3_Leave);
            this.comboBox1.SelectedValueChanged -= new System.EventHandler(comboBox1_SelectedValueChanged);
            this.textBox5.Leave -= new System.EventHandler(textBox5_Leave);
        }
        #endregion
        #region Controls Events
        /// <summary>
        /// A unit exactly equal to the V resource string is stored with two trailing spaces, e.g.
        /// "V" becomes "V  ". ViewControls trims it, so the padding never shows in the box. Empty
        /// text clears Unit to null.
        /// </summary>
        private void textBox1_Leave(object sender, System.EventArgs e)
        {
            var newVal = textBox1.Text;
            if (xml.GetXMLString("RESOURCE_BASIC_V", true) == newVal)
            {
                newVal = (newVal += "  ");
            }

            if (!String.IsNullOrEmpty(newVal))
                Setting.View.Calibration.Unit = newVal;
            else
                Setting.View.Calibration.Unit = null;
        }

        /// <summary>
        /// Empty text stores NaN, which ViewControls turns back into an empty box.
        /// </summary>
        private void textBox2_Leave(object sender, System.EventArgs e)
        {
            if (!String.IsNullOrEmpty(textBox2.Text))
                Setting.View.Calibration.CalibrationValue = textBox2.Text.ParseDouble();
            else
                Setting.View.Calibration.CalibrationValue = double.NaN;
        }

        /// <summary>
        /// Writes only for the Microphone device; the selected value is the Double from the table's
        /// Value column.
        /// </summary>
        private void cmbCalibrationValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Setting.View.Calibration.Device == SignalDevice.Microphone && cmbCalibrationValue.SelectedValue != null)
                Setting.View.Calibration.CalibrationValue = (Double)cmbCalibrationValue.SelectedValue;
        }

        private void textBox3_Leave(object sender, System.EventArgs e)
        {
            if (!String.IsNullOrEmpty(textBox3.Text))
                Setting.View.Calibration.ReferenceValue = textBox3.Text.ParseDouble();
            else
                Setting.View.Calibration.ReferenceValue = double.NaN;
        }

        /// <summary>
        /// An empty or null selection is ignored and leaves CalibrationUnit as it was.
        /// </summary>
        private void comboBox1_SelectedValueChanged(object sender, System.EventArgs e)
        {
            String selectedValue = (String)(sender as ComboBox).SelectedValue;

            if (!String.IsNullOrEmpty(selectedValue))
            {
                Setting.View.Calibration.CalibrationUnit = selectedValue;
                //VA10 電壓範圍轉換
                if (Setting.View.Calibration.SignalType == SignalType.DC &&
                    Setting.View.Calibration.CalibrationUnit == xml.GetXMLString("RESOURCE_BASIC_DB", true))
                {
                    Setting.View.Calibration.Unit = xml.GetXMLString("RESOURCE_BASIC_EU", true);
                }
            }
        }

        private void textBox5_Leave(object sender, System.EventArgs e)
        {
            if (!String.IsNullOrEmpty(textBox5.Text))
                Setting.View.Calibration.ReferenceUnit = textBox5.Text;
            else
                Setting.View.Calibration.ReferenceUnit = null;
        }


        #endregion

        #region IUserRenderer Members
        /// <summary>
        /// Dispatches on the property name produced by Extensions.GetName. A Unit change also
        /// rewrites unitSource row 1 (empty string for null) and forces ReferenceUnit to match
        /// before refreshing. This needs UpdateParam to have built unitSource first.
        /// </summary>
        protected override void PropertyChanged(String name)
        {
            if (name.Equals(Extensions.GetName(() => Setting.View.Calibration.Unit)))
            {
                this.unitSource.Rows[1][0] = Setting.View.Calibration.Unit ?? String.Empty;
                Setting.View.Calibration.ReferenceUnit = Setting.View.Calibration.Unit;
                ViewControls();
            }

            else if (name.Equals(Extensions.GetName(() => Setting.View.Calibration.CalibrationUnit)))
            {
                ViewControls();
            }
            else if (name.Equals(Extensions.GetName(() => Setting.View.Calibration.SignalType)))
            {
                ViewControls();
            }
            else if (name.Equals(Extensions.GetName(() => Setting.View.Calibration.Range)))
            {
                ViewControls();
            }
        }


        /// <summary>
        /// Copies the model into every control and then hands off to SwitchView.
        /// </summary>
        public override void ViewControls()
        {
            radioButton1.Checked = this.Setting.View.Calibration.SignalType == SignalType.AC;
            radioButton2.Checked = this.Setting.View.Calibration.SignalType == SignalType.DC;

            textBox1.Text = (this.Setting.View.Calibration.Unit ?? "").Trim();
            // NaN means no value and is shown as an empty box rather than as "NaN".
            textBox2.Text = Double.IsNaN(this.Setting.View.Calibration.CalibrationValue) ? ""
                : this.Setting.View.Calibration.CalibrationValue.ToString();
            // The preset combo is synced only while it is the visible, enabled input; otherwise
            // textBox2 carries the value.
            if (cmbCalibrationValue.Enabled && cmbCalibrationValue.Visible && !Double.IsNaN(this.Setting.View.Calibration.CalibrationValue))
                cmbCalibrationValue.SelectedValue = this.Setting.View.Calibration.CalibrationValue.ToString();
            comboBox1.SelectedValue = this.Setting.View.Calibration.CalibrationUnit;
            textBox4.Text = this.Setting.View.Calibration.CalibrationUnit;
            textBox3.Text = this.Setting.View.Calibration.ReferenceValue.ToString();
            textBox5.Text = this.Setting.View.Calibration.ReferenceUnit;

            textBox2.IsIndexNumber = comboBox1.SelectedIndex != 0;  //VA01 or VA10 is 0
            // Runs last so its visibility and read-only choices override anything set above.
            SwitchView();
        }

        /// <summary>
        /// Starts from textBox2 shown and the preset combo hidden, then adjusts by device, treating
        /// a null device as PickVibration. Devices matching no case keep their current states,
        /// apart from the button2 and reference-unit handling at the end.
        /// </summary>
        private void SwitchView()
        {
            cmbCalibrationValue.Hide();
            textBox2.Show();

            switch (Setting.View.Calibration.Device ?? SignalDevice.PickVibration)
            {
                case SignalDevice.PickVibration:
                case SignalDevice.PickVibration_Sensitivity:
                case SignalDevice.Microphone_Sensitivity:
                case SignalDevice.VibrationLevel:
                case SignalDevice.Microphone:
                    // With no measurement yet, group01 stays disabled and the unit list is
                    // offered. After a measurement, group01 is enabled, group03 made read-only,
                    // the unit shown as fixed text, and a Microphone swaps textBox2 for the preset
                    // list.
                    if (Setting.View.Calibration.Range == null &&
                        double.IsNaN(Setting.View.Calibration.AValueAve) &&
                        double.IsNaN(Setting.View.Calibration.AValueRms))
                    {
                        //開始設定時不可以設定(須先量測)
                        foreach (Control item in group01)
                            item.Enabled = false;
                        comboBox1.Visible = true;
                        textBox4.Visible = false;
                    }
                    else
                    {
                        foreach (Control item in group01)
                            item.Enabled = true;
                        foreach (TextBox item in group03)
                            item.ReadOnly = true;

                        //VA01 or VA10不用改設定
                        comboBox1.Visible = false;
                        textBox4.Visible = true;

                        if (Setting.View.Calibration.Device == SignalDevice.Microphone)
                        {
                            textBox2.Hide();
                            cmbCalibrationValue.Show();
                        }
                    }

                    foreach (Control item in group02)
                        item.Visible = false;

                    // Runs after the group03 loop, so the reference value stays editable for these
                    // two devices even after a measurement.
                    if (Setting.View.Calibration.Device == SignalDevice.VibrationLevel ||
                        Setting.View.Calibration.Device == SignalDevice.Microphone)
                        textBox3.ReadOnly = false;
                    break;

                // For the noise meter the unit combo is replaced by read-only text while dynamic
                // analysis is running, and group02 is shown, unlike the sensor devices.
                case SignalDevice.NoiseMeter:

                    //(!) 因為DAQ 先啟動才會呼叫到啟動動態分析, 所以需使用 执行中動態分析的設定  Setting.View.GvAnalysis.IsEnabled
                    if (Setting.View.GvAnalysis.IsEnabled)
                    {
                        // 執行中不可修改, 所以不顯示 Combox
                        comboBox1.Visible = false;
                        textBox4.Visible = true;
                    }
                    else
                    {
                        comboBox1.Visible = true;
                        textBox4.Visible = false;
                    }

                    if (Setting.View.Calibration.Range == null &&
                        double.IsNaN(Setting.View.Calibration.AValueAve) &&
                        double.IsNaN(Setting.View.Calibration.AValueRms))
                    {
                        //開始設定時不可以設定(須先量測) -> group01 -> [校正值／設定値]
                        foreach (Control item in group01)
                            item.Enabled = false;
                    }
                    else
                    {
                        foreach (Control item in group01)
                            item.Enabled = true;

                        foreach (TextBox item in group03)
                            item.ReadOnly = false;

                        if (!Setting.View.GvAnalysis.IsEnabled)
                        {
                            textBox1.ReadOnly = false;
                            textBox4.ReadOnly = false;
                        }
                        else
                        {
                            textBox1.ReadOnly = true;
                            textBox4.ReadOnly = true;
                        }
                        // After a measurement the reference unit is never editable here, whatever
                        // the analysis state.
                        textBox5.ReadOnly = true;
                    }

                    foreach (Control item in group02)
                        item.Visible = true;
                    break;
                default:
                    break;
            }

            // These run after the device branches and override them: button2 is always hidden, and
            // with the time unit hidden the reference unit is cleared in the model and locked.
            this.button2.Visible = false;
            if (!Setting.View.TimeUnitVisible())
            {
                this.Setting.View.Calibration.ReferenceUnit = string.Empty;
                this.textBox5.ReadOnly = true;
            }
        }

        /// <summary>
        /// Sets captions from the given language file using the keys shown; controls not listed
        /// keep their current text.
        /// </summary>
        protected override void SetLang(XMLFileRead xml)
        {
            label1.Text = xml.GetXMLString("lblCaribrationType", true);
            radioButton1.Text = xml.GetXMLString("rbtypeAC", true);
            radioButton2.Text = xml.GetXMLString("rbtypeDC", true);
            button1.Text = xml.GetXMLString("btnCaribrationRange", true);
            label2.Text = xml.GetXMLString("lblUnitAfterCalibration", true);
            label3.Text = xml.GetXMLString("lblCaribrationVal", true);
            label4.Text = xml.GetXMLString("lbldBBasicVal", true);
        }
        #endregion
    }
}
