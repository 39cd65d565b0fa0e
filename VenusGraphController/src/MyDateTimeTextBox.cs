/*
 * A masked box for editing a date and time, either absolute in one of three date orders or
 * relative to BaseTime as days plus a clock time. UpdateFormat sets the mask and ValidatingType as
 * a pair. On validation the matching static Parse turns the masked text into a DateTime, and the
 * TypeValidationCompleted handler turns that into Value and raises the cancellable ValueChanged
 * event. UpdateText writes the held value back through GetFormatText. The value lives in the
 * nullable field v, which BaseTime and ClearValue empty, and while unfocused a shortened form of
 * it is painted over the mask.
 */
namespace VenusGraphController.UserControllers
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using VenusCore.Gears.Parameters;

    public class DateTimeTextBox : MaskedTextBox
    {
        /// <summary>
        /// In these masks '9' takes a digit or a space, while 'd' and spaces are literals. '/', ':'
        /// and '.' are the culture's date, time and decimal placeholders, so the Culture set by
        /// SeparatorType shows '.' as a dot or a comma. Character positions match the Substring
        /// offsets in the MaskFormatter classes.
        /// </summary>
        private const string MASK_FORMAT_R = "999d 99:99:99.999 ";
        private const string MASK_FORMAT_A = "9999/99/99 99:99:99.999 ";
        private const string MASK_FORMAT_A1 = "99/99/9999 99:99:99.999 ";
        private const int WM_CHAR = 0x102;
        private const int WM_PASTE = 0x302;
        private const int WM_PAINT = 15;

        private ToolTip toolTip;

        /// <summary>
        /// 値
        /// </summary>
        private DateTime? v;

        /// <summary>
        /// 基準時刻
        /// </summary>
        private DateTime baseTime;

        /// <summary>
        /// 表示タイプ
        /// </summary>
        private DateFormatType displayType;
        /// <summary>
        /// Picks how GetFormatText shortens the painted text.
        /// </summary>
        private SimpleDisplayType simpleType;
        /// <summary>
        /// Picks a dot or a comma before the milliseconds in formatted text.
        /// </summary>
        private SeparatorType separatorType;

        /// <summary>
        /// Raised after Value already holds the new time; a handler sets Cancel to roll it back.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public DateTimeTextBox()
        {
            if (this.DesignMode)
            {
                return;
            }

            this.toolTip = new ToolTip();
            this.toolTip.ReshowDelay = 0;
            this.toolTip.InitialDelay = 0;
            this.toolTip.AutomaticDelay = 0;
            this.toolTip.AutoPopDelay = 0;
            // Mono's ToolTip sets its timer to AutoPopDelay once the tip shows, and a 0 ms timer
            // throws and ends the program: there the tip stays up as long as it may instead.
            if (Type.GetType("Mono.Runtime") != null)
            {
                this.toolTip.AutoPopDelay = 32767;
            }

            // Text then includes prompts and literals, so each index in Text lines up with a mask
            // position, which the Up/Down digit stepping relies on.
            this.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
            this.HidePromptOnLeave = true;
            // Setting false applies the relative mask, its parser and the matching text.
            this.IsAbsoluteFormat = false;
            this.TypeValidationCompleted += this.DateTimeTextBox_TypeValidationCompleted;
            this.KeyDown += this.DateTimeTextBox_KeyDown;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.toolTip != null)
            {
                this.toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Up and Down step the digit just left of the caret, wrapping 9 to 0 and 0 to 9. A prompt
        /// character counts as 0, so Up gives 1 and Down gives 9. On a literal such as ':' nothing
        /// changes, but the key is still marked handled. Example: "12:34" with the caret after '4'
        /// and Up gives "12:35", with the caret kept after that digit.
        /// </summary>
        void DateTimeTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.Handled = true;
                var selectionStart = this.SelectionStart - 1;
                if(selectionStart < 0)
                {
                    return;
                }

                string text = this.Text;
                var ch = text.Substring(selectionStart, 1);
                int number = 0;
                if (!int.TryParse(ch, out number) && ch[0] != this.PromptChar)
                {
                    return;
                }

                number = e.KeyCode == Keys.Up ? number + 1 : number - 1;
                if (number > 9)
                {
                    number = 0;
                }
                if (number < 0)
                {
                    number = 9;
                }

                // Only the text changes here; Value is updated when the box is validated.
                text = text.Remove(selectionStart, 1);
                text = text.Insert(selectionStart, number.ToString());

                this.Text = text;
                this.SelectionStart = selectionStart + 1;
            }
            if (e.KeyCode == Keys.Return)
            {
                // Focus goes to the parent and back after the key event finishes, so the box is
                // left and its validation runs on the typed time.
                this.BeginInvoke(new Action(() =>
                {
                    this.Parent.Focus();
                    this.Focus();
                }));
            }
        }

        void DateTimeTextBox_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
        {
            // An unparsable entry is thrown away by rewriting the text from the held value.
            if (!e.IsValidInput)
            {
                this.UpdateText();
                return;
            }

            // An empty mask while no value is held keeps the value empty.
            if (!this.v.HasValue && this.MaskedTextProvider.AssignedEditPositionCount == 0)
            {
                return;
            }

            // In relative mode the parsed DateTime carries only an offset in its ticks.
            // Subtracting DateTime(0) turns it into a TimeSpan that is added to BaseTime, so "  5d
            // 01:02:03.004 " adds 5 days, 1 h, 2 min and 3.004 s.
            var newValue = this.IsAbsoluteFormat
                ? (DateTime)e.ReturnValue
                : this.BaseTime + (new DateTime(((DateTime)e.ReturnValue).Ticks) - new DateTime(0));
            // Both times are cut to whole milliseconds (10000 ticks) before comparing, so
            // sub-millisecond ticks the text cannot show don't count as a change. An equal value
            // only rewrites the text in standard form, and with nothing held Value reads as tick
            // 0.
            if (Math.Abs((newValue.Ticks - (newValue.Ticks % 10000)) - (this.Value.Ticks - (this.Value.Ticks % 10000))) >= 10000)
            {
                var args = new ValueChangedEventArgs(newValue);
                var prevValue = this.Value;
                // The Value setter, which clamps to BaseTime and refreshes text and tooltip, runs
                // before handlers, so edits a handler makes to args.Value are not applied. On
                // Cancel the previous value and its text come back.
                this.Value = args.Value;
                this.OnValueChanged(args);
                if (args.Cancel)
                {
                    this.Value = prevValue;
                    this.UpdateText();
                }
            }
            else
            {
                this.UpdateText();
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            // Mono's MaskedTextBox never raises TypeValidationCompleted: there the text is parsed
            // by ValidatingType here, as .NET does before that event, and the same handler runs.
            // Mono also validates every box, disabled ones too, when a form closes, where .NET
            // validates only the box being left, and it validates a box that has just taken the focus
            // as a screen opens; a disabled or empty box holds nothing typed and is passed over.
            if (Type.GetType("Mono.Runtime") != null && this.ValidatingType != null && this.Enabled
                && this.MaskedTextProvider.AssignedEditPositionCount > 0)
            {
                object value = null;
                try
                {
                    // ToString(false, true) keeps literals and puts spaces where nothing was
                    // typed, so the fixed positions hold and ParseInt reads the blanks as zeros. A
                    // Parse that throws, for instance on month 0, arrives as
                    // TargetInvocationException and leaves value null, which the handler takes as
                    // invalid input.
                    value = this.ValidatingType.GetMethod("Parse", new[] { typeof(string) })
                        .Invoke(null, new object[] { this.MaskedTextProvider.ToString(false, true) });
                }
                catch (System.Reflection.TargetInvocationException)
                {
                }
                this.DateTimeTextBox_TypeValidationCompleted(this, new TypeValidationEventArgs(this.ValidatingType, value != null, value, string.Empty));
            }
        }

        private string GetFormatText(bool isInformal = false)
        {
            string ret = string.Empty;
            // With no value the dashed placeholder returns here, before any shortening.
            if (!this.v.HasValue)
            {
                ret = this.separatorType == SeparatorType.Dot ? "--:--:--.-" : "--:--:--,-";
                return ret;
            }

            if (this.IsAbsoluteFormat)
            {
                // The formatter follows ValidatingType, which UpdateFormat set together with the
                // mask, so display and parsing use the same layout.
                if (this.ValidatingType == typeof(MaskFormatterA))
                {
                    ret = MaskFormatterA.GetString(this.v.Value, this.separatorType);
                }
                else if (this.ValidatingType == typeof(MaskFormatterDmy))
                {
                    ret = MaskFormatterDmy.GetString(this.v.Value, this.separatorType);
                }
                else if (this.ValidatingType == typeof(MaskFormatterMdy))
                {
                    ret = MaskFormatterMdy.GetString(this.v.Value, this.separatorType);
                }
            }
            else
            {
                // d is the offset from BaseTime held as a DateTime counted from tick 0, so the
                // ticks of its date part are whole days.
                var d = new DateTime((this.v.Value - this.BaseTime).Ticks);
                //メモ:
                //day=366の日はアセンブリがやばい
                //指定できる最大日数は999(0-2^10)
                var days = (new TimeSpan(new DateTime(d.Year, d.Month, d.Day).Ticks)).TotalDays;
                // Days are zero-padded, stripped of leading zeros, then space-padded to three
                // characters, so 5 gives "005", then "5", then "  5", and the text "  5d
                // 01:02:03.004". A zero day strips to nothing and becomes "  0".
                var dayText = ((int)(days > 999 ? 999 : days)).ToString("000").TrimStart('0');
                while (dayText.Length < 3)
                {
                    dayText = dayText.Insert(0, " ");
                }
                if (string.IsNullOrWhiteSpace(dayText))
                {
                    dayText = "  0";
                }

                ret = string.Format("{0}d {1}", dayText,
                    this.separatorType == SeparatorType.Dot ? d.ToString("HH:mm:ss.fff") : d.ToString("HH:mm:ss,fff"));
            }

            // Shortening applies only to painted text. MonitorGraph cuts the last four characters,
            // the separator and the milliseconds, so "  5d 01:02:03.004" becomes "  5d
            // 01:02:03...". TimeGraph first drops the eleven-character date or the five-character
            // day prefix, then the last two characters, giving "01:02:03.0...".
            if (isInformal)
            {
                if (this.simpleType == SimpleDisplayType.MonitorGraph)
                {
                    ret = ret.Substring(0, ret.Length - 4) + "...";
                }
                else if (this.simpleType == SimpleDisplayType.TimeGraph)
                {
                    if (this.IsAbsoluteFormat)
                    {
                        ret = ret.Substring(("yyyy/mm/dd ").Length);
                    }
                    else
                    {
                        ret = ret.Substring(("  0d ").Length);
                    }
                    ret = ret.Substring(0, ret.Length - 2) + "...";
                }
            }

            return ret;
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PAINT:
                {
                    // While unfocused, painting goes through BufferDraw.Draw with a callback that
                    // fills the background, draws a border for FixedSingle, and writes the
                    // shortened text, grey on the Control colour when disabled. While focused the
                    // default painting shows the mask for editing.
                    if (!this.Focused)
                    {
                        BufferDraw.Draw(
                            this, 
                            m, 
                            base.WndProc, 
                            this.ClientSize.Width, 
                            this.ClientSize.Height,
                            g =>
                            {
                                using (var foreBrush = new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.InactiveCaptionText))
                                using (var backBrush = new SolidBrush(this.Enabled ? this.BackColor : SystemColors.Control))
                                {
                                    //テキストボックスを描く
                                    g.FillRectangle(backBrush, this.ClientRectangle);
                                    //枠線を引く
                                    if (this.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
                                    {
                                        using (var frameBrush = new SolidBrush(System.Drawing.SystemColors.WindowFrame))
                                        using (var pen = new System.Drawing.Pen(frameBrush))
                                        {
                                            g.DrawRectangle(pen,
                                                new System.Drawing.Rectangle(
                                                    this.DisplayRectangle.X, this.DisplayRectangle.Y,
                                                    this.DisplayRectangle.Width - 1, this.DisplayRectangle.Height - 3));
                                        }
                                    }
                                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                                    var text = this.GetFormatText(true);
                                    // Center is the only alignment handled; other alignments draw
                                    // from the top-left corner.
                                    System.Drawing.PointF topLeft = this.TextAlign == System.Windows.Forms.HorizontalAlignment.Center ?
                                        GetCenterPosition(text, this.Font, g) :
                                        default(System.Drawing.PointF);
                                    g.DrawString(text, this.Font, foreBrush, topLeft);

                                }
                            });
                        break;
                    }
                    else
                    {
                        base.WndProc(ref m);
                        break;
                    }
                }

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// Centres text in the visible clip area: a 120×24 area and an 80×16 measured string give
        /// (20, 4).
        /// </summary>
        private System.Drawing.PointF GetCenterPosition(string text, System.Drawing.Font font, System.Drawing.Graphics g)
        {
            var textSize = g.MeasureString(text, font);
            return new System.Drawing.PointF(
                    (g.VisibleClipBounds.Width - textSize.Width) / 2,
                    (g.VisibleClipBounds.Height - textSize.Height) / 2);
        }

        /// <summary>
        /// フォーマット更新
        /// </summary>
        /// <param name="isAbs">絶対時刻フォーマットか</param>
        /// <param name="type">フォーマットタイプ</param>
        private void UpdateFormat(bool isAbs, DateFormatType type)
        {
            // Mask and ValidatingType must stay paired, since each Parse reads fixed positions of
            // its mask. Ymd gets the year-first mask, while Dmy and every other type share the
            // second mask but get different parsers; relative mode ignores the type.
            if (!isAbs)
            {
                base.Mask = MASK_FORMAT_R;
            }
            else
            {
                if(type == DateFormatType.Ymd)
                    base.Mask = MASK_FORMAT_A;
                else 
                    base.Mask = MASK_FORMAT_A1;
            }

            Type validType;
            if (!isAbs) validType = typeof(MaskFormatterR);
            else
            {switch (type)
                {
                case DateFormatType.Dmy:
                    validType = typeof(MaskFormatterDmy);
                    break;
                case DateFormatType.Ymd:
                    validType = typeof(MaskFormatterA);
                    break;
                default:
                    validType = typeof(MaskFormatterMdy);
                    break;
            }}
            this.ValidatingType = validType;
        }

        /// <summary>
        /// テキスト更新
        /// </summary>
        private void UpdateText()
        {
            // Goes through Text rather than Value, so no clamping, tooltip update or ValueChanged
            // event happens.
            this.Text = this.GetFormatText(false);
        }

        public void ClearValue()
        {
            // Invalidate repaints with the dashed text; the mask text is emptied so no old digits
            // are validated later.
            this.v = null;
            this.Text = string.Empty;
            this.Invalidate();
        }

        /// <summary>
        /// 値変更イベントを発生させる
        /// </summary>
        /// <param name="e">値変更イベント情報</param>
        protected void OnValueChanged(ValueChangedEventArgs e)
        {
            if (this.ValueChanged == null)
            {
                return;
            }

            this.ValueChanged(this, e);
        }

        /// <summary>
        /// 絶対時刻表示/フォーマットか
        /// </summary>
        public bool IsAbsoluteFormat
        {
            get
            {
                // Derived from the current mask rather than stored, so it is true for both
                // absolute masks.
                return base.Mask != MASK_FORMAT_R;
            }
            set
            {
                // Reapplies the mask and parser for the current DisplayType, then rewrites the
                // text in the new layout.
                this.UpdateFormat(value, this.DisplayType);
                this.UpdateText();
            }
        }

        [ReadOnly(true)]
        public DateTime Value
        {
            get
            {
                // With nothing held, the value reads as DateTime.MinValue.
                return v ?? DateTime.MinValue;
            }
            set
            {
                // Times before BaseTime are raised to it, so a relative offset never goes
                // negative: with BaseTime at 10:00, setting 09:59 stores 10:00.
                if (value < this.BaseTime)
                    this.v = BaseTime;
                else
                    this.v = value;

                this.UpdateText();
                // The tooltip carries the full text, since the unfocused painting shortens it.
                this.toolTip.SetToolTip(this, this.GetFormatText(false));
            }
        }

        public DateTime BaseTime
        {
            get { return this.baseTime; }
            set
            {
                // Clears the held value, so Value reads DateTime.MinValue until set again; the
                // text is not rewritten here.
                this.baseTime = value;
                this.v = null;
            }
        }

        public DateFormatType DisplayType
        {
            get
            {
                return this.displayType;
            }
            set
            {
                this.displayType = value;
                // The current mode is read from the mask before the mask is replaced, so changing
                // the date order keeps absolute or relative mode.
                var isAbs = this.IsAbsoluteFormat;
                this.UpdateFormat(isAbs, this.displayType);
                this.UpdateText();
            }
        }

        public SimpleDisplayType SimpleType
        {
            get { return this.simpleType; }
            set { this.simpleType = value; }
        }

        public SeparatorType SeparatorType
        {
            get
            {
                return this.separatorType;
            }
            set
            {
                // Culture decides how the mask's '.' placeholder shows, and fr-FR's decimal
                // separator is a comma. The stored separatorType picks the matching character in
                // GetFormatText and the formatters.
                if (value == SeparatorType.Dot)
                {
                    var culture = ApplicationConfig.Instance.CultureInfo;
                    this.Culture = culture;
                    this.FormatProvider = culture;
                }
                else
                {
                    var culture = new CultureInfo("fr-FR");
                    culture.NumberFormat.NegativeInfinitySymbol = "-∞";
                    this.Culture = culture;
                    this.FormatProvider = culture;
                }
                this.separatorType = value;
            }
        }

        /// <summary>
        /// Hides the base Mask: setting Mask on this type only stores a string and leaves the real
        /// mask alone, which the class sets through base.Mask.
        /// </summary>
        public new string Mask
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Reads the relative mask by fixed offsets, with day at 0, hour at 5, minute at 8, second at
    /// 11 and milliseconds at 14. Its public static Parse(string) is what ValidatingType and the
    /// reflection call in OnValidating look up.
    /// </summary>
    internal static class MaskFormatterR
    {
        public static DateTime Parse(string text)
        {
            var day = ParseInt(text.Substring(0, 3));
            var hour = ParseInt(text.Substring(5, 2));
            var minute = ParseInt(text.Substring(8, 2));
            var second = ParseInt(text.Substring(11, 2));
            var millisecond = ParseInt(text.Substring(14, 3));

            // The result is a DateTime whose ticks equal the offset, for example the ticks of 5
            // days 1 h 2 min 3.004 s.
            return new DateTime(new TimeSpan(day, hour, minute, second, millisecond).Ticks);
        }

        /// <summary>
        /// Blanks become zeros, so "  5" reads as 5 and an all-blank field as 0; any other
        /// unparsable text also gives 0.
        /// </summary>
        private static int ParseInt(string text)
        {
            text = text.Replace(' ', '0');
            int val;
            if (!int.TryParse(text, out val))
            {
                return 0;
            }
            return val;
        }
    }

    /// <summary>
    /// Reads the year-first layout "yyyy/MM/dd HH:mm:ss.fff" by fixed offsets; a blank month or day
    /// reads as 0, and the DateTime constructor then throws ArgumentOutOfRangeException.
    /// </summary>
    internal static class MaskFormatterA
    {
        public static DateTime Parse(string text)
        {
            var year = ParseInt(text.Substring(0, 4));
            var month = ParseInt(text.Substring(5, 2));
            var day = ParseInt(text.Substring(8, 2));
            var hour = ParseInt(text.Substring(11, 2));
            var minute = ParseInt(text.Substring(14, 2));
            var second = ParseInt(text.Substring(17, 2));
            var millisecond = ParseInt(text.Substring(20, 3));

            return new DateTime(year, month, day, hour, minute, second, millisecond);
        }

        private static int ParseInt(string text)
        {
            text = text.Replace(' ', '0');
            int val;
            if (!int.TryParse(text, out val))
            {
                return 0;
            }
            return val;
        }

        /// <summary>
        /// Writes the same layout the mask and Parse use, with ',' before the milliseconds for the
        /// comma separator.
        /// </summary>
        public static string GetString(DateTime d, SeparatorType separatorType)
        {
            return separatorType == SeparatorType.Dot ? d.ToString("yyyy/MM/dd HH:mm:ss.fff") :
                d.ToString("yyyy/MM/dd HH:mm:ss,fff");
        }
    }

    /// <summary>
    /// Day-first order: day at 0, month at 3, year at 6, with the time fields at the same offsets
    /// as the other absolute parsers.
    /// </summary>
    internal static class MaskFormatterDmy
    {
        public static DateTime Parse(string text)
        {
            var day = ParseInt(text.Substring(0, 2));
            var month = ParseInt(text.Substring(3, 2));
            var year = ParseInt(text.Substring(6, 4));
            var hour = ParseInt(text.Substring(11, 2));
            var minute = ParseInt(text.Substring(14, 2));
            var second = ParseInt(text.Substring(17, 2));
            var millisecond = ParseInt(text.Substring(20, 3));

            return new DateTime(year, month, day, hour, minute, second, millisecond);
        }

        private static int ParseInt(string text)
        {
            text = text.Replace(' ', '0');
            int val;
            if (!int.TryParse(text, out val))
            {
                return 0;
            }
            return val;
        }

        public static string GetString(DateTime d, SeparatorType separatorType)
        {
            return separatorType == SeparatorType.Dot ? d.ToString("dd/MM/yyyy HH:mm:ss.fff") :
                d.ToString("dd/MM/yyyy HH:mm:ss,fff");
        }
    }

    /// <summary>
    /// Month-first order: month at 0, day at 3, year at 6, with the time fields as in the other
    /// absolute parsers.
    /// </summary>
    internal static class MaskFormatterMdy
    {
        public static DateTime Parse(string text)
        {
            var month = ParseInt(text.Substring(0, 2));
            var day = ParseInt(text.Substring(3, 2));
            var year = ParseInt(text.Substring(6, 4));
            var hour = ParseInt(text.Substring(11, 2));
            var minute = ParseInt(text.Substring(14, 2));
            var second = ParseInt(text.Substring(17, 2));
            var millisecond = ParseInt(text.Substring(20, 3));

            return new DateTime(year, month, day, hour, minute, second, millisecond);
        }

        private static int ParseInt(string text)
        {
            text = text.Replace(' ', '0');
            int val;
            if (!int.TryParse(text, out val))
            {
                return 0;
            }
            return val;
        }

        public static string GetString(DateTime d, SeparatorType separatorType)
        {
            return separatorType == SeparatorType.Dot ? d.ToString("MM/dd/yyyy HH:mm:ss.fff") :
                d.ToString("MM/dd/yyyy HH:mm:ss,fff");
        }
    }
}
