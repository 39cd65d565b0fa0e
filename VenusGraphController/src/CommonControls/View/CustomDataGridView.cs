/*
 * Grid that paints through an off-screen buffer to reduce flicker during redraws.
 */
using System.Windows.Forms;

namespace VenusGraphController.UserControllers.CommonControls.View
{
    public class CustomDataGridView : DataGridView
    {
        public CustomDataGridView()
        {
            DoubleBuffered = true;
        }
    }
}
