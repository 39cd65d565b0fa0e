/*
 * Holds a frequency taken from the digits in the box's text, clamps it to a range, and rewrites
 * the text as that number with a set count of decimals and an " Hz" or "...Hz" suffix. Validate is
 * the main entry point. It records OCT mode, leaves the keyword texts "POA", "AP" and "OA" in
 * place with a fixed negative Value, and otherwise takes the given or parsed number through
 * ToSafeValue. The Text setter and both focus handlers reuse the same format, with the decimal
 * count picked by focus state. While unfocused, WndProc paints the box itself.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    public class FrequencyTextBox : TextBox
    {
        /// <summary>
        /// 取得できる値
        /// </summary>
        public double Value { get; private set; }

        /// <summary>
        /// Lets Validate keep the "POA" and "OA" keyword texts outside OCT mode; in OCT mode "POA"
        /// (which also needs isEnablePoa) and "AP" are kept whatever this is.
        /// </summary>
        public bool IsEnableOaPoa { get; set; }

        /// <summary>
        /// 浮動小数点以下の有意な桁数(FocusがあるとNumberOfAfterDigitsWhenGotFocus, Focusがないとき
        /// NumberOfAfterDigitsWhenLostFocusが適用される)
        /// </summary>
        public int NumberOfAfterDigitsWhenLostFocus { get; set; }

        /// <summary>
        /// 浮動小数点以下の有意な桁数(FocusがあるとNumberOfAfterDigitsWhenGotFocus, Focusがないとき
        /// NumberOfAfterDigitsWhenLostFocusが適用される)
        /// </summary>
        public int NumberOfAfterDigitsWhenGotFocus { get; set; }

        /// <summary>
        /// 浮動小数点以下の有意な桁数(FocusがあるとNumberOfAfterDigitsWhenGotFocus, Focusがないとき
        /// NumberOfAfterDigitsWhenLostFocusが適用される)
        /// </summary>
        private int NumberOfAfterDigits { get { return this.Focused ? NumberOfAfterDigitsWhenGotFocus : NumberOfAfterDigitsWhenLostFocus; } }

        /// <summary>
        /// Both digit counts start at 0, which makes every formatting path use plain ToString
        /// instead of a fixed pattern of zeros.
        /// </summary>
        public FrequencyTextBox()
        {
            //値チェック用の正規表現
            Regex = new System.Text.RegularExpressions.Regex(@"(?<value>\d+[.]?\d*).*");
            //Touch時に値が出力される桁
            NumberOfAfterDigitsWhenGotFocus = 0;
            //Lost時に値が出力される桁
            NumberOfAfterDigitsWhenLostFocus = 0;
            //デフォルト値
            Value = 0.0;
        }

        /// <summary>
        /// OCTか,入力の可否,設定値のバリデート,表示を行う
        /// </summary>
        /// <param name="isOct">OCTか</param>
        /// <param name="isEnablePoa">POA変更の可否</param>
        /// <param name="val">設定値</param>
        public void Validate(
            bool isOct,
            bool isEnablePoa,
            double min,
            double max,
            double val = double.NaN)
        {
            //Octか
            this.isOct = isOct;
            // In OCT mode the passed range is dropped, so ToSafeValue clamps only to 0 and
            // double.MaxValue.
            if (isOct)
            {
                min = double.NaN;
                max = double.NaN;
            }

            // The keyword checks come before parsing because the keyword texts hold no digits and
            // TryTextToValue would reject them; returning early leaves the keyword in the box and
            // sets Value to a fixed negative number instead of a frequency.
            if (this.Text == "POA")
            {
                if (isEnablePoa)
                {
                    if (this.IsEnableOaPoa || isOct)
                    {
                        // An explicit val overrides the keyword: when one is passed the code falls
                        // through and the text is replaced by the formatted val.
                        if (double.IsNaN(val))
                        {
                            this.Value = -1;
                            return;
                        }
                    }
                }
            }
            // In OCT mode the second keyword is "AP", otherwise "OA"; either sets Value to -2.5
            // when no val is given.
            if (isOct)
            {
                if (this.Text == "AP")
                {
                    if (this.IsEnableOaPoa || isOct)
                    {
                        if (double.IsNaN(val))
                        {
                            this.Value = -2.5;
                            return;
                        }
                    }
                }
            }
            else
            {
                if (this.Text == "OA")
                {
                    if (this.IsEnableOaPoa || isOct)
                    {
                        if (double.IsNaN(val))
                        {
                            this.Value = -2.5;
                            return;
                        }
                    }
                }
            }

            //変数
            double value = 0.0;
            // A passed val wins over the text. If there is neither a val nor a parsable text,
            // Value keeps its old number and only the text is rewritten from it, so "abc" with
            // Value 440 becomes "440...Hz" when unfocused outside OCT mode.
            if (!double.IsNaN(val))
            {
                this.Value = ToSafeValue(val, min, max);
            }
            else if (this.TryTextToValue(this.Text, out value))
            {
                this.Value = ToSafeValue(value, min, max);
            }
            //テキストを再セットする
            base.Text = string.Format("{0}{1}",
                NumberOfAfterDigits > 0 ?
                Value.ToString(string.Format("0.{0}", string.Join(string.Empty, Enumerable.Range(0, this.NumberOfAfterDigits).Select(_ => "0")))) :
                Value.ToString(),
                isOct || Focused ? " Hz" : "...Hz");
        }

        /// <summary>
        /// 値が範囲内に収まっているかをチェックする
        /// </summary>
        /// <param name="val">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <returns>range内の値</returns>
        private double ToSafeValue(double val, double min, double max)
        {
            // NaN bounds mean 0 below and no limit above: val -5 with both NaN gives 0, and val
            // 25000 with min 20 and max 20000 gives 20000.
            if (double.IsNaN(min))
            {
                min = 0;
            }
            if (double.IsNaN(max))
            {
                max = double.MaxValue;
            }
            return Math.Min(Math.Max(val, min), max);
        }

        /// <summary>
        /// テキスト表示用
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Text holding any digit run counts as a number: Value takes it without clamping
                // and the text is rewritten in the standard form. Text with no digit, such as
                // "POA", is stored as given and Value stays unchanged.
                double doubleValue = 0;
                if (TryTextToValue(value, out doubleValue))
                {
                    Value = doubleValue;

                    // The decimal count builds a pattern of that many zeros; 2 gives "0.00", so
                    // Value 1234.5 becomes "1234.50" in a dot culture, followed by " Hz" when
                    // focused or in OCT mode and "...Hz" otherwise.
                    base.Text = string.Format("{0}{1}",
                        NumberOfAfterDigits > 0 ?
                        Value.ToString(string.Format("0.{0}", string.Join(string.Empty, Enumerable.Range(0, this.NumberOfAfterDigits).Select(_ => "0")))) :
                        Value.ToString(),
                        isOct || Focused ? " Hz" : "...Hz");
                }
                else
                {
                    base.Text = value;
                }
            }
        }

        /// <summary>
        /// Focusを受信した時
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            double doubleValue = 0;
            // The parse only checks that the text still holds a number; the digits shown come from
            // Value, now written with the focused decimal count.
            if (this.TryTextToValue(this.Text, out doubleValue))
            {
                base.Text = string.Format("{0}{1}",
                NumberOfAfterDigitsWhenGotFocus > 0 ?
                Value.ToString(string.Format("0.{0}", string.Join(string.Empty, Enumerable.Range(0, this.NumberOfAfterDigitsWhenGotFocus).Select(_ => "0")))) :
                Value.ToString(),
                isOct || Focused ? " Hz" : "...Hz");
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            double doubleValue = 0;
            // Same as OnGotFocus, but with the unfocused decimal count, and Focused is read again
            // for the suffix.
            if (this.TryTextToValue(this.Text, out doubleValue))
            {
                base.Text = string.Format("{0}{1}",
                NumberOfAfterDigitsWhenLostFocus > 0 ?
                Value.ToString(string.Format("0.{0}", string.Join(string.Empty, Enumerable.Range(0, this.NumberOfAfterDigitsWhenLostFocus).Select(_ => "0")))) :
                Value.ToString(),
                isOct || Focused ? " Hz" : "...Hz");
            }
        }

        /// <summary>
        /// The pattern is not anchored, so IsMatch finds the first digit run anywhere: "12.5...Hz"
        /// gives 12.5, "-3 Hz" gives 3 because the minus is passed over, and text without a digit
        /// returns false with val 0.
        /// </summary>
        private bool TryTextToValue(string p, out double val)
        {
            val = 0.0;
            double doubleValue = 0.0;
            if (Regex.IsMatch(p))
            {
                string strValue = Regex.Match(p).Groups["value"].ToString();
                if (double.TryParse(strValue, out doubleValue))
                {
                    val = doubleValue;
                    return true;
                }

            }
            return false;
        }

        const int WM_CHAR = 0x102;
        const int WM_PASTE = 0x302;
        const int WM_PAINT = 0x000F;
        const int WM_SETFOCUS = 0x0007;
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // A read-only box skips the base handling of WM_SETFOCUS, so the OnGotFocus
                // reformatting does not run for it.
                case WM_SETFOCUS:
                    if (!this.ReadOnly)
                        base.WndProc(ref m);
                    break;

                case WM_PAINT:
                    {
                        base.WndProc(ref m);
                        // Only while unfocused is the default painting covered, with background, a
                        // border for FixedSingle, then Text, in grey on the Control colour when
                        // disabled; while focused the native edit painting stays.
                        if (!this.Focused)
                        {
                            using (var g = this.CreateGraphics())
                            using (var foreBrush = new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.InactiveCaptionText))
                            using (var backBrush = new SolidBrush(this.Enabled ? this.BackColor : SystemColors.Control))
                            {
                                //テキストボックスを描く
                                g.FillRectangle(backBrush, this.ClientRectangle);
                                //枠線を引く
                                if (this.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
                                {
                                    using (var frameBrush = new SolidBrush(System.Drawing.SystemColors.WindowFrame))
                                    using (var pen = new Pen(frameBrush))
                                    {
                                        g.DrawRectangle(pen,
                                            new Rectangle(
                                                this.DisplayRectangle.X, this.DisplayRectangle.Y,
                                                this.DisplayRectangle.Width - 1, this.Parent.DisplayRectangle.Height - 1));
                                    }
                                }
                                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                                // Center is the only alignment handled; any other alignment draws
                                // from the top-left corner.
                                PointF topLeft = this.TextAlign == System.Windows.Forms.HorizontalAlignment.Center ?
                                    GetCenterPosition(this.Text, this.Font, g) :
                                    default(PointF);
                                g.DrawString(this.Text, this.Font, foreBrush, topLeft);
                            }
                        }
                        break;
                    }

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Centres text in the visible clip area: a 100×20 area and a 60×14 measured string give
        /// (20, 3).
        /// </summary>
        private PointF GetCenterPosition(string text, Font font, Graphics g)
        {
            var textSize = g.MeasureString(text, font);
            return new PointF(
                    (g.VisibleClipBounds.Width - textSize.Width) / 2,
                    (g.VisibleClipBounds.Height - textSize.Height) / 2);
        }

        /// <summary>
        /// 入力可能な文字
        /// [0-9], [.]
        /// </summary>
        private System.Text.RegularExpressions.Regex Regex;

        /// <summary>
        /// Set only by Validate, so it is false until Validate runs and the suffix then depends on
        /// focus alone.
        /// </summary>
        private bool isOct;
    }
}
