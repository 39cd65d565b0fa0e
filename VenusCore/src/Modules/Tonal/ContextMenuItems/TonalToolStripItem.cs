/*
 * A text-only menu item named after its text that runs the given delegate on each click.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VenusCore.Gears.Modules.Tonal.ContextMenuItems
{
    public class TonalToolStripItem : ToolStripMenuItem
    {
        public TonalToolStripItem(string text, System.Action Action)
        {
            Text = text;
            Name = text;
            TextAlign = ContentAlignment.MiddleLeft;
            DisplayStyle = ToolStripItemDisplayStyle.Text;

            Visible = true;
            Available = true;
            // The delegate is called without the sender or event arguments.
            Click += (s, e) => {  Action(); }; 
        }
    }
}
