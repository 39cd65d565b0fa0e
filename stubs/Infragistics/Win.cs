// Stand-in for the Infragistics control library (Infragistics.Win): the appearance objects,
// enumerations and helpers that Venus uses with its controls. Appearances are plain properties.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// In this stub only BackColor, ForeColor and Image raise PropertyChanged; every other property
    /// is a plain auto-property that stores its value silently.
    /// </summary>
    public enum DefaultableBoolean { Default, True, False }
    public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Inset, Raised, SolidAntiAliased }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Top, Middle, Bottom }
    public enum GradientStyle { Default, None, Vertical, Horizontal }
    public enum GradientAlignment { Default, Element, Client, Form }
    public enum ButtonDisplayStyle { Always, Never, OnMouseEnter }
    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HeaderStyle { Default, Standard, WindowsXPCommand }
    public enum AlphaBlendMode { Default, Standard, Disabled }

    /// <summary>Colours, images and alignment of a part of a control; says when its colours or image change.</summary>
    public class Appearance
    {
        private Color backColor, foreColor;
        private object image;

        internal event EventHandler PropertyChanged;

        public Color BackColor { get { return backColor; } set { backColor = value; Changed(); } }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Changed(); } }
        public Color BorderColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public object Image { get { return image; } set { image = value; Changed(); } }
        public Image ImageBackground { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public string TextHAlignAsString { get; set; }
        public TextTrimming TextTrimming { get; set; }

        private void Changed() { PropertyChanged?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>A point of a control's surface, able to say which object (row, cell...) lies there.</summary>
    public class UIElement
    {
        private readonly Func<Point, Type, object> resolve;
        private readonly Point point;

        public UIElement(Func<Point, Type, object> resolve, Point point)
        {
            this.resolve = resolve;
            this.point = point;
        }

        public UIElement ElementFromPoint(Point point)
        {
            return new UIElement(resolve, point);
        }

        public object GetContext(Type type)
        {
            return resolve(point, type);
        }

        /// <summary>
        /// The stub ignores searchParentElements; in Infragistics, true lets the search continue up
        /// through the element's parent elements.
        /// </summary>
        public object GetContext(Type type, bool searchParentElements)
        {
            return resolve(point, type);
        }
    }

    public static class DrawUtility
    {
        public static Bitmap IconToBitmap(Icon icon)
        {
            return icon.ToBitmap();
        }
    }
}
