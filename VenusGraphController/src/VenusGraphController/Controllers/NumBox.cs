/*
 * A text box for numbers. Key filtering blocks characters that cannot be part of a number. On
 * losing focus, the text is parsed in the current culture, clamped to MinValue–MaxValue, rounded
 * and written back, or cleared if it does not parse. The Leave event raised afterwards sees the
 * normalised text. Unit is stored but not used here.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace VenusGraphController.Controllers
{
    /// <summary>
    /// 数値入力テキストボックス。フォーカスを失うと MinValue～MaxValue に収め、RoundDigits 桁に丸める。
    /// IsIndexNumber のときは指数表記(1.0E+3)も受け付ける。
    /// </summary>
    public class NumBox : TextBox
    {
        public bool IsIndexNumber { get; set; }
        public bool IsInteger { get; set; }
        public float MaxValue { get; set; }
        public float MinValue { get; set; }
        public int RoundDigits { get; set; }
        public string Unit { get; set; }

        public NumBox()
        {
            MaxValue = float.MaxValue;
            MinValue = float.MinValue;
            RoundDigits = 2;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            var c = e.KeyChar;
            // Control characters pass, so Backspace and clipboard shortcuts work. The filter does
            // not check where a character goes, so "1-2" can be typed; it does not parse and is
            // cleared on leave.
            var allowed = char.IsControl(c) || char.IsDigit(c) || c == '-' || c == '+'
                || (!IsInteger && (c == '.' || c == ','))
                || (IsIndexNumber && (c == 'E' || c == 'e'));
            e.Handled = !allowed;
            base.OnKeyPress(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            double value;
            // Float allows an exponent but no thousands separators, and Number allows thousands
            // separators but no exponent. With RoundDigits 2, "3.14159" becomes "3.14". With
            // IsInteger, Math.Round rounds halves to even, so "2.5" becomes "2".
            var style = IsIndexNumber ? NumberStyles.Float : NumberStyles.Number;
            if (double.TryParse(Text, style, CultureInfo.CurrentCulture, out value))
            {
                value = Math.Max(MinValue, Math.Min(MaxValue, value));
                value = IsInteger ? Math.Round(value) : Math.Round(value, RoundDigits);
                Text = value.ToString(CultureInfo.CurrentCulture);
            }
            else if (Text.Length > 0)
            {
                // Text that does not parse is cleared rather than kept, so Leave handlers see
                // either a number or an empty box.
                Text = string.Empty;
            }
            base.OnLeave(e);
        }
    }
}
