/*
 * Delegate for a window-procedure callback that takes the message by reference, so a handler can
 * change it.
 */
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    public delegate void WndProc(ref Message msg);
}
