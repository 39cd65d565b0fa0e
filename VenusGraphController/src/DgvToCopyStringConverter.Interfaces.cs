/*
 * Contracts for turning a DataGridView, or the grids of a chosen tab, into text for copying.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    public interface IDgvToCopyStringConverter
    {
        StringBuilder Convert(DataGridView dgv);
    }

    public interface IDgvToCopyStringFactory
    {
        StringBuilder New(TABKEY tabkey, ListGrid calcGrid, ListGrid cursorGrid, DataGridView markerGrid);
    }
}
