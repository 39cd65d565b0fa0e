/*
 * Builds and drives a WinForms panel for the time-graph Y axis: unit, scale mode, manual upper and
 * lower limits and a dB display switch, all read from and written to `Setting.View.Axis`.
 * `InitControl` builds the two combo data tables and a hidden overlay label, and `SetEvent` wires
 * control events that write user edits into `Setting.View`. `PropertyChanged` reacts to changed
 * property names by resetting or clamping limits and then calling `ViewControls`. `ViewControls`
 * refreshes the unit list through `SetCalibrationValue`, enables and bounds the limit boxes, and
 * hides rows through `SetVisible`. `AllMode` must be set before `InitControl`, because it decides
 * whether a third unit row is built.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using VenusCore.Gears;
using VenusCore.Gears.Calibrator;
using VenusCore.Gears.Parameters;
using VenusCore.FileReader;
using VenusGraphController.Controllers;
using VenusCommon;

namespace VenusGraphController.UserControllers.Settings
{
    public partial class AxisTimeSetting : SettingBase
    {
        /// <summary>
        /// Transparent overlay label created in `InitControl`, added on top of the other controls
        /// and hidden by default; `EnableControl` only toggles its visibility.
        /// </summary>
        private OpacityAndTransparencyLabel mOpacityLabel;

        /// <summary>
        /// True while the overlay is hidden. Setting false shows the overlay. Hidden from the
        /// designer's property grid.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Browsable(false)]
        public bool EnableControl
        {
            get { return !this.mOpacityLabel.Visible; }
            set { this.mOpacityLabel.Visible = !value; }
        }

        /// <summary>
        /// Widens limits to the full ±2147483648 range, adds a third unit row at build time, and
        /// switches off most of the clamping and resetting done in `PropertyChanged`,
        /// `ResetManualScale` and `ViewControls`.
        /// </summary>
        public bool AllMode { get; set; }

        public AxisTimeSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the combo data tables from localized strings. In the unit table the stored value
        /// and the shown text are the same string. In the scale table an `AxisScale` value is
        /// paired with its name. Any previous overlay label is removed and disposed first, so
        /// repeated calls leave a single overlay.
        /// </summary>
        protected override void InitControl()
        {
            this.unitSource = new System.Data.DataTable();
            this.unitSource.Columns.Add("Value").DataType = typeof(string);
            this.unitSource.Rows.Add(new object[] { this.xml.GetXMLString("RESOURCE_BASIC_WAVE", true) });
            this.unitSource.Rows.Add(new object[] { this.xml.GetXMLString("RESOURCE_BASIC_V", true) });
            if (this.AllMode) this.unitSource.Rows.Add(new object[] { this.xml.GetXMLString("RESOURCE_BASIC_EU", true) });
            this.comboBox1.DataSource = this.unitSource;
            this.comboBox1.DisplayMember = "Value";
            this.comboBox1.ValueMember = "Value";

            this.scaleSource = new System.Data.DataTable();
            this.scaleSource.Columns.Add("Value").DataType = typeof(AxisScale);
            this.scaleSource.Columns.Add("Display");
            this.scaleSource.Rows.Add(new object[] { AxisScale.Auto, AxisScale.Auto.ToString() });
            this.scaleSource.Rows.Add(new object[] { AxisScale.Full, AxisScale.Full.ToString() });
            this.scaleSource.Rows.Add(new object[] { AxisScale.Manual, AxisScale.Manual.ToString() });
            this.comboBox2.DataSource = this.scaleSource;
            this.comboBox2.ValueMember = "Value";
            this.comboBox2.DisplayMember = "Display";

            if (this.mOpacityLabel != null)
            {
                this.Controls.Remove(mOpacityLabel);
                this.mOpacityLabel.Dispose();
                this.mOpacityLabel = null;
            }
            this.mOpacityLabel = new OpacityAndTransparencyLabel();
            this.Controls.Add(mOpacityLabel);
            this.mOpacityLabel.Opacity = 0;
            this.mOpacityLabel.AllowTransparency = true;
            this.mOpacityLabel.BringToFront();
            this.mOpacityLabel.Visible = false;

        }

        /// <summary>
        /// Attaches the handlers that push control edits into `Setting.View`, and registers
        /// modification markers on the labels and checkbox. Each marker compares a `View` axis
        /// value with the matching `Org` value; doubles are compared through `DiffDouble`.
        /// </summary>
        protected override void SetEvent()
        {
            this.comboBox1.SelectedValueChanged += new System.EventHandler(comboBox1_SelectedValueChanged);
            this.comboBox2.SelectedValueChanged += new System.EventHandler(comboBox2_SelectedValueChanged);
            this.textBox1.Leave += new EventHandler(textBox1_Leave);
            this.textBox2.Leave += new EventHandler(textBox2_Leave);
            this.checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            this.SetModEvent(this.label2, () => this.Setting.View.Axis.TimeAxisYUnit != this.Setting.Org.Axis.TimeAxisYUnit);
            this.SetModEvent(this.label3, () => this.Setting.View.Axis.TimeAxisYScale != this.Setting.Org.Axis.TimeAxisYScale);
            this.SetModEvent(this.label4, () => this.DiffDouble(this.Setting.View.Axis.TimeAxisYMax, this.Setting.Org.Axis.TimeAxisYMax));
            this.SetModEvent(this.label5, () => this.DiffDouble(this.Setting.View.Axis.TimeAxisYMin, this.Setting.Org.Axis.TimeAxisYMin));
            this.SetModEvent(this.checkBox1, () => this.Setting.View.Axis.IsTimeAxisDBDisplay != this.Setting.Org.Axis.IsTimeAxisDBDisplay);
        }

        /// <summary>
        /// Detaches the same five control handlers that `SetEvent` attaches; each `-=` must match
        /// its `+=` exactly, or the handler stays attached.
        /// </summary>
        protected override void DelEvent()
        {
            this.comboBox1.SelectedValueChanged -= new System.EventHandler(comboBox1_SelectedValueChanged);
            this.comboBox2.SelectedValueChanged -= new System.EventHandler(comboBox2_SelectedValueChanged);
            this.textBox1.Leave -= new EventHandler(textBox1_Leave);
            this.textBox2.Leave -= new EventHandler(textBox2_Leave);
            this.checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);
        }

        private void comboBox1_SelectedValueChanged(object sender, System.EventArgs e)
        {
            // Skips null or empty selections, which can occur while the unit table is cleared or
            // rebuilt, so the stored unit is not overwritten with an empty value.
            if (string.IsNullOrEmpty((string)((ComboBox)sender).SelectedValue)) return;

            this.Setting.View.Axis.TimeAxisYUnit = (string)((ComboBox)sender).SelectedValue;
        }

        /// <summary>
        /// The scale table's Value column is the selected value, so it unboxes directly to
        /// `AxisScale`.
        /// </summary>
        private void comboBox2_SelectedValueChanged(object sender, System.EventArgs e)
        {
            this.Setting.View.Axis.TimeAxisYScale = (AxisScale)((ComboBox)sender).SelectedValue;
        }

        /// <summary>
        /// Commits the upper limit when focus leaves the box. Outside dB display, a value below the
        /// current lower limit is rejected. For example, with a minimum of 0, typing -5 shows the
        /// error and puts the stored maximum back in the box. Empty text also restores the stored
        /// maximum.
        /// </summary>
        private void textBox1_Leave(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textBox1.Text))
            {
                var value = Extends.ParseDouble(this.textBox1.Text);
                if (!this.Setting.View.Axis.IsTimeAxisDBDisplay &&  value < this.Setting.View.Axis.TimeAxisYMin)
                {
                    MsgBox.Show("MESSAGE_TEXT_LOWWER_OUTOFSCOPE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.textBox1.Text = this.Setting.View.Axis.TimeAxisYMax.ToString();
                    return;
                }
                this.Setting.View.Axis.TimeAxisYMax = value;
            }
            else
            {
                this.textBox1.Text = this.Setting.View.Axis.TimeAxisYMax.ToString();
            }
        }

        /// <summary>
        /// Mirror of `textBox1_Leave` for the lower limit: outside dB display a value above the
        /// current maximum is rejected and the stored minimum is put back; empty text also restores
        /// it.
        /// </summary>
        private void textBox2_Leave(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textBox2.Text))
            {
                var value = Extends.ParseDouble(this.textBox2.Text);
                if (!this.Setting.View.Axis.IsTimeAxisDBDisplay && value > this.Setting.View.Axis.TimeAxisYMax)
                {
                    MsgBox.Show("MESSAGE_TEXT_LOWWER_OUTOFSCOPE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.textBox2.Text = this.Setting.View.Axis.TimeAxisYMin.ToString();
                    return;
                }
                this.Setting.View.Axis.TimeAxisYMin = value;
            }
            else
            {
                this.textBox2.Text = this.Setting.View.Axis.TimeAxisYMin.ToString();
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.Setting.View.Axis.IsTimeAxisDBDisplay = checkBox1.Checked;
        }

        /// <summary>
        /// Rebuilds `AnalysisOrGvAnalysis` from `View` first, so every branch below reads the
        /// current analysis type. The scale check is a separate `if` ahead of the `else-if` chain,
        /// which starts at the unit check.
        /// </summary>
        protected override void PropertyChanged(string name)
        {
            this.Setting.View.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(this.Setting.View);
            if (name.Equals(Extensions.GetName<AxisScale>(() => this.Setting.View.Axis.TimeAxisYScale)))
            {
                // Outside `AllMode`, Full scale loads computed limits for the current analysis
                // type and dB setting, while Auto or Manual restores the original limits from
                // `Org`.
                if (!this.AllMode)
                {
                    if (this.Setting.View.Axis.TimeAxisYScale == AxisScale.Full)
                    {
                        this.ResetManualScale();
                    }
                    else
                    {
                        this.Setting.View.Axis.TimeAxisYMin = this.Setting.Org.Axis.TimeAxisYMin;
                        this.Setting.View.Axis.TimeAxisYMax = this.Setting.Org.Axis.TimeAxisYMax;
                    }
                }
                this.ViewControls();
            }
            if (name.Equals(Extensions.GetName<string>(() => this.Setting.View.Axis.TimeAxisYUnit)))
            {
                // A unit change resets limits by the same rule as a scale change, because limits
                // computed for one unit do not carry over to another.
                if (!this.AllMode)
                {
                    if (this.Setting.View.Axis.TimeAxisYScale == AxisScale.Full)
                    {
                        this.ResetManualScale();
                    }
                    else
                    {
                        this.Setting.View.Axis.TimeAxisYMin = this.Setting.Org.Axis.TimeAxisYMin;
                        this.Setting.View.Axis.TimeAxisYMax = this.Setting.Org.Axis.TimeAxisYMax;
                    }
                }
                this.ViewControls();
            }
            else if (name.Equals(Extensions.GetName<bool>(() => this.Setting.View.Axis.IsTimeAxisDBDisplay)))
            {
                // Switching dB display changes the meaning of the limits, so the scale falls back
                // to Auto.
                this.Setting.View.Axis.TimeAxisYScale = AxisScale.Auto;
                this.ViewControls();
            }
            else if (name.Equals(Extensions.GetName<TimeAnalysisType>(() => this.Setting.View.AnalysisOrGvAnalysis.TimeAnalysisType)))
            {
                // Copies the analysis type into the axis settings so the axis records which
                // analysis it is scaled for.
                this.Setting.View.Axis.TimeAnalysisType = this.Setting.View.AnalysisOrGvAnalysis.TimeAnalysisType;
                this.ViewControls();
            }
            else if (name.Equals(Extensions.GetName<string>(() => this.Setting.View.Calibration.SensitivityUnit)))
            {
                this.ViewControls();
            }
            else if (name.Equals(Extensions.GetName<string>(() => this.Setting.View.Calibration.CalibrationUnit)))
            {
                this.ViewControls();
            }
            else if (name.Equals(Extensions.GetName<double>(() => this.Setting.View.Axis.TimeAxisYMin)))
            {
                // Keeps min ≤ max outside dB display and `AllMode`, except for Level analysis.
                // Example: max 10, min set to 12 gives min 10.
                if (!this.Setting.View.Axis.IsTimeAxisDBDisplay &&
                    this.Setting.View.Axis.TimeAxisYMin > this.Setting.View.Axis.TimeAxisYMax &&
                   !this.AllMode &&
                   this.Setting.View.AnalysisOrGvAnalysis.TimeAnalysisType != TimeAnalysisType.Level)
                {
                    this.Setting.View.Axis.TimeAxisYMin = this.Setting.View.Axis.TimeAxisYMax;
                }
                this.ViewControls();
            }
            else if (name.Equals(Extensions.GetName<double>(() => this.Setting.View.Axis.TimeAxisYMax)))
            {
                // Same ordering rule from the maximum side, without the Level exception. Example:
                // min 5, max set to 3 gives max 5.
                if (!this.Setting.View.Axis.IsTimeAxisDBDisplay &&
                    this.Setting.View.Axis.TimeAxisYMin > this.Setting.View.Axis.TimeAxisYMax &&
                    !this.AllMode)
                {
                    this.Setting.View.Axis.TimeAxisYMax = this.Setting.View.Axis.TimeAxisYMin;
                }
                this.ViewControls();
            }
        }

        /// <summary>
        /// Loads the Full-scale limits for the current analysis type. The maximum is written before
        /// the minimum. In `AllMode` only the analysis parameter is refreshed and the limits are
        /// left unchanged.
        /// </summary>
        private void ResetManualScale()
        {
            this.Setting.View.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(this.Setting.View);
            if (!this.AllMode)
            {
                this.Setting.View.Axis.TimeAxisYMax = this.GetManualScaleMax();
                this.Setting.View.Axis.TimeAxisYMin = this.GetManualScaleMin();
            }
            // For a non-Level analysis in dB display, the minimum is computed and written a second
            // time, after the maximum has been set.
            if (!this.AllMode && this.Setting.View.AnalysisOrGvAnalysis.TimeAnalysisType != TimeAnalysisType.Level &&
                this.Setting.View.Axis.IsTimeAxisDBDisplay)
            {
                this.Setting.View.Axis.TimeAxisYMin = this.GetManualScaleMin();
            }
        }

        /// <summary>
        /// Lower Full-scale limit. In `AllMode` it is the negated upper bound: -2147483648, or its
        /// 20·log value in dB. Otherwise the data source follows the analysis type and the base
        /// class's `GetLowerAxis` supplies the value.
        /// </summary>
        private double GetManualScaleMin()
        {
            this.Setting.View.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(this.Setting.View);
            bool isDB = Setting.View.Axis.IsTimeAxisDBDisplay;
            double upperAxis;
            if (this.AllMode)
            {
                upperAxis = 2147483648.0f;
                if (isDB) upperAxis = Calibrator.Log(upperAxis, 20d);
                return -upperAxis;
            }
            From from = From.Wave;
            // Level reads wave data, Spectrogram and BandLevel read FFT data, and every other type
            // keeps the Wave default.
            switch (Setting.View.AnalysisOrGvAnalysis.TimeAnalysisType)
            {
                case TimeAnalysisType.Level:
                    from = From.Wave;
                    break;
                case TimeAnalysisType.Spectrogram:
                case TimeAnalysisType.BandLevel:
                    from = From.FFT;
                    break;
                default:
                    break;
            }
            double value = this.GetLowerAxis(from, Setting.View.Axis.IsTimeAxisDBDisplay);
            return value;
        }

        /// <summary>
        /// Upper Full-scale limit, using the same `AllMode` bound and the same source mapping as
        /// `GetManualScaleMin`, resolved through `GetUpperAxis`.
        /// </summary>
        private double GetManualScaleMax()
        {
            this.Setting.View.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(this.Setting.View);
            bool isDB = Setting.View.Axis.IsTimeAxisDBDisplay;
            double upperAxis;
            if (this.AllMode)
            {
                upperAxis = 2147483648.0f;
                if (isDB) upperAxis = Calibrator.Log(upperAxis, 20d);
                return upperAxis;
            }
            From from = From.Wave;
            switch (Setting.View.AnalysisOrGvAnalysis.TimeAnalysisType)
            {
                case TimeAnalysisType.Level:
                case TimeAnalysisType.Wave:
                    from = From.Wave;
                    break;
                case TimeAnalysisType.Spectrogram:
                case TimeAnalysisType.BandLevel:
                    from = From.FFT;
                    break;
                default:
                    break;
            }
            return this.GetUpperAxis(from, Setting.View.Axis.IsTimeAxisDBDisplay);
        }

        public override void ViewControls()
        {
            // Runs first so the unit list and selected unit match the calibration before the scale
            // and limits are shown.
            this.SetCalibrationValue(this.Setting.View);
            // The scale table stores its enum column as Int32, so the lookup value is the number.
            this.comboBox2.SelectedValue = (int)Setting.View.Axis.TimeAxisYScale;
            this.Setting.View.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(this.Setting.View);
            // The upper box is editable only under Manual scale. Outside `AllMode` the lower box
            // is also disabled for Level analysis in dB display.
            this.textBox1.Enabled = this.Setting.View.Axis.TimeAxisYScale == AxisScale.Manual;
            if (this.AllMode)
            {
                this.textBox2.Enabled = this.Setting.View.Axis.TimeAxisYScale == AxisScale.Manual;
            }
            else
            {
                this.textBox2.Enabled = (this.Setting.View.AnalysisOrGvAnalysis.TimeAnalysisType != TimeAnalysisType.Level ||
                    !Setting.View.Axis.IsTimeAxisDBDisplay) && this.Setting.View.Axis.TimeAxisYScale == AxisScale.Manual;
            }
            // In dB display the limit boxes accept ±6000; otherwise they accept ±2147483648.
            this.textBox1.MinValue = (Setting.View.Axis.IsTimeAxisDBDisplay ? -6000 : -2147483648.0f);
            this.textBox2.MinValue = (Setting.View.Axis.IsTimeAxisDBDisplay ? -6000 : -2147483648.0f);
            this.textBox1.MaxValue = (Setting.View.Axis.IsTimeAxisDBDisplay ? +6000 : +2147483648.0f);
            this.textBox2.MaxValue = (Setting.View.Axis.IsTimeAxisDBDisplay ? +6000 : +2147483648.0f);
            // Pulls the stored maximum into the box bounds. Example: after switching to dB, a
            // maximum of 10000 becomes 6000.
            if (this.textBox1.MaxValue < this.Setting.View.Axis.TimeAxisYMax)
            {
                this.Setting.View.Axis.TimeAxisYMax = this.textBox1.MaxValue;
            }
            else if (this.textBox1.MinValue > this.Setting.View.Axis.TimeAxisYMax)
            {
                this.Setting.View.Axis.TimeAxisYMax = this.textBox1.MinValue;
            }
            // The same bounding is applied to the stored minimum.
            if (this.textBox2.MaxValue < this.Setting.View.Axis.TimeAxisYMin)
            {
                this.Setting.View.Axis.TimeAxisYMin = this.textBox2.MaxValue;
            }
            else if (this.textBox2.MinValue > this.Setting.View.Axis.TimeAxisYMin)
            {
                this.Setting.View.Axis.TimeAxisYMin = this.textBox2.MinValue;
            }
            // When the lower box is disabled and the axis is not in all-mode, the minimum follows
            // `Org`, clamped to the box bounds. Example: in dB display an original -7000 becomes
            // -6000.
            if (!this.textBox2.Enabled && !this.Setting.View.Axis.IsAllMode)
            {
                double value = this.Setting.Org.Axis.TimeAxisYMin;
                value = Math.Max(this.textBox2.MinValue, value);
                value = Math.Min(this.textBox2.MaxValue, value);
                this.Setting.View.Axis.TimeAxisYMin = value;
            }

            // Index-number input is used only outside dB display.
            this.textBox1.IsIndexNumber = !Setting.View.Axis.IsTimeAxisDBDisplay;
            this.textBox2.IsIndexNumber = !Setting.View.Axis.IsTimeAxisDBDisplay;

            // A disabled box shows empty text; an enabled box shows the stored limit, clamped
            // again to the box bounds.
            this.textBox1.Text = !this.textBox1.Enabled ? "" : (this.textBox1.MaxValue < this.Setting.View.Axis.TimeAxisYMax ? this.textBox1.MaxValue.ToString() :
                                                               (this.textBox1.MinValue > this.Setting.View.Axis.TimeAxisYMax ? this.textBox1.MinValue.ToString() :
                                                                                                                              this.Setting.View.Axis.TimeAxisYMax.ToString()));
            this.textBox2.Text = !this.textBox2.Enabled ? "" : (this.textBox2.MaxValue < this.Setting.View.Axis.TimeAxisYMin ? this.textBox2.MaxValue.ToString() :
                                                               (this.textBox2.MinValue > this.Setting.View.Axis.TimeAxisYMin ? this.textBox2.MinValue.ToString() :
                                                                                                                              this.Setting.View.Axis.TimeAxisYMin.ToString()));
            var unitDB = this.xml.GetXMLString("RESOURCE_BASIC_DB", true);
            var unitW = this.xml.GetXMLString("RESOURCE_BASIC_VALUE_1V_PA", true);
            string calibrationValue = this.Setting.View.Calibration.CalibrationType == CalibrationType.Signal ? //較正か感度か
                                      this.Setting.View.Calibration.CalibrationUnit : this.Setting.View.Calibration.SensitivityUnit;
            // The handler is detached while syncing, so setting `Checked` from code does not write
            // back to `View` and start another property change.
            checkBox1.CheckedChanged -= new EventHandler(checkBox1_CheckedChanged);
            checkBox1.Checked = Setting.View.Axis.IsTimeAxisDBDisplay;
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            this.SetVisible();
        }

        /// <summary>
        /// Shows or hides whole table rows: 0 title, 1 unit, 2 scale, 3 upper, 4 lower, 5
        /// description, 6 dB checkbox.
        /// </summary>
        private void SetVisible()
        {
            // Sets the visibility of every control in row `r`, across all columns.
            Action<int, bool> setParamVisible = (int r, bool v) =>
            {
                for (int c = 0; c < this.tableLayoutPanel1.ColumnCount; c++)
                {
                    Control ctrl = this.tableLayoutPanel1.GetControlFromPosition(c, r);
                    if (ctrl != null)
                    {
                        ctrl.Visible = v;
                    }
                }
            };
            this.Setting.View.AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(this.Setting.View);
            AnalysisOrGvAnalyisParameter param = this.Setting.View.AnalysisOrGvAnalysis;
            setParamVisible(0, true);
            setParamVisible(1, true);
            // For BandLevel and Spectrogram only the title, unit and description rows stay
            // visible; all other types show the limit rows and the checkbox and hide the
            // description.
            setParamVisible(2, param.TimeAnalysisType != TimeAnalysisType.BandLevel && param.TimeAnalysisType != TimeAnalysisType.Spectrogram);
            setParamVisible(3, param.TimeAnalysisType != TimeAnalysisType.BandLevel && param.TimeAnalysisType != TimeAnalysisType.Spectrogram);
            setParamVisible(4, param.TimeAnalysisType != TimeAnalysisType.BandLevel && param.TimeAnalysisType != TimeAnalysisType.Spectrogram);
            setParamVisible(5, param.TimeAnalysisType == TimeAnalysisType.BandLevel || param.TimeAnalysisType == TimeAnalysisType.Spectrogram);
            setParamVisible(6, param.TimeAnalysisType != TimeAnalysisType.BandLevel && param.TimeAnalysisType != TimeAnalysisType.Spectrogram);
            // The description text is set only for the two types that show it; for other types
            // `label6` keeps its old text but stays hidden.
            if (param.TimeAnalysisType == TimeAnalysisType.BandLevel)
            {
                label6.Text = xml.GetXMLString("lblAxisBandLevelDescription", true);
            }
            else if (param.TimeAnalysisType == TimeAnalysisType.Spectrogram)
            {
                label6.Text = xml.GetXMLString("lblAxisSpectrogramDescription", true);
            }
        }

        /// <summary>
        /// Keeps the unit list in step with `parameter` and selects its unit. Without GvAnalysis
        /// the list holds the default units plus an optional calibration unit. With GvAnalysis it
        /// holds a single fixed unit chosen by dimension, and the combo is disabled.
        /// </summary>
        public void SetCalibrationValue(Parameter parameter)
        {
            if (!parameter.GvAnalysis.IsEnabled)
            {
                // A list left with a single GvAnalysis unit is rebuilt with the default units.
                if (this.unitSource.Rows.Count < 2)
                {
                    this.unitSource.Rows.Clear();
                    this.unitSource.Rows.Add(new object[] { this.xml.GetXMLString("RESOURCE_BASIC_WAVE", true) });
                    this.unitSource.Rows.Add(new object[] { this.xml.GetXMLString("RESOURCE_BASIC_V", true) });
                    if (this.AllMode) this.unitSource.Rows.Add(new object[] { this.xml.GetXMLString("RESOURCE_BASIC_EU", true) });
                }
                if (!parameter.CalibrationValue.IsEmpty)
                {
                    // Keeps the calibration unit in row index 2. Outside `AllMode` the two default
                    // rows get it appended, making 3 rows; later calls overwrite that row when it
                    // differs. In `AllMode` the third row is overwritten directly.
                    switch (this.unitSource.Rows.Count)
                    {
                        case 3:
                            if (this.unitSource.Rows[2].ItemArray[0].ToString() != parameter.CalibrationValue.Unit)
                            {
                                this.unitSource.Rows[2].ItemArray = new[] { parameter.CalibrationValue.Unit };
                            }
                            break;
                        default:
                            this.unitSource.Rows.Add(new[] { parameter.CalibrationValue.Unit });
                            break;
                    }
                }
                // A matching calibration unit is selected by index 2, the row filled just above.
                if (!parameter.CalibrationValue.IsEmpty && parameter.CalibrationValue.Unit == parameter.Axis.TimeAxisYUnit)
                {
                    this.comboBox1.SelectedIndex = 2;
                }
                else
                {
                    // Collects the shown strings so the stored unit can be looked up before it is
                    // selected.
                    var items =new string[this.comboBox1.Items.Count];
                    for (int i = 0; i < this.comboBox1.Items.Count; i++)
                    {
                        var row = (System.Data.DataRowView)this.comboBox1.Items[i];
                        items[i] = row[0].ToString();
                    }
                    if (items.Contains(parameter.Axis.TimeAxisYUnit))
                    {
                        this.comboBox1.SelectedValue = parameter.Axis.TimeAxisYUnit;
                    }
                    else
                    {
                        // When the stored unit is not in the list, the current combo selection
                        // stays and its text is written back into the parameter.
                        if (!string.IsNullOrEmpty(this.comboBox1.Text) && 0 <= comboBox1.SelectedIndex && comboBox1.SelectedIndex <= comboBox1.Items.Count)
                        {
                            var row = (System.Data.DataRowView)this.comboBox1.Items[comboBox1.SelectedIndex];
                            var value = row[0].ToString();

                            parameter.Axis.TimeAxisYUnit = value;              // プロパティユニットにも格納
                        }
                    }
                }
                this.comboBox1.Enabled = true;
            }
            else
            {
                // GvAnalysis replaces the whole list with one unit per dimension; any dimension
                // other than Vel, Disp or Acc throws.
                this.unitSource.Rows.Clear();
                string xmlvalue;
                switch (parameter.GvAnalysis.Dimensional)
                {
                    case Dimmention.Vel:
                        xmlvalue = xml.GetXMLString("RESOURCE_BASIC_MMS", true);
                        break;
                    case Dimmention.Disp:
                        xmlvalue = xml.GetXMLString("RESOURCE_BASIC_MM", true);
                        break;
                    case Dimmention.Acc:
                        xmlvalue = xml.GetXMLString("RESOURCE_BASIC_MS2", true);
                        break;
                    default:
                        throw new Exception();
                }
                this.unitSource.Rows.Add(new[] { xmlvalue });
                this.comboBox1.SelectedValue = xmlvalue;
                this.comboBox1.Enabled = false;
                parameter.Axis.TimeAxisYUnit = xmlvalue;      // プロパティユニットにも格納
            }
        }

        /// <summary>
        /// Fills the fixed captions from the language file; `label6` is filled in `SetVisible`,
        /// according to the analysis type.
        /// </summary>
        protected override void SetLang(XMLFileRead xml)
        {
            this.label1.Text = xml.GetXMLString("lblYaxisSettings", true);
            this.label2.Text = xml.GetXMLString("lblAxisLabelY", true);
            this.label3.Text = xml.GetXMLString("lblScaleY", true);
            this.label4.Text = xml.GetXMLString("lblUpperY", true);
            this.label5.Text = xml.GetXMLString("lblLowerY", true);
            this.checkBox1.Text = xml.GetXMLString("ckdBDisp", true);
        }
    }
}
