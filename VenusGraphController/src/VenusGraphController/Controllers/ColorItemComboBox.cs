/*
 * Draws each item itself: the background, then the item text left-aligned and centred vertically
 * in the colours that the draw arguments give for the item's state, then the focus rectangle. An
 * index outside the items, such as -1 for no item, draws only the background and the focus
 * rectangle. This only takes effect with an owner-draw DrawMode, which TemplateAxis sets.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VenusGraphController.Controllers
{
    /// <summary>
    /// オーナードローのコンボボックス。項目の文字を選択状態の色で描く。
    /// </summary>
    public class ColorItemComboBox : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (0 <= e.Index && e.Index < Items.Count)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
