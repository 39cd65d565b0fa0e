// Stand-in for the Infragistics control library (Infragistics.Win.UltraWinEditors): editors built
// on the nearest WinForms controls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public enum TrackBarViewStyle { Default, Standard, Office2007 }
    public enum InvalidTextBehavior { Default, RevertValue, RetainValue }

    public class UltraPictureBox : PictureBox
    {
        public Color BorderShadowColor { get; set; }
    }

    /// <summary>A date/time picker showing FormatString, with spin buttons when SpinButtonDisplayStyle is Always.</summary>
    public class UltraDateTimeEditor : DateTimePicker, System.ComponentModel.ISupportInitialize
    {
        private ButtonDisplayStyle spinButtonDisplayStyle;

        public string FormatString
        {
            get { return CustomFormat; }
            set { CustomFormat = value; Format = DateTimePickerFormat.Custom; }
        }

        public ButtonDisplayStyle SpinButtonDisplayStyle
        {
            get { return spinButtonDisplayStyle; }
            set { spinButtonDisplayStyle = value; ShowUpDown = value == ButtonDisplayStyle.Always; }
        }

        public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }
        public InvalidTextBehavior InvalidTextBehavior { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraTrackBar : TrackBar
    {
        public int MinValue { get { return Minimum; } set { Minimum = value; } }
        public int MaxValue { get { return Maximum; } set { Maximum = value; } }
        public Appearance Appearance { get; set; }
        public Color BackColorInternal { get; set; }
        public TrackBarViewStyle ViewStyle { get; set; }
    }
}
