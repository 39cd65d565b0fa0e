/*
 * Exposes a read-only message and a settable input name for a view.
 */
using VenusCore.Gears;
using System.Windows.Forms;
using Venus.Controllers;


namespace Venus.Views
{
    public interface IGraphNameViewModel
    {
        string Message{get;}
        string InputName{get;set;}
    }
}
