/*
 * Builds the sensitivity calibration panel: a type row, a three-column table for the calibrated
 * unit, the sensitivity and the dB reference, and a read button. Each editable box writes its
 * value to Setting.View.Calibration when focus leaves it, and ViewControls copies the stored
 * values back into the boxes. PropertyChanged redraws the whole panel whatever property changed.
 * The controls are protected and gathered into arrays so a derived panel can reuse and rearrange
 * them. The Leave handlers are attached only in SetEvent and removed in DelEvent.
 */
using System;
using System.Windows.Forms;
using VenusCore.FileReader;
using VenusCore.Gears.Parameters;
using VenusGraphController.Controllers;

namespace VenusGraphController.UserControllers.Settings
{
    /// <summary>
    /// 感度校正の設定パネル。校正後の単位、感度、dB 基準値を編集する。
    /// 信号校正パネル(CalibrationSignalSetting)は同じ部品を別の項目に使う。
    /// </summary>
    public class CalibrationSensitivitySetting : SettingBase
    {
        /// <summary>
        /// Stacks the type row, button1, the value table and button2 from top to bottom, and
        /// scrolls when they do not fit.
        /// </summary>
        protected TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, AutoScroll = true };
        /// <summary>
        /// The columns hold the caption, the value, and the unit or unit choice.
        /// </summary>
        protected TableLayoutPanel tableLayoutPanel2 = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 3, AutoSize = true };
        protected Label label1 = new Label { Name = "label1", AutoSize = true };
        protected Label label2 = new Label { Name = "label2", AutoSize = true };
        protected Label label3 = new Label { Name = "label3", AutoSize = true };
        protected Label label4 = new Label { Name = "label4", AutoSize = true };
        protected RadioButton radioButton1 = new RadioButton { Name = "radioButton1", AutoSize = true };
        protected RadioButton radioButton2 = new RadioButton { Name = "radioButton2", AutoSize = true };
        /// <summary>
        /// Starts hidden, and nothing in this class makes it visible.
        /// </summary>
        protected Button button1 = new Button { Name = "button1", AutoSize = true, Visible = false };
        protected Button button2 = new Button { Name = "button2", AutoSize = true };
        protected TextBox textBox1 = new TextBox { Name = "textBox1" };
        /// <summary>
        /// Accepts exponent notation, so a sensitivity can be typed as, for example, 1.0E+3.
        /// </summary>
        protected NumBox textBox2 = new NumBox { Name = "textBox2", IsIndexNumber = true };
        protected NumBox textBox3 = new NumBox { Name = "textBox3" };
        protected TextBox textBox4 = new TextBox { Name = "textBox4" };
        protected TextBox textBox5 = new TextBox { Name = "textBox5" };
        protected ComboBox comboBox1 = new ComboBox { Name = "comboBox1", DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>測定後に設定できる項目(校正値／設定値)</summary>
        protected Control[] group01;
        /// <summary>dB 基準値の項目</summary>
        protected Control[] group02;
        /// <summary>読取専用を切り替える入力欄</summary>
        protected TextBox[] group03;

        public CalibrationSensitivitySetting()
        {
            var typePanel = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Top };
            typePanel.Controls.AddRange(new Control[] { label1, radioButton1, radioButton2 });
            tableLayoutPanel2.Controls.Add(label2, 0, 0);
            tableLayoutPanel2.Controls.Add(textBox1, 1, 0);
            tableLayoutPanel2.Controls.Add(label3, 0, 1);
            tableLayoutPanel2.Controls.Add(textBox2, 1, 1);
            tableLayoutPanel2.Controls.Add(comboBox1, 2, 1);
            tableLayoutPanel2.Controls.Add(textBox4, 2, 1);
            tableLayoutPanel2.Controls.Add(label4, 0, 2);
            tableLayoutPanel2.Controls.Add(textBox3, 1, 2);
            tableLayoutPanel2.Controls.Add(textBox5, 2, 2);
            tableLayoutPanel1.Controls.AddRange(new Control[] { typePanel, button1, tableLayoutPanel2, button2 });
            Controls.Add(tableLayoutPanel1);

            // These arrays name controls so they can be shown, hidden or locked as groups; this
            // class only fills them.
            group01 = new Control[] { label2, textBox1, label3, textBox2, comboBox1, textBox4 };
            group02 = new Control[] { label4, textBox3, textBox5 };
            group03 = new TextBox[] { textBox1, textBox2, textBox3, textBox4 };

            // Wired once in the constructor rather than in SetEvent, so the read button keeps
            // working whether or not the Leave handlers are attached.
            button2.Click += (s, e) => ReadCalibrationValues();
        }

        /// <summary>
        /// Maps straight to button2.Enabled, so setting it false greys out the read button.
        /// </summary>
        public override bool IsCanReadCalibrateValues
        {
            get { return button2.Enabled; }
            set { button2.Enabled = value; }
        }

        protected override void SetEvent()
        {
            textBox1.Leave += textBox1_Leave;
            textBox2.Leave += textBox2_Leave;
            textBox3.Leave += textBox3_Leave;
            textBox5.Leave += textBox5_Leave;
        }

        protected override void DelEvent()
        {
            textBox1.Leave -= textBox1_Leave;
            textBox2.Leave -= textBox2_Leave;
            textBox3.Leave -= textBox3_Leave;
            textBox5.Leave -= textBox5_Leave;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            // The unit is stored as typed; ViewControls trims it when it shows it again.
            Setting.View.Calibration.Unit = textBox1.Text;
        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            // NumBox normalises its text before raising Leave, so the text parsed here is already
            // clamped and rounded. An empty box stores NaN, which CalibrationSetting.CanPreSetting
            // treats as no sensitivity.
            Setting.View.Calibration.SensitivityValue = String.IsNullOrEmpty(textBox2.Text) ? double.NaN : Extends.ParseDouble(textBox2.Text);
        }

        private void textBox3_Leave(object sender, EventArgs e)
        {
            // An empty box stores NaN, the same "no value" marker that ViewControls turns back
            // into an empty box.
            Setting.View.Calibration.ReferenceValue = String.IsNullOrEmpty(textBox3.Text) ? double.NaN : Extends.ParseDouble(textBox3.Text);
        }

        private void textBox5_Leave(object sender, EventArgs e)
        {
            Setting.View.Calibration.ReferenceUnit = textBox5.Text;
        }

        public override void ViewControls()
        {
            var cal = Setting.View.Calibration;
            // This panel hides the radio buttons and the unit list, and shows the sensitivity unit
            // read-only in textBox4 instead.
            radioButton1.Visible = radioButton2.Visible = comboBox1.Visible = false;
            textBox1.Text = (cal.Unit ?? "").Trim();
            // NaN is shown as an empty box, and the Leave handlers turn an empty box back into
            // NaN, so an unset value survives a round trip.
            textBox2.Text = double.IsNaN(cal.SensitivityValue) ? "" : cal.SensitivityValue.ToString();
            textBox4.Text = cal.SensitivityUnit;
            textBox4.ReadOnly = true;
            textBox3.Text = double.IsNaN(cal.ReferenceValue) ? "" : cal.ReferenceValue.ToString();
            textBox5.Text = cal.ReferenceUnit;
        }

        protected override void PropertyChanged(string name)
        {
            ViewControls();
        }

        protected override void SetLang(XMLFileRead xml)
        {
            // Captions are looked up in the language file by key; button1 and the radio buttons
            // get no text here.
            label1.Text = xml.GetXMLString("lblCaribrationType", true);
            label2.Text = xml.GetXMLString("lblUnitAfterCalibration", true);
            label3.Text = xml.GetXMLString("lblSensitivity", true);
            label4.Text = xml.GetXMLString("lbldBBasicVal", true);
            button2.Text = xml.GetXMLString("btnReadCalibrationValues", true);
        }
    }
}
